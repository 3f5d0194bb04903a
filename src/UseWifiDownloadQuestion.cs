/// <summary>
/// Answers a dialog. OK closes it and calls DoUpdate with the stored client flag and true; Cancel
/// closes it and quits the game.
/// </summary>
public class UseWifiDownloadQuestion : IGUIEvent
{
	private bool isClient = false;

	public UseWifiDownloadQuestion(bool isclient)
	{
		this.isClient = isclient;
	}

	public void ProcessOK()
	{
		Control.guiManager.CloseGUI();
		Control.updateManager.DoUpdate(this.isClient, true);
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
		Control.QuitGame();
	}
}
