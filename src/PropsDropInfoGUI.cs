/*
 * Shows a centred popup listing the ways one item can be obtained. When an entry is clicked, the
 * popup closes and sends the player to the matching store, NPC, dungeon, map point or module
 * window. Init sizes the window from its GUIResource, builds the slider and looks up the item's
 * entries in PackageManager.dicPropsDropInfo. Each frame, Action reads the slider offset and
 * closes the window on a click outside it, and Draw renders the rows shifted by that offset. A row
 * click stores its entry in curSelectInfo and raises SELECT_DROPINFO, which GUIEvent turns into
 * navigation. Init must run before Open, Action, Draw or SetFoucs, because gdata, guiRes and
 * sliderControl are created there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// 道具来源界面
/// </summary>
public class PropsDropInfoGUI : IGUI
{
        // Indexes into CommonText.textColors and the style arrays.
        private enum fontColorIndex { 白字 = 0, 新手黄26 = 5 }

        /** 道具配置表UI */
        private GuiData gdata;
        /// 界面GUI资源 */
        private GUIResource guiRes = null;
        /// 界面关闭按钮 */
        private Rect rectCloseWindow = new Rect();
        /// 右侧目标道具 */
        private Props targetProps = null;
        /// 掉落信息列表 */
        private List<PackageManager.DropInfo> listDropInfo = null;
        /// 当前选择的信息 */
        private PackageManager.DropInfo curSelectInfo = null;
        /// SliderControl */
        private SliderControl sliderControl = null;
        /// SliderY */
        private float fSliderY = 0.0f;
        /// TotalHeight */
        private float fTotalHeight = 0.0f;

        /// <summary>
        /// Builds the window for an existing Props object, which is later handed to the store
        /// window as its default selection for Business entries.
        /// </summary>
        public PropsDropInfoGUI(Props p)
        {
                // A null argument is replaced by a fresh Props, so Init can always read
                // targetProps.iPropsId without a null check.
                if (p == null)
                {
                        targetProps = new Props();
                }
                else
                {
                        targetProps = p;
                }
        }

        /// <summary>
        /// Builds the window from an item ID alone; the Props created here carries only that ID,
        /// which is all Init needs for the drop-info lookup.
        /// </summary>
        public PropsDropInfoGUI(int iPropsID)
        {
                targetProps = new Props();
                targetProps.iPropsId = iPropsID;
        }

        /// <summary>
        /// guiRes is null until Init runs and is set back to null by Free, so this only registers a
        /// real resource between those two calls.
        /// </summary>
        public void SetGUIResourceList()
        {
                Control.guiManager.guiResources.Add(guiRes);
        }

        /// <summary>
        /// Only shows the window; gdata must already exist, so Init has to be called first or this
        /// line throws.
        /// </summary>
        public void Open()
        {
                gdata.isShow = true;
                Control.audioManager.PlaySound("yx_ui_chuangkou2");
        }

        /// <summary>
        /// Close does nothing but release resources; hiding follows from Free nulling gdata, which
        /// makes Draw and Action skip their work.
        /// </summary>
        public void Close()
        {
                Free();
        }

        public void Init()
        {
                // The window starts hidden; Open is what sets isShow.
                gdata                 = new GuiData();
                gdata.isShow          = false;
                gdata.id              = GUIDef.GUI_PropsDropInfoGUI;
                guiRes                = new GUIResource("PropsDropInfoGUI");
                gdata.width           = guiRes.width;
                gdata.height          = guiRes.height;
                // Centres the window on screen, for example a screen 1280 wide and a window 600
                // wide gives x = (1280 - 600) / 2 = 340.
                gdata.x               = (Screen.width - gdata.width) / 2f;
                gdata.y               = (Screen.height - gdata.height) / 2f;
                // rectCloseWindow covers exactly the window area, so Action treats any mouse press
                // outside this rectangle as a request to close.
                rectCloseWindow.x     = gdata.x;
                rectCloseWindow.y     = gdata.y;
                rectCloseWindow.width = gdata.width;
                rectCloseWindow.height = gdata.height;

                //滑动条
                Rect sliderRect = new Rect();
                // The slider rectangle is in screen coordinates (window origin plus the
                // SLIDER_AREA offset), while ShowMainWindow draws the same area relative to the
                // window group.
                sliderRect.x         = gdata.x + guiRes.rects[(int)PropsDropIndex.SLIDER_AREA].x;
                sliderRect.y         = gdata.y + guiRes.rects[(int)PropsDropIndex.SLIDER_AREA].y;
                sliderRect.width     = guiRes.rects[(int)PropsDropIndex.SLIDER_AREA].width;
                sliderRect.height    = guiRes.rects[(int)PropsDropIndex.SLIDER_AREA].height;
                sliderControl        = new SliderControl(sliderRect, Control.inputManager, null);

                // The drop table is loaded before the lookup below, which reads the static
                // dictionary that this load fills.
                Control.packageManager.LoadPropsDropInfo(true);
                // When the item has no entry, listDropInfo stays null and fTotalHeight stays 0,
                // and ShowMainWindow then shows the no-source label instead of rows.
                if (PackageManager.dicPropsDropInfo != null && PackageManager.dicPropsDropInfo.ContainsKey(targetProps.iPropsId))
                {
                        listDropInfo   = PackageManager.dicPropsDropInfo[targetProps.iPropsId];
                        // Scroll content height is one ITEM_AREA height per entry; for example 5
                        // entries with an item height of 60 give 300.
                        fTotalHeight   = listDropInfo.Count * guiRes.rects[(int)PropsDropIndex.ITEM_AREA].height;
                }
        }

        /// 释放 */
        private void Free()
        {
                // Releases the GUI resource once and nulls it, so a second Free call skips it.
                if (guiRes != null)
                {
                        guiRes.Free();
                        guiRes = null;
                }
                // Nulling gdata makes Draw and Action return early, and GetGUIData returns null
                // afterwards. curSelectInfo, listDropInfo and targetProps are kept, so GUIEvent
                // can still read curSelectInfo after closing the window.
                gdata          = null;
                sliderControl  = null;
        }
        /// 行为 */
        public void Action()
        {
                // 窗口失去焦点不接受控制
                if (gdata == null || !gdata.isShow || !gdata.isFocus) return;
                // SliderUpDown receives the total content height and returns the vertical offset
                // that Draw applies to the inner group holding the rows.
                if (sliderControl != null)
                {
                        fSliderY = sliderControl.SliderUpDown(fTotalHeight);
                }

                // The scaled mouse position is used because rectCloseWindow is built from Screen
                // sizes in the same scaled space.
                Vector2 v = Control.inputManager.ScaledScreenMousePosition;
                //按下
                if (Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(v))
                {
                        // 关闭掉本窗口
                        GUIEvent((int)WindowEvent.CLOSE);
                }
        }

        /// 绘画 */
        public void Draw()
        {
                // Everything inside the group is positioned relative to the window's top-left
                // corner, which is why the guiRes rects are used without adding gdata.x or
                // gdata.y.
                if (gdata != null && gdata.isShow)
                {
                        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
                        ShowMainWindow(gdata.id);
                        GUI.EndGroup();
                }
        }
        /// 功能主界面 */
        private void ShowMainWindow(int iwindowID)
        {
                // The background is stretched with a pixel border of 80 kept unscaled; row buttons
                // below use 40.
                Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)PropsDropIndex.BG], guiRes.images[(int)PropsDropIndex.BG], 80);
                GUI.DrawTexture(guiRes.rects[(int)PropsDropIndex.TITLE_BG], guiRes.images[(int)PropsDropIndex.TITLE_BG]);
                //获得途径
                MyGUI.Label(guiRes.rects[(int)PropsDropIndex.TITLE_TEXT], S._("获取途径"), CommonText.str26middleStyles[(int)fontColorIndex.新手黄26], 1.0f);
                // 添加外框
                GUI.DrawTexture(guiRes.rects[(int)PropsDropIndex.SLIDER_BG], guiRes.images[(int)PropsDropIndex.SLIDER_BG]);

                // An empty or missing list draws one centred white label in the list area and
                // skips the scroll groups entirely.
                if (listDropInfo == null || listDropInfo.Count <= 0)
                {
                        MyGUI.Label(guiRes.rects[(int)PropsDropIndex.SLIDER_AREA], S._("未发现获取途径"), CommonText.str22middleStyles[(int)fontColorIndex.白字], 1.0f);
                        return;
                }
                // The outer group clips drawing to the list area. The inner group is moved by
                // fSliderY and is as tall as all the rows, so scrolling only changes that offset.
                GUI.BeginGroup(guiRes.rects[(int)PropsDropIndex.SLIDER_AREA]);
                GUI.BeginGroup(new Rect(0.0f, fSliderY, guiRes.rects[(int)PropsDropIndex.SLIDER_AREA].width, fTotalHeight));
                for (int i = 0; i < listDropInfo.Count; i++)
                {
                        // Row rects in guiRes are window-relative, so the list area's own position
                        // is subtracted to place them inside the groups. For example, a button at
                        // y 110, a list area at y 100, an item height of 60 and row 2 give 110 +
                        // 120 - 100 = 130.
                        float fOffsetY = i * guiRes.rects[(int)PropsDropIndex.ITEM_AREA].height - guiRes.rects[(int)PropsDropIndex.SLIDER_AREA].y;
                        float fOffsetX = -guiRes.rects[(int)PropsDropIndex.SLIDER_AREA].x;
                        //绘制按钮
                        Rect btnRect = new Rect(guiRes.rects[(int)PropsDropIndex.SELECT_BUTTON].x + fOffsetX, guiRes.rects[(int)PropsDropIndex.SELECT_BUTTON].y + fOffsetY, guiRes.rects[(int)PropsDropIndex.SELECT_BUTTON].width, guiRes.rects[(int)PropsDropIndex.SELECT_BUTTON].height);
                        Graphics.DrawTextureWithPixBorder(btnRect, guiRes.images[(int)PropsDropIndex.SELECT_BUTTON], 40);

                        //绘制icon
                        Rect iconRect = new Rect(guiRes.rects[(int)PropsDropIndex.ICON].x + fOffsetX, guiRes.rects[(int)PropsDropIndex.ICON].y + fOffsetY, guiRes.rects[(int)PropsDropIndex.ICON].width, guiRes.rects[(int)PropsDropIndex.ICON].height);
                        // Picks the icon by drop type; a type not matched by any branch below
                        // draws the row with no icon.
                        if (listDropInfo[i].enumDropType == PackageManager.DropType.FuBen)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_FUBEN]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.JiShou)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_JISHOU]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.NPC)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_NPC]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.Business)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_SHANGDIAN]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.YeWai)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_YEWAI]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.YunYingHuoDong)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_YUNYINGHUODONG]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.WanFa)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_WANFA]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.KuaFu)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_KUAFU]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.GongHui)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_GONGHUI]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.ZhenYing)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_ZHENYING]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.VIPDes)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_VIPDes]);
                        }
                        else if (listDropInfo[i].enumDropType == PackageManager.DropType.Other)
                        {
                                GUI.DrawTexture(iconRect, guiRes.images[(int)PropsDropIndex.ICON_OTHER]);
                        }
                        //绘制标题
                        Rect toosNameRect = new Rect(guiRes.rects[(int)PropsDropIndex.PROPS_NAME].x + fOffsetX, guiRes.rects[(int)PropsDropIndex.PROPS_NAME].y + fOffsetY, guiRes.rects[(int)PropsDropIndex.PROPS_NAME].width, guiRes.rects[(int)PropsDropIndex.PROPS_NAME].height);
                        // strBtnName from the drop entry is the text shown on each row.
                        MyGUI.Label(toosNameRect,listDropInfo[i].strBtnName, CommonText.str22middleStyles[(int)fontColorIndex.白字], 1.0f);

                        // A click counts only when the button fires and sliderControl.IsClick is
                        // also true.
                        if (MyGUI.Button(btnRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                        {
                                curSelectInfo = listDropInfo[i];
                                // Both groups are closed before the early return so that the
                                // BeginGroup and EndGroup calls stay balanced, as Unity IMGUI
                                // requires.
                                GUI.EndGroup();
                                GUI.EndGroup();
                                // The event is raised after the groups are closed, because
                                // handling it closes this window and can open others.
                                GUIEvent((int)WindowEvent.SELECT_DROPINFO);
                                return;
                        }
                }
                GUI.EndGroup();
                GUI.EndGroup();
        }
        /// <summary>
        /// Empty on purpose: this window shows no hint boxes.
        /// </summary>
        public void DrawHintBox(Rect targetposition, bool showme, HintType type)
        {
        }
        /// 窗口事件处理，可以调用 */
        public void GUIEvent(int eventType)
        {
                // The event type is recorded with the GUI manager even when the checks below
                // reject the event.
                Control.guiManager.currentGUIEventType = eventType;
                //窗口未获得焦点不接受任何控制
                if (!gdata.isFocus || !Control.inputManager.GetState())
                {
                        return;
                }
                //播放音效
                Control.audioManager.PlaySound("yx_ui_dianji");
                // Both CLOSE and SELECT_DROPINFO close this window first; SELECT_DROPINFO then
                // opens its target. This works because Free clears gdata, guiRes and sliderControl
                // but leaves curSelectInfo and targetProps in place.
                if (eventType == (int)WindowEvent.CLOSE)
                {
                        // 关闭掉本窗口
                        Control.guiManager.CloseGUI(this);
                }
                else if (eventType == (int)WindowEvent.SELECT_DROPINFO)
                {
                        // 关闭掉本窗口
                        Control.guiManager.CloseGUI(this);
                        // If no entry was selected, the window is closed and nothing else happens.
                        if (curSelectInfo == null)
                        {
                                return;
                        }
                        // Business entries open the store only when the store module and the scene
                        // limit both allow it. Any open store window is closed first, so the new
                        // one starts on the requested tab.
                        if (curSelectInfo.enumDropType == PackageManager.DropType.Business)
                        {
                                // 商城
                                if (Control.fightGUI.OpenModule(BtnFunc.shangcheng))
                                {
                                        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OpenPackage))
                                        {
                                                Control.guiManager.CloseGUI(GUIDef.GUI_StoreBusinessGUI);
                                                // A target ID of 10 opens the store on the
                                                // LuckyStore tab. Any other value is cast directly
                                                // to EnumStoreType, and targetProps is preselected
                                                // in that store.
                                                if (curSelectInfo.iTargetID == 10)
                                                {
                                                        StoreBusinessGUI luckyStoreGUI = new StoreBusinessGUI(BusinessManager.EnumStoreTab.LuckyStore);
                                                        Control.guiManager.OpenGUI(luckyStoreGUI);
                                                }
                                                else
                                                {
                                                        StoreBusinessGUI storeGUI = new StoreBusinessGUI((BusinessManager.EnumStoreType)curSelectInfo.iTargetID);
                                                        storeGUI.SetDefaultSelectProp(targetProps);
                                                        Control.guiManager.OpenGUI(storeGUI);
                                                }
                                        }
                                        else
                                        {
                                                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先回到主城，再进行追踪"), false));
                                        }
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.NPC)
                        {
                                // 追踪NPC
                                if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EScene || SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EWild)
                                {
                                        // NPC tracking, like the FuBen, YeWai, WanFa and
                                        // YunYingHuoDong branches, is allowed only in EScene or
                                        // EWild scenes; otherwise a two-second tip is shown.
                                        Control.npcManager.TrackNPC(curSelectInfo.iTargetID, true);
                                }
                                else
                                {
                                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先回到主城，再进行追踪"), false));
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.JiShou)
                        {
                                // 寄售
                                if (Control.fightGUI.OpenModule(BtnFunc.jishou))
                                {
                                        Control.guiManager.CloseGUI(GUIDef.GUI_AuctionMainGUI);
                                        // Consignment reopens the auction window with strSerchName
                                        // as its search text, after closing any auction window
                                        // already open.
                                        Control.guiManager.OpenGUI(new AuctionMainGUI(curSelectInfo.strSerchName));
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.FuBen)
                        {
                                // 副本
                                if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EScene || SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EWild)
                                {
                                        FubenManager.OpenCrossingGUI(curSelectInfo.iTargetID);
                                }
                                else
                                {
                                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先回到主城，再进行追踪"), false));
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.YeWai)
                        {
                                // 野外
                                if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EScene || SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EWild)
                                {
                                        // targetVector2 holds a map position; its y becomes the z
                                        // coordinate of a ground-level point with y set to 0.
                                        TransmitManager.TrackWildWorld(curSelectInfo.iTargetID, new Vector3(curSelectInfo.targetVector2.x, 0f, curSelectInfo.targetVector2.y), null, -1);
                                }
                                else
                                {
                                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先回到主城，再进行追踪"), false));
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.WanFa)
                        {
                                // 玩法
                                if (Control.fightGUI.OpenModule(BtnFunc.huodong))
                                {
                                        if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EScene || SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EWild)
                                        {
                                                // WanFa and KuaFu entries pass iTargetID to
                                                // SwitchModule as the module to open.
                                                Control.fightGUI.SwitchModule(curSelectInfo.iTargetID, false);
                                        }
                                        else
                                        {
                                                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先回到主城，再进行追踪"), false));
                                        }
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.KuaFu)
                        {
                                // 跨服
                                if (Control.fightGUI.OpenModule(BtnFunc.kuafu))
                                {
                                        // KuaFu, GongHui and ZhenYing check
                                        // PlayerManager.isInScene instead of the scene type.
                                        if (PlayerManager.isInScene)
                                        {
                                                Control.fightGUI.SwitchModule(curSelectInfo.iTargetID, false);
                                        }
                                        else
                                        {
                                                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先回到主城，再进行追踪"), false));
                                        }
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.YunYingHuoDong)
                        {
                                // 运营活动
                                if (Control.fightGUI.OpenModule(BtnFunc.fuli))
                                {
                                        if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EScene || SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EWild)
                                        {
                                                // YunYingHuoDong entries always switch to module 18
                                                // and ignore iTargetID.
                                                Control.fightGUI.SwitchModule(18, false);
                                        }
                                        else
                                        {
                                                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先回到主城，再进行追踪"), false));
                                        }
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.GongHui)
                        {
                                // 公会
                                if (Control.fightGUI.OpenModule(BtnFunc.gonghui))
                                {
                                        // The guild main window is closed before the scene check,
                                        // so it stays closed even when the tip is shown instead.
                                        Control.guiManager.CloseGUI(GUIDef.GUI_GuildMainGUI);
                                        if (PlayerManager.isInScene)
                                        {
                                                // Only target IDs 100, 200 and 300 open a guild
                                                // window; any other value opens nothing.
                                                switch (curSelectInfo.iTargetID)
                                                {
                                                        case 100:
                                                                GuildManager.OpenGuildTreasuryGUI();
                                                                break;
                                                        case 200:
                                                                GuildManager.OpenGuildStoreGUI();
                                                                break;
                                                        case 300:
                                                                GuildManager.OpenGuildActivityGUI();
                                                                break;
                                                }
                                        }
                                        else
                                        {
                                                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先回到主城，再进行追踪"), false));
                                        }
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.ZhenYing)
                        {
                                // 阵营
                                if (Control.fightGUI.OpenModule(BtnFunc.zhenying))
                                {
                                        // Same pattern as the guild branch: the main window is
                                        // closed, then target IDs 100, 200 and 300 choose the
                                        // window to open.
                                        Control.guiManager.CloseGUI(GUIDef.GUI_HordeMainGUI);
                                        if (PlayerManager.isInScene)
                                        {
                                                switch (curSelectInfo.iTargetID)
                                                {
                                                        case 100:
                                                                Control.hordeManager.OpenHordeTreasureGUI();
                                                                break;
                                                        case 200:
                                                                Control.hordeManager.OpenHordeBusinessGUI(-1);
                                                                break;
                                                        case 300:
                                                                Control.hordeManager.OpenHordeActivityGUI();
                                                                break;
                                                }
                                        }
                                        else
                                        {
                                                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先回到主城，再进行追踪"), false));
                                        }
                                }
                        }
                        else if (curSelectInfo.enumDropType == PackageManager.DropType.VIPDes)
                        {
                                // VIP说明
                                if (FightGUI.isNeedShowVIP)
                                {
                                        // The VIP description opens on iTargetID only when
                                        // FightGUI.isNeedShowVIP is set; otherwise the selection
                                        // just closes this window. Entries of type Other have no
                                        // branch here and likewise only close the window.
                                        VIPDesGUI vipDesGUI = new VIPDesGUI(curSelectInfo.iTargetID);
                                        Control.guiManager.OpenGUI(vipDesGUI);
                                }
                        }
                }
        }

        /// 获得当前点击的按钮ID */
        public int CurrentClickButton() { return 0; }
        /// 获得界面数据 */
        public GuiData GetGUIData() { return gdata; }
        /// 设置是否有焦点 */
        public void SetFoucs(bool ok) { gdata.isFocus = ok;
                // Focus is forwarded to the slider so it follows the window; gdata must exist, so
                // this also relies on Init having run.
                if (sliderControl != null)
                {
                        sliderControl.SetFoucs(ok);
                }
        }
}
