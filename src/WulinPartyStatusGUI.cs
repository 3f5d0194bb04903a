/*
 * A popup showing the running party's time left and a list of toasts. Init lays it out and
 * requests toast text from the manager; Draw reads the static toastTexts each frame, so any
 * replacement of that array shows in an open window. The time left comes from the manager's
 * wulinParyt, the same object WulinPartyGUI holds after UpdateData and counts down in Action. A
 * click outside the window while it has focus closes it.
 */
using UnityEngine;

/// <summary>
/// The running party: its time left and the toasts the server offers (asked for on opening and
/// again with the refresh button).
/// </summary>
public class WulinPartyStatusGUI : IGUI
{
    /// <summary>
    /// Nothing in this class writes it; while it is null, Draw lists no toasts.
    /// </summary>
    public static string[] toastTexts;

    private GuiData guiData;
    private GUIResource guiRes;

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_WulinPartyStatusGUI;
        guiRes = new GUIResource("WulinPartyStatusGUI", true, -1, -1);
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        Control.prerogativeActivityManager.HandleUpateToastText(true, null);
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        // isShow is cleared before the layout is freed, and Draw checks isShow first, so it stops
        // reading the freed rects.
        guiRes.Free();
    }

    public void Action()
    {
        // Closes only on a left-button press while focused, and only when the scaled mouse
        // position lies outside the window's rect.
        if (guiData.isShow && guiData.isFocus && Control.inputManager.GetMouseButtonDown(0)
            && !new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
        {
            Control.guiManager.CloseGUI(this);
        }
    }

    public void Draw()
    {
        if (guiData == null || !guiData.isShow)
        {
            return;
        }
        GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
        Graphics.DrawTextureWithPixBorder(guiRes.rects[0], guiRes.images[0], 30);
        MyGUI.Label(guiRes.rects[1], S._("武林酒会"), CommonText.str28middleStyles[0]);
        // Read each frame; while the manager has no party data, the time-left line is skipped.
        WuLinParty party = Control.prerogativeActivityManager.wulinParyt;
        if (party != null)
        {
            GUI.Label(guiRes.rects[2], string.Format(S._("酒会剩余时间：{0}"), Utils.TimeFormate((int)party.partyLeftTime)), CommonText.str18leftStyles[4]);
        }
        if (toastTexts != null)
        {
            for (int i = 0; i < toastTexts.Length; i++)
            {
                // Toasts stack downward one rects[3] height apart, so the third toast (i = 2) sits
                // two row heights below the first.
                GUI.Label(Utils.OffsetRect(guiRes.rects[3], 0, i * guiRes.rects[3].height), toastTexts[i], CommonText.str18leftStyles[0]);
            }
        }
        if (MyGUI.Button(guiRes.rects[4], S._("换一批"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            // Asks for a new set; the list on screen changes only when toastTexts is replaced.
            Control.prerogativeActivityManager.HandleUpateToastText(true, null);
        }
        GUI.EndGroup();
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
        guiData.isFocus = ok;
    }
}
