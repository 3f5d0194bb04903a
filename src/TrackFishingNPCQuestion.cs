/// <summary>
/// Answers the fishing question dialog: OK closes it and tracks the fishing NPC, while cancel only
/// closes it.
/// </summary>
public class TrackFishingNPCQuestion : IGUIEvent
{
    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.packageManager.TrackFishingNPC();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
