using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One wearable slot as sent by the server.
/// </summary>
public class MagicWeaponSlot
{
	/// <summary>
	/// 栏位ID
	/// </summary>
	public byte slot_id;
	/// <summary>
	/// 是否上锁 0表示未上锁 1表示已上锁
	/// </summary>
	public byte lock_flag;
	/// <summary>
	/// 开启需要的等级
	/// </summary>
	public short unlock_lv_req;
	/// <summary>
	/// 法宝ID  -1表示该栏位为空
	/// </summary>
	public int magic_weapon_id = -1;
}

public class MagicWeapon
{
	/// <summary>
	/// 法宝ID
	/// </summary>
	public int id;
	/// <summary>
	/// 法宝名字
	/// </summary>
	public string name;
	/// <summary>
	/// 法宝描述
	/// </summary>
	public string desc;
	/// <summary>
	/// 法宝图标
	/// </summary>
	public string icon_file;
	/// <summary>
	/// 法宝模型
	/// </summary>
	public string model_file;
	/// <summary>
	/// 当前等级
	/// </summary>
	public short level;
	/// <summary>
	/// 升级需要的等级
	/// </summary>
	public short upgrade_lv_req;
	/// <summary>
	/// 召唤后召唤师技能的cd
	/// </summary>
	public int skill_cd;
	/// <summary>
	/// 是否已激活
	/// </summary>
	public bool activated;
	/// <summary>
	/// 法宝的召唤特效
	/// </summary>
	public List<VisualEffect> weapon_effects = new List<VisualEffect>();
	/// <summary>
	/// 碎片信息
	/// </summary>
	public List<MagicWeaponPiece> pieces;
	/// <summary>
	/// 属性信息
	/// </summary>
	public List<MagicWeaponAtti> attis;
	/// <summary>
	/// 已激活的属性数
	/// </summary>
	public int activated_attis;

	Texture icon_tex;
	bool loaded_icon;
	/// <summary>
	/// Loaded once from icon_file, like MagicWeaponPiece.icon; Free releases it.
	/// </summary>
	public Texture icon
	{
		get
		{
			if (icon_tex == null && !loaded_icon && icon_file != null && icon_file.Length > 0)
			{
				icon_tex = Resource.GetIcon(icon_file);
				loaded_icon = true;
			}
			return icon_tex;
		}
	}

	/// <summary>
	/// Lets callers write if (weapon) as a null check.
	/// </summary>
	public static implicit operator bool(MagicWeapon exists)
	{
		return exists != null;
	}

	public void Free()
	{
		if (icon_tex != null && loaded_icon)
		{
			Resource.FreeIcon(icon_file);
			icon_tex = null;
			loaded_icon = false;
		}
	}
}

public partial class MagicWeaponPiece
{
	/// <summary>
	/// 栏位 取值范围1~3
	/// </summary>
	public byte slot;
	/// <summary>
	/// 碎片道具的ID
	/// </summary>
	public int prop_id;
	/// <summary>
	/// 碎片的图标
	/// </summary>
	public string icon_file;
	/// <summary>
	/// 激活碎片需要的等级
	/// </summary>
	public short level;
	/// <summary>
	/// 已提供碎片数量
	/// </summary>
	public int fed_count;
	/// <summary>
	/// 升级需要的碎片数量
	/// </summary>
	public int max_need;
}

public partial class MagicWeaponAtti
{
    /// <summary>
    /// 栏位ID 取值范围1~6
    /// </summary>
    public byte slot_id;
    /// <summary>
    /// 激活属性需要的等级
    /// </summary>
    public short activate_lv_req;
    /// <summary>
    /// 属性类型 见Public.SkillConfig
    /// </summary>
    public short type;
    /// <summary>
    /// 属性值
    /// </summary>
    public int value;
    /// <summary>
    /// 属性品质 0为无颜色，1为蓝色，2为绿色，3为紫色
    /// </summary>
    public byte quality;
	/// <summary>
	/// 属性潜力值
	/// </summary>
	public byte max_quality;
}

public partial class MonsterManual
{
	/// <summary>
	/// 技能魂魄ID
	/// </summary>
	public int id;
	/// <summary>
	/// 技能魂魄名称
	/// </summary>
	public string name;
	/// <summary>
	/// 激活技能魂魄所需的角色等级
	/// </summary>
	public short req_level;
	/// <summary>
	/// 该技能魂魄包含的技能
	/// </summary>
	public List<MagicWeaponSkill> skills = new List<MagicWeaponSkill>();
}

/// <summary>
/// Keyed by id in the manager's skill pool; real_id and real_level describe the skill placed on the
/// skill bar.
/// </summary>
public class MagicWeaponSkill : IconObject
{
	//血蛊ID
	public int id;
	//血蛊等级
	public int level;
	//技能ID
	public int real_id;
	//技能等级
	public int real_level;
	//血蛊名称
	public string name;
    //升级需要的玩家等级
    public int upgrade_req_level;
    //当前等级技能效果
    public string current_desc;
    //下一等级技能效果
    public string next_desc;
    //升级需要道具ID
    public int upgrade_prop_id;
    //升级需要道具名称
    public string upgrade_prop_name;
    //升级需要道具图标
    public string upgrade_prop_icon;
    //升级需求道具品质 0为无颜色,1为蓝色,2为绿色,3为紫色
    public byte upgrade_prop_quality;
    //升级需求道具数量
    public int upgrade_prop_count;

    // The skill icon (icon_file) comes from IconObject; the upgrade prop icon is cached here the
    // same way and freed with it.
    private Texture2D prop_icon;
    private bool prop_icon_loaded;
    public Texture2D PropIcon
    {
        get
        {
            if (!prop_icon_loaded)
            {
                prop_icon = Resource.GetIcon(upgrade_prop_icon, 0, 0, false, false);
                prop_icon_loaded = true;
            }
            return prop_icon;
        }
    }

    /// <summary>
    /// Lets callers write if (skill) as a null check.
    /// </summary>
    public static implicit operator bool(MagicWeaponSkill exists)
    {
        return exists != null;
    }

    public override void FreeIcon()
    {
        base.FreeIcon();
        if (prop_icon_loaded)
        {
            Resource.FreeIcon(upgrade_prop_icon);
            prop_icon_loaded = false;
        }
    }
}

public partial class BaptizeReq
{
    /// <summary>
    /// 血炼所需道具锁定数
    /// </summary>
    public byte lock_num;
    /// <summary>
    /// 血炼道具ID
    /// </summary>
    public int prop_id;
    /// <summary>
    /// 血炼道具名称
    /// </summary>
    public string prop_name;
    /// <summary>
    /// 血炼道具图标
    /// </summary>
    public string icon_file;
    /// <summary>
    /// 血炼道具品质 0为无颜色,1为蓝色,2为绿色,3为紫色
    /// </summary>
    public byte prop_quality;
    /// <summary>
    /// 血炼道具数量
    /// </summary>
    public short prop_count;
}
