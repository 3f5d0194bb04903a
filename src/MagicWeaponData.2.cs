using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;

public class MagicWeaponSlot
{
    public byte slot_id;
    public byte lock_flag; // 0: 不锁定 1:锁定, 2: 未开启
    public short unlock_lv_req; // 开启等级要求
    public int magic_weapon_id = -1;
}

public class MagicWeaponPiece
{
    public byte slot;
    public int prop_id;
    public string icon_file;
    public short level; // 等级
    public int fed_count; // 已飞碎片数量
    public int max_need; // 升级需要数量
    /// <summary>
    /// For example, fed_count 30 with max_need 120 gives 0.25. Float division by a max_need of 0
    /// gives Infinity or NaN rather than throwing.
    /// </summary>
    public float updata_percent { get { return (float)fed_count / (float) max_need; } }

    Texture icon_tex;
    bool loaded_icon;
    /// <summary>
    /// The icon is loaded at most once, the same way as Honor.icon. Free releases it only if this
    /// object loaded it.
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

    public void Free()
    {
        if (icon_file != null && icon_file.Length > 0 &&
            icon_tex != null && loaded_icon)
        {
            Resource.FreeIcon(icon_file);
            icon_tex = null;
            loaded_icon = false;
        }
    }
}

public class MagicWeaponAtti
{
    public byte slot_id;
    public short activate_lv_req; // 激活等级需求
    public short type;
    public int value; // 实际攻击力或防御力
    public byte quality; // 品阶
    public byte max_quality;
    public bool locked;
}

public class BaptizeReq
{
    public byte lock_num;
    public int prop_id;
    public string prop_name;
    public string icon_file;
    public byte prop_quality; // 道具品阶
    public short prop_count; // 消耗数量

    Texture icon_tex;
    bool loaded_icon;
    /// <summary>
    /// Same load-once icon caching and Free rules as MagicWeaponPiece.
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

    public void Free()
    {
        if (icon_file != null && icon_file.Length > 0 &&
            icon_tex != null && loaded_icon)
        {
            Resource.FreeIcon(icon_file);
            icon_tex = null;
            loaded_icon = false;
        }
    }
}

public class MonsterManual : IconObject
{
    public int id; // 怪物ID
    public string name; // 怪物名称
    public short req_level; // 需求玩家等级
    public List<MagicWeaponSkill> skills = new List<MagicWeaponSkill>();
}
