/*
 * OK closes the GUI and then calls FinishTask with the constructor's task id and a fixed 1; cancel
 * only closes it.
 */
using UnityEngine;

public class FinishTaskQuestion : IGUIEvent 
{
    int taskid;
    public FinishTaskQuestion(int taskid) 
    {
        this.taskid = taskid;
    }

    public void ProcessOK() 
    {
        Control.guiManager.CloseGUI();
        Control.taskManager.FinishTask(true, taskid, 1);
    }

    public void ProcessCancel() 
    {
        Control.guiManager.CloseGUI();
    }
}
