/*
 * Serializable base effect definition; the default constructor gives each new instance a numbered
 * name, and the copy constructor, through Clone, copies its groups and base id, while
 * CreateImplemention yields null here.
 */
using UnityEngine;
using ComponentEngine;

[System.Serializable]
[NameAttribute("功能效果",0)]
public class BaseElem
{
	[NameAttribute("覆盖分组",12)]
	public int squeeze_group;
	[NameAttribute("排斥分组",13)]
	public int respect_group;
	[NameAttribute("基础ID",-1)]
	public int baseid = 1;
	[NameAttribute("效果名称",0)]
	public string name = string.Empty;
	/// <summary>
	/// Shared by all instances and incremented before formatting, so the first default-built
	/// element gets 1.
	/// </summary>
	static int stuff_count=0;
	public BaseElem()
	{
		name = string.Format(S._("功能效果{0}"),++stuff_count);
	}
	public BaseElem(BaseElem source)
	{
		// The copy's name derives from the source's name rather than taking a new counter number.
		name = string.Format(S._("{0}副本"),source.name);
		squeeze_group = source.squeeze_group;
		respect_group = source.respect_group;
		baseid = source.baseid;
	}
	public virtual BaseElem Clone()
	{
		return new BaseElem(this);
	}
	public virtual ElemImplement CreateImplemention (uint begin_frameo, DomeUnitCore attacker, DomeUnitCore target, SkillHelper skill = null, Bullet bullet = null)
	{
		return null;
	}
	public static implicit operator bool(BaseElem exists)
	{
		// Lets an element serve as a condition: true when non-null.
		return (exists != null);
	}
}
