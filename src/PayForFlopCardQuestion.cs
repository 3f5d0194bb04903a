/// <summary>
/// Confirmation for paying to flip a card. It holds the currency type cast from a byte, the cost
/// and the card index.
/// </summary>
public class PayForFlopCardQuestion : IGUIEvent
{
    private int payValue;
    private byte iIndex;
    private EnumManager.EnumEconomicValue payType;

    public PayForFlopCardQuestion(byte type, int ingot,byte index)
    {
        payType = (EnumManager.EnumEconomicValue)type;
        payValue = ingot;
        iIndex = index;
    }

    public void ProcessOK()
    {
        // If the player has less of that currency than the cost, diamonds go to the not-enough
        // handler and any other currency gets a generic tip. Otherwise the flip request goes out
        // before the dialog closes.
        if (payValue > PlayerManager.player.GetEconomicValue(payType))
        {
            Control.guiManager.CloseGUI();
            if (payType == EnumManager.EnumEconomicValue.Diamond)
            {
                Control.playerManager.HandleDiamondNotEnough();
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("需求数值不足!"), false));
            }
        }
        else
        {
            FubenManager.HandleFlop(true, 1, iIndex, null);
            Control.guiManager.CloseGUI();
        }
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
