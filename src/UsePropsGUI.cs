/*
 * A singleton popup that shows one item's icon on its quality background, the item's name, a close
 * button and an action button. SetShowProps stores a guide entry and an item, loads the icon,
 * picks the button caption from the item's big type, and then opens the popup. Draw renders it
 * only while it is shown and no other GUI is open. Both buttons go through GUIEvent, which closes
 * the popup. The action button first runs HadleClickBtn, which equips or uses the item, jumps to a
 * dungeon, a GUI or an NPC, or shows the item's info.
 */
using UnityEngine;

public class UsePropsGUI : IGUI
{
	/// <summary>
	/// Created lazily on the first Instance access, and the constructor runs Init.
	/// </summary>
	private static UsePropsGUI instance=null;
	public static UsePropsGUI Instance
	{
		get
		{
			if (instance==null)
			instance = new UsePropsGUI();
			return instance;
		}
	}
	private GUIResource guiRes = null;
	private GuiData gdata;
    Props curShowProps;
	NoviceGuideManager.GuidProps guidPropsData;
	public UsePropsGUI()
	{
		Init();
	}
	/// <summary>
	/// Keeps its previous caption when the item's big type matches none of the listed indices.
	/// </summary>
	private string strBtnName = "~";
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);	
	}

	public void Init ()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_UsePropsGUI;
		guiRes = new GUIResource("UsePropsGUI",true);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// Places the popup at a fixed, scaled offset from the bottom-right corner. For example, a
		// scale of 1 on a 1920x1080 screen gives x=1400 and y=700.
		gdata.x =Screen.width-  Utils.fightGUIScale *520;		
		gdata.y =Screen.height- Utils.fightGUIScale *380;
	}
	public void SetShowProps(NoviceGuideManager.GuidProps guidData,Props guidProps)
	{
		Control.fightGUI.hasUsePropsGUI = true;
		guidPropsData = guidData;
		curShowProps = guidProps;
		// Close releases this icon with FreeIcon, using the same picture name.
		curShowProps.texPicture = Resource.GetIcon(curShowProps.strPictureName, 1, 1, false, false);
		if (curShowProps.iBigType == EnumManager.iEnumPropsBigType[1])
		{
			strBtnName = S._("立即装备");
		}
		else if(curShowProps.iBigType == EnumManager.iEnumPropsBigType[2])
		{
			strBtnName = S._("立即镶嵌");
		}
		else if(curShowProps.iBigType == EnumManager.iEnumPropsBigType[3])
		{
			strBtnName = S._("立即查看");
		}
		else if(curShowProps.iBigType == EnumManager.iEnumPropsBigType[4])
		{
			strBtnName = S._("立即装备");
		}
		else if(curShowProps.iBigType == EnumManager.iEnumPropsBigType[5])
		{
			strBtnName = S._("立即使用");
		}
		Open();
	}
	public void Open ()
	{
		// The guide trigger fires only when the popup changes from hidden to shown, so a repeated
		// SetShowProps call does not fire it again.
		if(gdata.isShow==false)
		{
			Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EOpenGUI,gdata.id.ToString());
		}
		gdata.isShow = true;
	}
	public void Close ()
	{
		if(gdata.isShow==true)
		{
			Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ECloseGUI,gdata.id.ToString());
		}
		gdata.isShow = false;
		guidPropsData = null;
		// Only frees the icon and clears the fight flag while an item is held, so a second Close
		// does not free the icon twice.
		if (curShowProps != null)
		{
			Resource.FreeIcon(curShowProps.strPictureName);
			curShowProps = null;
			Control.fightGUI.hasUsePropsGUI = false;
		}
	}
	
	public void Action ()
	{
	}

	public void Draw ()
	{
		if (Control.fightGUI.IsShowRightDownMenu())
			return;
		if (gdata != null && gdata.isShow == true && (!Control.guiManager.IsHaveOpenGUI()) && Control.gameStatus!=Control.STATUS_LOADING_DATA && Control.inputManager.GetState())
		{
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			DrawTips();
			GUI.EndGroup();
		}
	}
	private void DrawTips()
	{
		if (curShowProps == null)
			return;
		Graphics.DrawTextureWithPixBorder(guiRes.rects[2],guiRes.images[2],80);
		// Returns at once, because Close has set curShowProps to null and the rest of the method
		// would dereference it.
		if(GUI.Button(guiRes.rects[7],string.Empty,CommonStyle.buttonStyle20))
		{	
			GUIEvent(0);
			return;
		}
		GUI.DrawTexture(guiRes.rects[3],guiRes.images[3]);
        GUI.DrawTexture(guiRes.rects[3], CommonTexture2.PropsColorBGSquare[curShowProps.iQuality]);

		if (curShowProps.texPicture != null)
		{	
			GUI.DrawTexture(guiRes.rects[3],curShowProps.texPicture);
		}
		GUI.DrawTexture(guiRes.rects[8],guiRes.images[8]);

        MyGUI.Label(guiRes.rects[5], curShowProps.strName, CommonText.str18middleStyles[curShowProps.iQuality]);
		if(MyGUI.Button(guiRes.rects[4],strBtnName,CommonStyle.buttonStyle35,CommonText.outLineColors[2]))
		{
			GUIEvent(1);
			return;	
		}	
	}
	public void GUIEvent(int eventType)
	{
		// Both events are ignored while the guide manager blocks UI events.
		if (!Control.myGuideManager.CanTriggerUiEvent()) return;
		if(eventType==0)
		{
			Close();
			Control.noviceGuideManager.CheckTheNexGuidProps();
		}
		else if(eventType==1)
		{
			Control.audioManager.PlaySound("yx_ui_dianji");
			// The type is read before Close clears curShowProps. The next guide check is skipped
			// for big type index 1.
			int type = curShowProps.iBigType;
			HadleClickBtn();
			Close();
			if (type!= EnumManager.iEnumPropsBigType[1])
				Control.noviceGuideManager.CheckTheNexGuidProps();
		}	
	}	
	private void HadleClickBtn()
	{
		GameMenuItem gameMenuItem = new GameMenuItem();
		gameMenuItem.targetProps = curShowProps;
		if (curShowProps.iBigType == EnumManager.iEnumPropsBigType[1])
		{
			gameMenuItem.Call(120);			
		}

		else if(curShowProps.iBigType == EnumManager.iEnumPropsBigType[4])
		{
			gameMenuItem.Call(165);
		}
		else
		{
			// The checks run in order: a dungeon jump wins, then consumable use, then a GUI jump,
			// then an NPC. Without guide data or any target, the item info view opens.
			if(guidPropsData!=null )
			{
				if (guidPropsData.iJumpFuBenID>0)
				{
					FubenManager.HandleLoginCheckpoint(true, guidPropsData.iJumpFuBenID);
					return;
				}
				if (curShowProps.iBigType == EnumManager.iEnumPropsBigType[5])
				{
					gameMenuItem.UseConsumeProps();
					// A consumable with no GUI jump stops after it is used and does not open the
					// info view.
					if (guidPropsData.iJumpGUIID <= 0)
						return;
				}
				if(guidPropsData.iJumpGUIID>0)
				{
					if (guidPropsData.iJumpGUIID == 152)
					{
						PlayerEquipGUI equipWeaponGui = new PlayerEquipGUI(0, 0);
						// If no equipped item is found, the code shows a tip and the item info
						// instead of the requested GUI.
						Props unit = equipWeaponGui.FundAndSelectOneDressEquip();
						if (unit == null)
						{
							Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你还未穿上任何装备！"), CommonText.textColors[7]));
							ViewTheProps();
							return;
						}
					}
					IGUI iGUI = Control.guiManager.GetGUIFromID(guidPropsData.iJumpGUIID,guidPropsData.iJumpGUIParm.ToString(),curShowProps.iPropsId.ToString());
					if (iGUI!=null)
						Control.guiManager.OpenGUI(iGUI);
					return;
				}
				else if(guidPropsData.iJumpNPCID>0)
				{
					Control.npcManager.TrackNPC(guidPropsData.iJumpNPCID);
					return;
				}
			}
			ViewTheProps();
		}
	}
	private void ViewTheProps()
	{
		PropsInfoGUI gui = new PropsInfoGUI(curShowProps);
		gui.SetMenuBtn(EnumMenu.Null);
		Control.guiManager.OpenGUI(gui);
	}

	public bool CheckIfStillInPack()
	{
		// True only while an item is held and can still be found by its id in package
		// iEnumPackage[1].
		if (curShowProps != null &&(Control.packageManager.GetPropsByGuid(curShowProps.id,EnumManager.iEnumPackage[1])!=null))
        {
            return true;
        }
        return false;
	}
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
	public int CurrentClickButton()
	{
		return 0;
	}
	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{

	}
	public GuiData GetGUIData()
	{
		return gdata;
	}
	public int GetCurShowPropsID()
	{
		// Returns -1 when no item is being shown.
		if (curShowProps != null)
			return curShowProps.iPropsId;
		else
			return -1;
	}
}
