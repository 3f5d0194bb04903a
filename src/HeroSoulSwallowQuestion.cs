/// <summary>
/// Answers a swallow confirmation for one equip slot of a suit. OK swallows that slot through the
/// hero soul manager, while Cancel moves the index forward and asks the manager to check the next
/// slot.
/// </summary>
public class HeroSoulSwallowQuestion : IGUIEvent
{
    private MySuits mySuits;
    private int equip_index;

    public HeroSoulSwallowQuestion(MySuits mySuits, int equip_index)
    {
        this.mySuits = mySuits;
        this.equip_index = equip_index;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        Control.heroSoulManager.SWALLOW(true, mySuits.id, (byte)equip_index, null);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        equip_index++;
        Control.heroSoulManager.CheckSwallow(equip_index, mySuits);
    }
}
