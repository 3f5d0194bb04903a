/// <summary>
/// OK and Cancel alike close every window and quit the game.
/// </summary>
public class QuitGame : IGUIEvent
{
    public QuitGame()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseAllGUI();
        Control.QuitGame();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseAllGUI();
        Control.QuitGame();
    }
}
