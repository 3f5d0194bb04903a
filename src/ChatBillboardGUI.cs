/*
 * Runs a scrolling marquee of chat messages inside a fixed strip of the fight screen.
 * OnNewMessage, hooked up by Reset, turns messages into views, queues them in cached_view_list by
 * billboard level and opens the strip. Each frame Action moves head_pos left, drops views that
 * have fully scrolled off the left edge, and moves at most one queued view into showing_view_list
 * once there is room on the right. Draw then lays the showing views out left to right from
 * head_pos. When nothing is left showing, Action closes the strip, and the next message reopens
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatBillboardGUI
{
    private Texture2D bg_texture;
    private GUIStyle textStyle;
    private GuiData guiData;
    
    private Rect gui_rect;
    
    private float head_pos;
    
    // 优先输出前面的
    private LinkedList<MessageView> cached_view_list = new LinkedList<MessageView>();
    
    // 后面的消息都排队等前面消息滚完才输出
    private LinkedList<MessageView> showing_view_list = new LinkedList<MessageView>();
    
    private ChatBillboardGUI()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ChatBillBoardGUI;
        guiData.ForceShowScene = true;
        
        textStyle = new GUIStyle(ChatSystemGUI.textStyle);
        textStyle.alignment = TextAnchor.MiddleLeft;
        textStyle.normal.textColor = Color.white;
        textStyle.wordWrap = false;
    
        // Background drawn stretched across the whole strip each repaint.
        bg_texture = (Texture2D)Resource.LoadUI("ui_zoumadeng", typeof(Texture2D));
    }

    static private ChatBillboardGUI instance = null;

    static public ChatBillboardGUI Instance
    {
        get {
            if (instance == null)
            {
                instance = new ChatBillboardGUI();
            }
            return instance;
        }
    }
    
    ~ChatBillboardGUI()
    {
        // Unhooks the handler that Reset registered.
        ChatSystemGUI.RemoveMessageListener(OnNewMessage);
    }
    
    public void Open()
    {
        // The strip takes the position and size of the first entry of the fight GUI's otherRects.
        guiData.width = Control.fightGUI.otherRects[0].width;
        guiData.height = Control.fightGUI.otherRects[0].height;
        guiData.x = Control.fightGUI.otherRects[0].x;
        guiData.y = Control.fightGUI.otherRects[0].y;
        
        gui_rect = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);
        
        guiData.isShow = true;
        
        // Scrolling starts at the right edge, so the first view slides in from the right.
        head_pos = guiData.width;
    }
    
    public void Close()
    {
        guiData.isShow = false;
    }
    
    public void Action()
    {
        if (guiData != null && !guiData.isShow)
        {
           return;
        }
        
        // 头部滚动
        head_pos -= Time.deltaTime * 80 * GUIManager.gui_scale.x * Utils.scaleX;
     
        // 淘汰多余的
        float tail_pos = -1;
        // tail_pos stays -1 when nothing is showing, which makes space_len one more than the
        // width.
        if (showing_view_list.Count > 0)
        {
            var it = showing_view_list.First;
            while (it != null)
            {
                // Trace: head_pos -30 with a first view of gap 0 and width 20 gives tail -10, so
                // that view is dropped and head_pos becomes -10. A next view of gap 50 and width
                // 100 gives tail 140, which is still visible, so the loop stops.
                float temp = it.Value.billboard_space + it.Value.maxWidth;
                tail_pos = head_pos + temp;
                if (tail_pos > 0)
                {
                    break;
                }
                
                head_pos += temp;
                tail_pos = head_pos; // 滚动到上一个尾，尾变成头
                
                var it_del = it;
                it = it.Next;
                showing_view_list.Remove(it_del);
            }
        }
        
        // 头部空了一部分，需要输出新消息
        float space_len = guiData.width - tail_pos;
        // A gap has opened at the right once the last view's end is left of the strip's right
        // edge. Only one view is moved per frame.
        if (tail_pos < guiData.width && cached_view_list.Count > 0)
        {
            MessageView view = cached_view_list.First.Value;
            if (showing_view_list.Count > 0)
            {
                // The new view starts at the right edge or at least 100 scaled units after the
                // previous tail. With width 800 and tail 650 the gap is 150, so it starts at 800.
                // With tail 750 the gap is raised to 100, so it starts off-screen at 850.
                view.billboard_space = Mathf.Max(space_len, 100 * Utils.scaleX); 
            }
            else
            {
                // With nothing showing, the view starts right at head_pos with no gap.
                view.billboard_space = 0;
            }
            showing_view_list.AddLast(view);
            cached_view_list.RemoveFirst();
        }
        
        if (showing_view_list.Count == 0)
        {
            Close();
        }
    }

    public void Draw() 
    {
        if (guiData != null && guiData.isShow)
        {
            // Layout is only drawn on repaint events; other event types draw nothing.
            if (Event.current.type == EventType.Repaint)
            {
                GUI.DrawTexture(gui_rect, bg_texture);
                // Inside the group, coordinates are relative to gui_rect, so head_pos is measured
                // from the strip's left edge.
                GUI.BeginGroup(gui_rect);
                var it = showing_view_list.First;
                 float pos_x = head_pos;
                float pos_y = 0;
                while (it != null)
                {
                    var view = it.Value;
                    pos_x += view.billboard_space;
                    // Centres each view vertically in the strip.
                    pos_y = (guiData.height - view.maxHeight) * 0.5f;
                    view.Draw(pos_x, pos_y, false);
                    pos_x += view.maxWidth;
                    
                    it = it.Next;
                }
                GUI.EndGroup();
            }
        }
    }
    
    public void Reset()
    {
        cached_view_list.Clear();
        ChatSystemGUI.AddMessageListener(OnNewMessage);
    }
    
    private void OnNewMessage(ChatMessage message)
    {
        // Level 0 messages never reach the billboard.
        if (message.billBoardLevel == 0)
        {
            return;
        }
        MessageView view = ChatSystemGUI.GenerateMessageView(
            message, 900000, false, false, true, null, textStyle);
        if (view != null)
        {
            // Level 2 goes to the front of the queue; level 3 discards everything queued and
            // showing and restarts the scroll from the right edge; any other level joins the back.
            if (message.billBoardLevel == 2)
            {
                cached_view_list.AddFirst(view);
            }
            else if (message.billBoardLevel == 3)
            {
                showing_view_list.Clear();
                cached_view_list.Clear();
                cached_view_list.AddFirst(view);
                head_pos = guiData.width;
            }
            else
            {
                cached_view_list.AddLast(view);
            }
        }
        // Open resets head_pos to the right edge, so only a hidden strip is reopened.
        if (!guiData.isShow)
        {
            Open();
        }
    }
}
