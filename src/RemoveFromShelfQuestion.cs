/// <summary>
/// Confirmation for withdrawing a listing. SetData stores the listing number, OK closes the dialog
/// and sends the removal request, and Cancel only closes.
/// </summary>
public class RemoveFromShelfQuestion : IGUIEvent
{
    int iBianHao;

    public RemoveFromShelfQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.businessManager.RemovedFromTheShelf(true, iBianHao, null);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int bianhao)
    {
        iBianHao = bianhao;
    }
}
