/*
 * Shows a centered popup describing one Reward: its icon over a quality-colored frame, its name,
 * either a quantity or a required player level, and a description. Init must run first, because it
 * creates gdata and lays the window out from the "ViewRewardGUI" resource. Open then makes the
 * window visible. Draw renders it on each GUI pass, and Action closes it when the left button is
 * pressed outside the window while it is shown and focused. Close frees the resource and nulls
 * gdata, after which Draw and Action do nothing.
 */
using UnityEngine;

public class ViewRewardGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata;
    Rect rectCloseWindow;

    /// <summary>
    /// The reward to display; Window returns without drawing anything while it is null.
    /// </summary>
    private Reward showReward;

    public ViewRewardGUI(Reward reward)
    {
        showReward = reward;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init()
    {
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = (int)GUIData.cVIEW_REWARD_GUI_ID;
        this.guiRes = new GUIResource("ViewRewardGUI");
        this.gdata.width = guiRes.width;
        this.gdata.height = guiRes.height;
        // Centers the window on screen, e.g. a 600-wide resource on a 1280-wide screen gives x =
        // (1280 - 600) / 2 = 340.
        this.gdata.x = (Screen.width - this.gdata.width) / 2.0f;
        this.gdata.y = (Screen.height - this.gdata.height) / 2.0f;

        // Window bounds in screen coordinates, captured once at Init; Action tests clicks against
        // this copy, so it does not follow later changes to gdata or screen size.
        rectCloseWindow = new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height);
    }
    public void Open()
    {
        this.gdata.isShow = true;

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
    }
    public void Action()
    {
        // 防止其它窗口相通点栏时，窗口关闭后的鼠标事件触发此窗口状态改变
        if (gdata == null || gdata.isShow == false || gdata.isFocus == false)
            return;

        Vector2 pos = Control.inputManager.ScaledScreenMousePosition;

        // Any left click outside the window bounds is treated as a request to close; clicks inside
        // are left to the controls drawn in Window.
        if (Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(pos))
        {
            this.GUIEvent((int)EnumGUIEventType.EXIT_CHILD_GUI_EVENT);
            return;
        }
    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // The group makes every guiRes rect used in Window relative to the window's top-left
            // corner.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    private void Window(int windowID)
    {
        if (showReward == null)
        {
            return;
        }

        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);

        //图标和质量底框
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        // The quality frame is picked by indexing PropsColorBGSquare with iQuality, so iQuality
        // must be a valid index into that array.
        GUI.DrawTexture(guiRes.rects[6], CommonTexture2.PropsColorBGSquare[showReward.iQuality]);

        // An explicit icon texture wins. Otherwise an iType 1 reward with id in [1, number of
        // economic value names) gets the matching economic icon. Any other case, such as iType 1
        // with id 0, shows only the frames.
        if (showReward.texIcon != null)
        {
            GUI.DrawTexture(guiRes.rects[6], showReward.texIcon);
        }
        else if (showReward.iType == 1 && showReward.id >= 1 && showReward.id < EnumManager.strEnumEconomicValue.Count)
        {
            GUI.DrawTexture(guiRes.rects[6], CommonIcon.EconomicIcon[showReward.id]);
        }

        // A nameless iType 1 reward takes its name from the economic value name table, and the
        // name is written back into the Reward object itself.
        if (showReward.iType == 1 && showReward.strName == null && showReward.id < EnumManager.strEnumEconomicValue.Count)
        {
            showReward.strName = EnumManager.strEnumEconomicValue[showReward.id];
        }

        //奖励物品名称
        GUI.Label(guiRes.rects[4], showReward.strName, CommonText.str24leftStyles[16]);

        //奖励物品数量或使用等级
        if (showReward.iNum > 0 && (showReward.iType == 1 || showReward.iPlayerLevel == 0))
        {
            GUI.Label(guiRes.rects[1], string.Format(S._("数量：<color={0}>{1}</color>"), CommonText.strTextColors[16], showReward.iNum), CommonText.str24leftStyles[16]);
        }
        else
        {
            if (PlayerManager.player.iLevel < showReward.iPlayerLevel)
            {
                GUI.Label(guiRes.rects[1], string.Format(S._("使用等级：<color={0}>{1}</color>"), CommonText.strTextColors[(int)EnumColor.Red], showReward.iPlayerLevel), CommonText.str24leftStyles[16]);
            }
            else
            {
                GUI.Label(guiRes.rects[1], string.Format(S._("使用等级：<color={0}>{1}</color>"), CommonText.strTextColors[16], showReward.iPlayerLevel), CommonText.str24leftStyles[16]);
            }
        }

		//描述底图
        Graphics.DrawTextureWithPixBorder(guiRes.rects[22], guiRes.images[22], 20);

        //奖励物品描述
        if (showReward.strDes != null)
        {
            GUI.Label(guiRes.rects[5], showReward.strDes, CommonText.str20upperleftStyles[10]);
        }
        else
        {
            // A missing description shows "~" instead of an empty box.
            GUI.Label(guiRes.rects[5], "~", CommonText.str20upperleftStyles[10]);
        }
    }
    /// <summary>
    /// The event type is recorded on the GUI manager before any check, so it is stored even when
    /// focus, input state or the guide manager then stop the event.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        // 记录点击的按钮事件
        Control.guiManager.currentGUIEventType = eventType;

        // 窗口处理是否有焦点
        if (gdata.isFocus == false || !Control.inputManager.GetState())
        {
            return;
        }
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }

        if (eventType == (int)EnumGUIEventType.EXIT_CHILD_GUI_EVENT)
        {
            Control.guiManager.CloseGUI((int)GUIData.cVIEW_REWARD_GUI_ID);
        }
    }
    public void SetFoucs(bool ok)
    {
        // Only valid between Init and Close, since Close sets gdata to null.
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
        return this.gdata;
    }
}
