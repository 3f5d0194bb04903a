/// <summary>
/// OK opens the crossing window for the stored checkpoint. Both buttons then close the tips window
/// by its GUI type id.
/// </summary>
public class TrialsToCheckpointQuestion : IGUIEvent
{
    int iCheckpoint;
    public TrialsToCheckpointQuestion(int checkpoint)
    {
        this.iCheckpoint = checkpoint;
    }

    public void ProcessOK()
    {
        FubenManager.OpenCrossingGUI(iCheckpoint);
        Control.guiManager.CloseGUI((int)NewGUIManager.EnumGUIType.TipsInfoGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI((int)NewGUIManager.EnumGUIType.TipsInfoGUI);
    }
}
