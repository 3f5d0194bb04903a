/// <summary>
/// 普通-在线奖励倒计时事件
/// </summary>
public class RewardOnLineTimeEvent : EventTimer
{
    private int iRound;
    public RewardOnLineTimeEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
    }

    /// <summary>
    /// Marks the first aOnLineRewards entry whose iOnLineRound equals the round from SetRewardData
    /// as claimable by setting its left time to 0, its iFlag to 1 and clearing its timer reference.
    /// CheckAllRewardState then runs. A null array returns before anything else.
    /// </summary>
    public override void OnTimeUp()
    {
        Debuger.Log("【在线奖励一轮计时结束......】");
        if (DailyLoginManager.aOnLineRewards == null)
        {
            return;
        }
        //取当前
        for (int i = 0; i < DailyLoginManager.aOnLineRewards.Length; i++)
        {
            if (DailyLoginManager.aOnLineRewards[i].iOnLineRound == iRound)
            {
                DailyLoginManager.aOnLineRewards[i].iOnLineLeftTime = 0;
                DailyLoginManager.aOnLineRewards[i].iFlag = 1;
                DailyLoginManager.aOnLineRewards[i].leftTimeEvent = null;
                Debuger.Log("第【" + iRound + "】轮倒计时结束，设置成可领取状态....");
                Control.dailyLoginManager.CheckAllRewardState();
                break;
            }
        }
        // Runs after the search whether or not a round matched, but not when the array is null.
        Control.dailyLoginManager.SetCurRoundTiming();
    }

    public void SetRewardData(int iRound)
    {
        this.iRound = iRound;
    }
}
