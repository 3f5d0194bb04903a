/*
 * Runs an equipment development window for one target item, with five views picked by
 * iStoreSelectGrid: hit-stars (0), stone insertion (1), FengLing (2), repair (3) and strengthening
 * (4). Init must run before Open, because Open reads StonesRes and EquipFixRes to build the two
 * scroll sliders; after that, Action updates slider and compose state and Draw renders the current
 * view every frame. Every button press goes through GUIEvent as an integer code, which checks
 * focus and input state, validates durability, level and currency, and forwards requests to the
 * equipment, package or GUI managers. The public Update*, Check* and Set* methods take outcomes
 * from outside, write them into the shared EquipmentManager.DressEquipDevelop slots and recompute
 * the cached costs that the next frame draws. Close frees the layouts and stone icons.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class EquipStrengthenGUI : IGUI
{
	/// <summary>
	/// Tab numbers stored in iStoreSelectGrid and iGridIndex; the values 0 to 4 are the numbers
	/// that ShowMainWindow, GetCurTitle and Action compare against. Null is the constructor's
	/// default and leaves the tab at its field default of 0.
	/// </summary>
	public enum EnumEquipStrengGrid
	{
		Null = -1,
		LaoXing,
		BaoShi,
		FengLing,
		XiuLi,
		QiangHua
	}

	/// <summary>
	/// Layout for tab 4. Its rects[16] and rects[48] also place the tab selector and the badges
	/// drawn over it on every tab, so it is needed whichever tab is shown.
	/// </summary>
	private GUIResource StrengRes;

	private GUIResource HitStarsRes;

	private GUIResource FengLingRes;

	private GUIResource StonesRes;

	private GUIResource EquipFixRes;

	/// <summary>
	/// Created by Init and set to null by Free. Draw returns early while it is null or hidden, and
	/// Action while it is null or unfocused.
	/// </summary>
	private GuiData gdata;

	/// <summary>
	/// Host full-screen window found in Open. Its GuiData origin turns layout rects into screen
	/// rects for the sliders and the failure text, and it hosts the compose window.
	/// </summary>
	private FullScreenGUI fullGUI;

	/// <summary>
	/// Compose window shown beside this one. Action fetches it from fullGUI, events 404 and 405
	/// create it when absent, and it is cleared while isOpenStoneCompose is false.
	/// </summary>
	private StonesComposeGUI composeGUI;

	private int RelationGUIID;

	/// <summary>
	/// Set by SetRelationGUI. While true, the tab selector and badges are hidden, LoadStones leaves
	/// the stone selection alone and the assist-upgrade button is drawn.
	/// </summary>
	private bool isOpenStoneCompose;

	/// <summary>
	/// Offset handed to every GUIResource in Init: x is 660 when the constructor gets isRight,
	/// otherwise 0. It is set in the constructor, so Init has to follow the constructor.
	/// </summary>
	private int startpositionX;

	private int startpositionY;

	/// <summary>
	/// Tab actually drawn. iGridIndex is what the selector returns each frame; the two differ only
	/// until GUIEvent(0) copies the new value across.
	/// </summary>
	public int iStoreSelectGrid;

	private int iGridIndex;

	/// <summary>
	/// Three selector labels, so the selector offers only tabs 0 to 2. Tabs 3 and 4 are reached
	/// only through the constructor or SetTargetEquip.
	/// </summary>
	private string[] strGridNames;

	/// <summary>
	/// Badge positions, one per selector row; ShowMainWindow uses entries 0 to 2.
	/// </summary>
	private Rect[] rectCanDevelop;

	private Props targetEquip;

	/// <summary>
	/// Silver cost and player level for the next strengthen step, filled by FoundStrengBase. Both
	/// stay 0 when the table has no row for that step.
	/// </summary>
	private int iStrengCostYinBi;

	private int iStrengNeedPlayerLevel;

	private int iHitStarsCostYinBi;

	/// <summary>
	/// Item needed for the next hit-stars step. After SetHitStarPorps, its iCurStack holds the
	/// needed count and its iMaxStack the owned count; DrawStars draws them in that reversed order.
	/// </summary>
	private Props hitStarCostProps;

	private int iHitStarCostPropsId;

	private int iHitStarCostPropsNum;

	/// <summary>
	/// Both rates are fractions. fHitStarAddRate is the gain per failure from the table, and
	/// fHitStarTotalRate is the current chance copied from the shared slot.
	/// </summary>
	private float fHitStarAddRate;

	private float fHitStarTotalRate;

	private int iHitStarNeedPlayerLevel;

	private bool isAutoHitStar;

	/// <summary>
	/// Requests still to send in a ten-step run. GUIEvent(2000) sets it to 9 after sending the
	/// first request, CheckAutoHitStar counts it down, and the button label shows 10 minus it.
	/// </summary>
	private int iAutoHitStarLeftTimes = 10;

	/// <summary>
	/// Quality-coloured text of the attribute held in aFengLingAttr[0], built by FoundFengLingBase;
	/// it is empty when that entry has no attribute.
	/// </summary>
	private string strCurGetLingXing;

	private int iCurGetLingXingQuality;

	private int iCurGetLingXingType;

	private int iFengLingGetLingQi;

	/// <summary>
	/// Index into targetEquip.aFengLingAttr of the hole whose seal or upgrade button was pressed;
	/// holes start at 1.
	/// </summary>
	private int iFengLingHole;

	private bool isAutoJuLing;

	/// <summary>
	/// Gathering requests still to send in an automatic run; it works like iAutoHitStarLeftTimes
	/// but is counted down by CheckAutoJuLing.
	/// </summary>
	private int iAutoJuLingLeftTimes = 10;

	/// <summary>
	/// Attribute already in the hole chosen for sealing, filled by FoundFengLingTargetInfo and
	/// compared in event 302.
	/// </summary>
	private int iTargetLingXingType;

	private int iTargetLingXingQuality;

	private string strTargetLingXing = string.Empty;

	/// <summary>
	/// Current level of the hole chosen for upgrading, used as the key for the two level-up needs
	/// below.
	/// </summary>
	private int iFengLingCurSelectLevel;

	private int iFengLingLevelUpNeedLingQi;

	private int iFengLingLevelUpNeedLevel;

	/// <summary>
	/// Money type and amount needed to remove the selected equipped stone, from
	/// FoundRemoveStoneBase.
	/// </summary>
	private int iRemoveCostMoneyType;

	private int iRemoveStonesCost;

	/// <summary>
	/// Stone items loaded from the package by LoadStones. InitStonesIcon and FreeStonesIcon load
	/// and release their textures in pairs.
	/// </summary>
	private Props[] aPackageStones;

	/// <summary>
	/// Slots per row in the package grid.
	/// </summary>
	private int iPerLineCount = 4;

	/// <summary>
	/// Minimum number of grid rows, so a short package still shows empty slots.
	/// </summary>
	private int iMinCol = 3;

	/// <summary>
	/// Number of slot backgrounds drawn; always a whole number of rows.
	/// </summary>
	private int iDrawBGCount;

	/// <summary>
	/// Main stone of the compose window, copied in Action; upgrade buttons grey out when it equals
	/// the selected stone.
	/// </summary>
	private Props composeMainStone;

	private SliderControl sliderControl_Stones;

	/// <summary>
	/// Scroll offset returned by SliderUpDown; fTotalHeight_Stones is the content height it scrolls
	/// over.
	/// </summary>
	private float fSliderY_Stones;

	private float fTotalHeight_Stones;

	private SliderControl sliderControl_Fix;

	/// <summary>
	/// Same pair for the repair recipe list, with the height computed in DrawFix.
	/// </summary>
	private float fSliderY_Fix;

	private float fTotalHeight_Fix;

	/// <summary>
	/// Selection mode. isSelectInsert means iSelectStoneIndex indexes targetEquip.aStonesAttr;
	/// isSelectPackage means it indexes aPackageStones. The events set at most one of them, and
	/// with neither set the stone buttons are grey.
	/// </summary>
	private bool isSelectInsert;

	private bool isSelectPackage;

	private int iSelectStoneIndex;

	/// <summary>
	/// Description drawn under the stones while a stone is selected, built by GetCurShowDes.
	/// </summary>
	private string strCurShowDes;

	private Props curSelectStone;

	/// <summary>
	/// Hole numbers are 1-based; they are kept from the request until UpdateStonesData applies the
	/// outcome.
	/// </summary>
	private int iRemoveHole;

	private int iInsertHole;

	/// <summary>
	/// Package stone sent for insertion; UpdateStonesData copies its fields into the shared slot.
	/// </summary>
	private Props insertStone;

	/// <summary>
	/// Item shown by event 501 and recipe number sent by event 500, set by the repair tab's
	/// buttons.
	/// </summary>
	private int iCurSelectFixComposePropID;

	private int iCurSelectComposeBianHao;

	/// <summary>
	/// Durability that the selected number of repairs would add: the per-repair gain times the
	/// count.
	/// </summary>
	private int iAddNaiJiu;

	/// <summary>
	/// Only stores the side offset, the target item and an optional starting tab; no resources
	/// exist yet, so Init must follow. With the default Null, iStoreSelectGrid stays 0, and Init
	/// reapplies that value through SetTargetEquip.
	/// </summary>
	public EquipStrengthenGUI(bool isRight, Props equip, [Optional][DefaultParameterValue(EnumEquipStrengGrid.Null)] EnumEquipStrengGrid grid)
	{
		if (isRight)
		{
			startpositionX = 660;
			startpositionY = 0;
		}
		else
		{
			startpositionX = 0;
			startpositionY = 0;
		}
		targetEquip = equip;
		if (grid != EnumEquipStrengGrid.Null)
		{
			iStoreSelectGrid = (int)grid;
			iGridIndex = (int)grid;
		}
	}

	/// <summary>
	/// Registers the five layouts with the GUI manager. It passes the fields as they are, so it
	/// belongs after Init has created them.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(StrengRes);
		Control.guiManager.guiResources.Add(HitStarsRes);
		Control.guiManager.guiResources.Add(FengLingRes);
		Control.guiManager.guiResources.Add(StonesRes);
		Control.guiManager.guiResources.Add(EquipFixRes);
	}

	/// <summary>
	/// Shows the window and builds both sliders. The slider areas come from the layout in window
	/// coordinates; when the host full-screen GUI has data, its x and y are added so the sliders
	/// test input in screen coordinates, and otherwise a fresh GuiData and the raw rects are used.
	/// It ends by loading package stones, which does work only on tab 1.
	/// </summary>
	public void Open()
	{
		gdata.isShow = true;
		fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
		GuiData guiData = new GuiData();
		Rect stonesSliderRect = StonesRes.rects[26];
		Rect fixSliderRect = EquipFixRes.rects[34];
		if (fullGUI != null && fullGUI.GetGUIData() != null)
		{
			guiData = fullGUI.GetGUIData();
			if (guiData != null)
			{
				stonesSliderRect = new Rect(guiData.x + stonesSliderRect.x, guiData.y + stonesSliderRect.y, stonesSliderRect.width, stonesSliderRect.height);
				fixSliderRect = new Rect(guiData.x + fixSliderRect.x, guiData.y + fixSliderRect.y, fixSliderRect.width, fixSliderRect.height);
			}
		}
		sliderControl_Stones = new SliderControl(stonesSliderRect, Control.inputManager, guiData, StonesRes.rects[44].width, 0);
		sliderControl_Fix = new SliderControl(fixSliderRect, Control.inputManager, guiData);
		InitStonesFromPackage();
	}

	public void Close()
	{
		Free();
	}

	/// <summary>
	/// Creates the hidden GuiData with this window's id, builds the five layouts at the
	/// constructor's offset and sizes the window from StrengRes. It then applies the target item
	/// through SetTargetEquip, which computes every tab's costs, and calls the manager's repair
	/// setup with true; Free makes the matching call with false.
	/// </summary>
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_EquipStrengthenGUI;
		StrengRes = new GUIResource("EquipStrengthenGUI", true, startpositionX, startpositionY);
		HitStarsRes = new GUIResource("EquipHitStarsGUI", true, startpositionX, startpositionY);
		FengLingRes = new GUIResource("EquipFengLingGUI", true, startpositionX, startpositionY);
		StonesRes = new GUIResource("EquipStonesGUI", true, startpositionX, startpositionY);
		EquipFixRes = new GUIResource("EquipFixGUI", true, startpositionX, startpositionY);
		gdata.x = (int)StrengRes.ox;
		gdata.y = (int)StrengRes.oy;
		gdata.width = StrengRes.width;
		gdata.height = StrengRes.height;
		strGridNames = new string[3]
		{
			S._("烙星"),
			S._("宝石"),
			S._("封灵")
		};
		// Each badge rect is moved down one selector row (rects[16].height) from rects[48]; with a
		// row height of 60, entry 3 sits 180 below entry 0.
		rectCanDevelop = new Rect[5];
		rectCanDevelop[0] = StrengRes.rects[48];
		rectCanDevelop[1] = new Rect(StrengRes.rects[48].x, StrengRes.rects[48].y + StrengRes.rects[16].height, StrengRes.rects[48].width, StrengRes.rects[48].height);
		rectCanDevelop[2] = new Rect(StrengRes.rects[48].x, StrengRes.rects[48].y + 2f * StrengRes.rects[16].height, StrengRes.rects[48].width, StrengRes.rects[48].height);
		rectCanDevelop[3] = new Rect(StrengRes.rects[48].x, StrengRes.rects[48].y + 3f * StrengRes.rects[16].height, StrengRes.rects[48].width, StrengRes.rects[48].height);
		rectCanDevelop[4] = new Rect(StrengRes.rects[48].x, StrengRes.rects[48].y + 4f * StrengRes.rects[16].height, StrengRes.rects[48].width, StrengRes.rects[48].height);
		SetTargetEquip(targetEquip, iStoreSelectGrid);
		Control.equipmentManager.InitEquipFixLocalData(true);
	}

	/// <summary>
	/// Maps the drawn tab number to its title; any other value gives the fallback title. It reads
	/// iStoreSelectGrid rather than iGridIndex, so the title follows the tab actually drawn.
	/// </summary>
	public string GetCurTitle()
	{
		if (iStoreSelectGrid == 3)
		{
			return S._("装备修理");
		}
		if (iStoreSelectGrid == 1)
		{
			return S._("宝石镶嵌");
		}
		if (iStoreSelectGrid == 2)
		{
			return S._("装备封灵");
		}
		if (iStoreSelectGrid == 0)
		{
			return S._("装备烙星");
		}
		if (iStoreSelectGrid == 4)
		{
			return S._("装备强化");
		}
		return S._("标题");
	}

	/// <summary>
	/// Frees each layout once and sets it to null, so a second call skips them. It then drops the
	/// GuiData and sliders, releases the package stone icons, and calls the manager's repair setup
	/// with false to pair with Init.
	/// </summary>
	private void Free()
	{
		if (StrengRes != null)
		{
			StrengRes.Free();
			StrengRes = null;
		}
		if (HitStarsRes != null)
		{
			HitStarsRes.Free();
			HitStarsRes = null;
		}
		if (FengLingRes != null)
		{
			FengLingRes.Free();
			FengLingRes = null;
		}
		if (StonesRes != null)
		{
			StonesRes.Free();
			StonesRes = null;
		}
		if (EquipFixRes != null)
		{
			EquipFixRes.Free();
			EquipFixRes = null;
		}
		gdata = null;
		sliderControl_Stones = null;
		sliderControl_Fix = null;
		FreeStonesIcon();
		Control.equipmentManager.InitEquipFixLocalData(false);
	}

	/// <summary>
	/// Per-frame update that runs only while focused. On tab 1 it advances the stones scroll offset
	/// and syncs with the compose window. While isOpenStoneCompose is set, the first frame fetches
	/// the compose GUI from fullGUI and later frames copy its current main stone, so
	/// composeMainStone lags the window by one frame; when compose mode is off, both are cleared.
	/// On tab 3 it advances the repair list offset.
	/// </summary>
	public void Action()
	{
		if (gdata == null || !gdata.isFocus)
		{
			return;
		}
		if (iStoreSelectGrid == 1)
		{
			if (sliderControl_Stones != null)
			{
				// SliderUpDown gets the content height and returns the offset that DrawStones adds
				// to the inner group's y.
				fSliderY_Stones = sliderControl_Stones.SliderUpDown(fTotalHeight_Stones, 0f, false);
			}
			if (fullGUI != null)
			{
				if (isOpenStoneCompose)
				{
					if (composeGUI == null)
					{
						composeMainStone = null;
						composeGUI = (StonesComposeGUI)fullGUI.GetGUIByID(GUIDef.GUI_StonesComposeGUI);
					}
					else
					{
						composeMainStone = composeGUI.GetStoneOne();
					}
				}
				else
				{
					composeMainStone = null;
					composeGUI = null;
				}
			}
		}
		if (iStoreSelectGrid == 3 && sliderControl_Fix != null)
		{
			fSliderY_Fix = sliderControl_Fix.SliderUpDown(fTotalHeight_Fix, 0f, false);
		}
	}

	/// <summary>
	/// Draws only while shown. GUI.enabled follows focus, so every control on the tab is inert
	/// while another window has focus.
	/// </summary>
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.enabled = gdata.isFocus;
			ShowMainWindow();
		}
	}

	/// <summary>
	/// Draws the current tab and then, unless the compose window is open, the tab selector and its
	/// badges. Because the selector comes after the tab content, a tab change takes effect on the
	/// next frame.
	/// </summary>
	private void ShowMainWindow()
	{
		if (iStoreSelectGrid == 3)
		{
			DrawFix();
		}
		else if (iStoreSelectGrid == 1)
		{
			DrawStones();
		}
		else if (iStoreSelectGrid == 2)
		{
			DrawFengLing();
		}
		else if (iStoreSelectGrid == 0)
		{
			DrawStars();
		}
		else if (iStoreSelectGrid == 4)
		{
			DrawStrengthen();
		}
		if (!isOpenStoneCompose)
		{
			// The selector is also disabled while the input manager reports false, and the
			// previous GUI.enabled is restored right after it.
			bool enabled = GUI.enabled;
			if (gdata != null)
			{
				GUI.enabled = (enabled && gdata.isFocus && Control.inputManager.GetState());
			}
			// One rects[16]-high row per label gives three rows.
			Rect gridRect = new Rect(StrengRes.rects[16].x, StrengRes.rects[16].y, StrengRes.rects[16].width, StrengRes.rects[16].height * strGridNames.Length);
			iGridIndex = MyGUI.SelectionGrid(gridRect, iGridIndex, strGridNames, 1, CommonStyle.buttonStyle3, default(Color));
			GUI.enabled = enabled;
			// A selector value that differs from the drawn tab starts the switch, and returning
			// skips the badges for this frame. If GUIEvent rejects the switch for focus or input
			// reasons, iGridIndex keeps the new value and the event is sent again on each
			// following frame.
			if (iGridIndex != iStoreSelectGrid)
			{
				GUIEvent(0);
				return;
			}
			// Equipment positions are 1-based: slot data for position p is DressEquipDevelop[p -
			// 1], and the length test keeps that index inside the array for positive p.
			if (targetEquip != null && targetEquip.id > 0 && EquipmentManager.DressEquipDevelop != null && EquipmentManager.DressEquipDevelop.Length >= targetEquip.iPosition && EquipmentManager.DressEquipDevelop[targetEquip.iPosition - 1] != null)
			{
				int slotIndex = targetEquip.iPosition - 1;
				// Each flag marks its tab's selector row: insertion on row 1, FengLing on row 2
				// and hit-stars on row 0, matching the tab numbers.
				if (EquipmentManager.DressEquipDevelop[slotIndex].isCanInsertNow)
				{
					GUI.DrawTexture(rectCanDevelop[1], StrengRes.images[48]);
				}
				if (EquipmentManager.DressEquipDevelop[slotIndex].isCanFengLingNow)
				{
					GUI.DrawTexture(rectCanDevelop[2], StrengRes.images[48]);
				}
				if (EquipmentManager.DressEquipDevelop[slotIndex].isCanHitStarsNow)
				{
					GUI.DrawTexture(rectCanDevelop[0], StrengRes.images[48]);
				}
			}
		}
	}

	/// <summary>
	/// Draws tab 3: the item header, its durability with the pending gain, a scrolling list of
	/// material compose recipes, and the repair cost with arrows that change how many repairs to
	/// buy. The list comes from EquipmentManager.listFixComposeData and the cost from
	/// curFixCostData, which FoundFixEquipCostBase selects. With no target item, only the
	/// backgrounds are drawn.
	/// </summary>
	private void DrawFix()
	{
		GUI.DrawTexture(EquipFixRes.rects[2], EquipFixRes.images[2]);
		GUI.DrawTexture(EquipFixRes.rects[21], EquipFixRes.images[21]);
		if (targetEquip == null || targetEquip.id <= 0)
		{
			return;
		}
		GUI.DrawTexture(EquipFixRes.rects[30], EquipFixRes.images[30]);
		GUI.DrawTexture(EquipFixRes.rects[4], EquipFixRes.images[4]);
		if (targetEquip.texPicture != null)
		{
			GUI.DrawTexture(EquipFixRes.rects[4], targetEquip.texPicture);
		}
		if (GUI.Button(EquipFixRes.rects[4], string.Empty, CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(4);
		}
		GUI.Label(EquipFixRes.rects[31], "Lv." + targetEquip.iPropsLevel + targetEquip.strName, CommonText.str20leftStyles[targetEquip.iQuality]);
		GUI.Label(EquipFixRes.rects[45], string.Format(S._("耐久度：{0}(<color=green>+{1}</color>)/{2}"), targetEquip.iCurNaiJiu, iAddNaiJiu, targetEquip.iMaxNaiJiu), CommonText.str18leftStyles[10]);
		MyGUI.Label(EquipFixRes.rects[10], S._("详细属性"), CommonText.str16middleStyles[10]);
		GUI.DrawTexture(EquipFixRes.rects[11], EquipFixRes.images[11]);
		GUI.DrawTexture(EquipFixRes.rects[12], EquipFixRes.images[12]);
		MyGUI.Label(EquipFixRes.rects[13], S._("材料合成"), CommonText.str22middleStyles[4]);
		if (EquipmentManager.listFixComposeData != null && EquipmentManager.listFixComposeData.Count > 0)
		{
			// Content height is one rects[35] row per recipe. Null entries still count, and they
			// leave a blank row because each row's offset comes from the loop index.
			fTotalHeight_Fix = EquipmentManager.listFixComposeData.Count * EquipFixRes.rects[35].height;
			GUI.BeginGroup(EquipFixRes.rects[34]);
			// The outer group clips to the list area; the inner group is shifted by the slider
			// offset, so rows scroll inside the clip.
			GUI.BeginGroup(new Rect(0f, fSliderY_Fix, EquipFixRes.rects[34].width, fTotalHeight_Fix));
			for (int i = 0; i < EquipmentManager.listFixComposeData.Count; i++)
			{
				if (EquipmentManager.listFixComposeData[i] == null)
				{
					continue;
				}
				// The groups start at rects[34], so the positions from the resource file are
				// shifted back by its origin. offsetY also adds one row height per entry.
				float offsetX = 0f - EquipFixRes.rects[34].x;
				float offsetY = i * EquipFixRes.rects[35].height - EquipFixRes.rects[34].y;
				Rect firstIconRect = new Rect(EquipFixRes.rects[15].x + offsetX, EquipFixRes.rects[15].y + offsetY, EquipFixRes.rects[15].width, EquipFixRes.rects[15].height);
				// Count labels sit in the bottom 30 scaled pixels of each icon.
				Rect firstCountRect = new Rect(firstIconRect.x, firstIconRect.y + firstIconRect.height - 30f * Utils.scaleY, firstIconRect.width, 30f * Utils.scaleY);
				GUI.DrawTexture(firstIconRect, EquipFixRes.images[15]);
				if (EquipmentManager.listFixComposeData[i].texFirstIcon != null)
				{
					GUI.DrawTexture(firstIconRect, EquipmentManager.listFixComposeData[i].texFirstIcon);
					GUI.DrawTexture(firstIconRect, CommonTexture2.NumBG);
				}
				// Style 0 when the owned count covers the need, style 7 when it is short; the
				// second material and the money use the same pair.
				if (EquipmentManager.listFixComposeData[i].iFirstPropsHave >= EquipmentManager.listFixComposeData[i].iFirstPropsNeed)
				{
					MyGUI.Label(firstCountRect, EquipmentManager.listFixComposeData[i].iFirstPropsHave + "/" + EquipmentManager.listFixComposeData[i].iFirstPropsNeed, CommonText.str16middleStyles[0]);
				}
				else
				{
					MyGUI.Label(firstCountRect, EquipmentManager.listFixComposeData[i].iFirstPropsHave + "/" + EquipmentManager.listFixComposeData[i].iFirstPropsNeed, CommonText.str16middleStyles[7]);
				}
				// Buttons inside the scrolled list also require sliderControl_Fix.IsClick, so a
				// press the slider does not report as a click does not open the item view.
				if (GUI.Button(firstIconRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl_Fix.IsClick)
				{
					iCurSelectFixComposePropID = EquipmentManager.listFixComposeData[i].iFirstPropsID;
					GUIEvent(501);
				}
				Rect secondIconRect = new Rect(EquipFixRes.rects[18].x + offsetX, EquipFixRes.rects[18].y + offsetY, EquipFixRes.rects[18].width, EquipFixRes.rects[18].height);
				Rect secondCountRect = new Rect(secondIconRect.x, secondIconRect.y + secondIconRect.height - 30f * Utils.scaleY, secondIconRect.width, 30f * Utils.scaleY);
				GUI.DrawTexture(secondIconRect, EquipFixRes.images[15]);
				if (EquipmentManager.listFixComposeData[i].texSecondIcon != null)
				{
					GUI.DrawTexture(secondIconRect, EquipmentManager.listFixComposeData[i].texSecondIcon);
					GUI.DrawTexture(secondIconRect, CommonTexture2.NumBG);
				}
				if (EquipmentManager.listFixComposeData[i].iSecondPropsHave >= EquipmentManager.listFixComposeData[i].iSecondPropsNeed)
				{
					MyGUI.Label(secondCountRect, EquipmentManager.listFixComposeData[i].iSecondPropsHave + "/" + EquipmentManager.listFixComposeData[i].iSecondPropsNeed, CommonText.str16middleStyles[0]);
				}
				else
				{
					MyGUI.Label(secondCountRect, EquipmentManager.listFixComposeData[i].iSecondPropsHave + "/" + EquipmentManager.listFixComposeData[i].iSecondPropsNeed, CommonText.str16middleStyles[7]);
				}
				if (GUI.Button(secondIconRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl_Fix.IsClick)
				{
					iCurSelectFixComposePropID = EquipmentManager.listFixComposeData[i].iSecondPropsID;
					GUIEvent(501);
				}
				GUI.DrawTexture(new Rect(EquipFixRes.rects[19].x + offsetX, EquipFixRes.rects[19].y + offsetY, EquipFixRes.rects[19].width, EquipFixRes.rects[19].height), EquipFixRes.images[19]);
				int iEnumEIndex = EquipmentManager.listFixComposeData[i].iCostMoneyType;
				Rect moneyIconRect = new Rect(EquipFixRes.rects[20].x + offsetX, EquipFixRes.rects[20].y + offsetY, EquipFixRes.rects[20].width, EquipFixRes.rects[20].height);
				Rect moneyCountRect = new Rect(moneyIconRect.x, moneyIconRect.y + moneyIconRect.height - 30f * Utils.scaleY, moneyIconRect.width, 30f * Utils.scaleY);
				GUI.DrawTexture(moneyIconRect, EquipFixRes.images[15]);
				// The money icon is drawn only for types from 1 up to the icon table's length
				// minus one, but the amount is compared with the player's balance of that type in
				// every case.
				if (EquipmentManager.listFixComposeData[i].iCostMoneyType > 0 && EquipmentManager.listFixComposeData[i].iCostMoneyType < CommonIcon.EconomicIcon.Length)
				{
					GUI.DrawTexture(moneyIconRect, CommonIcon.EconomicIcon[iEnumEIndex]);
				}
				if (PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iEnumEIndex) >= EquipmentManager.listFixComposeData[i].iCostMoneyCount)
				{
					MyGUI.Label(moneyCountRect, EquipmentManager.listFixComposeData[i].iCostMoneyCount.ToString(), CommonText.str16middleStyles[0]);
				}
				else
				{
					MyGUI.Label(moneyCountRect, EquipmentManager.listFixComposeData[i].iCostMoneyCount.ToString(), CommonText.str16middleStyles[7]);
				}
				GUI.DrawTexture(new Rect(EquipFixRes.rects[22].x + offsetX, EquipFixRes.rects[22].y + offsetY, EquipFixRes.rects[22].width, EquipFixRes.rects[22].height), EquipFixRes.images[22]);
				Rect composeIconRect = new Rect(EquipFixRes.rects[25].x + offsetX, EquipFixRes.rects[25].y + offsetY, EquipFixRes.rects[25].width, EquipFixRes.rects[25].height);
				Rect composeCountRect = new Rect(composeIconRect.x, composeIconRect.y + composeIconRect.height - 30f * Utils.scaleY, composeIconRect.width, 30f * Utils.scaleY);
				GUI.DrawTexture(composeIconRect, EquipFixRes.images[25]);
				if (EquipmentManager.listFixComposeData[i].texComposeIcon != null)
				{
					GUI.DrawTexture(composeIconRect, EquipmentManager.listFixComposeData[i].texComposeIcon);
					GUI.DrawTexture(composeIconRect, CommonTexture2.NumBG);
				}
				MyGUI.Label(composeCountRect, EquipmentManager.listFixComposeData[i].iComposePropsCount.ToString(), CommonText.str16middleStyles[0]);
				if (GUI.Button(composeIconRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl_Fix.IsClick)
				{
					iCurSelectFixComposePropID = EquipmentManager.listFixComposeData[i].iComposePropsID;
					GUIEvent(501);
				}
				Rect composeButtonRect = new Rect(EquipFixRes.rects[26].x + offsetX, EquipFixRes.rects[26].y + offsetY, EquipFixRes.rects[26].width, EquipFixRes.rects[26].height);
				// The compose button works only when both materials and the money are sufficient;
				// otherwise a grey copy of its texture with the same caption is drawn and cannot
				// be pressed.
				if (EquipmentManager.listFixComposeData[i].iFirstPropsHave >= EquipmentManager.listFixComposeData[i].iFirstPropsNeed && EquipmentManager.listFixComposeData[i].iSecondPropsHave >= EquipmentManager.listFixComposeData[i].iSecondPropsNeed && EquipmentManager.listFixComposeData[i].iCostMoneyCount <= PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iEnumEIndex))
				{
					if (MyGUI.Button(composeButtonRect, S._("合成"), CommonStyle.buttonStyle34, default(Color)) && sliderControl_Fix.IsClick)
					{
						iCurSelectComposeBianHao = EquipmentManager.listFixComposeData[i].iBianHao;
						GUIEvent(500);
					}
				}
				else
				{
					Graphics.DrawGrayTexture(composeButtonRect, EquipFixRes.images[26]);
					MyGUI.Label(composeButtonRect, S._("合成"), CommonText.str20middleStyles[0]);
				}
				GUI.DrawTexture(new Rect(EquipFixRes.rects[28].x + offsetX, EquipFixRes.rects[28].y + offsetY, EquipFixRes.rects[28].width, EquipFixRes.rects[28].height), EquipFixRes.images[28]);
			}
			GUI.EndGroup();
			GUI.EndGroup();
			if (sliderControl_Fix != null)
			{
				sliderControl_Fix.DrawFlashingArrow(false);
			}
		}
		MyGUI.Label(EquipFixRes.rects[56], S._("说明：耐久度为0时，装备的所有属性将失效！"), CommonText.str16leftStyles[0]);
		// Repair cost section, shown only when FoundFixEquipCostBase found a row for this item's
		// level and quality.
		if (EquipmentManager.curFixCostData != null)
		{
			// At a count of 1 the left arrow is a plain image, so the count cannot drop below 1.
			if (EquipmentManager.curFixCostData.iCurSelectFixTime <= 1)
			{
				GUI.DrawTexture(EquipFixRes.rects[1], EquipFixRes.images[1]);
			}
			else if (GUI.Button(EquipFixRes.rects[1], string.Empty, CommonStyle.leftPageBtnMiniStyle))
			{
				GUIEvent(503);
			}
			GUI.DrawTexture(EquipFixRes.rects[17], EquipFixRes.images[25]);
			Rect fixCostCountRect = new Rect(EquipFixRes.rects[17].x, EquipFixRes.rects[17].y + EquipFixRes.rects[17].height - 30f * Utils.scaleY, EquipFixRes.rects[17].width, 30f * Utils.scaleY);
			if (EquipmentManager.curFixCostData.texIcon != null)
			{
				GUI.DrawTexture(EquipFixRes.rects[17], EquipmentManager.curFixCostData.texIcon);
				GUI.DrawTexture(EquipFixRes.rects[17], CommonTexture2.NumBG);
			}
			// The need grows with the count: with iNeedCount 2 and three repairs selected, the
			// label reads have/6 and uses style 7 when fewer than 6 are owned.
			if (EquipmentManager.curFixCostData.iHaveCount >= EquipmentManager.curFixCostData.iCurSelectFixTime * EquipmentManager.curFixCostData.iNeedCount)
			{
				MyGUI.Label(fixCostCountRect, EquipmentManager.curFixCostData.iHaveCount + "/" + EquipmentManager.curFixCostData.iCurSelectFixTime * EquipmentManager.curFixCostData.iNeedCount, CommonText.str16middleStyles[0]);
			}
			else
			{
				MyGUI.Label(fixCostCountRect, EquipmentManager.curFixCostData.iHaveCount + "/" + EquipmentManager.curFixCostData.iCurSelectFixTime * EquipmentManager.curFixCostData.iNeedCount, CommonText.str16middleStyles[7]);
			}
			if (GUI.Button(EquipFixRes.rects[17], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				iCurSelectFixComposePropID = EquipmentManager.curFixCostData.iFixPropsID;
				GUIEvent(501);
			}
			// The right arrow is a plain image when one more repair would need more items than are
			// owned, or when current durability plus the pending gain already reaches the maximum.
			// With 5 owned, 2 per repair and 2 selected, (2 + 1) × 2 = 6 > 5 blocks it.
			if ((EquipmentManager.curFixCostData.iCurSelectFixTime + 1) * EquipmentManager.curFixCostData.iNeedCount > EquipmentManager.curFixCostData.iHaveCount || targetEquip.iCurNaiJiu + iAddNaiJiu >= targetEquip.iMaxNaiJiu)
			{
				GUI.DrawTexture(EquipFixRes.rects[6], EquipFixRes.images[6]);
			}
			else if (GUI.Button(EquipFixRes.rects[6], string.Empty, CommonStyle.rightPageBtnMiniStyle))
			{
				GUIEvent(504);
			}
		}
		// The repair button is always live; event 502 sends nothing when there is no cost data.
		if (MyGUI.Button(EquipFixRes.rects[5], S._("修理"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			GUIEvent(502);
		}
	}

	/// <summary>
	/// Draws tab 4: the item header, its level against EquipmentManager.iMaxStrengLevel, a
	/// two-column attribute table of current and next values, the silver cost from FoundStrengBase,
	/// and the show, take-off and strengthen buttons.
	/// </summary>
	private void DrawStrengthen()
	{
		GUI.DrawTexture(StrengRes.rects[2], StrengRes.images[2]);
		GUI.DrawTexture(StrengRes.rects[21], StrengRes.images[21]);
		if (targetEquip != null && targetEquip.id > 0)
		{
			GUI.DrawTexture(StrengRes.rects[30], StrengRes.images[30]);
			GUI.DrawTexture(StrengRes.rects[4], StrengRes.images[4]);
			Graphics.DrawTextureWithPixBorder(StrengRes.rects[11], StrengRes.images[11], 10);
			if (targetEquip.texPicture != null)
			{
				GUI.DrawTexture(StrengRes.rects[4], targetEquip.texPicture);
			}
			if (GUI.Button(StrengRes.rects[4], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				GUIEvent(4);
			}
			GUI.Label(StrengRes.rects[31], "Lv." + targetEquip.iPropsLevel + targetEquip.strName, CommonText.str20leftStyles[targetEquip.iQuality]);
			GUI.Label(StrengRes.rects[45], string.Format(S._("强化等级：{0}/{1}"), targetEquip.iCurStrengLevel, EquipmentManager.iMaxStrengLevel), CommonText.str18leftStyles[10]);
			MyGUI.Label(StrengRes.rects[10], S._("详细属性"), CommonText.str16middleStyles[10]);
			GUI.DrawTexture(StrengRes.rects[12], StrengRes.images[12]);
			GUI.Label(StrengRes.rects[33], S._("属性提升"), CommonText.str16middleStyles[10]);
			GUI.Label(StrengRes.rects[36], S._("等\u3000\u3000级："), CommonText.str18leftStyles[14]);
			GUI.Label(StrengRes.rects[38], string.Empty + targetEquip.iCurStrengLevel, CommonText.str20leftStyles[9]);
			GUI.DrawTexture(StrengRes.rects[29], StrengRes.images[29]);
			// The next-level column tests the item's own iMaxStrengLevel, not the manager-wide
			// maximum shown in the header.
			if (targetEquip.iCurStrengLevel + 1 <= targetEquip.iMaxStrengLevel)
			{
				GUI.Label(StrengRes.rects[46], string.Empty + (targetEquip.iCurStrengLevel + 1), CommonText.str20leftStyles[4]);
			}
			else
			{
				GUI.Label(StrengRes.rects[46], S._("已满级"), CommonText.str20leftStyles[7]);
			}
			// Current attributes, one rects[15]-high row each. At the item's maximum, the same
			// value is repeated in the right column because there is no next level.
			if (targetEquip.iCurStrengLevel > 0 && targetEquip.strengAttr != null)
			{
				int row = 0;
				foreach (KeyValuePair<int, int> attr in targetEquip.strengAttr)
				{
					float rowY = row * StrengRes.rects[15].height;
					GUI.Label(new Rect(StrengRes.rects[37].x, StrengRes.rects[37].y + rowY, StrengRes.rects[37].width, StrengRes.rects[37].height), EnumManager.strEnumAttrName[attr.Key] + "：", CommonText.str18leftStyles[14]);
					GUI.Label(new Rect(StrengRes.rects[42].x, StrengRes.rects[42].y + rowY, StrengRes.rects[42].width, StrengRes.rects[42].height), EnumManager.GetAttrString((EnumManager.EnumAttrType)attr.Key, attr.Value, false, true), CommonText.str20leftStyles[9]);
					if (targetEquip.iCurStrengLevel >= targetEquip.iMaxStrengLevel)
					{
						GUI.DrawTexture(new Rect(StrengRes.rects[18].x, StrengRes.rects[18].y + rowY, StrengRes.rects[18].width, StrengRes.rects[18].height), StrengRes.images[29]);
						GUI.Label(new Rect(StrengRes.rects[50].x, StrengRes.rects[50].y + rowY, StrengRes.rects[50].width, StrengRes.rects[50].height), EnumManager.GetAttrString((EnumManager.EnumAttrType)attr.Key, attr.Value, false, true), CommonText.str20leftStyles[4]);
					}
					row++;
				}
			}
			// Next-level values fill the right column row by row and pair with the left column
			// only by enumeration position, not by attribute key. At level 0 there are no current
			// attributes, so the left column takes the next-level names with a value of 0.
			if (targetEquip.iCurStrengLevel < targetEquip.iMaxStrengLevel && targetEquip.strengAttr_NextLevel != null)
			{
				int nextRow = 0;
				foreach (KeyValuePair<int, int> nextAttr in targetEquip.strengAttr_NextLevel)
				{
					float nextRowY = nextRow * StrengRes.rects[15].height;
					if (targetEquip.iCurStrengLevel <= 0)
					{
						GUI.Label(new Rect(StrengRes.rects[37].x, StrengRes.rects[37].y + nextRowY, StrengRes.rects[37].width, StrengRes.rects[37].height), EnumManager.strEnumAttrName[nextAttr.Key] + "：", CommonText.str18leftStyles[14]);
						GUI.Label(new Rect(StrengRes.rects[42].x, StrengRes.rects[42].y + nextRowY, StrengRes.rects[42].width, StrengRes.rects[42].height), "0", CommonText.str20leftStyles[9]);
					}
					GUI.DrawTexture(new Rect(StrengRes.rects[18].x, StrengRes.rects[18].y + nextRowY, StrengRes.rects[18].width, StrengRes.rects[18].height), StrengRes.images[29]);
					GUI.Label(new Rect(StrengRes.rects[50].x, StrengRes.rects[50].y + nextRowY, StrengRes.rects[50].width, StrengRes.rects[50].height), EnumManager.GetAttrString((EnumManager.EnumAttrType)nextAttr.Key, nextAttr.Value, false, true), CommonText.str20leftStyles[4]);
					nextRow++;
				}
			}
			GUI.DrawTexture(StrengRes.rects[22], StrengRes.images[12]);
			GUI.Label(StrengRes.rects[1], S._("消耗材料"), CommonText.str16middleStyles[10]);
			GUI.DrawTexture(StrengRes.rects[17], StrengRes.images[17]);
			GUI.DrawTexture(StrengRes.rects[28], StrengRes.images[28]);
			// Style 7 when the player's silver is below the cost, style 5 otherwise; event 100
			// repeats this check before sending anything.
			if (iStrengCostYinBi > PlayerManager.player.iYinBi)
			{
				MyGUI.Label(StrengRes.rects[59], string.Empty + iStrengCostYinBi, CommonText.str16middleStyles[7]);
			}
			else
			{
				MyGUI.Label(StrengRes.rects[59], string.Empty + iStrengCostYinBi, CommonText.str16middleStyles[5]);
			}
			MyGUI.Label(StrengRes.rects[56], string.Format(S._("说明：<color={0}>更换装备时强化等级会自动传承，不会有任何损失！</color>"), CommonText.strTextColors[7]), CommonText.str16leftStyles[0]);
			if (MyGUI.Button(StrengRes.rects[6], S._("展示"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent(2);
			}
			// Because of the else, the strengthen button is not laid out in an event where
			// take-off was pressed.
			if (MyGUI.Button(StrengRes.rects[25], S._("卸下"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent(3);
			}
			else if (MyGUI.Button(StrengRes.rects[5], S._("强化"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent(100);
			}
		}
	}

	/// <summary>
	/// Draws tab 0: the item header, a ten-slot star bar, the attribute table, the success chance
	/// and its gain per failure, the silver and item costs, and the single and ten-step buttons.
	/// Failure text queued by UpdateHitStarsData is drawn here through Graphics.DrawFlyString.
	/// </summary>
	private void DrawStars()
	{
		GUI.DrawTexture(HitStarsRes.rects[2], HitStarsRes.images[2]);
		if (targetEquip == null || targetEquip.id <= 0)
		{
			return;
		}
		GUI.DrawTexture(HitStarsRes.rects[1], HitStarsRes.images[1]);
		GUI.DrawTexture(HitStarsRes.rects[17], HitStarsRes.images[17]);
		GUI.DrawTexture(HitStarsRes.rects[4], HitStarsRes.images[4]);
		GUI.DrawTexture(HitStarsRes.rects[11], HitStarsRes.images[1]);
		if (targetEquip.texPicture != null)
		{
			GUI.DrawTexture(HitStarsRes.rects[4], targetEquip.texPicture);
		}
		if (GUI.Button(HitStarsRes.rects[4], string.Empty, CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(4);
		}
		GUI.Label(HitStarsRes.rects[31], "Lv." + targetEquip.iPropsLevel + targetEquip.strName, CommonText.str20leftStyles[targetEquip.iQuality]);
		GUI.Label(HitStarsRes.rects[32], string.Format(S._("星等:{0}/{1}"), targetEquip.iCurStarsLevel, EquipmentManager.iMaxStarLevel), CommonText.str18leftStyles[1]);
		MyGUI.Label(HitStarsRes.rects[35], S._("详细属性"), CommonText.str16middleStyles[10]);
		// Ten empty slots spaced by rects[10].width come first; the loops below paint over them.
		for (int i = 0; i < 10; i++)
		{
			float starX = i * HitStarsRes.rects[10].width;
			GUI.DrawTexture(new Rect(HitStarsRes.rects[61].x + starX, HitStarsRes.rects[61].y, HitStarsRes.rects[61].width, HitStarsRes.rects[61].height), HitStarsRes.images[61]);
		}
		// Stars come in tiers of 10. starTier is the tier, which picks the star icon;
		// filledStarCount is how many stars in the current tier are filled. For example, level 23
		// gives 3 stars of icon 2 over a row of icon 1.
		int starTier = targetEquip.iCurStarsLevel / 10;
		int filledStarCount = targetEquip.iCurStarsLevel % 10;
		for (int j = 0; j < filledStarCount; j++)
		{
			float starX = j * HitStarsRes.rects[10].width;
			GUI.DrawTexture(new Rect(HitStarsRes.rects[61].x + starX, HitStarsRes.rects[61].y, HitStarsRes.rects[61].width, HitStarsRes.rects[61].height), CommonTexture2.StarsIcon[starTier]);
		}
		// At exactly 10 stars, filledStarCount is 0, so this loop paints all ten slots with tier
		// 0's icon and the bar shows one full earlier tier.
		if (starTier >= 1)
		{
			for (int k = filledStarCount; k < 10; k++)
			{
				float starX = k * HitStarsRes.rects[10].width;
				GUI.DrawTexture(new Rect(HitStarsRes.rects[61].x + starX, HitStarsRes.rects[61].y, HitStarsRes.rects[61].width, HitStarsRes.rects[61].height), CommonTexture2.StarsIcon[starTier - 1]);
			}
		}
		if (targetEquip.iCurStarsLevel < targetEquip.iMaxStarsLevel)
		{
			GUI.Label(HitStarsRes.rects[36], S._("属性提升"), CommonText.str16middleStyles[10]);
		}
		else
		{
			GUI.Label(HitStarsRes.rects[36], S._("已满星"), CommonText.str16middleStyles[7]);
		}
		// Same two-column layout as DrawStrengthen: current star attributes on the left, and the
		// value repeated on the right at full stars.
		if (targetEquip.iCurStarsLevel > 0 && targetEquip.starsAttr != null)
		{
			int row = 0;
			foreach (KeyValuePair<int, int> attr in targetEquip.starsAttr)
			{
				float rowY = row * HitStarsRes.rects[15].height;
				GUI.Label(new Rect(HitStarsRes.rects[58].x, HitStarsRes.rects[58].y + rowY, HitStarsRes.rects[58].width, HitStarsRes.rects[58].height), EnumManager.strEnumAttrName[attr.Key] + "：", CommonText.str18leftStyles[14]);
				GUI.Label(new Rect(HitStarsRes.rects[38].x, HitStarsRes.rects[38].y + rowY, HitStarsRes.rects[38].width, HitStarsRes.rects[38].height), EnumManager.GetAttrString((EnumManager.EnumAttrType)attr.Key, attr.Value, false, true), CommonText.str20leftStyles[9]);
				if (targetEquip.iCurStarsLevel >= targetEquip.iMaxStarsLevel)
				{
					GUI.DrawTexture(new Rect(HitStarsRes.rects[30].x, HitStarsRes.rects[30].y + rowY, HitStarsRes.rects[30].width, HitStarsRes.rects[30].height), HitStarsRes.images[30]);
					GUI.Label(new Rect(HitStarsRes.rects[50].x, HitStarsRes.rects[50].y + rowY, HitStarsRes.rects[50].width, HitStarsRes.rects[50].height), EnumManager.GetAttrString((EnumManager.EnumAttrType)attr.Key, attr.Value, false, true), CommonText.str20leftStyles[4]);
				}
				row++;
			}
		}
		// Next-step values paired by position; at 0 stars the left column is filled from these
		// names with 0.
		if (targetEquip.iCurStarsLevel < targetEquip.iMaxStarsLevel && targetEquip.starsAttr_NextLevel != null)
		{
			int nextRow = 0;
			foreach (KeyValuePair<int, int> nextAttr in targetEquip.starsAttr_NextLevel)
			{
				float nextRowY = nextRow * HitStarsRes.rects[15].height;
				if (targetEquip.iCurStarsLevel <= 0)
				{
					GUI.Label(new Rect(HitStarsRes.rects[58].x, HitStarsRes.rects[58].y + nextRowY, HitStarsRes.rects[58].width, HitStarsRes.rects[58].height), EnumManager.strEnumAttrName[nextAttr.Key] + "：", CommonText.str18leftStyles[14]);
					GUI.Label(new Rect(HitStarsRes.rects[38].x, HitStarsRes.rects[38].y + nextRowY, HitStarsRes.rects[38].width, HitStarsRes.rects[38].height), "0", CommonText.str20leftStyles[9]);
				}
				GUI.DrawTexture(new Rect(HitStarsRes.rects[30].x, HitStarsRes.rects[30].y + nextRowY, HitStarsRes.rects[30].width, HitStarsRes.rects[30].height), HitStarsRes.images[30]);
				GUI.Label(new Rect(HitStarsRes.rects[50].x, HitStarsRes.rects[50].y + nextRowY, HitStarsRes.rects[50].width, HitStarsRes.rects[50].height), EnumManager.GetAttrString((EnumManager.EnumAttrType)nextAttr.Key, nextAttr.Value, false, true), CommonText.str20leftStyles[4]);
				nextRow++;
			}
		}
		// Both rates are stored as fractions, so a total of 0.355 prints as 35.50.
		GUI.Label(HitStarsRes.rects[54], string.Format(S._("成功率：<color={0}>{1}%</color>（失败一次+{2}%）"), CommonText.strTextColors[6], (fHitStarTotalRate * 100f).ToString("F2"), (fHitStarAddRate * 100f).ToString("F2")), CommonText.str16leftStyles[13]);
		Graphics.DrawFlyString();
		GUI.Label(HitStarsRes.rects[37], S._("消耗材料"), CommonText.str16middleStyles[10]);
		GUI.DrawTexture(HitStarsRes.rects[29], HitStarsRes.images[29]);
		GUI.DrawTexture(HitStarsRes.rects[29], CommonIcon.EconomicIcon[13]);
		if (iHitStarsCostYinBi > PlayerManager.player.iYinBi)
		{
			MyGUI.Label(HitStarsRes.rects[59], string.Empty + iHitStarsCostYinBi, CommonText.str16middleStyles[7]);
		}
		else
		{
			MyGUI.Label(HitStarsRes.rects[59], string.Empty + iHitStarsCostYinBi, CommonText.str16middleStyles[4]);
		}
		// The label reads iMaxStack/iCurStack, which after SetHitStarPorps is owned/needed, and it
		// switches to style 7 when the need is larger.
		if (hitStarCostProps != null && hitStarCostProps.iPropsId > 0)
		{
			GUI.DrawTexture(HitStarsRes.rects[39], HitStarsRes.images[29]);
			if (hitStarCostProps.texPicture != null)
			{
				GUI.DrawTexture(HitStarsRes.rects[39], hitStarCostProps.texPicture);
			}
			if (hitStarCostProps.iCurStack > hitStarCostProps.iMaxStack)
			{
				MyGUI.Label(HitStarsRes.rects[60], hitStarCostProps.iMaxStack + "/" + hitStarCostProps.iCurStack, CommonText.str16middleStyles[7]);
			}
			else
			{
				MyGUI.Label(HitStarsRes.rects[60], hitStarCostProps.iMaxStack + "/" + hitStarCostProps.iCurStack, CommonText.str16middleStyles[4]);
			}
			if (GUI.Button(HitStarsRes.rects[39], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				GUIEvent(201);
			}
		}
		else
		{
			GUI.DrawTexture(HitStarsRes.rects[39], HitStarsRes.images[29]);
			MyGUI.Label(HitStarsRes.rects[60], "0", CommonText.str16middleStyles[4]);
		}
		MyGUI.Label(HitStarsRes.rects[56], string.Format(S._("说明：<color={0}>更换装备时星痕会自动传承，不会有任何损失！</color>"), CommonText.strTextColors[7]), CommonText.str16leftStyles[0]);
		// Returning after take-off skips the remaining buttons for this event.
		if (MyGUI.Button(HitStarsRes.rects[6], S._("卸下"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			GUIEvent(3);
			return;
		}
		// During a ten-step run, the button becomes a grey label counting requests sent: 10 - 9 =
		// 1 right after the start, and 10 at the last.
		if (isAutoHitStar)
		{
			Graphics.DrawGrayTexture(HitStarsRes.rects[25], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(HitStarsRes.rects[25], string.Format(S._("第{0}次"), 10 - iAutoHitStarLeftTimes), CommonText.str24middleStyles[10]);
		}
		else if (MyGUI.Button(HitStarsRes.rects[25], S._("烙星10次"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			GUIEvent(2000);
		}
		// The single button stays live during a run and sends one extra request on its own.
		if (MyGUI.Button(HitStarsRes.rects[5], S._("烙星"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			GUIEvent(200);
		}
	}

	/// <summary>
	/// Draws tab 2. Entry 0 of targetEquip.aFengLingAttr holds the attribute waiting to be sealed,
	/// and entries 1 onward are holes, one rects[35]-high row each. A hole shows a lock message, or
	/// its attribute and level with the next upgrade need, plus a seal or upgrade button depending
	/// on whether entry 0 holds an attribute. The bottom panel and buttons switch between gathering
	/// (entry 0 empty) and refining (entry 0 filled).
	/// </summary>
	private void DrawFengLing()
	{
		GUI.DrawTexture(FengLingRes.rects[2], FengLingRes.images[2]);
		if (targetEquip == null || targetEquip.id <= 0)
		{
			return;
		}
		GUI.DrawTexture(FengLingRes.rects[1], FengLingRes.images[1]);
		GUI.DrawTexture(FengLingRes.rects[63], FengLingRes.images[63]);
		GUI.DrawTexture(FengLingRes.rects[4], FengLingRes.images[4]);
		if (targetEquip.texPicture != null)
		{
			GUI.DrawTexture(FengLingRes.rects[4], targetEquip.texPicture);
		}
		if (GUI.Button(FengLingRes.rects[4], string.Empty, CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(4);
		}
		GUI.Label(FengLingRes.rects[31], "Lv." + targetEquip.iPropsLevel + targetEquip.strName, CommonText.str20leftStyles[targetEquip.iQuality]);
		MyGUI.Label(FengLingRes.rects[62], S._("详细属性"), CommonText.str16middleStyles[10]);
		GUI.Label(FengLingRes.rects[36], S._("当前拥有灵气：") + PlayerManager.player.iLingQi, CommonText.str18leftStyles[10]);
		GUI.DrawTexture(FengLingRes.rects[11], FengLingRes.images[1]);
		if (targetEquip.aFengLingAttr != null && targetEquip.aFengLingAttr.Length > 1)
		{
			for (int i = 1; i < targetEquip.aFengLingAttr.Length; i++)
			{
				// Hole i is drawn on row i - 1 because entry 0 is not a hole.
				float rowY = (i - 1) * FengLingRes.rects[35].height;
				if (targetEquip.aFengLingAttr[i] == null)
				{
					continue;
				}
				// A hole that opens above the player's level shows only the required level and
				// skips the rest.
				if (targetEquip.aFengLingAttr[i].iOpenHoleNeedLevel > PlayerManager.player.iLevel)
				{
					GUI.DrawTexture(new Rect(FengLingRes.rects[12].x, FengLingRes.rects[12].y + rowY, FengLingRes.rects[12].width, FengLingRes.rects[12].height), FengLingRes.images[12]);
					string openLevelHint = string.Format(S._("角色达到{0}级开放"), targetEquip.aFengLingAttr[i].iOpenHoleNeedLevel);
					GUI.Label(new Rect(FengLingRes.rects[12].x, FengLingRes.rects[12].y + rowY, FengLingRes.rects[12].width, FengLingRes.rects[12].height), openLevelHint, CommonText.str18middleStyles[7]);
					continue;
				}
				if (targetEquip.aFengLingAttr[i].iType > 0)
				{
					int iLevel = targetEquip.aFengLingAttr[i].iLevel;
					int iMaxLevel = targetEquip.aFengLingAttr[i].iMaxLevel;
					GUI.Label(new Rect(FengLingRes.rects[38].x, FengLingRes.rects[38].y + rowY, FengLingRes.rects[38].width, FengLingRes.rects[38].height), string.Format(S._("等级:<color={0}>{1}/{2}</color>"), CommonText.strTextColors[5], iLevel, iMaxLevel), CommonText.str16leftStyles[9]);
					// Both hints use tables keyed by the hole's current level. A player-level need
					// above the player's level is shown first; only without it is the spirit need
					// shown, and only when it is positive.
					if (EquipmentManager.tableFengLing != null)
					{
						string levelHint = string.Empty;
						if (EquipmentManager.tableFengLing.dicNeedLevel != null && EquipmentManager.tableFengLing.dicNeedLevel.ContainsKey(iLevel))
						{
							int needLevel = EquipmentManager.tableFengLing.dicNeedLevel[iLevel];
							if (needLevel > PlayerManager.player.iLevel)
							{
								levelHint = string.Format(S._("升级需求{0}级"), needLevel);
								GUI.Label(new Rect(FengLingRes.rects[16].x, FengLingRes.rects[16].y + rowY, FengLingRes.rects[16].width, FengLingRes.rects[16].height), levelHint, CommonText.str14leftStyles[7]);
							}
						}
						if (levelHint == string.Empty && EquipmentManager.tableFengLing.dicNeedLingQi != null && EquipmentManager.tableFengLing.dicNeedLingQi.ContainsKey(iLevel))
						{
							int needLingQi = EquipmentManager.tableFengLing.dicNeedLingQi[iLevel];
							if (needLingQi > 0)
							{
								GUI.Label(new Rect(FengLingRes.rects[16].x, FengLingRes.rects[16].y + rowY, FengLingRes.rects[16].width, FengLingRes.rects[16].height), string.Format(S._("升级需求{0}灵气"), needLingQi), CommonText.str14leftStyles[5]);
							}
						}
					}
					GUI.DrawTexture(new Rect(FengLingRes.rects[12].x, FengLingRes.rects[12].y + rowY, FengLingRes.rects[12].width, FengLingRes.rects[12].height), FengLingRes.images[12]);
					string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)targetEquip.aFengLingAttr[i].iType, targetEquip.aFengLingAttr[i].iValue, true, false);
					int iQuality = targetEquip.aFengLingAttr[i].iQuality;
					GUI.Label(new Rect(FengLingRes.rects[46].x, FengLingRes.rects[46].y + rowY, FengLingRes.rects[46].width, FengLingRes.rects[46].height), attrString, CommonText.str18leftStyles[iQuality]);
					// While entry 0 holds an attribute, every opened hole offers a seal button
					// (event 302) instead of an upgrade, with an icon turning 200 degrees per
					// second in the negative direction.
					if (targetEquip.aFengLingAttr[0].iType > 0)
					{
						Rect sealButtonRect = new Rect(FengLingRes.rects[27].x, FengLingRes.rects[27].y + rowY, FengLingRes.rects[27].width, FengLingRes.rects[27].height);
						if (GUI.Button(sealButtonRect, string.Empty, CommonStyle.buttonStyle33))
						{
							iFengLingHole = i;
							GUIEvent(302);
						}
						float angle = (0f - Time.time) * 200f;
						Graphics.DrawRotateTexture(sealButtonRect, angle, FengLingRes.images[8]);
					}
					else if (targetEquip.aFengLingAttr[i].isCanLevelUp)
					{
						Rect levelUpButtonRect = new Rect(FengLingRes.rects[27].x, FengLingRes.rects[27].y + rowY, FengLingRes.rects[27].width, FengLingRes.rects[27].height);
						if (GUI.Button(levelUpButtonRect, string.Empty, CommonStyle.buttonStyle33))
						{
							iFengLingHole = i;
							iFengLingCurSelectLevel = iLevel;
							GUIEvent(303);
						}
						if (Time.time % 1f <= 0.5f)
						{
							GUI.DrawTexture(levelUpButtonRect, FengLingRes.images[7]);
						}
						else
						{
							GUI.DrawTexture(new Rect(levelUpButtonRect.x, levelUpButtonRect.y - levelUpButtonRect.height * 0.1f, levelUpButtonRect.width, levelUpButtonRect.height), FengLingRes.images[7]);
						}
					}
				}
				else
				{
					// An empty hole gets only a seal button, and only while entry 0 holds
					// something; its icon shifts left by 10% of the width during the second half
					// of each second.
					GUI.DrawTexture(new Rect(FengLingRes.rects[12].x, FengLingRes.rects[12].y + rowY, FengLingRes.rects[12].width, FengLingRes.rects[12].height), FengLingRes.images[12]);
					if (targetEquip.aFengLingAttr[0].iType > 0)
					{
						Rect sealButtonRect = new Rect(FengLingRes.rects[27].x, FengLingRes.rects[27].y + rowY, FengLingRes.rects[27].width, FengLingRes.rects[27].height);
						if (GUI.Button(sealButtonRect, string.Empty, CommonStyle.buttonStyle33))
						{
							iFengLingHole = i;
							GUIEvent(302);
						}
						if (Time.time % 1f <= 0.5f)
						{
							GUI.DrawTexture(sealButtonRect, FengLingRes.images[9]);
						}
						else
						{
							GUI.DrawTexture(new Rect(sealButtonRect.x - sealButtonRect.width * 0.1f, sealButtonRect.y, sealButtonRect.width, sealButtonRect.height), FengLingRes.images[9]);
						}
					}
				}
			}
		}
		GUI.DrawTexture(FengLingRes.rects[29], FengLingRes.images[29]);
		Graphics.DrawFlashTexture(FengLingRes.rects[47], FengLingRes.images[47], 3f);
		GUI.DrawTexture(FengLingRes.rects[24], FengLingRes.images[12]);
		// Bottom panel. With a held attribute, it shows that attribute and the spirit that
		// refining would give; otherwise it shows today's gather count and the gold cost, in style
		// 7 when the player's gold is short.
		if (targetEquip.aFengLingAttr != null && targetEquip.aFengLingAttr.Length > 0 && targetEquip.aFengLingAttr[0] != null)
		{
			if (targetEquip.aFengLingAttr[0].iType > 0)
			{
				GUI.Label(FengLingRes.rects[57], strCurGetLingXing, CommonText.str18middleStyles[0]);
				GUI.Label(FengLingRes.rects[58], S._("提炼获得灵气："), CommonText.str18leftStyles[10]);
				GUI.DrawTexture(FengLingRes.rects[10], FengLingRes.images[12]);
				GUI.DrawTexture(FengLingRes.rects[22], CommonTexture2.EconomicIcon[6]);
				GUI.Label(FengLingRes.rects[59], string.Empty + iFengLingGetLingQi, CommonText.str20leftStyles[5]);
			}
			else
			{
				GUI.Label(FengLingRes.rects[58], string.Format(S._("今日已聚灵<color={0}>{1}</color>次"), CommonText.strTextColors[1], EquipmentManager.iJuLingCiShu), CommonText.str16middleStyles[10]);
				GUI.DrawTexture(FengLingRes.rects[10], FengLingRes.images[12]);
				GUI.DrawTexture(FengLingRes.rects[22], FengLingRes.images[22]);
				if (EquipmentManager.iJuLingJinBi > PlayerManager.player.iJinBi)
				{
					GUI.Label(FengLingRes.rects[59], string.Empty + EquipmentManager.iJuLingJinBi, CommonText.str20leftStyles[7]);
				}
				else
				{
					GUI.Label(FengLingRes.rects[59], string.Empty + EquipmentManager.iJuLingJinBi, CommonText.str20leftStyles[5]);
				}
			}
		}
		MyGUI.Label(FengLingRes.rects[56], string.Format(S._("说明：属性品质分<color={0}>绿</color>.<color={1}>蓝</color>.<color={2}>紫</color>.<color={3}>橙</color>.<color={4}>金</color>5等，<color={5}>金色</color>最高。<color={6}>更换装备时封灵属性不会有任何损失！</color>"), CommonText.strTextColors[1], CommonText.strTextColors[2], CommonText.strTextColors[3], CommonText.strTextColors[4], CommonText.strTextColors[5], CommonText.strTextColors[5], CommonText.strTextColors[7]), CommonText.str16leftStyles[0]);
		// The buttons follow the same split as the panel, and the else keeps them from being laid
		// out in an event where take-off was pressed.
		if (MyGUI.Button(FengLingRes.rects[6], S._("卸下"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			GUIEvent(3);
		}
		else if (targetEquip.aFengLingAttr != null && targetEquip.aFengLingAttr.Length > 0 && targetEquip.aFengLingAttr[0] != null)
		{
			// With a held attribute, the ten-step control is only a grey label, and refining asks
			// for confirmation: quality at or above iEnumQuality[3] goes through event 3010, lower
			// quality through 301.
			if (targetEquip.aFengLingAttr[0].iType > 0)
			{
				if (isAutoJuLing)
				{
					Graphics.DrawGrayTexture(FengLingRes.rects[25], CommonStyle.buttonStyle.normal.background);
					MyGUI.Label(FengLingRes.rects[25], string.Format(S._("第{0}次"), 10 - iAutoJuLingLeftTimes), CommonText.str24middleStyles[10]);
				}
				else
				{
					Graphics.DrawGrayTexture(FengLingRes.rects[25], CommonStyle.buttonStyle.normal.background);
					MyGUI.Label(FengLingRes.rects[25], S._("聚灵10次"), CommonText.str24middleStyles[10]);
				}
				if (targetEquip.aFengLingAttr[0].iQuality >= EnumManager.iEnumQuality[3])
				{
					if (MyGUI.Button(FengLingRes.rects[5], S._("提炼"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
					{
						GUIEvent(3010);
					}
				}
				else if (MyGUI.Button(FengLingRes.rects[5], S._("提炼"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
				{
					GUIEvent(301);
				}
			}
			else
			{
				// Gathering mode: one request (300), or a ten-step run (3000) that becomes a grey
				// counter while it lasts.
				if (isAutoJuLing)
				{
					Graphics.DrawGrayTexture(FengLingRes.rects[25], CommonStyle.buttonStyle.normal.background);
					MyGUI.Label(FengLingRes.rects[25], string.Format(S._("第{0}次"), 10 - iAutoJuLingLeftTimes), CommonText.str24middleStyles[10]);
				}
				else if (MyGUI.Button(FengLingRes.rects[25], S._("聚灵10次"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
				{
					GUIEvent(3000);
				}
				if (MyGUI.Button(FengLingRes.rects[5], S._("聚灵"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
				{
					GUIEvent(300);
				}
			}
		}
	}

	/// <summary>
	/// Draws tab 1: the item with its equipped stones across the top, the scrolled package grid, a
	/// description line, and buttons that depend on whether an equipped stone or a package stone is
	/// selected. Clicking an equipped stone sends 400, a package stone 401, and the empty-package
	/// text 406.
	/// </summary>
	private void DrawStones()
	{
		GUI.DrawTexture(StonesRes.rects[2], StonesRes.images[2]);
		if (targetEquip == null || targetEquip.id <= 0)
		{
			return;
		}
		GUI.DrawTexture(StonesRes.rects[1], StonesRes.images[1]);
		GUI.Label(StonesRes.rects[6], "Lv." + targetEquip.iPropsLevel + targetEquip.strName, CommonText.str16leftStyles[targetEquip.iQuality]);
		GUI.DrawTexture(StonesRes.rects[4], StonesRes.images[4]);
		GUI.DrawTexture(StonesRes.rects[32], StonesRes.images[32]);
		GUI.DrawTexture(StonesRes.rects[33], StonesRes.images[32]);
		GUI.DrawTexture(StonesRes.rects[34], StonesRes.images[32]);
		GUI.DrawTexture(StonesRes.rects[61], StonesRes.images[32]);
		if (targetEquip.aStonesAttr != null)
		{
			for (int i = 0; i < targetEquip.aStonesAttr.Length; i++)
			{
				// Equipped stone i is drawn rects[27].width further right; null or empty holes are
				// skipped.
				float slotX = i * StonesRes.rects[27].width;
				if (targetEquip.aStonesAttr[i] == null || targetEquip.aStonesAttr[i].iPropsId <= 0)
				{
					continue;
				}
				if (targetEquip.aStonesAttr[i].texIcon != null)
				{
					GUI.DrawTexture(new Rect(StonesRes.rects[23].x + slotX, StonesRes.rects[23].y, StonesRes.rects[23].width, StonesRes.rects[23].height), targetEquip.aStonesAttr[i].texIcon);
				}
				// Equipped stones are matched by iPropsId, because event 400 builds curSelectStone
				// without setting id; package stones below are matched by id.
				if (isSelectInsert && curSelectStone != null && curSelectStone.iPropsId == targetEquip.aStonesAttr[i].iPropsId)
				{
					GUI.DrawTexture(new Rect(StonesRes.rects[66].x + slotX, StonesRes.rects[66].y, StonesRes.rects[66].width, StonesRes.rects[66].height), StonesRes.images[66]);
				}
				// Levels of 20 and above show a fixed label instead of Lv.n; the package grid uses
				// the same threshold.
				if (targetEquip.aStonesAttr[i].iPropsLevel >= 20)
				{
					MyGUI.Label(new Rect(StonesRes.rects[23].x + slotX, StonesRes.rects[23].y, StonesRes.rects[23].width, StonesRes.rects[23].height), S._("传奇"), CommonText.str18lowerrightStyles[5]);
				}
				else
				{
					MyGUI.Label(new Rect(StonesRes.rects[23].x + slotX, StonesRes.rects[23].y, StonesRes.rects[23].width, StonesRes.rects[23].height), $"Lv.{targetEquip.aStonesAttr[i].iPropsLevel}", CommonText.str18lowerrightStyles[0]);
				}
				if (GUI.Button(new Rect(StonesRes.rects[23].x + slotX, StonesRes.rects[23].y, StonesRes.rects[23].width, StonesRes.rects[23].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
				{
					iSelectStoneIndex = i;
					GUIEvent(400);
				}
				if (targetEquip.aStonesAttr[i].dicAttr == null || targetEquip.aStonesAttr[i].dicAttr.Count <= 0)
				{
					continue;
				}
				GUI.DrawTexture(new Rect(StonesRes.rects[29].x + slotX, StonesRes.rects[29].y, StonesRes.rects[29].width, StonesRes.rects[29].height), StonesRes.images[29]);
				List<string> attrNames = new List<string>();
				List<string> attrValues = new List<string>();
				foreach (KeyValuePair<int, int> attr in targetEquip.aStonesAttr[i].dicAttr)
				{
					attrNames.Add(EnumManager.strEnumAttrName[attr.Key]);
					attrValues.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)attr.Key, attr.Value, false, true));
				}
				// Several attributes rotate once per second. With three, Time.time 7.4 gives 7.4 %
				// 3 = 1.4, so index 1 is shown. Stones without attributes were skipped above, so
				// count is at least 1.
				int count = attrNames.Count;
				int index = (int)(Time.time % count);
				string attrName = attrNames[index];
				string attrValue = attrValues[index];
				GUI.Label(new Rect(StonesRes.rects[28].x + slotX, StonesRes.rects[28].y, StonesRes.rects[28].width, StonesRes.rects[28].height), string.Format("<color={0}>{1}</color>\n+<color={2}>{3}</color>", CommonText.strTextColors[4], attrName, CommonText.strTextColors[1], attrValue), CommonText.str16middleStyles[0]);
			}
		}
		GUI.DrawTexture(StonesRes.rects[31], StonesRes.images[31]);
		if (targetEquip.texPicture != null)
		{
			GUI.DrawTexture(StonesRes.rects[31], targetEquip.texPicture);
		}
		if (GUI.Button(StonesRes.rects[31], string.Empty, CommonStyle.rectEmptyButtonStyle))
		{
			GUIEvent(4);
		}
		MyGUI.Label(StonesRes.rects[36], S._("详细属性"), CommonText.str16middleStyles[10]);
		GUI.DrawTexture(StonesRes.rects[11], StonesRes.images[1]);
		if (aPackageStones != null && aPackageStones.Length > 0)
		{
			GUI.BeginGroup(StonesRes.rects[26]);
			GUI.BeginGroup(new Rect(0f, fSliderY_Stones, StonesRes.rects[26].width, fTotalHeight_Stones));
			// Draws iDrawBGCount slot backgrounds, whole rows of iPerLineCount, so a short package
			// still fills the minimum rows with empty frames.
			for (int j = 0; j < iDrawBGCount; j++)
			{
				// With four per line, slot j is at column j % 4 and row j / 4, so slot 6 lands at
				// column 2 of row 1. Positions are made relative to rects[26], the group origin.
				float columnX = j % iPerLineCount * StonesRes.rects[46].width;
				float rowY = (float)(j - j % iPerLineCount) / (float)iPerLineCount * StonesRes.rects[46].height;
				Rect slotRect = new Rect(StonesRes.rects[10].x - StonesRes.rects[26].x + columnX, StonesRes.rects[10].y - StonesRes.rects[26].y + rowY, StonesRes.rects[10].width, StonesRes.rects[10].height);
				Rect slotLabelRect = new Rect(StonesRes.rects[22].x - StonesRes.rects[26].x + columnX, StonesRes.rects[22].y - StonesRes.rects[26].y + rowY, StonesRes.rects[22].width, StonesRes.rects[22].height);
				GUI.DrawTexture(slotRect, StonesRes.images[10]);
				// Slots past the end of the array get a background only.
				if (j >= aPackageStones.Length)
				{
					continue;
				}
				if (aPackageStones[j] != null)
				{
					GUI.DrawTexture(slotRect, CommonTexture2.PropsColorBGSquare[aPackageStones[j].iQuality]);
					if (aPackageStones[j].texPicture != null)
					{
						GUI.DrawTexture(slotRect, aPackageStones[j].texPicture);
					}
					if (aPackageStones[j].iPropsLevel >= 20)
					{
						MyGUI.Label(slotLabelRect, S._("传奇"), CommonText.str18leftStyles[5]);
					}
					else
					{
						MyGUI.Label(slotLabelRect, $"Lv.{aPackageStones[j].iPropsLevel}", CommonText.str20leftStyles[0]);
					}
					if (aPackageStones[j].iCurStack > 1)
					{
						MyGUI.Label(slotLabelRect, aPackageStones[j].iCurStack.ToString(), CommonText.str20rightStyles[0]);
					}
					if (!aPackageStones[j].isCanBeUse)
					{
						GUI.DrawTexture(slotRect, CommonTexture2.CannotUseSquare);
					}
					// Same IsClick guard as the repair list, so a press the slider does not report
					// as a click leaves the selection unchanged.
					if (GUI.Button(slotRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl_Stones.IsClick)
					{
						iSelectStoneIndex = j;
						GUIEvent(401);
					}
					if (isSelectPackage && curSelectStone != null && curSelectStone.id == aPackageStones[j].id)
					{
						GUI.DrawTexture(slotRect, CommonTexture2.SelectFrameSquare);
					}
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
			GUI.DrawTexture(StonesRes.rects[45], StonesRes.images[45]);
			// The scroll bar is drawn only when the slider reports that it is needed.
			if (sliderControl_Stones.IsNeedDrawBar)
			{
				GUI.Label(sliderControl_Stones.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
			}
		}
		else
		{
			// With no stones, the area becomes a link to the stone store (event 406).
			string text = string.Format(S._("你的背包中没有宝石\n\n<color={0}>点击前往购买</color>"), CommonText.strTextColors[1]);
			GUI.Label(StonesRes.rects[3], text, CommonText.str26middleStyles[0]);
			if (GUI.Button(StonesRes.rects[3], string.Empty, GUIStyle.none))
			{
				GUIEvent(406);
			}
		}
		if (!isSelectInsert && !isSelectPackage)
		{
			MyGUI.Label(StonesRes.rects[13], string.Format(S._("说明：同种颜色的宝石只能镶嵌1颗！<color={0}>更换装备时宝石属性会自动加成给新的装备，没有任何损失！</color>"), CommonText.strTextColors[7]), CommonText.str16leftStyles[0]);
		}
		else
		{
			GUI.Label(StonesRes.rects[13], strCurShowDes, CommonText.str16leftStyles[0]);
		}
		// Equipped stone selected: shows the removal cost with remove (402) and in-place upgrade
		// (405) buttons. The upgrade is greyed when the compose window's main stone already has
		// the same iPropsId, and returning skips the package buttons.
		if (isSelectInsert)
		{
			GUI.DrawTexture(StonesRes.rects[67], StonesRes.images[67]);
			GUI.Label(StonesRes.rects[25], S._("消耗："), CommonText.str22leftStyles[12]);
			GUI.DrawTexture(StonesRes.rects[57], CommonTexture2.EconomicIcon[iRemoveCostMoneyType]);
			if (iRemoveStonesCost > PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iRemoveCostMoneyType))
			{
				GUI.Label(StonesRes.rects[58], string.Empty + iRemoveStonesCost, CommonText.str20leftStyles[7]);
			}
			else
			{
				GUI.Label(StonesRes.rects[58], string.Empty + iRemoveStonesCost, CommonText.str20leftStyles[0]);
			}
			if (MyGUI.Button(StonesRes.rects[5], S._("摘除"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent(402);
			}
			if (composeMainStone != null && curSelectStone != null && composeMainStone.iPropsId == curSelectStone.iPropsId)
			{
				Graphics.DrawGrayTexture(StonesRes.rects[52], CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(StonesRes.rects[52], S._("升级"), CommonText.str24middleStyles[10]);
			}
			else if (MyGUI.Button(StonesRes.rects[52], S._("升级"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent(405);
			}
			return;
		}
		// Package stone selected: upgrade (404) is greyed when the same item, compared by id, is
		// already the compose main stone. Assist upgrade (407) appears only while compose is open
		// and works only when the two levels match, and insert (403) is always offered.
		if (isSelectPackage)
		{
			if (composeMainStone != null && curSelectStone != null && composeMainStone.id == curSelectStone.id)
			{
				Graphics.DrawGrayTexture(StonesRes.rects[52], CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(StonesRes.rects[52], S._("升级"), CommonText.str24middleStyles[10]);
			}
			else if (MyGUI.Button(StonesRes.rects[52], S._("升级"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent(404);
			}
			if (isOpenStoneCompose)
			{
				if (composeMainStone == null || curSelectStone == null || composeMainStone.iPropsLevel != curSelectStone.iPropsLevel)
				{
					Graphics.DrawGrayTexture(StonesRes.rects[7], CommonStyle.buttonStyle35.normal.background);
					MyGUI.Label(StonesRes.rects[7], S._("辅助升级"), CommonText.str24middleStyles[10]);
				}
				else if (MyGUI.Button(StonesRes.rects[7], S._("辅助升级"), CommonStyle.buttonStyle35, default(Color)))
				{
					GUIEvent(407);
				}
			}
			if (MyGUI.Button(StonesRes.rects[53], S._("镶嵌"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent(403);
			}
		}
		else
		{
			Graphics.DrawGrayTexture(StonesRes.rects[52], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(StonesRes.rects[52], S._("升级"), CommonText.str24middleStyles[10]);
			Graphics.DrawGrayTexture(StonesRes.rects[53], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(StonesRes.rects[53], S._("镶嵌"), CommonText.str24middleStyles[10]);
		}
	}

	/// <summary>
	/// Always 0; presses are reported through GUIEvent, which stores the code on the GUI manager.
	/// </summary>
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

	/// <summary>
	/// Handles every press by code. The code is recorded on the GUI manager before any check, so it
	/// is stored even when the press is then ignored because of lost focus, a false input state or
	/// a guide that blocks UI events. Accepted presses play a sound (a tab sound for 0) and run one
	/// branch, which checks durability, level or currency and then asks the equipment, package or
	/// GUI managers to do the work.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		if (!Control.myGuideManager.CanTriggerUiEvent())
		{
			return;
		}
		if (eventType == 0)
		{
			Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
		}
		else
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		}
		// 0: commit the selector's choice and reload stones, which does work only on tab 1.
		if (eventType == 0)
		{
			iStoreSelectGrid = iGridIndex;
			InitStonesFromPackage();
			return;
		}
		if (eventType == 2)
		{
			ChatMainGUI.Instance.InputContent += ChatSystemGUI.RegistPropInfo(targetEquip);
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			return;
		}
		// 3: take off the item at its position, passing -1 as the replacement.
		if (eventType == 3)
		{
			Control.equipmentManager.ChangeEquipment(true, targetEquip.iPosition, -1L);
			return;
		}
		if (eventType == 4)
		{
			PropsInfoGUI pig = new PropsInfoGUI(targetEquip);
			pig.SetMenuBtn(EnumMenu.TakeOffEquip);
			pig.SetMenuBtn(EnumMenu.ShowProps);
			Control.guiManager.OpenGUI(pig);
			return;
		}
		// 100: checks durability above 0, the level from FoundStrengBase and enough silver, in
		// that order; a silver shortage also calls HandleAddYinBi before the tip.
		if (eventType == 100)
		{
			if (targetEquip.iCurNaiJiu <= 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("装备耐久度为0，无法进行强化！"), CommonText.textColors[7]));
				return;
			}
			if (iStrengNeedPlayerLevel > PlayerManager.player.iLevel)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("角色达到{0}级才能继续强化！"), iStrengNeedPlayerLevel), CommonText.textColors[7]));
				return;
			}
			if (iStrengCostYinBi > PlayerManager.player.iYinBi)
			{
				Control.playerManager.HandleAddYinBi();
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("银币不足！"), CommonText.textColors[7]));
				return;
			}
			Control.equipmentManager.StrengthenEquipment(true, targetEquip.iPosition);
		}
		else if (eventType == 200)
		{
			if (targetEquip.iCurNaiJiu <= 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("装备耐久度为0，无法进行烙星！"), CommonText.textColors[7]));
				return;
			}
			if (iHitStarNeedPlayerLevel > PlayerManager.player.iLevel)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("角色达到{0}级才能继续烙星！"), iHitStarNeedPlayerLevel), CommonText.textColors[7]));
				return;
			}
			if (iHitStarsCostYinBi > PlayerManager.player.iYinBi)
			{
				Control.playerManager.HandleAddYinBi();
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("银币不足！"), CommonText.textColors[7]));
				return;
			}
			Control.equipmentManager.HitStars(true, targetEquip.iPosition);
		}
		else if (eventType == 2000)
		{
			if (targetEquip.iCurNaiJiu <= 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("装备耐久度为0，无法进行烙星！"), CommonText.textColors[7]));
				return;
			}
			if (iHitStarNeedPlayerLevel > PlayerManager.player.iLevel)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("角色达到{0}级才能继续烙星！"), iHitStarNeedPlayerLevel), CommonText.textColors[7]));
				return;
			}
			if (iHitStarsCostYinBi > PlayerManager.player.iYinBi)
			{
				Control.playerManager.HandleAddYinBi();
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("银币不足！"), CommonText.textColors[7]));
				return;
			}
			isAutoHitStar = true;
			iAutoHitStarLeftTimes = 9;
			Control.equipmentManager.HitStars(true, targetEquip.iPosition);
		}
		else if (eventType == 201)
		{
			PropsInfoGUI pig = new PropsInfoGUI(hitStarCostProps);
			pig.SetMenuBtn(EnumMenu.PropsDrop);
			Control.guiManager.OpenGUI(pig);
		}
		else if (eventType == 300)
		{
			Control.equipmentManager.EquipJuLing(true, targetEquip.iPosition);
		}
		else if (eventType == 3000)
		{
			isAutoJuLing = true;
			iAutoJuLingLeftTimes = 9;
			Control.equipmentManager.EquipJuLing(true, targetEquip.iPosition);
		}
		else if (eventType == 301)
		{
			string content = string.Format(S._("是否将[{0}]\n\n提炼成{1}点灵气？"), strCurGetLingXing, iFengLingGetLingQi);
			FengLingTiLianQuestion question = new FengLingTiLianQuestion();
			question.SetData(targetEquip.iPosition);
			QuestionGUI questionGUI = new QuestionGUI(content, question);
			Control.guiManager.OpenGUI(questionGUI);
		}
		else if (eventType == 3010)
		{
			string content = string.Format(S._("是否将[{0}]\n\n提炼成{1}点灵气？"), strCurGetLingXing, iFengLingGetLingQi);
			FengLingTiLianQuestion question = new FengLingTiLianQuestion();
			if (Config.listWithOutQuestion.Contains(question.ToString()))
			{
				Config.listWithOutQuestion.Remove(question.ToString());
			}
			question.SetData(targetEquip.iPosition);
			QuestionGUI questionGUI = new QuestionGUI(content, question);
			Control.guiManager.OpenGUI(questionGUI);
		}
		else if (eventType == 302)
		{
			if (targetEquip.iCurNaiJiu <= 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("装备耐久度为0，无法进行封灵！"), CommonText.textColors[7]));
				return;
			}
			FoundFengLingTargetInfo(targetEquip.iPosition, iFengLingHole);
			bool needConfirm = false;
			if (iTargetLingXingType != 0)
			{
				if (iCurGetLingXingType != iTargetLingXingType)
				{
					needConfirm = true;
				}
				if (iCurGetLingXingType == iTargetLingXingType && iCurGetLingXingQuality < iTargetLingXingQuality)
				{
					needConfirm = true;
				}
			}
			if (needConfirm)
			{
				string content = string.Empty;
				if (strTargetLingXing != string.Empty)
				{
					content = string.Format(S._("是否将[{0}]\n\n替换成[{1}]?"), strTargetLingXing, strCurGetLingXing);
				}
				else
				{
					content = string.Format(S._("是否将[{0}]封入该孔中?"), strCurGetLingXing);
				}
				FengLingQuestion question = new FengLingQuestion();
				question.SetData(targetEquip.iPosition, iFengLingHole);
				QuestionGUI questionGUI = new QuestionGUI(content, question, false);
				Control.guiManager.OpenGUI(questionGUI);
			}
			else
			{
				Control.equipmentManager.EquipFengLing(true, targetEquip.iPosition, iFengLingHole);
			}
		}
		else if (eventType == 303)
		{
			if (targetEquip.iCurNaiJiu <= 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("装备耐久度为0，无法进行升级！"), CommonText.textColors[7]));
				return;
			}
			FoundFengLingLevelInfo(iFengLingCurSelectLevel);
			if (iFengLingLevelUpNeedLingQi == 0)
			{
				Control.equipmentManager.LevelUpLingXing(true, targetEquip.iPosition, iFengLingHole);
				return;
			}
			if (PlayerManager.player.iLevel < iFengLingLevelUpNeedLevel)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("升级需求角色达到{0}级！"), iFengLingLevelUpNeedLevel), CommonText.textColors[7]));
				return;
			}
			if (PlayerManager.player.iLingQi < iFengLingLevelUpNeedLingQi)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("升级需求{0}灵气！"), iFengLingLevelUpNeedLingQi), CommonText.textColors[7]));
				return;
			}
			Control.equipmentManager.LevelUpLingXing(true, targetEquip.iPosition, iFengLingHole);
		}
		else if (eventType == 400)
		{
			isSelectInsert = true;
			isSelectPackage = false;
			GetCurShowDes();
			int iStoneLevel = targetEquip.aStonesAttr[iSelectStoneIndex].iPropsLevel;
			FoundRemoveStoneBase(iStoneLevel);
			curSelectStone = new Props();
			curSelectStone.iPropsId = targetEquip.aStonesAttr[iSelectStoneIndex].iPropsId;
			curSelectStone.iPropsLevel = iStoneLevel;
			curSelectStone.strPictureName = targetEquip.aStonesAttr[iSelectStoneIndex].strIcon;
			curSelectStone.strName = targetEquip.aStonesAttr[iSelectStoneIndex].strName;
		}
		else if (eventType == 401)
		{
			ClickPackageStone();
		}
		else if (eventType == 402)
		{
			if (targetEquip.iCurNaiJiu <= 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("装备耐久度为0，无法进行摘除！"), CommonText.textColors[7]));
				return;
			}
			// Hole numbers are 1-based, so index 2 is hole 3; the value is kept for
			// UpdateStonesData.
			iRemoveHole = iSelectStoneIndex + 1;
			Control.equipmentManager.StonesRemoved(true, targetEquip.iPosition, iRemoveHole);
		}
		else if (eventType == 403)
		{
			if (targetEquip.iCurNaiJiu <= 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("装备耐久度为0，无法进行镶嵌！"), CommonText.textColors[7]));
				return;
			}
			iInsertHole = 0;
			insertStone = null;
			if (targetEquip.aStonesAttr != null)
			{
				Props.StonesAttr[] aStonesAttr = targetEquip.aStonesAttr;
				foreach (Props.StonesAttr stonesAttr in aStonesAttr)
				{
					if (stonesAttr != null && stonesAttr.iPropsId <= 0)
					{
						iInsertHole = stonesAttr.iHole;
						break;
					}
				}
			}
			if (iInsertHole == 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该装备已经镶满宝石！"), CommonText.textColors[7]));
			}
			else
			{
				insertStone = aPackageStones[iSelectStoneIndex];
				Control.equipmentManager.InsertStones(true, targetEquip.iPosition, iInsertHole, insertStone.id);
			}
		}
		else if (eventType == 404)
		{
			if (fullGUI == null)
			{
				return;
			}
			if (composeGUI == null)
			{
				composeGUI = new StonesComposeGUI();
				composeGUI.SetMainStone(aPackageStones[iSelectStoneIndex]);
				fullGUI.SetLeftIGUI(composeGUI);
			}
			else
			{
				composeGUI.SetMainStone(aPackageStones[iSelectStoneIndex]);
			}
		}
		else if (eventType == 405)
		{
			if (fullGUI == null)
			{
				return;
			}
			if (composeGUI == null)
			{
				composeGUI = new StonesComposeGUI();
				composeGUI.SetMainStone(curSelectStone, targetEquip.iPosition, iSelectStoneIndex + 1);
				fullGUI.SetLeftIGUI(composeGUI);
			}
			else
			{
				composeGUI.SetMainStone(curSelectStone, targetEquip.iPosition, iSelectStoneIndex + 1);
			}
		}
		else if (eventType == 406)
		{
			StoreBusinessGUI storeGUI = new StoreBusinessGUI(BusinessManager.EnumStoreType.StoneStore);
			Control.guiManager.OpenGUI(storeGUI);
		}
		else if (eventType == 407)
		{
			if (fullGUI != null && composeGUI != null)
			{
				composeGUI.SetStones(aPackageStones[iSelectStoneIndex], true, true);
			}
		}
		else
		{
			// 500 to 504 belong to the repair tab: compose a recipe, view an item, repair with the
			// selected count, or step the count down or up. Both steps recompute iAddNaiJiu as the
			// per-repair gain times the count, so 30 per repair at a count of 3 gives 90.
			if (eventType == 500)
			{
				Control.equipmentManager.FixPropsCompose(true, iCurSelectComposeBianHao);
				return;
			}
			if (eventType == 501)
			{
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, iCurSelectFixComposePropID);
				return;
			}
			if (eventType == 502)
			{
				if (EquipmentManager.curFixCostData != null)
				{
					Control.equipmentManager.FixEquip(true, targetEquip.iPosition, EquipmentManager.curFixCostData.iCurSelectFixTime);
				}
				return;
			}
			if (eventType == 503)
			{
				if (EquipmentManager.curFixCostData != null && EquipmentManager.curFixCostData.iCurSelectFixTime > 1)
				{
					EquipmentManager.curFixCostData.iCurSelectFixTime--;
					iAddNaiJiu = EquipmentManager.curFixCostData.iPerAddNaijiu * EquipmentManager.curFixCostData.iCurSelectFixTime;
				}
				return;
			}
			if (eventType == 504)
			{
				if (EquipmentManager.curFixCostData != null)
				{
					// No upper bound is checked here; DrawFix offers the right arrow only when one
					// more repair is affordable and durability is not full.
					EquipmentManager.curFixCostData.iCurSelectFixTime++;
					iAddNaiJiu = EquipmentManager.curFixCostData.iPerAddNaijiu * EquipmentManager.curFixCostData.iCurSelectFixTime;
				}
				return;
			}
		}
	}

	/// <summary>
	/// Focus applies to the window and to both sliders; gdata must exist, so this belongs between
	/// Init and Free.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if (sliderControl_Stones != null)
		{
			sliderControl_Stones.SetFoucs(ok);
		}
		if (sliderControl_Fix != null)
		{
			sliderControl_Fix.SetFoucs(ok);
		}
	}

	/// <summary>
	/// Switches to package-selection mode for aPackageStones[iSelectStoneIndex]. The index must be
	/// valid for that array, and the stored stone is the array element itself.
	/// </summary>
	private void ClickPackageStone()
	{
		isSelectInsert = false;
		isSelectPackage = true;
		GetCurShowDes();
		curSelectStone = aPackageStones[iSelectStoneIndex];
	}

	/// <summary>
	/// Builds the two-line description shown under the stones: the name and attribute strings in
	/// one colour, then the item description in another. The insert path reads
	/// targetEquip.aStonesAttr and separates attributes with ideographic spaces; the package path
	/// reads baseAttr and joins them with no separator. With neither mode set, strCurShowDes is
	/// left unchanged.
	/// </summary>
	private void GetCurShowDes()
	{
		if (isSelectInsert)
		{
			string attrText = string.Empty;
			if (targetEquip.aStonesAttr[iSelectStoneIndex].dicAttr != null && targetEquip.aStonesAttr[iSelectStoneIndex].dicAttr.Count > 0)
			{
				Dictionary<int, int>.Enumerator enumerator = targetEquip.aStonesAttr[iSelectStoneIndex].dicAttr.GetEnumerator();
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, int> current = enumerator.Current;
					string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)current.Key, current.Value, false, false);
					// Attributes whose text comes back null are left out.
					if (attrString != null)
					{
						attrText = attrText + attrString + "\u3000";
					}
				}
			}
			strCurShowDes = string.Format("<color={0}>{1}\u3000{2}</color>\n<color={3}>{4}</color>", CommonText.strTextColors[4], targetEquip.aStonesAttr[iSelectStoneIndex].strName, attrText, CommonText.strTextColors[14], targetEquip.aStonesAttr[iSelectStoneIndex].strDes);
		}
		else if (isSelectPackage)
		{
			string attrText = string.Empty;
			if (aPackageStones[iSelectStoneIndex].baseAttr != null && aPackageStones[iSelectStoneIndex].baseAttr.Count > 0)
			{
				Dictionary<int, int>.Enumerator enumerator = aPackageStones[iSelectStoneIndex].baseAttr.GetEnumerator();
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, int> current = enumerator.Current;
					string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)current.Key, current.Value, false, false);
					if (attrString != null)
					{
						attrText += attrString;
					}
				}
			}
			strCurShowDes = string.Format("<color={0}>{1}\u3000{2}</color>\n<color={3}>{4}</color>", CommonText.strTextColors[4], aPackageStones[iSelectStoneIndex].strName, attrText, CommonText.strTextColors[14], aPackageStones[iSelectStoneIndex].strDes);
		}
	}

	/// <summary>
	/// Reloads the package stones, but only on tab 1. When an array is already loaded, its icons
	/// are released first, so each GetIcon from the previous load is matched by a FreeIcon.
	/// </summary>
	public void InitStonesFromPackage()
	{
		if (iStoreSelectGrid != 1)
		{
			return;
		}
		if (aPackageStones == null || aPackageStones.Length <= 0)
		{
			LoadStones();
		}
		else
		{
			FreeStonesIcon();
			LoadStones();
		}
	}

	/// <summary>
	/// Replaces curSelectStone. In package mode it also moves iSelectStoneIndex to the slot with
	/// the same positive id, so later insert and upgrade events use that slot; if nothing matches,
	/// the index stays as it was. The description is rebuilt from the index, not from p.
	/// </summary>
	public void UpdateSelectStone(Props p)
	{
		curSelectStone = p;
		if (!isSelectInsert && isSelectPackage && p != null)
		{
			for (int i = 0; i < aPackageStones.Length; i++)
			{
				if (aPackageStones[i] != null && aPackageStones[i].id > 0 && aPackageStones[i].id == p.id)
				{
					iSelectStoneIndex = i;
					break;
				}
			}
		}
		GetCurShowDes();
	}

	/// <summary>
	/// Fetches the package items of the big type at iEnumPropsBigType[2], loads their icons and
	/// sizes the grid.
	/// </summary>
	private void LoadStones()
	{
		List<int> list = new List<int>();
		list.Add(EnumManager.iEnumPropsBigType[2]);
		aPackageStones = Control.packageManager.GetPropsWithBigType(list);
		InitStonesIcon();
		float rowCount = 0f;
		iDrawBGCount = 0;
		// Rows are the stone count divided by iPerLineCount and rounded up, but never fewer than
		// iMinCol. 9 stones give ceil(2.25) = 3 rows and 12 slots, 13 stones give 4 rows and 16
		// slots, and none give 3 rows. The scroll height is rows × rects[46].height.
		if (aPackageStones != null && aPackageStones.Length > 0)
		{
			rowCount = (int)Mathf.Ceil((float)aPackageStones.Length / (float)iPerLineCount);
		}
		if (rowCount < iMinCol)
		{
			rowCount = iMinCol;
		}
		iDrawBGCount = (int)rowCount * iPerLineCount;
		fTotalHeight_Stones = rowCount * StonesRes.rects[46].height;
		// When the compose window is not open, a package stone is always selected after a reload.
		// The manager's current stone is preferred; otherwise slot 0 is used. With an empty array,
		// no stone is selected.
		if (!isOpenStoneCompose && aPackageStones != null && aPackageStones.Length > 0)
		{
			bool foundSelected = false;
			if (Control.packageManager.CurSelectStone != null)
			{
				for (int i = 0; i < aPackageStones.Length; i++)
				{
					if (aPackageStones[i] != null && aPackageStones[i].id == Control.packageManager.CurSelectStone.id)
					{
						foundSelected = true;
						iSelectStoneIndex = i;
						ClickPackageStone();
						break;
					}
				}
			}
			if (!foundSelected)
			{
				iSelectStoneIndex = 0;
				ClickPackageStone();
			}
		}
	}

	/// <summary>
	/// Applies a strengthen outcome: stores the new level in the shared slot for the 1-based
	/// position, recomputes the item's attributes and refreshes the next-step cost. The cost
	/// refresh runs even when the slot could not be updated.
	/// </summary>
	public void UpdateStrengthenData(int position, int strengthenLevel)
	{
		if (EquipmentManager.DressEquipDevelop != null && position > 0 && position <= EquipmentManager.DressEquipDevelop.Length && EquipmentManager.DressEquipDevelop[position - 1] != null)
		{
			EquipmentManager.DressEquipDevelop[position - 1].iCurStreng = strengthenLevel;
			if (targetEquip != null)
			{
				targetEquip.CalCulateTotalAttr(true);
			}
		}
		FoundStrengBase(strengthenLevel);
	}

	/// <summary>
	/// Applies a hit-stars outcome. A failure queues flying text one row above rects[54] in screen
	/// coordinates, or at the origin when there is no host GUI. The slot takes the new level and
	/// rate whatever the outcome, but attributes are recomputed only on success, and the cost
	/// refresh reads the level from targetEquip, not from starsLevl.
	/// </summary>
	public void UpdateHitStarsData(bool isSuccess, int position, int starsLevl, float successRate)
	{
		if (!isSuccess)
		{
			Rect tagetRect = default(Rect);
			if (fullGUI != null && fullGUI.GetGUIData() != null)
			{
				tagetRect.x = fullGUI.GetGUIData().x + HitStarsRes.rects[54].x;
				tagetRect.y = fullGUI.GetGUIData().y + HitStarsRes.rects[54].y - HitStarsRes.rects[54].height;
				tagetRect.width = HitStarsRes.rects[54].width;
				tagetRect.height = HitStarsRes.rects[54].height;
			}
			Graphics.AddStringReadyToFly(S._("装备烙星失败，成功率增加！"), null, tagetRect, 2f, -1, CommonText.str22leftStyles[7]);
		}
		if (EquipmentManager.DressEquipDevelop != null && position > 0 && position <= EquipmentManager.DressEquipDevelop.Length && EquipmentManager.DressEquipDevelop[position - 1] != null)
		{
			EquipmentManager.DressEquipDevelop[position - 1].iCurStarLevel = starsLevl;
			EquipmentManager.DressEquipDevelop[position - 1].fHitStarsRate = successRate;
			if (isSuccess && targetEquip != null)
			{
				targetEquip.CalCulateTotalAttr(true);
			}
		}
		FoundHitStarsBase(targetEquip.iPosition, targetEquip.iCurStarsLevel);
	}

	/// <summary>
	/// Continues a ten-step run. Each call with isCanContinue true while requests remain decrements
	/// the count and sends one more, so after the first request nine such calls send nine more, and
	/// the next call ends the run. A false stops it at once.
	/// </summary>
	public void CheckAutoHitStar(bool isCanContinue)
	{
		if (isCanContinue)
		{
			if (isAutoHitStar)
			{
				if (iAutoHitStarLeftTimes >= 1)
				{
					iAutoHitStarLeftTimes--;
					Control.equipmentManager.HitStars(true, targetEquip.iPosition);
				}
				else
				{
					isAutoHitStar = false;
				}
			}
		}
		else
		{
			isAutoHitStar = false;
		}
	}

	/// <summary>
	/// Refreshes only the owned count, iMaxStack, of the required item from the package.
	/// </summary>
	public void UpdateHitStarsCostPorpsNum()
	{
		if (hitStarCostProps != null)
		{
			hitStarCostProps.iMaxStack = Control.packageManager.GetPropsMoneyCountByID(hitStarCostProps.iPropsId, 1);
		}
	}

	/// <summary>
	/// Mirrors an insert or removal into the shared slot for the 1-based position and clears the
	/// stone selection. An insert writes a new StonesAttr into hole iInsertHole from insertStone's
	/// fields and loads its icon. A removal resets hole iRemoveHole, for holes 1 to 4 only, to an
	/// empty StonesAttr that keeps only the hole number. It returns early when the shared data, the
	/// slot or its stone array is missing.
	/// </summary>
	public void UpdateStonesData(bool isInsert, int position)
	{
		if (EquipmentManager.DressEquipDevelop == null)
		{
			return;
		}
		if (EquipmentManager.DressEquipDevelop[position - 1] == null)
		{
			return;
		}
		if (EquipmentManager.DressEquipDevelop[position - 1].aStones == null)
		{
			return;
		}
		isSelectInsert = false;
		isSelectPackage = false;
		iSelectStoneIndex = 0;
		if (isInsert && insertStone != null)
		{
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1] = new Props.StonesAttr();
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].iHole = iInsertHole;
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].iPropsId = insertStone.iPropsId;
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].iPropsLevel = insertStone.iPropsLevel;
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].strName = insertStone.strName;
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].strIcon = insertStone.strPictureName;
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].texIcon = Resource.GetIcon(insertStone.strPictureName);
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].strDes = insertStone.strDes;
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].dicAttr = insertStone.baseAttr;
		}
		if (!isInsert && iRemoveHole > 0 && iRemoveHole <= 4)
		{
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iRemoveHole - 1] = new Props.StonesAttr();
			EquipmentManager.DressEquipDevelop[position - 1].aStones[iRemoveHole - 1].iHole = iRemoveHole;
		}
	}

	/// <summary>
	/// Switches the window to another item: recomputes its attributes, optionally changes tab (-1
	/// keeps the current one), clears the stone selection and refreshes the strengthen, hit-stars,
	/// FengLing and repair data. A null item changes nothing.
	/// </summary>
	public void SetTargetEquip(Props equip, int iWanToShowIndex = -1)
	{
		if (equip != null)
		{
			targetEquip = equip;
			targetEquip.CalCulateTotalAttr(true);
			if (iWanToShowIndex != -1)
			{
				iStoreSelectGrid = iWanToShowIndex;
				iGridIndex = iWanToShowIndex;
			}
			isSelectInsert = false;
			isSelectPackage = false;
			iSelectStoneIndex = 0;
			FoundStrengBase(targetEquip.iCurStrengLevel);
			FoundHitStarsBase(targetEquip.iPosition, targetEquip.iCurStarsLevel);
			FoundFengLingBase();
			FoundFixEquipCostBase();
		}
	}

	/// <summary>
	/// Loads the cost of the next hit-stars step, level iStarLevel + 1, so at 23 stars row 24 is
	/// read. Values reset to 0 first. The rate comes from the shared slot rather than the table, so
	/// it is set even when the row is missing. An empty placeholder item is created when needed, so
	/// DrawStars always has one to read.
	/// </summary>
	private void FoundHitStarsBase(int iPosition, int iStarLevel)
	{
		iStarLevel++;
		iHitStarsCostYinBi = 0;
		fHitStarAddRate = 0f;
		fHitStarTotalRate = 0f;
		iHitStarNeedPlayerLevel = 0;
		if (hitStarCostProps == null || hitStarCostProps.iPropsId <= 0)
		{
			hitStarCostProps = new Props();
		}
		if (EquipmentManager.DressEquipDevelop != null && iPosition > 0 && iPosition <= EquipmentManager.DressEquipDevelop.Length && EquipmentManager.DressEquipDevelop[iPosition - 1] != null)
		{
			fHitStarTotalRate = EquipmentManager.DressEquipDevelop[iPosition - 1].fHitStarsRate;
		}
		if (EquipmentManager.tableHitStars != null && EquipmentManager.tableHitStars.dicStarsLevel != null && EquipmentManager.tableHitStars.dicStarsLevel.ContainsKey(iStarLevel))
		{
			if (EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel] == null)
			{
				return;
			}
			iHitStarNeedPlayerLevel = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].iNeedPlayerLevel;
			iHitStarsCostYinBi = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].iCostYinBi;
			fHitStarAddRate = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].fFaildAddRate;
			iHitStarCostPropsId = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].iCostPropsID;
			iHitStarCostPropsNum = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].iCostPropsNum;
			// A different required item is requested from the package manager with the HitStarCost
			// type; for the same item, only its needed count is refreshed.
			if (iHitStarCostPropsId != hitStarCostProps.iPropsId)
			{
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.HitStarCost, true, -1L, iHitStarCostPropsId);
			}
			else
			{
				hitStarCostProps.iCurStack = iHitStarCostPropsNum;
			}
		}
	}

	/// <summary>
	/// Stores the item as the hit-stars cost, writing the needed count into iCurStack and the owned
	/// count into iMaxStack; p must not be null, since its fields are written at once.
	/// </summary>
	public void SetHitStarPorps(Props p)
	{
		hitStarCostProps = p;
		hitStarCostProps.iCurStack = iHitStarCostPropsNum;
		hitStarCostProps.iMaxStack = Control.packageManager.GetPropsMoneyCountByID(iHitStarCostPropsId, 1);
	}

	/// <summary>
	/// Reads the row for the next level, current + 1. When that row is missing or null, the cost
	/// and level need stay 0, and event 100 then checks only durability.
	/// </summary>
	private void FoundStrengBase(int iStrengLevel)
	{
		iStrengLevel++;
		iStrengCostYinBi = 0;
		iStrengNeedPlayerLevel = 0;
		if (EquipmentManager.tableStrengthen != null && EquipmentManager.tableStrengthen.dicStrengLevel != null && EquipmentManager.tableStrengthen.dicStrengLevel.ContainsKey(iStrengLevel))
		{
			if (EquipmentManager.tableStrengthen.dicStrengLevel[iStrengLevel] == null)
			{
				return;
			}
			iStrengCostYinBi = EquipmentManager.tableStrengthen.dicStrengLevel[iStrengLevel].iCostYinBi;
			iStrengNeedPlayerLevel = EquipmentManager.tableStrengthen.dicStrengLevel[iStrengLevel].iNeedPlayerLevel;
		}
	}

	/// <summary>
	/// Describes the attribute held in entry 0: its type, quality and quality-coloured text, plus
	/// the spirit that refining gives for that quality. When entry 0 is empty, the quality stays 0
	/// and the lookup uses key 0.
	/// </summary>
	private void FoundFengLingBase()
	{
		iFengLingGetLingQi = 0;
		strCurGetLingXing = string.Empty;
		iCurGetLingXingType = 0;
		iCurGetLingXingQuality = 0;
		if (targetEquip != null && targetEquip.aFengLingAttr != null && targetEquip.aFengLingAttr.Length > 0 && targetEquip.aFengLingAttr[0] != null)
		{
			iCurGetLingXingType = targetEquip.aFengLingAttr[0].iType;
			if (iCurGetLingXingType > 0)
			{
				iCurGetLingXingQuality = targetEquip.aFengLingAttr[0].iQuality;
				string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)iCurGetLingXingType, targetEquip.aFengLingAttr[0].iValue, true, false);
				strCurGetLingXing = $"<color={CommonText.strTextColors[iCurGetLingXingQuality]}>{attrString}</color>";
			}
		}
		if (EquipmentManager.tableFengLing != null && EquipmentManager.tableFengLing.dicQualityLingQi != null && EquipmentManager.tableFengLing.dicQualityLingQi.ContainsKey(iCurGetLingXingQuality))
		{
			iFengLingGetLingQi = EquipmentManager.tableFengLing.dicQualityLingQi[iCurGetLingXingQuality];
		}
	}

	/// <summary>
	/// Level-up needs for a hole's current level; each falls back to 0 when the table or key is
	/// missing.
	/// </summary>
	private void FoundFengLingLevelInfo(int iCurLevel)
	{
		iFengLingLevelUpNeedLingQi = 0;
		iFengLingLevelUpNeedLevel = 0;
		if (EquipmentManager.tableFengLing != null)
		{
			if (EquipmentManager.tableFengLing.dicNeedLingQi != null && EquipmentManager.tableFengLing.dicNeedLingQi.ContainsKey(iCurLevel))
			{
				iFengLingLevelUpNeedLingQi = EquipmentManager.tableFengLing.dicNeedLingQi[iCurLevel];
			}
			if (EquipmentManager.tableFengLing.dicNeedLevel != null && EquipmentManager.tableFengLing.dicNeedLevel.ContainsKey(iCurLevel))
			{
				iFengLingLevelUpNeedLevel = EquipmentManager.tableFengLing.dicNeedLevel[iCurLevel];
			}
		}
	}

	/// <summary>
	/// Describes the attribute already in hole iHole, an index from the DrawFengLing loop; event
	/// 302 uses it to decide whether to confirm.
	/// </summary>
	private void FoundFengLingTargetInfo(int iPosition, int iHole)
	{
		iTargetLingXingType = 0;
		iTargetLingXingQuality = 0;
		strTargetLingXing = string.Empty;
		if (targetEquip != null && targetEquip.aFengLingAttr != null && targetEquip.aFengLingAttr.Length > 0 && targetEquip.aFengLingAttr[iHole] != null)
		{
			iTargetLingXingType = targetEquip.aFengLingAttr[iHole].iType;
			if (iTargetLingXingType > 0)
			{
				iTargetLingXingQuality = targetEquip.aFengLingAttr[iHole].iQuality;
				string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)iTargetLingXingType, targetEquip.aFengLingAttr[iHole].iValue, true, false);
				strTargetLingXing = $"<color={CommonText.strTextColors[iTargetLingXingQuality]}>{attrString}</color>";
			}
		}
	}

	/// <summary>
	/// Advances an automatic gathering run. With type 0 and continue, it stops with a tip once the
	/// reported quality reaches iEnumQuality[3], and otherwise requests EquipLingQiTiLian for the
	/// item. With type 1 and continue, it decrements and requests another EquipJuLing while runs
	/// remain, then stops at 0. A false stops the run, other types are ignored, and continue does
	/// nothing when no run is active.
	/// </summary>
	public void CheckAutoJuLing(int iCheckType, bool isCanContinue, int iQuality)
	{
		if (iCheckType == 0)
		{
			if (isCanContinue)
			{
				if (!isAutoJuLing)
				{
					return;
				}
				if (iQuality >= EnumManager.iEnumQuality[3])
				{
					isAutoJuLing = false;
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获得高品质属性，停止一键聚灵！")));
				}
				else
				{
					Control.equipmentManager.EquipLingQiTiLian(true, targetEquip.iPosition);
				}
			}
			else
			{
				isAutoJuLing = false;
			}
		}
		else
		{
			if (iCheckType != 1)
			{
				return;
			}
			if (isCanContinue)
			{
				if (isAutoJuLing)
				{
					if (iAutoJuLingLeftTimes >= 1)
					{
						iAutoJuLingLeftTimes--;
						Control.equipmentManager.EquipJuLing(true, targetEquip.iPosition);
					}
					else
					{
						isAutoJuLing = false;
					}
				}
			}
			else
			{
				isAutoJuLing = false;
			}
		}
	}

	/// <summary>
	/// Removal cost by stone level. The cost resets to 0, but the money type keeps its previous
	/// value when the level is missing.
	/// </summary>
	public void FoundRemoveStoneBase(int iStoneLevel)
	{
		iRemoveStonesCost = 0;
		if (EquipmentManager.tableRemoveStone != null && EquipmentManager.tableRemoveStone.dicRemoveCost != null && EquipmentManager.tableRemoveStone.dicRemoveCost.ContainsKey(iStoneLevel))
		{
			if (EquipmentManager.tableRemoveStone.dicRemoveCost[iStoneLevel] == null)
			{
				return;
			}
			iRemoveCostMoneyType = EquipmentManager.tableRemoveStone.dicRemoveCost[iStoneLevel].iMoneyType;
			iRemoveStonesCost = EquipmentManager.tableRemoveStone.dicRemoveCost[iStoneLevel].iCost;
		}
	}

	/// <summary>
	/// Picks the repair row matching the item's level and quality and stores it in the shared
	/// EquipmentManager.curFixCostData, writing the owned count, a count of 1 and the per-repair
	/// gain into that list entry. With no break, the last matching row wins; no match leaves null,
	/// and DrawFix then hides the cost section.
	/// </summary>
	public void FoundFixEquipCostBase()
	{
		EquipmentManager.curFixCostData = null;
		iAddNaiJiu = 0;
		if (targetEquip == null || targetEquip.id <= 0 || EquipmentManager.listFixEquipData == null || EquipmentManager.listFixEquipData.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < EquipmentManager.listFixEquipData.Count; i++)
		{
			if (EquipmentManager.listFixEquipData[i] != null && EquipmentManager.listFixEquipData[i].iLevel == targetEquip.iPropsLevel && EquipmentManager.listFixEquipData[i].iQuality == targetEquip.iQuality)
			{
				EquipmentManager.curFixCostData = EquipmentManager.listFixEquipData[i];
				EquipmentManager.curFixCostData.iHaveCount = Control.packageManager.GetPropsMoneyCountByID(EquipmentManager.curFixCostData.iFixPropsID, 1);
				EquipmentManager.curFixCostData.iCurSelectFixTime = 1;
				// The per-repair gain rounds up: a maximum of 200 with fFixRate 0.15 gives 30, and
				// 101 with 0.1 gives ceil(10.1) = 11.
				EquipmentManager.curFixCostData.iPerAddNaijiu = (int)Mathf.Ceil(targetEquip.iMaxNaiJiu * EquipmentManager.curFixCostData.fFixRate);
				iAddNaiJiu = EquipmentManager.curFixCostData.iPerAddNaijiu;
			}
		}
	}

	/// <summary>
	/// Releases each loaded icon by picture name and clears the reference, so a later
	/// InitStonesIcon loads it again.
	/// </summary>
	private void FreeStonesIcon()
	{
		if (aPackageStones == null)
		{
			return;
		}
		for (int i = 0; i < aPackageStones.Length; i++)
		{
			if (aPackageStones[i] != null && aPackageStones[i].texPicture != null)
			{
				Resource.FreeIcon(aPackageStones[i].strPictureName);
				aPackageStones[i].texPicture = null;
			}
		}
	}

	/// <summary>
	/// Loads icons only for stones with a positive id and no texture yet, so repeated calls do not
	/// load twice.
	/// </summary>
	private void InitStonesIcon()
	{
		if (aPackageStones == null || aPackageStones.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < aPackageStones.Length; i++)
		{
			if (aPackageStones[i] != null && aPackageStones[i].id > 0 && aPackageStones[i].texPicture == null)
			{
				aPackageStones[i].texPicture = Resource.GetIcon(aPackageStones[i].strPictureName);
			}
		}
	}

	/// <summary>
	/// Records the id of the GUI paired with this one and turns compose mode on only when that id
	/// is 153. A null relation changes nothing; a relation without data keeps the old id but still
	/// re-evaluates the flag.
	/// </summary>
	public void SetRelationGUI(IGUI relation)
	{
		if (relation == null)
		{
			return;
		}
		if (relation.GetGUIData() != null)
		{
			RelationGUIID = relation.GetGUIData().id;
		}
		if (RelationGUIID == 153)
		{
			isOpenStoneCompose = true;
		}
		else
		{
			isOpenStoneCompose = false;
		}
	}
}
