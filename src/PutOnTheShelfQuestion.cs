/// <summary>
/// Confirmation for listing an item for sale. SetData stores the item guid, price, sell type and
/// buyer name and id, and OK closes the dialog and sends them to the business manager.
/// </summary>
public class PutOnTheShelfQuestion : IGUIEvent
{
    long lGuid;
    int iPrice;
    string strBuyer;
    int iBuyer;
    int iSellType;

    public PutOnTheShelfQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.businessManager.PutOnTheShelf(true, lGuid, iPrice, iSellType,strBuyer,iBuyer, null);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(long guid, int price,int isellType,string strBuyer,int iBuyer)
    {
        lGuid = guid;
        iPrice = price;
        this.iSellType = isellType;
        this.strBuyer = strBuyer;
        this.iBuyer = iBuyer;
    }
}
