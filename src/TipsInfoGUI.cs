/*
 * Shows a floating text tip that rises slightly as it appears and closes itself after a set number
 * of seconds, or stays up when the time is -1. Init measures the content to size the box and
 * choose the alignment, and starts the timer. Action counts down and slides the box upward during
 * its first 0.3 seconds. Draw renders the text over two offset black copies with markup stripped,
 * which forms a shadow. Expiry goes through GUIEvent, which closes this tip's id.
 */
using System;
using UnityEngine;
using ComponentEngine;
using System.Text.RegularExpressions;

/// <summary>
/// 提示知识文字类
/// </summary>
public class TipsInfoGUI : IGUI
{
    /// <summary>
    /// The only event. It is raised when the timer expires.
    /// </summary>
    private const int eventType_TipsInfo_ShouqiBtn = 0;

    private GuiData gdata;
    private GUIStyle strMiddleStyle;
    private GUIStyle strMiddleBlackStyle;
    private Color descColor;
    private string content;
    /// <summary>
    /// The content with markup tags removed. The shadow copies use it so that colour tags cannot
    /// recolour the black shadow.
    /// </summary>
    private string contentToBlack;
    /// <summary>
    /// The timer starts in Init, not in Open.
    /// </summary>
    private float startTime;

    /// <summary>
    /// When true, the whole seconds left are appended in parentheses to both the text and its
    /// shadow.
    /// </summary>
    private bool isShowLeftTime;
    private float leftTime;                         //剩余时间
    /// <summary>
    /// The constructors replace any value of 0 or less, except -1, with 3 seconds.
    /// </summary>
    private float time;                             //本窗口显示几秒，如果是-1，则一直显示
    /// <summary>
    /// The text column width. The box is this plus a 20-unit margin, both scaled.
    /// </summary>
    private float fDefaultLen = 400 * Utils.scaleX;
    /// <summary>
    /// The box rises this far over fDefaultMoveTime after Init.
    /// </summary>
    private float fDefaultMoveDis = 50 * Utils.scaleY;
    private float fDefaultMoveTime = 0.3f;              //move time

    /// <summary>
    /// 提示知识文字类
    /// </summary>
    /// <param name="time">窗口显示几秒，如果是-1，则一直显示</param>
    /// <param name="content">显示内容</param>
	public TipsInfoGUI(float time, string content, bool isShowLeftTime = false)
    {
        this.isShowLeftTime = isShowLeftTime;
        this.content = content;
        // Red is used when no colour is given. The colour must be set before Init, which copies it
        // into the style.
        descColor = CommonText.textColors[(int)EnumManager.EnumTextColor.ResultRed];

        this.time = time;
        // A zero or negative duration other than -1 falls back to 3 seconds.
        if (this.time <= 0 && this.time != -1)
            this.time = 3;
    }

    public TipsInfoGUI(float time, string content,Color color, bool isShowLeftTime = false)
    {
        this.isShowLeftTime = isShowLeftTime;
        this.content = content;
        descColor = color;

        this.time = time;
        if (this.time <= 0 && this.time != -1)
            this.time = 3;
    }

    /// <summary>
    /// 把本GUI加入Control GUIResource List内。
    /// </summary>
    public void SetGUIResourceList()
    {

    }

