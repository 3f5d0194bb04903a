/*
 * Keeps the last three chat messages as views, with the time each one arrived, fed by OnNewMessage
 * once Reset has subscribed it. Action expires entries older than thirty seconds from the front.
 * Draw stacks what remains upward from the bottom of the text area.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The chat lines on the game screen: the latest messages of the last half minute; a tap opens
/// the main chat window. FightGUI runs and draws it, and hides it while its menu is out.
/// </summary>
public class ChatMiniGUI
{
    private static ChatMiniGUI instance;

    private const int SHOW_COUNT = 3;
    private const float SHOW_TIME = 30f;

    private GUIResource guiRes;
    private bool isShow = true;
    private List<MessageView> views = new List<MessageView>();
    /// <summary>
    /// times[i] is the arrival time of views[i]. Both lists are added to and trimmed together, so
    /// index 0 is always the oldest entry.
    /// </summary>
    private List<float> times = new List<float>();

    private ChatMiniGUI()
    {
        guiRes = new GUIResource("ChatMiniGUI", true, 0, 0);
    }

    public static ChatMiniGUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChatMiniGUI();
            }
            return instance;
        }
    }

    public void Reset()
    {
        views.Clear();
        times.Clear();
        ChatSystemGUI.RemoveMessageListener(OnNewMessage);
        ChatSystemGUI.AddMessageListener(OnNewMessage);
    }

    public void Open()
    {
        isShow = true;
    }

    public void Close()
    {
        isShow = false;
    }

    public void Action()
    {
        // Arrival times rise along the list, so expiry stops at the first entry younger than 30
        // seconds.
        while (times.Count > 0 && Time.time - times[0] > SHOW_TIME)
        {
            times.RemoveAt(0);
            views.RemoveAt(0);
        }
    }

    public void Draw()
    {
        if (!isShow)
        {
            return;
        }
        GUI.DrawTexture(guiRes.rects[0], guiRes.images[0]);
        GUI.BeginGroup(guiRes.rects[1]);
        float y = guiRes.rects[1].height;
        // Drawing runs newest first, upward from the bottom edge, and stops once y reaches the
        // top. The last view drawn may start above the area and be clipped by the group.
        for (int i = views.Count - 1; i >= 0 && y > 0; i--)
        {
            y -= views[i].maxHeight;
            views[i].Draw(0, y, false);
        }
        GUI.EndGroup();
        if (GUI.Button(guiRes.rects[0], string.Empty, GUIStyle.none))
        {
            Control.guiManager.OpenGUI(ChatMainGUI.Instance);
        }
    }

    private void OnNewMessage(ChatMessage message)
    {
        views.Add(ChatSystemGUI.GenerateMessageView(message, guiRes.rects[1].width, true, true, true));
        times.Add(Time.time);
        // The fourth message pushes out the oldest, and its time goes with it.
        if (views.Count > SHOW_COUNT)
        {
            views.RemoveAt(0);
            times.RemoveAt(0);
        }
    }
}
