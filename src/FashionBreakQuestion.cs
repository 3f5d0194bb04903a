/// <summary>
/// OK passes the guid set by SetGuid to HandleSplitFashion and then closes the GUI. The guid is 0
/// if SetGuid never ran.
/// </summary>
public class FashionBreakQuestion : IGUIEvent
{
    private long guid;
    public FashionBreakQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.fashionManager.HandleSplitFashion(true, guid);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetGuid(long id)
    {
        guid = id;
    }
}
