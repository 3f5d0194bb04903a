/// <summary>
/// Confirmation for a pet action chosen by PetAction: reset aptitude, reset skills, release, walk
/// to an NPC or open the store. When canDo is false, OK only shows a missing-item tip. In every
/// case OK closes the top window at the end.
/// </summary>
public class PetActionQuestion : IGUIEvent
{
    private int currGuid;
    private PetAction actionType;
    private bool isCanDo;
    private int iPropsID;
    /// <summary>
    /// The guid is a pet guid for the reset and release actions, which narrow it to short. For
    /// EGotoNpc it is passed as the NPC id.
    /// </summary>
    public PetActionQuestion(int guid, PetAction type, bool canDo,int propsID = 0)
    {
        currGuid = guid;
        actionType = type;
        isCanDo = canDo;
        this.iPropsID = propsID;
    }

    public void ProcessOK()
    {
        if (!isCanDo)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("没有所需道具"), false));
        }
        else
        {
            switch (actionType)
            {
                case PetAction.EResetAttribute:
                    PlayerManager.petManager.HandleResetAptitude(true, (short)currGuid, null);
                    break;
                case PetAction.EResetSkill:
                    PlayerManager.petManager.HandleResetSkill(true, (short)currGuid, null);
                    break;
                case PetAction.ERelease:
                    PlayerManager.petManager.HandleRealesePet(true, (short)currGuid, null);
                    break;
                case PetAction.EGotoNpc:
                    Control.guiManager.CloseGUI(NewGUIManager.EnumGUIType.PetLibGUI);
                    Control.npcManager.TrackNPC(currGuid,true);
                    break;
                case PetAction.EGotoShop:
                    Control.guiManager.CloseGUI();
                    // The store type is StoreBusinessGUI's own DBP value cast through byte. A
                    // positive props id is preselected.
                    StoreBusinessGUI gui = new StoreBusinessGUI((BusinessManager.EnumStoreType)((byte)StoreBusinessGUI.storeType.DBP));
                    if (iPropsID > 0)
                    {
                        Props pro = new Props();
                        pro.iPropsId = iPropsID;
                        gui.SetDefaultSelectProp(pro);
                    }

                    Control.guiManager.OpenGUI(gui);
                    break;
            }
        }
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
