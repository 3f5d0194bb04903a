/// <summary>
/// Typed delete confirmation: ProcessInput deletes deleteRoleID only when the input is exactly
/// "YES", with case counted. Any other input, including null, shows a TipsInfoGUI error.
/// </summary>
public class DeleteRoleQuestion : IGUIInputEvent
{
    private int deleteRoleID;

    public DeleteRoleQuestion(int roleId)
    {
        deleteRoleID = roleId;
    }

    public void ProcessInput(string str)
    {
        if (str == "YES")
        {
            Control.playerManager.DeleteRole(true, deleteRoleID);
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("输入信息不正确！！"), false));
        }
    }
}
