/// <summary>
/// Confirmation for an AI team invite. OK sends the invite for the stored role id and dungeon scene
/// with the value 1, then closes the dialog.
/// </summary>
public class TeamInvitationAiQuestion : IGUIEvent
{
    int invitationId; 
    private int fubenID;

    public TeamInvitationAiQuestion(int role,int sceneID)
    {
        invitationId = role;
        fubenID = sceneID;
    }
    public void ProcessOK()
    {
        TeamManager.HandleTeamAIInvite(true, invitationId, fubenID, 1, null);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
