/*
 * Hosts two child IGUI panels in one full-screen window and forwards Init, Open, Action, Draw,
 * focus and Close to whichever child is non-null. The title is chosen from the child window ids.
 * SetLeftIGUI and SetRightGUI swap a child: they close the old one, initialise, open and focus the
 * new one, relink the children through SetRelationGUI, and update isNeedBackToEandP. While that
 * flag is set, the back button restores the PlayerEquipGUI and PackageGUI pair instead of closing
 * the window.
 */
using UnityEngine;

public class FullScreenGUI : IGUI {

    private GUIResource guiRes;
    private GuiData gdata;
    
    /// <summary>
    /// The children belong to this window; it closes them in Free or when one is replaced.
    /// </summary>
    private IGUI LeftGUI = null;
    private IGUI RightGUI = null;

    /// <summary>
    /// Set when the layout differs from PlayerEquip on the left and Package on the right; it
    /// changes what the back button does.
    /// </summary>
    private bool isNeedBackToEandP = false;

    /// <summary>
    /// Only stores the children. Init must run before Open, because Open writes to gdata.
    /// </summary>
    public FullScreenGUI(IGUI leftGUI, IGUI rightGUI)
    {
        LeftGUI = leftGUI;
        RightGUI = rightGUI;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Open()
    {
        gdata.isShow = true;
        if (LeftGUI != null)
            LeftGUI.Open();
        if (RightGUI != null)
            RightGUI.Open();
    }

    public void Close()
    {
        Free();
    }
    
    /// <summary>
    /// The own resource is set up first, then both children. SetRelationGUI comes last because it
    /// reads both children's GuiData ids.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = WindowID.WindowID_FullScreen;
               
        guiRes = new GUIResource("FullScreenGUI");
        gdata.x = (int)(guiRes.ox);
        gdata.y = (int)(guiRes.oy);
        gdata.width = (int)(guiRes.width);
        gdata.height = (int)(guiRes.height);

        if (LeftGUI != null)
            LeftGUI.Init();
        if (RightGUI != null)
            RightGUI.Init();

        SetRelationGUI();
    }
	
	/// <summary>
	/// Closes both children, drops the references and the window data, then calls
	/// Graphics.FreeFlyIconAndString.
	/// </summary>
	private void Free()
	{
        if (LeftGUI != null)
            LeftGUI.Close();
        if (RightGUI != null)
            RightGUI.Close();
        LeftGUI = null;
        RightGUI = null;
        gdata = null;
        Graphics.FreeFlyIconAndString();
	}
    
	/// <summary>
	/// Forwards every frame without checking its own focus.
	/// </summary>
	public void  Action()
    {
        if (LeftGUI != null)
            LeftGUI.Action();
        if (RightGUI != null)
	        RightGUI.Action();
	}

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowFullWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /*全屏的弹出式窗口*/
    private void ShowFullWindow(int iWindowID)
    {
        MyGUI.Label(guiRes.rects[(int)FullScreenRect.FullScreenRect_Title], GetTtile(), CommonText.str30leftStyles[(int)CTS30L.CTS30L_0]);
        
        if (isNeedBackToEandP)
        {
            // After the back event the method returns, so no child is drawn in a frame where the
            // event may have swapped or closed it.
            if (GUI.Button(guiRes.rects[(int)FullScreenRect.FullScreenRect_Back], string.Empty, CommonStyle.returnButtonStyle))
            {
                GUIEvent((int)FullScreenGUIEvent.CloseOrBackEvent);

                return;
            }
        }
        else
        {
            if (GUI.Button(guiRes.rects[(int)FullScreenRect.FullScreenRect_Back], string.Empty, CommonStyle.returnButtonStyle))
            {
                GUIEvent((int)FullScreenGUIEvent.CloseOrBackEvent);

                return;
            }
        }
        

        if (LeftGUI != null)
            LeftGUI.Draw();
        if (RightGUI != null)
            RightGUI.Draw();
    }

