/*
 * Shows a popup listing pending guild-creation requests from GuildManager.GuildCreateEvents, each
 * with its creator, responder count and remaining time. Init builds the resource, window rectangle
 * and one Slide, and must precede the other calls. Open requests the events and shows the window.
 * Action scrolls the list and closes the window on a mouse press outside it. A player with no
 * guild and no response can respond to a row through a QuestionGUI confirmation handled by
 * AskResponseEvent. The row they responded to instead offers a button that fills the camp chat
 * with a call for more responders.
 */
using System;
using UnityEngine;

public class GuildResponseGUI : IGUI {
    private Slide slide;

    /// <summary>
    /// Indexes into guiRes.rects and guiRes.images for this window's layout.
    /// </summary>
    enum GR {
        Col1Label = 2,
        ListCol2 = 3,
        ListCol3 = 4,
        ListCol4 = 5,
        BackTop = 8,
        ListEntrys = 9,
        ListSrollRect = 10,
        ListCol1 = 14,
        Col2Label = 19,
        Col3Label = 20,
        Col4Label = 21,
        Col5Label = 23,
        TitleBack1 = 44,
        TitleBack2 = 45,
        ListCol5 = 56,
        TitleLabel = 103,
    }

    /// <summary>
    /// Handler for the confirmation dialog. ProcessOK sends the response for the stored guild id
    /// and then calls the parameterless CloseGUI; ProcessCancel only calls CloseGUI.
    /// </summary>
    public class AskResponseEvent : IGUIEvent {
        /// <summary>
        /// Holds -1 until the constructor stores the id of the row being responded to.
        /// </summary>
        private long guild_id = -1;
        public AskResponseEvent(long guild_id) {
            this.guild_id = guild_id;
        }

        public void ProcessOK() {
            GuildManager.ResponseGuildCreateEvent(true, guild_id, null);
            Control.guiManager.CloseGUI();
        }

        public void ProcessCancel() {
            Control.guiManager.CloseGUI();
        }
    }

    /// <summary>
    /// guiRes is assigned in Init, so this must follow Init.
    /// </summary>
    public void SetGUIResourceList() {
        Control.guiManager.guiResources.Add(guiRes);
    }

    private GuiData guiData;
    private GUIResource guiRes;

