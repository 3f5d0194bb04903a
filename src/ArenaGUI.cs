using System;
using System.Collections.Generic;
using UnityEngine;

public class ArenaGUI : IGUI
{
    private GuiData gdata;
    private GUIResource guiRes;
    /// <summary>
    /// Toggled by GUIEvent 9 only while spec_remain is positive; when true, Window draws the tick
    /// image rects[7]. Free does not reset it, and because it is static it keeps its value when the
    /// screen is reopened.
    /// </summary>
    public static bool isAIReplace;
    /// <summary>
    /// Hex of textColors[4] with its first character removed. It is placed after the "C" in the
    /// winner's Attr tag in AddBattleLog. It is set in Init and nulled in Free.
    /// </summary>
    private static string colorGrey;
    private FightData fightData;
    public List<BattleLog> allLogs = new List<BattleLog>();
    public static bool isShowSelfLogs;
    /// <summary>
    /// One scroll controller shared by Action (Update), DrawBattleLog (CurrSlidePos, IsClick),
    /// ShowBattleLog (MaxLength) and SetFoucs (Enable).
    /// </summary>
    public static Slide logSlide;
    public List<BattleLog> selfLogs = new List<BattleLog>();
    /// <summary>
    /// Holds the value returned by the last textView.Draw in DrawBattleLog; a positive value is
    /// treated as a clicked role id and read by GUIEvent 7.
    /// </summary>
    private int iSelectedPlayer;
    private string strSelectedPlayer;
    private int iClickX;
    private int iClickY;
    /// <summary>
    /// Arena phase byte from InitArenaData. GUIEvent maps 0 to not sign-up time, 1 to sign-up open,
    /// 2 to sign-up ended but battle not started, 3 to battle in progress and 4 to battle ended.
    /// </summary>
    public int fightFlag;
    /// <summary>
    /// Sign-up byte from the server. Window shows the sign-up button when this is 0 and
    /// arenaManager.isSighUp is false, and the signed-up state when this is 1 or isSighUp is true.
    /// </summary>
    public int sighUp;
    public float spec_remain;
    private string strDesc;
    /// <summary>
    /// iSelectTitle is the grid's current pick and iStoreSelectTitle is the tab actually drawn.
    /// They differ until GUIEvent 6 passes its focus and input check and copies the value, so the
    /// old tab's list stays on screen until then.
    /// </summary>
    private int iSelectTitle;
    private int iStoreSelectTitle;
    /// <summary>
    /// Index 0 is the personal report and index 1 the server-wide report, matching the index that
    /// ShowBattleLog takes.
    /// </summary>
    private string[] strTitles = new string[] { S._("个人战报"), S._("全服战报") };
    private ModelView modelView;
    private GameObject player;

    public ArenaGUI()
    {
        this.iSelectTitle = 0;
        this.iStoreSelectTitle = 0;
    }

    /// <summary>
    /// Updates the slide every frame. The model view is updated only while the window is both shown
    /// and focused.
    /// </summary>
    public void Action()
    {
        logSlide.Update();
        if (((this.gdata != null) && this.gdata.isShow) && this.gdata.isFocus)
        {
            if (this.modelView != null)
                modelView.Update();
        }
    }

