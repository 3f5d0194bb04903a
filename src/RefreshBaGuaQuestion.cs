/// <summary>
/// Confirmation for refreshing the BaGua dungeon reward. OK calls StartPlaying on the BaGua window
/// if it is open, then requests reward setup for the type stored by SetData.
/// </summary>
public class RefreshBaGuaQuestion : IGUIEvent
{
    private byte bType;
    public RefreshBaGuaQuestion()
    {
    }

    public void ProcessOK()
    {
        BaGuaFuBenGUI gui = (BaGuaFuBenGUI)Control.guiManager.FindGUI(NewGUIManager.EnumGUIType.BaGuaFuBenGUI);
        if (gui != null)
        {
            gui.StartPlaying();
        }
        MagicWeaponManager.InitFuBenReward(true, bType, null);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(byte bType)
    {
        this.bType = bType;
    }
}
