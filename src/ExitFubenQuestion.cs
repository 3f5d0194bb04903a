/// <summary>
/// OK calls FubenManager.HandleExitCheckpoint before closing the GUI; cancel only closes it.
/// </summary>
public class ExitFubenQuestion : IGUIEvent
{
    public ExitFubenQuestion()
    {
    }

    public void ProcessOK()
    {
        FubenManager.HandleExitCheckpoint(true);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
