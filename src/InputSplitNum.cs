/// <summary>
/// Number-pad handler for splitting a stack. SetProps picks the item, and the amount ranges from 1
/// to one less than the stack, so both parts stay non-empty. OK sends the split for package or
/// warehouse items; items from any other source send nothing.
/// </summary>
public class InputSplitNum : INumPadEvent
{
    private Props targetProps = new Props();
    public InputSplitNum()
    {
    }

    public int CalculationMax()
    {
        return targetProps.iCurStack - 1;
    }

    public int CalculationMin()
    {
        return 1;
    }


    public void ProcessOK(int inputNum)
    {
        if (targetProps.iFromWhere == EnumManager.EnumFromWhere.Package)
        {
            Control.packageManager.SplitProps(true, 1, targetProps.iWeiZhi, inputNum,null);
        }
        else if (targetProps.iFromWhere == EnumManager.EnumFromWhere.WareHouse)
        {
            Control.packageManager.SplitProps(true, 2, targetProps.iWeiZhi, inputNum,null);
        }
    }

    public void ProcessCancel()
    {

    }

    public void SetProps(Props p)
    {
        if (p != null)
        {
            targetProps = p;
        }
    }
}
