/*
 * Builds and draws the character panel with Unity immediate-mode GUI: a rendered copy of the
 * player model, the player's camp, guild, name, level and combat power, and an eight-cell
 * equipment grid or a five-cell fashion grid. Init must run first, because it creates gdata, loads
 * both layout resources and precomputes every cell rectangle; Open then shows the panel, caches
 * the FullScreenGUI container and clones the player model. Each frame Action advances the model
 * while focused and Draw renders; clicks go through GUIEvent as integer codes, which update
 * iSelectIndex and the mode flags and place a strengthen, attribute or package sub-panel in the
 * container's right pane. Close releases resources and the model copy.
 */
using UnityEngine;
using System;
/// <summary>
/// 玉佩、人物信息展示界面
/// </summary>
public class PlayerEquipGUI : IGUI
{
    /// <summary>
    /// When true ShowMainWindow draws the equipment grid; when false it draws the fashion grid, and
    /// SelectOnFashion ignores calls.
    /// </summary>
    public bool isShowEquipWindow = true;//是否显示装备界面
    /// <summary>
    /// The equipment grid and the fashion grid share this index; -1 means no cell is highlighted,
    /// and events 3 and 4 reset it to -1.
    /// </summary>
    public int iSelectIndex = -1;//当前选择按钮索引
    private GUIResource guiEquipRes;//装备界面处理资源
    private GUIResource guiFashionRes;//时装界面处理资源
    private GuiData gdata;
    /// <summary>
    /// startX and startY are passed to both GUIResource constructors in Init.
    /// </summary>
    private int startX;
    private int startY;

    /// <summary>
    /// Looked up by ID in Open only while null, then reused; when it is null, no right-pane panel
    /// is ever opened.
    /// </summary>
    private FullScreenGUI fullGUI;//全屏复合界面（包含右侧一个子界面）
    private GuiData fullGuiData;

    private int RelationGUIID;//公会界面打开调用的显示，关闭调用与它绑定的背包
    private bool isOpenAttribute = false;//当前打开的属性界面

    private GUIStyle EquipBtnStyle;
    private GUIStyle AttrBtnStyle;
    private Rect[] EquipRects;
    private Texture2D[] EquipGrayTexture;
    private Rect[] EquipNoticeRect;//强化，镶嵌可执行时提醒箭头
    private Rect[][] EquipStonesRect;//显示装备身上宝石孔
    private Rect[] FashionRects;//时装显示
    private Texture2D[] FashionGrayTexture;//时装未假灰色图
    private Rect[] FashionNoticeRect;//强化，合成提示箭头

    private ModelView modelView;

