/*
 * NPC shop purchase confirmation: SetData fills the item number, guid and quantity, and OK sends
 * them to BuyFromNPC before closing the GUI. The quantity stays 1 until SetData sets it.
 */
using UnityEngine;

public class BuyFromNPCQuestion : IGUIEvent
{
    private int iBianHao;
    private long guid;
    private int iNum = 1;//购买的数量，部分商店不可以购买多个

    public BuyFromNPCQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.businessManager.BuyFromNPC(true, iBianHao, iNum, guid);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int iBianHao, long guid, int num)
    {
        this.iBianHao = iBianHao;
        this.guid = guid;
        iNum = num;
    }
}
