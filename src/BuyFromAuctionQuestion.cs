/// <summary>
/// Final auction purchase confirmation: OK closes the GUI and then calls BuyFromAuction with the
/// number from SetData, which is 0 if SetData never ran.
/// </summary>
public class BuyFromAuctionQuestion : IGUIEvent 
{
    int iBianHao;

    public BuyFromAuctionQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.guiManager.CloseGUI();
        Control.businessManager.BuyFromAuction(true, this.iBianHao);
    }

    public void ProcessCancel() 
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int bianhao)
    {
        this.iBianHao = bianhao;
    }
}
