/// <summary>
/// Exit confirmation: OK closes the GUI and calls Control.QuitGame. Cancel closes the GUI and,
/// after SetFlag(true), also calls rechargeAwardsManager.Init(true, 35); the flag defaults to
/// false.
/// </summary>
public class ExitGameQuestion : IGUIEvent 
{
    private bool isNeedRemindBuyMonthCard;
    public ExitGameQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.guiManager.CloseGUI();
        Control.QuitGame();
    }

    public void ProcessCancel()
    {
        if (isNeedRemindBuyMonthCard)
        {
            Control.guiManager.CloseGUI();
            Control.rechargeAwardsManager.Init(true, 35);
        }
        else
        {
            Control.guiManager.CloseGUI();
        }
    }

    public void SetFlag(bool isNeedRemind)
    {
        isNeedRemindBuyMonthCard = isNeedRemind;
    }
}
