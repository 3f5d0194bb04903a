/// <summary>
/// 时间到处理背包是否可以整理
/// </summary>
public class ArrangePackageTimeEvent : EventTimer
{
    public ArrangePackageTimeEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
    }

    /// <summary>
    /// Clears the limit-time flag on the package GUI (type 1) or the warehouse GUI (type 2) inside
    /// the open FULLSCREENGUI. Nothing happens if that GUI or the matching sub-GUI is missing.
    /// </summary>
    public override void OnTimeUp()
    {
        FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIType.FULLSCREENGUI);
        if (fullScreenGUI != null)
        {
            if (iPackageType == 1 && fullScreenGUI.GetPackageGUI() != null)
            {
                fullScreenGUI.GetPackageGUI().SetIsInLimitTime(false);
            }
            if (iPackageType == 2 && fullScreenGUI.GetWareHouseGUI() != null)
            {
                fullScreenGUI.GetWareHouseGUI().SetIsInLimitTime(false);
            }
        }
    }

    /// <summary>
    /// Call this before the timer expires. The default 0 matches neither type, so the timer would
    /// then do nothing.
    /// </summary>
    public void SetPackageType(int package)
    {
        iPackageType = package;
    }

    private int iPackageType;   //背包类型 1: 人物背包, 2: 仓库
}
