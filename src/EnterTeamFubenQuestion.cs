/// <summary>
/// 进入组队副本的确认框
/// </summary>
public class EnterTeamFubenQuestion : IGUIEvent
{
    private int iTeamFubenId;
    public EnterTeamFubenQuestion(int fuben)
    {
        this.iTeamFubenId = fuben;
    }
    /// <summary>
    /// OK sends the fuben id from the constructor to FubenManager.HandleLoginCheckpoint and then
    /// closes GUI_QuestionGUI by id; cancel closes it without sending a request.
    /// </summary>
    public void ProcessOK()
    {
        FubenManager.HandleLoginCheckpoint(true, iTeamFubenId);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }
}
