/// <summary>
/// Confirmation for refreshing the mystery shop. OK closes the dialog and sends a refresh for the
/// stored type, and Cancel only closes it.
/// </summary>
public class MysteryShopQuestion : IGUIEvent
{
    private int refreshType;
    public MysteryShopQuestion(int refreshType)
    {
        this.refreshType = refreshType;
    }
    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.mysteryShopManager.Refresh(true, refreshType, null);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
