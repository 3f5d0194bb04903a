public class CloseRewardGUIQuestion : IGUIEvent
{
    public CloseRewardGUIQuestion()
    {

    }

    public void ProcessOK()
    {
        // OK closes dialogs 2 and 552; Cancel only the top one.
        Control.guiManager.CloseGUI(2);
        Control.guiManager.CloseGUI(552);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