    /// <summary>
    /// Left-side ids are checked first (WareHouse, EquipGem), then right-side ids, then a default
    /// label. With PlayerEquip on the left and Package on the right, the package title is shown.
    /// Three ids get their title from the right child's GetCurTitle.
    /// </summary>
    private string GetTtile()
    {
        if (LeftGUI != null && LeftGUI.GetGUIData() != null)
        {
            if (LeftGUI.GetGUIData().id == WindowID.WindowID_WareHouse)
                return S._("仓库");
            else if (LeftGUI.GetGUIData().id == WindowID.WindowID_EquipGem)
                return S._("宝石升级");
        }
        if (RightGUI != null && RightGUI.GetGUIData() != null)
        {
            if (RightGUI.GetGUIData().id == WindowID.WindowID_Package)
                return S._("背包");
            else if (RightGUI.GetGUIData().id == WindowID.WindowID_EquipStrengthen)
                return (RightGUI as EquipStrengthenGUI).GetCurTitle();
            else if (RightGUI.GetGUIData().id == WindowID.WindowID_PlayerAttribute)
                return (RightGUI as PlayerAttributeGUI).GetCurTitle();
            else if (RightGUI.GetGUIData().id == WindowID.WindowID_FashionStrengthen)
                return (RightGUI as FashionStrengthenGUI).GetCurTitle();
            else if (RightGUI.GetGUIData().id == WindowID.WindowID_PlayerViewEquip)
                return S._("查看玩家");
        }

        return S._("标题");
    }


	public int CurrentClickButton()
    {
	    // Returns 0 whatever was clicked.
	    return 0;
	}

	public void DrawHintBox (Rect targetposition, bool showme, HintType type)
	{
		
	}

	public GuiData GetGUIData()
    {
		return gdata;
	}

