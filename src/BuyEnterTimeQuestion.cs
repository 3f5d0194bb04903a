public class BuyEnterTimeQuestion : IGUIEvent
{
    public ComponentEngine.ESceneType eSceneType;
    public int iSceneId;
    public BuyEnterTimeQuestion(ComponentEngine.ESceneType type, int id)
    {
        eSceneType = type;
        iSceneId = id;
    }
    public void ProcessOK()
    {
        // Sends the purchase before closing dialog 2.
        FubenManager.HandleBuyEnterTime(true, eSceneType, iSceneId);
        Control.guiManager.CloseGUI(2);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(2);
    }
}
