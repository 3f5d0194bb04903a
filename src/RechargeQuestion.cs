/// <summary>
/// Confirmation shown when a currency runs short. OK opens the recharge flow for diamonds, the
/// default, or the TiLi window for any other currency type. Cancel only closes the dialog.
/// </summary>
public class RechargeQuestion : IGUIEvent
{
    private EnumManager.EnumEconomicValue valueType;

    public RechargeQuestion(EnumManager.EnumEconomicValue valueType = EnumManager.EnumEconomicValue.Diamond)
    {
        this.valueType = valueType;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        if (valueType == EnumManager.EnumEconomicValue.Diamond)
        {
            Control.playerManager.HandleRecharge();
        }
        else
        {
            Control.guiManager.OpenGUI(new TiLiMainGUI(valueType));
        }
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
