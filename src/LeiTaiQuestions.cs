/*
 * Handles the buttons of question dialogs about the arena: each choice sends a request through
 * arenaManager and closes the dialog.
 */
using ComponentEngine;

public class SignUpLeiTaiQuestion : IGUIEvent
{
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessOK()
    {
        Control.arenaManager.HandleSignupLeiTai(true, null);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }
}

public class NotifyJoinLeitai : IGUIEvent
{
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        //如果拥有替身娃娃，默认选择替身参战
        if (PlayerManager.player.iTiShenLeftDay > 0)
        {
            Control.arenaManager.HandleJoinLeiTai(true, 2, null);
        }
        else
        {
            Control.arenaManager.HandleJoinLeiTai(true, 0, null);
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你已拒绝进入擂台！"), false));
        }
    }

    public void ProcessOK()
    {
        Control.arenaManager.HandleJoinLeiTai(true, 1, null);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

}