    /**
     * 全屏事件响应函数 eventType为事件类型
     */
    public void GUIEvent(int eventType)
    {
        // Records the event, then acts only with focus, input state and guide permission.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
		{
            return;
        }

        if (Control.myGuideManager.CanTriggerUiEvent() == false)
        {
            return;
        }

        switch(eventType)
        {
            case (int)FullScreenGUIEvent.CloseOrBackEvent:
                if (isNeedBackToEandP)
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");

                    // With EquipGem on the left and EquipStrengthen on the right, only the left is
                    // replaced. SetLeftIGUI then leaves the flag true, because the right is not
                    // Package, and the line below clears it.
                    bool isNeedBack2PackageGUI = false;

                    if (LeftGUI.GetGUIData().id == WindowID.WindowID_EquipGem && RightGUI.GetGUIData().id == WindowID.WindowID_EquipStrengthen)
                        isNeedBack2PackageGUI = true;

                    if (LeftGUI.GetGUIData().id != WindowID.WindowID_PlayerEquip)
                        SetLeftIGUI(new PlayerEquipGUI(0, 0));
                    
                    // Otherwise each side that differs from the default pair is replaced; with
                    // WareHouse on the left and Package on the right, only the left changes.
                    if (RightGUI.GetGUIData().id != WindowID.WindowID_Package && !isNeedBack2PackageGUI)
                        SetRightGUI(new PackageGUI(true));

                    isNeedBackToEandP = false;
                }
                else
                {
                    // Without the flag, back closes the whole full-screen window.
                    Control.guiManager.CloseGUI(WindowID.WindowID_FullScreen);
                }
                break;
        }
    }

    /// <summary>
    /// Focus goes to both children along with this window.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (LeftGUI != null)
            LeftGUI.SetFoucs(ok);
        if (RightGUI != null)
            RightGUI.SetFoucs(ok);
    }

    /// <summary>
    /// Closes the old child, then initialises, opens and focuses the new one and relinks. The flag
    /// becomes true if the new left is not PlayerEquip, and false if it is and the right is
    /// Package; otherwise it is unchanged. Passing null only empties the slot.
    /// </summary>
    public void SetLeftIGUI(IGUI newGUI)
    {
        if (LeftGUI != null)
        {
            LeftGUI.Close();
            LeftGUI = null;
        }

        LeftGUI = newGUI;
        if (LeftGUI != null)
        {
            LeftGUI.Init();
            LeftGUI.Open();
            LeftGUI.SetFoucs(true);

            SetRelationGUI();

            if (LeftGUI.GetGUIData().id != WindowID.WindowID_PlayerEquip)
                isNeedBackToEandP = true;
            else if (RightGUI != null && RightGUI.GetGUIData() != null && RightGUI.GetGUIData().id == WindowID.WindowID_Package)
                isNeedBackToEandP = false;
        }
    }
    /// <summary>
    /// Mirror of SetLeftIGUI: the default here is Package, and the flag is cleared only when the
    /// left is PlayerEquip.
    /// </summary>
    public void SetRightGUI(IGUI newGUI)
    {
        if (RightGUI != null)
        {
            RightGUI.Close();
            RightGUI = null;
        }

        RightGUI = newGUI;
        if (RightGUI != null)
        {
            RightGUI.Init();
            RightGUI.Open();
            RightGUI.SetFoucs(true);

            SetRelationGUI();

            if (RightGUI.GetGUIData().id != WindowID.WindowID_Package)
                isNeedBackToEandP = true;
            else if (LeftGUI != null && LeftGUI.GetGUIData() != null && LeftGUI.GetGUIData().id == WindowID.WindowID_PlayerEquip)
                isNeedBackToEandP = false;
        }
    }
    public IGUI GetLeftGUI() { return LeftGUI; }
    public IGUI GetRightGUI() { return RightGUI; }

    /// <summary>
    /// Returns -1 when the slot is empty or the child has no window data yet.
    /// </summary>
    public int GetLeftGUIID()
    {
        if (LeftGUI != null && LeftGUI.GetGUIData() != null)
            return LeftGUI.GetGUIData().id;
        return -1;
    }
    public int GetRightGUIID()
    {
        if (RightGUI != null && RightGUI.GetGUIData() != null)
            return RightGUI.GetGUIData().id;
        return -1;
    }

    /// <summary>
    /// Each of Package, PlayerEquip and EquipStrengthen, when found on one side, receives the other
    /// side as its relation; the left side is checked first. The casts assume a window id always
    /// matches its class.
    /// </summary>
    private void SetRelationGUI()
    {
        if (GetLeftGUIID() == WindowID.WindowID_Package)
        {
            (GetLeftGUI() as PackageGUI).SetRelationGUI(RightGUI);
        }
        else if (GetRightGUIID() == WindowID.WindowID_Package)
        {
            (GetRightGUI() as PackageGUI).SetRelationGUI(LeftGUI);
        }

        if (GetLeftGUIID() == WindowID.WindowID_PlayerEquip)
        {
            (GetLeftGUI() as PlayerEquipGUI).SetRelationGUI(RightGUI);
        }
        else if (GetRightGUIID() == WindowID.WindowID_PlayerEquip)
        {
            (GetRightGUI() as PlayerEquipGUI).SetRelationGUI(LeftGUI);
        }

        if (GetLeftGUIID() == WindowID.WindowID_EquipStrengthen)
        {
            (GetLeftGUI() as EquipStrengthenGUI).SetRelationGUI(RightGUI);
        }
        else if (GetRightGUIID() == WindowID.WindowID_EquipStrengthen)
        {
            (GetRightGUI() as EquipStrengthenGUI).SetRelationGUI(LeftGUI);
        }
    }

    /// <summary>
    /// Looks on the right first; GetWareHouseGUI looks on the left first.
    /// </summary>
    public PackageGUI GetPackageGUI() {
        if (RightGUI != null && RightGUI.GetGUIData() != null && RightGUI.GetGUIData().id == WindowID.WindowID_Package)
            return RightGUI as PackageGUI;
        else if (LeftGUI != null && LeftGUI.GetGUIData() != null && LeftGUI.GetGUIData().id == WindowID.WindowID_Package)
            return LeftGUI as PackageGUI;
        return null;
    }

    public WareHouseGUI GetWareHouseGUI() {
        if (LeftGUI != null && LeftGUI.GetGUIData() != null && LeftGUI.GetGUIData().id == WindowID.WindowID_WareHouse)
            return LeftGUI as WareHouseGUI;
        else if (RightGUI != null && RightGUI.GetGUIData() != null && RightGUI.GetGUIData().id == WindowID.WindowID_WareHouse)
            return RightGUI as WareHouseGUI;
        return null;
    }

    /// <summary>
    /// If both children share the id, the left one is returned.
    /// </summary>
    public IGUI GetGUIByID(int guiID)
    {
        if (LeftGUI != null && LeftGUI.GetGUIData() != null && LeftGUI.GetGUIData().id == guiID)
        {
            return LeftGUI;
        }
        else if (RightGUI != null && RightGUI.GetGUIData() != null && RightGUI.GetGUIData().id == guiID)
        {
            return RightGUI;
        }
        return null;
    }
}
