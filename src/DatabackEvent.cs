/*
 * Confirm-dialog handlers for pet actions: each OK and Cancel closes the UI_CONFIRM window, and OK
 * then calls the pet manager with true as its first argument and null as its last. The two classes
 * with fields need SetData before OK; until then their fields stay at 0.
 */
using System;

public class CallBackPetQuestion : IGUIEvent
{
    public void ProcessOK()
    {
        Control.guiManager.CloseGUI((int)EGUIWindow.UI_CONFIRM);
        PlayerManager.petManager.HandleCallPet(true, 0, null);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI((int)EGUIWindow.UI_CONFIRM);
    }
}

public class SetPetStateQuestion : IGUIEvent
{
    private Int32 iPetID;
    private Byte iPetState;

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI((int)EGUIWindow.UI_CONFIRM);
        // The ID and state sent here come only from SetData; if it was never called, both are 0.
        PlayerManager.petManager.HandleSetState(true, iPetID, iPetState, null);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI((int)EGUIWindow.UI_CONFIRM);
    }

    public void SetData(Int32 iPetID, Byte iState)
    {
        this.iPetID = iPetID;
        this.iPetState = iState;
    }
}

public class FeedPetShouMingQuestion : IGUIEvent
{
    private Int32 iPetGuid;

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI((int)EGUIWindow.UI_CONFIRM);
        // iPetGuid comes from SetData and is 0 if it was never called.
        PlayerManager.petManager.FullLife(true, iPetGuid, null);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI((int)EGUIWindow.UI_CONFIRM);
    }

    public void SetData(Int32 petguid)
    {
        iPetGuid = petguid;
    }
}
