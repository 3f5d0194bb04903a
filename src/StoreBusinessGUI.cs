/*
 * Runs a shop window with four tabs, picked by storeGridInt: a grid of goods for the current store
 * type, the limited-time list, a nested lucky-store window, and a list of NPC shops. The caller
 * constructs it, calls Init to build resources, then Open. Close frees those resources and nulls
 * gdata, so Action and Draw do nothing until Init runs again. Drawing goes through ShowWindow and
 * the Draw helpers. These raise numbered events through GUIEvent, which checks focus, input and
 * guide state before changing selection, quantity or tab fields, or passing purchases to
 * BusinessManager. SetSellList and RemoveAndFlyString bring results back in, refresh the selection
 * and, after a purchase, start the flying icon and the bag-button flash.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

/// <summary>
/// Implements IGUI. CurrentClickButton and DrawHintBox are part of that contract and do nothing
/// here.
/// </summary>
public class StoreBusinessGUI : IGUI
{
	// iFlag of RemoveAndFlyString.
	public enum OPTType { Success = 0, Saleout = 1, SaleRemove = 2, MaximumPurchase = 3 }
	// Store page for pet items (BusinessManager.EnumStoreType.ChongWu).
	public enum storeType : byte { DBP = 3 }

	// 一些变量标识
	#region
		private GUIResource guiRes;                // 绘画资源类

		/// <summary>
		/// Layout for the NPC-shop tab. DrawNPCShopList reads every rect and image of that tab from
		/// here instead of from guiRes.
		/// </summary>
		private GUIResource guiRes_SM;   // 绘画资源类  新手一级界面

		private GuiData gdata;		               // UI窗体的基础数据
		/// <summary>
		/// Created in both constructors. Init, Open, Close, Action and SetFoucs are forwarded to
		/// it, but ShowWindow draws it only while storeGridInt is 2.
		/// </summary>
		public 	LuckyStoreGUI  luckyStoreGUI ;          // 幸运卡界面
	
		/// <summary>
		/// Each array holds two frames. DrawList swaps between them every 0.25 seconds of Time.time
		/// to animate the new and hot badges.
		/// </summary>
		private Texture2D[] texNew;
		private Texture2D[] texHot;
		private Texture2D   texLimitBuy;
		/// <summary>
		/// Keys are the integer values of store types. DrawList looks up (int)curStoreType here for
		/// its empty-list message, and shows no message for a type with no entry.
		/// </summary>
		private Dictionary<int,string> dicSellTypes;

		/// <summary>
		/// The item shown in the detail panel and bought by event 106. Null means nothing is
		/// selected, and DrawSelectInfo then shows only a placeholder label.
		/// </summary>
		private Props curSelectProps;

		/// <summary>
		/// Shared by DrawList, SetSellList and DrawNPCShopList. Index i maps to column i % 3 and
		/// row i / 3, so changing it changes all three layouts and the content heights.
		/// </summary>
		private int    iPerRowCount = 3;	// 每行显示列表个数

		/// <summary>
		/// -1 means no selection. Event 102 compares it with iWTSelectIndex to tell a first click
		/// on a cell from a repeat click.
		/// </summary>
		private int    iCurSelectIndex = -1;// 当前选择项的索引
		
		/// <summary>
		/// Pending click. DrawList writes the clicked cell here, and event 102 decides whether to
		/// copy it into iCurSelectIndex and curSelectProps.
		/// </summary>
		private int    iWTSelectIndex;   //wt当前选择项索引
		private Props wTSelectProps ;    //wt当前选择物品
		
		/// <summary>
		/// Number of lots to buy. Events 103 and 104 keep it at 1 or more. The quantity label shows
		/// this value times iPerNum.
		/// </summary>
		private int    iBuyFenShu = 1;      // 购买份数

		/// <summary>
		/// Written by ViewTicket just before event 107, which opens the detail view for this ID.
		/// </summary>
		private int    iCurSelectTicketID;  // 查看指定票物品

		/// <summary>
		/// Set through SetDefaultSelectProp. SetSellList matches it by iPropsId and preselects that
		/// item instead of the first one.
		/// </summary>
		private Props defaultSelectProps;   // 指定首选物品

		/// <summary>
		/// Cached ticket count for the selected item. SetSelectInfo reads it from the package
		/// manager, and UpdateSelectInfo lowers it locally after a purchase.
		/// </summary>
		private int iTicketTotalHave = 0;   //指定票拥有数量

		/// <summary>
		/// Start rect of the purchase fly icon, in window coordinates. It is set when an item is
		/// selected or a list is loaded.
		/// </summary>
		private Rect  rectIconFlyS;// 物品开始丢出屏幕的矩形
		private Rect  rectIconFlyT;// 物品丢出屏幕要到达的目的矩形

		private GUIStyle packageBtStyle = null;

		/// <summary>
		/// Result of the level check in SetSelectInfo. When it is false, the detail panel shows the
		/// two level strings instead of the buy button.
		/// </summary>
		private bool isEnableBuy = false;    // 是否可以购买
		private string strNeedLevelInfo ;    // 玩家需求等级描述
		private string strPlayerLevelInfo ;  // 玩家等级描述

		/// <summary>
		/// Tab actually applied. storeGridInt holds the same value as an int, and ShowWindow
		/// branches on that int.
		/// </summary>
		private BusinessManager.EnumStoreTab curStoreTab ;   //当前选择执行的tab
		private BusinessManager.EnumStoreType curStoreType;  //当前出售的物品类型     可能有幸运箱   礼包  等等
		/// <summary>
		/// What the selection grid currently shows. It differs from storeGridInt only between a
		/// click and event 101, which copies it over, or resets it when the lucky store refuses
		/// input.
		/// </summary>
		private int selectGridInt;    // 选择按钮选中值
		private int storeGridInt;
		/// <summary>
		/// Grid labels in tab order. Index 2 is the lucky store and index 3 is the NPC-shop list,
		/// matching the storeGridInt branches.
		/// </summary>
		private string[] selStrings= new string[] { S._("商城"), S._("限购"), S._("宝库"),S._("商盟")};
		/// <summary>
		/// NPC shop shown in the detail area of tab 3. DrawNPCShopList defaults it to the first
		/// entry when it is null.
		/// </summary>
		private BusinessManager.NPCShopIndexData   curSelectNpcShop = null;

		private SliderControl sliderControl;
		/// <summary>
		/// Scroll offset returned by the slider. The sell list and the NPC list share it, so the
		/// resets in CheckSellList and SetSellList affect both tabs.
		/// </summary>
		private float fSliderY = 0;              // 列表滑块Y偏移  
		/// <summary>
		/// Content height passed to SliderUpDown in Action. SetSellList sets it for the sell list,
		/// while DrawNPCShopList overwrites it on every draw of tab 3.
		/// </summary>
		private float fTotalHeight = 0;          // 滑块条内容总高度

		//背包按钮闪烁效果
		private bool   isFlashing = false;
		/// <summary>
		/// fStartFlashTime counts seconds since the flash began. The flash lasts fFlashTime (0.75
		/// s) and toggles every fFlashSpace (0.15 s), giving five slices.
		/// </summary>
		private float  fStartFlashTime = 0f;
		private float  fFlashTime = 0.75f;
		private float  fFlashSpace = 0.15f;
	#endregion


	// 构造
	public StoreBusinessGUI(BusinessManager.EnumStoreTab tab = BusinessManager.EnumStoreTab.Normal)
	{
		// The tab is stored both as the applied value and as the grid value, so the first draw
		// raises no tab-switch event. This overload always starts on the DaoJu type.
		curStoreTab = tab;
		storeGridInt = (int)tab;
		selectGridInt = (int)tab;
		curStoreType = BusinessManager.EnumStoreType.DaoJu;
		luckyStoreGUI = new   LuckyStoreGUI();
	}
	
	public StoreBusinessGUI(BusinessManager.EnumStoreType type)
    {
		// Only the Limit type opens the limited-time tab. Any other type opens the normal tab with
		// that type preselected for the first list request.
		if(type == BusinessManager.EnumStoreType.Limit)
			curStoreTab = BusinessManager.EnumStoreTab.Limit;
		else
			curStoreTab = BusinessManager.EnumStoreTab.Normal;
        
		storeGridInt = (int)curStoreTab;
		selectGridInt = (int)curStoreTab;
		curStoreType = type;
		luckyStoreGUI = new   LuckyStoreGUI();
    }

	// 将GUI资源添加到管理器中去
	public void SetGUIResourceList()
	{
		// Uses guiRes, which Init creates, so this must run after Init.
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void SetDefaultSelectProp(Props p)
	{
		// Only stored here. It takes effect the next time SetSellList runs, for example when Open
		// loads a list already in BusinessManager.StoreSellList.
		defaultSelectProps = p;
	}
	
	// 界面组件初始化
	public void Init()
	{
		// Builds all state that Draw and Action need. gdata starts hidden, and Open sets isShow.
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id   = GUIDef.GUI_StoreBusinessGUI;           // 界面ID
		
		guiRes = new GUIResource("StoreBusinessGUI",true,-1,-1);
		// Window position and size come from the layout resource, so every rect in guiRes is
		// relative to this origin inside the Draw group.
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		guiRes_SM = new GUIResource("NPCShopIndexGUI", true);

		// The bag button style holds three textures. FlashTheBtnName swaps normal.background
		// between the active and onNormal ones, and Free unloads all three.
		packageBtStyle = new UnityEngine.GUIStyle();
		packageBtStyle.normal.textColor = CommonText.textColors[0];
		packageBtStyle.normal.background = Resource.LoadUI("ui_anniu23_up",typeof(Texture2D));
		packageBtStyle.active.textColor = CommonText.textColors[12];
		packageBtStyle.active.background = Resource.LoadUI("ui_anniu23_down",typeof(Texture2D));
		packageBtStyle.onNormal.textColor = CommonText.textColors[12];
		packageBtStyle.onNormal.background = Resource.LoadUI("ui_anniu23_up",typeof(Texture2D));
		packageBtStyle.alignment = TextAnchor.MiddleCenter;
		packageBtStyle.font = CommonFont.commonFont;
		packageBtStyle.fontSize = CommonFont.Size20;

		// Fixed landing rect for the purchase fly icon. Its start is rectIconFlyS, taken from the
		// selected cell.
		rectIconFlyT = guiRes.rects[78];
		if (luckyStoreGUI != null)
			luckyStoreGUI.Init();

		// 控制取得 滑动块数据
		Rect sliderRect = new Rect(gdata.x + guiRes.rects[3].x, gdata.y + guiRes.rects[3].y, guiRes.rects[3].width, guiRes.rects[3].height);
		sliderControl = new SliderControl(sliderRect, Control.inputManager, gdata, guiRes.rects[27].width);
		// Paired with InitNpcShopSuoYin(false) in Free.
		Control.businessManager.InitNpcShopSuoYin(true);

		texLimitBuy = Resource.LoadUI("ui_shangcheng_xian", typeof(Texture2D));
		texNew = new Texture2D[2]{Resource.LoadUI("ui_new_001", typeof(Texture2D)),
			Resource.LoadUI("ui_new_002", typeof(Texture2D))};
		texHot = new Texture2D[2]{Resource.LoadUI("ui_hot_001", typeof(Texture2D)),
			Resource.LoadUI("ui_hot_002", typeof(Texture2D))};
		
		// Keys 1 to 5 are looked up by (int)curStoreType, so they must match the integer values of
		// those store types.
		dicSellTypes = new Dictionary<int, string>();
		dicSellTypes.Add(1 ,S._("新鲜货"));
		dicSellTypes.Add(2 ,S._("宝石"));
		dicSellTypes.Add(3 ,S._("宠物"));
		dicSellTypes.Add(4 ,S._("坐骑"));
		dicSellTypes.Add(5 ,S._("时装"));
	}

	/// <summary>
	/// Releases what Init loaded and nulls gdata, which makes Action and Draw return early. Open
	/// dereferences gdata, so Init has to run again before the next Open.
	/// </summary>
	private void Free()
	{
		gdata = null;
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}

		sliderControl = null;
		Control.businessManager.FreeStoreSellData();
		Resources.UnloadAsset(texLimitBuy);
		// texNew and texHot are both built with two entries, so one loop over texNew's length
		// unloads both arrays.
		for(int i = 0; i < texNew.Length; i++)
		{
			Resources.UnloadAsset(texNew[i]);
			Resources.UnloadAsset(texHot[i]);
		}
		
		Resources.UnloadAsset(packageBtStyle.normal.background);
		Resources.UnloadAsset(packageBtStyle.active.background);
		Resources.UnloadAsset(packageBtStyle.onNormal.background);
		packageBtStyle = null;
		Control.businessManager.InitNpcShopSuoYin(false);
		Graphics.FreeFlyIconAndString();
	}
	
	// 打开界面要做的事
	public void Open()
	{
		gdata.isShow = true;
		// Tab 2 loads lucky-store data. Every other tab, including tab 3, loads or requests the
		// sell list of curStoreType.
		if(storeGridInt == 2)
			InitLuckyStoreDdata();
		else
			CheckSellList(curStoreType);
		if (luckyStoreGUI != null)
			luckyStoreGUI.Open();
	}
	
	// 关闭界面要做的事
	public void Close()
	{
		Free();
		if (luckyStoreGUI != null)
			luckyStoreGUI.Close();
	}
	
	// 界面动作处理
	public void Action()
	{
		// Guards against calls after Close, when Free has nulled gdata.
		if(gdata == null)	
			return;	
		// The flash advances only while gdata is set, so it does not run after the window is
		// closed.
		FlashTheBtnName(1);
		// Scrolling and lucky-store input run only while this window has focus. The bag-button
		// flash above keeps running without focus.
		if(gdata.isFocus)
		{
			if(sliderControl != null)
				fSliderY = sliderControl.SliderUpDown(fTotalHeight);
			
			if (luckyStoreGUI != null)
				luckyStoreGUI.Action();		
		}
		
	}
	
	// 界面绘画
	public void Draw()
	{	
		if(gdata != null && gdata.isShow)
		{
			// All layout rects are relative to this group, so the window moves as a whole when
			// gdata.x and gdata.y change.
			GUI.BeginGroup(new Rect( gdata.x, gdata.y, gdata.width, gdata.height));

			ShowWindow(gdata.id);

			GUI.EndGroup();
		}
	}

	#region UI布局实现

		////////////////////////////////////////////////////////////////////
		// 绘制窗口
		private  void ShowWindow(int iWindowID)
		{	
			// Returns right after the close event, so nothing else of the window is drawn in this
			// frame.
			if(GUI.Button(guiRes.rects[2],string.Empty,CommonStyle.returnButtonStyle))
			{
				GUIEvent(0);
				return;
			}
			// Tab 3 has no title label. Its title comes only from the selection grid.
			if (storeGridInt == 0)
				MyGUI.Label(guiRes.rects[6], S._("商城"), CommonText.str30leftStyles[0]);
			else if (storeGridInt == 1)
				MyGUI.Label(guiRes.rects[6], S._("限时折扣"), CommonText.str30leftStyles[0]);
			else if (storeGridInt == 2)
				MyGUI.Label(guiRes.rects[6], S._("星界宝库"), CommonText.str30leftStyles[0]);

			// The background panels and the bag button appear on every tab except the lucky store.
			if (storeGridInt == 0 || storeGridInt == 1 || storeGridInt == 3)
			{
				GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
				GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
				if (MyGUI.Button(guiRes.rects[61], S._("\u3000背包"), packageBtStyle))
					GUIEvent(9);
			}
			
			if (storeGridInt == 0)
			{
				DrawTypeBtnList();	// 类型按钮列表 
				// The list and the detail panel draw only once the list for curStoreType exists.
				// Until the requested list arrives, only the type buttons show.
				if (BusinessManager.StoreSellList != null && BusinessManager.StoreSellList.ContainsKey(curStoreType))
				{
					if (BusinessManager.StoreSellList.ContainsKey(curStoreType))
						DrawList(BusinessManager.StoreSellList[curStoreType]);
					DrawSelectInfo(); //  绘制信息区
				}
			}
			else if (storeGridInt == 1)
			{
				// The limited tab draws only when the store type is Limit, which event 101 and the
				// Limit constructor set.
				if (curStoreType == BusinessManager.EnumStoreType.Limit && BusinessManager.StoreSellList != null && BusinessManager.StoreSellList.ContainsKey(curStoreType))
				{
					if (BusinessManager.StoreSellList.ContainsKey(curStoreType))
						DrawList(BusinessManager.StoreSellList[curStoreType]);
					DrawSelectInfo(); //  绘制信息区
				}
			}
			else if (storeGridInt == 2)
			{
				if (luckyStoreGUI != null)
					luckyStoreGUI.Draw();
			}
			else if (storeGridInt == 3)
			{
				DrawNPCShopList();
			}
			
			// GUI.enabled is global Unity state. It is saved, narrowed to focus for the selection
			// grid, then restored so later controls are not affected.
			bool isOnFocusGui = GUI.enabled;             // 保存参数标识
			if (gdata != null)
				GUI.enabled = isOnFocusGui && gdata.isFocus;
			// One column, stretched to one row height per label, so the grid holds all four tabs
			// stacked vertically.
			Rect rQ = new Rect(guiRes.rects[28].x, guiRes.rects[28].y, guiRes.rects[28].width, guiRes.rects[28].height * selStrings.Length);
			selectGridInt = MyGUI.SelectionGrid(rQ, this.selectGridInt, selStrings, 1, CommonStyle.buttonStyle3);
			GUI.enabled = isOnFocusGui;
			// A click on the grid changes selectGridInt. The mismatch with storeGridInt then
			// raises event 101, which applies the new tab.
			if (selectGridInt != storeGridInt)
				GUIEvent(101);

			// Drawn last so the flying purchase icon stays above the window contents.
			Graphics.DrawFlyIcon();
		}

		#region sell list       出售物品列表
		// 特价出售的物品列表
		private void DrawList(List<Props> showList)
		{
			// A null or empty list shows a message only when the store type has a name in
			// dicSellTypes and the input state allows it. Otherwise the area stays blank.
			if(showList == null || showList.Count <= 0)
			{
				if(dicSellTypes.ContainsKey((int)curStoreType) && Control.inputManager.GetState())
						GUI.Label(guiRes.rects[3],string.Format(S._("暂时没有{0}出售...(ㄒoㄒ)"),dicSellTypes[(int)curStoreType]),CommonText.str28middleStyles[9]);	
				return;
			}

			// The outer group clips to the list area. The inner group is shifted by fSliderY to
			// scroll and is sized fTotalHeight.
			GUI.BeginGroup(guiRes.rects[3]);

			GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[3].width, fTotalHeight));
			// 展示物品列表
			for(int i = 0;i < showList.Count;i++)
			{
				// Cell offset: column i % 3 times cell width, row (i - i % 3) / 3 times cell
				// height (integer division), minus the list origin, because the cell rects are in
				// window space. For i = 4 this is column 1, row 1.
				float iX = ((i % iPerRowCount) * guiRes.rects[26].width - guiRes.rects[3].x);
				float iY = ((i - (i % iPerRowCount)) / iPerRowCount) * guiRes.rects[26].height - guiRes.rects[3].y;
				// The offset is computed before this skip, so a null entry leaves an empty slot
				// instead of shifting later cells.
				if(showList[i] == null || showList[i].businessAttr == null)
					continue;
				// 起始位置 13
				// 底板素材
				GUI.DrawTexture(new Rect(guiRes.rects[13].x + iX, guiRes.rects[13].y + iY, guiRes.rects[13].width,guiRes.rects[13].height),guiRes.images[13]);
				GUI.DrawTexture(new Rect(guiRes.rects[1].x + iX, guiRes.rects[1].y + iY, guiRes.rects[1].width,guiRes.rects[1].height),guiRes.images[1]);
				// 画底色
				GUI.DrawTexture(new Rect(guiRes.rects[17].x + iX, guiRes.rects[17].y + iY, guiRes.rects[17].width,guiRes.rects[17].height),guiRes.images[17]);
				GUI.DrawTexture(new Rect(guiRes.rects[17].x + iX, guiRes.rects[17].y + iY, guiRes.rects[17].width,guiRes.rects[17].height),CommonTexture2.PropsColorBGSquare[showList[i].iQuality]);
				// 画物品
				if(showList[i].texPicture != null)
					GUI.DrawTexture(new Rect(guiRes.rects[17].x + iX, guiRes.rects[17].y + iY, guiRes.rects[17].width, guiRes.rects[17].height), showList[i].texPicture);
				// 限购图片
				if(showList[i].businessAttr.iLeftBuyCount >= 0)
					GUI.DrawTexture(new Rect(guiRes.rects[17].x + iX, guiRes.rects[17].y + iY, guiRes.rects[17].width,guiRes.rects[17].height),texLimitBuy);
				// 新品或特惠图片
				if(showList[i].businessAttr.iSellState == 1)
				{
					if(Time.time % 0.5 < 0.25)
						GUI.DrawTexture(new Rect(guiRes.rects[17].x + iX, guiRes.rects[17].y + iY, guiRes.rects[17].width,guiRes.rects[17].height),texNew[0]);
					else
						GUI.DrawTexture(new Rect(guiRes.rects[17].x + iX, guiRes.rects[17].y + iY, guiRes.rects[17].width,guiRes.rects[17].height),texNew[1]);
				}
				else if(showList[i].businessAttr.iSellState == 2)
				{
					if(Time.time % 0.5 < 0.25)
						GUI.DrawTexture(new Rect(guiRes.rects[17].x + iX, guiRes.rects[17].y + iY, guiRes.rects[17].width,guiRes.rects[17].height),texHot[0]);
					else
						GUI.DrawTexture(new Rect(guiRes.rects[17].x + iX, guiRes.rects[17].y + iY, guiRes.rects[17].width,guiRes.rects[17].height),texHot[1]);
				}
				// 名字
				MyGUI.Label(new Rect(guiRes.rects[23].x + iX, guiRes.rects[23].y + iY, guiRes.rects[23].width, guiRes.rects[23].height),showList[i].strName + "x" + showList[i].businessAttr.iPerNum,CommonText.str20middleStyles[0]);

				//--------------显示所需经济类型和票 
				// 金钱图
				if((showList[i].businessAttr.iMoneyType > 0) && (showList[i].businessAttr.iTicketID > 0))
				{
					// 金钱图
					GUI.DrawTexture(new Rect(guiRes.rects[83].x + iX, guiRes.rects[83].y + iY, guiRes.rects[83].width,guiRes.rects[83].height),guiRes.images[83]);
					// 金钱图
					GUI.DrawTexture(new Rect(guiRes.rects[85].x + iX, guiRes.rects[85].y + iY, guiRes.rects[85].width,guiRes.rects[85].height),guiRes.images[85]);
					int iMoneyType = showList[i].businessAttr.iMoneyType;
					// The money type indexes EconomicIcon, so the icon is skipped when the type
					// falls outside the array. The price label still draws.
					if ((iMoneyType > 0) && (iMoneyType < CommonTexture2.EconomicIcon.Length))
						GUI.DrawTexture(new Rect(guiRes.rects[21].x + iX, guiRes.rects[21].y + iY, guiRes.rects[21].width,guiRes.rects[21].height),CommonTexture2.EconomicIcon[iMoneyType]);
					GUI.Label(new Rect(guiRes.rects[24].x + iX, guiRes.rects[24].y  + iY, guiRes.rects[24].width,guiRes.rects[24].height),string.Empty + showList[i].businessAttr.iBuyPrice,CommonText.str24leftStyles[4]);
					GUI.Label(new Rect(guiRes.rects[33].x + iX, guiRes.rects[33].y  + iY, guiRes.rects[33].width,guiRes.rects[33].height),S._("和"),CommonText.str18leftStyles[9]);
					// 票底图
					GUI.DrawTexture(new Rect(guiRes.rects[22].x + iX, guiRes.rects[22].y + iY, guiRes.rects[22].width,guiRes.rects[22].height),CommonTexture2.PropsColorBGSquare[showList[i].businessAttr.iTicketQuality]);
					if(showList[i].businessAttr.texTicketIcon != null)
						GUI.DrawTexture(new Rect(guiRes.rects[22].x + iX, guiRes.rects[22].y + iY, guiRes.rects[22].width,guiRes.rects[22].height),showList[i].businessAttr.texTicketIcon);
					GUI.Label(new Rect(guiRes.rects[25].x + iX, guiRes.rects[25].y  + iY, guiRes.rects[25].width,guiRes.rects[25].height),string.Empty + showList[i].businessAttr.iTicketPrice,CommonText.str20leftStyles[4]);
				}
				// 显示原价和现价
				if((showList[i].businessAttr.iMoneyType > 0) && (showList[i].businessAttr.iTicketID <= 0))
				{
					int iMoneyType = showList[i].businessAttr.iMoneyType;
					// When the price is unchanged, one price is shown. Otherwise the old price
					// gets a dash drawn over it in the first slot, and the current price goes in
					// the second slot.
					if(showList[i].businessAttr.iOldPrice == showList[i].businessAttr.iBuyPrice)
					{
						GUI.DrawTexture(new Rect(guiRes.rects[83].x + iX, guiRes.rects[83].y + iY, guiRes.rects[83].width,guiRes.rects[83].height),guiRes.images[83]);
						if ((iMoneyType > 0) && (iMoneyType < CommonTexture2.EconomicIcon.Length))
							GUI.DrawTexture(new Rect(guiRes.rects[21].x + iX, guiRes.rects[21].y + iY, guiRes.rects[21].width,guiRes.rects[21].height),CommonTexture2.EconomicIcon[iMoneyType]);
						GUI.Label(new Rect(guiRes.rects[24].x + iX, guiRes.rects[24].y + iY, guiRes.rects[24].width,guiRes.rects[24].height),string.Empty + showList[i].businessAttr.iBuyPrice,CommonText.str24leftStyles[4]);
					}
					else
					{
						GUI.DrawTexture(new Rect(guiRes.rects[83].x + iX, guiRes.rects[83].y + iY, guiRes.rects[83].width,guiRes.rects[83].height),guiRes.images[83]);
						GUI.DrawTexture(new Rect(guiRes.rects[85].x + iX, guiRes.rects[85].y + iY, guiRes.rects[85].width,guiRes.rects[85].height),guiRes.images[85]);
						GUI.Label(new Rect(guiRes.rects[33].x + iX, guiRes.rects[33].y  + iY, guiRes.rects[33].width,guiRes.rects[33].height),S._("折后"),CommonText.str16leftStyles[9]);
						if((iMoneyType > 0) && (iMoneyType < CommonTexture2.EconomicIcon.Length))
							GUI.DrawTexture(new Rect(guiRes.rects[21].x + iX, guiRes.rects[21].y + iY, guiRes.rects[21].width,guiRes.rects[21].height),CommonTexture2.EconomicIcon[iMoneyType]);
						GUI.Label(new Rect(guiRes.rects[24].x + iX, guiRes.rects[24].y + iY, guiRes.rects[24].width,guiRes.rects[24].height),string.Empty + showList[i].businessAttr.iOldPrice,CommonText.str24leftStyles[4]);
						GUI.Label(new Rect(guiRes.rects[24].x + iX, guiRes.rects[24].y + iY, guiRes.rects[24].width,guiRes.rects[24].height),"——",CommonText.str24leftStyles[7]);
						if((iMoneyType > 0) && (iMoneyType < CommonTexture2.EconomicIcon.Length))
							GUI.DrawTexture(new Rect(guiRes.rects[22].x + iX, guiRes.rects[22].y + iY, guiRes.rects[22].width,guiRes.rects[22].height),CommonTexture2.EconomicIcon[iMoneyType]);
						GUI.Label(new Rect(guiRes.rects[25].x + iX, guiRes.rects[25].y + iY, guiRes.rects[25].width,guiRes.rects[25].height),string.Empty + showList[i].businessAttr.iBuyPrice,CommonText.str20leftStyles[4]);
					}
				}
				// 票
				if((showList[i].businessAttr.iMoneyType <= 0) && (showList[i].businessAttr.iTicketID > 0))
				{
					// 票底图
					GUI.DrawTexture(new Rect(guiRes.rects[83].x + iX, guiRes.rects[83].y + iY, guiRes.rects[83].width,guiRes.rects[83].height),guiRes.images[83]);
					GUI.DrawTexture(new Rect(guiRes.rects[21].x + iX, guiRes.rects[21].y + iY, guiRes.rects[21].width,guiRes.rects[21].height),CommonTexture2.PropsColorBGSquare[showList[i].businessAttr.iTicketQuality]);
					if(showList[i].businessAttr.texTicketIcon != null)
						GUI.DrawTexture(new Rect(guiRes.rects[21].x + iX, guiRes.rects[21].y + iY, guiRes.rects[21].width,guiRes.rects[21].height),showList[i].businessAttr.texTicketIcon);
					GUI.Label(new Rect(guiRes.rects[24].x + iX, guiRes.rects[24].y  + iY, guiRes.rects[24].width,guiRes.rects[24].height),string.Empty + showList[i].businessAttr.iTicketPrice,CommonText.str24leftStyles[4]);
				}
				// 剩余数量
				if(showList[i].businessAttr.iLeftNum >= 0)
				{
					GUI.DrawTexture(new Rect(guiRes.rects[70].x + iX, guiRes.rects[70].y + iY, guiRes.rects[70].width,guiRes.rects[70].height),guiRes.images[70]);
					if(showList[i].businessAttr.iLeftNum == 0)
						MyGUI.Label(new Rect(guiRes.rects[71].x + iX, guiRes.rects[71].y + iY, guiRes.rects[71].width,guiRes.rects[71].height),S._("已售完"),CommonText.str16leftStyles[7]);
					else
						MyGUI.Label(new Rect(guiRes.rects[71].x + iX, guiRes.rects[71].y + iY, guiRes.rects[71].width,guiRes.rects[71].height),string.Format(S._("剩余:{0}份"),showList[i].businessAttr.iLeftNum),CommonText.str16leftStyles[12]);
				}
				// 剩余时间
				if (showList[i].businessAttr.iLeftTime > 0 && showList[i].businessAttr.businessLeftTimeEvent != null)
				{
					int iSurplusTime = showList[i].businessAttr.businessLeftTimeEvent.GetSurplusTime();
					if (iSurplusTime > 0)
						GUI.Label(new Rect(guiRes.rects[72].x + iX, guiRes.rects[72].y + iY, guiRes.rects[72].width, guiRes.rects[72].height), Utils.GetTime2(iSurplusTime), CommonText.str16leftStyles[8]);
					else
						GUI.Label(new Rect(guiRes.rects[72].x + iX, guiRes.rects[72].y + iY, guiRes.rects[72].width, guiRes.rects[72].height), S._("已过期"), CommonText.str16leftStyles[7]);
				}

				// 选择按钮及选中光效
				if(GUI.Button(new Rect(guiRes.rects[13].x + iX, guiRes.rects[13].y + iY, guiRes.rects[13].width,guiRes.rects[13].height),string.Empty,UnityEngine.GUIStyle.none))
				{
					// A press counts only when sliderControl.IsClick is true. The cell goes into
					// the pending fields, and event 102 decides what it does.
					if(sliderControl.IsClick)
					{
						iWTSelectIndex = i;
						wTSelectProps = showList[i];
						// Start rect for the fly icon. It leaves the two list groups by adding
						// back the list origin and the scroll offset.
						rectIconFlyS = new Rect(guiRes.rects[17].x + iX + guiRes.rects[3].x, guiRes.rects[17].y + iY + guiRes.rects[3].y + fSliderY, guiRes.rects[17].width, guiRes.rects[17].height);
						GUIEvent(102);
					}
				}
				// 光效
				if(i == iCurSelectIndex)
					GUI.DrawTexture(new Rect(guiRes.rects[13].x + iX, guiRes.rects[13].y + iY, guiRes.rects[13].width, guiRes.rects[13].height), guiRes.images[4]);
			}

			GUI.EndGroup();

			GUI.EndGroup();

			// 划条
			if(sliderControl.IsNeedDrawBar)
				GUI.Label(sliderControl.SliderBarRect(),string.Empty,CommonStyle.sliderBarStyle);

			if(sliderControl.isNeedDrawTopShade)
				GUI.DrawTexture(guiRes.rects[29],guiRes.images[29]);
			if(sliderControl.isNeedDrawEndShade)
				GUI.DrawTexture(guiRes.rects[82],guiRes.images[82]);
		}
		#endregion
		
		#region TLZ        类型绘制
		// 绘制类型按钮列表
		private void DrawTypeBtnList()
		{
			// The five type buttons raise events 4 to 8. Image 63 is drawn as a highlight over
			// whichever button's type equals curStoreType, and each label is drawn after its
			// button so it stays on top.
			if(MyGUI.Button(guiRes.rects[56],string.Empty,CommonStyle.buttonStyle,CommonText.outLineColors[1]))
			{
				GUIEvent(4);
			}
			if(curStoreType == BusinessManager.EnumStoreType.DaoJu)
				GUI.DrawTexture(guiRes.rects[63],guiRes.images[63]);
			MyGUI.Label(guiRes.rects[56],S._("新鲜货"),CommonText.str20middleStyles[18],1f,CommonText.outLineColors[1]);
			if(MyGUI.Button(guiRes.rects[57],string.Empty,CommonStyle.buttonStyle,CommonText.outLineColors[1]))
			{
				GUIEvent(5);
			}
			if(curStoreType == BusinessManager.EnumStoreType.BaoShi)
				GUI.DrawTexture(guiRes.rects[51],guiRes.images[63]);
			MyGUI.Label(guiRes.rects[57],S._("宝石"),CommonText.str20middleStyles[18],1f,CommonText.outLineColors[1]);
			if(MyGUI.Button(guiRes.rects[58],string.Empty,CommonStyle.buttonStyle,CommonText.outLineColors[1]))
			{
				GUIEvent(6);
			}
			if(curStoreType == BusinessManager.EnumStoreType.ChongWu)
				GUI.DrawTexture(guiRes.rects[88],guiRes.images[63]);
			MyGUI.Label(guiRes.rects[58],S._("宠物"),CommonText.str20middleStyles[18],1f,CommonText.outLineColors[1]);
			if(MyGUI.Button(guiRes.rects[59],string.Empty,CommonStyle.buttonStyle,CommonText.outLineColors[1]))
			{
				GUIEvent(7);
			}
			if(curStoreType == BusinessManager.EnumStoreType.ZuoJi)
				GUI.DrawTexture(guiRes.rects[89],guiRes.images[63]);
			MyGUI.Label(guiRes.rects[59],S._("坐骑"),CommonText.str20middleStyles[18],1f,CommonText.outLineColors[1]);
			if(MyGUI.Button(guiRes.rects[60],string.Empty,CommonStyle.buttonStyle,CommonText.outLineColors[1]))
			{									
				GUIEvent(8);
			}
			if(curStoreType == BusinessManager.EnumStoreType.ShiZhuang)
				GUI.DrawTexture(guiRes.rects[90],guiRes.images[63]);
			MyGUI.Label(guiRes.rects[60],S._("时装"),CommonText.str20middleStyles[18],1f,CommonText.outLineColors[1]);
		}
		#endregion

		#region 物品详细介绍及购买
		// 绘制物品信息
		private void DrawSelectInfo()
		{
			// Nothing else in the panel draws without a selected item that has business data,
			// including the buy button.
			if(curSelectProps == null || curSelectProps.businessAttr == null)
			{
				GUI.Label(guiRes.rects[18],S._("未选中商品"),CommonText.str26middleStyles[9]);
				return;
			}
			int iEconomicType = curSelectProps.businessAttr.iMoneyType;
			// iMoneyType is cast to the economy enum, so the owned amount is in the same currency
			// as the price.
			int playerHaveEconomic = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iEconomicType);
			
			GUI.DrawTexture(guiRes.rects[20],guiRes.images[20]);
			GUI.DrawTexture(guiRes.rects[5],guiRes.images[17]);
			GUI.DrawTexture(guiRes.rects[5],CommonTexture2.PropsColorBGSquare[curSelectProps.iQuality]);
			if(curSelectProps.texPicture != null)
				GUI.DrawTexture(guiRes.rects[5],curSelectProps.texPicture);
			MyGUI.Label(guiRes.rects[46],curSelectProps.strName,CommonText.str22leftStyles[0]);
			GUI.Label(guiRes.rects[53],S._("使用等级"),CommonText.str18leftStyles[14]);
			GUI.DrawTexture(guiRes.rects[62],guiRes.images[62]);
			// The required level label switches to the alternate style when the player's level is
			// below the item's.
			if(PlayerManager.player.iLevel >= curSelectProps.iPlayerLevel)
				MyGUI.Label(guiRes.rects[55],"Lv." + curSelectProps.iPlayerLevel,CommonText.str20middleStyles[19]);
			else
				MyGUI.Label(guiRes.rects[55],"Lv." + curSelectProps.iPlayerLevel,CommonText.str20middleStyles[7]);
			
			// 基础属性
			string attrString = string.Empty;
			if (curSelectProps.baseAttr != null && curSelectProps.baseAttr.Count > 0)
			{
				// Each attribute becomes one line ending in a newline. Attributes whose string is
				// null are left out, and when none remain only the description is shown.
				foreach (KeyValuePair <int, int> kvp in curSelectProps.baseAttr)
				{
					string attrValue = EnumManager.GetAttrString(((EnumManager.EnumAttrType)kvp.Key), kvp.Value);
					if (attrValue != null)
						attrString += attrValue + "\n";
				}
			}
			if (attrString != string.Empty)
				GUI.Label(guiRes.rects[47], string.Format("{0}\n<color={1}>{2}</color>", curSelectProps.strDes, CommonText.strTextColors[1], attrString), CommonText.str18upperleftStyles[15]);
			else
				GUI.Label(guiRes.rects[47], curSelectProps.strDes, CommonText.str18upperleftStyles[15]);
			// 限购数量
			if(curSelectProps.businessAttr.iLeftBuyCount >= 0)
			{
				if(curSelectProps.businessAttr.iLeftBuyCount == 0)
					GUI.Label(guiRes.rects[80],S._("购买次数已用完"),CommonText.str20leftStyles[7]);
				else
					GUI.Label(guiRes.rects[80],string.Format(S._("<color={0}>限购：</color><color={1}>{2}份</color>"),CommonText.strTextColors[8],CommonText.strTextColors[15],curSelectProps.businessAttr.iLeftBuyCount),CommonText.str20leftStyles[0]);
				// 限购剩余刷新时间
				if(curSelectProps.businessAttr.iLeftRefreshTime > 0 && curSelectProps.businessAttr.limitRefreshTimeEvent != null)
				{
					int iTime = curSelectProps.businessAttr.limitRefreshTimeEvent.GetSurplusTime();
					if(iTime > 0)
						GUI.Label(guiRes.rects[81],string.Format(S._("<color={0}>刷新：</color><color={1}>{2}</color>"),CommonText.strTextColors[8],CommonText.strTextColors[15],Utils.GetTime2(iTime)),CommonText.str20leftStyles[0]);
					else
						GUI.Label(guiRes.rects[81],S._("可再次购买！"),CommonText.str20leftStyles[1]);
				}
			}
			// 个数
			GUI.Label(guiRes.rects[30],S._("数量:"),CommonText.str20leftStyles[8]);
			GUI.DrawTexture(guiRes.rects[39],guiRes.images[39]);
			// Shows items, not lots. For example, 3 lots of an item sold 5 per lot shows 15.
			GUI.Label(guiRes.rects[50],string.Empty + iBuyFenShu * curSelectProps.businessAttr.iPerNum,CommonText.str24middleStyles[0]);
			// 进度块
			GUI.DrawTexture(guiRes.rects[86],guiRes.images[86]);
			GUI.DrawTexture(guiRes.rects[87],guiRes.images[86]);
			
			// 花费及拥有
			GUI.Label(guiRes.rects[31],S._("花费:"),CommonText.str18leftStyles[8]);
			GUI.Label(guiRes.rects[32],S._("拥有:"),CommonText.str18leftStyles[8]);
			// 金钱券组合
			if(curSelectProps.businessAttr.iBuyPrice > 0 && curSelectProps.businessAttr.iTicketPrice > 0)
			{
				GUI.DrawTexture(guiRes.rects[73], CommonTexture2.EconomicIcon[iEconomicType]);	
				int value0 = curSelectProps.businessAttr.iBuyPrice * iBuyFenShu;
				if(playerHaveEconomic >= value0)
					GUI.Label(guiRes.rects[40],string.Empty + value0,CommonText.str20leftStyles[15]);
				else
					GUI.Label(guiRes.rects[40],string.Empty + value0,CommonText.str20leftStyles[7]);			
				GUI.DrawTexture(guiRes.rects[35],CommonTexture2.EconomicIcon[iEconomicType]);
				GUI.Label(guiRes.rects[41],Utils.ValueFormatToMillion(playerHaveEconomic),CommonText.str20leftStyles[15]);		
				
				GUI.DrawTexture(guiRes.rects[34],CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);	
				if(curSelectProps.businessAttr.texTicketIcon != null)
					GUI.DrawTexture(guiRes.rects[34],curSelectProps.businessAttr.texTicketIcon);
				// 查看票信息
				if(GUI.Button(guiRes.rects[34],string.Empty,CommonStyle.rectEmptyButtonStyle))
				{
					ViewTicket(curSelectProps.businessAttr.iTicketID);
				}
				int value1  = curSelectProps.businessAttr.iTicketPrice * iBuyFenShu;
				// Ticket holdings come from the cached iTicketTotalHave, not a fresh query, so
				// they change only through SetSelectInfo and UpdateSelectInfo.
				if(iTicketTotalHave >= value1)
					GUI.Label(guiRes.rects[43],string.Empty + value1,CommonText.str20leftStyles[15]);
				else
					GUI.Label(guiRes.rects[43],string.Empty + value1,CommonText.str20leftStyles[7]);
				GUI.DrawTexture(guiRes.rects[36],CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
				if(curSelectProps.businessAttr.texTicketIcon != null)
					GUI.DrawTexture(guiRes.rects[36],curSelectProps.businessAttr.texTicketIcon);
				if(GUI.Button(guiRes.rects[36],string.Empty,CommonStyle.rectEmptyButtonStyle))
				{
					ViewTicket(curSelectProps.businessAttr.iTicketID);
				}
				GUI.Label(guiRes.rects[42],string.Empty + iTicketTotalHave,CommonText.str20leftStyles[15]);
			}
			//金钱
			if((curSelectProps.businessAttr.iBuyPrice > 0) && (curSelectProps.businessAttr.iTicketPrice <= 0))
			{
				GUI.DrawTexture(guiRes.rects[73], CommonTexture2.EconomicIcon[iEconomicType]);	
				int value2 = curSelectProps.businessAttr.iBuyPrice * iBuyFenShu;
				if(playerHaveEconomic >= value2)
					GUI.Label(guiRes.rects[40],string.Empty + value2,CommonText.str20leftStyles[15]);
				else
					GUI.Label(guiRes.rects[40],string.Empty + value2,CommonText.str20leftStyles[7]);
				GUI.DrawTexture(guiRes.rects[35],CommonTexture2.EconomicIcon[iEconomicType]);
				GUI.Label(guiRes.rects[41],Utils.ValueFormatToMillion(playerHaveEconomic),CommonText.str20leftStyles[15]);
			}
			// 票
			if((curSelectProps.businessAttr.iBuyPrice <= 0) && (curSelectProps.businessAttr.iTicketPrice > 0))
			{
				GUI.DrawTexture(guiRes.rects[73],CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
				if(curSelectProps.businessAttr.texTicketIcon != null)
					GUI.DrawTexture(guiRes.rects[73],curSelectProps.businessAttr.texTicketIcon);
				if(GUI.Button(guiRes.rects[73],string.Empty,CommonStyle.rectEmptyButtonStyle))
				{
					ViewTicket(curSelectProps.businessAttr.iTicketID);
				}
				int value3 = curSelectProps.businessAttr.iTicketPrice * iBuyFenShu;
				if(iTicketTotalHave >= value3)
					GUI.Label(guiRes.rects[40],string.Empty + value3,CommonText.str20leftStyles[15]);
				else
					GUI.Label(guiRes.rects[40],string.Empty + value3,CommonText.str20leftStyles[7]);
				
				GUI.DrawTexture(guiRes.rects[35],CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
				if(curSelectProps.businessAttr.texTicketIcon != null)
					GUI.DrawTexture(guiRes.rects[35],curSelectProps.businessAttr.texTicketIcon);
				if(GUI.Button(guiRes.rects[35],string.Empty,CommonStyle.rectEmptyButtonStyle))
				{
					ViewTicket(curSelectProps.businessAttr.iTicketID);
				}
				GUI.Label(guiRes.rects[41],string.Empty + iTicketTotalHave,CommonText.str20leftStyles[15]);
			}
			// 增加购买数量事件
			if(GUI.Button(guiRes.rects[50],string.Empty,CommonStyle.rectEmptyButtonStyle))
				GUIEvent(105);
			if(GUI.Button(guiRes.rects[37],string.Empty,CommonStyle.reduceButtonRect2Style))
				GUIEvent(103);
			if(GUI.Button(guiRes.rects[38],string.Empty,CommonStyle.addButtonRect2Style))
				GUIEvent(104);

			// isEnableBuy comes from the level check in SetSelectInfo. When it is false, the panel
			// shows the two level lines instead of a buy button.
			if(isEnableBuy)
			{
				// With no purchases left, the button is drawn gray but stays clickable, so event
				// 106 can show the reason in a tip.
				if (curSelectProps.businessAttr.iLeftBuyCount == 0)
				{
					Graphics.DrawGrayTexture(guiRes.rects[44], CommonStyle.buttonStyle24.normal.background);
					MyGUI.Label(guiRes.rects[44],S._("购买"),CommonText.str24middleStyles[10]);
					if (MyGUI.Button(guiRes.rects[44], string.Empty, UnityEngine.GUIStyle.none))
						GUIEvent(106);
				}
				else
				{
					if(MyGUI.Button(guiRes.rects[44],S._("购买"),CommonStyle.buttonStyle24,CommonText.outLineColors[1]))
					{
						GUIEvent(106);
					}
				}
			}
			else
			{
				GUI.Label(guiRes.rects[48],strNeedLevelInfo,CommonText.str24leftStyles[15]);
				GUI.Label(guiRes.rects[49],strPlayerLevelInfo,CommonText.str24leftStyles[15]);
			}
		}
		#endregion

		
		#region NPCShop       NPC商城
		/// <summary>
		/// Draws the NPC-shop tab from BusinessManager.listNpcShopIndexData using the guiRes_SM
		/// layout. Selection lives in curSelectNpcShop, and the go button raises event 200.
		/// </summary>
		private void DrawNPCShopList()
		{
			if (BusinessManager.listNpcShopIndexData == null || BusinessManager.listNpcShopIndexData.Count <= 0)
				return;

			// Defaults to the first shop, so the detail area and go button have a target before
			// any click.
			if (curSelectNpcShop == null)
				curSelectNpcShop = BusinessManager.listNpcShopIndexData[0];

			// Recomputed on every draw from the shop count. For example, 7 shops give ceil(7 / 3)
			// = 3 rows. This overwrites the sell-list height, since both tabs share fTotalHeight.
			fTotalHeight = (int)Mathf.Ceil(BusinessManager.listNpcShopIndexData.Count / (float)iPerRowCount) * guiRes_SM.rects[26].height;
			GUI.BeginGroup(guiRes_SM.rects[3]);
			GUI.BeginGroup(new Rect(0, fSliderY, guiRes_SM.rects[3].width, fTotalHeight));

			// 展示物品列表
			for (int indI = 0; indI < BusinessManager.listNpcShopIndexData.Count; indI++)
			{
				// Same grid mapping as DrawList, but with the guiRes_SM cell and list rects.
				float iX = ((indI % iPerRowCount) * guiRes_SM.rects[26].width - guiRes_SM.rects[3].x);
				float iY = ((indI - (indI % iPerRowCount)) / iPerRowCount) * guiRes_SM.rects[26].height - guiRes_SM.rects[3].y;
				if (BusinessManager.listNpcShopIndexData[indI] == null)
					continue;

				// 底板素材
				GUI.DrawTexture(new Rect(guiRes_SM.rects[13].x + iX, guiRes_SM.rects[13].y + iY, guiRes_SM.rects[13].width, guiRes_SM.rects[13].height), guiRes_SM.images[13]);
				GUI.DrawTexture(new Rect(guiRes_SM.rects[1].x + iX, guiRes_SM.rects[1].y + iY, guiRes_SM.rects[1].width, guiRes_SM.rects[1].height), guiRes_SM.images[1]);
				// 画底色
				GUI.DrawTexture(new Rect(guiRes_SM.rects[17].x + iX, guiRes_SM.rects[17].y + iY, guiRes_SM.rects[17].width, guiRes_SM.rects[17].height), CommonTexture2.PropsColorBGSquare[1]);
				// 画物品
				if (BusinessManager.listNpcShopIndexData[indI].texIcon != null)
					GUI.DrawTexture(new Rect(guiRes_SM.rects[17].x + iX, guiRes_SM.rects[17].y + iY, guiRes_SM.rects[17].width, guiRes_SM.rects[17].height), BusinessManager.listNpcShopIndexData[indI].texIcon);
				// 名字
				MyGUI.Label(new Rect(guiRes_SM.rects[23].x + iX, guiRes_SM.rects[23].y + iY, guiRes_SM.rects[23].width, guiRes_SM.rects[23].height), BusinessManager.listNpcShopIndexData[indI].strName, CommonText.str24middleStyles[0]);
				// 选中状态图片素材
				if (curSelectNpcShop != null && curSelectNpcShop.iBianHao == BusinessManager.listNpcShopIndexData[indI].iBianHao)
					GUI.DrawTexture(new Rect(guiRes_SM.rects[4].x + iX, guiRes_SM.rects[4].y + iY, guiRes_SM.rects[4].width, guiRes_SM.rects[4].height), guiRes_SM.images[4]);

				// 选择按钮
				if (GUI.Button(new Rect(guiRes_SM.rects[13].x + iX, guiRes_SM.rects[13].y + iY, guiRes_SM.rects[13].width, guiRes_SM.rects[13].height), "", CommonStyle.rectEmptyButtonStyle))
				{
					// As in DrawList, a press changes the selection only when the slider reports a
					// click.
					if (sliderControl.IsClick)
					{
						curSelectNpcShop = BusinessManager.listNpcShopIndexData[indI];
					}
				}
			}

			GUI.EndGroup();
			GUI.EndGroup();
			
			if (sliderControl.isNeedDrawTopShade)	// 向下滑动才有上遮罩
				GUI.DrawTexture(guiRes_SM.rects[29], guiRes_SM.images[29]);
			
			if (sliderControl.isNeedDrawEndShade)	// 上下都存在时才 有下遮罩
				GUI.DrawTexture(guiRes_SM.rects[82], guiRes_SM.images[82]);
	
			Graphics.DrawTextureWithPixBorder(guiRes_SM.rects[20], guiRes_SM.images[20], 30);
			// The go button is live only with a selected shop. Otherwise a gray copy with the same
			// label is drawn.
			if (curSelectNpcShop != null)
			{
				GUI.Label(guiRes_SM.rects[46], curSelectNpcShop.strName, CommonText.str26leftStyles[16]);	// 名字
				GUI.Label(guiRes_SM.rects[47], curSelectNpcShop.strDes, CommonText.str22upperleftStyles[16]);	// 介绍
				if (MyGUI.Button(guiRes_SM.rects[44], S._("立即前往"), CommonStyle.buttonStyle24, CommonText.outLineColors[1]))
				{
					GUIEvent(200);
				}
			}
			else
			{
				Graphics.DrawGrayTexture(guiRes_SM.rects[44], CommonStyle.buttonStyle24.normal.background);
				MyGUI.Label(guiRes_SM.rects[44], S._("立即前往"), CommonText.str24middleStyles[10]);
			}
		}
		#endregion

	#endregion
	
	#region 属性及功能函数
	////////////////////////////////////////
	
	// 当前按下的按钮
	public int CurrentClickButton()
	{
		// Always returns 0.
		return 0;
	}
	
	// 绘制提示框
	public void DrawHintBox(Rect targetposition, bool showme,HintType type)
	{
	}
	
	// 获取GUI
	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	// 界面事件处理      GUI驱动
	public void GUIEvent(int eventType)
	{
		// Recorded before any check, so currentGUIEventType is set even for events that are then
		// ignored.
		Control.guiManager.currentGUIEventType = eventType;
		// Events are dropped when the window lacks focus, the input manager is not ready, or the
		// guide manager blocks UI events.
		if(!gdata.isFocus || !Control.inputManager.GetState())
			return;
		
		if(!Control.myGuideManager.CanTriggerUiEvent())
    		return;

		// Tab switches play the tab sound, other events play the click sound, and close plays
		// none.
		if(eventType == 101)
		{
			//点击类型切换标签音效
			Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
		}			
		else if(eventType != 0)
		{
			//点击操作音效
			Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
		}

		// While the lucky store refuses input, every event except close is dropped, and the grid
		// value snaps back to the applied tab so event 101 is not raised again.
		if(storeGridInt == 2 && eventType != 0 && luckyStoreGUI != null && !luckyStoreGUI.isGUIEnable())	// 幸运卡界面不可操作时
		{
			selectGridInt = storeGridInt;
			return;
		}
		
		// 关闭
		if(eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_StoreBusinessGUI);
		}
		// 打开或切换药品消耗品列表
		else if(eventType == 4)
		{
			curStoreType = BusinessManager.EnumStoreType.DaoJu;
			CheckSellList(curStoreType);
		}		
		// 打开或切换宝石列表
		else if(eventType == 5)
		{
			curStoreType = BusinessManager.EnumStoreType.BaoShi;
			CheckSellList(curStoreType);
		}
		// 打开或切换宠物列表
		else if(eventType == 6)
		{
			curStoreType = BusinessManager.EnumStoreType.ChongWu;
			CheckSellList(curStoreType);
		}
		// 打开或切换坐骑列表
		else if(eventType == 7)
		{
			curStoreType = BusinessManager.EnumStoreType.ZuoJi;
			CheckSellList(curStoreType);
		}
		// 打开或切换时装列表
		else if(eventType == 8)
		{
			curStoreType = BusinessManager.EnumStoreType.ShiZhuang;
			CheckSellList(curStoreType);
		}
		else if(eventType == 9)	// 玩家背包
		{
			// If the full-screen window is already open, this window just closes. Otherwise every
			// window closes and a full-screen view with equipment and bag opens.
			if(Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI) != null)
				Control.guiManager.CloseGUI(GUIDef.GUI_StoreBusinessGUI);
			else
			{
				Control.guiManager.CloseAllGUI();
				PackageGUI package2 =  new PackageGUI(true);
				PlayerEquipGUI player = new PlayerEquipGUI();
				Control.guiManager.OpenGUI(new FullScreenGUI(player,package2));
			}
		}
		else if(eventType == 10) // 充值
		{
			Control.playerManager.HandleRecharge();
		}
		else if(eventType == 101)
		{
			// Applies the grid choice. Tab 0 resets the type to DaoJu, tab 1 to Limit, and tab 2
			// loads lucky-store data. Tab 3 loads nothing here, because DrawNPCShopList reads
			// BusinessManager's list directly.
			storeGridInt = selectGridInt;
			if(storeGridInt == 0)
			{
				curStoreType = BusinessManager.EnumStoreType.DaoJu;
				CheckSellList(curStoreType);
			}
			else if(storeGridInt == 1)
			{
				curStoreType = BusinessManager.EnumStoreType.Limit;
				CheckSellList(curStoreType);
			}
			else if(storeGridInt == 2)
			{
				InitLuckyStoreDdata();
			}
		}
		else if(eventType == 102)	// 选中
		{
			// A first click on another cell selects it and resets the lot count to 1. A repeat
			// click on the selected cell opens the item's detail view.
			if(iWTSelectIndex != iCurSelectIndex)
			{
				iCurSelectIndex = iWTSelectIndex;
				curSelectProps = wTSelectProps;
				iBuyFenShu = 1;
				
				SetSelectInfo();
			}
			else    // 再次点击查看详细属性
			{
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps,true,-1,curSelectProps.iPropsId,-1);
			}
		}
		else if(eventType == 103)	// 减少购买数量
		{
			// Never goes below one lot.
			if(iBuyFenShu > 1)
				iBuyFenShu--;
		}
		else if(eventType == 104)	// 增加购买数量
		{
			// Checks run in order: sold out, stock, purchase count used up, purchase limit, stack
			// limit. For example, with 10 per lot and a stack of 99, going from 9 to 10 lots needs
			// 100 items and is refused.
			if(curSelectProps.businessAttr.iLeftNum == 0)
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("该商品已售完"),CommonText.textColors[7],false));
			else if(curSelectProps.businessAttr.iLeftNum > 0 && (iBuyFenShu + 1 > curSelectProps.businessAttr.iLeftNum))
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("该商品剩余数量不足"),CommonText.textColors[7],false));
			else if(curSelectProps.businessAttr.iLeftBuyCount == 0)
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("该商品无法再次购买"),CommonText.textColors[7],false));
			else if(curSelectProps.businessAttr.iLeftBuyCount > 0 && (iBuyFenShu + 1 > curSelectProps.businessAttr.iLeftBuyCount))
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("已达到购买数量限制"),CommonText.textColors[7],false));
			else if((iBuyFenShu + 1) * curSelectProps.businessAttr.iPerNum > curSelectProps.iMaxStack)
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("单次购买不能超过物品堆叠上限"),CommonText.textColors[7],false));
			else
				iBuyFenShu++;
		}
		else if(eventType == 105)	// 批量购买
		{
			// Hands the selected item to the business manager for a multiple purchase. The lot
			// count here is not passed.
			Control.businessManager.HandleBuyMultiple(1,curSelectProps);
		}
		else if(eventType == 106)	// 购买
		{
			// Sets the package manager's current item first, then refuses sold-out items and
			// used-up limits with a tip. Otherwise it sends the purchase with the current lot
			// count.
			Control.packageManager.CurSelectProps = curSelectProps;
			if(curSelectProps.businessAttr.iLeftNum == 0)
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("该商品已售完"),CommonText.textColors[7],false));
			else if(curSelectProps.businessAttr.iLeftBuyCount == 0)
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("该商品无法再次购买"),CommonText.textColors[7],false));
			else
				Control.businessManager.HandleBuyFromNPCAndStore(1, iBuyFenShu);
		}
		else if(eventType == 107)
		{
			// Opens the detail view of the ticket that ViewTicket stored, with a drop menu entry.
			Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps,true,-1,iCurSelectTicketID,-1,null,new EnumMenu[] { EnumMenu.PropsDrop });
		}
		else if (eventType == 200)
		{
			HandleOpenNPCShop();
		}

	}

	/// <summary>
	/// 前往NPC商店
	/// </summary>
	private void HandleOpenNPCShop()
	{
		// Dispatches on iType: 1 opens the guild store and 2 the horde store, both only while
		// PlayerManager.isInScene. Type 0 tracks an NPC or opens a shop by ID.
		if (curSelectNpcShop == null)
			return;

		if (curSelectNpcShop.iType == 1)
		{
			if (PlayerManager.isInScene)
				GuildManager.OpenGuildStoreGUI();
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请先回到主城，再进行追踪"), false));
			}
		}
		else if (curSelectNpcShop.iType == 2)
		{
			if (PlayerManager.isInScene)
				Control.hordeManager.OpenHordeBusinessGUI();
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请先回到主城，再进行追踪"), false));
			}
		}
		else if (curSelectNpcShop.iType == 0)
		{
			// An NPC ID takes precedence over a shop ID. Tracking needs scene type EScene or EWild
			// and closes all windows first.
			if (curSelectNpcShop.iNpcID > 0)
			{
				//非场景界面不能传送，请先离开
				if (SceneManager.sceneCore.eSceneType == ESceneType.EScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
				{
					Control.guiManager.CloseAllGUI();
					Control.npcManager.TrackNPC(curSelectNpcShop.iNpcID, true);
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请先回到主城，再进行追踪"), false));
				}
			}
			else if (curSelectNpcShop.iShopID > 0)
			{
				Control.guiManager.OpenGUI(new NPCBusinessGUI(curSelectNpcShop.iShopID, curSelectNpcShop.strName));
			}
		}
	}

	//查看票
	private void ViewTicket(int iTicketID)
	{
		// Stored first, because event 107 reads iCurSelectTicketID.
		iCurSelectTicketID = iTicketID;
		GUIEvent(107);
	}

	// 获取焦点控制
	public void SetFoucs(bool ok)
	{
		// Focus goes down to the slider and the lucky-store window, so their input follows this
		// window's focus.
		gdata.isFocus = ok;
		if(sliderControl != null)
			sliderControl.SetFoucs(ok);

		if (luckyStoreGUI != null)
			luckyStoreGUI.SetFoucs(ok);
	}
	#endregion
	
	private void InitLuckyStoreDdata()
	{		
		// When either lucky-store data set is missing, the business manager is asked to load it.
		// Otherwise the nested window only needs its icons set up.
		if(BusinessManager.luckyStoreBaseData == null || BusinessManager.LuckyStoreProps == null)
		{
			Control.businessManager.InitLuckyLotteryData(true);
		}
		else{
		  if(luckyStoreGUI != null)
			 luckyStoreGUI.InitIcons();
		}
	}
	
	private void CheckSellList(BusinessManager.EnumStoreType type)
	{
		// A missing, null or empty list clears the selection and scroll before requesting it, so
		// the old type's selection is not shown while waiting. A list already present is applied
		// at once.
		if(BusinessManager.StoreSellList == null || !BusinessManager.StoreSellList.ContainsKey(type) || BusinessManager.StoreSellList[type] == null 
			|| BusinessManager.StoreSellList[type].Count <= 0)
		{
			curSelectProps = null;
			iCurSelectIndex = -1;
			iBuyFenShu = 1;
			fTotalHeight = 0;
			fSliderY = 0;
			Control.businessManager.RequestStoreSellList(true,type);
		}
		else	// 初始化出售的物品
		{
			SetSellList(BusinessManager.StoreSellList[type]);
		}
	}
	
	// 设置出售的列表
	public void SetSellList(List<Props> list)
	{
		// Called with a new list: clears selection, lot count and scroll, and moves the slider to
		// the top before choosing a new selection.
		curSelectProps = null;
		iCurSelectIndex = -1;
		iBuyFenShu = 1;
		fTotalHeight = 0;
		fSliderY = 0;
		if (sliderControl != null)
			sliderControl.SlideToTop();

		if(list == null)
		{
			fTotalHeight = 0;
			return ;
		}
		
		// 设置选中信息
		if(list != null && list.Count > 0)
		{
			// The preferred item is matched by iPropsId. With no match, or no preferred item, the
			// first entry is selected.
			bool flag = false;
			if(defaultSelectProps != null)
			{
				// 当指定了首选物品后，处理相应的ui元素
				for(int i = 0; i < list.Count;i++)
				{
					if(defaultSelectProps.iPropsId == list[i].iPropsId)
					{
						curSelectProps = list[i];
						iCurSelectIndex = i;
						flag = true;
						break;
					}
				}
			}
			
			if(!flag)
			{
				curSelectProps = list[0];	
				iCurSelectIndex = 0;
			}
			
		}
		
		
		
		// Same cell mapping as DrawList, giving the fly-icon start for the preselected cell at
		// scroll offset 0.
		float iX = ((iCurSelectIndex % iPerRowCount) * guiRes.rects[26].width - guiRes.rects[3].x);
		float iY = ((iCurSelectIndex - (iCurSelectIndex % iPerRowCount)) / iPerRowCount) * guiRes.rects[26].height - guiRes.rects[3].y;
		
		rectIconFlyS = new Rect(guiRes.rects[17].x + iX + guiRes.rects[3].x, guiRes.rects[17].y + iY + guiRes.rects[3].y + fSliderY, guiRes.rects[17].width, guiRes.rects[17].height);
		
		// Refreshes the ticket count, level check and package selection for the newly chosen item.
		SetSelectInfo();
		
		// Rows times cell height plus the gap from the list top to the first cell. For example, 7
		// items make ceil(7 / 3) = 3 rows.
		fTotalHeight = (int)Mathf.Ceil(list.Count / (float)iPerRowCount) * guiRes.rects[26].height + (guiRes.rects[26].y - guiRes.rects[3].y);
		
		// 初始化图标
		InitIcons(list);
	}

	// 
	public void RemoveAndFlyString(int iFlag,int iBianHao,int leftNum,int leftBuyTime,int iFenShu)
	{
		// Handles a purchase result; iFlag follows OPTType. Without a selected item nothing is
		// updated, including the fly icon.
		if(curSelectProps == null || curSelectProps.businessAttr == null)
			return ;
		
		// On success, the local ticket count drops by the lots bought, the icon flies from the
		// selected cell to the landing rect, and the bag button starts flashing.
		if(iFlag == 0)	//成功购买物品
		{
			UpdateSelectInfo(iFenShu);
			
			Graphics.AddIconReadyToFly(rectIconFlyS,rectIconFlyT,curSelectProps.strPictureName, null, 0.5f, 0.7f, 0, 1.3f);
			FlashTheBtnName(0);
		}
		else if(iFlag == 1)	// 已经购买完
		{
			// Sold out and limit reached only patch the selected item. The grid and detail panel
			// pick the change up on the next draw.
			curSelectProps.businessAttr.iLeftNum = 0;	
		}
		else if(iFlag == 2)	// 折扣已经过期 重新请求出售列表
		{
			// Expired discount: the selection and scroll are cleared and the list of the current
			// type is requested again.
			curSelectProps = null;
			iCurSelectIndex = -1;
			iBuyFenShu = 1;
			fTotalHeight = 0;
			fSliderY = 0;
			Control.businessManager.RequestStoreSellList(true,curStoreType);		
		}
		else if(iFlag == 3)	// 限购物品的限购数量已经购买完
		{
			curSelectProps.businessAttr.iLeftBuyCount = 0;
		}
	}
	
	private void UpdateSelectInfo(int iFenShu)
	{
		if(curSelectProps == null || curSelectProps.businessAttr == null)
			return ;
		
		// Only the ticket count is cached, so only it is adjusted. For example, a ticket price of
		// 2 with 3 lots removes 6. Money is read from the player on every draw.
		iTicketTotalHave -= curSelectProps.businessAttr.iTicketPrice * iFenShu;
	}
	
	private void FlashTheBtnName(int iFlag)
	{
		// Flag 0 restarts the flash from zero. Flag 1, called each frame from Action, advances it.
		if (iFlag == 0)
		{
			this.isFlashing = true;
			this.fStartFlashTime = 0.0f;
		}
		else if (iFlag == 1 && this.isFlashing)
		{
			// The flash is checked before the timer advances. Once it reaches fFlashTime it stops
			// and restores the onNormal texture.
			if (fStartFlashTime >= fFlashTime)
			{
				isFlashing = false;
				fStartFlashTime = 0;
				packageBtStyle.normal.background = packageBtStyle.onNormal.background;
				return;
			}

			this.fStartFlashTime += Time.deltaTime;
			// Alternates 0.15 s slices within 0.75 s: active, normal, active, normal, active. This
			// gives three pressed-looking blinks.
			if (this.fStartFlashTime % this.fFlashTime < this.fFlashSpace)
				packageBtStyle.normal.background = packageBtStyle.active.background;
			else if (this.fStartFlashTime % this.fFlashTime >= this.fFlashSpace && fStartFlashTime % fFlashTime < 2 * fFlashSpace)
				this.packageBtStyle.normal.background = this.packageBtStyle.onNormal.background;
			else if (fStartFlashTime % fFlashTime >= 2 * fFlashSpace && fStartFlashTime % fFlashTime < 3 * fFlashSpace)
				packageBtStyle.normal.background = packageBtStyle.active.background;
			else if (fStartFlashTime % fFlashTime >= 3 * fFlashSpace && fStartFlashTime % fFlashTime < 4 * fFlashSpace)
				packageBtStyle.normal.background = packageBtStyle.onNormal.background;
			else if (fStartFlashTime % fFlashTime >= 4 * fFlashSpace && fStartFlashTime % fFlashTime < 5 * fFlashSpace)
				packageBtStyle.normal.background = packageBtStyle.active.background;
			else
				packageBtStyle.normal.background = packageBtStyle.onNormal.background;
		}
	}
	
	public void SetSelectInfo()
	{
		if(curSelectProps == null || curSelectProps.businessAttr == null)
			return ;
		
		// The ticket count is refreshed from the package manager on every selection, which resets
		// the local deductions from UpdateSelectInfo.
		iTicketTotalHave = Control.packageManager.GetPropsMoneyCountByID(curSelectProps.businessAttr.iTicketID,1);
		// 物品等级限制判断
		int  iNeedLevelType = curSelectProps.businessAttr.iNeedLevelType;
	    // Buying is allowed unless the level check below applies. The check runs only for a
	    // minimum level of 0 or more and a non-zero level type.
	    isEnableBuy = true;
		int iNeedLevel = curSelectProps.businessAttr.iMinLevel;
		if(iNeedLevel >= 0 && iNeedLevelType != 0)
		{
			// A non-null result disables buying and supplies two lines: index 0 is the
			// required-level text and index 1 is the player-level text.
			string[] levelInfo = Control.businessManager.CheckBuyLevelEnable(iNeedLevelType,iNeedLevel);
			if(levelInfo != null){
				isEnableBuy = false;
				strNeedLevelInfo = levelInfo[0];
				strPlayerLevelInfo = levelInfo[1];	
			}
		}
		Control.packageManager.CurSelectProps = curSelectProps;
	}
	
	public void SetBuyFenShu(int iFenShu)
	{
		// Sets the lot count directly. The limits that event 104 applies are not checked here.
		iBuyFenShu = iFenShu;
	}

	#region 物品购买列表物品/票 图标初始化
	// 初始化图标
	private void InitIcons(List<Props> list)
	{
		if(list != null)
		{
			for(int i = 0; i < list.Count;i++)
			{
				// Loads only missing icons, and ticket icons only for items with a positive ticket
				// price, so a repeat call on the same list loads nothing.
				if(list[i].texPicture == null)
					list[i].texPicture = Resource.GetIcon(list[i].strPictureName,1,1,false);
				
				if(list[i].businessAttr != null && list[i].businessAttr.iTicketPrice > 0 && list[i].businessAttr.texTicketIcon == null)
					list[i].businessAttr.texTicketIcon = Resource.GetIcon(list[i].businessAttr.strTicketIcon,1,1,false);
	
			}	
		}
	}
	
	// 释放图标
	private void FreeIcons()
	{
		// Frees the item and ticket icons of every list in BusinessManager.StoreSellList by their
		// names, and nulls the fields so InitIcons would load them again.
		if(BusinessManager.StoreSellList == null || BusinessManager.StoreSellList.Count <= 0)
			return;

		foreach(KeyValuePair<BusinessManager.EnumStoreType,List<Props>> kvp in BusinessManager.StoreSellList)
		{
			if(kvp.Value == null || kvp.Value.Count <= 0)
				continue;
			for(int i = 0; i < kvp.Value.Count; i++)
			{
				if(kvp.Value[i] == null)
					continue;
				
				if((kvp.Value[i].texPicture != null))
				{
					Resource.FreeIcon(kvp.Value[i].strPictureName);
					kvp.Value[i].texPicture = null;
				}
				
				if((kvp.Value[i].businessAttr != null) && (kvp.Value[i].businessAttr.texTicketIcon != null))
				{
					Resource.FreeIcon(kvp.Value[i].businessAttr.strTicketIcon);
					kvp.Value[i].businessAttr.texTicketIcon = null;
				}
				
			}	
		}
	}
	
	#endregion 
}
