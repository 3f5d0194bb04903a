/// <summary>
/// Yes/no handler for an equipment change: SetData stores a position and guid, and OK closes the
/// GUI and then calls ChangeEquipment with them.
/// </summary>
public class BindingQuestion : IGUIEvent
{
    int iPosition;
    long lGuid;

    public BindingQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.equipmentManager.ChangeEquipment(true, iPosition, lGuid);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int position, long guid)
    {
        iPosition = position;
        lGuid = guid;
    }
}
