/*
 * Slow-motion timer for the end of a fuben: constructing it sets the global Time.timeScale to 0.12
 * at once, and time-up restores 1. The finish music plays and CompleteFubenGUI opens only when the
 * run was finished and PlayerManager.isInScene is false.
 */
using UnityEngine;

public class FubenSlowMotionTimer : EventTimer
{
    public bool hadFinishFuben = false;                         // 是否已完成副本(否则为主角死亡)
    public FubenSlowMotionTimer(bool finish, int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
        hadFinishFuben = finish;
        Time.timeScale = 0.12f;                                     // 慢动作
    }

    public override void OnTimeUp()
    {
        Time.timeScale = 1f;                                        // 正常动作
        if (hadFinishFuben && !PlayerManager.isInScene)
        {
            Control.audioManager.PlayMusic(EMUSIC_TYPE.EMUSIC_FINISH);
            Control.guiManager.OpenGUI(CompleteFubenGUI.Instance());
        }
    }
}
