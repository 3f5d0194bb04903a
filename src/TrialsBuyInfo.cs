/// <summary>
/// OK requests a trials task refresh. Both buttons close the tips window by its GUI type id.
/// </summary>
public class TrialsBuyInfo : IGUIEvent
{
    public TrialsBuyInfo()
    {
    }

    public void ProcessOK()
    {
        TrialsManager.RefeshTrialsTask(true, null);
        Control.guiManager.CloseGUI((int)NewGUIManager.EnumGUIType.TipsInfoGUI);
    }

    public void ProcessCancel()
    {
         Control.guiManager.CloseGUI((int)NewGUIManager.EnumGUIType.TipsInfoGUI);
    }
}
