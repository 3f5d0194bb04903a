/// <summary>
/// OK closes the GUI and tracks to selector 308001 at a fixed position; cancel only closes the GUI.
/// </summary>
public class EnterWildQuestion : IGUIEvent 
{
    public EnterWildQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.guiManager.CloseGUI();
        Control.npcManager.TrackSelector(308001, new UnityEngine.Vector3(568, 15.0f, 395));
    }

    public void ProcessCancel() 
    {
        Control.guiManager.CloseGUI();
    }
}
