/// <summary>
/// Confirms accepting a task: OK closes the current GUI and then calls AcceptTask with the id given
/// to the constructor, while cancel only closes the GUI.
/// </summary>
public class AcceptTaskQuestion : IGUIEvent
{
    private int taskid;
    public AcceptTaskQuestion(int taskid)
    {
        this.taskid = taskid;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.taskManager.AcceptTask(true, taskid);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
