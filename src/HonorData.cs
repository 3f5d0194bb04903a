/*
 * Honors carry a lazily loaded icon and a remaining-time value that counts down from start_time
 * unless locked. HonorSlot holds two honor references and classifies how full the slot is.
 */
using System;
using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;

public class HonorGroup
{
    public byte id;
    public string name;
}

public class Honor
{
	public int id;
    public bool locked;
    public string name;
    public string icon_file;
    public byte group_id;
    public EHonorType type;
    public int left_time;
    public string desc;
    public List<Attri> attris;
    public List<string> effects;
    public string adron;

    public int start_time = -1; // 开始激活的时间

    public float ValidTime
    {
        // A locked honor returns left_time unchanged; otherwise the seconds elapsed since
        // start_time are subtracted. Example: left_time 60, start_time 10 and Time.time 25 give
        // 45. The result can go negative.
        get { return locked ? left_time : (left_time - (Time.time - start_time)); }
    }

    Texture icon_tex;
    bool loaded_icon;
    public Texture icon
    {
        get
        {
            // loaded_icon stops repeated GetIcon calls, including when a load returns null; only
            // Free resets it so a later read can load again.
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

public class HonorSlot
{
    public byte slot_id;
    public Honor[] honors = new Honor[2];

    public HonorSlot()
    {
    }

    /// <summary>
    /// Copies references, so both slots share the same Honor objects.
    /// </summary>
    public HonorSlot(HonorSlot source)
    {
        slot_id = source.slot_id;
        honors[0] = source.honors[0];
        honors[1] = source.honors[1];
    }

    public EHonorSlotFlag ContentFlag
    {
        get
        {
            // The slot is Half only when exactly one honor is present and it is HHT_PERMANENT; a
            // single non-permanent honor or two honors give Full.
            if (honors[0] == null && honors[1] == null)
            {
                return EHonorSlotFlag.Empty;
            }
            else if ((honors[0] != null && honors[0].type == EHonorType.HHT_PERMANENT && honors[1] == null) ||
                (honors[1] != null && honors[1].type == EHonorType.HHT_PERMANENT && honors[0] == null))
            {
                return EHonorSlotFlag.Half;
            }
            return EHonorSlotFlag.Full;
        }
    }
}
