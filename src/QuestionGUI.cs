/*
 * Shows a yes/no dialog with a question, OK and Cancel buttons, an optional "don't remind again"
 * checkbox and an optional countdown, and passes the choice to an IGUIEvent handler. The GUI
 * manager drives it: Init builds the GuiData and resources, Open shows it, Action ticks the
 * countdown each frame, Draw paints it and turns clicks into GUIEvent codes 0 to 3, and Close
 * frees everything. A handler whose ToString() is listed in Config.listWithOutQuestion skips the
 * dialog and gets ProcessOK at once.
 */
using System;
using UnityEngine;

public class QuestionGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    /// <summary>
    /// Receives ProcessOK or ProcessCancel; its ToString() is also the key stored in
    /// Config.listWithOutQuestion.
    /// </summary>
    IGUIEvent guievent; 
    private string strQuestion;
    private string strCancelBtn;
    private string strOKBtn;
    private bool isShowNoticeBtn;
    /// <summary>
    /// Toggled by event 3; if it is true when OK is pressed, this handler's key is remembered and
    /// later dialogs for it confirm without showing.
    /// </summary>
    private bool isSelectWithOutQuestion = false;
    /// <summary>
    /// Action counts it down in seconds of Time.deltaTime; reaching zero fires event 0 as a
    /// timeout.
    /// </summary>
    private float limitTime = -1;//限制时间内选“取消”-1没有限制，
    /// <summary>
    /// When true, the countdown sits beside Cancel and a timeout calls ProcessCancel; when false,
    /// it sits beside OK and a timeout calls ProcessOK.
    /// </summary>
    private bool isDefaultCancle = true;//修改确定取消按钮的显示位置
    public QuestionGUI(string question, IGUIEvent guievent, string okBtnName, string cancelBtnName, bool isShowNotice = false, float limitTime = -1, bool isDefaultCancle = true)
    {
        this.strQuestion = question;
        this.guievent = guievent;
        this.strCancelBtn = cancelBtnName;
        this.strOKBtn = okBtnName;
        this.isShowNoticeBtn = isShowNotice;
        this.limitTime = limitTime;
        this.isDefaultCancle = isDefaultCancle;
    }

    /// <summary>
    /// Same as the other constructor, but both button captions are the localized defaults.
    /// </summary>
    public QuestionGUI(string question, IGUIEvent guievent, bool isShowNotice = false, float limitTime = -1, bool isDefaultCancle = true)
    {
        this.strQuestion = question;
        this.guievent = guievent;
    	this.strCancelBtn = S._("取消");
        this.strOKBtn = S._("确定");
        this.isShowNoticeBtn = isShowNotice;
        this.limitTime = limitTime;
        this.isDefaultCancle = isDefaultCancle;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)GUIType.QUESTION;
        // A remembered handler gets isShowBlack false, to match Open, which confirms it without
        // showing the window.
        if (guievent != null && Config.listWithOutQuestion.Contains(guievent.ToString()))
        {
            gdata.isShowBlack = false;
        }
        else
        {
            gdata.isShowBlack = true;
        }
        guiRes = new GUIResource("QuestionGUI", true);
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
    }

    void Free()
    {
        if (guiRes != null) { guiRes.Free(); guiRes = null; }
        strQuestion = null;
        gdata = null;
        guievent = null;
    }

    public void Open()
    {
        // The dialog stays hidden and the handler is confirmed directly; limitTime is set to -1 so
        // Action starts no countdown.
        if (guievent != null && Config.listWithOutQuestion.Contains(guievent.ToString()))
        {
            this.limitTime = -1;
            guievent.ProcessOK();
            return;
        }
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou2");
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        // Example: limitTime 3 at 60 frames per second reaches zero after about 180 frames, and
        // event 0 then closes the dialog and runs the timeout choice.
        if (this.limitTime != -1)
        {
            limitTime -= Time.deltaTime;
            if (limitTime <= 0)
            {
                GUIEvent(0);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            QuestionWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    void QuestionWindow(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80); ;//window
        if (isShowNoticeBtn)
        {
            GUI.Label(guiRes.rects[6], strQuestion, CommonText.str22middleStyles[16]);//str
            GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);//btn bg
            // The tick image shares rects[26] with the invisible button drawn below it, so
            // clicking the tick toggles it.
            if (isSelectWithOutQuestion)
            {
                GUI.DrawTexture(guiRes.rects[26], guiRes.images[26]);//在次进入游戏选中图
            }
            GUI.Label(guiRes.rects[4], S._("本次游戏不再提醒"), CommonText.str20leftStyles[16]);
            if (GUI.Button(guiRes.rects[26], string.Empty, CommonStyle.rectEmptyButtonStyle))//选中按钮
            {
                GUIEvent(3);
            }
        }
        else
        {
            GUI.Label(guiRes.rects[5], strQuestion, CommonText.str22middleStyles[16]);//str
        }
        if (limitTime > 0 && this.isDefaultCancle == true)
        {
            // The cast truncates, so 2.7 seconds left shows as (2s).
            MyGUI.Label(guiRes.rects[7], "(" + (int)limitTime + "s)", CommonText.str18middleStyles[11]);
        }

        if (MyGUI.Button(guiRes.rects[8], strCancelBtn, CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
        {
            GUIEvent(2);
            // Returning after a click skips drawing the rest of the window for this frame.
            return;
        }
        if (limitTime > 0 && this.isDefaultCancle == false)
        {
            MyGUI.Label(guiRes.rects[9], "(" + (int)limitTime + "s)", CommonText.str18middleStyles[11]);
        }
        if (MyGUI.Button(guiRes.rects[1], strOKBtn, CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(1);
            return;
        }
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    /// <summary>
    /// 当前点击的按钮
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        return 0;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
        // A filterEvent other than -1 lets only that one event code through, so every other button
        // does nothing.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
            return;

            // The code is recorded before the guide and focus checks, so it is set even when the
            // event is then dropped.
            Control.guiManager.currentGUIEventType = eventType;                                                                           

        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }

        if(!gdata.isFocus)
        {
            return ;
        }

        Control.audioManager.PlaySound("yx_ui_dianji");

        if (eventType == 0)//关闭界面
        {
            // Only the timeout path closes the dialog here; for OK and Cancel the handler must
            // close it, as JumpToLevel15PianZhang does.
            Control.guiManager.CloseGUI(this);
            if (guievent != null)
            {
                if(isDefaultCancle)
                    guievent.ProcessCancel();
                    else 
                       guievent.ProcessOK();
            }
        }
        else if (eventType == 1)//OK
        {
            if (guievent != null)
            {
                guievent.ProcessOK();
                if (isSelectWithOutQuestion)
                {
                    string eventName = guievent.ToString();
                    // The Contains check keeps each key in the list once.
                    if (!Config.listWithOutQuestion.Contains(eventName))
                    {
                        Config.listWithOutQuestion.Add(eventName);
                    }
                }
            }
        }
        else if (eventType == 2)//Cancle
        {
            if (guievent != null)
            {
                guievent.ProcessCancel();
            }
        }
        else if (eventType == 3)//是否在次进入游戏出现
        {
            if (isSelectWithOutQuestion)
            {
                isSelectWithOutQuestion = false;
            }
            else
            {
                isSelectWithOutQuestion = true;
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
