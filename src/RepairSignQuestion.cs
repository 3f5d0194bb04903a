/// <summary>
/// Confirmation for making up a missed daily sign-in. SetData stores the day, and OK sends the
/// repair request, then closes the dialog.
/// </summary>
public class RepairSignQuestion : IGUIEvent
{
    private int iRepairDay;

    public RepairSignQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.dailyLoginManager.HandleRepairSign(true, iRepairDay, null);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int iRepairDay)
    {
        this.iRepairDay = iRepairDay;
    }
}
