/// <summary>
/// Reply to a team invitation: OK sends reply 0 and Cancel sends reply 1 for the inviter and
/// dungeon. Each then removes that invitation's window from the team manager before closing the
/// dialog.
/// </summary>
public class TeamInvitationQuestion : IGUIEvent
{
    int invitationId;
    private int fubenID;

    public TeamInvitationQuestion(int role, int sceneID)
    {
        invitationId = role;
        fubenID = sceneID;
    }

    public void ProcessOK()
    {
        TeamManager.HandleReplyTeamInvite(true, 0, invitationId, fubenID, null);
        TeamManager.RemoveInviteGUI(invitationId, EInvitationType.Team);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        TeamManager.HandleReplyTeamInvite(true, 1, invitationId, fubenID, null);
        TeamManager.RemoveInviteGUI(invitationId, EInvitationType.Team);
        Control.guiManager.CloseGUI();
    }
}
