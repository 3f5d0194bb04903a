/*
 * Shows a centred, initially hidden popup with a skill's name, level, description and icon. Init
 * builds the window data and resources, and Open makes the popup visible. Action closes the popup
 * when the mouse is pressed outside the window, sending the close command through GUIEvent. Close
 * frees the resource and drops gdata, so Draw and Action do nothing after it.
 */
using System;
using UnityEngine;
using SObject = System.Object;
using Object = UnityEngine.Object;

public class ShowSkillDesGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    private Rect rectCloseWindow;

    private Reward showReward;
    private string strName;
    private Texture2D icon;
    private string strLevel;
    private string strDes;

    /// <summary>
    /// Indexes both CommonTexture2.PropsColorBGSquare and CommonText.str22leftStyles, so it must be
    /// a valid index into both arrays.
    /// </summary>
    int iQuality = 4;


    public ShowSkillDesGUI(string name, string des, int level, Texture2D tex, int quality = 4)
    {
        strName = name;
        strDes = des;
        // The level is turned into text once here rather than on every Draw.
        strLevel = level.ToString();
        icon = tex;
        iQuality = quality;
    }


    /// <summary>
    /// guiRes is only created in Init, so calling this earlier adds a null entry.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {

        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ShowSkillDesGUI;

        guiRes = new GUIResource("ShowSkillDesGUI");
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centres the window on screen; for example, a 1280-wide screen and a 400-wide window give
        // x = (1280 - 400) / 2 = 440.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;


        // The same rectangle in screen coordinates, which Action tests against the scaled mouse
        // position to detect an outside click.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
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

        // Clearing gdata is what stops Draw and Action, because both of them check it for null
        // first.
        gdata = null;

    }


    public void Action()
    {
        // Only a shown window that has focus reacts to the mouse.
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
        {
            return;
        }

        Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            if (!rectCloseWindow.Contains(mousePos))//点击窗口外面
            {
                // Going through GUIEvent applies the same focus and input-state checks that a
                // close button would get.
                GUIEvent((int)CMD_HOME.BUTTON_CLOSE);
                return;
            }
        }

    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // The group makes every guiRes rect relative to the window's top-left corner.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    private void Window(int windowID)
    {
        //底背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 30);
        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);
        //道具背景框
        GUI.DrawTexture(guiRes.rects[6], CommonTexture2.PropsColorBGSquare[iQuality]);

        MyGUI.Label(guiRes.rects[4], S._("技能名字："), CommonText.str22leftStyles[(int)TEXT22LEFT.WHITE]);
        // The name uses the style indexed by quality, so its colour follows iQuality.
        MyGUI.Label(guiRes.rects[2], strName, CommonText.str22leftStyles[iQuality]);

        MyGUI.Label(guiRes.rects[1], S._("技能等级："), CommonText.str22leftStyles[(int)TEXT22LEFT.WHITE]);
        MyGUI.Label(guiRes.rects[82], strLevel, CommonText.str22leftStyles[(int)TEXT22LEFT.YELLOW]);

        MyGUI.Label(guiRes.rects[7], S._("技能说明"), CommonText.str24middleStyles[(int)TEXT24MIDDLE.WHITER]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[22], guiRes.images[22], 10);
        GUI.Label(guiRes.rects[5], strDes, CommonText.str22leftStyles[(int)TEXT22LEFT.WHITE]);

        //道具图标
        if (icon != null)
        {
            GUI.DrawTexture(guiRes.rects[6], icon);
        }
    }
    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the manager before the focus check, so it is stored even
        // when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        if (eventType == (int)CMD_HOME.BUTTON_CLOSE)
        {
            Control.guiManager.CloseGUI(gdata.id);
        }

    }
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    public int CurrentClickButton()
    {
        return (int)HOMEGUI_BUTTONNAME.NULL;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }


    public GuiData GetGUIData()
    {
        return gdata;
    }

}
