/*
 * Init sorts the schedule entries visible at the player's level into seven lists of names, one per
 * weekday. Draw lays them out as side-by-side columns under weekday headers and highlights the
 * current day. Columns are spaced by rect 1's width and rows by rect 2's height, with no scrolling
 * and no input. Close frees the layout but keeps dayActivities, which the next Init rebuilds from
 * scratch.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Week tab of the helper window: a column a weekday, Monday first, listing the schedule's
/// activities held that day (huodongDate lists weekday numbers 1-7 split by '|'; empty is every
/// day). Today's column is marked.
/// </summary>
public class HelperWeekGUI : IGUI
{
    private const int DAYS = 7;

    private GUIResource guiRes;
    private GuiData gdata;
    private HelperMainGUI helperMainGUI;
    private string[] dayNames = new string[] { S._("周一"), S._("周二"), S._("周三"), S._("周四"), S._("周五"), S._("周六"), S._("周日") };
    /// <summary>
    /// Index 0 is Monday and 6 is Sunday, matching dayNames. Each list is replaced in Init.
    /// </summary>
    private List<string>[] dayActivities = new List<string>[DAYS];

    public HelperWeekGUI(HelperMainGUI mainGUI)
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
        gdata.id = GUIDef.GUI_HelperWeekGUI;
        guiRes = new GUIResource("HelperWeekGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        for (int d = 0; d < DAYS; d++)
        {
            dayActivities[d] = new List<string>();
        }
        foreach (ScheduleHelperManager.ScheduleP p in Control.scheduleHelperManager.schedulePs)
        {
            if (p.xianshiLevel > PlayerManager.player.iLevel)
            {
                continue;
            }
            // A null or empty huodongDate gives no tokens, and the check below counts that as
            // every day.
            string[] days = string.IsNullOrEmpty(p.huodongDate) ? new string[0] : p.huodongDate.Split('|');
            for (int d = 0; d < DAYS; d++)
            {
                // Tokens are compared as exact strings: "3" adds the name to index 2, Wednesday,
                // while " 3" or "03" matches no day.
                if (days.Length == 0 || Array.IndexOf(days, (d + 1).ToString()) >= 0)
                {
                    dayActivities[d].Add(p.name);
                }
            }
        }
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
    }

    public void Action()
    {
    }

    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
        {
            return;
        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[0], guiRes.images[0], 30);
        // DayOfWeek counts Sunday as 0. Adding 6 and taking the result mod 7 makes Monday 0:
        // Monday 1 becomes 0, Saturday 6 becomes 5, and Sunday 0 becomes 6.
        int today = ((int)DateTime.Now.DayOfWeek + 6) % DAYS;
        for (int d = 0; d < DAYS; d++)
        {
            // Column d starts d widths of rect 1 to the right, so column 3 starts three widths
            // from column 0.
            float ox = d * guiRes.rects[1].width;
            Rect head = Utils.OffsetRect(guiRes.rects[1], ox, 0);
            if (d == today)
            {
                Graphics.DrawTextureWithPixBorder(head, CommonTexture2.SelectFrameWidth, 10);
            }
            GUI.Label(head, dayNames[d], CommonText.str20middleStyles[d == today ? 4 : 0]);
            for (int i = 0; i < dayActivities[d].Count; i++)
            {
                // The i-th name of a day is drawn i row heights below rect 2, in that day's
                // column.
                GUI.Label(Utils.OffsetRect(guiRes.rects[2], ox, i * guiRes.rects[2].height), dayActivities[d][i], CommonText.str16middleStyles[0]);
            }
        }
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
    /// This tab has no slider, so only gdata takes the focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        if (gdata != null)
        {
            gdata.isFocus = ok;
        }
    }
}
