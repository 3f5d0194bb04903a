/// <summary>
/// OK calls PropsExtract on packageManager.CurSelectProps.id, so an item must be selected, and then
/// closes the GUI.
/// </summary>
public class ExtractQuestion : IGUIEvent 
{
    public ExtractQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.packageManager.PropsExtract(true, Control.packageManager.CurSelectProps.id);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
