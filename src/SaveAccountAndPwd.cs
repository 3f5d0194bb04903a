/*
 * Dialog handler used after a login, an account change or a quick registration. It keeps the save
 * kind, the username and the password. Only the account-change kind acts on OK, and Cancel always
 * resets to a fresh login screen.
 */
using UnityEngine;

public class SaveAccountAndPwd : IGUIEvent
{
    // 记住用户名和密码的操作，登录登录保存，修改保存，快速注册保存
    public enum EnumSaveAccountType
    {
        LoginSave = 0,
        ModifySave,
        QuickRegSave,
    }

    private EnumSaveAccountType saveType;

    private string strUserName;

    private string strPwd;

    /// <summary>
    /// Logs the username through Debuger, but not the password.
    /// </summary>
    public SaveAccountAndPwd(EnumSaveAccountType type, string username, string pwd)
    {
        saveType = type;
        strUserName = username;
        strPwd = pwd;
        Debuger.Log("strUserName: " + strUserName);
    }

    public void ProcessOK()
    {
        if (saveType == EnumSaveAccountType.LoginSave)
        {
            // 登录中无需保存
        }
        else if (saveType == EnumSaveAccountType.ModifySave)
        {
            // 需要把用户名+密码修改后 存入本地 记住上次的用户名和密码
            Control.guiManager.CloseGUI(NewGUIManager.EnumGUIType.FirstContactGUI);
            // Closes the first-contact and account-check windows, then fills the open login window
            // with the new name and blanks its password.
            Control.guiManager.CloseGUI(NewGUIManager.EnumGUIType.CheckAccountGUI);
            UserLoginGUI gui= (UserLoginGUI)Control.guiManager.FindGUI(NewGUIManager.EnumGUIType.UserLoginGUI);

            if (gui != null)
            {
                gui.SetUserName(strUserName);
                gui.SetPassWord(string.Empty);

                // The saved password is cleared under UserLoginGUI.modifyUserName, not
                // strUserName. This happens only when a login window was found.
                if (UserLoginGUI.isModifySuccess)
                {
                    // 修改成功后，清空记录的上次密码
                    Config.UnSavePassword(UserLoginGUI.modifyUserName);
                }
            }
        }
        else if (saveType == EnumSaveAccountType.QuickRegSave)
        {
        }
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseAllGUI();
        Control.guiManager.OpenGUI(new UserLoginGUI());
    }
}
