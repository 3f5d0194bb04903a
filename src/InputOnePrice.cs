/// <summary>
/// Number-pad handler for an auction price, bounded by the auction parameters' minimum and maximum
/// price. It passes the entered value to the auction window if that window is open.
/// </summary>
public class InputOnePrice : INumPadEvent
{
    public InputOnePrice()
    {
    }
    public int CalculationMax()
    {
        return BusinessManager.auctionParm.iMaxPrice;
    }

    public int CalculationMin()
    {
        return BusinessManager.auctionParm.iMinPrice;
    }


    public void ProcessOK(int inputNum)
    {
        AuctionMainGUI gui = (AuctionMainGUI)Control.guiManager.FindGUI(NewGUIManager.EnumGUIType.AuctionMainGUI);
        if (gui != null)
            gui.SetPrice(inputNum);
    }

    public void ProcessCancel()
    {
    }
}
