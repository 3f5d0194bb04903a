/// <summary>
/// Confirms buying entries for a scene: OK passes the stored scene type and id to
/// FubenManager.HandleBuyEnterTime and then closes GUI_QuestionGUI, while cancel only closes it.
/// </summary>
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
        FubenManager.HandleBuyEnterTime(true, eSceneType, iSceneId);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }
}
