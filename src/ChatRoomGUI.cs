/*
 * A chat window that keeps, for each logged-in player id, a list of chat partners and a capped
 * history of message views per partner, plus one shared group history. Incoming messages reach
 * OnNewMessage through the listener that Reset registers. They are filtered by channel, matched to
 * a member (a member is created for an unknown sender), counted as unread and appended to that
 * member's list. Draw renders the scrollable member column, only the visible part of the current
 * conversation, a send button gated by the channel cooldown, a hold-to-record voice button and a
 * draft field edited through the touch keyboard. Open picks a conversation and Close folds unread
 * counts into TotalNewCount.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChatRoomGUI : IGUI
{
    /// <summary>
    /// Created lazily by Instance with the default Private mode and private channel.
    /// </summary>
    private static ChatRoomGUI instance;

    /// <summary>
    /// One conversation's state. max_height is kept equal to the sum of maxHeight plus
    /// message_space over every view in list, and it is the scroll length for the message panel.
    /// input_content is the unsent draft, so each conversation keeps its own draft when the user
    /// switches between them.
    /// </summary>
    private class MessageViewList
    {
        public float max_height = 0;
        public LinkedList<MessageView> list = new LinkedList<MessageView>();
        public string input_content = string.Empty;
    }
    /// <summary>
    /// All chat state for one logged-in player id.
    /// </summary>
    private class ChatMemberManager
    {
        public List<ChatMember> chat_members = new List<ChatMember>();
        public Dictionary<int, MessageViewList> chat_view_lists = new Dictionary<int, MessageViewList>();
        public MessageViewList group_chat_view_list = new MessageViewList();
    }

    /// <summary>
    /// Keyed by PlayerManager.player.id, so each character keeps a separate member set. Each of the
    /// three properties below reads the current id on every access and creates the entry on first
    /// use.
    /// </summary>
    private Dictionary<long, ChatMemberManager> member_cache = new Dictionary<long, ChatMemberManager>();
    public List<ChatMember> chat_members
    {
        get
        {
            if (!member_cache.ContainsKey(PlayerManager.player.id))
            {
                member_cache.Add(PlayerManager.player.id, new ChatMemberManager());
            }
            return member_cache[PlayerManager.player.id].chat_members;
        }
    }
    private Dictionary<int, MessageViewList> chat_view_lists
    {
        get
        {
            if (!member_cache.ContainsKey(PlayerManager.player.id))
            {
                member_cache.Add(PlayerManager.player.id, new ChatMemberManager());
            }
            return member_cache[PlayerManager.player.id].chat_view_lists;
        }
    }
    private MessageViewList group_chat_view_list
    {
        get
        {
            if (!member_cache.ContainsKey(PlayerManager.player.id))
            {
                member_cache.Add(PlayerManager.player.id, new ChatMemberManager());
            }
            return member_cache[PlayerManager.player.id].group_chat_view_list;
        }
    }

    private Slide player_slide;
    private Slide slide;
    private GUIResource guiRes;
    /// <summary>
    /// Vertical gap added after every message. It is used both when drawing and when adding to or
    /// subtracting from max_height, so the two stay consistent.
    /// </summary>
    private float message_space;
    private GuiData guiData;
    private GUIStyle others_bg;
    private GUIStyle self_bg;

    /// <summary>
    /// Null means no conversation is selected: Draw shows a placeholder and InputContent ignores
    /// writes.
    /// </summary>
    private MessageViewList current_view_list = null;
    private ChatMember current_chat_member = null;

    private ChatMode mode = ChatMode.Private;
    private ChatMessageChannel listen_channel = ChatMessageChannel.EMSGTYPE_PRIVATE;
    /// <summary>
    /// The maximum number of messages kept per conversation. Once it is exceeded, the oldest
    /// message is dropped.
    /// </summary>
    private int show_count = 100;

    /// <summary>
    /// Layout values come from the GUIResource. guiData.x and guiData.y place the window, and the
    /// rects are drawn inside a group, so they are window-local. The two bubble styles use mirrored
    /// border offsets (20 on the left for others, 20 on the right for self), so the wide nine-slice
    /// edge sits on the speaker's side.
    /// </summary>
    public ChatRoomGUI(ChatMode mode = ChatMode.Private, ChatMessageChannel listen_channel = ChatMessageChannel.EMSGTYPE_PRIVATE)
    {
        guiRes = new GUIResource("ChatRoomGUI", true);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ChatRoomGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        others_bg = new GUIStyle();
        others_bg.normal.background = guiRes.images[20];
        others_bg.border = new RectOffset(20, 8, 25, 10);
        self_bg = new GUIStyle();
        self_bg.normal.background = guiRes.images[15];
        self_bg.border = new RectOffset(8, 20, 25, 10);
        // This is the extra height of a message row over the bare text area. For example, a row of
        // 120 and a text area of 80 give a 40-pixel gap.
        message_space = guiRes.rects[8].height - guiRes.rects[39].height;

        // The slides take input in screen space, so their rects are shifted by the window origin.
        // The drawing code uses the unshifted rects inside the group.
        player_slide = new Slide(OffsetRect(guiRes.rects[1], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
        slide = new Slide(OffsetRect(guiRes.rects[4], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
        this.mode = mode;
        this.listen_channel = listen_channel;

        // Fills in professions for members added with profession 0; see AddChatMember.
        SocialManager.OnGetRoleProfession += OnGetRoleProfession;

        Reset();
    }

    public static ChatRoomGUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChatRoomGUI();
            }
            return instance;
        }
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    ~ChatRoomGUI()
    {
        // Unregisters the listener when the object is finalized.
        ChatSystemGUI.RemoveMessageListener(OnNewMessage);
    }

    public void Reset()
    {
        // Clears the selection and registers OnNewMessage with ChatSystemGUI. The constructor
        // calls this method.
        current_chat_member = null;
        current_view_list = null;
        ChatSystemGUI.AddMessageListener(OnNewMessage);
    }
    public void Init()
    {
    }

    /// <summary>
    /// The number of messages that arrived while the window was hidden, plus the unread counts
    /// summed at Close. Open resets it to 0.
    /// </summary>
    private int total_new_count = 0;
    public int TotalNewCount
    {
        get
        {
            return total_new_count;
        }
    }
    public void Open()
    {
        // In Private mode with no selection, the first member with unread messages is chosen;
        // otherwise the first member is chosen and its unread count is cleared.
        // chat_view_lists[id] exists here because AddChatMember always creates the list before
        // adding the member.
        if (mode == ChatMode.Private)
        {
            if (current_chat_member == null && chat_members.Count > 0)
            {
                current_chat_member = chat_members.Find((ChatMember item) => { return item.unread_msg > 0; });
                if (current_chat_member == null)
                {
                    current_chat_member = chat_members[0];
                    current_chat_member.unread_msg = 0;
                }
                current_view_list = chat_view_lists[current_chat_member.id];
            }
        }

        total_new_count = 0;

        guiData.isShow = true;
    }
    public void Close()
    {
        guiData.isShow = false;
        // Adds to the running count rather than replacing it. For example, members with 3 and 2
        // unread add 5.
        for (int i = 0; i < chat_members.Count; i++)
        {
            total_new_count += chat_members[i].unread_msg;
        }
    }
    /// <summary>
    /// Static, so these are shared by every instance. start_record_time is -1 while no voice
    /// recording is in progress.
    /// </summary>
    private static TouchScreenKeyboard keyboard = null;
    private static Predicate<ChatMember> rl = new Predicate<ChatMember>((ChatMember a) => { return true; });
    private static float start_record_time = -1;
    public void Action()
    {
        // Input is handled only while the window is both shown and focused.
        if (!guiData.isFocus || !guiData.isShow)
        {
            return;
        }
        player_slide.Update();
        slide.Update();

        if (Control.inputManager.GetMouseButton(0))
        {
            // A left press anywhere outside the window rect, in scaled screen coordinates, closes
            // the window.
            if (!(new Rect(guiData.x, guiData.y, guiData.width, guiData.height)).Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                Control.guiManager.CloseGUI(this);
            }
        }

        // The finished keyboard text goes through InputContent, so the length limit and its tip
        // apply to it.
        if (keyboard != null && keyboard.done && current_view_list != null)
        {
            InputContent = keyboard.text;
            keyboard.active = false;
            keyboard = null;
        }
    }
    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            // The group makes every guiRes rect below window-local.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }
    private void WindowFunc(int id)
    {
        // True only on Repaint events. The voice branch uses this to finish a recording only on a
        // Repaint in which the button is no longer held.
        bool is_draging = Event.current.type == EventType.Repaint;

        Graphics.DrawTextureWithPixBorder(guiRes.rects[29], guiRes.images[29], 10);//边框
        Graphics.DrawTextureWithPixBorder(guiRes.rects[25], guiRes.images[25], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[26], guiRes.images[25], 10);

        if (chat_members.Count > 0)
        {
            // Inside this group, ox and oy cancel the group's own origin, so the window-local row
            // rects line up. Adding CurrSlidePos scrolls the rows.
            GUI.BeginGroup(guiRes.rects[1]);
            float ox = -guiRes.rects[1].x;
            float oy = player_slide.CurrSlidePos - guiRes.rects[1].y;
            for (int i = 0; i < chat_members.Count; i++)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[2], ox, oy), guiRes.images[2]);              //条目
                GUI.DrawTexture(OffsetRect(guiRes.rects[10], ox, oy), CommonIcon.ProfessorIcon[chat_members[i].profession]);             //职业图标
                GUI.Label(OffsetRect(guiRes.rects[31], ox, oy), chat_members[i].name, CommonText.str20middleStyles[10]);             //名字
                GUI.Label(OffsetRect(guiRes.rects[30], ox, oy), chat_members[i].social_type_name, CommonText.str16middleStyles[10]);
                // The click counts only when player_slide reports a click and not a drag, so
                // scrolling the list does not change the selection.
                if (GUI.Button(OffsetRect(guiRes.rects[2], ox, oy), string.Empty, GUIStyle.none) && player_slide.IsClick)//选择条目
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    if (mode == ChatMode.Private)
                    {
                        current_chat_member = chat_members[i];
                        current_view_list = chat_view_lists[current_chat_member.id];
                        // Jumps to the newest message of the newly selected conversation.
                        slide.SlideToBottom(current_view_list.max_height);
                        current_chat_member.unread_msg = 0;
                    }
                }
                //条目未读数
                if (chat_members[i].unread_msg > 0)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[9], ox, oy), guiRes.images[9]);                                               //背景
                    GUI.Label(OffsetRect(guiRes.rects[9], ox, oy), chat_members[i].unread_msg.ToString(), CommonText.str16middleStyles[0]);            //人数
                }
                if (current_chat_member == chat_members[i])
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[48], ox, oy), guiRes.images[48]);            //当前
                }
                // Each row advances by rects[3].height. For example, 5 members with 90-pixel rows
                // give a scroll length of 450.
                oy += guiRes.rects[3].height;
            }
            player_slide.MaxLength = guiRes.rects[3].height * chat_members.Count;
            player_slide.DrawSlideBar(guiRes.rects[1], 10);
            GUI.EndGroup();
        }
        else
        {
            GUI.Label(guiRes.rects[1], S._("没有聊天对象"), CommonText.str24middleStyles[9]);
        }

        //标题
        GUI.DrawTexture(guiRes.rects[46], guiRes.images[46]);//标题
        MyGUI.Label(guiRes.rects[11], S._("私  聊"), CommonText.str30middleStyles[0]);
        // The close button removes the current partner. RemoveChatMember then picks the first
        // remaining member, or closes the window if none are left.
        if (mode == ChatMode.Private && current_chat_member != null)
        {
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);//私聊对象背景
            GUI.Label(guiRes.rects[38], current_chat_member.name, CommonText.str24middleStyles[10]);
            GUI.DrawTexture(guiRes.rects[27], guiRes.images[27]);//私聊关闭按钮图片
            if (GUI.Button(guiRes.rects[27], string.Empty, CommonStyle.circleEmptyButtonStyle))
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                RemoveChatMember(current_chat_member);
            }
        }

        GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);//输入底框
        if (GUI.Button(guiRes.rects[7], string.Empty, GUIStyle.none))
        {
            // The function panel is placed at the screen y of the button. Text chosen there is
            // appended to the draft through OnFunctionGUIInput.
            Control.guiManager.OpenGUI(new ChatFunctionGUI(OnFunctionGUIInput, Screen.width, guiRes.rects[7].y + guiData.y));
        }
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);//功能按钮
        if (current_view_list == null)
        {
            GUI.Label(guiRes.rects[4], S._("没有聊天消息"), CommonText.str24middleStyles[9]);
            Graphics.DrawGrayTexture(guiRes.rects[24], CommonStyle.buttonStyle.normal.background);//灰化发送底图
            MyGUI.Label(guiRes.rects[24], S._("发送"), CommonText.str24middleStyles[10]);
        }
        else
        {
            //消息面板
            GUI.BeginGroup(guiRes.rects[4]);
            // ystart tracks the top of the current message and yend its bottom, both in panel
            // coordinates. Messages whose bottom is above 0 are skipped, and the loop stops at the
            // first message whose top is below the panel.
            Vector2 pos = Vector2.zero;
            var node = current_view_list.list.First;
            float ystart = slide.CurrSlidePos;
            float yend = slide.CurrSlidePos;
            while (node != null)
            {
                MessageView view = node.Value;
                yend += view.maxHeight + message_space;
                // For example, with CurrSlidePos at -300 and rows of 100 plus a 40 gap, the first
                // row ends at -160 and the second at -20; both are skipped. The third row is drawn
                // from -20, partly visible.
                if (yend < 0)
                {
                    ystart += view.maxHeight + message_space;
                    node = node.Next;
                    continue;
                }
                if (ystart > guiRes.rects[4].height)
                {
                    break;
                }
                //时间（自己右边，他人左边）
                float ox = -guiRes.rects[4].x;
                float oy = ystart - guiRes.rects[4].y;
                // Own messages are right-aligned and mirrored, so their bubble grows leftward by
                // maxWidth. Other people's bubbles grow rightward from a fixed left edge.
                if (view.message.senderID == PlayerManager.player.id)
                {
                    GUI.Label(OffsetRect(guiRes.rects[41], ox, oy), view.recv_time_info, CommonText.str20rightStyles[9]);
                    Graphics.DrawMirrorImage(OffsetRect(guiRes.rects[16], ox, oy), 1, guiRes.images[18]);                            //边
                    Graphics.DrawMirrorImage(OffsetRect(guiRes.rects[17], ox, oy), 1, CommonIcon.ProfessorIcon[PlayerManager.player.iProfessionID]);                                 //职业    
                    // Bubble height is the base rect height plus the amount by which the message
                    // exceeds the single text area rects[39].
                    GUI.Label(OffsetRect(new Rect(guiRes.rects[15].x - view.maxWidth, guiRes.rects[15].y, guiRes.rects[15].width + view.maxWidth, guiRes.rects[15].height + view.maxHeight - guiRes.rects[39].height), ox, oy), string.Empty, self_bg);        //自己消息框
                    pos.Set(guiRes.rects[39].xMax - guiRes.rects[4].x - view.maxWidth, guiRes.rects[39].y - guiRes.rects[4].y);
                }
                else
                {
                    GUI.Label(OffsetRect(guiRes.rects[42], ox, oy), view.recv_time_info, CommonText.str20leftStyles[9]);
                    GUI.DrawTexture(OffsetRect(guiRes.rects[18], ox, oy), guiRes.images[18]);                                          //边
                    GUI.DrawTexture(OffsetRect(guiRes.rects[19], ox, oy), CommonIcon.ProfessorIcon[(int)view.chat_member.profession]);                               //职业
                    GUI.Label(OffsetRect(new Rect(guiRes.rects[20].x, guiRes.rects[20].y, guiRes.rects[20].width + view.maxWidth, guiRes.rects[20].height + view.maxHeight - guiRes.rects[39].height), ox, oy), string.Empty, others_bg);      //他人消息框
                    pos.Set(guiRes.rects[39].x - guiRes.rects[4].x, guiRes.rects[39].y - guiRes.rects[4].y);
                }
                // pos is the text origin relative to the panel. ystart adds the scrolled row
                // offset.
                view.Draw(pos.x, ystart + pos.y, true);
                ystart += view.maxHeight + message_space;
                node = node.Next;
            }
            slide.MaxLength = current_view_list.max_height;
            slide.DrawSlideBar(guiRes.rects[4], 10);
            GUI.EndGroup();
            //底部
            int left_cd = 0;
            if (ChatSystemManager.SendMsgCD[listen_channel] > 0)
            {
                // Remaining cooldown, rounded to the nearest second. With a cooldown of 5 and 2.3
                // seconds elapsed: 5 - 2.3 + 0.5 = 3.2, giving 3. After the cooldown ends the
                // value is negative, which enables the button.
                left_cd = (int)(ChatSystemManager.SendMsgCD[listen_channel] - (Time.time - ChatSystemManager.LastSendTime[listen_channel]) + 0.5f);
            }
            if (left_cd > 0)
            {
                Graphics.DrawGrayTexture(guiRes.rects[24], CommonStyle.buttonStyle.normal.background);//灰化发送底图
                MyGUI.Label(guiRes.rects[24], string.Format(S._("发送({0})"), left_cd), CommonText.str24middleStyles[10]);
            }
            else if (MyGUI.Button(guiRes.rects[24], S._("发送"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))//发送
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                if (mode == ChatMode.Private)
                {
                    // The draft is passed by ref, so the send call can change it in place.
                    // OnSendMessageFailed puts content back into the draft.
                    ChatSystemGUI.SendChatMessage(ref current_view_list.input_content, ref listen_channel, ref current_chat_member.id, ref current_chat_member.name, OnSendMessageFailed);
                }
                else
                {
                    // Group sends carry no target: id -1 and an empty name.
                    int target_id = -1;
                    string name = string.Empty;
                    ChatSystemGUI.SendChatMessage(ref current_view_list.input_content, ref listen_channel, ref target_id, ref name, OnSendMessageFailed);
                }
            }

            //语音按钮
            if (!ChatSystemManager.EnableVoiceChat || !ChatSystemManager.VoiceChatChannelFlag[listen_channel] || Microphone.devices.Length <= 0 || left_cd > 0)
            {
                Graphics.DrawGrayTexture(guiRes.rects[21], guiRes.images[21]);
            }
            else
            {
                GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);
                if (GUI.RepeatButton(guiRes.rects[21], string.Empty, GUIStyle.none))
                {
                    // The first frame of a hold starts recording. Later frames draw the microphone
                    // overlay and the countdown.
                    if (start_record_time == -1)
                    {
                        Control.voiceManager.StartVoice();
                        start_record_time = Time.time;
                    }
                    else
                    {
                        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
                        Color color = GUI.color;
                        GUI.color = Color.gray;
                        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
                        GUI.color = color;
                        // The countdown shown is 10 seconds. After it runs out, only the release
                        // prompt is shown; recording stops only on release.
                        float lasttime = 10 - (Time.time - start_record_time);
                        if (lasttime > 0)
                        {
                            if (Control.voiceManager.RecordingAudioClip)
                            {
                                float[] samples = new float[1];
                                // Reads the single sample just before the microphone's write
                                // position, clamped to index 0.
                                int procsize = Mathf.Max(Microphone.GetPosition(null) - 1, 0);
                                Control.voiceManager.RecordingAudioClip.GetData(samples, procsize);
                                // Maps the sample into the shader's fill level. For example, a
                                // sample of 0.4 gives 0.4 * 0.85 + 0.15 = 0.49.
                                ChatSystemGUI.MircophoneMaterial.SetFloat("_Clip", samples[0] * 0.85f + 0.15f);
                                ChatSystemGUI.MircophoneMaterial.SetColor("_TintColor", Color.white);
                                UnityEngine.Graphics.DrawTexture(guiRes.rects[6], guiRes.images[6], ChatSystemGUI.MircophoneMaterial);
                                GUI.Label(guiRes.rects[12], string.Format("{0}s", (int)lasttime), CommonText.str16middleStyles[12]);
                            }
                        }
                        else
                        {
                            GUI.Label(guiRes.rects[12], S._("放开即可发送"), CommonText.str14middleStyles[12]);
                        }
                    }
                }
                else if (is_draging)
                {
                    // On release, the clip is ended and sent to the current partner (or to no
                    // target in group mode), and the recording state is reset.
                    if (start_record_time != -1)
                    {
                        VoiceManager.VoiceData cilp = Control.voiceManager.EndVoice();
                        //发送
                        if (mode == ChatMode.Private)
                        {
                            ChatSystemManager.SendVoiceMessage(true, cilp, listen_channel, current_chat_member.id, current_chat_member.name);
                        }
                        else
                        {
                            ChatSystemManager.SendVoiceMessage(true, cilp, listen_channel, -1, string.Empty);
                        }
                        start_record_time = -1;
                    }
                }
            }

            string hintText = S._("输入消息");
            // In Private mode, the hint names the partner.
            if (mode == ChatMode.Private && current_chat_member.name.Length > 0)
            {
                hintText = ("@" + current_chat_member.name + ":");
            }
            // The hint is drawn only while the draft is empty. The draft label is drawn over the
            // same rect.
            if (current_view_list.input_content.Length <= 0)
            {
                GUI.Label(guiRes.rects[44], hintText, CommonText.str22leftStyles[9]);
            }
            GUI.Label(guiRes.rects[44], current_view_list.input_content, ChatSystemGUI.editStyle);
            if (GUI.Button(guiRes.rects[44], string.Empty, GUIStyle.none))
            {
                // Only one keyboard exists, since the field is static. A second tap reactivates it
                // instead of opening a new one.
                if (keyboard == null)
                {
                    keyboard = TouchScreenKeyboard.Open(current_view_list.input_content, TouchScreenKeyboardType.Default, false, false, false, false, hintText);
                }
                else
                {
                    keyboard.active = true;
                }
            }
            Event curEvent = Event.current;
            // Return releases the keyboard reference. Keyboard text reaches the draft only through
            // Action, when keyboard.done is set.
            if (guiData.isFocus && curEvent.type == EventType.KeyUp && curEvent.keyCode == KeyCode.Return)
            {
                if (keyboard != null)
                {
                    keyboard.active = false;
                    keyboard = null;
                }
            }
        }
    }
    /// <summary>
    /// Rect is a struct, so src is a copy and the shared guiRes rects are not changed.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    //以下接口由管理器控制
    public int CurrentClickButton()
    {
        // The calls below come from the GUI manager. Most of them do nothing here.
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
        // Focus also enables scrolling of the message slide. player_slide is not affected.
        slide.Enable = guiData.isFocus = ok;
    }

    //主逻辑
    private void OnNewMessage(ChatMessage message)
    {
        // Messages on other channels are ignored. The match is exact, so a window listening on the
        // private channel never sees group traffic.
        if (listen_channel != message.channel)
        {
            return;
        }

        ChatMember member = null;
        // A message sent by this player belongs to the recipient's conversation and is dropped if
        // that recipient is not a member. A message from someone else creates the member if
        // needed.
        if ((int)message.senderID == PlayerManager.player.id)            //自己
        {
            member = chat_members.Find((ChatMember item) => { return item.id == (int)message.recverID; });
            if (member == null)
            {
                Debuger.Log("聊天室未找到聊天对象ID:" + message.recverID);
                return;
            }
        }
        else
        {
            member = chat_members.Find((ChatMember item) => { return item.id == (int)message.senderID; });
            if (member == null)
            {
                member = new ChatMember();
                member.id = (int)message.senderID;
                member.name = message.senderName;
                member.profession = message.senderProfession;
                AddChatMember(member);
            }
        }
        //消息计数
        if (member != current_chat_member)
        {
            member.unread_msg++;
            member.last_send_time = Time.time;
        }

        if (!guiData.isShow)
        {
            total_new_count++;
        }

        MessageViewList list = null;
        // In group mode, every message goes to the shared group list. In private mode, the list
        // exists only for members added through AddChatMember. The whisper sound plays even when
        // that list is missing.
        if (mode == ChatMode.Group)                                 //群
        {
            list = group_chat_view_list;
        }
        else                                                        //私聊
        {
            if (chat_view_lists.ContainsKey(member.id))
            {
                list = chat_view_lists[member.id];
            }
            Control.audioManager.PlaySound("yx_ui_xx_miyu");
        }
        if (list == null)
        {
            return;
        }
        // The wrap width is the text area width less one font size.
        MessageView view = ChatSystemGUI.GenerateMessageView(message, guiRes.rects[39].width - ChatSystemGUI.textStyle.fontSize);
        view.chat_member = member;
        view.recv_time_info = Utils.TimeFormatToDate(message.recvTime, "MM-dd HH:mm:ss");
        list.list.AddLast(view);
        list.max_height += view.maxHeight + message_space;
        // After the 101st message is added, the oldest is removed and its height subtracted, so
        // max_height still equals the sum over the remaining views.
        if (list.list.Count > show_count)
        {
            MessageView tempview = list.list.First.Value;
            list.list.RemoveFirst();
            list.max_height -= (tempview.maxHeight + message_space);
        }
        // The view auto-scrolls only when the message belongs to the conversation currently shown.
        if (current_view_list == list)
        {
            slide.SlideToBottom(list.max_height);
        }
    }
    public void AddChatMember(int player_id, string name, byte profession)
    {
        // Ids of -1 and professions that have no icon are rejected with a tip, since a profession
        // is used as an index into CommonIcon.ProfessorIcon when drawing.
        if (player_id == -1 || profession >= CommonIcon.ProfessorIcon.Length)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("错误的聊天对象...")));
            return;
        }
        ChatMember member = new ChatMember();
        member.id = player_id;
        member.name = name;
        member.profession = profession;
        AddChatMember(member);
    }
    public void AddChatMember(ChatMember member)
    {
        if (member.id == -1 || member.profession >= CommonIcon.ProfessorIcon.Length)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("错误的聊天对象...")));
            return;
        }
        // The view list is created before the member is added, which is what the unguarded
        // chat_view_lists lookups elsewhere depend on. If the id is already present, the existing
        // member object is reused and the passed one is discarded.
        if (!chat_view_lists.ContainsKey(member.id))
        {
            chat_view_lists.Add(member.id, new MessageViewList());
        }
        ChatMember temp = chat_members.Find((ChatMember item) => { return item.id == member.id; });
        if (temp == null)
        {
            chat_members.Add(member);
        }
        else
        {
            member = temp;
        }
        // The social type name is refreshed on every add, including for existing members.
        member.social_type_name = SocialStaticInfo.SocialTypeNames[SocialManager.GetSocialType(member.id)];
        if (mode == ChatMode.Private)
        {
            // A newly added member becomes the selection when the window is hidden or nothing is
            // selected, so opening a chat from elsewhere lands on that member.
            if (!guiData.isShow || current_chat_member == null)
            {
                current_chat_member = member;
                current_view_list = chat_view_lists[member.id];
            }
        }
        // Profession 0 triggers a lookup. OnGetRoleProfession writes the answer back to the
        // member.
        if (member.profession == 0)
        {
            SocialManager.GetRoleProfession(true, member.id);
        }
    }

    public void RemoveChatMember(ChatMember member)
    {
        RemoveChatMember(member.id);
    }
    public void RemoveChatMember(int player_id)
    {
        // Ids without a view list were never added, so there is nothing to remove. The view list
        // itself stays in chat_view_lists, so the history returns if the member is added again.
        if (!chat_view_lists.ContainsKey(player_id))
        {
            return;
        }
        chat_members.RemoveAll((ChatMember item) => { return item.id == player_id; });
        MessageViewList list = chat_view_lists[player_id];
        if (mode == ChatMode.Private)
        {
            // If the removed member was selected, the selection falls back to the first remaining
            // member, or to nothing.
            if (current_chat_member != null && current_chat_member.id == player_id)
            {
                if (chat_members.Count > 0)
                {
                    current_chat_member = chat_members[0];
                    current_view_list = chat_view_lists[current_chat_member.id];
                }
                else
                {
                    current_chat_member = null;
                    current_view_list = null;
                }
            }
        }
        // The window closes once no members are left.
        if (chat_members.Count < 1)
        {
            Control.guiManager.CloseGUI(this);
        }
    }

    public void RemoveAllMembers()
    {
        // The ids are copied first, because RemoveChatMember changes chat_members while this loop
        // would be walking it.
        List<int> remove_ids = new List<int>();
        for (int i = 0; i < chat_members.Count; i++)
        {
            remove_ids.Add(chat_members[i].id);
        }

        for (int i = 0; i < remove_ids.Count; i++)
        {
            RemoveChatMember(remove_ids[i]);
        }
        remove_ids.Clear();

        current_chat_member = null;
        current_view_list = null;

        Control.guiManager.CloseGUI(this);

    }

    public void RemoveGroupMessage()
    {
        // Clears the group history and draft, and resets max_height to 0 so it still equals the
        // sum over an empty list.
        group_chat_view_list.list.Clear();
        group_chat_view_list.input_content = string.Empty;
        group_chat_view_list.max_height = 0;
    }

    private void OnSendMessageFailed(string content)
    {
        // Puts the unsent text back into the draft, through the length limit.
        InputContent = content;
    }
    private void OnFunctionGUIInput(string content)
    {
        // Appends the function panel's text. The combined draft is checked against the limit.
        InputContent += content;
    }
    /// <summary>
    /// Reads and writes the current conversation's draft. Reads return empty with no conversation,
    /// and writes are then dropped. Writes are cut to ChatSystemManager.InputStringLimitEN, and a
    /// tip appears whenever the stored length differs from the given text.
    /// </summary>
    private string InputContent
    {
        get
        {
            if (current_view_list != null)
            {
                return current_view_list.input_content;
            }
            return string.Empty;
        }
        set
        {
            if (current_view_list == null)
            {
                return;
            }
            current_view_list.input_content = ChatSystemGUI.CutStringEN(value, ChatSystemManager.InputStringLimitEN);
            if (current_view_list.input_content.Length != value.Length)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("输入字符数超出限制,截断超出部分")));
            }
        }
    }
    private void OnGetRoleProfession(int player_id, byte profession_id)
    {
        // Only a member already in the list for the current player id is updated. Lookups for
        // unknown ids are ignored.
        ChatMember member = chat_members.Find((ChatMember item) => { return item.id == player_id; });
        if (member != null)
        {
            member.profession = profession_id;
        }
    }
}
