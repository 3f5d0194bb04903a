/*
 * Client-side members added to partial classes. MagicWeaponPiece gets a feeding progress ratio,
 * and both it and BaptizeReq get an icon loaded on first read and released by Free.
 * MagicWeaponAtti gets a locked flag.
 */
using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;

public partial class MagicWeaponPiece
{
    /// <summary>
    /// Casting to float avoids integer division; for example 3 fed out of 4 gives 0.75. A max_need
    /// of 0 yields Infinity, or NaN when fed_count is also 0.
    /// </summary>
    public float updata_percent { get { return (float)fed_count / max_need; } }

    Texture icon_tex;
    bool loaded_icon;
    public Texture icon
    {
        get
        {
            // Loads at most once: loaded_icon stays true even if GetIcon returns null, so there is
            // no retry until Free resets it.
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
        // Releases only when a texture was actually obtained, then clears both fields so the next
        // icon read loads again.
        if (icon_file != null && icon_file.Length > 0 &&
            icon_tex != null && loaded_icon)
        {
            Resource.FreeIcon(icon_file);
            icon_tex = null;
            loaded_icon = false;
        }
    }
}

public partial class MagicWeaponAtti
{
    public bool locked;
}

public partial class BaptizeReq
{

    Texture icon_tex;
    bool loaded_icon;
    public Texture icon
    {
        get
        {
            // Same load-once rule as MagicWeaponPiece.icon, keyed on this object's icon_file.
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

public partial class MonsterManual : IconObject
{
}
