/// <summary>
/// OK sells the package manager's currently selected item to an NPC by its id, then closes the
/// dialog.
/// </summary>
public class SoldToNPCQuestion : IGUIEvent
{
    public SoldToNPCQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.businessManager.SoldToNPC(true, Control.packageManager.CurSelectProps.id, null,null);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
