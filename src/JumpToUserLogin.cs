/// <summary>
/// Dialog handler whose OK and Cancel both close every window and release account data through the
/// actor manager.
/// </summary>
public class JumpToUserLogin : IGUIEvent
{
    public JumpToUserLogin()
    {
       
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseAllGUI();
        Control.actorManager.QuitAccountFreeData();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseAllGUI();
        Control.actorManager.QuitAccountFreeData();
    }
}
