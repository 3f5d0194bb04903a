using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// Watches the scene's units around its object (raised by offset): reports units leaving range,
/// and entering it too when isReportEnter is set. The unit it is attached to is left out.
/// </summary>
public class DisChecker : MonoBehaviour
{
	private bool isReportEnter;
	private float range;
	private Vector3 offset;
	private DomeChangeEvent onChange;
	private HashSet<DomeUnitCore> inside = new HashSet<DomeUnitCore>();

	public void Init(bool isReportEnter, float range, Vector3 offset, DomeChangeEvent onChange)
	{
		this.isReportEnter = isReportEnter;
		this.range = range;
		this.offset = offset;
		this.onChange = onChange;
	}

	void Update()
	{
		if (onChange == null || DomeSceneCore.Instance == null)
		{
			return;
		}
		Vector3 center = transform.position + offset;
		List<DomeUnitCore> units = DomeSceneCore.Instance.GetUnits(u => u.Transform != null && u.Transform != transform.parent);
		foreach (DomeUnitCore unit in units)
		{
			bool isIn = (unit.Transform.position - center).sqrMagnitude <= range * range;
			if (isIn && inside.Add(unit))
			{
				if (isReportEnter)
				{
					onChange(true, unit);
				}
			}
			else if (!isIn && inside.Remove(unit))
			{
				onChange(false, unit);
			}
		}
		inside.RemoveWhere(u => !units.Contains(u));
	}
}
