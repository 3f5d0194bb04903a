/// <summary>
/// OK closes GUI_QuestionGUI and then GUI_RewardMainGUI by id; cancel closes only the current GUI.
/// </summary>
public class CloseRewardGUIQuestion : IGUIEvent
{
    public CloseRewardGUIQuestion()
    {

    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        Control.guiManager.CloseGUI(GUIDef.GUI_RewardMainGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
