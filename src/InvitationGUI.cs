/*
 * Shows a timed invitation prompt with agree and refuse buttons, centered on screen. The
 * constructor builds the question text and a TeamInvitationQuestion handler for team invitations;
 * other types leave both unset. Action counts down 20 seconds and then declines through event 2.
 * Modify lets a repeat invitation from the same inviter and type refresh the target, text, handler
 * and timer in place, and Remove only reports whether an inviter and type match. GUIEvent turns
 * agree into ProcessOK and refuse or timeout into ProcessCancel on the handler.
 */
using UnityEngine;

public class InvitationGUI : IGUI
{ 
    private GUIResource guiRes;
    private GuiData gdata;
    IGUIEvent guievent;

    string strQuestion;
    int iIntiver;//邀请者
    string strIntiver;
    string strTarget;
    EInvitationType currType;

    /// <summary>
    /// Seconds left; -1 marks the countdown as spent so the timeout fires once, and Modify resets
    /// it to 20.
    /// </summary>
    float limitTime = 20;//限制时间

	//创建类型
	public InvitationGUI(int intiverId,string intiverName,string target,int sceneID,EInvitationType type,string profession="",int level=0)
	{
 
        iIntiver = intiverId;
        strIntiver = intiverName;
        strTarget = target;
        currType = type;
        switch(currType)
        {
            case EInvitationType.Clan:
                break;
            case EInvitationType.Team:
                strQuestion = string.Format(S._("{0}邀请你进入{1}\n是否同意?"),strIntiver,strTarget);
				guievent = new TeamInvitationQuestion(iIntiver, sceneID);
                break;
        case EInvitationType.Apprentice:
            break;
        case EInvitationType.Recruit:
            break;
        }
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public bool Modify(int role, string target, int sceneID, EInvitationType type, string profession="", int level=0)
    {
        // Only the same inviter with the same invitation type can refresh this prompt; otherwise
        // nothing changes and false is returned.
        if (role != iIntiver || currType != type)
            return false;

        strTarget = target;
        switch (type)
        {
            case EInvitationType.Clan:
                break;
            case EInvitationType.Team:
				strQuestion = string.Format(S._("{0}邀请你进入{1},是否同意?"),strIntiver,target);
				guievent = new TeamInvitationQuestion(iIntiver, sceneID);
                break;
            case EInvitationType.Apprentice:
                break;
            case EInvitationType.Recruit:
                break;
        }
        // Refreshing also restarts the countdown from a full 20 seconds.
        limitTime = 20;
        return true;
    }

    public bool Remove(int role, EInvitationType type)
    {
        // This only tests for a match and closes nothing itself.
        if (iIntiver == role && type == currType)
            return true;
        return false;
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_InvitationGUI;

        guiRes = new GUIResource("QuestionGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // The window is centered, e.g. a 1280-wide screen and a 400-wide window give x = 440.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;
    }


    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        strQuestion = null;
        gdata = null;
        guievent = null;
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }
 


    public void Action()
    {
        // The countdown runs every frame whether or not the prompt has focus.
        if (limitTime != -1)
        {
            limitTime -= Time.deltaTime;
            if (limitTime <= 0)
            {
                // It is set to -1 before the event so later frames skip this block.
                limitTime = -1;
                //超时取消请求
                GUIEvent(2);
            }
        }

    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
 
            GUI.Window(gdata.id, new Rect(gdata.x, gdata.y, gdata.width, gdata.height), QuestionWindow, string.Empty, GUIStyle.none);
            // The prompt is pushed in front of other windows on every frame.
            GUI.BringWindowToFront(gdata.id);
        }
    }

    private void QuestionWindow(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3],10);
        // Remaining time is shown truncated to whole seconds, e.g. 12.7 shows as (12), and is
        // dropped once it reaches 0.
        GUI.Label(guiRes.rects[5], strQuestion + (limitTime > 0 ? "(" + (int)limitTime + ")" : string.Empty), CommonText.str22middleStyles[16]);
        if (MyGUI.Button(guiRes.rects[8], S._("拒绝"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
        {

            GUIEvent(2);
            // Returning skips the agree button for the rest of this pass.
            return;

        }
        if (MyGUI.Button(guiRes.rects[1], S._("同意"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {

            GUIEvent(1);
            return;

        }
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
        return gdata;
    }
    public void GUIEvent(int eventType)
    {

 
        Control.guiManager.currentGUIEventType = eventType;
        // Without focus the type is recorded but the handler is not called.
        if (!gdata.isFocus)
            return;
        if (eventType == 0)//退出
        {
            guievent.ProcessCancel();
        } 
        else if(eventType == 1)//同意
		{
			if (guievent != null)
				guievent.ProcessOK();
		}
        else if (eventType == 2 && guievent != null)//拒绝
        {

            guievent.ProcessCancel();
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
