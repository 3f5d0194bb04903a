/*
 * A lazily created singleton chat window that starts collecting messages as soon as it is
 * constructed, because Reset subscribes OnNewMessage to the chat system. Each message that is not
 * private is rendered once into a view and appended to the all list and to its channel's list.
 * Each list keeps a running total of its height, and the list on screen scrolls to its newest
 * entry. Every frame, Action moves the slide, closes the window on a press outside it, and copies
 * finished on-screen keyboard text into the draft. The draft always passes through InputContent,
 * which cuts it to the limit. Sending hands the draft and channel by ref to the chat system, and a
 * failed send puts the text back through OnSendMessageFailed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Main chat window: a tab per channel (all messages, world, local, team, guild, camp, system),
/// the tab's latest messages, and an input line sent on the chosen channel.
/// </summary>
public class ChatMainGUI : IGUI
{
    private static ChatMainGUI instance;

    /// <summary>
    /// This caps each list. AddView drops the oldest view once a list passes 50 and subtracts that
    /// view's height.
    /// </summary>
    private const int SHOW_COUNT = 50;

    /// <summary>
    /// The order of the tabs. select_tab indexes this array, and SetChannel finds a channel's tab
    /// by its position here.
    /// </summary>
    private static readonly ChatMessageChannel[] tabs = new ChatMessageChannel[]
    {
        ChatMessageChannel.EMSGTYPE_ALL,
        ChatMessageChannel.EMSGTYPE_WORLD,
        ChatMessageChannel.EMSGTYPE_NATIVE,
        ChatMessageChannel.EMSGTYPE_TEAM,
        ChatMessageChannel.EMSGTYPE_GUILD,
        ChatMessageChannel.EMSGTYPE_SECT,
        ChatMessageChannel.EMSGTYPE_SYSTEM,
    };

    /// <summary>
    /// max_height is kept equal to the sum of maxHeight over list, so the slide length never has to
    /// be recounted.
    /// </summary>
    private class MessageViewList
    {
        public float max_height = 0;
        public LinkedList<MessageView> list = new LinkedList<MessageView>();
    }

    /// <summary>
    /// GetList creates each list on first use, so a tab that has had no messages shows an empty
    /// list.
    /// </summary>
    private Dictionary<ChatMessageChannel, MessageViewList> view_lists = new Dictionary<ChatMessageChannel, MessageViewList>();
    private GUIResource guiRes;
    private GuiData guiData;
    private Slide slide;
    private int select_tab = 0;
    /// <summary>
    /// This can differ from the shown tab, because choosing a tab changes it only under the
    /// conditions checked in WindowFunc.
    /// </summary>
    private ChatMessageChannel send_channel = ChatMessageChannel.EMSGTYPE_WORLD;
    private string input_content = string.Empty;
    /// <summary>
    /// Static, so one touch keyboard is shared. Action takes its text once it is done and then
    /// drops it, so the input box opens a fresh one next time.
    /// </summary>
    private static TouchScreenKeyboard keyboard = null;

    public ChatMainGUI()
    {
        guiRes = new GUIResource("ChatMainGUI", true);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ChatMainGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // The slide covers message area rect 3, moved into screen coordinates by the window
        // origin. Its length is set from the shown list's height at every draw.
        slide = new Slide(Utils.OffsetRect(guiRes.rects[3], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
        Reset();
    }

    public static ChatMainGUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChatMainGUI();
            }
            return instance;
        }
    }

    /// <summary>
    /// The draft; longer text is cut to the input limit with a tip.
    /// </summary>
    public string InputContent
    {
        get { return input_content; }
        set
        {
            // CutStringEN shortens text that goes over the input limit. A length that differs from
            // the value's length means text was cut, so the tip opens. This also covers text
            // appended from the function menu and drafts restored after a failed send.
            input_content = ChatSystemGUI.CutStringEN(value, ChatSystemManager.InputStringLimitEN);
            if (input_content.Length != value.Length)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("输入字符数超出限制,截断超出部分")));
            }
        }
    }

    /// <summary>
    /// Drops all messages and the draft, and listens to the chat system again.
    /// </summary>
    public void Reset()
    {
        view_lists.Clear();
        input_content = string.Empty;
        // Removing before adding keeps a single subscription when Reset runs again, so no message
        // is added twice.
        ChatSystemGUI.RemoveMessageListener(OnNewMessage);
        ChatSystemGUI.AddMessageListener(OnNewMessage);
    }

    /// <summary>
    /// Shows the channel's tab and sends on it.
    /// </summary>
    public void SetChannel(ChatMessageChannel channel)
    {
        send_channel = channel;
        int index = System.Array.IndexOf(tabs, channel);
        if (index >= 0)
        {
            select_tab = index;
        }
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
    }

    public void Open()
    {
        guiData.isShow = true;
        // Opening the window jumps to the newest message of the shown tab.
        slide.SlideToBottom(CurrentList().max_height);
    }

    public void Close()
    {
        guiData.isShow = false;
    }

    public void Action()
    {
        // Input is handled only while the window is shown and focused. SetFoucs turns the slide on
        // and off with the same focus flag.
        if (!guiData.isFocus || !guiData.isShow)
        {
            return;
        }
        slide.Update();
        // A press outside the window rectangle, in scaled screen coordinates, closes the window
        // just as the close button does.
        if (Control.inputManager.GetMouseButtonDown(0)
            && !new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
        {
            GUIEvent(0);
            return;
        }
        // The finished text goes through InputContent, so the limit applies. Clearing the field
        // lets the input box open a new keyboard.
        if (keyboard != null && keyboard.done)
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
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc();
            GUI.EndGroup();
        }
    }

    private void WindowFunc()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[0], guiRes.images[0], 30);
        MyGUI.Label(guiRes.rects[1], S._("聊  天"), CommonText.str30middleStyles[0]);
        if (GUI.Button(guiRes.rects[7], string.Empty, CommonStyle.circleEmptyButtonStyle))
        {
            GUIEvent(0);
        }
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);

        // Tabs sit side by side, each offset by one width of rect 2. A click on the tab already
        // selected does nothing.
        for (int i = 0; i < tabs.Length; i++)
        {
            Rect rect = Utils.OffsetRect(guiRes.rects[2], i * guiRes.rects[2].width, 0);
            GUIStyle style = i == select_tab ? CommonStyle.selectionGridDownStyle : CommonStyle.selectionGridUpStyle;
            if (GUI.Button(rect, ChannelTitle(tabs[i]), style) && i != select_tab)
            {
                Control.audioManager.PlaySound("yx_ui_tabqiehuan");
                select_tab = i;
                // send_channel moves only to a channel that has a SendMsgCD entry, which the send
                // button code below indexes directly. It never moves to the system tab, so
                // choosing that tab keeps the previous send channel.
                if (ChatSystemManager.SendMsgCD.ContainsKey(tabs[i]) && tabs[i] != ChatMessageChannel.EMSGTYPE_SYSTEM)
                {
                    send_channel = tabs[i];
                }
                slide.SlideToBottom(CurrentList().max_height);
            }
        }

        MessageViewList view_list = CurrentList();
        GUI.BeginGroup(guiRes.rects[3]);
        // Views are stacked from the slide offset, and y advances past every view so positions
        // stay right. Only views that overlap the area are drawn. For example, with offset -120, a
        // 100-high first view ends at -20 and is skipped, and a 50-high second view spans -20 to
        // 30 and is drawn.
        float y = slide.CurrSlidePos;
        foreach (MessageView view in view_list.list)
        {
            if (y + view.maxHeight >= 0 && y <= guiRes.rects[3].height)
            {
                view.Draw(0, y, slide.IsClick);
            }
            y += view.maxHeight;
        }
        // MaxLength follows the shown list every frame, as messages arrive and old ones drop.
        slide.MaxLength = view_list.max_height;
        slide.DrawSlideBar(guiRes.rects[3], 10);
        GUI.EndGroup();

        GUI.Label(guiRes.rects[8], string.Format(S._("发送到:{0}"), ChannelTitle(send_channel)), CommonText.str20leftStyles[0]);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        // The placeholder appears under the draft only while the draft is empty.
        if (input_content.Length <= 0)
        {
            GUI.Label(guiRes.rects[4], S._("输入消息"), CommonText.str22leftStyles[9]);
        }
        GUI.Label(guiRes.rects[4], input_content, ChatSystemGUI.editStyle);
        // An invisible button over the input box opens the touch keyboard, or shows the kept one
        // again.
        if (GUI.Button(guiRes.rects[4], string.Empty, GUIStyle.none))
        {
            if (keyboard == null)
            {
                keyboard = TouchScreenKeyboard.Open(input_content, TouchScreenKeyboardType.Default, false, false, false, false, S._("输入消息"));
            }
            else
            {
                keyboard.active = true;
            }
        }
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        if (GUI.Button(guiRes.rects[6], string.Empty, GUIStyle.none))
        {
            Control.guiManager.OpenGUI(new ChatFunctionGUI(OnFunctionGUIInput, Screen.width, guiRes.rects[6].y + guiData.y));
        }

        int left_cd = 0;
        // The remaining cooldown is rounded to the nearest second. With a cooldown of 5 and 1.3 s
        // since the last send, (int)(5 - 1.3 + 0.5) = 4, so the button is grey, shows 4 and cannot
        // be clicked.
        if (ChatSystemManager.SendMsgCD[send_channel] > 0)
        {
            left_cd = (int)(ChatSystemManager.SendMsgCD[send_channel] - (Time.time - ChatSystemManager.LastSendTime[send_channel]) + 0.5f);
        }
        if (left_cd > 0)
        {
            Graphics.DrawGrayTexture(guiRes.rects[5], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[5], string.Format(S._("发送({0})"), left_cd), CommonText.str24middleStyles[10]);
        }
        else if (MyGUI.Button(guiRes.rects[5], S._("发送"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(7);
        }
    }

    private string ChannelTitle(ChatMessageChannel channel)
    {
        string title;
        // TryGetValue leaves title null when the channel has no title entry.
        ChatSystemGUI.ChatChannelTitle.TryGetValue(channel, out title);
        return title;
    }

    private MessageViewList CurrentList()
    {
        return GetList(tabs[select_tab]);
    }

    private MessageViewList GetList(ChatMessageChannel channel)
    {
        if (!view_lists.ContainsKey(channel))
        {
            view_lists.Add(channel, new MessageViewList());
        }
        return view_lists[channel];
    }

    private void OnNewMessage(ChatMessage message)
    {
        // Private messages do not appear in this window.
        if (message.channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
        {
            return;
        }
        // One view serves both lists. Its width is the message area minus the text style's font
        // size.
        MessageView view = ChatSystemGUI.GenerateMessageView(message, guiRes.rects[3].width - ChatSystemGUI.textStyle.fontSize, true, true, true);
        AddView(GetList(ChatMessageChannel.EMSGTYPE_ALL), view);
        // A message on the all channel is added only once, since the all list already received it.
        if (message.channel != ChatMessageChannel.EMSGTYPE_ALL)
        {
            AddView(GetList(message.channel), view);
        }
    }

    private void AddView(MessageViewList list, MessageView view)
    {
        list.list.AddLast(view);
        list.max_height += view.maxHeight;
        // For example, 50 views totalling 2000 in height receive a 40-high view. The total becomes
        // 2040 and the count 51, so the first view's height is subtracted and that view is
        // removed.
        if (list.list.Count > SHOW_COUNT)
        {
            list.max_height -= list.list.First.Value.maxHeight;
            list.list.RemoveFirst();
        }
        // Only the list on screen follows new messages to the bottom. Other lists scroll to the
        // bottom when their tab is chosen.
        if (list == CurrentList())
        {
            slide.SlideToBottom(list.max_height);
        }
    }

    private void OnSendMessageFailed(string content)
    {
        // A failed send restores its content as the draft, cut to the limit again.
        InputContent = content;
    }

    private void OnFunctionGUIInput(string content)
    {
        // Text from the function menu is appended to the draft. The setter cuts the combined text
        // and shows the tip if anything was cut.
        InputContent += content;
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

    /// <summary>
    /// 0 closes the window, 7 sends the draft on the chosen channel.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        switch (eventType)
        {
            case 0:
                Control.guiManager.CloseGUI(this);
                break;
            case 7:
                Control.audioManager.PlaySound("yx_ui_dianji");
                int target_id = -1;
                string target_name = string.Empty;
                // The draft and channel are passed by ref, so this call may change either of them.
                // There is no private target here, so it gets id -1 and an empty name.
                ChatSystemGUI.SendChatMessage(ref input_content, ref send_channel, ref target_id, ref target_name, OnSendMessageFailed);
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        slide.Enable = guiData.isFocus = ok;
    }
}
