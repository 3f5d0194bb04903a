/*
 * Shows the player's package as a scrolling grid of item frames, with tabs that filter the items
 * and buttons that raise numbered GUI events. Init builds the layout and either asks the package
 * manager to reload the package or filters the current items at once. SetProps then fixes the
 * frame count and content height. Each frame, Action turns slider input into a vertical offset
 * that ShowWindow applies to the grid. Clicks in ShowWindow all go through GUIEvent. Init must run
 * before Open, and Open before Draw, since ShowWindow reads guiRes and sliderControl without null
 * checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PackageGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private Props[] curShowProps;

	private bool isShowWholePackage;

	private int iPerRow = 4;

	/// <summary>
	/// Minimum number of rows in a filtered view: with iPerRow 4 a filtered tab always shows at
	/// least 20 frames.
	/// </summary>
	private int iMinCol = 5;

	/// <summary>
	/// Index into curShowProps of the clicked frame; -1 means nothing is selected yet.
	/// </summary>
	private int iSelectIndex = -1;

	private int iTotalFrameCount;

	private int startpositionX;

	private int startpositionY;

	/// <summary>
	/// Tab whose items are loaded in curShowProps; iGridIndex is the tab the selection grid shows,
	/// and a mismatch between them raises event 7.
	/// </summary>
	private int iStoreSelectGrid;

	private int iGridIndex;

	private string[] strGridNames;

	private Rect rectFirstFrame;

	private Rect rectFrameSpace;

	private Rect rectFirstNum;

	private IGUI RelationGUI;

	private int RelationGUIID;

	private bool isInLimitTime;

	private ArrangePackageTimeEvent arrangePackageTimeEvent;

	private bool isOpenWareHouse;

	private SliderControl sliderControl;

	private float fSliderY;

	private float fTotalHeight;

	private FullScreenGUI fullGUI;

	/// <summary>
	/// A right-hand window starts at x 660; otherwise the window sits at the origin.
	/// </summary>
	public PackageGUI(bool isRight, int iShowGrid = 0)
	{
		if (isRight)
		{
			this.startpositionX = 660;
			this.startpositionY = 0;
		}
		else
		{
			this.startpositionX = 0;
			this.startpositionY = 0;
		}
		this.RelationGUIID = -1;
		this.iStoreSelectGrid = iShowGrid;
		this.iGridIndex = iShowGrid;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Close()
	{
		this.Free();
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_PackageGUI;
		this.guiRes = new GUIResource("PackageGUI", true, this.startpositionX, this.startpositionY);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.strGridNames = new string[]
		{
			S._("全部"),
			S._("装备"),
			S._("其他")
		};
		this.rectFirstFrame = this.guiRes.rects[3];
		this.rectFirstNum = this.guiRes.rects[20];
		this.rectFrameSpace = this.guiRes.rects[11];
		// When there is no package data, or it is marked stale, the reload is left to the package
		// manager and curShowProps stays null, so ShowWindow draws only the background.
		if (PackageManager.PackageProps == null || PackageManager.isNeedUpdatePackage)
		{
			Control.packageManager.InitPackageData(true, 1, null);
		}
		else
		{
			this.GetPropsByType(this.iStoreSelectGrid);
		}
	}

	public void Open()
	{
		this.gdata.isShow = true;
		this.fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
		GuiData data = new GuiData();
		Rect rect = this.guiRes.rects[37];
		// With a full-screen host, the slider area is shifted by the host's position; otherwise
		// rects[37] is used as is, with an empty GuiData.
		if (this.fullGUI != null && this.fullGUI.GetGUIData() != null)
		{
			data = this.fullGUI.GetGUIData();
			if (data != null)
			{
				rect = new Rect((float)data.x + rect.x, (float)data.y + rect.y, rect.width, rect.height);
			}
		}
		this.sliderControl = new SliderControl(rect, Control.inputManager, data, this.guiRes.rects[10].width, 0);
	}

	private void Free()
	{
		this.RelationGUI = null;
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.sliderControl = null;
		this.FreeIcon();
	}

	private void FreeIcon()
	{
		if (this.curShowProps == null)
		{
			return;
		}
		for (int i = 0; i < this.curShowProps.Length; i++)
		{
			if (this.curShowProps[i] != null && this.curShowProps[i].texPicture != null)
			{
				// Clearing texPicture after freeing means a later FreeIcon call skips this entry
				// rather than freeing the icon again.
				Resource.FreeIcon(this.curShowProps[i].strPictureName);
				this.curShowProps[i].texPicture = null;
			}
		}
	}

	public void Action()
	{
		if (this.gdata == null || !this.gdata.isFocus || this.sliderControl == null)
		{
			return;
		}
		// Runs only while focused, so the scroll offset stays frozen when the window loses focus.
		this.fSliderY = this.sliderControl.SliderUpDown(this.fTotalHeight, 0f, false);
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			this.ShowWindow(this.gdata.id);
		}
	}

	private void ShowWindow(int WindowID)
	{
		GUI.DrawTexture(this.guiRes.rects[2], this.guiRes.images[2]);
		if (this.curShowProps == null)
		{
			return;
		}
		GUI.BeginGroup(this.guiRes.rects[37]);
		// Inner group sized to fTotalHeight and moved by fSliderY, so the frames scroll inside the
		// clipped outer group.
		GUI.BeginGroup(new Rect(0f, this.fSliderY, this.guiRes.rects[37].width, this.fTotalHeight));
		for (int i = 0; i < this.iTotalFrameCount; i++)
		{
			// Column and row from the index, e.g. i = 6 with iPerRow 4 gives column 2, row 1;
			// positions are relative to rects[37] because they are drawn inside its group.
			float frameX = (i % this.iPerRow) * this.rectFrameSpace.width;
			float frameY = ((i - i % this.iPerRow) / this.iPerRow) * this.rectFrameSpace.height;
			Rect frameRect = new Rect(this.rectFirstFrame.x - this.guiRes.rects[37].x + frameX, this.rectFirstFrame.y - this.guiRes.rects[37].y + frameY, this.rectFirstFrame.width, this.rectFirstFrame.height);
			Rect numRect = new Rect(this.rectFirstNum.x - this.guiRes.rects[37].x + frameX, this.rectFirstNum.y - this.guiRes.rects[37].y + frameY, this.rectFirstNum.width, this.rectFirstNum.height);
			GUI.DrawTexture(frameRect, CommonTexture2.PropsBGSquare);
			if (i < this.curShowProps.Length)
			{
				// A slot whose id is zero or less keeps only its background and gets no button.
				if (this.curShowProps[i].id <= 0L)
				{
					continue;
				}
				Graphics.DrawPropsInfo(frameRect, this.curShowProps[i], false);
				// A press counts only when the slider reports IsClick.
				if (GUI.Button(frameRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl.IsClick)
				{
					this.iSelectIndex = i;
					this.GUIEvent(0);
				}
				if (i == this.iSelectIndex)
				{
					GUI.DrawTexture(frameRect, CommonTexture2.SelectFrameSquare);
				}
			}
			else if (this.isShowWholePackage)
			{
				GUI.DrawTexture(frameRect, CommonTexture2.PropsBGLockSquare);
				if (GUI.Button(frameRect, string.Empty, CommonStyle.rectEmptyButtonStyle))
				{
					this.iSelectIndex = i;
					if (this.sliderControl.IsClick)
					{
						this.GUIEvent(1);
					}
				}
				// Highlights every locked slot up to and including the selected one, matching the
				// count that event 1 passes on.
				if (i <= this.iSelectIndex)
				{
					GUI.DrawTexture(frameRect, CommonTexture2.SelectFrameSquare);
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		GUI.DrawTexture(this.guiRes.rects[36], this.guiRes.images[36]);
		if (this.sliderControl.IsNeedDrawBar)
		{
			GUI.Label(this.sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		}
		if (this.sliderControl.isNeedDrawTopShade)
		{
			GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
		}
		if (this.sliderControl.isNeedDrawEndShade)
		{
			GUI.DrawTexture(this.guiRes.rects[21], this.guiRes.images[21]);
		}
		// When the related GUI is the warehouse, its button is drawn greyed and does nothing.
		if (this.isOpenWareHouse)
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[4], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(this.guiRes.rects[4], S._("仓库"), CommonText.str24middleStyles[10], 1f, default(Color));
		}
		else if (MyGUI.Button(this.guiRes.rects[4], S._("仓库"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(2);
		}
		if (MyGUI.Button(this.guiRes.rects[6], S._("出售"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(4);
		}
		if (MyGUI.Button(this.guiRes.rects[25], S._("提炼"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(5);
		}
		// During the arrange cooldown the button does nothing and shows the remaining time while
		// the timer reports any left.
		if (this.isInLimitTime)
		{
			GUI.Button(this.guiRes.rects[5], string.Empty, CommonStyle.buttonStyle21);
			if (this.arrangePackageTimeEvent != null && this.arrangePackageTimeEvent.GetSurplusTime() > 0)
			{
				MyGUI.Label(this.guiRes.rects[5], "(" + this.arrangePackageTimeEvent.GetSurplusTime() + ")", CommonText.str24middleStyles[18], 1f, CommonText.outLineColors[2]);
			}
		}
		else if (MyGUI.Button(this.guiRes.rects[5], S._("整理"), CommonStyle.buttonStyle21, CommonText.outLineColors[2]))
		{
			this.GUIEvent(6);
		}
		if (this.curShowProps != null)
		{
			// GUI.enabled is saved and restored so that disabling the tabs does not affect drawing
			// elsewhere.
			bool enabled = GUI.enabled;
			if (this.gdata != null)
			{
				GUI.enabled = (enabled && this.gdata.isFocus && Control.inputManager.GetState());
			}
			Rect position = new Rect(this.guiRes.rects[17].x, this.guiRes.rects[17].y, this.guiRes.rects[17].width, this.guiRes.rects[17].height * this.strGridNames.Length);
			this.iGridIndex = MyGUI.SelectionGrid(position, this.iGridIndex, this.strGridNames, 1, CommonStyle.buttonStyle3, default(Color));
			GUI.enabled = enabled;
			// A tab change raises event 7 and ends the draw for this frame.
			if (this.iGridIndex != this.iStoreSelectGrid)
			{
				this.GUIEvent(7);
				return;
			}
		}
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
		return this.gdata;
	}

	/// <summary>
	/// The event type is recorded on the manager before any check, so it is stored even when the
	/// window is unfocused, input is off or the guide manager blocks UI events.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		if (!Control.myGuideManager.CanTriggerUiEvent())
		{
			return;
		}
		if (eventType == 7)
		{
			Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
		}
		else
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		}
		// If a stone-compose GUI is open in the host and the item matches big type 2 and second
		// type 1, the item becomes its main stone instead of opening the info window.
		if (eventType == 0)
		{
			if (this.fullGUI != null)
			{
				StonesComposeGUI stonesComposeGUI = (StonesComposeGUI)this.fullGUI.GetGUIByID(GUIDef.GUI_StonesComposeGUI);
				if (stonesComposeGUI != null)
				{
					if (this.curShowProps[this.iSelectIndex].iBigType == EnumManager.iEnumPropsBigType[2] && this.curShowProps[this.iSelectIndex].iSecondType == EnumManager.iEnumBaoShiSecondType[1])
					{
						stonesComposeGUI.SetMainStone(this.curShowProps[this.iSelectIndex], 0, 0);
						return;
					}
				}
			}
			PropsInfoGUI propsInfoGUI = new PropsInfoGUI(this.curShowProps[this.iSelectIndex]);
			Control.guiManager.OpenGUI(propsInfoGUI);
		}
		else if (eventType == 1)
		{
			// Slot positions passed to the expansion are one-based, so index 5 becomes 6.
			int iLoc = this.iSelectIndex + 1;
			Control.packageManager.HandleExpandPackage(EnumManager.iEnumPackage[1], iLoc);
		}
		else if (eventType == 2)
		{
			if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OpenWareHouse))
			{
				if (this.fullGUI != null)
				{
					this.fullGUI.SetLeftIGUI(new WareHouseGUI(0, 0));
				}
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("当前场景无法打开随身仓库！"), CommonText.textColors[7], false));
			}
		}
		else if (eventType == 3)
		{
			if (this.fullGUI != null)
			{
				this.fullGUI.SetLeftIGUI(new PlayerEquipGUI(0, 0));
			}
		}
		else if (eventType == 4)
		{
			Control.guiManager.OpenGUI(new EquipExtractConfigGUI(false));
		}
		else if (eventType == 5)
		{
			Control.guiManager.OpenGUI(new EquipExtractConfigGUI(true));
		}
		else if (eventType == 6)
		{
			Control.packageManager.ArrangePackage(true, 1, null);
			// A 10 is passed to the arrange timer; the button stays locked until
			// SetIsInLimitTime(false) is called.
			this.arrangePackageTimeEvent = new ArrangePackageTimeEvent(10, true);
			this.arrangePackageTimeEvent.SetPackageType(1);
			Control.eventTimerManager.Add(this.arrangePackageTimeEvent);
			this.SetIsInLimitTime(true);
		}
		else if (eventType == 7)
		{
			// Scrolls back to the top before loading the new tab's items, so the offset from the
			// old list is not reused.
			this.sliderControl.SlideToTop();
			this.iStoreSelectGrid = this.iGridIndex;
			this.GetPropsByType(this.iStoreSelectGrid);
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.sliderControl != null)
		{
			this.sliderControl.SetFoucs(ok);
		}
	}

	public IGUI GetRelationGUI
	{
		get
		{
			return this.RelationGUI;
		}
	}

	public void SetRelationGUI(IGUI relation)
	{
		if (relation == null)
		{
			return;
		}
		this.RelationGUI = relation;
		// If the new relation has no GuiData, RelationGUIID keeps its previous value, and the
		// warehouse flag is taken from that.
		if (relation.GetGUIData() != null)
		{
			this.RelationGUIID = relation.GetGUIData().id;
		}
		if (this.RelationGUIID == 102)
		{
			this.isOpenWareHouse = true;
		}
		else
		{
			this.isOpenWareHouse = false;
		}
	}

	public void SetIsInLimitTime(bool isIn)
	{
		this.isInLimitTime = isIn;
	}

	/// <summary>
	/// Releases icons of the old list before replacing it; a null list becomes an empty array, so
	/// later code never sees null here.
	/// </summary>
	public void SetProps(Props[] aProps)
	{
		this.FreeIcon();
		if (aProps == null)
		{
			this.curShowProps = new Props[0];
		}
		else
		{
			this.curShowProps = aProps;
		}
		this.isShowWholePackage = false;
		int frameCount = this.curShowProps.Length;
		// The list counts as the whole package only when its length equals PackageProps.Length.
		// Example: 13 items give padding 4 - 1 = 3, so 16 frames, capped at PackageMaxSize. A
		// length already divisible by 4, such as 16, still adds a full row of 4 locked slots.
		if (PackageManager.PackageProps != null && frameCount == PackageManager.PackageProps.Length)
		{
			this.isShowWholePackage = true;
			int rowPadding = this.iPerRow - this.curShowProps.Length % this.iPerRow;
			frameCount += rowPadding;
			this.iTotalFrameCount = ((frameCount >= PackageManager.PackageMaxSize) ? PackageManager.PackageMaxSize : frameCount);
		}
		else
		{
			// A filtered view is padded to at least iMinCol rows, or rounded up to a full row: 22
			// items become 24 frames.
			this.iTotalFrameCount = this.curShowProps.Length;
			if (this.iTotalFrameCount < this.iMinCol * this.iPerRow)
			{
				this.iTotalFrameCount = this.iMinCol * this.iPerRow;
			}
			else if (this.iTotalFrameCount % this.iPerRow != 0)
			{
				this.iTotalFrameCount += this.iPerRow - this.iTotalFrameCount % this.iPerRow;
			}
		}
		int rowCount = 0;
		rowCount = (int)Mathf.Ceil((float)this.iTotalFrameCount / (float)this.iPerRow);
		// Content height is rows times the frame spacing plus the first frame's offset inside
		// rects[37]; 24 frames give 6 rows.
		this.fTotalHeight = this.rectFrameSpace.height * rowCount + this.rectFirstFrame.y - this.guiRes.rects[37].y;
	}

	/// <summary>
	/// Tab 0 shows the whole package, tab 1 shows big type 1, and tab 2 shows big types 2 to 5; any
	/// other value leaves the state unchanged.
	/// </summary>
	public void GetPropsByType(int iGrid)
	{
		if (iGrid == 0)
		{
			this.iStoreSelectGrid = iGrid;
			this.iGridIndex = iGrid;
			this.SetProps(PackageManager.PackageProps);
		}
		else if (iGrid == 1)
		{
			this.iStoreSelectGrid = iGrid;
			this.iGridIndex = iGrid;
			List<int> bigTypes = new List<int>();
			bigTypes.Add(EnumManager.iEnumPropsBigType[1]);
			Props[] propsWithBigType = Control.packageManager.GetPropsWithBigType(bigTypes);
			this.SetProps(propsWithBigType);
		}
		else if (iGrid == 2)
		{
			this.iStoreSelectGrid = iGrid;
			this.iGridIndex = iGrid;
			List<int> bigTypes = new List<int>();
			bigTypes.Add(EnumManager.iEnumPropsBigType[2]);
			bigTypes.Add(EnumManager.iEnumPropsBigType[3]);
			bigTypes.Add(EnumManager.iEnumPropsBigType[4]);
			bigTypes.Add(EnumManager.iEnumPropsBigType[5]);
			Props[] propsWithBigType = Control.packageManager.GetPropsWithBigType(bigTypes);
			this.SetProps(propsWithBigType);
		}
	}

	public void UpdatePackageShow(bool isNeedUpdateWhole = true)
	{
		// A partial update skips the refresh while tab 2 is shown; every other case reloads the
		// current tab.
		if (!isNeedUpdateWhole && this.iStoreSelectGrid == 2)
		{
			return;
		}
		this.GetPropsByType(this.iStoreSelectGrid);
	}
}