    public void Draw()
    {
        if ((this.gdata != null) && this.gdata.isShow)
        {
            this.gdata.OnStatus();
            // The group makes every guiRes rect drawn inside Window relative to the window's own
            // origin.
            GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
            this.Window(this.gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Tiles the stat boxes horizontally. For example, index 2 shifts the box right by twice the
    /// width of rects[0x2b].
    /// </summary>
    private void AddSelfInfoItem(int index, string strInfo)
    {
        Rect rect = new Rect(this.guiRes.rects[0x2b]);
        rect.x += this.guiRes.rects[0x2b].width * index;
        GUI.DrawTexture(rect, this.guiRes.images[0x2b]);
        GUI.Label(rect, strInfo, CommonText.str20middleStyles[0]);
    }

    /// <summary>
    /// Frees local resources first, then tells arenaManager that the player left the arena screen.
    /// </summary>
    public void Close()
    {
        this.Free();
        Control.arenaManager.HandleExitLeiTai(true, null);
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    /// <summary>
    /// Stacks the entries vertically inside the rects[8] group, with each entry positioned from the
    /// one above it.
    /// </summary>
    private void DrawBattleLog(List<BattleLog> logs)
    {
        if ((logs != null) && (logs.Count > 0))
        {
            // Shifts the entries into the group's local space and applies the scroll offset. For
            // example, with rects[8] at (100, 200), OffsetRect gives the first entry x = 100 - 100
            // = 0 and y = 200 + (CurrSlidePos - 200) = CurrSlidePos.
            Vector2 vector = new Vector2(-this.guiRes.rects[8].x, logSlide.CurrSlidePos - this.guiRes.rects[8].y);
            GUI.BeginGroup(this.guiRes.rects[8]);
            for (int i = 0; i < logs.Count; i++)
            {
                if (logs[i] != null)
                {
                    Rect lastRect = new Rect();
                    if (i == 0)
                        lastRect = OffsetRect(this.guiRes.rects[8], vector);
                    if (i > 0)
                    {
                        // Starts this entry at the bottom edge of the previous entry's RealRect,
                        // which was positioned earlier in this same pass.
                        lastRect = logs[i - 1].textView.RealRect;
                        lastRect.y += lastRect.height;
                    }
                    logs[i].textView.SetStartPos(lastRect.x, lastRect.y);
                    // Each entry overwrites the field, so a click is acted on inside the loop for
                    // the entry that produced it. logSlide.IsClick separates a tap from a scroll
                    // drag.
                    this.iSelectedPlayer = logs[i].textView.Draw();
                    if ((this.iSelectedPlayer > 0) && logSlide.IsClick)
                    {
                        // If the clicked id is the loser's id, the loser's name is used; any other
                        // positive id is taken as the winner.
                        if (logs[i].loseRoleID == this.iSelectedPlayer)
                            this.strSelectedPlayer = logs[i].loseRoleName;
                        else
                            this.strSelectedPlayer = logs[i].winRoleName;
                        this.GUIEvent(7);
                    }
                }
            }
            GUI.EndGroup();
        }
        else
        {
            // With no entries, the arena description built in Init is shown in place of the list.
            GUI.Label(this.guiRes.rects[0x48], this.strDesc, CommonText.str20leftStyles[0]);
        }
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    /// <summary>
    /// Draws the chosen list, then recomputes MaxLength from that list's heights on every frame, so
    /// the scroll range follows entries added later.
    /// </summary>
    private void ShowBattleLog(int index)
    {
        if (index == 0)
        {
            if (!isShowSelfLogs)
                isShowSelfLogs = true;

            this.DrawBattleLog(this.selfLogs);
            logSlide.MaxLength = GetBattleLogSlideLength(selfLogs);

        }
        else if (index == 1)
        {
            if (isShowSelfLogs)
                isShowSelfLogs = false;

            this.DrawBattleLog(this.allLogs);
            logSlide.MaxLength = GetBattleLogSlideLength(allLogs);
        }
    }

    private void ShowSelfData()
    {
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[0x1c], this.guiRes.images[0x1c], 10);
        MyGUI.Label(this.guiRes.rects[1], S._("个人信息："), CommonText.str20leftStyles[0]);
        if (this.fightData != null)
        {
            this.AddSelfInfoItem(0, string.Format(S._("获胜场数：{0}"), this.fightData.totalWin));
            this.AddSelfInfoItem(1, string.Format(S._("连胜场数：{0}"), this.fightData.currentWin));
            // The battle count is derived from wins plus losses. For example, 5 wins and 3 losses
            // show 8.
            this.AddSelfInfoItem(2, string.Format(S._("战斗场数：{0}"), this.fightData.totalWin + this.fightData.totalLose));
            this.AddSelfInfoItem(3, string.Format(S._("最高连胜：{0}"), this.fightData.maxWin));
        }
        else
        {
            this.AddSelfInfoItem(0, S._("战斗场数：--"));
            this.AddSelfInfoItem(1, S._("获胜场数：--"));
            this.AddSelfInfoItem(2, S._("连胜场数：--"));
            this.AddSelfInfoItem(3, S._("最高连胜：--"));
        }
    }

    private void Window(int windowID)
    {
        // The return button is tested first; when it is clicked, the rest of the window is skipped
        // for that frame.
        if (GUI.Button(this.guiRes.rects[0x11], string.Empty, CommonStyle.returnButtonStyle))
        {
            this.GUIEvent(5);
        }
        else
        {
            GUI.DrawTexture(this.guiRes.rects[0x52], this.guiRes.images[0x52]);

            GUI.DrawTexture(this.guiRes.rects[0x13], this.guiRes.images[0x13]);
            if (this.modelView != null)
            {
                modelView.Show();
                // RenderTarget is a Unity object, so its bool conversion is false when it is
                // absent or destroyed.
                if (this.modelView.RenderTarget)
                {
                    GUI.DrawTexture(this.guiRes.rects[9], this.modelView.RenderTarget);
                }
            }
            GUI.DrawTexture(this.guiRes.rects[20], this.guiRes.images[20]);
            MyGUI.Label(this.guiRes.rects[30], S._("擂台"), CommonText.str30leftStyles[0]);
            GUI.Label(this.guiRes.rects[0x18], PlayerManager.player.strName, CommonText.str30middleStyles[10]);
            GUI.DrawTexture(this.guiRes.rects[0x41], this.guiRes.images[0x41]);
            GUI.Label(this.guiRes.rects[0x47], "LV." + PlayerManager.player.iLevel, CommonText.str28middleStyles[12]);
            Graphics.DrawTextureWithPixBorder(this.guiRes.rects[0x21], this.guiRes.images[0x21], 20);
            this.ShowSelfData();
            GUI.DrawTexture(this.guiRes.rects[5], this.guiRes.images[5]);
            if (GUI.Button(this.guiRes.rects[5], string.Empty, GUIStyle.none))
            {
                this.GUIEvent(9);
            }
            if (isAIReplace)
            {
                GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
            }
            GUI.Label(this.guiRes.rects[0x16], S._("默认替身参战"), CommonText.str20leftStyles[14]);
            if (spec_remain > 0)
            {
                GUI.Label(this.guiRes.rects[15], string.Format(S._("替身代战剩余时间：<color={0}>{1}</color>天"), Utils.ColorToHex(CommonText.textColors[4]), spec_remain), CommonText.str16leftStyles[14]);
                GUI.DrawTexture(guiRes.rects[26], guiRes.images[26]);
            }
            else
            {
                GUI.Label(this.guiRes.rects[15], S._("替身代战剩余时间：--"), CommonText.str16leftStyles[14]);
                Graphics.DrawGrayTexture(guiRes.rects[26], guiRes.images[26]);
            }
            if((sighUp == 0) && (!Control.arenaManager.isSighUp))
            {
                if (MyGUI.Button(this.guiRes.rects[6], S._("报名"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    this.GUIEvent(1);
                }
            }
            else if((sighUp == 1) || Control.arenaManager.isSighUp)
            {
                Graphics.DrawGrayTexture(guiRes.rects[6], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(this.guiRes.rects[6], S._("已报名"), CommonText.str24middleStyles[10]);
                // An invisible button over the signed-up label raises event 8, which only shows a
                // phase tip.
                if(MyGUI.Button(this.guiRes.rects[6], string.Empty, GUIStyle.none))
                {
                    this.GUIEvent(8);
                }
            }

            // Makes the grid one column, with a height of one row times the number of titles (2
            // here).
            Rect rect = new Rect(this.guiRes.rects[2]);
            rect.height = rect.height * this.strTitles.Length;
            int fontSize = CommonStyle.buttonStyle3.fontSize;
            // Temporarily sets the font size on the shared style and restores it right after, so
            // other screens that use buttonStyle3 keep their size.
            CommonStyle.buttonStyle3.fontSize = CommonFont.Size20;
            this.iSelectTitle = MyGUI.SelectionGrid(rect, this.iSelectTitle, this.strTitles, 1, CommonStyle.buttonStyle3);
            CommonStyle.buttonStyle3.fontSize = fontSize;
            // A tab change is reported through GUIEvent 6 rather than applied directly, so it goes
            // through the same focus and input check as other clicks.
            if (this.iSelectTitle != this.iStoreSelectTitle)
            {
                this.GUIEvent(6);
            }
            this.ShowBattleLog(this.iStoreSelectTitle);
        }
    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    /// <summary>
    /// Scrolling is enabled and disabled together with window focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
        logSlide.Enable = ok;
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (this.gdata.isFocus && Control.inputManager.GetState())
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
            if(eventType == 1)
            {
                // Only phase 1 sends a sign-up request; the other phases only show a tip, and
                // values outside 0 to 4 do nothing.
                if(this.fightFlag == 0)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("非报名时间!"), false));
                }
                else if(this.fightFlag == 1)
                {
                    Control.arenaManager.HandleSignupLeiTai(true, null);
                }
                else if(this.fightFlag == 2)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("报名已结束，战斗未开始!"), CommonText.textColors[7], false));
                }
                else if(this.fightFlag == 3)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("战斗进行中!"), CommonText.textColors[7], false));
                }
                else if(this.fightFlag == 4)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("战斗已结束!"), CommonText.textColors[7], false));
                }
            }
            else if (eventType == 5)
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_ArenaGUI);
            }
            else if (eventType == 6)
            {
                this.iStoreSelectTitle = this.iSelectTitle;
            }
            else if (eventType == 7)
            {
                // Opens the social menu at the mouse position with menu list 3. The SocialBody
                // built here comes back as obj in OnMenuCallBack.
                if (this.iSelectedPlayer > 0)
                {
                    Debuger.Log("点击玩家，显示菜单");
                    SocialBody body = new SocialBody();
                    body.id = iSelectedPlayer;
                    body.name = strSelectedPlayer;
                    Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, body,
                        OnMenuCallBack, SocialStaticInfo.AllSocialMenuItemLists[3].ToArray(), strSelectedPlayer));
                }
            }
            else if(eventType == 8)
            {
                if(this.fightFlag == 1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("已报名！"), CommonText.textColors[7], false));
                }
                else if(this.fightFlag == 2)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("报名已结束,战斗未开始！"), CommonText.textColors[7], false));
                }
                else if(this.fightFlag == 3)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("战斗进行中！"), CommonText.textColors[7], false));
                }
                else if(this.fightFlag == 4)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("战斗已结束！"), CommonText.textColors[7], false));
                }
                
            }
            else if(eventType == 9)
            {
                if (spec_remain > 0)
                {
                    isAIReplace = !isAIReplace;
                }
                else
                {
                    string question = S._("拥有替身娃娃效果后，替身可以帮您进行擂台报名，并随时可以选择让替身代战！是否前往获取？");
                    JumpToStoreQuestion confirm = new JumpToStoreQuestion();
                    confirm.SetJumpType(BusinessManager.EnumStoreType.DaoJu, 0);
                    Control.guiManager.OpenGUI(new QuestionGUI(question, confirm, false, -1f, true));
                }
            }

        }
    }

    /// <summary>
    /// Runs the chosen social action on the player clicked in the log. obj is the SocialBody that
    /// GUIEvent 7 built, holding only an id and a name. Add type 1 is used for friend and type 2
    /// for blacklist.
    /// </summary>
    private void OnMenuCallBack(SocialMenuItem item, int item_index, object obj)
    {
        SocialBody t = (SocialBody)obj;
        switch (item)
        {
            case SocialMenuItem.checkPlayer:
                {
                    Control.playerManager.RequestOtherPlayerData(true, t.id, null);
                    break;
                }
            case SocialMenuItem.chat:
                {
                    ChatSystemGUI.SetToPrivateChat(t.id, t.name, t.profession);
                    break;
                }
            case SocialMenuItem.addFriend:
                {
                    SocialManager.Add(true, t.name, t.id, 1, null);
                }
                break;
            case SocialMenuItem.blackList:
                {
                    SocialManager.Add(true, t.name, t.id, 2, null);
                }
                break;
            case SocialMenuItem.mail:
                {
                    SocialGUI.WriteMailToPlayer(t.id, t.name, string.Empty);
                }
                break;
            case SocialMenuItem.copyName:
                {
                    // Appends the name to the chat input instead of replacing it, then opens the
                    // chat window.
                    ChatMainGUI.Instance.InputContent += t.name;
                    Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                }
                break;
        }
    }

    /// <summary>
    /// Requires Init to have created gdata. A fresh model clone is made on each open and released
    /// in Free.
    /// </summary>
    public void Open()
    {
        this.gdata.isShow = true;
        InitModelView();
    }


    /// <summary>
    /// Releases the layout resources, the static slide and colour, the phase flags, the stats and
    /// both log lists, then the model view.
    /// </summary>
    private void Free()
    {
        this.gdata = null;
        if (this.guiRes != null)
        {
            this.guiRes.Free();
            this.guiRes = null;
        }

        colorGrey = null;
        logSlide = null;
        fightFlag = 0;
        sighUp = 0;
        fightData = null;
        allLogs.Clear();
        selfLogs.Clear();
        FreeModelView();
    }


    public void Init()
    {
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = GUIDef.GUI_ArenaGUI;
        this.guiRes = new GUIResource("ArenaGUI", true, -1, -1);

        this.gdata.x = (int)this.guiRes.ox;
        this.gdata.y = (int)this.guiRes.oy;
        this.gdata.width = this.guiRes.width;
        this.gdata.height = this.guiRes.height;

        string introText = S._("　　星辰界密云暗涌，府院相争，为发掘战力，设下擂台大赛，引星辰界勇士热血武战！要在界内崛起，勇士们需竭力而战，战绩越好，奖励越高！\n");
        string signUpText = S._("　　擂台活动举行当天，只要在比赛开始之前上线且满足参赛需求等级，系统就会自动为您报名。已报名的玩家才拥有参赛资格。若上线前，比赛已经开始，则无法报名和参赛。");
        // The intro and sign-up paragraphs are wrapped in two different colour tags within one
        // rich-text string.
        this.strDesc = string.Format("<color={0}>{1}</color><color={2}>{3}</color>", new object[] { CommonText.strTextColors[14], introText, CommonText.strTextColors[7], signUpText });
        colorGrey = Utils.ColorToHex(CommonText.textColors[4]);
        // Drops the first character of the hex string; the remainder is what the Attr tags in
        // AddBattleLog expect after "C".
        colorGrey = colorGrey.Substring(1, colorGrey.Length - 1);
        spec_remain = PlayerManager.player.iTiShenLeftDay;
        Debuger.LogError("替身娃娃剩余时间： " + spec_remain);
        // The slide covers the same rects[8] area that DrawBattleLog uses as its group, scrolling
        // up and down.
        logSlide = new Slide(new Rect(this.guiRes.rects[8].x, this.guiRes.rects[8].y, this.guiRes.rects[8].width, this.guiRes.rects[8].height), Control.inputManager, -1f, SlideType.UpDown, 1000f);

        //控制器
        Control.arenaManager.HandleGetLeiTaiInfo(true, null);
        isShowSelfLogs = true;
        if (isShowSelfLogs)
        {
            // The initial scroll length comes from the personal list, because isShowSelfLogs was
            // just set true. MoveToBottom then shows the newest entries.
            logSlide.MaxLength = GetBattleLogSlideLength(selfLogs);
        }
        else
        {
            logSlide.MaxLength = GetBattleLogSlideLength(allLogs);
        }
        logSlide.MoveToBottom();//设置显示一下底部
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }
    /// <summary>
    /// Width passed to each MyTextView created in AddBattleLog.
    /// </summary>
    private static float fWidth = 800f;
    private static float fHeight = 22f;

    /// <summary>
    /// Reads the arena state message, and the reads must follow its exact order. The message holds
    /// byte fightFlag and byte sighUp. Only in phase 3 or 4 does it continue with short haveFight,
    /// four shorts of stats if haveFight is 1, and a short award count followed by byte and int
    /// pairs. Two log lists then follow, each a short count of entries made of int, string, short,
    /// int, string and short.
    /// </summary>
    public void InitArenaData(Message reMsg)
    {
        this.fightFlag = reMsg.GetByte();
        Debuger.Log("fightFlag = " + fightFlag);
        this.sighUp = reMsg.GetByte();
        Debuger.Log("sighUp = " + sighUp);
        // Outside the battle phases the record is reset to zeros with no awards.
        if (this.fightFlag != 3 && this.fightFlag != 4)
        {
            this.fightData = new FightData();
            this.fightData.totalWin = 0;        //总胜场
            this.fightData.totalLose = 0;       //总失败场
            this.fightData.currentWin = 0;      //当前连胜
            this.fightData.maxWin = 0;          //最高连胜
            this.fightData.shuZhiAwards = null; //奖励属性；
        }

        if (this.fightFlag == 3 || this.fightFlag == 4) //战斗进行中或战斗已结束，读取战斗数据
        {
            Debuger.Log("战斗进行中或战斗结束，获取战斗数据");
            int haveFight = reMsg.GetShort();       //没有战斗数据 0， 有战斗数据 1
            if (haveFight == 0)
            {
                Debuger.Log("无战斗数据！");
                this.fightData = new FightData();
                this.fightData.totalWin = 0;        //总胜场
                this.fightData.totalLose = 0;       //总失败场
                this.fightData.currentWin = 0;      //当前连胜
                this.fightData.maxWin = 0;          //最高连胜
                this.fightData.shuZhiAwards = null; //奖励属性；
            }
            else if (haveFight == 1) //有战斗数据
            {
                Debuger.Log("获取战斗数据！");
                this.fightData = new FightData();
                this.fightData.totalWin = reMsg.GetShort();        //总胜场
                this.fightData.totalLose = reMsg.GetShort();       //总失败场
                this.fightData.currentWin = reMsg.GetShort();      //当前连胜
                this.fightData.maxWin = reMsg.GetShort();          //最高连胜
                int attrSize = reMsg.GetShort();        //属性值大小 可为0；
                if (attrSize > 0)
                {
                    Awards[] awards = new Awards[attrSize];
                    for (int i = 0; i < attrSize; i++)
                    {
                        Awards award = new Awards();
                        award.type = reMsg.GetByte();//属性值类型，决定显示顺序
                        award.count = reMsg.GetInt();//属性值
                        awards[i] = award;
                    }
                    this.fightData.shuZhiAwards = awards; //奖励属性；
                }

            }

            //总的战报
            int allSize = reMsg.GetShort();        //循环次数，可以为0
            if (allSize > 0)
            {
                for (int j = 0; j < allSize; j++)
                {
                    BattleLog log = new BattleLog();
                    log.winRoleID = reMsg.GetInt(); //胜利玩家id
                    log.winRoleName = reMsg.GetString();//胜利玩家姓名
                    log.winWinCount = reMsg.GetShort();//获胜玩家的胜利场数
                    log.loseRoleID = reMsg.GetInt();//失败玩家id
                    log.loseRoleName = reMsg.GetString();//失败玩家姓名
                    log.loseWinCount = reMsg.GetShort(); // 失败玩家的胜利场数
                    // Entries with a non-positive id are still fully read, which keeps the stream
                    // aligned, but they are not stored.
                    if ((log.winRoleID > 0) && (log.loseRoleID > 0))
                    {
                        // arenaManager.MakeInitLogDes receives each stored entry before it is
                        // added.
                        Control.arenaManager.MakeInitLogDes(log);
                        this.allLogs.Add(log);
                    }
                }
            }
            //个人的战报
            int selfSize = reMsg.GetShort();        //循环次数，可以为0
            if (selfSize > 0)
            {
                for (int j = 0; j < selfSize; j++)
                {
                    BattleLog log = new BattleLog();
                    log.winRoleID = reMsg.GetInt(); //胜利玩家id
                    log.winRoleName = reMsg.GetString();//胜利玩家姓名
                    log.winWinCount = reMsg.GetShort();//获胜玩家的胜利场数
                    log.loseRoleID = reMsg.GetInt();//失败玩家id
                    log.loseRoleName = reMsg.GetString();//失败玩家姓名
                    log.loseWinCount = reMsg.GetShort(); // 失败玩家的胜利场数
                    if ((log.winRoleID > 0) && (log.loseRoleID > 0))
                    {
                        Control.arenaManager.MakeInitLogDes(log);
                        this.selfLogs.Add(log);
                    }
                }
            }
            Debuger.LogError("--->selfLogs: " + selfLogs.Count);
            Debuger.LogError("--->allLogs: " + allLogs.Count);
        }
    }

    /// <summary>
    /// Reads one live battle result, updates the record and lists, and notifies the player. The
    /// layout is: winner int, string, byte flag, short streak and awards; loser int, string, byte
    /// flag, short streak; byte addScore; then loser awards.
    /// </summary>
    public void AddBattleLog(Message reMsg)
    {
        if (reMsg == null)
            return;
        BattleLog battleLog = new BattleLog();
        byte robot = 0;
        byte addScore = 0;
        battleLog.winRoleID = reMsg.GetInt();//胜利玩家id
        battleLog.winRoleName = reMsg.GetString();//胜利玩家姓名
        battleLog.flag = reMsg.GetByte();//输赢标识：1为角色自己输赢，2为替身输赢
        if (battleLog.winRoleID == PlayerManager.player.id)//获胜的是玩家
            robot = battleLog.flag; //角色或替身输赢
        battleLog.winWinCount = reMsg.GetShort();//获胜玩家的胜利场数
        int attrSize = reMsg.GetShort();        //得奖属性的长度
        if (attrSize > 0)
        {
            Awards[] awards = new Awards[attrSize];
            for (int i = 0; i < attrSize; i++)
            {
                Awards award = new Awards();
                award.type = reMsg.GetByte();//属性值类型，决定显示顺序
                award.count = reMsg.GetInt();//属性值
                awards[i] = award;
            }
            battleLog.winAwards = awards; //获胜玩家的奖励属性；
        }
        battleLog.loseRoleID = reMsg.GetInt();//失败玩家id
        battleLog.loseRoleName = reMsg.GetString();//失败玩家姓名
        // This overwrites the winner's flag, so battleLog.flag ends up holding the loser's flag.
        battleLog.flag = reMsg.GetByte();//输赢标识：1为角色自己输赢，2为替身输赢
        if (battleLog.loseRoleID == PlayerManager.player.id)//失败的是玩家
            robot = battleLog.flag;
        battleLog.loseWinCount = reMsg.GetShort(); // 失败玩家的胜利场数
        // A value of 1 selects the eliminated wording below; 0 adds the wait-for-next-round
        // message at the end.
        addScore = reMsg.GetByte(); //失败玩家是否被淘汰
        int loseAttSize = reMsg.GetShort();        //失败玩家得奖属性的长度
        if (loseAttSize > 0)
        {
            Awards[] awards = new Awards[loseAttSize];
            for (int i = 0; i < loseAttSize; i++)
            {
                Awards award = new Awards();
                award.type = reMsg.GetByte();//属性值类型，决定显示顺序
                award.count = reMsg.GetInt();//属性值
                awards[i] = award;
            }
            battleLog.loseAwards = awards; //失败玩家的奖励属性；
        }

        // Stats, description and list entries are produced only when both ids are positive; the
        // notifications below run regardless.
        if (battleLog.winRoleID > 0 && battleLog.loseRoleID > 0)
        {
            bool isSelf = false;
            // The opponent tags carry the role id after "e", with the grey colour for the winner
            // and W for the loser. The local player's own tag is rebuilt below without the id.
            string winColor = string.Format("<Attr e{0}C{1}>[{2}]</Attr>", battleLog.winRoleID, colorGrey, battleLog.winRoleName);
            string loseColor = string.Format("<Attr e{0}CW>[{1}]</Attr>", battleLog.loseRoleID, battleLog.loseRoleName);
            if (battleLog.winRoleID == PlayerManager.player.id)
            {
                fightData.totalWin++;
                // The streak is taken from the server count rather than incremented. On a loss it
                // becomes the loser's win count from the message.
                fightData.currentWin = battleLog.winWinCount;
                battleLog.winRoleName = S._("你");
                isSelf = true;
                winColor = string.Format("<Attr C{0}>[{1}]</Attr>", colorGrey, battleLog.winRoleName);
            }
            else if (battleLog.loseRoleID == PlayerManager.player.id)
            {
                fightData.totalLose++;
                fightData.currentWin = battleLog.loseWinCount;
                battleLog.loseRoleName = S._("你");
                isSelf = true;
                loseColor = string.Format("<Attr CW>[{0}]</Attr>", battleLog.loseRoleName);
            }

            // Chooses the report text. A winner streak of 2 or more gives the streak message.
            // Otherwise a loser streak of 2 or more gives the ended-streak message. For example,
            // winWinCount 1 and loseWinCount 3 gives the message that the winner ended a 3-win
            // streak.
            if (battleLog.winWinCount < 2)
            {
                if (battleLog.loseWinCount < 2)
                {
                    battleLog.strDes = string.Format(S._("{0}技高一筹,在擂台对战中战胜了{1}"), winColor, loseColor);
                }
                else if (battleLog.loseWinCount >= 2)
                {
                    battleLog.strDes = string.Format(S._("{0}神威大发,在擂台战中终结了{1}的{2}连胜！"), winColor, loseColor, battleLog.loseWinCount);
                }
            }
            else if (battleLog.winWinCount >= 2)
            {
                battleLog.strDes = string.Format(S._("{0}勇不可挡,在擂台中战胜了{1},获得{2}连胜！"), winColor, loseColor, battleLog.winWinCount);
            }

            battleLog.textView = new MyTextView(battleLog.strDes, CommonText.textColors[10], fWidth, 2f, CommonFont.Size20);
            allLogs.Add(battleLog);

            // For example, currentWin 4 and maxWin 3 raise maxWin to 4.
            if (fightData.currentWin > fightData.maxWin)
                fightData.maxWin = fightData.currentWin;

            if (isSelf)
            {
                selfLogs.Add(battleLog);
            }

            if (logSlide != null)
            {
                // Grows the scroll range by the new entry's height and jumps to the bottom so the
                // newest report is visible.
                logSlide.MaxLength += battleLog.textView.RealRect.height;
                logSlide.MoveToBottom();
                Debuger.LogError("--->总高度： " + logSlide.MaxLength);
            }
        }

        if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EArena)
        {
            if (battleLog.winRoleID == PlayerManager.player.id)
            {
                ArenaCalcGUI.isWiner = true;
                Control.guiManager.OpenGUI(new ArenaCalcGUI());
                ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中取得一场胜利！"), ChatMessageChannel.System, 0);
            }
            else if (battleLog.loseRoleID == PlayerManager.player.id)
            {
                ArenaCalcGUI.isWiner = false;
                Control.guiManager.OpenGUI(new ArenaCalcGUI());
                if (addScore == 1)
                    ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中落败！你已被淘汰！"), ChatMessageChannel.System, 0);
                else
                    ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中落败！"), ChatMessageChannel.System, 0);
            }
        }
        else
        {
            if (battleLog.winRoleID == PlayerManager.player.id)
            {
                if (robot == 1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你在擂台比赛中取得一场胜利！"), false));
                    ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中取得一场胜利！"), ChatMessageChannel.System, 0);
                }
                else if (robot == 2)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你的替身在擂台比赛中为你取得一场胜利！"), false));
                    ChatSystemManager.HandleLoaclMessage(S._("你的替身在擂台比赛中为你取得一场胜利！"), ChatMessageChannel.System, 0);
                }
            }
            else if (battleLog.loseRoleID == PlayerManager.player.id)
            {
                if (robot == 1)
                {
                    if (addScore == 1)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你在擂台比赛中落败！你已被淘汰！"), false));
                        ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中落败！你已被淘汰！"), ChatMessageChannel.System, 0);

                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你在擂台比赛中落败！"), false));
                        ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中落败！"), ChatMessageChannel.System, 0);
                    }
                }
                else if (robot == 2)
                {
                    if (addScore == 1)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你的替身在擂台比赛中落败！你已被淘汰！"), false));
                           ChatSystemManager.HandleLoaclMessage(S._("你的替身在擂台比赛中落败！你已被淘汰！"), ChatMessageChannel.System, 0);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你的替身在擂台比赛中落败！"), false));
                        ChatSystemManager.HandleLoaclMessage(S._("你的替身在擂台比赛中落败！"), ChatMessageChannel.System, 0);
                    }
                }
            }
        }

        // Sent whenever the loser was not eliminated, whether or not the local player took part.
        if (addScore == 0)
            ChatSystemManager.HandleLoaclMessage(S._("请等待下轮匹配！"), ChatMessageChannel.System, false);

    }



    private Rect OffsetRect(Rect rect, Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    /// <summary>
    /// Sums the textView heights of the entries, skipping null entries; a null or empty list gives
    /// 0.
    /// </summary>
    private float GetBattleLogSlideLength(List<BattleLog> logs)
    {
        if (logs == null || logs.Count < 1)
            return 0;
        float maxLength = 0;
        foreach (BattleLog log in logs)
        {
            if (log == null)
                continue;
            maxLength += log.textView.RealRect.height;
        }

        return maxLength;
    }

    /// <summary>
    /// 初始化界面显示的模型
    /// </summary>
    private void InitModelView()
    {
        player = GameObject.Instantiate(PlayerManager.playerState.BaseGameObject) as GameObject;
        GameObject.DestroyImmediate(player.GetComponent<AudioListener>());
        Utils.PlayAniamtion(player, AnimationName.IDLE(true, false, PlayerManager.playerState.HasWing), WrapMode.Loop);
        float offset_x = this.guiRes.rects[9].x;
        float offset_y = this.guiRes.rects[9].y;
        modelView = new ModelView(new Rect(offset_x, offset_y, this.guiRes.rects[9].width, guiRes.rects[9].height), player, 1.3f, ViewMode.RenderBufferMode, 0.7f);
    }

    /// <summary>
    /// Frees the view and destroys the cloned player; nothing is done when no view was created.
    /// </summary>
    private void FreeModelView()
    {
        if (modelView != null)
        {
            modelView.Free();
            GameObject.Destroy(player);
        }
    }

}
