/*
 * Shows a scrollable list of the schedule manager's activities whose xianshiLevel is at or below
 * the player's level. Each row has an icon, name, days and hours, a state line and a description.
 * Init filters the list, loads each icon and calls ActivityNotify. StateText then reads tries-left
 * counts from the manager's cishu_list, so a row's state stays empty until that list has its id.
 * Close frees the icons and the layout, so Init must run before the next Open.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Schedule tab of the helper window: the activities of the daily schedule table shown at the
/// player's level, with their days and hours and the tries left today (asked from the server on
/// opening) or the level that opens them.
/// </summary>
public class HelperScheduleGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    private HelperMainGUI helperMainGUI;
    private SliderControl sliderControl;
    private float sliderY = 0;
    /// <summary>
    /// FindAll copies the references, not the entries, so setting iconTex here also changes the
    /// objects held in schedulePs.
    /// </summary>
    private List<ScheduleHelperManager.ScheduleP> schedules = new List<ScheduleHelperManager.ScheduleP>();

    public HelperScheduleGUI(HelperMainGUI mainGUI)
    {
        helperMainGUI = mainGUI;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_HelperScheduleGUI;
        guiRes = new GUIResource("HelperScheduleGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        int x = (int)helperMainGUI.GetGUIData().x + (int)helperMainGUI.SonGUIRect.x;
        int y = (int)helperMainGUI.GetGUIData().y + (int)helperMainGUI.SonGUIRect.y;
        sliderControl = new SliderControl(new Rect(guiRes.rects[1].x + x, guiRes.rects[1].y + y, guiRes.rects[1].width, guiRes.rects[1].height), Control.inputManager, null);
        // The filter runs once per Init. If the player's level changes while the tab is open, no
        // rows are added until the next Init.
        schedules = Control.scheduleHelperManager.schedulePs.FindAll(p => p.xianshiLevel <= PlayerManager.player.iLevel);
        for (int i = 0; i < schedules.Count; i++)
        {
            // Each icon loaded here is freed by the same iconName in Close.
            schedules[i].iconTex = Resource.GetIcon(schedules[i].iconName, 1, 1, false, false);
        }
        Control.scheduleHelperManager.ActivityNotify(true, null);
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        // Icons are released by name, and iconTex is cleared on the shared objects. The schedules
        // list itself stays until the next Init replaces it.
        for (int i = 0; i < schedules.Count; i++)
        {
            Resource.FreeIcon(schedules[i].iconName);
            schedules[i].iconTex = null;
        }
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        sliderControl = null;
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            // Content height is row count times the height of row rect 2; for example, 6 rows of
            // 80 give 480. The row height is passed as a further argument.
            sliderY = sliderControl.SliderUpDown(schedules.Count * guiRes.rects[2].height, guiRes.rects[2].height, true);
        }
    }

    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
        {
            return;
        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[0], guiRes.images[0], 30);
        GUI.BeginGroup(guiRes.rects[1]);
        // Row rects come from the layout while the group starts at rect 1's corner, so subtracting
        // rect 1's origin moves them into the group. sliderY shifts every row.
        float ox = -guiRes.rects[1].x;
        float oy = sliderY - guiRes.rects[1].y;
        for (int i = 0; i < schedules.Count; i++)
        {
            ScheduleHelperManager.ScheduleP p = schedules[i];
            Graphics.DrawTextureWithPixBorder(Utils.OffsetRect(guiRes.rects[2], ox, oy), guiRes.images[2], 10);
            if (p.iconTex != null)
            {
                GUI.DrawTexture(Utils.OffsetRect(guiRes.rects[3], ox, oy), p.iconTex);
            }
            GUI.Label(Utils.OffsetRect(guiRes.rects[4], ox, oy), p.name, CommonText.str20leftStyles[0]);
            GUI.Label(Utils.OffsetRect(guiRes.rects[5], ox, oy), string.Format("{0} {1}-{2}", p.huodongDate, p.startTime, p.endTime), CommonText.str16leftStyles[0]);
            GUI.Label(Utils.OffsetRect(guiRes.rects[6], ox, oy), StateText(p), CommonText.str16leftStyles[0]);
            GUI.Label(Utils.OffsetRect(guiRes.rects[7], ox, oy), p.des, CommonText.str16leftStyles[0]);
            // Each row is one row height below the last; with a row height of 80, the third row is
            // drawn 160 below the first.
            oy += guiRes.rects[2].height;
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// The level lock is checked first. With kaiqiLevel 30 and the player at level 25, the row
    /// shows the opening level, not tries. After that it shows the tries left for the matching id,
    /// or an empty string if cishu_list has no entry yet.
    /// </summary>
    private string StateText(ScheduleHelperManager.ScheduleP p)
    {
        if (p.kaiqiLevel > PlayerManager.player.iLevel)
        {
            return string.Format(S._("{0}级开启"), p.kaiqiLevel);
        }
        ScheduleHelperManager.CiShu c = Control.scheduleHelperManager.cishu_list.Find(item => item.id == p.id);
        if (c == null)
        {
            return string.Empty;
        }
        return string.Format(S._("剩余次数:{0}"), c.shengyu_cishu);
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
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
    }

    /// <summary>
    /// Passes focus on to the slider. Both null checks allow calls after Close.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        if (gdata != null)
        {
            gdata.isFocus = ok;
        }
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
}
