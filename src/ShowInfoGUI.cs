/*
 * Shows a message box holding one text and a confirm button. The constructor stores the text and
 * the style to draw it with. Init builds the hidden window from the "ShowInfoGUI" layout, and Open
 * shows it and plays a sound. Clicking confirm goes through GUIEvent: it runs ProcessOK on the
 * handler given to SetGUIEvent, or closes the SHOWINFO window if no handler was set.
 */
using UnityEngine;

/// <summary>
/// 消息GUI
/// </summary>
public class ShowInfoGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    private IGUIEvent guiEvent;//不同窗口有不同事件

    private GUIStyle contentStyle;
    private string strContent;
    /// <summary>
    /// A null style falls back to the centred white 24-size text style.
    /// </summary>
    public ShowInfoGUI(string content, GUIStyle style = null)
    {
        this.strContent = content;
        if (style != null)
        {
            contentStyle = style;
        }
        else
        {
            contentStyle = CommonText.str24middleStyles[(int)(enumtxtColor.WHITE)];
        }
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        // The box stays hidden until Open is called.
        gdata.isShow = false;
        gdata.id = ((int)GUIType.SHOWINFO);
        guiRes = new GUIResource("ShowInfoGUI", true, -1, -1);
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
    }

    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou2");
    }

    public void Close()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        guiEvent = null;
    }

    public void Action()
    {
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    private void Window(int windowID)
    {
        // Guards against a frame drawn after Close has cleared gdata.
        if (gdata == null)
            return;

        //背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);

        GUI.Label(guiRes.rects[6], strContent, contentStyle);
        //确定
        if (MyGUI.Button(guiRes.rects[8], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(((int)enumGUIButton.CONFIRM));
            return;
        }
    }

    /// <summary>
    /// Must be called before the player confirms; passing null brings back the plain close.
    /// </summary>
    public void SetGUIEvent(IGUIEvent events)
    {
        guiEvent = events;
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        // The event is dropped unless the box has focus and the input manager's state is true.
        if (!gdata.isFocus || !Control.inputManager.GetState())
            return;

        if (eventType == ((int)enumGUIButton.CONFIRM))
        {
            Control.audioManager.PlaySound("yx_ui_dianji");

            // With a handler set, this method does not close the box itself; that is left to
            // ProcessOK.
            if (guiEvent != null)
            {
                guiEvent.ProcessOK();
            }
            else
            {
                // Closes by window type id, the same id Init gave gdata.
                Control.guiManager.CloseGUI(((int)GUIType.SHOWINFO));
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }
}
