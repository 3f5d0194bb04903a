/// <summary>
/// Number-pad handler for how many treasure boxes to open from one stack. SetPropsGuid must be
/// called first to set the item guid and the upper bound. The lower bound is 1.
/// </summary>
public class InputPropsUseNum : INumPadEvent
{

    private long lPropsGuid;
    private int iMaxCount;

    public InputPropsUseNum()
    {
    }

    public int CalculationMax()
    {
        return iMaxCount;
    }

    public int CalculationMin()
    {
        return 1;
    }


    public void ProcessOK(int inputNum)
    {
        Control.packageManager.UseTreasureBox(true, lPropsGuid, inputNum, null);
    }

    public void ProcessCancel()
    {
    }

    public void SetPropsGuid(long guid, int iMaxCount)
    {
        lPropsGuid = guid;
        this.iMaxCount = iMaxCount;
    }
}
