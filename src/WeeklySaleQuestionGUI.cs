/*
 * Confirmation handler for a weekly sale purchase: OK requests the awards for the stored activity,
 * pack and suit ids and closes the question window; Cancel only closes it.
 */
using UnityEngine;

public class WeeklySaleQuestionGUI : IGUIEvent
{
    private int act_id;
    private int pack_id;
    private int set_id;

    public WeeklySaleQuestionGUI(int act_id,int pack_id,int set_id)
    {
        this.act_id = act_id;
        this.pack_id = pack_id;
        this.set_id = set_id;
    }

    public void ProcessOK()
    {
        Control.rechargeAwardsManager.GetAwards(true,act_id,pack_id,set_id);
        Control.guiManager.CloseGUI((int)GUIData.QUESTION_GUI);
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI((int)GUIData.QUESTION_GUI);
    }
}
