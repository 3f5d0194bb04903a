/*
 * On time-up, finds the first entry in DailyLoginManager.aOffLineRewards whose iActivityId matches
 * the id given to SetRewardData, sets its iFlag to 1 and clears its leftTimeEvent. A null array or
 * no match leaves everything unchanged.
 */
using UnityEngine;
/// <summary>
/// 离线奖励倒计时
/// </summary>
public class RewardOffLineTimeEvent : EventTimer
{
    private int iActivityID;
    public RewardOffLineTimeEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
       
    }

    public override void OnTimeUp()
    {
        Debuger.Log("【离线活动补偿可领取，活动ID = 】" + iActivityID);
        if (DailyLoginManager.aOffLineRewards == null)
        {
            return;
        }
        for (int i = 0; i < DailyLoginManager.aOffLineRewards.Length; i++)
        {
            if (DailyLoginManager.aOffLineRewards[i].iActivityId == iActivityID)
            {
                DailyLoginManager.aOffLineRewards[i].iFlag = 1;
                DailyLoginManager.aOffLineRewards[i].leftTimeEvent = null;
                Debuger.Log("离线活动【" + iActivityID + "】补偿，设置成可领取状态....");
                break;
            }
        }
    }

    public void SetRewardData(int iActivity)
    {
        iActivityID = iActivity;
    }
}
