/// <summary>
/// 英雄魂激活确认
/// </summary>
public class HeroSoulActivateQuestion : IGUIEvent
{
    private int suit_id;
    public HeroSoulActivateQuestion(int suit_id)
    {
        this.suit_id = suit_id;
    }

    /// <summary>
    /// OK sends the suit id from the constructor to heroSoulManager.ACTIVATE and then closes
    /// GUI_QuestionGUI by id; cancel closes it without a request.
    /// </summary>
    public void ProcessOK()
    {
        Control.heroSoulManager.ACTIVATE(true, suit_id);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }
}
