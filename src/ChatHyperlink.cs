/*
 * Holds a chat link's clickable area and six loosely typed data slots, and lets an attached
 * ChatHyperlinkEvent react whenever those slots are set. The constructor sizes the rect, then goes
 * through the seven-argument SetData, so the handler already sees the initial values.
 */
using UnityEngine;

public class ChatHyperlink
{
    //把角色名专职存储特殊数据的地方
    public long lFirst=-1;//如角色名称text当作数组key值
    public string sSecond;
    public int iThird=-1;//如按钮得id值
    public int iFourth=0;
    public int iFive=-1;
    public int iSix=-1;
    //角色名点击事件类型
    public ChatHyperlinkEvent chat_hyperlink_event;
    //角色名得rect
    public Rect rect;

    public object extern_data;
    public ChatHyperlink(float x, float y, float lineHeight, long lFirst = - 1, string sSecond = "", int iThird = - 1, int iFourth = 0, int iFive = -1, int iSix = -1, ChatHyperlinkEvent chat_tag_event = null)
    {
        // Width starts at zero; only the height comes from lineHeight.
        rect = new Rect(x, y, 0, lineHeight);
        SetData(lFirst, sSecond, iThird, iFourth, iFive, iSix, chat_tag_event);
    }
    /// <summary>
    /// Keeps the current chat_hyperlink_event, so later updates still notify the handler chosen at
    /// construction.
    /// </summary>
    public void SetData(long lFirst = - 1, string sSecond = "", int iThird = - 1, int iFourth = 0, int iFive = -1, int iSix = -1)
    {
        this.lFirst = lFirst;
        this.sSecond = sSecond;
        this.iThird = iThird;
        this.iFourth = iFourth;
        this.iFive = iFive;
        this.iSix = iSix;
        //传递给chat_hyperlink_event用处理不同的tagEvent
        if (chat_hyperlink_event != null)
        {
            chat_hyperlink_event.OnSetData(this);
        }
    }
    public void SetData(long lFirst, string sSecond, int iThird, int iFourth, int iFive, int iSix, ChatHyperlinkEvent chat_tag_event)
    {
        this.lFirst = lFirst;
        this.sSecond = sSecond;
        this.iThird = iThird;
        this.iFourth = iFourth;
        this.iFive = iFive;
        this.iSix = iSix;
        // The handler is replaced before notification, so passing null skips the callback.
        this.chat_hyperlink_event = chat_tag_event;
        //传递给chat_hyperlink_event用处理不同的tagEvent
        if (chat_hyperlink_event != null)
        {
            chat_hyperlink_event.OnSetData(this);
        }
    }
    /// <summary>
    /// Lets callers write if (link) as a null check.
    /// </summary>
    public static implicit operator bool(ChatHyperlink exists)
    {
        return exists != null;
    }
}
