/// <summary>
/// Number-pad handler for a purchase quantity between 1 and a preset maximum. On OK it sends the
/// buy, then shows the amount in whichever shop window iFromWhere selects.
/// </summary>
public class InputBuyNum : INumPadEvent
{
    private int iMaxInput;
    private int iFromWhere;

    public InputBuyNum()
    {
    }
    public int CalculationMax()
    {
        return iMaxInput;
    }

    public int CalculationMin()
    {
        return 1;
    }


    public void ProcessOK(int inputNum)
    {
        // The buy request goes out for any iFromWhere. Only the values 1 and 0 also update an open
        // window.
        Control.businessManager.HandleBuyFromNPCAndStore(iFromWhere, inputNum, false);
        if (iFromWhere == 1)//从store中购物
        {
            StoreBusinessGUI gui = (StoreBusinessGUI)Control.guiManager.FindGUI(NewGUIManager.EnumGUIType.StoreBusinessGUI);
            if (gui != null)
                gui.SetBuyFenShu(inputNum);
        }
        else if (iFromWhere == 0)//从NPC中购物
        {
            NPCBusinessGUI gui = (NPCBusinessGUI)Control.guiManager.FindGUI(NewGUIManager.EnumGUIType.NPCBusinessGUI);
            if (gui != null)
                gui.SetBuyFenShu(inputNum);
        }
    }

    public void ProcessCancel()
    {
    }

    public void SetBuyWhere(int iFrom)
    {
        iFromWhere = iFrom;
    }

    public void SetMaxInput(int iMax)
    {
        iMaxInput = iMax;
    }
}
