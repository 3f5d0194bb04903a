/*
 * Shows the notice text from DailyLoginManager.strPostContents in a scrollable area of the helper
 * window. Init builds the layout, places the slider over rect 1 and measures the text height once.
 * While the tab is shown and focused, Action passes that height to the slider, and Draw moves the
 * label by the offset the slider returns. Close frees the layout and clears gdata and the slider,
 * so Init must run again before Open, because Open writes into gdata.
 */
using UnityEngine;

/// <summary>
/// Notice tab of the helper window: the update notice text (DailyLoginManager), scrolled.
/// </summary>
public class HelperPostGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    private HelperMainGUI helperMainGUI;
    private SliderControl sliderControl;
    /// <summary>
    /// Scroll offset returned by the slider on each focused Action frame; Draw uses it as the
    /// label's top.
    /// </summary>
    private float sliderY = 0;
    /// <summary>
    /// Height of the whole notice at rect 1's width. It stays 0 when Init finds no text.
    /// </summary>
    private float sideHeight = 0;

    public HelperPostGUI(HelperMainGUI mainGUI)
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
        gdata.id = GUIDef.GUI_HelperPostGUI;
        guiRes = new GUIResource("HelperPostGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        // The slider's rect is rect 1 moved by the main window's position plus its child-area
        // offset, so the slider takes input where this tab is drawn.
        int x = (int)helperMainGUI.GetGUIData().x + (int)helperMainGUI.SonGUIRect.x;
        int y = (int)helperMainGUI.GetGUIData().y + (int)helperMainGUI.SonGUIRect.y;
        sliderControl = new SliderControl(new Rect(guiRes.rects[1].x + x, guiRes.rects[1].y + y, guiRes.rects[1].width, guiRes.rects[1].height), Control.inputManager, null);
        // The text is measured only here, so text that arrives after Init keeps a height of 0
        // until Init runs again.
        if (DailyLoginManager.strPostContents != null)
        {
            // The text is measured with the same style and width that Draw uses, so the scroll
            // range matches what is drawn.
            sideHeight = CommonText.str20upperleftStyles[0].CalcHeight(new GUIContent(DailyLoginManager.strPostContents), guiRes.rects[1].width);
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
        sliderControl = null;
    }

    public void Action()
    {
        // Only a shown, focused tab scrolls. sliderY keeps its last value while the tab is
        // unfocused.
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            sliderY = sliderControl.SliderUpDown(sideHeight);
        }
    }

    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
        {
            return;
        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[0], guiRes.images[0], 30);
        // Null or empty text shows a centred placeholder and skips the clipped group.
        if (string.IsNullOrEmpty(DailyLoginManager.strPostContents))
        {
            GUI.Label(guiRes.rects[1], S._("暂无公告"), CommonText.str24middleStyles[9]);
            return;
        }
        // BeginGroup clips drawing to rect 1 and starts coordinates at its corner, so a label at
        // (0, sliderY) scrolls inside the frame.
        GUI.BeginGroup(guiRes.rects[1]);
        GUI.Label(new Rect(0, sliderY, guiRes.rects[1].width, sideHeight), DailyLoginManager.strPostContents, CommonText.str20upperleftStyles[0]);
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
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
    }

    /// <summary>
    /// The null checks let focus changes arrive after Close has cleared both fields.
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
