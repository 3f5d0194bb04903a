/// <summary>
/// OK closes every GUI and quits the game; cancel closes the current GUI and then
/// GUI_SystemSetupGUI by id.
/// </summary>
public class ExitSettingQuestion : IGUIEvent 
{
    public ExitSettingQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.guiManager.CloseAllGUI();
        Control.QuitGame();
    }

    public void ProcessCancel() 
    {
        Control.guiManager.CloseGUI();
        Control.guiManager.CloseGUI(GUIDef.GUI_SystemSetupGUI);
    }
}