    public void Init() {
        guiRes = new GUIResource("GuildResponseGUI", true, -1, -1);

        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = (int)WindowID.WindowID_GuildResponse;
        guiData.x = guiRes.ox;
        guiData.y = guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The scroll rect is shifted by the window origin before being given to the Slide.
        slide = new Slide(OffsetRect(guiRes.rects[(int)GR.ListSrollRect], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
    }

    public void Open()
    {
        // The event request is issued before showing; until events arrive, the list shows its
        // empty message.
        GuildManager.GetGuildCreateEvents(true, null);
        guiData.isShow = true;
    }

    public void Close() {
        guiData.isShow = false;
        guiRes.Free();
    }

    public void Action() {
        if (guiData.isShow && guiData.isFocus)
        {
            slide.Update();

            // A press outside the window sets SceneManager.isTouchGUIButton and then closes this
            // window.
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // The window rect is compared against the scaled screen mouse position.
                Rect rt = new UnityEngine.Rect(guiData.x, guiData.y, guiData.width, guiData.height);
                if (!rt.Contains(Control.inputManager.ScaledScreenMousePosition))
                {
                    SceneManager.isTouchGUIButton = true;

                    Control.guiManager.CloseGUI(this);
                }
            }
        }
    }

    public void Draw() {
        if (guiData != null && guiData.isShow) {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    void WindowFunc(int id)
    {
        GUI.DrawTexture(guiRes.rects[(int)GR.TitleBack1], guiRes.images[(int)GR.TitleBack1]);
        GUI.DrawTexture(guiRes.rects[(int)GR.TitleBack2], guiRes.images[(int)GR.TitleBack2]);

        MyGUI.Label(guiRes.rects[(int)GR.TitleLabel], S._("响应公会"), CommonText.str30middleStyles[0]);
        GUI.Label(guiRes.rects[(int)GR.Col1Label], S._("公会名称"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.Col2Label], S._("创建人"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.Col3Label], S._("响应人数"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.Col4Label], S._("剩余时间"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.Col5Label], S._("操作"), CommonText.str22middleStyles[10]);

        // An empty event list shows a message in the scroll area instead of rows.
        if (GuildManager.GuildCreateEvents.Count > 0)
        {
            GUI.BeginGroup(guiRes.rects[(int)GR.ListSrollRect]);

            // Subtracting the scroll rect's own position moves window-relative row rects into the
            // group's local space, and CurrSlidePos shifts them all vertically.
            float x = -guiRes.rects[(int)GR.ListSrollRect].x;
            float y = slide.CurrSlidePos - guiRes.rects[(int)GR.ListSrollRect].y;
            for (int i = 0; i < GuildManager.GuildCreateEvents.Count; ++i)
            {
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[(int)GR.BackTop], x, y), guiRes.images[(int)GR.BackTop], 10);

                GUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol1], x, y),
                    GuildManager.GuildCreateEvents[i].name, CommonText.str20middleStyles[0]);
                GUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol2], x, y),
                    GuildManager.GuildCreateEvents[i].creator_name, CommonText.str20middleStyles[0]);
                GUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol3], x, y),
                    string.Format("{0}/{1}", GuildManager.GuildCreateEvents[i].current_responders_num, GuildManager.GuildCreateEvents[i].need_responders_num), CommonText.str20middleStyles[0]);
                // Remaining time is the deadline minus the whole seconds since the data was
                // fetched. Example: deadline 7200, get_data_time 100, Time.time 400.7 gives 7200 -
                // (400 - 100) = 6900.
                GUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol4], x, y),
                    Utils.TimeFormateToSMHDSimple(GuildManager.GuildCreateEvents[i].create_deadline - ((int)Time.time - GuildManager.GuildCreateEvents[i].get_data_time)), CommonText.str20middleStyles[0]);

                // Responding is offered only to a player with no guild who has not responded to
                // any event yet.
                if (GuildManager.ResponsedGuild == null && GuildManager.PlayerGuild == null)
                {
                    if (MyGUI.Button(OffsetRect(guiRes.rects[(int)GR.ListCol5], x, y), S._("响应"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        // Asks for confirmation first; the AskResponseEvent carries this row's
                        // event id.
                        Control.guiManager.OpenGUI(new QuestionGUI(S._("确定响应该公会?\n(一旦响应将无法再响应其他公会)"), new AskResponseEvent(GuildManager.GuildCreateEvents[i].id), false, -1f, true));
                    }
                }
                else if (GuildManager.ResponsedGuild != null && GuildManager.ResponsedGuild.id == GuildManager.GuildCreateEvents[i].id)
                {
                    // On the row the player already responded to, the button becomes a call to
                    // other players instead.
                    if (MyGUI.Button(OffsetRect(guiRes.rects[(int)GR.ListCol5], x, y), S._("号召"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        // The creator appears as the player's own word when the player is the
                        // creator, otherwise as a registered player link. It is followed by
                        // registered guild and response links.
                        ChatMainGUI.Instance.InputContent = string.Format(S._("{0}正在申请创建公会{1},还未加入公会的玩家快来响应吧!{2}"),
                            (GuildManager.ResponsedGuild.creator_id == PlayerManager.player.id ? S._("本人") : ChatSystemGUI.RegistPlayerInfo(GuildManager.ResponsedGuild.creator_id, GuildManager.ResponsedGuild.creator_name)), ChatSystemGUI.RegistGuildInfo(GuildManager.ResponsedGuild.id, GuildManager.ResponsedGuild.name),
                            ChatSystemGUI.RegistGuildRespInfo(GuildManager.ResponsedGuild.id));
                        // The chat is set to the camp channel before it is opened, then sent GUI
                        // event 7.
                        ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_CAMP);
                        Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                        ChatMainGUI.Instance.GUIEvent(7);
                    }
                }
                else
                {
                    // Every other row gets a grey, non-clickable response label.
                    Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[(int)GR.ListCol5], x, y), CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol5], x, y), S._("响应"), CommonText.str24middleStyles[10]);
                }

                y += guiRes.rects[(int)GR.ListEntrys].height;
            }

            GUI.EndGroup();

            // The scroll extent is event count times row height, e.g. 5 events of height 70 give
            // 350.
            slide.MaxLength = GuildManager.GuildCreateEvents.Count * guiRes.rects[(int)GR.ListEntrys].height;
        }
        else
        {
            GUI.Label(guiRes.rects[(int)GR.ListSrollRect], S._("当前没有可响应的公会!"), CommonText.str20middleStyles[9]);
        }
    }

    /// <summary>
    /// Rect is a struct, so the offset applies to a copy and the stored layout rect is unchanged.
    /// </summary>
    Rect OffsetRect(Rect src, float x, float y) {
        src.x += x;
        src.y += y;

        return src;
    }

    public int CurrentClickButton() {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) {
        ;
    }

    public GuiData GetGUIData() {
        return guiData;
    }

    public void GUIEvent(int eventType) {
        ;
    }

    public void SetFoucs(bool ok)
    {
        // Focus and the slide's enabled state are set together, so the list stops scrolling while
        // unfocused.
        this.slide.Enable = guiData.isFocus = ok;
    }
}
