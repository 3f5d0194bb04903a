/// <summary>
/// Package expansion confirmation: SetData stores the package type and iWeiZhi, and OK closes the
/// GUI and then calls ExpandPackage with them and a fixed 0.
/// </summary>
public class ExpandPackageQuestion: IGUIEvent 
{
    int iPackageType;
    int iWeiZhi;

    public ExpandPackageQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.guiManager.CloseGUI();
        Control.packageManager.ExpandPackage(true, iPackageType,iWeiZhi,0);
    }

    public void ProcessCancel() 
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int package,int weizhi) 
    {
        iPackageType = package;
        iWeiZhi = weizhi;
    }

}
