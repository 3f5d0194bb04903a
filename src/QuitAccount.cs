/// <summary>
/// Dialog handler whose OK and Cancel both close the top window and release account data.
/// </summary>
public class QuitAccount : IGUIEvent
{
    public QuitAccount()
    {
       
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.actorManager.QuitAccountFreeData();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
        Control.actorManager.QuitAccountFreeData();
    }
}
