/// <summary>
/// Task deadline timer: on time-up it shows a red failure tip naming the task if taskManager.tasks
/// still holds the id. It then calls DelTask for that id in either case.
/// </summary>
public class TaskTimeEvent : EventTimer
{
    private int taskid;

    public TaskTimeEvent(int endTime, bool isRemove, int taskid)
        : base(endTime, isRemove)
    {
        this.taskid = taskid;
    }
    public override void OnTimeUp()
    {
        Task task;
        if (Control.taskManager.tasks.TryGetValue(taskid, out task))
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format( S._("任务【{0}】超过时限，任务失败！"), task.name), UnityEngine.Color.red, false));
        }
        Control.taskManager.DelTask(taskid);
    }
}
