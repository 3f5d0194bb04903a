/*
 * Draws chat bubbles at fixed screen positions for players registered to listen on chat channels.
 * Each registered player keeps a bitmask with one bit per ChatMessageChannel value. RegisterPlayer
 * and UnRegisterPlayer set and clear those bits, and a player is dropped once no bits remain.
 * OnNewMessage, hooked up by Reset, stores the newest view and its time for a sender whose mask
 * includes the message's channel. Draw shows that view inside a bubble for 6 seconds after it
 * arrived.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatBubbleGUI
{
    GUIStyle bubble_bg;
    Vector2 border_size;
    Vector2 content_start_pos;
    
    class ListenPlayer
    {
        public int player_id;
        public Vector2 screen_pos;
        public MessageView message_view = null;
        public int channel_mask = 4;
        /// <summary>
        /// Starting at -6 keeps Draw's 6 second window closed before any message arrives.
        /// </summary>
        public float last_time = -6;
        public ListenPlayer(int player_id, Vector2 screen_pos, ChatMessageChannel listen_channel)
        {
            this.player_id = player_id;
            this.screen_pos = screen_pos;

            channel_mask = 1 << (int)listen_channel;
        }
    }


    Dictionary<int, ListenPlayer> listen_players = new Dictionary<int, ListenPlayer>();

    private ChatBubbleGUI()
    {
        bubble_bg = new GUIStyle();
        bubble_bg.normal.background = (Texture2D)Resource.LoadUI("ui_qipao_duifang", typeof(Texture2D));

        bubble_bg.border = new RectOffset(20, 8, 25, 10);
        // Bubble size is the content size plus this padding: horizontally 20 + 8 = 28; vertically
        // 25 + 10 minus the chat font size, so 15 for a size 20 font.
        border_size = new Vector2( bubble_bg.border.horizontal,bubble_bg.border.vertical  - ChatSystemGUI.textStyle.fontSize);

        // The content is drawn at (20, 8) from the bubble's top-left corner.
        content_start_pos = new Vector2(20, 8);
    }

    static private ChatBubbleGUI instance = null;

    static public ChatBubbleGUI Instance
    {
        get {
            if (instance == null)
            {
                instance = new ChatBubbleGUI();
            }
            return instance;
        }
    }

    public void Reset()
    {
        UnRegisterAll();
        ChatSystemGUI.AddMessageListener(OnNewMessage);
    }
    
    public void Action()
    {
        
    }
    
    public void Draw()
    {
        foreach (var it in listen_players.Values)
        {
            if (it.message_view != null && Time.time - it.last_time < 6)
            {
                MessageView view = it.message_view;
                
                // An empty label in bubble_bg draws just the bordered background, sized to the
                // content plus border_size.
                GUI.Label(new Rect(it.screen_pos.x, it.screen_pos.y, border_size.x + view.maxWidth, border_size.y + view.maxHeight), string.Empty, bubble_bg);
                
                view.Draw(it.screen_pos.x + content_start_pos.x, it.screen_pos.y + content_start_pos.y, true); 
            }
        }
    }
    
    public void RegisterPlayer(int player_id, Vector2 screen_pos, ChatMessageChannel listen_channel)
    {
        // An already registered player keeps its first screen position; only the channel bit is
        // added.
        if (listen_players.ContainsKey(player_id))
        {
            listen_players[player_id].channel_mask |= 1 << (int)listen_channel;
        }
        else
        {
            ListenPlayer player = new ListenPlayer(player_id, screen_pos, listen_channel);
            listen_players.Add(player.player_id, player);
        }
    }

    public void UnRegisterPlayer(int player_id, ChatMessageChannel listen_channel)
    {
        if (listen_players.ContainsKey(player_id))
        {
            listen_players[player_id].channel_mask &= ~(1 << (int)listen_channel);

            // 自动清理
            if (listen_players[player_id].channel_mask == 0)
            {
                listen_players.Remove(player_id);
            }
        }
    }

    public void UnRegisterAll()
    {
        listen_players.Clear();
    }
    /// <summary>
    /// Keys are collected first and removed afterwards, because removing entries while enumerating
    /// the dictionary would throw.
    /// </summary>
    public void UnRegisterAll(ChatMessageChannel channel)
    {
        List<int> to_remove = new List<int>();
        foreach (int player_id in listen_players.Keys)
        {
            listen_players[player_id].channel_mask &= ~(1 << (int)channel);
            if (listen_players[player_id].channel_mask == 0)
            {
                to_remove.Add(player_id);
            }
        }

        foreach (int player_id in to_remove)
        {
            listen_players.Remove(player_id);
        }
    }

    void OnNewMessage(ChatMessage message)
    {
        // Messages from senders that were never registered are ignored.
        if (!listen_players.ContainsKey((int)message.senderID))
        {
            return;
        }

        ListenPlayer player = listen_players[(int)message.senderID];

        if ((player.channel_mask & (1 << (int)message.channel)) == 0)
        {
            return;
        }

        // The view is laid out to at most a third of the screen width, and it replaces any earlier
        // bubble for the same player.
        player.message_view = ChatSystemGUI.GenerateMessageView(
            message,
            (Screen.width * 0.3333f), false, false, false, null, null);
        player.last_time = Time.time;
    }
}