    /// <summary>
    /// Static, so it points to the model copy of the most recently opened instance; the colour and
    /// fashion update methods act on this copy, not on the real player.
    /// </summary>
    public static GameObject player;
    public PlayerEquipGUI(int x = 0, int y = 0)
    {
        startX = x;
        startY = y;
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiEquipRes);
        Control.guiManager.guiResources.Add(guiFashionRes);
    }

    public void Open()
    {
        gdata.isShow = true;
        //从全屏界面复合渲染界面中拿到显示数据
        if (fullGUI == null)
            fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIID.FullScreenGUI);
        if (fullGUI != null) fullGuiData = fullGUI.GetGUIData();
        InitModelView();
    }

    public void Close()
    {
        Free();
    }
    public void Init()
    {
        // Init can run before Open, so the panel starts hidden.
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIID.PlayerEquipGUI;
        guiEquipRes = new GUIResource("PlayerEquipGUI", true, startX, startY);

        gdata.x = (int)guiEquipRes.ox;
        gdata.y = (int)guiEquipRes.oy;
        gdata.width = guiEquipRes.width;
        gdata.height = guiEquipRes.height;
        guiFashionRes = new GUIResource("PlayerFashionGUI", true, startX, startY);

        EquipBtnStyle = new GUIStyle();
        EquipBtnStyle.normal.textColor = CommonText.textColors[0];
        EquipBtnStyle.normal.background = Resource.LoadUI("ui_renwu_shizhuang_up", typeof(Texture2D)) as Texture2D;
        EquipBtnStyle.active.textColor = CommonText.textColors[19];
        EquipBtnStyle.active.background = Resource.LoadUI("ui_renwu_shizhuang_down", typeof(Texture2D)) as Texture2D;
        EquipBtnStyle.alignment = TextAnchor.MiddleCenter;
        EquipBtnStyle.font = CommonFont.commonFont;
        EquipBtnStyle.fontSize = CommonFont.Size24;

        AttrBtnStyle = new GUIStyle();
        AttrBtnStyle.normal.textColor = CommonText.textColors[0];
        AttrBtnStyle.normal.background = Resource.LoadUI("ui_renwu_shuxing_up", typeof(Texture2D)) as Texture2D;
        AttrBtnStyle.active.textColor = CommonText.textColors[19];
        AttrBtnStyle.active.background = Resource.LoadUI("ui_renwu_shuxing_down", typeof(Texture2D)) as Texture2D;
        AttrBtnStyle.alignment = TextAnchor.MiddleCenter;
        AttrBtnStyle.font = CommonFont.commonFont;
        AttrBtnStyle.fontSize = CommonFont.Size22;

        EquipRects = new Rect[8];
        EquipGrayTexture = new Texture2D[8];
        EquipNoticeRect = new Rect[8];
        EquipStonesRect = new Rect[8][];
        // Cells form two columns, each as wide as rect 44, and rows as tall as rect 44, starting
        // at rect 14; i % 2 picks the column and (i - i % 2) / 2 is the row, so slot 5 lands at
        // one width right and two heights down.
        for (int i = 0; i < 8; i++)
        {
            float offsetX = i % 2 * guiEquipRes.rects[44].width;
            float offsetY = (i - i % 2) / 2 * guiEquipRes.rects[44].height;
            EquipRects[i] = new Rect(guiEquipRes.rects[14].x + offsetX, guiEquipRes.rects[14].y + offsetY, guiEquipRes.rects[14].width, guiEquipRes.rects[14].height);
            EquipNoticeRect[i] = new Rect(guiEquipRes.rects[4].x + offsetX, guiEquipRes.rects[4].y + offsetY, guiEquipRes.rects[4].width, guiEquipRes.rects[4].height);
            // Each slot gets four stone-hole rectangles copied from rects 29, 30, 32 and 33,
            // shifted by the same cell offset as the slot.
            EquipStonesRect[i] = new Rect[4];
            EquipStonesRect[i][0] = new Rect(guiEquipRes.rects[29].x + offsetX, guiEquipRes.rects[29].y + offsetY, guiEquipRes.rects[29].width, guiEquipRes.rects[29].height);
            EquipStonesRect[i][1] = new Rect(guiEquipRes.rects[30].x + offsetX, guiEquipRes.rects[30].y + offsetY, guiEquipRes.rects[30].width, guiEquipRes.rects[30].height);
            EquipStonesRect[i][2] = new Rect(guiEquipRes.rects[32].x + offsetX, guiEquipRes.rects[32].y + offsetY, guiEquipRes.rects[32].width, guiEquipRes.rects[32].height);
            EquipStonesRect[i][3] = new Rect(guiEquipRes.rects[33].x + offsetX, guiEquipRes.rects[33].y + offsetY, guiEquipRes.rects[33].width, guiEquipRes.rects[33].height);
        }
        // Entry i is the placeholder drawn for slot i while nothing is worn there, so the order
        // must follow slot order and not image order.
        EquipGrayTexture[0] = guiEquipRes.images[5];
        EquipGrayTexture[1] = guiEquipRes.images[7];
        EquipGrayTexture[2] = guiEquipRes.images[8];
        EquipGrayTexture[3] = guiEquipRes.images[9];
        EquipGrayTexture[4] = guiEquipRes.images[13];
        EquipGrayTexture[5] = guiEquipRes.images[6];
        EquipGrayTexture[6] = guiEquipRes.images[10];
        EquipGrayTexture[7] = guiEquipRes.images[22];


        FashionRects = new Rect[5];
        FashionNoticeRect = new Rect[5];
        FashionGrayTexture = new Texture2D[5];

        FashionGrayTexture[0] = guiFashionRes.images[21];
        FashionGrayTexture[1] = guiFashionRes.images[24];
        FashionGrayTexture[2] = guiFashionRes.images[23];
        FashionGrayTexture[3] = guiFashionRes.images[22];
        FashionGrayTexture[4] = guiFashionRes.images[20];
        // Same two-column layout as the equipment grid but anchored at rect 4 of the fashion
        // resource; five cells fill rows 0, 0, 1, 1 and 2, which matches the positions described
        // on SelectOnFashion.
        for (int i = 0; i < 5; i++)
        {
            float offsetX = i % 2 * guiFashionRes.rects[44].width;
            float offsetY = (i - i % 2) / 2 * guiFashionRes.rects[44].height;
            FashionRects[i] = new Rect(guiFashionRes.rects[4].x + offsetX, guiFashionRes.rects[4].y + offsetY, guiFashionRes.rects[4].width, guiFashionRes.rects[4].height);
            FashionNoticeRect[i] = new Rect(guiFashionRes.rects[19].x + offsetX, guiFashionRes.rects[19].y + offsetY, guiFashionRes.rects[19].width, guiFashionRes.rects[19].height);
        }

        Control.equipmentManager.CheckWitchCanDevelop();
    }
    /// <summary>
    /// 初始化人物模型展示
    /// </summary>
    void InitModelView()
    {
        // Each Open clones the player's base object, so a clone made by an earlier Open stays
        // unless Close has destroyed it.
        player = GameObject.Instantiate(PlayerManager.playerState.BaseGameObject) as GameObject;
        // The copy would otherwise bring a second AudioListener into the scene, and Unity expects
        // only one.
        GameObject.DestroyImmediate(player.GetComponent<AudioListener>());
        Utils.PlayAniamtion(player, AnimationName.IDLE(true, false, PlayerManager.playerState.HasWing), WrapMode.Loop);


        // ModelView gets rect 3 shifted by the container's origin when the container data exists,
        // while ShowMainWindow draws the render target at the unshifted rect 3.
        float offsetx = guiEquipRes.rects[3].x;
        float offsety = guiEquipRes.rects[3].y;
        if (fullGuiData != null)
        {
            offsetx = offsetx + fullGuiData.x;
            offsety = offsety + fullGuiData.y;
        }
        modelView = new ModelView(new Rect(offsetx, offsety, guiEquipRes.rects[3].width, guiEquipRes.rects[3].height), player, 1.3f, ViewMode.RenderBufferMode, 0.7f, 1024, 1024, 0);

    }

    /// <summary>
    /// 武器,身体改变颜色
    /// </summary>
    /// <param name="iWeaponStarLevel"></param>
    /// <param name="iBodyStarLevel"></param>
    public void UpdateSelfWeaponAndBodyColor(int iWeaponStarLevel, int iBodyStarLevel)
    {
        // Returns when no model copy exists; otherwise star levels map through GetEquipColor to
        // rim colours on the "wq" and "yf" parts of the copy.
        if (player == null) return;

        Utils.ChangeSkinRimColor(player, Control.equipmentManager.GetEquipColor(iWeaponStarLevel), "wq");
        Utils.ChangeSkinRimColor(player, Control.equipmentManager.GetEquipColor(iBodyStarLevel), "yf");
    }
    /// <summary>
    /// 根据位置穿戴相对应的时装
    /// </summary>
    /// <param name="iPosition"></param>
    public void UpdateDressFashion(int iPosition)
    {
        // Copies the real player's element for the category derived from iPosition onto the model
        // copy, and skips when there is no copy or no element data.
        if (player == null || PlayerManager.player.element == null) return;
        CharacterDownloader.ChangeCharacterElement(null, player, PlayerManager.player.element, CharacterElement.GetElementCategory(iPosition), null);
    }
    void FreeModelView()
    {
        // The copy is destroyed only when a ModelView exists, since both are created together in
        // InitModelView.
        if (modelView != null)
        {
            modelView.Free();
            GameObject.Destroy(player);
        }
    }
    void Free()
    {
        // gdata is cleared first, so Draw and Action skip all work from then on.
        gdata = null;
        if (guiEquipRes != null)
        {
            guiEquipRes.Free();
            guiEquipRes = null;
        }
        if (guiFashionRes != null)
        {
            guiFashionRes.Free();
            guiFashionRes = null;
        }
        if (EquipBtnStyle != null)
        {
            // The button backgrounds loaded in Init are unloaded; the GUIStyle objects stay
            // assigned.
            Resources.UnloadAsset(EquipBtnStyle.normal.background);
            Resources.UnloadAsset(EquipBtnStyle.active.background);
        }
        if (AttrBtnStyle != null)
        {
            Resources.UnloadAsset(AttrBtnStyle.normal.background);
            Resources.UnloadAsset(AttrBtnStyle.active.background);
        }
        FreeModelView();

    }
    public void Action()
    {
        // The model only animates and rotates while the panel has focus; Draw still shows its last
        // frame.
        if (gdata != null && gdata.isFocus)
        {
            if (modelView != null)
            {
                modelView.Update();
            }
        }
    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            ShowMainWindow();
        }
    }
    void ShowMainWindow()
    {
        GUI.DrawTexture(guiEquipRes.rects[2], guiEquipRes.images[2]);
        //player model show
        if (modelView != null)
        {
            modelView.Show();
            if (modelView.RenderTarget)
            {
                GUI.DrawTexture(guiEquipRes.rects[3], modelView.RenderTarget);
            }
        }
        GUI.DrawTexture(guiEquipRes.rects[36], guiEquipRes.images[36]);
        GUI.DrawTexture(guiEquipRes.rects[38], guiEquipRes.images[39]);
        // The camp name is found by using the player's bCamp value as an index into strEnumCamp.
        GUI.Label(guiEquipRes.rects[23], string.Format(S._("<color={0}>阵营：</color>{1}"), CommonText.strTextColors[12], EnumManager.strEnumCamp[PlayerManager.player.bCamp]), CommonText.str22leftStyles[0]);//角色阵营描述

        GUI.DrawTexture(guiEquipRes.rects[39], guiEquipRes.images[39]);
        // Falls back to the localised "none" text when the player has no guild.
        string guildName = S._("无");
        if (GuildManager.PlayerGuild != null) guildName = GuildManager.PlayerGuild.name;
        GUI.Label(guiEquipRes.rects[24], string.Format(S._("<color={0}>公会：</color>{1}"), CommonText.strTextColors[12], guildName), CommonText.str22leftStyles[0]);// 人物公会信息描述

        GUI.DrawTexture(guiEquipRes.rects[34], guiEquipRes.images[34]);
        MyGUI.Label(guiEquipRes.rects[25], PlayerManager.player.strName, CommonText.str30middleStyles[0]);//角色名字
        MyGUI.Label(guiEquipRes.rects[35], "Lv." + PlayerManager.player.iLevel, CommonText.str24middleStyles[5]);//角色等级
        //12--->人物战力
        GUI.DrawTexture(guiEquipRes.rects[26], guiEquipRes.images[26]);
        GUI.DrawTexture(guiEquipRes.rects[37], guiEquipRes.images[37]);
        GUI.DrawTexture(guiEquipRes.rects[27], guiEquipRes.images[27]);
        MyGUI.Label(guiEquipRes.rects[28], PlayerManager.player.iPlayerTotalZhanLi.ToString(), CommonText.str28middleStyles[0]);
        if (PlayerManager.player.iTiShenLeftDay > 0)
        {
            if (GUI.Button(guiEquipRes.rects[41], string.Empty, CommonStyle.buttonStyle61))
            {
                GUIEvent(8);
            }
            MyGUI.Label(guiEquipRes.rects[31], string.Format(S._("替身娃娃效果：<color={0}>{1}</color> 天"), CommonText.strTextColors[1], PlayerManager.player.iTiShenLeftDay), CommonText.str20middleStyles[0]);
        }
        if (isShowEquipWindow == true)
        {
            ShowEquipWindow();
        }
        else
        {
            ShowFashionWindow();
        }
        if (isShowEquipWindow == true)
        {
            // The toggle button is labelled with the other mode; after it fires, drawing stops for
            // this frame so the remaining buttons are not handled against the mode that just
            // changed.
            if (MyGUI.Button(guiEquipRes.rects[12], S._("时装"), EquipBtnStyle))
            {
                GUIEvent(2);
                return;
            }

            // In equipment mode the arrow on the toggle uses the fashion develop count, and in
            // fashion mode it uses the equipment count, pointing the player at the mode they are
            // not viewing.
            if (FashionManager.iCanDevelopCount > 0)
            {
                GUI.DrawTexture(guiEquipRes.rects[40], guiEquipRes.images[4]);
            }
        }
        else
        {
            if (MyGUI.Button(guiEquipRes.rects[12], S._("装备"), EquipBtnStyle))
            {
                GUIEvent(5);
                return;
            }
            if (EquipmentManager.iCanDevelopCount > 0)
            {
                GUI.DrawTexture(guiEquipRes.rects[40], guiEquipRes.images[4]);
            }
        }
        // The second button is labelled with whichever panel is not in the right pane, so it reads
        // "背包" while attributes are shown and "属性" otherwise.
        if (isOpenAttribute == true)
        {
            if (MyGUI.Button(guiEquipRes.rects[11], S._("背包"), AttrBtnStyle))
            {
                GUIEvent(4);
            }
        }
        else
        {
            if (MyGUI.Button(guiEquipRes.rects[11], S._("属性"), AttrBtnStyle))
            {
                GUIEvent(3);
            }

        }
    }

    /// <summary>
    /// 展示装备窗口
    /// </summary>
    void ShowEquipWindow()
    {
        // Empty cell frames are drawn for all eight slots before the early return, so the grid
        // still appears when no equipment data has arrived.
        for (int i = 0; i < EquipRects.Length; i++)
        {
            GUI.DrawTexture(EquipRects[i], guiEquipRes.images[14]);
        }
        if (EquipmentManager.DressEquip == null) return;
        // Slot i of DressEquip uses EquipRects[i] and EquipGrayTexture[i], so the array index is
        // the grid position.
        for (int i = 0; i < EquipmentManager.DressEquip.Length; i++)
        {
            if (EquipmentManager.DressEquip[i] == null) continue;
            if (EquipmentManager.DressEquip[i].id <= 0)
            {
                GUI.DrawTexture(EquipRects[i], EquipGrayTexture[i]);
                if (i == iSelectIndex)
                {
                    GUI.DrawTexture(EquipRects[i], CommonTexture2.SelectFrameSquare);
                }
            }
            else
            {
                GUI.DrawTexture(EquipRects[i], CommonTexture2.PropsColorBGSquare[EquipmentManager.DressEquip[i].iQuality]);
                // The icon loads lazily: on the frame where texPicture is null it is only
                // requested and nothing is drawn, and it appears from the next frame on.
                if (EquipmentManager.DressEquip[i].texPicture == null)
                {
                    EquipmentManager.DressEquip[i].texPicture = Resource.GetIcon(EquipmentManager.DressEquip[i].strPictureName, 1, 1);
                }
                else
                {
                    GUI.DrawTexture(EquipRects[i], EquipmentManager.DressEquip[i].texPicture);
                }
                if (i == iSelectIndex)
                {
                    GUI.DrawTexture(EquipRects[i], CommonTexture2.SelectFrameSquare);
                }
                // All four empty hole images are drawn first, and stone icons are drawn over them
                // only for stones with iPropsId above zero, a hole index below four and an icon
                // already loaded.
                for (int k = 0; k < EquipStonesRect[i].Length; k++)
                {
                    GUI.DrawTexture(EquipStonesRect[i][k], guiEquipRes.images[29]);
                }
                if (EquipmentManager.DressEquipDevelop != null && EquipmentManager.DressEquipDevelop[i] != null)
                {
                    if (EquipmentManager.DressEquipDevelop[i].aStones != null)
                    {
                        int length = EquipmentManager.DressEquipDevelop[i].aStones.Length;
                        for (int j = 0; j < length; j++)
                        {
                            if (EquipmentManager.DressEquipDevelop[i].aStones[j].iPropsId <= 0 || j >= EquipStonesRect[i].Length) continue;
                            if (EquipmentManager.DressEquipDevelop[i].aStones[j].texIcon != null)
                            {
                                GUI.DrawTexture(EquipStonesRect[i][j], EquipmentManager.DressEquipDevelop[i].aStones[j].texIcon);
                            }
                        }
                    }
                    ///存在装备还有强化，镶嵌，镶嵌
                    if (EquipmentManager.DressEquip[i].id > 0)
                    {
                        // One arrow stands for four actions; it shows if any of the four can-now
                        // flags is set for this slot.
                        if (EquipmentManager.DressEquipDevelop[i].isCanFengLingNow == true || EquipmentManager.DressEquipDevelop[i].isCanHitStarsNow == true || EquipmentManager.DressEquipDevelop[i].isCanInsertNow == true || EquipmentManager.DressEquipDevelop[i].isCanStrengNow == true)
                        {
                            GUI.DrawTexture(EquipNoticeRect[i], guiEquipRes.images[4]);
                        }
                    }
                }
                // Repair flashes only for items that have durability, since iMaxNaiJiu of zero
                // means the item never wears out, and only once current durability reaches zero or
                // below.
                if (EquipmentManager.DressEquip[i].iMaxNaiJiu > 0 && EquipmentManager.DressEquip[i].iCurNaiJiu <= 0)
                {
                    Graphics.DrawFlashLable(EquipRects[i], S._("修理"), CommonText.str20middleStyles[7]);
                }
            }
            // The invisible button is handled after the cell is drawn and covers empty slots too,
            // so clicking an empty slot still raises event 1 with its index.
            if (GUI.Button(EquipRects[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                iSelectIndex = i;
                GUIEvent(1);
            }
        }

    }

    void ShowFashionWindow()
    {
        // Unlike the equipment grid, null fashion entries draw nothing at all, not even a cell
        // frame.
        if (FashionManager.DressFashion == null) return;
        for (int i = 0; i < FashionManager.DressFashion.Length; i++)
        {
            if (FashionManager.DressFashion[i] == null) continue;
            GUI.DrawTexture(FashionRects[i], guiFashionRes.images[4]);
            if (FashionManager.DressFashion[i].dress.id <= 0)
            {
                GUI.DrawTexture(FashionRects[i], FashionGrayTexture[i]);
            }
            else
            {
                GUI.DrawTexture(FashionRects[i], CommonTexture2.PropsColorBGSquare[FashionManager.DressFashion[i].dress.pinzhi]);
                //fashion icon for texture
                if (FashionManager.DressFashion[i].dress.iconDress == null)
                {
                    // Same lazy loading as equipment icons: the fetch frame draws no icon and logs
                    // the icon name.
                    FashionManager.DressFashion[i].dress.iconDress = Resource.GetIcon(FashionManager.DressFashion[i].dress.icon, 1, 1);
                    Debuger.Log("身着的时装图标: --->获取" + FashionManager.DressFashion[i].dress.icon);
                }
                else
                {
                    GUI.DrawTexture(FashionRects[i], FashionManager.DressFashion[i].dress.iconDress);
                }
            }
            // Here the click is handled before the selection frame is drawn, so a newly clicked
            // cell is highlighted in the same frame.
            if (GUI.Button(FashionRects[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                iSelectIndex = i;
                GUIEvent(7);
            }
            if (i == iSelectIndex)
            {
                GUI.DrawTexture(FashionRects[i], CommonTexture2.SelectFrameSquare);
            }


            // The fashion arrow shows when the item can be combined or strengthened.
            if (FashionManager.DressFashion[i].isCanHeCheng == true || FashionManager.DressFashion[i].isCanQiangHua == true)
            {
                GUI.DrawTexture(FashionNoticeRect[i], guiFashionRes.images[19]);
            }

        }

    }
    //返回当前按钮
    public int CurrentClickButton() { return 0; }

    //需要的时候显示说明框
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
    public GuiData GetGUIData()
    {
        return gdata;
    }
    public void GUIEvent(int eventType)
    {
        // The event type is recorded even when the checks below then drop the event.
        Control.guiManager.currentGUIEventType = eventType;
        // Events are dropped while the panel lacks focus, while the input manager reports a false
        // state, or while the guide blocks UI events; only accepted events play the click sound.
        if (gdata.isFocus == false || Control.inputManager.GetState() == false)
            return;
        //===new guide---
        if (!Control.myGuideManager.CanTriggerUiEvent()) return;
        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
        if (eventType == 1)
        {//装备面板点击装备格子
            // Event 1 comes from an equipment cell click, which has already stored the clicked
            // index.
            SelectOnEuquip(iSelectIndex, true);

        }
        else if (eventType == 2)
        {//点击时装按钮
            iSelectIndex = 0;
            // The mode flag must be cleared before SelectOnFashion, which returns at once while
            // the equipment grid is showing.
            isShowEquipWindow = false;
            SelectOnFashion(iSelectIndex);

        }
        else if (eventType == 3)
        {//打开属性界面
            iSelectIndex = -1;
            // isOpenAttribute changes only when the container exists, so the button label follows
            // what is really in the right pane.
            if (fullGUI != null)
            {
                fullGUI.SetRightGUI(new PlayerAttributeGUI(true));
                isOpenAttribute = true;
            }
        }
        else if (eventType == 4)
        {//打开背包界面
            iSelectIndex = -1;
            if (fullGUI != null)
            {
                fullGUI.SetRightGUI(new PackageGUI(true, 0));
                isOpenAttribute = false;
            }
        }
        else if (eventType == 5)
        {//点击装备按钮，展示装备界面
            iSelectIndex = 0;
            isShowEquipWindow = true;
            // Reselects slot 0 without the empty-slot tip, since the player did not click a cell.
            SelectOnEuquip(iSelectIndex, false);//打开装备强化界面，但不常提示
        }
        else if (eventType == 7)
        {//选择时装，强化界面

            SelectOnFashion(iSelectIndex);

        }
        else if (eventType == 8)
        {
            // Event 8 opens a plain explanation popup and changes no panel state.
            Control.guiManager.OpenGUI(new ExplainGUI(S._("1.使用替身娃娃道具后，在有效期内，它可以代替你参加擂台战斗，\n2.更多功能，敬请期待。"), S._("说明"), 1));
        }
    }

    //设置界面焦点状态
    public void SetFoucs(bool ok)
    {
        // GUIEvent reads this flag, so a panel without focus ignores every click.
        gdata.isFocus = ok;
    }

    /// <summary>
    /// 选择装备，选择成功后，将再次触发默认提示出右侧装备强化界面，关闭时关闭右侧装备界面
    /// </summary>
    /// <param name="iIndex"></param>
    /// <param name="isNeedTips">是否需要触发Tips装备孔提示</param>
    /// <param name="grid">用于Tips装备孔点击</param>
    public void SelectOnEuquip(int iIndex, bool isNeedTips, EquipStrengthenGUI.EnumEquipStrengGrid grid = EquipStrengthenGUI.EnumEquipStrengGrid.Null)
    {
        // Selecting forces equipment mode, so a caller from outside the panel also switches the
        // grid back.
        iSelectIndex = iIndex;
        isShowEquipWindow = true;
        if (fullGUI != null)
        {
            EquipStrengthenGUI equipStrengthen = (EquipStrengthenGUI)fullGUI.GetGUIByID(GUIID.EquipStrengthGUI);
            PackageGUI package = fullGUI.GetPackageGUI();
            // A worn item retargets the open strengthen panel and passes the grid as an int, or
            // builds a new panel on that grid; this reuse keeps the right pane from being replaced
            // on each click.
            if (EquipmentManager.DressEquip[iIndex].id > 0)
            {
                if (equipStrengthen == null)
                {
                    EquipStrengthenGUI equipStrength = new EquipStrengthenGUI(true, EquipmentManager.DressEquip[iIndex], grid);
                    fullGUI.SetRightGUI(equipStrength);
                }
                else
                {
                    equipStrengthen.SetTargetEquip(EquipmentManager.DressEquip[iIndex], (int)grid);
                }

            }
            else
            {
                if (isNeedTips)
                {
                    // Position names are offset by one from slot indices, so slot 0 reads
                    // strEnumEquipPosition[1].
                    string strsource = EnumManager.strEnumEquipPosition[iIndex + 1];
                    string content = string.Format(S._("装备<color={0}>{1}</color>后才可以进行强化等操作"), CommonText.strTextColors[4], strsource);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, content, false));
                }
                // An empty slot shows the package filtered to type 1, either by opening a new
                // PackageGUI or by refiltering the one already open.
                if (package == null)
                {
                    fullGUI.SetRightGUI(new PackageGUI(true, 1));
                }
                else
                {
                    package.GetPropsByType(1);
                }
            }
        }
    }

    public Props FundAndSelectOneDressEquip()
    {
        if (EquipmentManager.DressEquip != null)
        {
            //必须优先打开武器位置
            int index = EnumManager.iEnumEquipPosition[6] - 1;
            if (EquipmentManager.DressEquip[index] != null && EquipmentManager.DressEquip[index].id > 0)
            {
                // iSelectIndex changes only when something is found; the mode flag is left
                // untouched, and null is returned when nothing is worn or there is no data.
                iSelectIndex = index;
                return EquipmentManager.DressEquip[index];
            }
            for (int i = 0; i < EquipmentManager.DressEquip.Length; i++)
            {
                if (EquipmentManager.DressEquip[i] != null && EquipmentManager.DressEquip[i].id > 0)
                {
                    iSelectIndex = i;
                    return EquipmentManager.DressEquip[i];
                }
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// 选择穿戴物的位置SelectOnFashion(0);最左边一个
    /// SelectOnFashion(1),在SelectOnFashion(0)的右边
    /// SelectOnFashion(2),在SelectOnFashion(0)和SelectOnFashion(1)的下边
    /// </summary>
    /// <param name="iIndex"></param>
    public void SelectOnFashion(int iIndex)
    {
        // In equipment mode this call does nothing, leaving the current selection and right pane
        // as they are.
        if (isShowEquipWindow) return;
        iSelectIndex = iIndex;
        if (fullGUI != null)
        {
            var fashionStrengthen = (FashionStrengthenGUI)fullGUI.GetGUIByID(GUIID.FashionStrengthGUI);
            if (fashionStrengthen == null)
            {
                // A new strengthen panel opens on the DuiHuan grid and gets its target before it
                // is added to the right pane; an existing one is only retargeted.
                FashionStrengthenGUI fashionStrength = new FashionStrengthenGUI(true, FashionStrengthenGUI.EnumSelectGrid.DuiHuan);
                fashionStrength.SetTargetFashion(iSelectIndex);
                fullGUI.SetRightGUI(fashionStrength);
            }
            else
            {
                fashionStrengthen.SetTargetFashion(iSelectIndex);
            }
        }
    }
    /// <param name="relation">公会界面，需要打开自己的背包，关闭公会界面，需要打开自己的属性</param>
    public void SetRelationGUI(IGUI relation)
    {
        if (relation == null) return;
        // The stored ID keeps its earlier value when the relation has no GUI data.
        if (relation.GetGUIData() != null)
            RelationGUIID = relation.GetGUIData().id;
        // Only the attribute panel sets isOpenAttribute, so any other related panel leaves the
        // button offering attributes.
        if (RelationGUIID == GUIID.PlayerAttributeGUI)
        {
            isOpenAttribute = true;
        }
        else
        {
            isOpenAttribute = false;
        }
    }
}
