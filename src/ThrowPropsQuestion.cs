/// <summary>
/// Confirmation for discarding an item. SetData records the package code and slot, and OK sends the
/// discard.
/// </summary>
public class ThrowPropsQuestion : IGUIEvent
{
    int iPackage;
    int iWeiZhi;

    public ThrowPropsQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.packageManager.ThrowProps(true, iPackage, iWeiZhi,null);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    /// <summary>
    /// A null item leaves the earlier values in place. A source other than package or warehouse
    /// keeps the old package code but still takes the new slot.
    /// </summary>
    public void SetData(Props targetProps)
    {
        if (targetProps == null)
            return;
        if (targetProps.iFromWhere == EnumManager.EnumFromWhere.Package)
        {
            iPackage = EnumManager.iEnumPackage[1];  
        }
        else if (targetProps.iFromWhere == EnumManager.EnumFromWhere.WareHouse)
        {
            iPackage = EnumManager.iEnumPackage[2];
        }

        iWeiZhi = targetProps.iWeiZhi;
    }
}
