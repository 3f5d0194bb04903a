/// <summary>
/// Number-pad handler for the hang-up auto-revive count. It is capped by the current scene's revive
/// limit, or by 99 when the scene has no revive info.
/// </summary>
public class InputReliveTimes : INumPadEvent
{
    public InputReliveTimes()
    {
    }

    public int CalculationMax()
    {
        if (Control.sceneManager.curSceneReliveInfo != null)
            return Control.sceneManager.curSceneReliveInfo.iMaxTimes;

        return 99;
    }

    public int CalculationMin()
    {
        return 0;    
    }
     

    public void ProcessOK(int inputNum)
    {
        Config.HangUpReliveTime = inputNum;
        SettingGUI.iAutoReliveTime = inputNum;
        SettingGUI.iAlreadyReliveTime = 0;//当设置新的复活时间时,已复活的时间清零
    }

    public void ProcessCancel()
    {
    }
}
