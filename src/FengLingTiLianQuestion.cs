/// <summary>
/// OK calls EquipLingQiTiLian for the position stored by SetData and then closes the GUI; cancel
/// only closes it.
/// </summary>
public class FengLingTiLianQuestion : IGUIEvent 
{
    int iPosition;

    public FengLingTiLianQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.equipmentManager.EquipLingQiTiLian(true, iPosition);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel() 
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int position) 
    {
        iPosition = position;
    }
}
