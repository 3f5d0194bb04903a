/*
 * Draws and drives a tabbed fashion panel with four views chosen by an integer index: two
 * scrolling fashion lists split by type from one FashionDress, a strengthen view, and an
 * identification view. Init builds the resources and base state. InitFashions, usually reached
 * through SetTargetFashion, loads a FashionDress and derives the sorted lists, attribute strings
 * and starting selection. Open then builds the slider, and each frame Action scrolls while Draw
 * renders the current view and the tab grid. Most buttons record an id in a field and raise a
 * numbered event, which GUIEvent dispatches to the fashion, package or GUI managers only while the
 * panel has focus. Try-on previews edit viewElememt, a copy of the player's elements, and
 * ResetWeartestFashion copies the player's entries back into it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FashionStrengthenGUI : IGUI
{
	#region 成员变量
	/// <summary>
	/// Window state shared with the GUI manager. Close sets it to null, and Draw and Action check
	/// for null first, so nothing is drawn or scrolled after Close.
	/// </summary>
	private GuiData gData;
	private GUIResource guiRes;
	private GUIResource guiRes_QH;			//强化相关资源
	/// <summary>
	/// Row height of one list entry and the spacing between list rows. CalcSlide reads the base
	/// values from guiRes again on each call before adding the extra attribute rows, so repeated
	/// calls do not keep growing them.
	/// </summary>
	private float fPerFrameHeight;
	private float fPerFrameSpaceHeight;
	private float fPerAttrHeight;
	
	private GUIResource guiResJD;			//鉴定相关资源
	
	private FullScreenGUI fullGUI;
	
	/// <summary>
	/// Origin offset set by the constructor and passed to all three GUIResource objects, so the
	/// list, strengthen and identification layouts move together.
	/// </summary>
	private int startpositionX;
	private int startpositionY;
	
	public FashionDress targetFashion;			//可强化的时装

    /// <summary>
    /// Props id that events 7 and 200 open in the package viewer. It is set from the material,
    /// lock-cost or base-cost icon that was clicked, just before that event is raised.
    /// </summary>
    private int iCurSelectSuiPianID;
    // ======***----
    //iCurSelectFashionID在外部调用该界面的代码中应用，若该界面修改，请及时同步外部代码
    public int iCurSelectFashionID;
    // ----***======
    private string wearTestModelName;

    /// <summary>
    /// A separate dictionary copied from the player's element map in Init. Try-on edits this copy,
    /// and it is handed to ChangeCharacterElement, so the player's own map is not modified here.
    /// </summary>
    public Dictionary<string, CharacterElement> viewElememt;		//试穿时装对象

	/// <summary>
	/// The view actually drawn. It is compared as a plain int against the EnumSelectGrid values
	/// throughout the file.
	/// </summary>
	private int iCurSelectGrid=0;					//当前表格索引
    /// <summary>
    /// The value returned by the selection grid. When it differs from iCurSelectGrid, Draw raises
    /// event 10, which copies it across and resets the list.
    /// </summary>
    private int iWantoSelectGrid=0;
	/// <summary>
	/// Starts at -1, which matches none of the cases in event 11, so a try-on without a prior click
	/// changes nothing.
	/// </summary>
	private int wearTestPosition = -1;
	
	/// <summary>
	/// The enum values 0 to 3 are the grid indices. GetCurTitle, FashionWindow and CalcSlide test
	/// these numbers directly.
	/// </summary>
	public enum EnumSelectGrid{DuiHuan,JieRi, JianDing, QiangHua}
	/// <summary>
	/// Built with three names, so the grid can only return 0 to 2. Index 3 (QiangHua) is reached
	/// only when it is passed as defaultGrid.
	/// </summary>
	private string[] strGridName;
	private EnumSelectGrid defualtGrid = EnumSelectGrid.DuiHuan;
	
	//按钮的区域
	private Rect[] rectCanDevelop;
	
	/// <summary>
	/// leftfashions holds entries of type 0 and is shown on the JieRi tab. rightfashions holds
	/// entries of type 1 and is shown on the DuiHuan tab. Both stay sorted by id.
	/// </summary>
	private List<Fashions> leftfashions = new List<Fashions>();
	private List<Fashions> rightfashions = new List<Fashions>();
    /// <summary>
    /// Three parallel lists filled together by RefreshFashionsAttr, so index i in each one refers
    /// to the same attribute.
    /// </summary>
    private List<string> listCurAttrName;
    private List<string> listCurAttrValue;
    private List<string> listNextAttrValue;
    private string titleStr;

	/// <summary>
	/// Scrolls the two list tabs. fasionsListTotalHeight is the content height that it scrolls
	/// over, and fasionsListY is the resulting offset applied to the inner drawing group.
	/// </summary>
	private SliderControl fasionsListSlider;
	private float fasionsListTotalHeight = 0.0f;
	private float fasionsListY;
	/// <summary>
	/// Index into whichever list the current tab shows. Event 10 resets it to 0, and the bottom
	/// buttons check it against the list's bounds before using it.
	/// </summary>
	public int selectIndex = 0;
	/// <summary>
	/// Placeholder images per part, used by DrawStrengthen when there is no current dress.
	/// </summary>
	private Texture2D[] fashionGrayTexture;
	private Texture2D currentFashionTexture;

    /// <summary>
    /// Set by a try-on (event 11) and cleared by event 12, so the reset button appears only after a
    /// preview.
    /// </summary>
    private bool isShowResetBtn;
	#endregion
	
	//创建时装界面
	public FashionStrengthenGUI (bool isRight, EnumSelectGrid defaultGrid=EnumSelectGrid.DuiHuan)
	{
		// A right-hand panel is offset 660 units on x. Both choices keep y at 0.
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
		// Only stored here. Init turns it into the starting tab, and SetCurrentIndex uses it to
		// decide whether to search the lists.
		defualtGrid = defaultGrid;
	}
	
	/// <summary>
	/// 设置GUI资源
	/// </summary>
	public void SetGUIResourceList()
	{
		// Registers only guiRes, which Init creates, so this call has to come after Init.
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	/// <summary>
	/// 初始化时装信息
	/// </summary>
	public void Init()
	{
		gData = new GuiData();
		gData.isShow = false;
		gData.id = GUIDef.GUI_FashionStrengthenGUI;
		
		// gData copies its bounds from the loaded resource, so the window rectangle follows the
		// layout data rather than fixed numbers.
		guiRes = new GUIResource("FashionStrengthenGUI", true, startpositionX, startpositionY);
		gData.x = (int)guiRes.ox;
		gData.y = (int)guiRes.oy;
		gData.width = guiRes.width;
		gData.height = guiRes.height;
		
		guiRes_QH = new GUIResource("FashionStrengthenGUI_QH", true, startpositionX, startpositionY);
		guiResJD = new GUIResource("FashionJianDingGUI", true, startpositionX, startpositionY);
		strGridName = new string[]{S._("兑换"), S._("节日"), S._("鉴定")};
		//按钮区域
		rectCanDevelop = new Rect[4];
		rectCanDevelop[0] = guiRes.rects[81];
		rectCanDevelop[1] = new Rect(guiRes.rects[81].x, guiRes.rects[81].y + guiRes.rects[40].height, guiRes.rects[81].width, guiRes.rects[81].height);
		rectCanDevelop[2] = new Rect(guiRes.rects[81].x, guiRes.rects[81].y + guiRes.rects[40].height * 2, guiRes.rects[81].width, guiRes.rects[81].height);
		rectCanDevelop[3] = new Rect(guiRes.rects[81].x, guiRes.rects[81].y + guiRes.rects[40].height * 3, guiRes.rects[81].width, guiRes.rects[81].height);
		
		fPerFrameHeight = guiRes.rects[10].height;
		fPerFrameSpaceHeight = guiRes.rects[83].height;
		fPerAttrHeight = guiRes.rects[7].height;
		
		iCurSelectGrid = (int)defualtGrid;
        iWantoSelectGrid = (int)defualtGrid;
		// The order of this array is the order of the switch cases in DrawStrengthen: hat, cloth,
		// luckyCloud, weapon, wing.
		fashionGrayTexture = new Texture2D[5];
		fashionGrayTexture[0] = guiRes_QH.images[91];
		fashionGrayTexture[1] = guiRes_QH.images[93];
		fashionGrayTexture[2] = guiRes_QH.images[94];
		fashionGrayTexture[3] = guiRes_QH.images[92];
		fashionGrayTexture[4] = guiRes_QH.images[85];
		// targetFashion is public, so it can be assigned before Init. In that case the lists and
		// attributes are prepared here, before viewElememt exists.
		if (targetFashion != null) 
		{
			InitFashions(targetFashion);
		}
		viewElememt = new Dictionary<string, CharacterElement>(PlayerManager.player.element);
        // Runs on every Init, after the preview copy is taken.
        Control.fashionManager.CalculateIdentifNewHave();
	}

	/// <summary>
	/// Maps the tab index to a title: 0 DuiHuan, 1 JieRi, 3 QiangHua, 2 JianDing. Any other value
	/// falls back to a generic title.
	/// </summary>
	public string GetCurTitle() 
	{
	    if (iCurSelectGrid == 0) 
		{
			return S._("时装 · 兑换");
		}
		else if (iCurSelectGrid == 1)
		{
		    return S._("时装 · 节日");
		}
		else if (iCurSelectGrid == 3)
		{
		    return S._("时装 · 强化");
		}
		else if (iCurSelectGrid == 2)
		{
		    return S._("时装 · 鉴定");
		}
		
		return S._("标题");
	}

	public void InitFashions(FashionDress show) 
	{

        // A null argument logs an error and keeps the current fashion and lists unchanged.
        if (show == null)
        {
            Debuger.LogError("—————————————Null");
            return;
        }
        //在初始化之前先释放资源
	    if (targetFashion != null && targetFashion.fashionList != null) 
		{
		    if (targetFashion.fashionList.Count > 0)
		    {
		        int i = 0;
		        for (; i<targetFashion.fashionList.Count; i++)
		        {
		            Resource.FreeIcon(targetFashion.fashionList[i].cailiao_icon);
		            UnityEngine.GameObject.Destroy(targetFashion.fashionList[i].icon_graytex);
		            targetFashion.fashionList[i].icon_graytex = null;
		            Resource.FreeIcon(targetFashion.fashionList[i].icon);
		        }
		    }
		    targetFashion = null;
		    leftfashions.Clear();
		    rightfashions.Clear();
		}
		
		targetFashion = show;
		if (targetFashion.dress != null) {
		    targetFashion.dress.iconDress = Resource.GetIcon(targetFashion.dress.icon, 1, 1);
		}
		// Loads three textures per entry: the color icon, a gray copy made from the same icon, and
		// the material icon. The row drawers pick one of the first two depending on hecheng_falg.
		if (targetFashion.fashionList != null)
		{
            foreach (Fashions cloth in targetFashion.fashionList)
            {
                cloth.icon_shizhuang = Resource.GetIcon(cloth.icon, 1, 1);	//时装图片
                cloth.icon_graytex = Utils.Color2Gray(Resource.GetIcon(cloth.icon, 1, 1));	//时装图片
                cloth.icon_cailiao = Resource.GetIcon(cloth.cailiao_icon, 1, 1);	//时装所需材料图片
            }
		}
		
		// The order matters. SetCurrentIndex searches the lists that RefreshFashionList builds,
		// and CalcSlide uses their counts.
		RefreshFashionList();
		RefreshFashionsAttr();
		SetCurrentIndex();
		// Called last, once targetFashion points at the new fashion.
		Control.fashionManager.UpdateFashionCaiLiaoCount(targetFashion);
	}

	/// <summary>
	/// 刷新 时装属性显示
	/// </summary>
	public void RefreshFashionsAttr()
	{
        Debuger.Log("--->进入刷新属性");
		// On a null fashion or attribute map, this returns before the three lists are replaced, so
		// the strengthen and identification views keep showing the previous values.
		if (targetFashion == null) {
			return;
		}
		if (targetFashion.fashoinAttr == null) 
		{
			return;
		}
        // New lists are built on each call, so a refresh never appends to old results.
        listCurAttrName = new List<string>();
		listCurAttrValue = new List<string>();
		listNextAttrValue = new List<string>();
		foreach (KeyValuePair<int, FashionManager.FashoinAttr> attr in targetFashion.fashoinAttr )
		{
			string attrName = string.Empty;
			// An attribute key with no entry in strEnumAttrName gets an empty name, but its two
			// value strings are still added, which keeps the three lists the same length.
			if (EnumManager.strEnumAttrName.ContainsKey(attr.Key)) 
			{
			    attrName = "" + EnumManager.strEnumAttrName[attr.Key] + "：";
			}
			
			string attrCurValue = EnumManager.GetAttrString((EnumManager.EnumAttrType)attr.Key, attr.Value.curentValue, true, true);
			string attrNextValue = EnumManager.GetAttrString((EnumManager.EnumAttrType)attr.Key, attr.Value.nextLevelValue, true, true);

			listCurAttrName.Add(attrName);
			listCurAttrValue.Add(attrCurValue);
			listNextAttrValue.Add(attrNextValue);
		}
	}
	
	//刷新时装列表
	public void RefreshFashionList() 
	{
	    // Clears both lists, then splits the entries by type. Type 0 goes left and type 1 goes
	    // right, and any other type is left out of both tabs.
	    if (leftfashions != null)
	    {
	        leftfashions.Clear();
	    }
	    if (rightfashions != null)
	    {
	        rightfashions.Clear();
	    }
		if (targetFashion.fashionList != null)
		{
            foreach (Fashions f in targetFashion.fashionList)
            {
                if (f.type == 0)
                {
                    leftfashions.Add(f);
                    // Sorting after each add keeps the list in ascending id order at every step.
                    leftfashions.Sort(SortFashionList);
                }
                else if (f.type == 1)
                {
                    rightfashions.Add(f);
                    rightfashions.Sort(SortFashionList);
                }
            }
		}
	}
	
	/// <summary>
	/// Computes the scroll height of the list for the current tab. Tabs 2 and 3 leave
	/// fasionsListTotalHeight unchanged.
	/// </summary>
	public void CalcSlide() 
	{
        Debuger.Log("计算时装列表的高度");
		if (guiRes != null) 
		{
			int iAttrRow = 0;
			fPerFrameHeight = guiRes.rects[10].height;
			fPerFrameSpaceHeight = guiRes.rects[83].height;
			
			if (targetFashion != null) 
			{
				// Extra attribute rows are needed when a fashion has more than two attributes, two
				// per row. For example, iMaxAttrCount 5 gives ceil(3 / 2) = 2 rows, and 2 gives 0.
				// Both the frame and its spacing grow by that many attribute heights.
				iAttrRow = Mathf.CeilToInt((targetFashion.iMaxAttrCount - 2) / (float)2);
				fPerFrameSpaceHeight += iAttrRow * fPerAttrHeight;
				fPerFrameHeight += iAttrRow * fPerAttrHeight;
			}
			// The DuiHuan tab scrolls the right list and the JieRi tab scrolls the left list. For
			// example, 4 entries with a spacing of 120 give a height of 480.
			if (iCurSelectGrid == 0) 	//兑换列表
			{
				fasionsListTotalHeight = rightfashions.Count * fPerFrameSpaceHeight;
			}
			else if (iCurSelectGrid == 1)	//节日列表
			{
				fasionsListTotalHeight = leftfashions.Count * fPerFrameSpaceHeight;
			}
		}
		Debuger.Log("计算时装列表的高度:" + fasionsListTotalHeight);
	}
	
	//初始化当前是第几个时装
	private void SetCurrentIndex() 
	{
		// Picks the tab and row that show the currently worn dress. This only happens when the
		// panel opened on one of the two list tabs.
		if (defualtGrid != EnumSelectGrid.DuiHuan && defualtGrid != EnumSelectGrid.JieRi) 
		{
			return;
		}
		
		if (targetFashion == null) 
		{
			return;
		}
		// With no dress, or a dress id of 0 or below, the first row of the current tab is
		// selected.
		if (targetFashion.dress == null || targetFashion.dress.id <= 0) 		//当前没有时装
		{
			selectIndex = 0;
			CalcSlide();
			return;
		}
		
		// The left list is searched first, and a match switches to the JieRi tab. A match in the
		// right list switches to DuiHuan. If neither list holds the id, the tab, the row and the
		// scroll height are left as they were.
		if (leftfashions != null && leftfashions.Count > 0) 
		{
            for (int i = 0; i < leftfashions.Count; i++)
            {
                if (leftfashions[i].id == targetFashion.dress.id)
                {
                    iCurSelectGrid = (int)EnumSelectGrid.JieRi;
                    iWantoSelectGrid = iCurSelectGrid;
                    selectIndex = i;
                    CalcSlide();
                    return;
                }
            }
		}
		
		if (rightfashions != null && rightfashions.Count > 0) 
		{
            for (int i = 0; i < rightfashions.Count; i++)
            {
                if (rightfashions[i].id == targetFashion.dress.id)
                {
                    iCurSelectGrid = (int)EnumSelectGrid.DuiHuan;
                    iWantoSelectGrid = iCurSelectGrid;
                    selectIndex = i;
                    CalcSlide();
                    return;
                }
            }
		}
	}

    /// <summary>
    /// Comparison for List.Sort. A null entry sorts before any non-null entry, and two nulls are
    /// equal. Otherwise entries sort by ascending id, so ids 3 and 7 return -1.
    /// </summary>
    private static int SortFashionList(Fashions a, Fashions b) 
	{
		if (a == null)
		{
			if (b == null) 
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		
		if (b == null) 
		{
			return 1;
		}
		
		int i = a.id.CompareTo(b.id);
		
		return i;
	}

    

    /// <summary>
    /// 设置GUI启用
    /// </summary>
    public void Open()
    {
        // Needs Init first, because both the slider and CalcSlide read guiRes.rects.
        gData.isShow = true;
        InitSlider2(iCurSelectGrid);
        CalcSlide();
    }
	
	private void InitSlider2(int iIndex) 
	{
		// The slider area is rects[41] shifted by the full-screen GUI's origin. If that GUI or its
		// data cannot be found, no slider is created.
		fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
		GuiData fathGUI = new GuiData();
		
		if (fullGUI != null && fullGUI.GetGUIData() != null) 
		{
		    fathGUI = fullGUI.GetGUIData();
		    if (fathGUI != null)
		    {
		        fasionsListSlider = new SliderControl(new Rect(guiRes.rects[41].x + fathGUI.x, guiRes.rects[41].y + fathGUI.y, guiRes.rects[41].width, guiRes.rects[41].height), Control.inputManager, fathGUI, guiRes.rects[17].width, 0);
		    }
		}
	}
	
    /// <summary>
    /// 设置GUI 禁用
    /// </summary>
    public void Close()
    {
        // Frees guiRes and the slider and sets both lists to null. It also empties viewElememt.
        gData.isShow = false;
		gData = null;
		
		if (guiRes != null) 
		{
			guiRes.Free();
			guiRes = null;
		}
		if (fasionsListSlider != null) 
		{
			fasionsListSlider.Free();
			fasionsListSlider = null;
		}
		
		leftfashions = null;
		rightfashions = null;
        viewElememt.Clear();
		
		Debuger.LogError("关闭时装界面");
    }
	
	public void Action() 
	{
	    // Each frame while focused on a list tab, converts input into a new scroll offset. Draw
	    // later uses it as the y of the inner group.
	    if (fasionsListSlider != null && gData != null && gData.isFocus)
	    {
	        if (iCurSelectGrid == 0 || iCurSelectGrid == 1)
	        {
	                fasionsListY = fasionsListSlider.SliderUpDown(fasionsListTotalHeight, 0, false);
	        }
	    }
	}
	
    /// <summary>
    /// 绘制GUI
    /// </summary>
    public void Draw()
    {
		if (gData != null && gData.isShow) 
		{
			GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
			
			FashionWindow();
			
			bool old = GUI.enabled;
			// The tab grid is interactive only if GUI was already enabled, the panel has focus,
			// and the input manager reports a true state. The previous enabled flag is restored
			// right after.
			GUI.enabled = old && gData.isFocus && Control.inputManager.GetState();
			// One column holding every tab name, so its height is the tab height times the number
			// of names.
			Rect r = new Rect(guiRes.rects[40].x, guiRes.rects[40].y, guiRes.rects[40].width, guiRes.rects[40].height * strGridName.Length);
			iWantoSelectGrid = MyGUI.SelectionGrid(r, iWantoSelectGrid, strGridName, 1, CommonStyle.buttonStyle3, default(Color));
			GUI.enabled = old;
			
			// A new tab choice raises event 10 and returns. The view switches on the next frame,
			// and the badges below are skipped for this one.
			if (iCurSelectGrid != iWantoSelectGrid) {
				GUIEvent(10);
				return;
			}
            // These badges mark the DuiHuan and JianDing tab buttons when the fashion reports
            // something is available there.
            if (targetFashion != null)
            {
                if (targetFashion.isCanHeCheng)
                {
                    GUI.DrawTexture(rectCanDevelop[0], guiRes.images[81]);
                }
                if (targetFashion.isCanJianDing)
                {
                    GUI.DrawTexture(rectCanDevelop[2], guiRes.images[81]);
                }
            }
		}
    }
	
	private void FashionWindow() 
	{
		if (targetFashion == null) 
		{
			return;
		}
		
	    // Dispatches by tab index to the matching drawer. Both list tabs share the same framed
	    // background and a note below it.
	    if (iCurSelectGrid == 0)
	    {
			Graphics.DrawTextureWithPixBorder(guiRes.rects[9], guiRes.images[9], 20);
			DrawDuiHuan();
			GUI.Label(guiRes.rects[8], S._("说明：所有已兑换的时装属性，将会累加到角色身上，与装备哪一件无关。"),CommonText.str16leftStyles[0]);
	    }
	    else if (iCurSelectGrid == 1)
	    {
			Graphics.DrawTextureWithPixBorder(guiRes.rects[9], guiRes.images[9], 20);
			DrawJieRi();
            GUI.Label(guiRes.rects[8], S._("说明：所有未过期的节日时装属性，将会累加到角色身上，与装备哪一件无关。"),CommonText.str16leftStyles[0]);
	    }
	    else if (iCurSelectGrid == 3)	//强化
	    {
			DrawStrengthen();
	    }
        else if (iCurSelectGrid == 2)
        {
            DrawJianDing();
        }
		
		// The scroll bar and the top and bottom shade images come from the slider's state. The
		// shades are drawn only on the two list tabs.
		if (fasionsListSlider.IsNeedDrawBar)
		{
			MyGUI.Label(fasionsListSlider.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		} 

		if (iCurSelectGrid == 0 || iCurSelectGrid == 1) 
		{
			if (fasionsListSlider.isNeedDrawTopShade) 
			{
				GUI.DrawTexture(guiRes.rects[89], guiRes.images[89]);
			}
			
			if (fasionsListSlider.isNeedDrawEndShade) 
			{
				GUI.DrawTexture(guiRes.rects[90], guiRes.images[90]);
			}
		}
	}
	
	private void DrawDuiHuan() {
		titleStr = S._("兑换·");
		if (rightfashions != null && rightfashions.Count > 0)
		{
		    // The outer group clips to the list area. The inner group is moved up by the scroll
		    // offset and is tall enough for every row.
		    GUI.BeginGroup(guiRes.rects[41]);
		    GUI.BeginGroup(new Rect(0, fasionsListY, guiRes.rects[41].width, fasionsListTotalHeight));
		    for (int j = 0; j < rightfashions.Count; j++)
		    {
                // tx turns absolute layout rects into coordinates local to the group, and ty moves
                // each row down by one spacing step. For example, with rects[41] at (100, 80),
                // rects[10] at (110, 90) and a spacing of 120, row 2 is drawn at (10, 250).
                float tx = 0 - guiRes.rects[41].x;
                float ty = 0 - guiRes.rects[41].y + j * fPerFrameSpaceHeight;
		        Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[10].x + tx, guiRes.rects[10].y + ty, guiRes.rects[10].width, fPerFrameHeight), guiRes.images[10], 30);		//黄色长条
				GUI.DrawTexture(new Rect(guiRes.rects[16].x + tx, guiRes.rects[16].y + ty, guiRes.rects[16].width, guiRes.rects[16].height), guiRes.images[16]);		//时装头像标签
		         GUI.DrawTexture(new Rect(guiRes.rects[15].x + tx, guiRes.rects[15].y + ty, guiRes.rects[15].width, guiRes.rects[15].height), guiRes.images[15]);		//时装label类
		        MyGUI.Label(new Rect(guiRes.rects[25].x + tx, guiRes.rects[25].y + ty, guiRes.rects[25].width, guiRes.rects[25].height), rightfashions[j].name, CommonText.str20middleStyles[rightfashions[j].pinzhi]);
                // hecheng_falg 1 or 2 shows the color icon and, for the worn dress, an extra
                // label. Value 0 shows the gray icon with either a level requirement or a material
                // count. Any other value draws neither branch.
                if (rightfashions[j].hecheng_falg == 1 || rightfashions[j].hecheng_falg == 2)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[16].x + tx, guiRes.rects[16].y + ty, guiRes.rects[16].width, guiRes.rects[16].height), CommonTexture2.PropsColorBGSquare[rightfashions[j].pinzhi]);		//图片背景框
                    GUI.DrawTexture(new Rect(guiRes.rects[16].x + tx, guiRes.rects[16].y + ty, guiRes.rects[16].width, guiRes.rects[16].height), rightfashions[j].icon_shizhuang);	//时装形象图片
                    if (rightfashions[j].id == targetFashion.dress.id) 
		            {
                        GUI.Label(new Rect(guiRes.rects[86].x + tx, guiRes.rects[86].y + ty, guiRes.rects[86].width, guiRes.rects[86].height), S._("当前装备"), CommonText.str20middleStyles[1]);	//该时装是否为角色当前正在使用的时装
		            }
                }
                else if (rightfashions[j].hecheng_falg == 0)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[16].x + tx, guiRes.rects[16].y + ty, guiRes.rects[16].width, guiRes.rects[16].height), CommonTexture2.PropsColorBGSquare[rightfashions[j].pinzhi]);		//图片背景框
                    GUI.DrawTexture(new Rect(guiRes.rects[16].x + tx, guiRes.rects[16].y + ty, guiRes.rects[16].width, guiRes.rects[16].height), rightfashions[j].icon_graytex);	//时装形象图片
                    // When the player's level is below juese_dengji, only the level requirement is
                    // shown, and the material icon and count are hidden.
                    if (rightfashions[j].juese_dengji > PlayerManager.player.iLevel) 
		            {
		                GUI.Label(new Rect(guiRes.rects[86].x + tx, guiRes.rects[86].y + ty, guiRes.rects[86].width, guiRes.rects[86].height), string.Format(S._("需求角色达到<color={0}>{1}</color>级"), CommonText.strTextColors[7], rightfashions[j].juese_dengji), CommonText.str20middleStyles[10]);
                    }
                    else 
		            {//兑换条件：<素材图标>1/1
		                GUI.Label(new Rect(guiRes.rects[26].x + tx, guiRes.rects[26].y + ty, guiRes.rects[26].width, guiRes.rects[26].height), S._("兑换条件: "), CommonText.str18middleStyles[16]);
		                GUI.DrawTexture(new Rect(guiRes.rects[80].x + tx, guiRes.rects[80].y + ty, guiRes.rects[80].width, guiRes.rects[80].height), CommonTexture2.PropsColorBGSquare[rightfashions[j].cailiao_pinzhi]);	//时装材料边框
				        GUI.DrawTexture(new Rect(guiRes.rects[80].x + tx, guiRes.rects[80].y + ty, guiRes.rects[80].width, guiRes.rects[80].height), rightfashions[j].icon_cailiao);	//时装材料icon
                        if (GUI.Button(new Rect(guiRes.rects[80].x + tx, guiRes.rects[80].y + ty, guiRes.rects[80].width, guiRes.rects[80].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
				        {
				            // Row and icon clicks take effect only while the slider reports
				            // IsClick.
				            if (fasionsListSlider.IsClick)
				            {
				                iCurSelectSuiPianID = rightfashions[j].cailiao_id;
				                GUIEvent(7);	//查看碎片属性界面		
				            }
				        }
						// Shows owned over required material, such as 3/5. The style changes when
						// the owned count is below the requirement.
						if (rightfashions[j].cailiao_zongshuliang < rightfashions[j].cailiao_shuliang) 
						{
				            GUI.Label(new Rect(guiRes.rects[27].x + tx, guiRes.rects[27].y + ty, guiRes.rects[27].width, guiRes.rects[27].height), string.Format("{0}/{1}", rightfashions[j].cailiao_zongshuliang, rightfashions[j].cailiao_shuliang), CommonText.str16middleStyles[7]);
						}
						else 
						{
				            GUI.Label(new Rect(guiRes.rects[27].x + tx, guiRes.rects[27].y + ty, guiRes.rects[27].width, guiRes.rects[27].height), string.Format("{0}/{1}", rightfashions[j].cailiao_zongshuliang, rightfashions[j].cailiao_shuliang), CommonText.str16middleStyles[16]);
						}
				        
                    }
					// The badge is drawn only when both the material count and the level are met.
					// Its x is right-aligned inside the icon: an icon at 20 with width 80 and a
					// badge of width 24 puts the badge at 76.
					if (rightfashions[j].cailiao_zongshuliang >= rightfashions[j].cailiao_shuliang && PlayerManager.player.iLevel >= rightfashions[j].juese_dengji) 
					{
						GUI.DrawTexture(new Rect(guiRes.rects[16].x + tx + guiRes.rects[16].width - guiRes.rects[81].width, guiRes.rects[16].y + ty, guiRes.rects[81].width, guiRes.rects[81].height), guiRes.images[81]);	//可以兑换的图标
					}
                }
		        
                // Attributes are laid out in two columns. Entry i goes to column i % 2 and row (i
                // - i % 2) / 2, so i = 3 lands in column 1, row 1.
                if (rightfashions[j].listAttrs != null)
                {//属性排版2行列
                    Rect r1 = new Rect(guiRes.rects[7].x + tx, guiRes.rects[7].y + ty, guiRes.rects[7].width, guiRes.rects[7].height);
                    for (int i = 0; i < rightfashions[j].listAttrs.Count; i++)
                    {
                        float fx = (i % 2) * guiRes.rects[7].width;
                        float fy = (i - (i % 2)) / 2 * guiRes.rects[7].height;
                        GUI.Label(new Rect(r1.x + fx, r1.y + fy, r1.width, r1.height), rightfashions[j].listAttrs[i], CommonText.str16leftStyles[16]);
                    }
                }
				// A transparent button covers the whole row, so clicking anywhere on it selects
				// that row. The highlight frame is then drawn over the selected row.
				if (GUI.Button(new Rect(guiRes.rects[10].x + tx, guiRes.rects[10].y + ty, guiRes.rects[10].width, fPerFrameHeight), string.Empty, CommonStyle.rectEmptyButtonStyle))
				{
				    if (fasionsListSlider.IsClick)
				    {
				        selectIndex = j;
				    }
				}

		        if (selectIndex != -1 && selectIndex == j)
		        {
		            Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[10].x + tx, guiRes.rects[10].y + ty, guiRes.rects[10].width, fPerFrameHeight), guiRes.images[11], 10);
		        }
		    }
		    GUI.EndGroup();
		    GUI.EndGroup();
		    GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);	//分割线
		}
	    // The bottom buttons act on the selected row, and the bounds check skips them when the
	    // list is empty or selectIndex is out of range.
	    if (rightfashions != null && rightfashions.Count > 0 && selectIndex >= 0 && selectIndex < rightfashions.Count)
	    {
            iCurSelectFashionID = rightfashions[selectIndex].id;
            if (rightfashions[selectIndex].hecheng_falg == 1 || rightfashions[selectIndex].hecheng_falg == 2)
            {
                // A row that is already worn offers unequip (event 6), and any other row of this
                // kind offers equip (event 2).
                if (iCurSelectFashionID == targetFashion.dress.id)
                {//卸下时装
                    if (MyGUI.Button(guiRes.rects[14], S._("卸下"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GUIEvent(6);
                    }
                }
                else if (MyGUI.Button(guiRes.rects[14], S._("装备"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                {//装备时装
                    GUIEvent(2);
                }
                
            }
            else if (rightfashions[selectIndex].hecheng_falg == 0)
            {
                // A disabled look is made from a gray background, a label and a transparent
                // button. A click does not act; it raises event 105, which only shows a tip.
                if (PlayerManager.player.iLevel < rightfashions[selectIndex].juese_dengji) 
		        {
                    Graphics.DrawGrayTexture(guiRes.rects[14], CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(guiRes.rects[14], S._("兑换"), CommonText.str24middleStyles[10]);
                    if (MyGUI.Button(guiRes.rects[14], string.Empty, GUIStyle.none))
                    {
                        GUIEvent(105);
                    }
				}
				else if (rightfashions[selectIndex].cailiao_zongshuliang >= rightfashions[selectIndex].cailiao_shuliang)
				{
                    if (MyGUI.Button(guiRes.rects[14], S._("兑换"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GUIEvent(4);
                    }
                } 
				else 
				{
                    if (MyGUI.Button(guiRes.rects[14], S._("兑换"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GUIEvent(101);
					}
                }
            }
            if (isShowResetBtn) 
            {
                if (MyGUI.Button(guiRes.rects[12], S._("重置"), CommonStyle.buttonStyle30))
                {
                    GUIEvent(12);
                }
            }
            // Try-on is offered only to rows with hecheng_falg 0 when the player's level is high
            // enough. Below that level, the button opens a tip directly instead of raising an
            // event.
            if (PlayerManager.player.iLevel >= rightfashions[selectIndex].juese_dengji)
            {
                if (rightfashions[selectIndex].hecheng_falg == 0 && MyGUI.Button(guiRes.rects[13], S._("试穿"), CommonStyle.buttonStyle21, CommonText.outLineColors[2]))
                {
                    // These values are stored before event 11, because the event reads them from
                    // fields rather than from the selected row.
                    wearTestModelName = rightfashions[selectIndex].model_name;
                    wearTestPosition = targetFashion.iPosition;
                    GUIEvent(11);
                }
            }
            else 
            {
                if (MyGUI.Button(guiRes.rects[13], S._("试穿"), CommonStyle.buttonStyle21, CommonText.outLineColors[2]))
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("等级不足，无法试穿"), false));
                }
            }
	    }
	}

	private void DrawJieRi() 
	{
		// Unlike the DuiHuan tab, every row here shows the color icon, whatever its state.
		titleStr = S._("节日·");
	    if (leftfashions != null && leftfashions.Count > 0)
	    {
            GUI.BeginGroup(guiRes.rects[41]);
		    GUI.BeginGroup(new Rect(0, fasionsListY, guiRes.rects[41].width, fasionsListTotalHeight));
		    
		    for (int j = 0; j < leftfashions.Count; j++)
		    {
                float tx = 0 - guiRes.rects[41].x;
                float ty = 0 - guiRes.rects[41].y + j * fPerFrameSpaceHeight;
		        Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[10].x + tx, guiRes.rects[10].y + ty, guiRes.rects[10].width, fPerFrameHeight), guiRes.images[10], 30);		//黄色长条
		        GUI.DrawTexture(new Rect(guiRes.rects[16].x + tx, guiRes.rects[16].y + ty, guiRes.rects[16].width, guiRes.rects[16].height), guiRes.images[16]);		//时装头像标签
				GUI.DrawTexture(new Rect(guiRes.rects[15].x + tx, guiRes.rects[15].y + ty, guiRes.rects[15].width, guiRes.rects[15].height), guiRes.images[15]);		//时装label類
				MyGUI.Label(new Rect(guiRes.rects[25].x + tx, guiRes.rects[25].y + ty, guiRes.rects[25].width, guiRes.rects[25].height), leftfashions[j].name, CommonText.str18middleStyles[leftfashions[j].pinzhi]);
                GUI.DrawTexture(new Rect(guiRes.rects[16].x + tx, guiRes.rects[16].y + ty, guiRes.rects[16].width, guiRes.rects[16].height), CommonTexture2.PropsColorBGSquare[leftfashions[j].pinzhi]);		//图片背景框
                GUI.DrawTexture(new Rect(guiRes.rects[16].x + tx, guiRes.rects[16].y + ty, guiRes.rects[16].width, guiRes.rects[16].height), leftfashions[j].icon_shizhuang);	//时装形象图片

				// 计算时间
                if (leftfashions[j].hecheng_falg == -1) 
		        {
		            GUI.Label(new Rect(guiRes.rects[86].x + tx, guiRes.rects[86].y + ty, guiRes.rects[86].width, guiRes.rects[86].height), S._("已过期"), CommonText.str20middleStyles[7]);
                }
                else if (leftfashions[j].shengyu_time == -1)
                {
                    GUI.Label(new Rect(guiRes.rects[86].x + tx, guiRes.rects[86].y + ty, guiRes.rects[86].width, guiRes.rects[86].height), S._("有效期: 永久"), CommonText.str20middleStyles[4]);
                }
                else 
		        {
                    // hecheng_falg -1 shows an expired label. shengyu_time -1 means the entry
                    // never expires. Otherwise the remaining time comes from limitTimeEvent, and a
                    // missing event or zero time left is shown as expired too.
                    if (leftfashions[j].limitTimeEvent != null && leftfashions[j].limitTimeEvent.GetSurplusTime() > 0)
                    {
                        GUI.Label(new Rect(guiRes.rects[86].x + tx, guiRes.rects[86].y + ty, guiRes.rects[86].width, guiRes.rects[86].height), string.Format(S._("有效期:{0}"), Utils.GetTime2(leftfashions[j].limitTimeEvent.GetSurplusTime())), CommonText.str20middleStyles[4]);
                    }
					else
					{
						GUI.Label(new Rect(guiRes.rects[86].x + tx, guiRes.rects[86].y + ty, guiRes.rects[86].width, guiRes.rects[86].height), S._("已过期"), CommonText.str20middleStyles[7]);
					}
                }
                if (leftfashions[j].listAttrs != null)
                {//属性排版2行列
                    Rect r1 = new Rect(guiRes.rects[7].x + tx, guiRes.rects[7].y + ty, guiRes.rects[7].width, guiRes.rects[7].height);
                    for (int i = 0; i < leftfashions[j].listAttrs.Count; i++)
                    {
                        float fx = (i % 2) * guiRes.rects[7].width;
                        float fy = (i - (i % 2)) / 2 * guiRes.rects[7].height;
                        GUI.Label(new Rect(r1.x + fx, r1.y + fy, r1.width, r1.height), leftfashions[j].listAttrs[i], CommonText.str16leftStyles[16]);
                    }
                }
		        if (GUI.Button(new Rect(guiRes.rects[10].x + tx, guiRes.rects[10].y + ty, guiRes.rects[10].width, fPerFrameHeight), string.Empty, CommonStyle.rectEmptyButtonStyle))
		        {
		            if (fasionsListSlider.IsClick)
		            {
		                selectIndex = j;    //选择了 时装之后
		            }
		        }
		        if (selectIndex != -1 && j == selectIndex)
		        {
		            Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[10].x + tx, guiRes.rects[10].y + ty, guiRes.rects[10].width, fPerFrameHeight), guiRes.images[11], 10);
		        }
		    }
		    GUI.EndGroup();
		    GUI.EndGroup();
		    GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);	//分割线
		}
		else
		{
            // The empty-list message is drawn only while the input manager reports a true state.
            if (Control.inputManager.GetState())
            {
                GUI.Label(guiRes.rects[41], S._("你还没有这类时装\n\n(ㄒoㄒ)"), CommonText.str26middleStyles[10]);
            }
		}
	    if (leftfashions != null) 
		{
		    // An empty left list fails this bounds check, so no bottom buttons appear.
		    if (selectIndex >= 0 && selectIndex < leftfashions.Count)
		    {
                iCurSelectFashionID = leftfashions[selectIndex].id;

                // An expired row can be deleted (event 3), but its equip button is grayed out and
                // raises the tip event 103.
                if (leftfashions[selectIndex].hecheng_falg == -1) 
                {//节日装备 按钮
                    if (MyGUI.Button(guiRes.rects[13], S._("删除"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GUIEvent(3);
                    }
                    Graphics.DrawGrayTexture(guiRes.rects[14], CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(guiRes.rects[14], S._("装备"), CommonText.str24middleStyles[10]);
                    if (MyGUI.Button(guiRes.rects[14], string.Empty, GUIStyle.none))
                    {
                        GUIEvent(103);
                    }
                }
                else if (leftfashions[selectIndex].hecheng_falg == 1 || leftfashions[selectIndex].hecheng_falg == 2) 
                {
                    // A live row can be equipped or unequipped the same way as on the DuiHuan tab.
                    // Here the delete button is the grayed one, and it raises tip event 102.
                    if (iCurSelectFashionID == targetFashion.dress.id)
                    {
                        if (MyGUI.Button(guiRes.rects[14], S._("卸下"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                        {
                            GUIEvent(6);
                        }
                    }
                    else if (MyGUI.Button(guiRes.rects[14], S._("装备"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                    {//装备时装
                        GUIEvent(2);
                    }
                    Graphics.DrawGrayTexture(guiRes.rects[13], CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(guiRes.rects[13], S._("删除"), CommonText.str24middleStyles[10]);
                    if (MyGUI.Button(guiRes.rects[13], string.Empty, GUIStyle.none))
                    {
                        GUIEvent(102);
                    }
                }
            }
		}
	}

	private void DrawStrengthen() 
	{
		titleStr = S._("强化·");
        // The strengthen view takes all of its layout from guiRes_QH, not guiRes.
        GUIResource res = guiRes_QH;
        GUI.DrawTexture(res.rects[45], res.images[45]);		//当前属性label
        GUI.DrawTexture(res.rects[46], res.images[46]);		//预览属性label
        GUI.DrawTexture(res.rects[47], res.images[47]);		//无属性图片

        if (listCurAttrName != null && listCurAttrName.Count > 0)
        {//有属性
            for (int i = 0; i < listCurAttrName.Count; i++)
            {
                // Each attribute takes one row of height rects[84].height. The name and the
                // current value always show, while the arrow and next value show only for fashions
                // that can be strengthened.
                float dy = i * res.rects[84].height;
			    GUI.Label(new Rect(res.rects[57].x, res.rects[57].y + dy, res.rects[57].width, res.rects[57].height), listCurAttrName[i], CommonText.str20leftStyles[0]);	//属性名称
			    GUI.Label(new Rect(res.rects[58].x, res.rects[58].y + dy, res.rects[58].width, res.rects[58].height), listCurAttrValue[i], CommonText.str20leftStyles[10]);	//当前属性值
			    if (targetFashion.maxqianghua_dengji > 0) 
			    {//可以强化
			        GUI.DrawTexture(new Rect(res.rects[50].x, res.rects[50].y + dy, res.rects[50].width, res.rects[50].height), res.images[50]);	//强化箭头优化
			        // Below the maximum level the next-level value is previewed. At the maximum, a
			        // full-level label takes its place.
			        if (targetFashion.qianghua_dengji < targetFashion.maxqianghua_dengji)
			        {
			            GUI.Label(new Rect(res.rects[63].x, res.rects[63].y + dy, res.rects[63].width, res.rects[63].height), listNextAttrValue[i], CommonText.str20leftStyles[5]);	//预览下一级属性值
			        }
			        else 
			        {
			            GUI.Label(new Rect(res.rects[63].x, res.rects[63].y + dy, res.rects[63].width, res.rects[63].height), S._("已满级"), CommonText.str20leftStyles[7]);	//预览下一级属性值
			        }
			    }
            }
        }
        else //没有属性
        {//该部位时装暂时没有属性
            GUI.Label(res.rects[47], S._("该部位当前无属性！"), CommonText.str22middleStyles[10]);
        }
        if (targetFashion.dress != null)
        {

            // The worn dress's icon is used when there is one. Otherwise the gray placeholder for
            // the part in iPosition is used, and an unknown position keeps whatever texture was
            // shown before.
            if (targetFashion.dress.id > 0 && targetFashion.dress.iconDress != null)
            {
                currentFashionTexture = targetFashion.dress.iconDress;
            }
            else
            {
                switch ((FashionManager.FashionPositionEnum)targetFashion.iPosition)
                {
                    case FashionManager.FashionPositionEnum.hat:
                        currentFashionTexture = fashionGrayTexture[0];
                        break;
                    case FashionManager.FashionPositionEnum.cloth:
                        currentFashionTexture = fashionGrayTexture[1];
                        break;
                    case FashionManager.FashionPositionEnum.luckyCloud:
                        currentFashionTexture = fashionGrayTexture[2];
                        break;
                    case FashionManager.FashionPositionEnum.weapon:
                        currentFashionTexture = fashionGrayTexture[3];
                        break;
                    case FashionManager.FashionPositionEnum.wing:
                        currentFashionTexture = fashionGrayTexture[4];
                        break;
                    default:
                        break;
                 }
            }
            if (currentFashionTexture != null)
            {
                GUI.DrawTexture(res.rects[85], currentFashionTexture);	//当前部位的时装图片
            }

			// A maximum level of 0 or less means this part cannot be strengthened, and the button
			// is drawn grayed with no click handler.
			if (targetFashion.maxqianghua_dengji <= 0) 
			{
				MyGUI.Label(res.rects[55], S._("该部位不可强化"), CommonText.str20middleStyles[10]);
                Graphics.DrawGrayTexture(res.rects[49], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(res.rects[49], S._("无法强化"), CommonText.str24middleStyles[10]);
			}
			else 
			{
                MyGUI.Label(res.rects[55], string.Format(S._("当前强化等级.{0}"), targetFashion.qianghua_dengji), CommonText.str20middleStyles[0]);
                if (targetFashion.qianghua_dengji < targetFashion.maxqianghua_dengji)
			    {
                    GUI.DrawTexture(res.rects[48], res.images[48]);		//所需物品背景框
                    // The cost is checked against the player's economic value of type
                    // xiaohao_type, and the label style changes when the player has less than
                    // xiaohao_shuliang.
                    if (PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)targetFashion.xiaohao_type) >= targetFashion.xiaohao_shuliang)
                    {
                        GUI.Label(res.rects[72], targetFashion.xiaohao_shuliang.ToString(), CommonText.str24rightStyles[10]);
                    }
                    else 
					{
                        GUI.Label(res.rects[72], targetFashion.xiaohao_shuliang.ToString(), CommonText.str24rightStyles[7]);
                    }
                    GUI.DrawTexture(res.rects[79], CommonTexture2.EconomicIcon[targetFashion.xiaohao_type]);		//钱币图标
			        // With activeLevel at 0 or below, the button looks disabled and raises tip
			        // event 104. Otherwise event 5 sends the strengthen request.
			        if (targetFashion.activeLevel <= 0)
			        {
                        Graphics.DrawGrayTexture(res.rects[49], CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(res.rects[49], S._("强化"), CommonText.str24middleStyles[10]);
                        if (MyGUI.Button(res.rects[49], string.Empty, GUIStyle.none))
                        {
                            GUIEvent(104);
                        }
				    }
				    else if (MyGUI.Button(res.rects[49], S._("强化"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))	//强化按钮
				    {                        
				        GUIEvent(5);
				    }
			    }
			    else 
			    {
                    // At the maximum level the button is grayed out and raises tip event 106.
                    Graphics.DrawGrayTexture(res.rects[49], CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(res.rects[49], S._("强化"), CommonText.str24middleStyles[10]);
                    if (MyGUI.Button(res.rects[49], string.Empty, GUIStyle.none))
                    {
                        GUIEvent(106);
                    }
			    }
			}
		}
	}

    private void DrawJianDing() {
        titleStr = S._("鉴定·");
	    GUI.DrawTexture(guiResJD.rects[5], guiResJD.images[5]);
	    GUI.DrawTexture(guiResJD.rects[16], guiResJD.images[18]);	//分割线
	    GUI.Label(guiResJD.rects[17], S._("基础属性"), CommonText.str22middleStyles[5]);		//基础属性区文字

        if (listCurAttrName != null && listCurAttrName.Count > 0)
        {//有属性
            for (int i = 0; i < listCurAttrName.Count; i++)
            {
                // The base attributes use the same two-column layout as the list rows, with the
                // cell size taken from guiResJD.rects[84].
                float dx = i % 2 * guiResJD.rects[84].width;
                float dy = (i - (i % 2)) / 2 * guiResJD.rects[84].height;
			    GUI.Label(new Rect(guiResJD.rects[57].x + dx, guiResJD.rects[57].y + dy, guiResJD.rects[57].width, guiResJD.rects[57].height), listCurAttrName[i], CommonText.str20leftStyles[0]);	//属性名称
			    GUI.Label(new Rect(guiResJD.rects[58].x + dx, guiResJD.rects[58].y + dy, guiResJD.rects[58].width, guiResJD.rects[58].height), listCurAttrValue[i], CommonText.str20leftStyles[10]);	//当前属性值
            }
        }
        else 
        {//该部位时装暂时没有属性
            GUI.Label(guiResJD.rects[5], S._("该部位当前无属性！\n兑换或购买时装可获得属性。"), CommonText.str22middleStyles[10]);
        }
        GUI.DrawTexture(guiResJD.rects[47], guiResJD.images[5]);
		GUI.DrawTexture(guiResJD.rects[18], guiResJD.images[18]);	//分割线
		GUI.Label(guiResJD.rects[20], S._("额外属性"), CommonText.str22middleStyles[5]);
		
        int iTotalCount = 3;
        // iPosition is counted from 1, and fashionIdentifData is indexed from 0, so position 1
        // reads slot 0.
        int index = targetFashion.iPosition - 1;
        // With no identification data, or an empty slot for this part, all three extra rows show a
        // masked placeholder.
        if (FashionManager.fashionIdentifData == null || FashionManager.fashionIdentifData[index] == null) 
        {
            for (int j = 0; j < iTotalCount; j++)
            {
                float dy = j * guiResJD.rects[15].height;
		        GUI.DrawTexture(new Rect(guiResJD.rects[8].x,  guiResJD.rects[8].y + dy,  guiResJD.rects[8].width,  guiResJD.rects[8].height), guiResJD.images[8]);
                GUI.Label(new Rect(guiResJD.rects[10].x, guiResJD.rects[10].y + dy, guiResJD.rects[10].width, guiResJD.rects[10].height), "????????：????", CommonText.str18leftStyles[10]);
            }
        }
        else 
        {
            // While the player's level is below iNeedLevel, each row shows the unlock level and
            // the button is grayed. The return also skips the cost area and the note at the
            // bottom.
            if (FashionManager.fashionIdentifData[index].iNeedLevel > PlayerManager.player.iLevel)
            {
                for (int j = 0; j < iTotalCount; j++)
                {
                    float dy = j * guiResJD.rects[15].height;
                    GUI.DrawTexture(new Rect(guiResJD.rects[8].x,  guiResJD.rects[8].y + dy,  guiResJD.rects[8].width,  guiResJD.rects[8].height), guiResJD.images[8]);
		            GUI.Label(new Rect(guiResJD.rects[8].x, guiResJD.rects[8].y + dy, guiResJD.rects[8].width, guiResJD.rects[8].height), string.Format(S._("角色等级达到<color=yellow>{0}</color>级解锁"), FashionManager.fashionIdentifData[index].iNeedLevel), CommonText.str16middleStyles[7]);
                }
                Graphics.DrawGrayTexture(guiResJD.rects[49], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiResJD.rects[49], S._("鉴定"), CommonText.str24middleStyles[10]);
                
                return;
            }
            
            // fy advances only when an attribute is actually drawn, so skipped entries do not
            // leave gaps. The placeholder rows use j for their position instead.
            float fy = 0.0f;
            for (int j = 0; j < iTotalCount; j++)
            {
                GUI.DrawTexture(new Rect(guiResJD.rects[8].x,  guiResJD.rects[8].y + j * guiResJD.rects[15].height,  guiResJD.rects[8].width,  guiResJD.rects[8].height), guiResJD.images[8]);
		        if (FashionManager.fashionIdentifData[index].aAttr == null)
		        {
                    GUI.Label(new Rect(guiResJD.rects[10].x, guiResJD.rects[10].y + j * guiResJD.rects[15].height, guiResJD.rects[10].width, guiResJD.rects[10].height), "????????：????", CommonText.str18leftStyles[0]);
		        }
		        else 
		        {
                    // A row gets the placeholder text once j is past Length - 2, and indices at or
                    // past Length are skipped after that. For example, with Length 1 the first row
                    // draws its attribute and rows 1 and 2 show only the placeholder.
                    if (j > FashionManager.fashionIdentifData[index].aAttr.Length - 2) 
			        {
                        GUI.Label(new Rect(guiResJD.rects[10].x, guiResJD.rects[10].y + j * guiResJD.rects[15].height, guiResJD.rects[10].width, guiResJD.rects[10].height), "????????：????", CommonText.str18leftStyles[0]);
                    }

                    if (j > FashionManager.fashionIdentifData[index].aAttr.Length - 1) 
			        {
                        continue;
                    }
                    // Entries whose iType is 31 are not drawn and do not advance fy.
                    if (FashionManager.fashionIdentifData[index].aAttr[j].iType == 31)
                    {
                        continue;
                    }
			        int type = FashionManager.fashionIdentifData[index].aAttr[j].iType;
			        int fCount = FashionManager.fashionIdentifData[index].aAttr[j].fValue;
			        int quality = FashionManager.fashionIdentifData[index].aAttr[j].iQuality;
                    // The quality value selects the text style, and a quality at or above
                    // iMaxIdentifQuality also appends the full mark.
                    if (quality >= FashionManager.iMaxIdentifQuality)
                    {
                        GUI.Label(new Rect(guiResJD.rects[10].x, guiResJD.rects[10].y + fy, guiResJD.rects[10].width, guiResJD.rects[10].height), string.Format(S._("{0}(满)"), EnumManager.GetAttrString((EnumManager.EnumAttrType)type, fCount, false, false)), CommonText.str20leftStyles[quality]);	//有属性
                    }
                    else 
					{
                        GUI.Label(new Rect(guiResJD.rects[10].x, guiResJD.rects[10].y + fy, guiResJD.rects[10].width, guiResJD.rects[10].height), EnumManager.GetAttrString((EnumManager.EnumAttrType)type, fCount, false, false), CommonText.str20leftStyles[quality]);	//有属性
                    }
                    
			        fy += guiResJD.rects[15].height;
		        }
            }

            // isLock draws a marker in two places: rects[46] here, and the toggle area rects[26]
            // further down.
            if (FashionManager.fashionIdentifData[index].isLock)
            {
                GUI.DrawTexture(guiResJD.rects[46], guiResJD.images[46]);
            }
			if (FashionManager.fashionIdentifData[index].lockCost != null) 
			{
				GUI.Label(guiResJD.rects[7], S._("锁定:"), CommonText.str20rightStyles[15]);
				Graphics.DrawTextureWithPixBorder(guiResJD.rects[2], guiResJD.images[2], 15);	//所需物品边框
				
				// The lock cost count turns to the warning style when the props owned (IHaveCount)
				// are fewer than iCostCount.
				if (FashionManager.fashionIdentifData[index].lockCost.iCostCount <= FashionManager.fashionIdentifData[index].lockCost.IHaveCount) 
				{
					GUI.Label(guiResJD.rects[3], FashionManager.fashionIdentifData[index].lockCost.iCostCount.ToString(), CommonText.str20middleStyles[0]);
				}
				else 
				{// 锁定消耗道具数字显示不足
					GUI.Label(guiResJD.rects[3], FashionManager.fashionIdentifData[index].lockCost.iCostCount.ToString(), CommonText.str20middleStyles[7]);
				}
                int quality = FashionManager.fashionIdentifData[index].lockCost.iQuality;
				GUI.DrawTexture(guiResJD.rects[6], CommonTexture2.PropsColorBGSquare[quality]);		// 锁定消耗道具背景框
                if (FashionManager.fashionIdentifData[index].lockCost.texIcon != null)
                {
                    GUI.DrawTexture(guiResJD.rects[6], FashionManager.fashionIdentifData[index].lockCost.texIcon);	//道具图片
                }
				// Clicking the item opens its info through event 200. The separate area at
				// rects[26] flips the lock through event 201.
				if (GUI.Button(guiResJD.rects[6], string.Empty, CommonStyle.rectEmptyButtonStyle))
				{//查看锁定道具 信息
				    iCurSelectSuiPianID = FashionManager.fashionIdentifData[index].lockCost.iPropsID;   //消耗锁定道具ID
                    GUIEvent(200);
				}
				//红色选择区域
				GUI.DrawTexture(guiResJD.rects[19], guiResJD.images[19]);
				if (FashionManager.fashionIdentifData[index].isLock)
				{
				    GUI.DrawTexture(guiResJD.rects[26], guiResJD.images[26]);
				}
				if (GUI.Button(guiResJD.rects[26], string.Empty, CommonStyle.rectEmptyButtonStyle))
				{//切换锁定
				    GUIEvent(201);
				}
			}
			
			if (FashionManager.fashionIdentifData[index].baseCost != null) //基础消耗道具
			{
				// The identify button is drawn only when a base cost exists, so a slot without
				// baseCost cannot raise event 202.
				Graphics.DrawTextureWithPixBorder(guiResJD.rects[48], guiResJD.images[2], 15);	//基础消耗道具
			    int quality = FashionManager.fashionIdentifData[index].baseCost.iQuality;
				GUI.DrawTexture(guiResJD.rects[79], CommonTexture2.PropsColorBGSquare[quality]);
                if (FashionManager.fashionIdentifData[index].baseCost.texIcon != null)
                {
                    GUI.DrawTexture(guiResJD.rects[79], FashionManager.fashionIdentifData[index].baseCost.texIcon);	//道具图片
                }
				int fHave = FashionManager.fashionIdentifData[index].baseCost.IHaveCount;
				int fNeed = FashionManager.fashionIdentifData[index].baseCost.iCostCount;
				// Shows owned over needed, such as 2/1, and uses the warning style when owned is
				// below needed.
				if (fHave >= fNeed)
				{
					GUI.Label(guiResJD.rects[72], fHave + "/" + fNeed, CommonText.str20middleStyles[0]);		//拥有数量/消耗数量
				}
				else 
				{
					GUI.Label(guiResJD.rects[72], fHave + "/" + fNeed, CommonText.str20middleStyles[7]);		//拥有数量/消耗数量
				}
				
				if (GUI.Button(guiResJD.rects[79], string.Empty, CommonStyle.rectEmptyButtonStyle))
				{//查看消耗道具 信息
				    iCurSelectSuiPianID = FashionManager.fashionIdentifData[index].baseCost.iPropsID;   //消耗 ID 名
                    GUIEvent(200);
				}
				
                if (MyGUI.Button(guiResJD.rects[49], S._("鉴定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))	//鉴定按钮
				{
                    GUIEvent(202);
				}
			} 
		}
		MyGUI.Label(guiResJD.rects[28], string.Format(S._("说明：鉴定可获得额外属性，品质分<color={0}>蓝</color>.<color={1}>紫</color>.<color={2}>橙</color>3等，<color={3}>橙色</color>最高，锁定可以让第一条属性不被洗练。"),CommonText.strTextColors[2],CommonText.strTextColors[3],CommonText.strTextColors[4],CommonText.strTextColors[4]), CommonText.str16leftStyles[0]);
    }



    /// <summary>
    /// Always returns -1.
    /// </summary>
    public int CurrentClickButton()
    {
	    return -1;
    }
    
	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
	{
	}

	/// <summary>
	/// 返回GuiData
	/// </summary>
	public GuiData GetGUIData() 
	{
        return gData;
	}

	/// <summary>
	/// Call GUIEvent
	/// </summary>
	public void GUIEvent(int eventType)
	{
	    // The event type is recorded with the GUI manager before the focus check, so the manager
	    // sees it even when the event itself is not handled.
	    Control.guiManager.currentGUIEventType = eventType;
	    // No action runs unless the panel has focus and the input manager reports a true state.
	    // Event 10 plays the tab sound, and every other event plays the click sound.
	    if (gData.isFocus && Control.inputManager.GetState())
	    {
            if (eventType == 10)
            {
                Control.audioManager.PlaySound("yx_ui_tabqiehuan");
            }
            else
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
            }

            switch (eventType)
            {
                case 1: //关闭GUI
                    Control.guiManager.CloseGUI();
                    break;
                case 2: //装备时装
                    // The equip, delete and exchange requests use the part from
                    // targetFashion.iPosition and the row id stored in iCurSelectFashionID during
                    // drawing.
                    Control.fashionManager.HandleChangeFashion(true, (byte)targetFashion.iPosition, iCurSelectFashionID);
                    break;
                case 3: //删除时装
                    Control.fashionManager.HandleDeleteFashion(true, (byte)targetFashion.iPosition, iCurSelectFashionID);
                    break;
                case 4: //兑换时装
                    Control.fashionManager.HandleCompositeFashion(true, iCurSelectFashionID);
                    break;
                case 5: //强化时装
                    Control.fashionManager.HandleStrengthenFashion(true, (byte)targetFashion.iPosition);
                    break;
                case 6: //卸下时装
                    // Unequipping passes -1 as the fashion id.
                    Control.fashionManager.HandleChangeFashion(true, (byte)targetFashion.iPosition, -1);
                    break;
                case 7: //查看碎片属性
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, iCurSelectSuiPianID, -1);
                    break;
                case 10:
                    // Switching tabs copies the grid's choice, selects the first row, recomputes
                    // the list height for the new tab and scrolls back to the top.
                    iCurSelectGrid = iWantoSelectGrid;
                    selectIndex = 0;
                    CalcSlide();
                    fasionsListSlider.SlideToTop();
                    break;
                case 11:
                    // Applies the stored model to the preview copy for the part in
                    // wearTestPosition, then redraws PlayerEquipGUI.player with it.
                    isShowResetBtn = true;

                    switch ((FashionManager.FashionPositionEnum)wearTestPosition)
                    {
                        case FashionManager.FashionPositionEnum.hat:
                            // Hat, cloth and weapon pass an empty key to ModifyCharacterElement,
                            // while luckyCloud and wing pass "xy" and "cb". Each case passes its
                            // own tag to ChangeCharacterElement.
                            CharacterDownloader.ModifyCharacterElement(ref viewElememt, this.wearTestModelName, string.Empty);
                            CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerEquipGUI.player, viewElememt, "tb");
                            break;
                        case FashionManager.FashionPositionEnum.cloth:
                            CharacterDownloader.ModifyCharacterElement(ref viewElememt, this.wearTestModelName, string.Empty);
                            CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerEquipGUI.player, viewElememt, "yf");
                            break;
                        case FashionManager.FashionPositionEnum.luckyCloud:
                            CharacterDownloader.ModifyCharacterElement(ref viewElememt, wearTestModelName, "xy");
                            CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerEquipGUI.player, viewElememt, "xy");
                            break;
                        case FashionManager.FashionPositionEnum.weapon:
                            CharacterDownloader.ModifyCharacterElement(ref viewElememt, wearTestModelName, string.Empty);
                            CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerEquipGUI.player, viewElememt, "wq");
                            break;
                        case FashionManager.FashionPositionEnum.wing:
                            CharacterDownloader.ModifyCharacterElement(ref viewElememt, wearTestModelName, "cb");
                            CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerEquipGUI.player, viewElememt, "cb");
                            break;
                        default:
                            break;
                    }
                    break;
                case 12:
                    // Hides the reset button and restores the preview from the player's elements.
                    isShowResetBtn = false; 
                    ResetWeartestFashion();
                    break;
                case 100: 
                    break;
                case 101:
                    // Opens a confirmation dialog carrying the selected fashion id.
                    GetPropsQuestion pq = new GetPropsQuestion();
                    pq.SetData(iCurSelectFashionID);
                    Control.guiManager.OpenGUI(new QuestionGUI(S._("碎片不足，是否查看其它获取方式？"), pq , false, -1, true));
                    break;
                case 102:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("只有过期时装才能删除"), CommonText.textColors[7], false));
                    break;
                case 103:
                     Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("时装已过期，无法更换"), CommonText.textColors[7], false));
                   break;
                case 104:
                  Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("属性等级大于0才可以强化"), CommonText.textColors[7], false)); 
                    break;
                case 105:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("角色等级不足"), CommonText.textColors[7], false)); 
                    break;
                case 106:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("已强化至满级!"), CommonText.textColors[7], false)); 
                    break;
                case 200:   //查看道具信息
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, iCurSelectSuiPianID, -1);
                    break;
                case 201:   //锁定道具
                    // Flips isLock on the shared identification slot for this part. The flag lives
                    // in FashionManager, not in this panel.
                    int index = targetFashion.iPosition - 1;
                    if (FashionManager.fashionIdentifData != null && FashionManager.fashionIdentifData[index] != null)
                    {
                        if (FashionManager.fashionIdentifData[index].isLock)
                        {
                            FashionManager.fashionIdentifData[index].isLock = false;
                        }
                        else 
                        {
                            FashionManager.fashionIdentifData[index].isLock = true;
                        }
                    }
                    break;
                case 202:   //鉴定
                    bool isShowQuestion = false;
                    string content = S._("存在已满属性，鉴定后将被重置！\n是否继续？");
                    // Both branches overwrite the starting value, so iLock is 1 when the slot is
                    // locked and 0 otherwise. That value is passed to the dialog or to
                    // FashionIdentif.
                    int iLock = 1;
                    if (FashionManager.fashionIdentifData[targetFashion.iPosition - 1].isLock)
                    {
                        iLock = 1;
                    }
                    else 
                    {
                        iLock = 0;
                    }
                    //判断属性值
                    if (FashionManager.fashionIdentifData[targetFashion.iPosition - 1].aAttr != null)
                    {
                        // Asks for confirmation if a max-quality attribute would be rerolled.
                        // Entry 0 counts only when it is unlocked, and entries 1 to Length-1
                        // always count.
                        for (int i = 0; i < FashionManager.fashionIdentifData[targetFashion.iPosition - 1].aAttr.Length; i++)
                        {
                            if (i == 0 && iLock == 0 && FashionManager.fashionIdentifData[targetFashion.iPosition - 1].aAttr[i].iQuality >= FashionManager.iMaxIdentifQuality)
                            {
                                isShowQuestion = true;
                                break;
                            }
                            else if (i > 0 && i < FashionManager.fashionIdentifData[targetFashion.iPosition - 1].aAttr.Length && FashionManager.fashionIdentifData[targetFashion.iPosition - 1].aAttr[i].iQuality >= FashionManager.iMaxIdentifQuality)
                            {
                                isShowQuestion = true;
                                break;
                            }
                        }
                    }
                    // When a full-quality attribute would be replaced, the request goes through a
                    // confirmation dialog carrying the position and lock flag. Otherwise
                    // identification is requested directly.
                    if (isShowQuestion)
                    {
                        InitIdentifQuestion cqText = new InitIdentifQuestion();
                        cqText.SetData(targetFashion.iPosition, iLock);
                        QuestionGUI _question = new QuestionGUI(content, cqText, false, -1, true);
                        Control.guiManager.OpenGUI(_question);
                    }
                    else 
                    {
                        Control.fashionManager.FashionIdentif(true, targetFashion.iPosition, iLock);
                    }
                    break;
                default:
                    break;
            }
	    }
	}

	//------------------------------------------------------
	//接口方法		 
	//------------------------------------------------------
	
	public void SetFoucs(bool ok)
	{
		// Passes focus on to the slider, so scrolling stops with the panel.
		gData.isFocus = ok;
        if (fasionsListSlider != null)
        {
            fasionsListSlider.SetFoucs(ok);
        }
	}
	
	/// <summary>
	/// 设置当前显示时装的索引
	/// </summary>
	public void SetTargetFashion(int iIndex) 
	{
		// Returns early when there is no dress data at all or slot 0 is null.
		if (FashionManager.DressFashion == null || FashionManager.DressFashion.Length <= 0 || FashionManager.DressFashion[0] == null)
		{
			return;
		}
		// If slot 0 has no fashion list, fashion info is requested from the manager and no fashion
		// is loaded on this call. The list is loaded from iIndex only when slot 0 has data and
		// that slot also has a list.
		if (FashionManager.DressFashion[0].fashionList  == null) //如果没有这个数据，那么就请求这样数据
		{
			Debuger.LogError("--->请求时装数据");
			Control.fashionManager.HandleGetFashionInfo(true);
		} 
		else if (FashionManager.DressFashion[iIndex] != null && FashionManager.DressFashion[iIndex].fashionList != null) 
		{
			InitFashions(FashionManager.DressFashion[iIndex]);
		}
		
		//如果时装鉴定数据为空
		if (FashionManager.fashionIdentifData == null) 
		{//请求时装鉴定数据
			// The identification data request is independent of the branch above, and it runs
			// whenever that data is null.
			Control.fashionManager.InitIdentifData(true);
		}
		
	}

    public void  ResetWeartestFashion()
    {
        // Copies every element the player has back into the preview copy. Parts the player lacks
        // among "xy" and "cb" are set to an empty material so the previewed part is cleared.
        if (PlayerManager.player.element != null)
        {
            foreach (KeyValuePair<string, CharacterElement> kvp in PlayerManager.player.element)
            {
                CharacterDownloader.ModifyCharacterElement(ref viewElememt, kvp.Value.strMaterialName, kvp.Key);
            }
            //用于裸体显示
            if (!PlayerManager.player.element.ContainsKey("xy"))
            {
                CharacterDownloader.ModifyCharacterElement(ref viewElememt, string.Empty, "xy");
            }
            if (!PlayerManager.player.element.ContainsKey("cb"))
            {
                CharacterDownloader.ModifyCharacterElement(ref viewElememt, string.Empty, "cb");
            }
        }
        
        // The preview is applied with the "all" tag, unlike the single-part tags used by try-on.
        CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerEquipGUI.player, viewElememt, "all");
    }
}