    /// <summary>
    /// 初始化gui布局数据
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)EnumGUIID.SysTipsCommon;

        // The two styles are identical apart from text colour, so the shadow wraps the same way as
        // the text.
        strMiddleStyle = new GUIStyle();
        strMiddleStyle.font = CommonFont.commonFont;
        strMiddleStyle.fontSize = CommonFont.Size22;
        strMiddleStyle.normal.textColor = descColor;
        strMiddleStyle.alignment = TextAnchor.MiddleCenter;
        strMiddleStyle.wordWrap = true;

        strMiddleBlackStyle = new GUIStyle();
        strMiddleBlackStyle.normal.textColor = Color.black;
        strMiddleBlackStyle.alignment = TextAnchor.MiddleCenter;
        strMiddleBlackStyle.font = CommonFont.commonFont;
        strMiddleBlackStyle.fontSize = CommonFont.Size22;
        strMiddleBlackStyle.wordWrap = true;

        // Removes anything of the form <...>. For example, "<color=red>Hi</color>" becomes "Hi".
        contentToBlack = Regex.Replace(content, "<[^>]+>", string.Empty);

        // Estimates the wrapped row count from the single-line width. For example, a measured
        // width of 900 with a column of 400 gives Ceil(2.25) = 3 rows. Multi-row text is
        // left-aligned.
        Vector2 vTemp = strMiddleStyle.CalcSize(new GUIContent(content));
        int iRowCount = (int)Mathf.Ceil(vTemp.x / fDefaultLen);
        if (iRowCount > 1)
        {
            strMiddleStyle.alignment = TextAnchor.MiddleLeft;
            strMiddleBlackStyle.alignment = TextAnchor.MiddleLeft;
        }
        //reSet iRow
        int iR = new Regex(@"\n").Matches(content).Count;
        if (iR > 0)
        {
            iRowCount += iR + 1;
        }
        iRowCount++;
        gdata.width = fDefaultLen + 20 * Utils.scaleX;
        gdata.height = iRowCount * strMiddleStyle.fontSize + (iRowCount - 1) * 5 * Utils.scaleY;

        // Centred horizontally at a fixed scaled top position. Action then moves it up.
        gdata.x = (Screen.width - gdata.width) * 0.5f;
        gdata.y = 300 * Utils.scaleY;

        startTime = Time.time;
    }

    /// <summary>
    /// 释放
    /// </summary>
    private void Free()
    {
        gdata = null;
        content = null;
        strMiddleStyle = null;
        strMiddleBlackStyle = null;
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        Free();
    }

    /// <summary>
    /// gui行为逻辑
    /// </summary>
    public void Action()
    {
        // A time of -1 skips the countdown, so the tip stays until something else closes it.
        if (time != -1)
        {
            if (Time.time - startTime >= time)
            {
                // Restarting the clock here means any further frames before the close takes effect
                // count from zero again.
                startTime = Time.time;
                GUIEvent(eventType_TipsInfo_ShouqiBtn);
                return;
            }
            else
            {
                leftTime = time - (Time.time - startTime);
            }
        }

        // The box moves at 50/0.3 ≈ 167 scaled units per second for 0.3 seconds, a total rise of
        // about 50. This also happens when the time is -1.
        if (gdata != null && (Time.time - startTime <= fDefaultMoveTime))
        {
            gdata.y -= fDefaultMoveDis / fDefaultMoveTime * Time.deltaTime;
        }
    }

    /// <summary>
    /// gui显示
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            StringWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// 窗体函数，如果窗体div、panel请写在这里。
    /// </summary>
    /// <param name="id">窗体ID</param>
    private void StringWindow(int id)
    {
        if (gdata == null)
            return;

        // The background is optional. Without its texture, only the text is drawn.
        if (CommonTexture2.TipsInfoBG != null)
            Graphics.DrawTextureWithPixBorder(new Rect(0, 0, gdata.width, gdata.height), CommonTexture2.TipsInfoBG, 20);

        if (isShowLeftTime == true)
        {
            //黑色阴影
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2 - 1, -1, fDefaultLen, gdata.height), contentToBlack + "(" + (int)leftTime + ")", strMiddleBlackStyle);
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2 + 1, 1, fDefaultLen, gdata.height), contentToBlack + "(" + (int)leftTime + ")", strMiddleBlackStyle);
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2, 0, fDefaultLen, gdata.height), content + "(" + (int)leftTime + ")", strMiddleStyle);
        }
        else
        {
            //黑色阴影
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2 - 1, -1, fDefaultLen, gdata.height), contentToBlack, strMiddleBlackStyle);
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2 + 1, 1, fDefaultLen, gdata.height), contentToBlack, strMiddleBlackStyle);
            GUI.Label(new Rect((gdata.width - fDefaultLen) / 2, 0, fDefaultLen, gdata.height), content, strMiddleStyle);
        }
    }

    /// <summary>
    /// gui事件通知逻辑
    /// </summary>
    /// <param name="eventType">事件类型</param>
    public void GUIEvent(int eventType)
    {
        // Unlike the other panels, there is no focus or input check, so expiry closes the tip even
        // when it is unfocused.
        Control.guiManager.currentGUIEventType = eventType;

        switch (eventType)
        {
            case eventType_TipsInfo_ShouqiBtn:
                Control.guiManager.CloseGUI((int)EnumGUIID.SysTipsCommon);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置焦点
    /// </summary>
    /// <param name="ok"></param>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    /// <summary>
    /// 获得当前被点击的按钮id
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        int id = 0;
        return id;
    }

    /// <summary>
    /// 滑动窗体操作
    /// </summary>
    /// <param name="targetposition">移动窗体的位置</param>
    /// <param name="showme">是否显示滑动窗体</param>
    /// <param name="type">滑动窗体类型</param>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    /// <summary>
    /// 获得main里的gui数据
    /// </summary>
    public GuiData GetGUIData()
    {
        return gdata;
    }
}
