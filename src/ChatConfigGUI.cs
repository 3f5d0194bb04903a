/*
 * Shows a window of checkboxes, one for each channel in ChatSystemGUI.channel_can_banned, laid out
 * two to a row. Each click flips that channel's bit in the shared ChatMsgBannedMask and copies the
 * whole mask to Config. A mouse press outside the window closes it through the GUI manager.
 */
using UnityEngine;

/// <summary>
/// 聊天功能配置界面
/// </summary>
public class ChatConfigGUI : IGUI
{
    private GuiData guiData;//界面数据
    private GUIResource guiRes;//界面资源

    #region 内部方法

    public ChatConfigGUI()
    {

    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiRes = new GUIResource("ChatConfigGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ChatConfigGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.ForceShowScene = true;
    }
    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_chuangkou2");
        guiData.isShow = true;
    }
    public void Close()
    {
        // Hides the window and frees its resources but keeps guiData, so Draw returns early on
        // isShow.
        guiData.isShow = false;
        guiRes.Free();
    }

    public void Action()
    {
        if (!guiData.isShow || !guiData.isFocus)
            return;
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            Rect myRect = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);
            if (!myRect.Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                // Marks the press as having hit a GUI element before the window closes.
                SceneManager.isTouchGUIButton = true;
                Control.guiManager.CloseGUI(this);
                return;
            }
        }
    }

    #endregion

    #region 绘制方法

    public void Draw()
    {
        if (null == guiData || !guiData.isShow)
            return;

        GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
        WindowFunc(guiData.id);
        GUI.EndGroup();
    }

    //绘制窗口
    void WindowFunc(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 10);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        MyGUI.Label(guiRes.rects[103], S._("频道屏蔽"), CommonText.str30middleStyles[0]);

        // 绘制checkbox
        float offsetx = 0.0f, offsety = 0.0f; 
        for (int i = 0; i < ChatSystemGUI.channel_can_banned.Count; ++i)
        {
            ChatMessageChannel channel = ChatSystemGUI.channel_can_banned[i];

            
            // Two-column grid: index i goes to column i % 2 and row i / 2, so i = 3 is offset by
            // one cell width and one cell height.
            offsetx = (i % 2) * guiRes.rects[6].width;
            offsety = (i / 2) * guiRes.rects[6].height;

            // 绘制条目文字
            GUI.Label(OffsetRect(guiRes.rects[7], offsetx, offsety), string.Format(S._("{0}频道"), ChatSystemGUI.ChatChannelTitle[channel]), CommonText.str26middleStyles[10]);

            GUI.DrawTexture(OffsetRect(guiRes.rects[10], offsetx, offsety), guiRes.images[10]);

            // The click area reacts only while the window is focused; the checkbox frame is drawn
            // either way.
            if (guiData.isFocus && GUI.Button(OffsetRect(guiRes.rects[10], offsetx, offsety), string.Empty, GUIStyle.none))
            {
                // XOR toggles the channel's bit, so channel 2 flips the bit with value 4; the
                // updated mask is then copied to Config.
                ChatSystemGUI.ChatMsgBannedMask ^= (1 << (((int)channel) & 31));
                Config.ChatMsgBannedMask = ChatSystemGUI.ChatMsgBannedMask;
            }
            // The tick is drawn whenever the bit is set, so it already reflects a toggle made
            // earlier in the same loop pass.
            if ((ChatSystemGUI.ChatMsgBannedMask & (1 << (int)channel)) != 0)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[26], offsetx, offsety), guiRes.images[26]);
            }
        }
    }

    /// <summary>
    /// Rect is a value type, so src is a copy and the caller's rect stays unchanged.
    /// </summary>
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }
    #endregion

    #region 必须实现的接口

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
    #endregion
}
