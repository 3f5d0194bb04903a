/*
 * Confirmation for downloading section resources. OK closes all windows and sets the update
 * manager to fetch the file list with a progress bar, while Cancel releases account data.
 */
using UnityEngine;

public class UpdateResourceQuestion : IGUIEvent
{
    public UpdateResourceQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseAllGUI();
        UpdateSectionResourceManager.status = UpdateSectionResourceManager.STATUS_DOWNLOAD_FILELIST;
        UpdateSectionResourceManager.download_status = UpdateSectionResourceManager.STATUS_DOWNLOADING;
        UpdateSectionResourceManager.isNeedShowProcessingBar = true;

        if (Control.fightGUI != null)
        {
            // HideAllUI is raised as a counter and the joystick is hidden, but only when a fight
            // window exists.
            ++Control.fightGUI.HideAllUI;
            Control.inputManager.HideJoystickTex(true);
        }
    }

    public void ProcessCancel()
    {
        Control.actorManager.QuitAccountFreeData();
    }
}
