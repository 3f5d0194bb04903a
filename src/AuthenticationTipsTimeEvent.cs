/*
 * Anti-addiction reminder chain: when an AuthenticationTipsTimeEvent expires, it opens a
 * ShowInfoGUI with the stored tips and picks the dialog's OK handler from the event flag. Flag 1
 * attaches AuthenticationTipsHalfHourEvent, whose OK closes the dialog and registers a fresh timer
 * with the same text and flag, so the reminder repeats each time the player confirms it. Flag 2
 * attaches AuthenticationQuitGame, and any other flag leaves the dialog with no handler.
 */
using UnityEngine;
/// <summary>
/// 防沉迷提示
/// </summary>
public class AuthenticationTipsTimeEvent : EventTimer
{
    private string strTips;
    private int iEventFlag;

    public AuthenticationTipsTimeEvent(int endTime, bool isRemove)
            : base(endTime, isRemove)
    {
    }

    public override void OnTimeUp()
    {
        Debuger.LogError("TODO:处理事件  :" + iEventFlag);
        ShowInfoGUI showInfoGUI = new ShowInfoGUI(strTips, null);
        switch (iEventFlag)
        {
            case 1:
                AuthenticationTipsHalfHourEvent halfHourTipsEvent = new AuthenticationTipsHalfHourEvent();
                halfHourTipsEvent.SetData(strTips, iEventFlag);
                showInfoGUI.SetGUIEvent(halfHourTipsEvent);
                break;
            case 2:
                showInfoGUI.SetGUIEvent(new AuthenticationQuitGame());
                break;
            default:
                break;
        }

        Control.guiManager.OpenGUI(showInfoGUI);
    }

    /// <summary>
    /// Must run before the timer is added; otherwise the tips are null and the flag is 0, which
    /// opens a dialog with no handler.
    /// </summary>
    public void SetData(string tips, int iEvent)
    {
        strTips = tips;
        iEventFlag = iEvent;
    }
}

/// <summary>
/// 循环半个小时倒计时
/// </summary>
public class AuthenticationTipsHalfHourEvent : IGUIEvent
{
    private string strTips;
    private int iEventFlag;

    public AuthenticationTipsHalfHourEvent()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_ShowInfoGUI);
        // The new timer has end time 1800 and isRemove true and carries the same text and flag, so
        // its expiry builds this same dialog again.
        AuthenticationTipsTimeEvent authenticationTipsTimeEvent = new AuthenticationTipsTimeEvent(1800, true);
        authenticationTipsTimeEvent.SetData(strTips, iEventFlag);
        Control.eventTimerManager.Add(authenticationTipsTimeEvent);
        Debuger.LogError("创建防沉迷计时器...倒计时:循环半小时");
    }

    public void ProcessCancel()
    {
    }

    public void SetData(string tips, int iEvent)
    {
        strTips = tips;
        iEventFlag = iEvent;
    }
}

/// <summary>
/// 防沉迷退出游戏
/// </summary>
public class AuthenticationQuitGame : IGUIEvent
{
    public AuthenticationQuitGame()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_ShowInfoGUI);

    }

    public void ProcessCancel()
    {
    }
}
