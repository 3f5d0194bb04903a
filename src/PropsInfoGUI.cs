/*
 * Shows a detail popup for one item and, for an item of big type iEnumPropsBigType[1] that is not
 * being worn, also shows the worn item in the same slot beside it for comparison. The constructor
 * stores the item. Init loads drop info, menu labels and GuiData, then InitData builds the layout:
 * it finds the worn counterpart, turns each item's attribute groups into parallel text and style
 * lists, builds the action menu, and sizes, centres and sets the scroll bounds of the window. Each
 * frame, Draw and Action render the panels, buttons and a scrolled attribute area and turn clicks
 * into numbered GUIEvent calls. Events 2 to 5 flip view flags and rerun InitData, event 0 closes
 * the window, and event 1 closes it and then runs the chosen menu action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class PropsInfoGUI : IGUI
{
    /// <summary>
    /// Window state shared with the GUI manager. Free sets it to null, so Draw and Action check it
    /// before use, and InitData writes its position and size.
    /// </summary>
    private GuiData gdata;
    private GUIResource dressGuiRes;//双开时,右侧界面
    private GUIResource mainGuiRes; //加载详细界面
    /// <summary>
    /// Full pixel height each panel needs: the resource height, one line per attribute row, the
    /// description height, and one extra line each for a time limit and for durability. InitData
    /// takes the larger of the two values and caps it.
    /// </summary>
    private int iMainTotalHeight;
    private int iDressTotalHeight;
    private Rect rectCloseWindow;   //关闭窗口区域(除了下方操作按钮区域)
    /// <summary>
    /// Screen-space strip below the last menu button; Action closes the window on a click inside
    /// it. It stays empty until DrawOperateBtn first runs, so no click can fall in it before then.
    /// </summary>
    private Rect rectUnderBtns; 
    private Rect rectPerLine;       //每行属性高度
    private Rect rectMenuBtn;       //右侧菜单按钮大小
    private bool isShowTotalAttr;   //是否显示所有属性
	private bool isTryDress;		//时装专用,是否试穿
    #region 主要/次要界面相关变量
    //主显示的道具
    private Props MainProps;
    private bool isMainFitProfesser;    //主区道具是否适合本职业
    //次要显示的道具,通常是比较装备时,身上已经装备的同类型装备
    private Props DressProps;
    private Rect rectLimitWindow;
    #endregion

    #region 滚动条相关
    private Rect rectEquipSlider;
    private Rect rectPropsSlider;
    private SliderControl sliderControl;
    /// <summary>
    /// Vertical offset of the scrolled content, read back from SliderControl each frame. DrawProps
    /// shifts the inner group by it and hides the try-on button once it drops below -10 scaled
    /// pixels.
    /// </summary>
    private float fSliderY;
    /// <summary>
    /// Height of the scrollable content: the taller panel's attribute rows plus its description,
    /// plus one line for a time limit and one for durability if either item has them.
    /// </summary>
    private float fSliderTotalHeight;
    /// <summary>
    /// Screen-space scroll area handed to SliderControl, taken from rectEquipSlider or
    /// rectPropsSlider depending on the main item's big type. Its height also clips the attribute
    /// group in DrawProps.
    /// </summary>
    private Rect rectSliderArea;
    #endregion
    private Rect[] mainStarsRect;
    private Rect[] dressStarsRect;
    private string strDressNames;   //次要界面 名字等数据
    private string strMainNames;     //主要的界面 名字等数据
    private List<string> listMainAttrNames; //主要的界面 属性列表
    private List<GUIStyle> listMainAttrStyle;   //属性显示样式
    private List<string> listDressAttrNames; //次要的界面 属性列表
    private List<GUIStyle> listDressAttrStyle;   //属性显示样式
    private Rect rectMainDes;   //主要道具描述信息
    private Rect rectDressDes;  //次要道具描述信息
    private EnumMenu clickMenu; //按钮标识
    private List<EnumMenu> curOperateMenus; //当前真正所需的操作菜单
    private Dictionary<EnumMenu, string> allMenus; //所有菜单的名称
    /// <summary>
    /// Cleared by BuildMenuBtn after its first run and by SetMenuBtn. The automatic menu is
    /// therefore built at most once, even though InitData reruns on every view toggle.
    /// </summary>
    private bool isNeedAutoBuidMenu = true;

    #region 外部通过本构造函数调用打开界面,显示内容
    /// <summary>
    /// 显示道具信息
    /// </summary>
    /// <param name="p">显示道具</param>
    public PropsInfoGUI(Props p)
    {
        // A null item is swapped for a blank Props, so MainProps is never null for the rest of the
        // window's life.
        if (p == null) {
            p = new Props();
        }
        MainProps = p;  //保存显示道具
    }
    #endregion
    /// <summary>
    /// 初始化所有菜单的名称
    /// </summary>
    private void InitMenuNames()
    {
        // Maps each menu id to its button label. DrawOperateBtn indexes this dictionary directly,
        // so any id placed in curOperateMenus must have an entry here or the lookup throws.
        // Several ids share a label, and BuildMenuBtn may overwrite the DressEquip entry.
        allMenus = new Dictionary<EnumMenu, string>();
        allMenus.Add(EnumMenu.DressEquip, S._("装备"));
        allMenus.Add(EnumMenu.TakeOffEquip, S._("卸下"));
        allMenus.Add(EnumMenu.TiLian, S._("提炼"));
        allMenus.Add(EnumMenu.UseBox, S._("开启"));
        allMenus.Add(EnumMenu.UsePackage, S._("使用"));
        allMenus.Add(EnumMenu.UseMedicines, S._("使用"));
        allMenus.Add(EnumMenu.UsePet, S._("孵化"));
        allMenus.Add(EnumMenu.UseMount, S._("召唤"));
        allMenus.Add(EnumMenu.UseFashion, S._("激活"));
        allMenus.Add(EnumMenu.UseChengHao, S._("使用"));
        allMenus.Add(EnumMenu.UseDaiZhan, S._("使用"));
        allMenus.Add(EnumMenu.UseJFJuan, S._("使用"));
        allMenus.Add(EnumMenu.UseCangBaoTu, S._("寻宝"));
        allMenus.Add(EnumMenu.UseGuildProps, S._("使用"));
        allMenus.Add(EnumMenu.UseFashionSuiPian, S._("兑换"));
        allMenus.Add(EnumMenu.UsePetProps, S._("使用"));
        allMenus.Add(EnumMenu.UseExpandProps, S._("使用"));
        allMenus.Add(EnumMenu.UseDuLiProps, S._("使用"));
        allMenus.Add(EnumMenu.UseDaiBiProps, S._("使用"));
        allMenus.Add(EnumMenu.UseFaBaoProps, S._("使用"));
        allMenus.Add(EnumMenu.ComposeEquip, S._("兑换"));
        allMenus.Add(EnumMenu.SplitProps, S._("拆分"));
        allMenus.Add(EnumMenu.ThrowProps, S._("销毁"));
        allMenus.Add(EnumMenu.ShowProps, S._("展示"));
        allMenus.Add(EnumMenu.PropsDrop, S._("获取"));

        allMenus.Add(EnumMenu.SoldToNPC, S._("出售"));

        allMenus.Add(EnumMenu.DressFashion, S._("装备"));
        allMenus.Add(EnumMenu.TakeOffFashion, S._("卸下"));
        allMenus.Add(EnumMenu.FashionBreak, S._("分解"));
        allMenus.Add(EnumMenu.BuyFromNPC, S._("购买"));
        allMenus.Add(EnumMenu.BuyFromStore, S._("购买"));
        allMenus.Add(EnumMenu.BuyBack, S._("回购"));
        allMenus.Add(EnumMenu.BuyFromAuction, S._("购买"));
        allMenus.Add(EnumMenu.EmailSeller, S._("联系卖家"));

		allMenus.Add(EnumMenu.TryDressFashion, S._("试穿"));

		allMenus.Add(EnumMenu.ComposeStones, S._("升级"));
		allMenus.Add(EnumMenu.ComposeStonesOneKey, S._("全部升级"));
		allMenus.Add(EnumMenu.UseStones, S._("使用"));
		
		allMenus.Add(EnumMenu.PutOnPackage, S._("取回背包"));
		allMenus.Add(EnumMenu.PutOnWareHouse, S._("放入仓库"));
    }
    public void SetGUIResourceList()
    {
        // Both fields are assigned in InitData (dressGuiRes only in the two-panel layout), so the
        // list receives whatever InitData left in them.
        Control.guiManager.guiResources.Add(dressGuiRes);
        Control.guiManager.guiResources.Add(mainGuiRes);
    }
    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou2", 0, 0);
		// For a big-type-1 item that is not being worn, opening switches straight into try-on
		// (event 4). This is skipped if durability is tracked and used up, or if try-on is already
		// on. GUIEvent still applies its focus, input and guide checks, so the switch can be
		// dropped.
		if (MainProps != null && MainProps.iBigType == EnumManager.iEnumPropsBigType[1] && MainProps.iFromWhere != EnumManager.EnumFromWhere.Dressing)		//是装备并且不是穿着的
        {
            //开启时装试穿
            if ((MainProps.iMaxNaiJiu <= 0 || MainProps.iCurNaiJiu > 0) && !isTryDress)
            {
                //显示装备的详细属性值
		        GUIEvent(4);
            }
        }
    }
    public void Close()
    {
        // Closing frees what this window created. MainProps itself is kept, which event 1 relies
        // on because it closes the window before running the action.
        Free();
    }
    public void Init()
    {
        // Drop info is loaded first because BuildMenuBtn, reached through InitData, offers the
        // acquisition button only when this dictionary holds the item's id.
        Control.packageManager.LoadPropsDropInfo(true);
        // Labels must exist before InitData, since BuildMenuBtn may rename the DressEquip entry.
        InitMenuNames();
        // GuiData must exist before InitData, which writes its position, width and height.
        gdata = new GuiData();
        gdata.isShow = false;
        // GUIEvent closes the window by this id.
        gdata.id = GUIDef.GUI_PropsInfoGUI;  
        rectUnderBtns = new Rect(0, 0, 0, 0);       //默认按钮为不可用状态矩形
        // Builds resources, attribute lists, the menu and the layout for the current view flags.
        // Events 2 to 5 repeat this same call.
        InitData();
    }
    private void Free()
    {
        // Draw and Action test gdata for null, so after this the window neither draws nor reacts
        // to input.
        this.gdata = null;
        if (dressGuiRes != null)
        {
            dressGuiRes.Free();
            dressGuiRes = null;
        }
        if (mainGuiRes != null)
        {
            mainGuiRes.Free();
            mainGuiRes = null;
        }
        if (sliderControl != null) {
            sliderControl.Free();
            sliderControl = null;
        }
        // Items not being worn have their development data reset on close, undoing what
        // GetPropsAttrList computed for display. Worn items keep theirs.
        if (MainProps != null && MainProps.iFromWhere != EnumManager.EnumFromWhere.Dressing)
        {
            MainProps.ResetDevelopData();
        }
        // Releases the icons that GetPropsAttrList loaded into texPicture for each shown item.
        if (MainProps != null)
        {
            Resource.FreeIcon(MainProps.strPictureName);
        }
        if (DressProps != null)
        {
            Resource.FreeIcon(DressProps.strPictureName);
        }
    }

    public void Action()
    {
        // Input is handled only while the window is both shown and focused.
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            //1.响应关闭消息
            Vector2 mouse = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // A left click outside the window, or in the empty strip below the menu buttons,
                // closes it through event 0. Clicks on the buttons themselves are handled in
                // DrawOperateBtn.
                if (rectCloseWindow.Contains(mouse) == false
                    || rectUnderBtns.Contains(mouse) == true)
                {
                    GUIEvent(0);
                    return;
                }
            }
            if (sliderControl != null)
            {
                // The slider is given the content height computed in InitData and returns the new
                // content offset used by DrawProps.
                fSliderY = sliderControl.SliderUpDown(fSliderTotalHeight);
            }
        }
    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // Everything drawn inside this group uses coordinates relative to the window origin.
            // The mouse rectangles tested in Action add gdata.x and gdata.y to match screen space.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowMainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// 最低级装备背包界面
    /// </summary>
    /// <param name="iwindowID"></param>
    private void ShowMainWindow(int iwindowID)
    {
        // The comparison panel is drawn before the main one, and menu buttons are drawn only with
        // the main panel. In the two-panel layout, InitData has passed mainGuiRes a one-panel x
        // offset through Replace.
        if (DressProps != null && dressGuiRes != null)
        {
            DrawProps(false, DressProps, dressGuiRes, strDressNames, rectDressDes, listDressAttrNames, listDressAttrStyle);
        }
        if (MainProps != null && mainGuiRes != null)
        {
            DrawProps(true, MainProps, mainGuiRes, strMainNames, rectMainDes, listMainAttrNames, listMainAttrStyle);
            DrawOperateBtn();
        }
    }
    /// <summary>
    /// Draws one panel from a resource's numbered rects and images. The header shows the name with
    /// stars or the icon, then price, refining value, binding, type, level, class and score lines.
    /// Below it sits a clipped, scrolled group with time limit, durability, the prepared attribute
    /// rows and the description. Big type 1 uses one set of rect indices plus stars, arrows, an
    /// attribute toggle and try-on; other types use a simpler set. isMain gates the arrows and
    /// try-on.
    /// </summary>
    private void DrawProps(bool isMain, Props showProps, GUIResource guiRes, string strNames
        , Rect rectDes, List<string> listNames, List<GUIStyle> listStyle)
    {
        // The background is stretched to the full window height rather than the resource's own
        // height, so both panels match the taller one.
        Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[2].x, guiRes.rects[2].y, guiRes.rects[2].width, gdata.height), guiRes.images[2], 80);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        // The name style is picked by quality, so iQuality must be a valid index into
        // str22middleStyles.
        MyGUI.Label(guiRes.rects[9], strNames, CommonText.str22middleStyles[showProps.iQuality]);
        Rect rectNameBottom;
        Rect rectAttrBottom;
        if (showProps.iBigType == EnumManager.iEnumPropsBigType[1])
        {
            //绘制10颗星星以及星等
            for (int i = 0; i < 10; i++)
            {
                // All ten empty slots are drawn first, spaced by the width of rects[32], so the
                // filled stars drawn next sit on top of them.
                float fOffx = i * guiRes.rects[32].width;
                GUI.DrawTexture(new Rect(guiRes.rects[4].x + fOffx, guiRes.rects[4].y, guiRes.rects[4].width, guiRes.rects[4].height), guiRes.images[4]);
            }
            // iCurStarsLevel packs a tier and a count. For 23, the tier is 2 and the count 3:
            // three slots get StarsIcon[2], and because the tier is at least 1, the other seven
            // get StarsIcon[1]. For 7, seven StarsIcon[0] stars are drawn and the last three slots
            // stay empty.
            int iStarLevel = showProps.iCurStarsLevel / 10;                //星等等级
            int iStarNum = showProps.iCurStarsLevel % 10;               //满星等级
            for (int i = 0; i < iStarNum; i++)
            {
                float fOffx = i * guiRes.rects[32].width;
                GUI.DrawTexture(new Rect(guiRes.rects[4].x + fOffx, guiRes.rects[4].y, guiRes.rects[4].width, guiRes.rects[4].height), CommonTexture2.StarsIcon[iStarLevel]);
            }
            if (iStarLevel >= 1)
            {
                for (int i = iStarNum; i < 10; i++)
                {
                    float fOffx = i * guiRes.rects[32].width;
                    GUI.DrawTexture(new Rect(guiRes.rects[4].x + fOffx, guiRes.rects[4].y, guiRes.rects[4].width, guiRes.rects[4].height), CommonTexture2.StarsIcon[iStarLevel - 1]);
                }
            }

            //绘制装备相关左侧信息
            GUI.DrawTexture(guiRes.rects[53], CommonTexture2.PropsColorBGSquare[showProps.iQuality]);
            if (showProps.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[53], showProps.texPicture);
            }
            // Items with the BuKeJiaoYi binding show a not-for-sale label. Others show the iYinBi
            // sale price followed by a coin icon.
            if (showProps.iBinDing == EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                GUI.Label(guiRes.rects[47], S._("不可出售"), CommonText.str18leftStyles[7]);
            }
            else
            {
                string temp = string.Format(S._("出售：{0}"), showProps.iYinBi);
                GUI.Label(guiRes.rects[47], temp, CommonText.str18leftStyles[15]);
                //绘制金币的Icon
                float fWidth = CommonText.str18leftStyles[15].CalcSize(new GUIContent(temp)).x;
                // The icon's x is the label's x plus the measured text width, so it sits right
                // after the price whatever its digit count. Only its y and size come from
                // rects[49].
                GUI.DrawTexture(new Rect(guiRes.rects[47].x + fWidth, guiRes.rects[49].y, guiRes.rects[49].width, guiRes.rects[49].height), guiRes.images[37]);
            }
            // A positive iJinBi shows the refining value with its own icon; zero or less shows a
            // cannot-refine label in style 7.
            if (showProps.iJinBi > 0)
            {
                string temp = string.Format(S._("提炼：{0}"), showProps.iJinBi);
                GUI.Label(guiRes.rects[48], temp, CommonText.str18leftStyles[15]);
                //绘制金币的Icon
                float fWidth = CommonText.str18leftStyles[15].CalcSize(new GUIContent(temp)).x;
                GUI.DrawTexture(new Rect(guiRes.rects[48].x + fWidth, guiRes.rects[50].y, guiRes.rects[50].width, guiRes.rects[50].height), guiRes.images[38]);
            }
            else
            {
                GUI.Label(guiRes.rects[48], S._("无法提炼"), CommonText.str18leftStyles[7]);
            }
            // strEnumBinDing is indexed by the binding value, which must lie within that array.
            MyGUI.Label(guiRes.rects[54], EnumManager.strEnumBinDing[showProps.iBinDing], CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[55], string.Format(S._("类型：{0}"), showProps.strTypeName), CommonText.str18leftStyles[16]);
            // When the required level is above the player's, the line switches to a rich-text form
            // with two color tags from strTextColors. Otherwise the line is printed in style 15.
            if (showProps.iPlayerLevel > PlayerManager.player.iLevel)
            {
                GUI.Label(guiRes.rects[56], string.Format(S._("<color={0}>需求等级：</color><color={1}>{2}</color>"), CommonText.strTextColors[15],CommonText.strTextColors[7], showProps.iPlayerLevel), CommonText.str18leftStyles[0]);
            }
            else {
                GUI.Label(guiRes.rects[56], string.Format(S._("需求等级：{0}"), showProps.iPlayerLevel), CommonText.str18leftStyles[15]);
            }
            // isFitProfessor is read as stored on the item. When it is false, the class line uses
            // the same two-color rich-text form.
            if (showProps.isFitProfessor)
            {
                GUI.Label(guiRes.rects[57], string.Format(S._("职业：{0}"), showProps.strProfessionNames), CommonText.str18leftStyles[15]);
            }
            else {
                GUI.Label(guiRes.rects[57], string.Format(S._("<color={0}>职业：</color><color={1}>{2}</color>"), CommonText.strTextColors[15], CommonText.strTextColors[7],showProps.strProfessionNames), CommonText.str18leftStyles[0]);
            }
            //当该物品有持久值属性且当前持久值<=0，说明该装备已报废
            if (showProps.iMaxNaiJiu > 0 && showProps.iCurNaiJiu<=0)
            {
                if (showProps.iBigType == EnumManager.iEnumPropsBigType[1])
                {
                    //耐久值过低提示
                    GUI.Label(guiRes.rects[58], S._("耐久值过低，装备已失效！"), CommonText.str18leftStyles[7]);
                }
            }
            else
            {
                //战斗力显示
                if (showProps.iEquipScore > 0)
                {
                    GUI.Label(guiRes.rects[58], string.Format(S._("战力评分：{0}"), showProps.iEquipScore), CommonText.str20leftStyles[15]);
                }
                //战力评分比较箭头
                if (isMain && DressProps != null)
                {
                    // The arrow bobs: for the first half of each second of Time.time it is raised
                    // by 10 scaled pixels, and for the second half it sits at its rect. At time
                    // 3.2 the offset is 10*scaleY; at 3.7 it is 0.
                    float temp = 0;
                    if (Time.time % 1f < 0.5)
                    {
                        temp = 10 * Utils.scaleY;
                    }
                    else
                    {
                        temp = 0;
                    }
                    // images[18] at rects[18] appears when the main item scores higher than the
                    // worn one, and images[19] at rects[19] when it scores lower. Equal scores
                    // show no arrow.
                    if (showProps.iEquipScore > DressProps.iEquipScore)
                    {
                        GUI.DrawTexture(new Rect(guiRes.rects[18].x, guiRes.rects[18].y - temp
                            , guiRes.rects[18].width, guiRes.rects[18].height), guiRes.images[18]);
                    }
                    if (showProps.iEquipScore < DressProps.iEquipScore)
                    {
                        GUI.DrawTexture(new Rect(guiRes.rects[19].x, guiRes.rects[19].y - temp
                            , guiRes.rects[19].width, guiRes.rects[19].height), guiRes.images[19]);
                    }
                }
            }
            // The plus/minus toggle is offered for worn items and during try-on. Pressing it
            // raises event 2 or 3, which reruns InitData, and returning at once stops drawing this
            // frame from the replaced state.
            if (showProps.iFromWhere == EnumManager.EnumFromWhere.Dressing || isTryDress)
            {
                //绘制左侧装备加减百分号
                if (isShowTotalAttr)
                {
                    if (GUI.Button(guiRes.rects[24], "", CommonStyle.reduceButtonCircleStyle))
                    {
                        GUIEvent(3);
                        return;
                    }
                }
                else
                {
                    if (GUI.Button(guiRes.rects[24], "", CommonStyle.addButtonCircleStyle))
                    {
                        GUIEvent(2);
                        return;
                    }
                }
            }
			//在个人背包中的装备可试穿
			if (isMain && showProps.iFromWhere != EnumManager.EnumFromWhere.Dressing &&
				fSliderY >= -10f * Utils.scaleY)	//向下滑动出限制区域后提示消失
			{
				// The try-on control appears only on the main panel of an item that is not being
				// worn. It is hidden once fSliderY falls below -10 scaled pixels.
				if (isTryDress)
				{
                    // While trying on, the button is built by hand: a grey texture, a cancel label
                    // and an invisible button on top that raises event 5. Otherwise a normal
                    // button raises event 4.
                    Graphics.DrawGrayTexture(guiRes.rects[33], CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(guiRes.rects[33], S._("取消"), CommonText.str24middleStyles[10]);
                    if (MyGUI.Button(guiRes.rects[33], "", GUIStyle.none))
					{
						GUIEvent(5);
						return;
					}
				}
				else if (MyGUI.Button(guiRes.rects[33], S._("试穿"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
				{
					GUIEvent(4);
					return;
				}
			}
            //绘制灰色属性下划线
            GUI.DrawTexture(guiRes.rects[22], guiRes.images[20]);
            // rectNameBottom fixes the x, width and row height of every scrolled line and the top
            // of the scroll area. rectAttrBottom is assigned here only to be replaced after the
            // rows are laid out.
            rectNameBottom = guiRes.rects[29];
            rectAttrBottom = guiRes.rects[29];
        }
        else 
        {
            // Other types get the simpler header: frame, quality square and icon in rects[41], and
            // rect indices 35 to 46 for the same price, binding, type, level, class and score
            // lines.
            GUI.DrawTexture(guiRes.rects[41], guiRes.images[41]);
            GUI.DrawTexture(guiRes.rects[41], CommonTexture2.PropsColorBGSquare[showProps.iQuality]);
            if (showProps.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[41], showProps.texPicture);
            }
            // Big type 4 items show their iPropsLevel inside the icon box.
            if (showProps.iBigType == EnumManager.iEnumPropsBigType[4])
            {   //如果是时装,左侧盒子内显示时装等级
                MyGUI.Label(guiRes.rects[41], string.Format(S._("{0}级"), showProps.iPropsLevel), CommonText.str18middleStyles[0]);
            }
            if (showProps.iBinDing == EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                GUI.Label(guiRes.rects[35], S._("不可出售"), CommonText.str18leftStyles[7]);
            }
            else
            {
                string temp = string.Format(S._("出售：{0}"), showProps.iYinBi);
                GUI.Label(guiRes.rects[35], temp, CommonText.str18leftStyles[15]);
                //绘制金币的Icon
                float fWidth = CommonText.str18leftStyles[15].CalcSize(new GUIContent(temp)).x;
                GUI.DrawTexture(new Rect(guiRes.rects[35].x + fWidth, guiRes.rects[37].y, guiRes.rects[37].width, guiRes.rects[37].height), guiRes.images[37]);
            }
            if (showProps.iJinBi > 0)
            {
                string temp = string.Format(S._("提炼：{0}"), showProps.iJinBi);
                GUI.Label(guiRes.rects[36], temp, CommonText.str18leftStyles[15]);
                //绘制金币的Icon
                float fWidth = CommonText.str18leftStyles[15].CalcSize(new GUIContent(temp)).x;
                GUI.DrawTexture(new Rect(guiRes.rects[36].x + fWidth, guiRes.rects[38].y, guiRes.rects[38].width, guiRes.rects[38].height), guiRes.images[38]);
            }
            else
            {
                GUI.Label(guiRes.rects[36], S._("无法提炼"), CommonText.str18leftStyles[7]);
            }
            MyGUI.Label(guiRes.rects[42], EnumManager.strEnumBinDing[showProps.iBinDing], CommonText.str16middleStyles[1]);
            GUI.Label(guiRes.rects[43], string.Format(S._("类型：{0}"), showProps.strTypeName), CommonText.str18leftStyles[16]);
            if (showProps.iPlayerLevel > PlayerManager.player.iLevel)
            {
                GUI.Label(guiRes.rects[44], string.Format(S._("<color={0}>需求等级：</color><color={1}>{2}</color>"), CommonText.strTextColors[15], CommonText.strTextColors[7], showProps.iPlayerLevel), CommonText.str18leftStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[44], string.Format(S._("需求等级：{0}"), showProps.iPlayerLevel), CommonText.str18leftStyles[15]);
            }
            if (showProps.isFitProfessor) {
                GUI.Label(guiRes.rects[45], string.Format(S._("职业：{0}"), showProps.strProfessionNames), CommonText.str18leftStyles[15]);
            }
            else {
                GUI.Label(guiRes.rects[45], string.Format(S._("<color={0}>职业：</color><color={1}>{2}</color>"), CommonText.strTextColors[15], CommonText.strTextColors[7],showProps.strProfessionNames), CommonText.str18leftStyles[0]);
            }
            // The durability warning and the score remain mutually exclusive here, but these types
            // get no arrows, stars or toggle buttons.
            if (showProps.iMaxNaiJiu > 0 && showProps.iCurNaiJiu <= 0)
            {
                if (showProps.iBigType == EnumManager.iEnumPropsBigType[1])
                {
                    //耐久值过低提示
                    GUI.Label(guiRes.rects[46], S._("耐久值过低，装备已失效！"), CommonText.str18leftStyles[7]);
                }
            }
            else if (showProps.iEquipScore > 0)
            {
                GUI.Label(guiRes.rects[46], string.Format(S._("战力评分：{0}"), showProps.iEquipScore), CommonText.str20leftStyles[15]);
            }
            //绘制灰色属性下划线
            GUI.DrawTexture(guiRes.rects[20], guiRes.images[20]);
            rectNameBottom = guiRes.rects[21];
            rectAttrBottom = guiRes.rects[21];
        }
        // The outer group clips to the scroll area's height, starting just under the header. The
        // inner group is moved by fSliderY and is as tall as the whole content, so rows outside
        // the outer group are cut off.
        GUI.BeginGroup(new Rect(guiRes.rects[26].x, rectNameBottom.y, guiRes.rects[26].width, rectSliderArea.height));
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[26].width, fSliderTotalHeight));
        // x converts the row rect into the outer group's coordinates. y advances by one row height
        // for each optional line drawn above the attributes.
        float x = rectNameBottom.x - guiRes.rects[26].x;
        float y = 0;
        //道具限时显示
        if (showProps.iLimitTime != -1)
        {
            // An iLimitTime of -1 adds no line. A positive value shows the remaining time from
            // GetLimitTimeString, and zero shows the expired label. Any other negative value still
            // takes a row but draws nothing in it.
            if (showProps.iLimitTime > 0)
            {
                GUI.Label(new Rect(x, y, rectNameBottom.width, rectNameBottom.height), GetLimitTimeString(showProps), CommonText.str18leftStyles[7]);
            }
            else if (showProps.iLimitTime == 0)
            {
                GUI.Label(new Rect(x, y, rectNameBottom.width, rectNameBottom.height), S._("已过期"), CommonText.str18leftStyles[7]);
            }
            y += rectNameBottom.height;
        }
        //持久值
        if (showProps.iMaxNaiJiu > 0 && showProps.iBigType == EnumManager.iEnumPropsBigType[1])
        {
            // Durability is listed only for big type 1 with a tracked maximum. An exhausted value
            // uses style 7 instead of 15.
            if (showProps.iCurNaiJiu <= 0)
            {
                GUI.Label(new Rect(x, y, rectNameBottom.width, rectNameBottom.height), string.Format(S._("装备耐久：{0}/{1}"), showProps.iCurNaiJiu, showProps.iMaxNaiJiu), CommonText.str18leftStyles[7]);
            }
            else {
                GUI.Label(new Rect(x, y, rectNameBottom.width, rectNameBottom.height), string.Format(S._("装备耐久：{0}/{1}"), showProps.iCurNaiJiu, showProps.iMaxNaiJiu), CommonText.str18leftStyles[15]);
            }
            y += rectNameBottom.height;
        }
        if (listNames != null && listNames.Count > 0)
        {
            // Each row's style comes from the listStyle entry at the same index, so
            // GetPropsAttrList must keep both lists the same length.
            for (int i = 0; i < listNames.Count; i++)
            {
                float fOffy = i * rectNameBottom.height;
                GUI.Label(new Rect(x, y + fOffy, rectNameBottom.width, rectNameBottom.height), listNames[i], listStyle[i]);
            }
            // rectAttrBottom marks the row after the last attribute. With 6 rows of height 30
            // starting at y 30, it sits at y 210, where the description begins.
            rectAttrBottom = new Rect(x, y + rectNameBottom.height * listNames.Count, rectNameBottom.width, rectNameBottom.height);
        }
        else
        {
            rectAttrBottom = new Rect(x, y, rectNameBottom.width, rectNameBottom.height);
        }
        // The description is drawn only when GetPropsAttrList measured a positive height, meaning
        // strDes was non-empty and not "~".
        if (rectDes.height > 0)
        {
            GUI.Label(new Rect(rectAttrBottom.x, rectAttrBottom.y, rectAttrBottom.width, rectDes.height), showProps.strDes, CommonText.str18upperleftStyles[15]);
        }
        GUI.EndGroup();
        GUI.EndGroup();

        //滚动向下指示
        if (sliderControl != null)
        {
            // The flashing arrow is drawn once per DrawProps call.
            sliderControl.DrawFlashingArrow(false);
        }
    }
    //绘制操作按钮
    private void DrawOperateBtn()
    {
        // With no menu, no buttons are drawn and rectUnderBtns is left as it was.
        if (curOperateMenus == null || curOperateMenus.Count <= 0) {
            return;
        }
        float fOffx = 0 * Utils.scaleX;
        float fOffy = 26 * Utils.scaleY;
        for (int i = 0; i < curOperateMenus.Count; i++)
        {
            // Buttons stack down the right edge of the window, starting 26 scaled pixels from the
            // top. With rectMenuBtn 50 high and scaleY 1, the third button (i = 2) sits at y 126.
            float fOffet = i * rectMenuBtn.height;
            Rect rectOne = new Rect(gdata.width - rectMenuBtn.width + fOffx, fOffy + fOffet, rectMenuBtn.width, rectMenuBtn.height);
            // A click records which menu id was chosen and raises event 1. Returning stops the
            // loop, so rectUnderBtns is not updated on that frame.
            if (MyGUI.Button(rectOne, allMenus[curOperateMenus[i]], CommonStyle.buttonStyle40, CommonText.outLineColors[2]))
            {
                clickMenu = curOperateMenus[i];
                GUIEvent(1);
                return;
            }
        }
        // The close strip runs from under the last button, in screen coordinates, to the window
        // bottom. With four buttons 50 high and scaleY 1, it starts 226 pixels below gdata.y.
        float fOffBottom = curOperateMenus.Count * rectMenuBtn.height;
        rectUnderBtns = new Rect(gdata.x + gdata.width - rectMenuBtn.width + fOffx, gdata.y + fOffBottom + fOffy
                , rectMenuBtn.width, gdata.height - fOffBottom - fOffy);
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
    public void GUIEvent(int eventType)
    {       
        // The event type is recorded on the GUI manager before any check, so it is set even when
        // the checks below drop the event.
        Control.guiManager.currentGUIEventType = eventType;
        // Events are ignored while the window lacks focus, while the input manager's state is
        // false, or while the guide manager disallows UI events.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        {
            if (!Control.myGuideManager.CanTriggerUiEvent())
            {
                return;
            }
            //退出
            if (eventType == 0)
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_PropsInfoGUI);
            }
            else if(eventType == 1)    //操作菜单
            {
                // The window closes first and the action runs after. The item is set as the
                // package manager's current selection and as the menu item's target before Call
                // receives the menu id as an int.
                Control.guiManager.CloseGUI(GUIDef.GUI_PropsInfoGUI);
                GameMenuItem menu = new GameMenuItem();
                Control.packageManager.CurSelectProps = MainProps;
                menu.targetProps = MainProps;
                menu.Call((int)clickMenu);
            }
            else if (2 == eventType)    //展示总属性
            {
				// Events 2 and 3 only flip isShowTotalAttr and rebuild everything through
				// InitData. The attribute rows then switch between the combined list and the
				// per-source groups.
				Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
                isShowTotalAttr = true;
                InitData();
            }
            else if (3 == eventType)  //隐藏总属性
            {
				Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
                isShowTotalAttr = false;
                InitData();
            }
			else if (4 == eventType)	//试穿显示
			{
				// Try-on makes GetPropsAttrList run the total calculation even without development
				// data, and it shows the attribute toggle.
				Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
                isTryDress = true;
                InitData();
			}
			else if (5 == eventType) //试穿取消
			{
				Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
                isTryDress = false;
				// Cancelling try-on also leaves the total-attribute view, so the rebuilt list
				// returns to the per-source groups.
				isShowTotalAttr = false;
                InitData();
			}
        }
    }
    public void SetFoucs(bool ok)
    {
        // Focus is passed on to the slider so scrolling follows the window's focus.
        gdata.isFocus = ok;
        if (sliderControl != null) {
            sliderControl.SetFoucs(ok);
        }
    }
    #region 载入数据并计算相关比对
    private void InitData() 
    {
        // A new main resource is loaded on every call. Its rects 55, 23 and 27 give the row size,
        // the menu button size and the height limit. These must be read before GetPropsAttrList,
        // which sizes rows and panels from them.
        mainGuiRes = new GUIResource("PropsInfoGUI", true, 0, 0);
        rectPerLine = mainGuiRes.rects[55];
        rectMenuBtn = mainGuiRes.rects[23];
        rectLimitWindow = mainGuiRes.rects[27];
        // Order matters: DressProps must be found before its attribute list is built and before
        // BuildMenuBtn, which relabels DressEquip when a counterpart exists.
        FindDressProps();
        GetPropsAttrList(MainProps, true);
        GetPropsAttrList(DressProps, false);
        BuildMenuBtn();
        //总高度 = 图片高度+属性列表高度+描述高度
        int iOperateMenuNum = 0;
        // This holds the menu button width in pixels when any menu exists. It is added to the
        // window width so the button column fits beside the panels.
        if (curOperateMenus.Count > 0)
        {
            iOperateMenuNum = (int)rectMenuBtn.width;
        }
        int iTotalHeight = 0;
        // A positive dress height means a comparison panel is shown, so window and scroll heights
        // take the larger panel. Example at 30 per row: main 8 rows plus a 60-pixel description
        // gives 300, dress 11 rows without a description gives 330, so the scroll content is 330.
        if (iDressTotalHeight > 0)
        {
            iTotalHeight = iMainTotalHeight > iDressTotalHeight ? iMainTotalHeight : iDressTotalHeight;
            float fMainSlider = listMainAttrNames.Count * rectPerLine.height + rectMainDes.height;
            float fDressSlider = listDressAttrNames.Count * rectPerLine.height + rectDressDes.height;
            fSliderTotalHeight = fMainSlider > fDressSlider ? fMainSlider : fDressSlider;
        }
        else
        {
            iTotalHeight = iMainTotalHeight;
            fSliderTotalHeight = listMainAttrNames.Count * rectPerLine.height + rectMainDes.height;
        }

        // One line is added if either item has a time limit, and one more if either tracks
        // durability. This matches the optional rows DrawProps places above the attributes.
        if ((MainProps != null && MainProps.iLimitTime != -1) || (DressProps != null && DressProps.iLimitTime != -1))
        {
            fSliderTotalHeight += rectPerLine.height;
        }
        if ((MainProps != null && MainProps.iMaxNaiJiu > 0) || (DressProps != null && DressProps.iMaxNaiJiu > 0))
        {
            fSliderTotalHeight += rectPerLine.height;
        }
        //窗口的最大高度
        if (iTotalHeight > rectLimitWindow.height)
        {
            // The window never grows past the limit rect's height; content beyond it is reached by
            // scrolling.
            gdata.height = (int)rectLimitWindow.height;
        }
        else {
            gdata.height = iTotalHeight;
        }
        // Visible scroll heights are the window height minus the top of region 26 (or 28) minus a
        // 30-scaled-pixel margin. With a 600-pixel window, a region top of 250 and scaleY 1, temp
        // is 320.
        float temp = gdata.height - mainGuiRes.rects[26].y - 30*Utils.scaleY;
        float temp2 = gdata.height - mainGuiRes.rects[28].y - 30 * Utils.scaleY;

		if (DressProps == null)
		{	//支持窗口居中
			// Single panel: the window is centred on the panel's own width and then widened by the
			// menu column. The slider rects move to screen space by adding the window origin.
			gdata.x = (Screen.width - mainGuiRes.width) / 2f;
			gdata.y = (Screen.height - gdata.height) / 2f;
			gdata.width = mainGuiRes.width + iOperateMenuNum;
			rectEquipSlider = new Rect(gdata.x + mainGuiRes.rects[26].x
				, gdata.y + mainGuiRes.rects[26].y, mainGuiRes.rects[26].width, temp);
			rectPropsSlider = new Rect(gdata.x + mainGuiRes.rects[28].x
				, gdata.y + mainGuiRes.rects[28].y, mainGuiRes.rects[28].width, temp2);
		}
		else
		{
            //脱离式横坐标偏移量：offx
            float offx = mainGuiRes.width;
            float offy = mainGuiRes.oy;  
			// Two panels: the main resource is given a one-panel x offset through Replace, and a
			// separate resource is loaded for the worn item. The window is centred on twice the
			// panel width, and the slider rects are doubled in width.
			mainGuiRes.Replace(false, offx, offy);
			gdata.x = (Screen.width - mainGuiRes.width*2) / 2f; 
            gdata.y = (Screen.height - gdata.height) / 2f;
            gdata.width = mainGuiRes.width*2 + iOperateMenuNum;
            dressGuiRes = new GUIResource("PropsInfoGUI", true, 0, 0);
			rectEquipSlider = new Rect(gdata.x + dressGuiRes.rects[26].x
				, gdata.y + dressGuiRes.rects[26].y, dressGuiRes.rects[26].width * 2, temp);
			rectPropsSlider = new Rect(gdata.x + dressGuiRes.rects[28].x
				, gdata.y + dressGuiRes.rects[28].y, dressGuiRes.rects[28].width * 2, temp2);
		}
        // Full window rect in screen space; Action closes the window on clicks outside it.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height); //共用数据
        if (MainProps.iBigType == EnumManager.iEnumPropsBigType[1])
        {
            rectSliderArea = rectEquipSlider;
        }
        else
        {
            rectSliderArea = rectPropsSlider;
        }
        // A new SliderControl is created on every InitData call, bound to the chosen scroll area
        // and this window's GuiData.
        sliderControl = new SliderControl(rectSliderArea, Control.inputManager, gdata);
    }
    //找到主区身上已经装备的同时代同位置的装备
    private void FindDressProps()
    {
        // Reset first so no earlier counterpart survives a rebuild. It stays null for other big
        // types, for worn items and when DressEquip is null.
        DressProps = null;
        if (MainProps.iBigType == EnumManager.iEnumPropsBigType[1])
        {     //装备类道具
            if (MainProps.iFromWhere == EnumManager.EnumFromWhere.Dressing)
            {   //当前正显示的是装备
                return;
            }
            if (EquipmentManager.DressEquip == null)
            {
                return;
            }
            // The first worn item with a positive id, the same iPosition and a different id
            // becomes the comparison item. A worn entry with the same id is the shown item itself
            // and is skipped.
            foreach (Props p in EquipmentManager.DressEquip)
            {
                if (p.id > 0 && p.iPosition == MainProps.iPosition)
                {
                    if (p.id != MainProps.id)
                    {
                        DressProps = p;
                        break;
                    }
                }
            }
        }
        else
        {   //非装备类道具
        }
    }
    //构造出道具操作菜单,界面初始化时调用(自动构造菜单)
    private void BuildMenuBtn()
    {
        // Skipped after the first build or after SetMenuBtn, so reruns of InitData add no
        // duplicate entries.
        if (!isNeedAutoBuidMenu)
        {
            return;
        }
        if (curOperateMenus == null)
        {
            curOperateMenus = new List<EnumMenu>();
        }
        //1. 根据道具不同来源构造菜单
        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.Package)
        {	//1.1 来自玩家背包
			// The warehouse deposit option is added only while the full-screen GUI returns a
			// warehouse view.
			FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
			if (fullScreenGUI != null && fullScreenGUI.GetWareHouseGUI() != null)
			{	//如果仓库界面打开着的
				curOperateMenus.Add(EnumMenu.PutOnWareHouse);
			}
            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[1])
            {   //鉴于目前只有装备有切换自动装备菜单的需求,暂时写死
                // With a counterpart present, the shared DressEquip label in allMenus is
                // rewritten, and it stays rewritten for the rest of this window's life.
                if (DressProps != null)
                {
                    allMenus[EnumMenu.DressEquip] = S._("更换");
                }
                curOperateMenus.Add(EnumMenu.DressEquip);
            }
            // Within each big type, the second type selects at most one use action; second types
            // not listed add nothing.
            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[3])
            {   //杂物类
                if (MainProps.iSecondType == EnumManager.iEnumDaoJuSecondType[1])
                {
                    curOperateMenus.Add(EnumMenu.UseDuLiProps);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumDaoJuSecondType[2])
                {
                    curOperateMenus.Add(EnumMenu.UseDaiBiProps);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumDaoJuSecondType[3])
                {
                    curOperateMenus.Add(EnumMenu.UseFashionSuiPian);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumDaoJuSecondType[4])
                {
                    curOperateMenus.Add(EnumMenu.UseFaBaoProps);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumDaoJuSecondType[5])
                {
                    curOperateMenus.Add(EnumMenu.ComposeEquip);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumDaoJuSecondType[7])
                {
                    curOperateMenus.Add(EnumMenu.UsePetProps);
                }
            }
            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[5])
            {   //消耗类
                if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[1])
                {
                    curOperateMenus.Add(EnumMenu.UseBox);

                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[2])
                {
                    curOperateMenus.Add(EnumMenu.UseMedicines);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[3])
                {
                    curOperateMenus.Add(EnumMenu.UsePackage);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[4])
                {
                    curOperateMenus.Add(EnumMenu.UseMount);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[5])
                {
                    curOperateMenus.Add(EnumMenu.UsePet);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[6])
                {
                    curOperateMenus.Add(EnumMenu.UseChengHao);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[7])
                {
                    curOperateMenus.Add(EnumMenu.UseDaiZhan);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[8])
                {
                    curOperateMenus.Add(EnumMenu.UseJFJuan);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[9])
                {
                    curOperateMenus.Add(EnumMenu.UseCangBaoTu);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[10])
                {
                    curOperateMenus.Add(EnumMenu.UseGuildProps);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[11])
                {
                    curOperateMenus.Add(EnumMenu.UseExpandProps);
                }
            }
            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[2])
            {   
				//宝石类
                if (MainProps.iSecondType == EnumManager.iEnumBaoShiSecondType[1])
                {   //组合宝石
					curOperateMenus.Add(EnumMenu.UseStones);
				}
            }
            // Any stack above one can be split, here and for warehouse items.
            if (MainProps.iCurStack > 1)
            {   //只要是可叠加的道具都可以进行拆分
                curOperateMenus.Add(EnumMenu.SplitProps);
            }
            // Show is offered for every item from the package.
            curOperateMenus.Add(EnumMenu.ShowProps);
            // Big type 4 items can always be used. The break action is added only when iLimitTime
            // is -1.
            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[4])
            {
                curOperateMenus.Add(EnumMenu.UseFashion);
                if (MainProps.iLimitTime == -1)
                {
                    //限时类不能分解
                    curOperateMenus.Add(EnumMenu.FashionBreak);
                }
            }
            // Sell requires a binding other than BuKeJiaoYi; refining requires a positive iJinBi.
            if (MainProps.iBinDing != EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                curOperateMenus.Add(EnumMenu.SoldToNPC);
            }
            if (MainProps.iJinBi > 0)
            {
                curOperateMenus.Add(EnumMenu.TiLian);
            }
            // Discard is offered for BuKeJiaoYi items and for any item whose iLimitTime is 0. A
            // tradable item that has not expired gets no discard here.
            if (MainProps.iBinDing == EnumManager.EnumBinDing.BuKeJiaoYi || MainProps.iLimitTime == 0)
            {       //不可交易的才能丢弃,限时道具如果限时到0时,可以丢弃
                curOperateMenus.Add(EnumMenu.ThrowProps);
            }
        }
        // Warehouse items get move-to-package, split, sell and discard under the same rules as
        // package items, but no use actions.
        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.WareHouse)
        {   //来自仓库
			curOperateMenus.Add(EnumMenu.PutOnPackage);
			if (MainProps.iCurStack > 1)
			{   //只要是可叠加的道具都可以进行拆分
				curOperateMenus.Add(EnumMenu.SplitProps);
			}
			if (MainProps.iBinDing != EnumManager.EnumBinDing.BuKeJiaoYi)
			{			
				curOperateMenus.Add(EnumMenu.SoldToNPC);
			}
			if (MainProps.iBinDing == EnumManager.EnumBinDing.BuKeJiaoYi || MainProps.iLimitTime == 0)
			{       //不可交易的才能丢弃,限时道具如果限时到0时,可以丢弃
				curOperateMenus.Add(EnumMenu.ThrowProps);
			}
        }
        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.Dressing)
        {   //来自身上已装备的装备
        }
        // The NPC shop, buy-back and store sources each add one purchase action; the worn and
        // other-player sources add none.
        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.NPCSellList)
        {   //npc商店列表
            curOperateMenus.Add(EnumMenu.BuyFromNPC);
        }
        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.NPCGetBack)
        {   //npc商店回购
            curOperateMenus.Add(EnumMenu.BuyBack);
        }
        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.StoreSellList)
        {   //玩家商店
            curOperateMenus.Add(EnumMenu.BuyFromStore);
        }
        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.OtherPlayer)
        {   //好友查看:目前暂时屏蔽
        }
		// Auction items offer buy and contact-seller only when seller data exists and the seller
		// name differs from the player's name.
		if (MainProps.iFromWhere == EnumManager.EnumFromWhere.AuctionList
			&& MainProps.businessAttr != null && MainProps.businessAttr.strSeller != PlayerManager.player.strName)
		{   //拍卖场,可购买+联系卖家	
			curOperateMenus.Add(EnumMenu.BuyFromAuction);
			curOperateMenus.Add(EnumMenu.EmailSeller);
		}
        // Any source gets the acquisition button when the drop dictionary has the item's id.
        if (PackageManager.dicPropsDropInfo != null && PackageManager.dicPropsDropInfo.ContainsKey(MainProps.iPropsId))
        {   //道具获取途径显示判断
            curOperateMenus.Add(EnumMenu.PropsDrop);
        }
        isNeedAutoBuidMenu = false;
    }
    //强制显示按钮调用(只显示传过来的按钮类型)
    public void SetMenuBtn(EnumMenu menu)
    {
        // Forced menus switch off automatic building for good. Called before Init, this makes the
        // menu consist only of the ids passed here; called later, the ids are appended to the
        // automatic list.
        isNeedAutoBuidMenu = false;
        if (curOperateMenus == null)
        {
            curOperateMenus = new List<EnumMenu>();
        }
        // A forced acquisition button is dropped when there is no drop info for the item, and
        // EnumMenu.NULL is never added. Repeated ids are not filtered.
        if (menu == EnumMenu.PropsDrop && MainProps != null)
        {   //显示获取途径按钮前先判断是否有途径
            if (PackageManager.dicPropsDropInfo == null
                || !PackageManager.dicPropsDropInfo.ContainsKey(MainProps.iPropsId))
            {
                return;
            }
        }
        if (menu != EnumMenu.NULL) {
            curOperateMenus.Add(menu);
        }
    }

    /// <summary>
    /// 得到属性列表并重新设置各种列表
    /// </summary>
    private void GetPropsAttrList(Props p, bool isMainProps)
    {
        // A null item, such as a missing comparison item, leaves the earlier lists and heights
        // untouched. For a non-null item, the icon is loaded into texPicture at the very end and
        // later released by Free.
        if (p == null)
        {
            return;
        }
        // Rows and styles are built as two parallel lists. Each group is a header row in
        // str22leftStyles[2] followed by its attribute rows, and DrawProps draws one row per
        // entry.
        List<string> listContents = new List<string>();
        List<GUIStyle> listStyles = new List<GUIStyle>();
        Rect rectDes = new Rect();
        //1.构造属性列表
		if (p.isHaveDevelopData)
		{	//玩家物品发展数据存在,强制计算该道具总属性
			// With development data, worn items call CalCulateTotalAttr with true and other
			// sources with false. Without it, try-on forces the true call; otherwise suit data is
			// initialised with false and the development data reset.
			if (p.iFromWhere == EnumManager.EnumFromWhere.Dressing)
			{   //如果是身上已装备的装备则显示总属性
				p.CalCulateTotalAttr(true);
			}
			else
			{   //如果是其他来源的,不显示总属性,只显示当前基础属性,强化属性,星等属性等
				p.CalCulateTotalAttr(false);
			}
		}
		else
		{	//玩家该物品发展数据不存在,显示相关套装属性
			if (isTryDress)
			{	//特殊处理:试穿时强制并显示未激活的套装属性
				p.CalCulateTotalAttr(true);
			}
			else
			{	//非试穿时强制清除穿装属性,并初始化套装属性
				p.InitSuitAttr(false);
				p.ResetDevelopData();
			}
		}
        //2.1显示总属性
        if (isShowTotalAttr)
        {
            // Total view: one header, then a row per totalAttr entry except the suit_attr key. A
            // null result from GetAttrString drops that row.
            if (p.totalAttr !=null && p.totalAttr.Count>0)
            {
                listContents.Add(S._("总属性"));
                listStyles.Add(CommonText.str22leftStyles[2]);
                foreach (KeyValuePair<int, int> decpair in p.totalAttr)
                {
                    if (decpair.Key == (int)EnumManager.EnumAttrType.suit_attr)
                    {   //套装属性此时显示已经处理过,跳过
                        continue;
                    }
                    string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)(decpair.Key), decpair.Value, false, false);
                    if (attrString != null)
                    {
                        listContents.Add(attrString);
                        listStyles.Add(CommonText.str18leftStyles[15]);
                    }
                }
            }
        }
        //2.2 显示各种数据的属性
        else
        {
            // Per-source view: the base, strengthening and star groups each add a header only when
            // their dictionary has entries.
            if (p.baseAttr != null && p.baseAttr.Count > 0)
            {
                listContents.Add(S._("基础属性"));
                listStyles.Add(CommonText.str22leftStyles[2]);
                foreach (KeyValuePair<int, int> decpair in p.baseAttr)
                {
                    string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)(decpair.Key), decpair.Value, false, false);
                    if (attrString != null)
                    {
                        listContents.Add(attrString);
                        listStyles.Add(CommonText.str18leftStyles[15]);
							}
						}
					}
            if (p.strengAttr != null && p.strengAttr.Count > 0)
            {
                listContents.Add(S._("强化属性"));
                listStyles.Add(CommonText.str22leftStyles[2]);
                foreach (KeyValuePair<int, int> decpair in p.strengAttr)
                {
                    string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)(decpair.Key), decpair.Value, false, false);
                    if (attrString != null)
                    {
                        listContents.Add(attrString);
                        listStyles.Add(CommonText.str18leftStyles[15]);
                    }
                }
            }
            if (p.starsAttr != null && p.starsAttr.Count > 0)
            {
                listContents.Add(S._("星等属性"));
                listStyles.Add(CommonText.str22leftStyles[2]);
                foreach (KeyValuePair<int, int> decpair in p.starsAttr)
                {
                    string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)(decpair.Key), decpair.Value, false, false);
                    if (attrString != null)
                    {
                        listContents.Add(attrString);
                        listStyles.Add(CommonText.str18leftStyles[15]);
                    }
                }
            }
            // Header: added only if some slot with a hole has an iType above 0. Once it is added,
            // every slot with a hole gets a row, styled by that slot's quality.
            if (p.aFengLingAttr != null && p.aFengLingAttr.Length > 0)
            {
                bool isHaveFengLing = false;
                foreach (Props.FengLingAttr fl in p.aFengLingAttr) {
					if (fl==null || fl.iHole==0)
					{	//没有孔位
						continue;
					}
                    if (fl.iType > 0) {
                        isHaveFengLing = true;
                        break;
                    }
                }
                if (isHaveFengLing)
                {
                    listContents.Add(S._("封灵属性"));
                    listStyles.Add(CommonText.str22leftStyles[2]);
                    foreach (Props.FengLingAttr fl in p.aFengLingAttr)
                    {
						if (fl==null || fl.iHole==0)
						{	//没有孔位
							continue;
						}
						string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)(fl.iType), fl.iValue, false, false);
                        if (attrString != null)
                        {
                            // Each row is the text from GetAttrString followed by the slot level,
                            // for example "(Lv3)" for level 3.
                            listContents.Add(attrString + string.Format("(Lv{0})",fl.iLevel));
                            listStyles.Add(CommonText.str18leftStyles[fl.iQuality]);
                        }
                    }
                }
            }
            // Header: added if any stone has a positive iPropsId. Rows: one per attribute of each
            // stone that has attributes, each starting with the stone's name and a full-width
            // space.
            if (p.aStonesAttr != null && p.aStonesAttr.Length > 0)
            {
                bool isHaveStone = false;
                foreach (Props.StonesAttr st in p.aStonesAttr)
                {
                    if (st.iPropsId > 0)
                    {
                        isHaveStone = true;
                        break;
                    }
                }
                if (isHaveStone)
                {
                    listContents.Add(S._("宝石属性"));
                    listStyles.Add(CommonText.str22leftStyles[2]);
                    foreach (Props.StonesAttr st in p.aStonesAttr)
                    {
                        if (st.iPropsId > 0 && st.dicAttr != null && st.dicAttr.Count > 0)
                        {
                            string temp = st.strName + "　";
                            string attrString = string.Empty;
                            foreach (KeyValuePair<int, int> kv in st.dicAttr)
                            {
                                attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)(kv.Key), kv.Value, false, false);
                                listContents.Add(temp + attrString);
                                listStyles.Add(CommonText.str18leftStyles[15]);
                            }
                        }
                    }
                }
            }
        }
        //套装属性
        if (p.suitAttr != null && p.suitAttr.Count > 0)
        {
            // Suit rows are added in both views, after the other groups. Enabled entries get style
            // 15 and an activated tag; disabled ones get style 9 and the number of pieces needed.
            listContents.Add(S._("套装属性"));
            listStyles.Add(CommonText.str22leftStyles[2]);
            foreach (KeyValuePair<int, List<Props.SuitAttr>> pair in p.suitAttr)
            {
                if (pair.Value == null || pair.Value.Count <= 0) {
                    continue;
                }
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    if (pair.Value[i] == null || pair.Value[i].iType == (int)EnumManager.EnumAttrType.suit_attr)
                    {   //套装属性此时显示已经处理过,跳过
                        continue;
                    }
                    string attrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)(pair.Value[i].iType), pair.Value[i].fValue, false, false);
                    if (attrString == null) {
                        continue;
                    }
                    string temp = string.Empty;
                    if (pair.Value[i].isEnable)
                    {
                        listStyles.Add(CommonText.str18leftStyles[15]);
                        temp = string.Format(S._("　<color={0}>(已激活)</color>"), CommonText.strTextColors[1]);
                    }
                    else {
                        listStyles.Add(CommonText.str18leftStyles[9]);                        
                        temp = string.Format(S._("　({0}件激活)"), pair.Value[i].iNeedCount);
                    }
                    attrString += temp; 
                    listContents.Add(attrString);
                }
            }
        }

        //2.构造描述信息
        rectDes = new Rect();
        // The description height is measured at the row width with the upper-left style. A null,
        // empty or "~" description gives a zero rect, which DrawProps and the height sums treat as
        // no description.
        if (p.strDes != null && p.strDes != "~" && p.strDes.Length > 0)
        {
            float fheight = CommonText.str18upperleftStyles[0].CalcHeight(new GUIContent(p.strDes), rectPerLine.width);
            rectDes = new Rect(rectPerLine.x, rectPerLine.y, rectPerLine.width, fheight);
        }
        //3.1属性列表信息分配
        if (isMainProps)
        {
            listMainAttrNames = listContents;
            listMainAttrStyle = listStyles;
            rectMainDes = rectDes;
            // Panel height is the resource height plus rows times row height plus the description.
            // For example, 400 + 10×30 + 60 = 760 before the optional lines, later capped in
            // InitData.
            iMainTotalHeight = (int)(mainGuiRes.height + listMainAttrNames.Count * rectPerLine.height + rectDes.height);
            //道具限时+1行
            if (p.iLimitTime != -1)
            {
                iMainTotalHeight += (int)rectPerLine.height;
            }
            if (p.iMaxNaiJiu > 0 && p.iBigType == EnumManager.iEnumPropsBigType[1])
            {
                iMainTotalHeight += (int)rectPerLine.height;
            }
            // GetPropsNameString also fills strTypeName, which the type label in DrawProps reads.
            strMainNames = GetPropsNameString(MainProps);
            if (p.aProfessionTypes == null)
            {
                isMainFitProfesser = true;
            }
            else
            {
                // The class check passes for a null list, or when any entry is 0 or the player's
                // profession id. With profession 5, [2, 5] passes and [2, 3] fails.
                bool isAllow = false;
                for (int i = 0; i < p.aProfessionTypes.Length; i++)
                {
                    if (p.aProfessionTypes[i] == 0 || p.aProfessionTypes[i] == PlayerManager.player.iProfessionID)
                    {
                        isAllow = true;
                        break;
                    }
                }
                isMainFitProfesser = isAllow;
            }
        }
        else
        {
            listDressAttrNames = listContents; 
            listDressAttrStyle = listStyles;
            rectDressDes = rectDes;
            iDressTotalHeight = (int)(mainGuiRes.height + listDressAttrNames.Count * rectPerLine.height + rectDes.height);
            //道具限时+1行
            if (p.iLimitTime != -1)
            {
                iDressTotalHeight += (int)rectPerLine.height;
            }
            if (p.iMaxNaiJiu > 0 && p.iBigType == EnumManager.iEnumPropsBigType[1])
            {
                iDressTotalHeight += (int)rectPerLine.height;
            }
            strDressNames = GetPropsNameString(DressProps);
        }
        //连接好Icon
        p.texPicture = Resource.GetIcon(p.strPictureName, 1, 1);
    }
    private string GetLimitTimeString(Props p)
    {
        if (p == null || p.limitTimeEvent == null)
        {
            return S._("限时：error");
        }
        // Splits the remaining seconds into days, hours, minutes and seconds: 90061 gives 1 day, 1
        // hour, 1 minute and 1 second. A null item or timer returns an error text instead.
        int surTime = p.limitTimeEvent.GetSurplusTime();
        int day = surTime / (24 * 3600);
        int hour = surTime % (24 * 3600) / 3600;
        int min = surTime % 3600 / 60;
        int sec = surTime % 60;
        return string.Format(S._("限时：{0}天{1}小时{2}分{3}秒"), day, hour, min, sec);
    }

    private string GetPropsNameString(Props p)
    {
        string temp = string.Empty;
        if (p == null)
        {
            return temp;
        }
        //1.名称
        if (p.iBigType == EnumManager.iEnumPropsBigType[1])
        {
            //装备类名字需要加等级
			if (p.iCurStrengLevel>0)
			{
				// Big type 1 names get the item level as a prefix, plus the strengthening level as
				// a suffix when it is above 0. Level 40, name X and strengthening 5 give
				// "Lv40X+5".
				temp = "Lv" + p.iPropsLevel + p.strName+"+"+p.iCurStrengLevel;
			}
			else
			{
				temp = "Lv" + p.iPropsLevel + p.strName;
			}
            // For big type 1, the type label comes from the position table indexed by iPosition.
            // Types 2, 3 and 5 index their own second-type table by iSecondType, type 4 uses the
            // big-type table, and any other type gets a fixed label.
            p.strTypeName = EnumManager.strEnumEquipPosition[p.iPosition];
        }
        else
        {
            if (p.iBigType == EnumManager.iEnumPropsBigType[2])
            {
                temp = p.strName;
                p.strTypeName = EnumManager.strEnumBaoShiSecondType[p.iSecondType];
            }
            else if (p.iBigType == EnumManager.iEnumPropsBigType[3])
            {
                temp = p.strName;
                p.strTypeName = EnumManager.strEnumDaoJuSecondType[p.iSecondType];
            }
            else if (p.iBigType == EnumManager.iEnumPropsBigType[4])
            {
                temp = p.strName;
                p.strTypeName = EnumManager.strEnumPropsBigType[p.iBigType];
            }
            else if (p.iBigType == EnumManager.iEnumPropsBigType[5])
            {
                temp = p.strName;
                p.strTypeName = EnumManager.strEnumXiaoHaoSecondType[p.iSecondType];
            }
            else {
                temp = p.strName;
                p.strTypeName = S._("未知");
            }
        }
        return temp;
    }
    #endregion
}
