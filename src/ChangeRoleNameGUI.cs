/*
 * Runs a rename dialog. Init builds the window data and resources and records how many rename
 * items the player owns, and Open shows the window. Each frame, Draw collects the text and button
 * clicks while Action trims the name to 12 characters and checks it again. Every click goes
 * through GUIEvent, which plays a sound and dispatches on EventType. Confirm shows a warning,
 * redirects to a store question when items are short, or sends the rename. Close releases the
 * resources and nulls the window data, so Init must run again before reuse.
 */
using UnityEngine;

public class ChangeRoleNameGUI : IGUI
{
    /// <summary>
    /// These values are the integers passed to GUIEvent; Action passes 0 directly for Close, so
    /// Close must stay 0.
    /// </summary>
    private enum EventType
    {
        Close = 0,
        Random = 1,
        Confirm = 2,
        PropsInfo = 3,
        EmptyTip = 4,
    }

    private GUIResource guiRes;
    private GuiData gdata;
    private string rolename = string.Empty;
    private Rect rectCloseWindow;
    /// <summary>
    /// Validity of the current text; it starts true and is recomputed only while the text is
    /// non-empty, so an empty field keeps the last result.
    /// </summary>
    private bool isNicknameTrue = true;
    private string strTips = S._("昵称长度不符或存在非法字符!");


    #region 内部方法
    public ChangeRoleNameGUI()
    {
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ChangeRoleNameGUI;
        guiRes = new GUIResource("ChangeRoleNameGUI", true, -1, -1);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Click area for Action: a press outside these window bounds counts as a close request.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        if (PlayerManager.modifyPlayerNameCost != null)
        {
            // iMaxStack is overwritten with the count from the package manager; the Confirm branch
            // and the label in ShowWindow treat it as the amount owned and iCurStack as the amount
            // needed.
            PlayerManager.modifyPlayerNameCost.iMaxStack = Control.packageManager.GetPropsMoneyCountByID(PlayerManager.modifyPlayerNameCost.iPropsId, 1);
        }
    }
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }
    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou2");
    }
    public void Close()
    {
        // Free nulls gdata, so Action and Draw return early afterwards and GetGUIData returns
        // null.
        Free();
    }
    public void Action()
    {
        if(gdata == null || !gdata.isShow || !gdata.isFocus)
            return;

        Vector2 mousePosition = Control.inputManager.ScaledScreenMousePosition;
        //鼠标点击关闭窗口
        if(Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(mousePosition))
        {
            GUIEvent(0);
            return;
        }

        // The text is cut to 12 and checked every frame, so isNicknameTrue tracks edits made in
        // Draw.
        if(rolename != string.Empty)
        {
            rolename = Utils.HandleCutString(rolename, 12);
            isNicknameTrue = Utils.CheckRoleName(rolename);
        }
    }
    #endregion

    #region 绘制方法
    public void Draw()
    {
        if(gdata == null || !gdata.isShow)
            return;

        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
        ShowWindow(gdata.id);
        GUI.EndGroup();
    }
    private void ShowWindow(int iWindowID)
    {
        //改名框（九宫格）
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 50);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 20);

        //文本框
        if(string.Empty == rolename)
        {
            // This placeholder is drawn in the same rect before the text area, so it shows only
            // while nothing is typed.
            GUI.Label(guiRes.rects[5], S._("点击输入"), CommonText.str26middleStyles[9]);
        }

        // GUI.enabled is saved and restored so only the text area is disabled when the window
        // lacks focus, leaving later controls unaffected.
        bool gUIEnabled = GUI.enabled;
        GUI.enabled = gUIEnabled && gdata.isFocus;
        // The text area caps input at 12 characters, matching the cut in Action.
        rolename = GUI.TextArea(guiRes.rects[5], rolename, 12, CommonText.str26middleStyles[0]);
        GUI.enabled = gUIEnabled;

        if(GUI.Button(guiRes.rects[9], string.Empty, CommonStyle.buttonStyle60))
        {
            GUIEvent((int)EventType.Random);
        }

        Props prop = PlayerManager.modifyPlayerNameCost;
        if(prop != null)
        {
            GUI.Label(guiRes.rects[6], S._("需求："), CommonText.str22rightStyles[16]);

            //绘制道具
            Graphics.DrawPropsInfo(guiRes.rects[7], prop, false);

            //点击道具图标
            if(GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent((int)EventType.PropsInfo);
            }

            // Shows the name, then owned over needed; for example, 0 owned and 1 needed shows the
            // name followed by （0/1）.
            string strPropsTips = string.Format("{0}（{1}/{2}）", prop.strName, prop.iMaxStack, prop.iCurStack);
            MyGUI.Label(guiRes.rects[51], strPropsTips, CommonText.str22leftStyles[prop.iQuality], 1.0f, Color.clear);
        }


        // Both branches draw the same button in the same rect; only the event differs, with
        // EmptyTip used when nothing has been entered.
        if(rolename != string.Empty)
        {
            if(MyGUI.Button(guiRes.rects[8], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent((int)EventType.Confirm);
            }
        }
        else
        {
            if(MyGUI.Button(guiRes.rects[8], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent((int)EventType.EmptyTip);
            }
        }
    }
    #endregion

    #region 必须实现的接口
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
    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the focus and input checks, so it is stored even when
        // the click is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
            return;

        Control.audioManager.PlaySound("yx_ui_dianji");

        switch (eventType)
        {
            case (int)EventType.Close:
                Control.guiManager.CloseGUI(GUIDef.GUI_ChangeRoleNameGUI);
                break;
            case (int)EventType.Random:
                Control.playerManager.RandomNickname(true, PlayerManager.player.bSex, null);
                break;
            case (int)EventType.Confirm:
                // The checks run in this order: invalid text shows strTips, an unchanged name
                // shows a tip, too few items closes this window and asks about the store, and only
                // otherwise is the rename sent.
                if(isNicknameTrue)
                {
                    if(rolename == PlayerManager.player.strName)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您输入的新昵称与当前昵称相同！"), CommonText.textColors[7], false));
                    }
                    else if(PlayerManager.modifyPlayerNameCost != null && PlayerManager.modifyPlayerNameCost.iMaxStack < PlayerManager.modifyPlayerNameCost.iCurStack)
                    {
                        Control.guiManager.CloseGUI(GUIDef.GUI_ChangeRoleNameGUI);
                        JumpToStoreQuestion jump = new JumpToStoreQuestion();
                        jump.SetJumpType(BusinessManager.EnumStoreType.DaoJu, PlayerManager.modifyPlayerNameCost.iPropsId);
                        QuestionGUI msgbox = new QuestionGUI(S._("缺少更名道具，是否前往商城购买？"), jump);
                        Control.guiManager.OpenGUI(msgbox);
                    }
                    else
                    {
                        Control.playerManager.ModifyRoleName(true, rolename);
                    }
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strTips, CommonText.textColors[7], false));
                }
                break;
            case (int)EventType.PropsInfo:
                if (PlayerManager.modifyPlayerNameCost == null)
                    return;
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, PlayerManager.modifyPlayerNameCost.iPropsId, -1, null, new EnumMenu[] { EnumMenu.PropsDrop, });
                break;

            case (int)EventType.EmptyTip:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("请输入昵称！"), CommonText.textColors[7], false));
                break;
        }
    }
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
    #endregion

    /// <summary>
    /// Replaces the typed text; Action trims and validates it on the next frame like typed input.
    /// </summary>
    public void SetNickName(string randomName)
    {
        rolename = randomName;
    }
}
