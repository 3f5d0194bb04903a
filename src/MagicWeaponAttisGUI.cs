/*
 * Shows a scrollable panel of summed attribute bonuses from the magic weapons in the equipped
 * slots. The constructor gathers and totals the bonuses once. Init builds the window data and the
 * slider from the GUI resource, and must run before Action, Draw or SetFoucs use them. Action
 * scrolls the list and closes the panel on a click outside it, while Draw lists one row of name
 * and value per attribute type.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicWeaponAttisGUI : IGUI
{
    Slide slide;
    GUIResource guiRes;
    GuiData guiData;
    List<MagicWeaponAtti> attis = new List<MagicWeaponAtti>();
    /// <summary>
    /// For each slot, the weapon is looked up by id, and slots with no weapon or a null attribute
    /// list are skipped. Every attribute whose activate_lv_req is at most the weapon level is added
    /// into one entry per type, kept in first-seen order. For example, values 5 and 3 of the same
    /// type become a single entry of 8.
    /// </summary>
    public MagicWeaponAttisGUI()
    {
        for (int i = 0; i < MagicWeaponManager.magic_weapon_slots.Count; i++)
        {
            MagicWeapon mw = MagicWeaponManager.magic_weapons.Find(item => item.id == MagicWeaponManager.magic_weapon_slots[i].magic_weapon_id);
            if (mw == null || mw.attis == null)
                continue;
            for (int j = 0; j < mw.attis.Count; j++)
            {
                if (mw.level >= mw.attis[j].activate_lv_req)
                {
                    MagicWeaponAtti mwa = attis.Find(item => item.type == mw.attis[j].type);
                    if(mwa == null)
                    {
                        mwa = new MagicWeaponAtti();
                        mwa.type = mw.attis[j].type;
                        attis.Add(mwa);
                    }
                    mwa.value += mw.attis[j].value;
                }
            }
        }
    }
    public void Init()
    {
        guiRes = new GUIResource("MagicWeaponAttisGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_MagicWeaponAttisGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // The scroll area rect is relative to the window, so it is shifted by the window position
        // to give the slider screen coordinates.
        Rect rect = OffsetRect(guiRes.rects[1], guiData.x, guiData.y);
        slide = new Slide(rect, Control.inputManager);
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Open()
    {
        guiData.isShow = true;
    }
    public void Close()
    {
        guiData.isShow = false;
        // The resource is freed here, so nothing may draw from it until the panel is set up again.
        guiRes.Free();
    }
    public void Action()
    {
        if (!guiData.isFocus || !guiData.isShow)
            return;
        slide.Update();
        // Any held left button outside the window bounds closes the panel, checked against the
        // scaled mouse position.
        if (Control.inputManager.GetMouseButton(0))
        {
            Rect rect = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);
            if (!rect.Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                Control.guiManager.CloseGUI(this);
            }
        }
    }
    public void Draw()
    {
        if (guiData == null || !guiData.isShow)
            return;
        GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
        WindowFunc(guiData.id);
        GUI.EndGroup();
    }
    void WindowFunc(int id)
    {
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);
        GUI.DrawTexture(guiRes.rects[56], guiRes.images[56]);
        GUI.Label(guiRes.rects[98], S._("法宝总属性加成"), CommonText.str22middleStyles[0]);
        GUI.BeginGroup(guiRes.rects[1]);
        // Inside the nested group the origin is the scroll area's corner, so window-relative row
        // rects are shifted back by that corner and then moved by the scroll offset.
        float x = -guiRes.rects[1].x;
        float y = -guiRes.rects[1].y + slide.CurrSlidePos;
        for (int i = 0; i < attis.Count; i++)
        {
            GUI.Label(OffsetRect(guiRes.rects[60], x, y), EnumManager.strEnumAttrName[(int)attis[i].type], CommonText.str20middleStyles[10]);
            GUI.Label(OffsetRect(guiRes.rects[69], x, y), EnumManager.GetAttrString((EnumManager.EnumAttrType)attis[i].type, attis[i].value), CommonText.str20middleStyles[10]);
            y += guiRes.rects[5].height;
        }
        // Scroll length grows with the row count: 4 entries with a row height of 30 give 120.
        slide.MaxLength = attis.Count * guiRes.rects[5].height;
        slide.DrawSlideBar(guiRes.rects[1], 10, null);
        GUI.EndGroup();
    }
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }
    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        
    }

    public void SetFoucs(bool ok)
    {
        // Focus and slider input are switched together, so the list only scrolls while the panel
        // has focus.
        slide.Enable = guiData.isFocus = ok;
    }
}
