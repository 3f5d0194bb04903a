/*
 * OK and Cancel run the same steps. Each saves the login account as the remembered username with
 * an empty saved password, closes every window and reopens the login screen.
 */
using UnityEngine;

public class RegisterSuccessInfo : IGUIEvent
{
    public RegisterSuccessInfo()
    {
    }

    public void ProcessOK()
    {
        Config.SaveUsername(PlayerManager.strLoginAccount);
        Config.SavePassword(PlayerManager.strLoginAccount, string.Empty);
        Control.guiManager.CloseAllGUI();
        Control.guiManager.OpenGUI(new UserLoginGUI());
    }

    public void ProcessCancel()
    {
        Config.SaveUsername(PlayerManager.strLoginAccount);
        Config.SavePassword(PlayerManager.strLoginAccount, string.Empty);
        Control.guiManager.CloseAllGUI();
        Control.guiManager.OpenGUI(new UserLoginGUI());
    }
}
