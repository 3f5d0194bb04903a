/// <summary>
/// OK calls LevelUpLingXing with the position and hole stored by SetData and then closes the GUI;
/// cancel only closes it.
/// </summary>
public class FengLingLevelUpQuestion : IGUIEvent 
{
    int iPosition;
    int iFengLingHole;

    public FengLingLevelUpQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.equipmentManager.LevelUpLingXing(true, iPosition, iFengLingHole);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel() 
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int position,int iHole) 
    {
        iPosition = position;
        iFengLingHole = iHole;
    }
}
