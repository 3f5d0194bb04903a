/// <summary>
/// Confirmation that opens the store on OK. It uses the tab set by SetJumpType, which is DaoJu by
/// default, and preselects the given prop when its id is positive. Cancel only closes the dialog.
/// </summary>
public class JumpToStoreQuestion : IGUIEvent
{
    private BusinessManager.EnumStoreType type = BusinessManager.EnumStoreType.DaoJu;
    private int iPropsID;

    public JumpToStoreQuestion()
    {
       
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        StoreBusinessGUI gui = new StoreBusinessGUI(type);
        if (iPropsID > 0)
        {
            Props pro = new Props();
            pro.iPropsId = iPropsID;
            gui.SetDefaultSelectProp(pro);
        }

        Control.guiManager.OpenGUI(gui);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetJumpType(BusinessManager.EnumStoreType jumpType, int iPropsID = 0)
    {
        type = jumpType;
        this.iPropsID = iPropsID;
    }
}
