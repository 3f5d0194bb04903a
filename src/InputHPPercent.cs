/// <summary>
/// Number-pad handler that takes an HP percentage from 1 to 99 and stores it in both the hang-up
/// config and the settings window's static field.
/// </summary>
public class InputHPPercent : INumPadEvent
{
    public InputHPPercent()
    {
    }

    public int CalculationMax()
    {
        return 99;
    }

    public int CalculationMin()
    {
        return 1;
    }


    public void ProcessOK(int inputNum)
    {
        Config.HangUpHPPecent = inputNum;
        SettingGUI.iAutoUseHPPercent = inputNum;
    }

    public void ProcessCancel()
    {

    }
}
