/// <summary>
/// OK stores the chosen language in config and then quits the game. Cancel only closes the dialog.
/// </summary>
public class SetLanguageQuestion : IGUIEvent
{
    private string lang;
    public SetLanguageQuestion(string lang)
    {
        this.lang = lang;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Config.SetupLanguage(lang);
        Control.QuitGame();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
