/*
 * OK closes GUI_ShowInfoGUI by id and opens a new AuthenticationGUI in its place; cancel takes no
 * action here.
 */
using UnityEngine;
/// <summary>
/// 去输入身份证界面
/// </summary>
public class AuthenticationInputIDCode : IGUIEvent
{
    public AuthenticationInputIDCode()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_ShowInfoGUI);
        Control.guiManager.OpenGUI(new AuthenticationGUI());
    }

    public void ProcessCancel()
    {
    }
}
