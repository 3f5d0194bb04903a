/*
 * Store purchase confirmation: OK reads the item number from
 * Control.packageManager.CurSelectProps, so an item must be selected when OK runs. It buys iNum of
 * that item and then closes the GUI.
 */
using UnityEngine;

public class BuyFromStoreQuestion : IGUIEvent 
{
    int iBianHao;
    int iNum = 1;//购买的数量，部分商店不可以购买多个

    public BuyFromStoreQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.businessManager.BuyFromStore(true, Control.packageManager.CurSelectProps.businessAttr.iBianHao, iNum);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel() 
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int bianhao, int num) 
    {
        this.iBianHao = bianhao;
        this.iNum = num;
    }
}
