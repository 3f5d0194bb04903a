/// <summary>
/// Gate transfer confirmation. OK closes all windows and sends the linker's id and target id with
/// the line, and Cancel closes only the dialog.
/// </summary>
public class TransmitQuestion : IGUIEvent
{
    TransmitTargetLinker ttl;
    int line_id;
    public TransmitQuestion(TransmitTargetLinker ttl,int line_id)
    {
        this.ttl = ttl;
        this.line_id = line_id;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseAllGUI();
        TransmitManager.GateTransmit(true, ttl.id, ttl.target_id,line_id, null); 
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
