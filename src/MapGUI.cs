/*
 * Shows a map window for the current scene: the minimap picture, scrolled to follow the local
 * player, with icons for the navigation path, jump points, towers, collectables, NPCs, monsters
 * and players. It also offers a legend mode, a two-level list of NPCs, flight and jump transmit
 * points and monsters, and an NPC model preview rendered through ModelView. Init must run after
 * the constructor, because it enlarges the picture size the constructor copied from the scene's
 * minimap and builds the styles, list and model view that Action, Draw and Close rely on. Each
 * frame, Action turns a left click on the map into a world waypoint and swaps the preview model
 * when the wanted file changes, while Draw calls Window, which sets the scroll offset in
 * CalcDrawPos and draws everything relative to it. GetImageXY and GetImageXYReversion convert
 * between world X/Z and picture pixels with the vertical axis flipped, and Close releases
 * resources and nulls gdata so Action and Draw stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// Two coordinate spaces meet here: world X/Z from the scene, and pixels of the possibly enlarged
/// map picture. The fields ox/oy tie the picture to the on-screen viewport rect guiRes.rects[3].
/// </summary>
public class MapGUI : IGUI
{
    GuiData gdata = null;
    GUIResource guiRes = null;
    /// <summary>
    /// Supplies the scene size, the picture texture and the object lists drawn by DrawObject. It is
    /// cleared in Close, so Window must not run afterwards.
    /// </summary>
    private MiniMap minimap;
    /// <summary>
    /// Size of the viewport rect rects[3], truncated to int in Init. CalcDrawPos compares the
    /// player position against half of these values.
    /// </summary>
    private int displayWidth;
    private int displayHeight;
    /// <summary>
    /// World extent of the scene on X and Z, copied from the minimap. Both stay 0 when the
    /// constructor finds no minimap.
    /// </summary>
    private float sceneWidth = 0;
    private float sceneHeight = 0;
    /// <summary>
    /// Picture size in pixels. Init may enlarge it so the picture is at least as tall as the
    /// viewport, and every world/picture conversion uses the enlarged size.
    /// </summary>
    private float mapPicWidth = 0;
    private float mapPicHeight = 0;
    /// <summary>
    /// Top-left of the picture inside the viewport, copied from cx/cy at the end of CalcDrawPos.
    /// Action reuses the value from the last Draw to undo the scroll when it maps a click.
    /// </summary>
    private float ox = 0;
    private float oy = 0;
    /// <summary>
    /// Working scroll offset that CalcDrawPos clamps or centres before copying it to ox/oy.
    /// </summary>
    private float cx = 0;
    private float cy = 0;
    /// <summary>
    /// Local player position in picture pixels, as computed by GetImageXY.
    /// </summary>
    private float px = 0;
    private float py = 0;
    /// <summary>
    /// Label offsets and label width for names in DrawObject, scaled by Utils.fightGUIScale in
    /// Init.
    /// </summary>
    private float X_28 = 0;
    private float X_20 = 0;
    private float X_100 = 0;

    /// <summary>
    /// The two-level target list. This window forwards Action and Draw to it and frees it in Close.
    /// </summary>
    DrawTwoLevelBtnList dtlbl = null;
    GUIStyle guiStyle1 = null;
    GUIStyle guiStyle2 = null;

    /// <summary>
    /// Toggled by event 2. When true, Window draws the icon legend in place of the map.
    /// </summary>
    private bool isShowDes = false;

	/// <summary>
	/// model_file is the model currently loaded into modelView, or null, and pre_model_file is the
	/// one wanted. Action reconciles the two on every focused frame.
	/// </summary>
	private string model_file;
    private string pre_model_file;
	private ModelView modelView;

    /// <summary>
    /// Reads the minimap at construction time. If it is null, all four sizes stay 0.
    /// </summary>
    public MapGUI()
    {
        minimap = Control.sceneManager.miniMap;
        if (minimap != null)
        {
            sceneWidth = minimap.sceneWidth;
            sceneHeight = minimap.sceneHeight;
            mapPicWidth = minimap.mapPicWidth;
            mapPicHeight = minimap.mapPicHeight;
        }
    }

    /// <summary>
    /// 子类将显示资源添加到GUIManager中以供统一管理显示
    /// </summary>
    public void SetGUIResourceList()
    {
        // guiRes is null until Init runs, so this call belongs after Init.
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 子类初始化GUIData、GUIResource数据
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_MapGUI;
        // The window starts hidden; Open sets the flag.
        gdata.isShow = false;
        gdata.ForceShowScene = true;

        // Window position and size come from the resource layout. rects[3] is the map viewport
        // used by Action, CalcDrawPos and Window.
        guiRes = new GUIResource("MapGUI", true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        displayWidth = (int)guiRes.rects[3].width;
        displayHeight = (int)guiRes.rects[3].height;
        // Scales the picture up to the viewport height while keeping its aspect ratio. Example: a
        // 400x300 picture in a viewport 600 high gives scale 0.5, so the picture becomes 800x600.
        if (displayHeight > mapPicHeight)
        {
            float scale = mapPicHeight / displayHeight;
            mapPicHeight = displayHeight;
            mapPicWidth = mapPicWidth / scale;
        }

        X_28 = 28 * Utils.fightGUIScale;
        X_20 = 20 * Utils.fightGUIScale;
        X_100 = 100 * Utils.fightGUIScale;

        // The list is built only here, so entries that appear after Init are not listed.
        List<TwoLevelBtn> buttons = GetFunctionBtns();
        // Two styles are handed to DrawTwoLevelBtnList: guiStyle1 has centred size-24 text and
        // guiStyle2 has left-aligned size-16 text. Each switches its text colour and background in
        // the active state.
        guiStyle1 = new GUIStyle();
        guiStyle1.normal.textColor = CommonText.textColors[0];
        guiStyle1.normal.background = guiRes.images[4];
        guiStyle1.active.textColor = CommonText.textColors[12];
        guiStyle1.active.background = guiRes.images[5];
        guiStyle1.alignment = TextAnchor.MiddleCenter;
        guiStyle1.font = CommonFont.commonFont;
        guiStyle1.fontSize = CommonFont.Size24;

        guiStyle2 = new GUIStyle();
        guiStyle2.normal.textColor = CommonText.textColors[0];
        guiStyle2.normal.background = guiRes.images[7];
        guiStyle2.active.textColor = CommonText.textColors[12];
        guiStyle2.active.background = guiRes.images[6];
        guiStyle2.alignment = TextAnchor.MiddleLeft;
        guiStyle2.font = CommonFont.commonFont;
        guiStyle2.fontSize = CommonFont.Size16;

        dtlbl = new DrawTwoLevelBtnList(this, guiRes.rects[2], guiRes.rects[8], new MapTwoLevelBtnEvent(), buttons, guiStyle1, guiStyle2, false);

		// ModelView renders into a buffer that Window draws over rects[20]. Setting pre_model_file
		// makes Action load that model on the first focused frame.
		modelView = new ModelView(guiRes.rects[20],null,0.5f, ViewMode.RenderBufferMode);
        pre_model_file = "npc_guanliyuan";
    }

    /// <summary>
    /// Builds four first-level entries with ids 1 to 4, each carrying an id-to-name dictionary for
    /// its second-level entries.
    /// </summary>
    private List<TwoLevelBtn> GetFunctionBtns()
    {
        List<TwoLevelBtn> result = new List<TwoLevelBtn>();

        TwoLevelBtn button = new TwoLevelBtn();
        button.iFirstLevelID = 1;
        button.strFirstLevelName = "NPC";
        button.dicSecondLevelBtn = GetNPCs();
        result.Add(button);

        button = new TwoLevelBtn();
        button.iFirstLevelID = 2;
        button.strFirstLevelName = S._("停泊点");
        button.dicSecondLevelBtn = GetFlightTransmitPoint();
        result.Add(button);

        button = new TwoLevelBtn();
        button.iFirstLevelID = 3;
        button.strFirstLevelName = S._("跳转点");
        button.dicSecondLevelBtn = GetJumpTransmitPoint();
        result.Add(button);

        button = new TwoLevelBtn();
        button.iFirstLevelID = 4;
        button.strFirstLevelName = S._("怪物");
        button.dicSecondLevelBtn = GetMonsters();
        result.Add(button); 

        return result;
    }

    /// <summary>
    /// Lists every NPC known to npcManager, with each id cast to int and each name prefixed with a
    /// full-width space. Dictionary.Add throws ArgumentException if two NPCs end up with the same
    /// int id.
    /// </summary>
    private Dictionary<int, string> GetNPCs()
    {
        Dictionary<int, string> dictionary = new Dictionary<int, string>();

        foreach (var v in Control.npcManager.allNS.Values)
        {
            dictionary.Add((int)v.npc.id, "　" + v.npc.name);
        }

        return dictionary;
    }

    /// <summary>
    /// Lists the current scene's flight points keyed by point id. A null list yields an empty
    /// dictionary, and a duplicate id would throw from Dictionary.Add.
    /// </summary>
    private Dictionary<int, string> GetFlightTransmitPoint()
    {
        Dictionary<int, string> dictionary = new Dictionary<int, string>();

        List<TransmitPoint> list = TransmitManager.GetFlightTransmitPointInScene(SceneManager.sceneCore.iBaseId);
        if (list != null)
        {
            foreach (TransmitPoint tp in list)
            {
                dictionary.Add(tp.id, "　" + tp.name);
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Same as GetFlightTransmitPoint, but for the jump points of the current scene.
    /// </summary>
    private Dictionary<int, string> GetJumpTransmitPoint()
    {
        Dictionary<int, string> dictionary = new Dictionary<int, string>();

        List<TransmitPoint> list = TransmitManager.GetJumpTransmitPointInScene(SceneManager.sceneCore.iBaseId);
        if (list != null)
        {
            foreach (TransmitPoint tp in list)
            {
                dictionary.Add(tp.id, "　" + tp.name);
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Lists only monster tracks whose guanqiaId matches the current scene's base id.
    /// </summary>
    private Dictionary<int, string> GetMonsters()
    {
        Dictionary<int, string> dictionary = new Dictionary<int, string>();

        foreach (var v in TransmitManager.monsterTracks.Values)
        {
            if (v.guanqiaId == SceneManager.sceneCore.iBaseId)
            {
                dictionary.Add(v.id, "　" + v.monsterName);
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Only sets the flag, so Init must already have created gdata.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// gdata is nulled first, so Action and Draw return early from then on. The loaded model is
    /// destroyed and its asset unloaded before the model view itself is freed.
    /// </summary>
    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        minimap = null;

        guiStyle1 = null;
        guiStyle2 = null;

        if (dtlbl != null)
        {
            dtlbl.Free();
            dtlbl = null;
        }

        if (model_file != null)
        {
			// Destroys the object that SetModel(null) returns at once, then unloads the asset
			// behind it.
			MonoBehaviour.DestroyImmediate(modelView.SetModel(null));
			AssetManager.Instance.UnLoadAsset(model_file);
            model_file = null;
        }

		modelView.Free();
    }

    public void Action()
    {
        // Click handling and model swapping run only while the window is shown and focused.
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            Vector2 vec = Control.inputManager.ScaledScreenMousePosition; // 鼠标坐标
            if (Control.inputManager.GetMouseButtonDown(0) == true) // 左键按下
            {
                // Turns the scaled mouse position into picture pixels by subtracting the window
                // origin, the viewport origin and the scroll offset. Example: with the window at x
                // 100, the viewport at x 20 and ox -200, a mouse x of 420 gives 420-100-20+200 =
                // 500.
                float localX = vec.x - gdata.x - guiRes.rects[3].x - ox;
                float localY = vec.y - gdata.y - guiRes.rects[3].y - oy;
                // Clicks outside the picture are ignored, including those in viewport margins
                // around a centred picture. All four bounds are exclusive.
                if (localX > 0 && localY > 0 && localX < mapPicWidth && localY < mapPicHeight)
                {
                    float ox = 0;
                    float oy = 0;
                    // These locals hide the fields and receive world X and Z. The waypoint is sent
                    // with Y 0.
                    GetImageXYReversion(localX, localY, out ox, out oy);
                    Control.playerManager.WaypontToGoal(new Vector3(ox, 0, oy));
                }
            }

            if (dtlbl != null)
            {
                dtlbl.Action();
            }

            // Three cases reconcile the loaded model with pre_model_file: load when nothing is
            // loaded, unload when nothing is wanted, and unload then load when the names differ.
            // Equal names leave the model as it is.
            if (model_file == null)
            {
                if (pre_model_file != null)
                {
                    model_file = pre_model_file;
                    AssetManager.Instance.LoadAsset(new TransmitManager.LoadNPCForMap(model_file, modelView), null);
                }
            }
            else if (pre_model_file == null)
            {
				MonoBehaviour.DestroyImmediate(modelView.SetModel(null));
				AssetManager.Instance.UnLoadAsset(model_file);
                model_file = null;
            }
            else if (!model_file.Equals(pre_model_file))
            {
				MonoBehaviour.DestroyImmediate(modelView.SetModel(null));
				AssetManager.Instance.UnLoadAsset(model_file);
                model_file = pre_model_file;
                AssetManager.Instance.LoadAsset(new TransmitManager.LoadNPCForMap(model_file, modelView), null);
            }
            // Updates the preview on every focused frame, whether or not the model changed.
            modelView.Update();
        }
    }

    public void Draw()
    {
        // Checks visibility only, not focus, so the map keeps drawing while another window has
        // focus.
        if (gdata != null && gdata.isShow)
        {
            // The group makes every guiRes rect relative to the window origin, which is why Action
            // subtracts gdata.x and gdata.y.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    void Window(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
        GUI.DrawTexture(guiRes.rects[50], guiRes.images[50]);
        if (SceneManager.sceneCore.strName != null)
        {
            MyGUI.Label(guiRes.rects[50], SceneManager.sceneCore.strName, CommonText.str30middleStyles[0]);
        }
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        // Legend mode pairs each icon texture with its label. The map, its icons and the click
        // hint are not drawn in this branch.
        if (isShowDes)
        {
            GUI.DrawTexture(guiRes.rects[26], CommonTexture2.playerLogo);
            MyGUI.Label(guiRes.rects[29], S._("玩家"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[25], CommonTexture2.normalNpcLogo);
            MyGUI.Label(guiRes.rects[30], "NPC", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[13], CommonTexture2.eliteMonsterLogo);
            MyGUI.Label(guiRes.rects[31], S._("精英怪物"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[17], CommonTexture2.normalMonsterLogo);
            MyGUI.Label(guiRes.rects[32], S._("普通怪物"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[24], CommonTexture2.teamLogo);
            MyGUI.Label(guiRes.rects[33], S._("非敌方玩家、非敌对阵营"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[23], CommonTexture2.enemyLogo);
            MyGUI.Label(guiRes.rects[34], S._("敌方玩家、敌对阵营"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[11], CommonTexture2.bossLogo);
            MyGUI.Label(guiRes.rects[35], "BOSS", CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[15], CommonTexture2.taskNpcLogo[0]);
            MyGUI.Label(guiRes.rects[36], S._("任务NPC"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[14], CommonTexture2.taskNpcLogo[1]);
            MyGUI.Label(guiRes.rects[37], S._("任务NPC"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[18], CommonTexture2.collectLogo);
            MyGUI.Label(guiRes.rects[38], S._("采集物"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[28], CommonTexture2.worldBossLogo);
            MyGUI.Label(guiRes.rects[39], S._("世界BOSS"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[16], CommonTexture2.migrateLogo);
            MyGUI.Label(guiRes.rects[40], S._("停泊点、跳转点"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[27], CommonTexture2.towerLogo);
            MyGUI.Label(guiRes.rects[41], S._("防御塔"), CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[22], CommonTexture2.fishingSpotLogo);
            MyGUI.Label(guiRes.rects[42], S._("钓鱼点"), CommonText.str20leftStyles[0]);
            MyGUI.Label(guiRes.rects[9], S._("领航员："), CommonText.str20uppercenterStyles[0]);
            GUI.Label(guiRes.rects[19], S._("这些就是地图上各种标识的含义，要记住哦！再次点击<color=yellow>[?]</color>可退出查看。"), CommonText.str20upperleftStyles[0]);
        }
        else
        {
            
            // CalcDrawPos must run before drawing so ox/oy match the current player position. The
            // inner group clips the picture and its icons to the viewport.
            CalcDrawPos();
            GUI.BeginGroup(guiRes.rects[3]);

            // Draws the picture at the scroll offset with its possibly enlarged size, so the
            // texture stretches to that size.
            GUI.DrawTexture(new Rect(ox, oy, mapPicWidth, mapPicHeight), minimap.mapPicture);//地图
            DrawObject();//地图物件
            GUI.EndGroup();

            MyGUI.Label(guiRes.rects[9], S._("领航员："), CommonText.str20uppercenterStyles[0]);
            GUI.Label(guiRes.rects[19], S._("你可以点击展开右侧菜单，选择目标进行追踪；也可以直接点击地图上的位置进行追踪。"), CommonText.str20upperleftStyles[0]);
        }
        // Returns right after the close request, so nothing more of this window is drawn in the
        // same pass.
        if (GUI.Button(guiRes.rects[46], "", CommonStyle.returnButtonStyle))
        {
            GUIEvent(0);
            return;
        }

        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);

        // This empty-text button over rects[45] toggles the legend through event 2.
        if (MyGUI.Button(guiRes.rects[45], "", CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(2);
        }

        // The world map button appears only in EScene and EWild scenes.
        if (SceneManager.sceneCore.eSceneType == ESceneType.EScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
        {
            GUI.DrawTexture(guiRes.rects[48], guiRes.images[48]);

            if (MyGUI.Button(guiRes.rects[21], S._("世界"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(1);
                return;
            }
        }
        // Sending coordinates is offered while in a scene or in an EWild scene.
        if (PlayerManager.isInScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
        {
            if (MyGUI.Button(guiRes.rects[44], S._("发送坐标"), CommonStyle.buttonStyle))
            {
                GUIEvent(3);
            }
        }

        if(dtlbl != null)
        {
            dtlbl.Draw();
        }

		// The preview is drawn only once a model is loaded and a render target exists.
		if (modelView != null && modelView.RenderTarget != null && modelView.Model() != null)
        {
            GUI.DrawTexture(guiRes.rects[20], modelView.RenderTarget);
        }
    }

    /// <summary>
    /// Always reports button 0, and DrawHintBox draws nothing.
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

    public void GUIEvent(int eventType)
    {
        // A filterEvent of -1 lets every event through; any other value admits only that event
        // type.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
            return;

        // The event type is recorded on the GUI manager before the focus check, so it is recorded
        // even when an unfocused window ignores the event.
        Control.guiManager.currentGUIEventType = eventType;

        if (gdata.isFocus == false)
            return;

        switch (eventType)
        {
            case 0:
                Control.guiManager.CloseGUI();
                break;
            case 1://voyage: show world map
                // Closes this window by its id before opening PilotGUI with argument 0x00.
                Control.guiManager.CloseGUI(GUIDef.GUI_MapGUI);
                Control.guiManager.OpenGUI(new PilotGUI(0x00));

                break;
            case 2:
                // Flips the legend flag, which Window reads on its next pass.
                if (isShowDes)
                {
                    isShowDes = false;
                }
                else
                {
                    isShowDes = true;
                }
                break;
            case 3:
                float x, z;
                // Converts the player's world X/Z with Utils.CoordinateConversion and builds a
                // coordinate entry from the scene id, name, position and line. The entry goes into
                // the chat input on the world channel, and then the chat window is opened.
                Utils.CoordinateConversion(PlayerManager.playerPos.CurrPosition.x, PlayerManager.playerPos.CurrPosition.z, out x, out z);
                ChatMainGUI.Instance.InputContent = ChatSystemGUI.RegistCoordInfo(SceneManager.sceneCore.iBaseId, SceneManager.sceneCore.strName, new Vector3(x, 0, z), DomeSceneCore.Instance.iLine);
                ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_WORLD);
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }        
    }

    /// <summary>
    /// Action handles input only while this flag is true, and GUIEvent drops events without it.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }


    /// <summary>
    /// 世界坐标转换为地图图片坐标
    /// </summary>
    /// <param name="x"></param>
    /// <param name="z"></param>
    /// <param name="ox"></param>
    /// <param name="oy"></param>
    private void GetImageXY(float x, float z, out float ox, out float oy)
    {
        // Z is flipped because GUI y grows downward. Example: for a 500x500 scene on a 1000x1000
        // picture, world (100, 100) gives y = 400, so the pixel is (200, 800).
        float y = sceneHeight - z;
        ox = (mapPicWidth / sceneWidth) * x;
        oy = (mapPicHeight / sceneHeight) * y;
    }

    /// <summary>
    /// 地图图片坐标转换为世界坐标
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="ox"></param>
    /// <param name="oy"></param>
    private void GetImageXYReversion(float x, float y, out float ox, out float oy)
    {
        // Inverse of GetImageXY. Pixel (200, 800) on the same 1000x1000 picture of a 500x500 scene
        // returns world (100, 100).
        ox = (sceneWidth * x) / mapPicWidth;
        oy = sceneHeight - (sceneHeight * y) / mapPicHeight;
    }

    private void CalcDrawPos()
    {
        // px/py keep their last value while playerPos is null. DrawObject skips the player arrow
        // in that case.
        if (minimap.playerPos != null)
        {
            GetImageXY(minimap.playerPos.position.x, minimap.playerPos.position.z, out px, out py);
        }

        // displayWidth / 2 is integer division. With a viewport 600 wide and a picture 1000 wide:
        // px 200 keeps cx at 0; px 500 gives cx -200, so the player sits at viewport x 300; px 900
        // clamps cx to -400, so the picture's right edge meets the viewport's.
        if (px <= displayWidth / 2)
        {
            cx = 0.0f;
        }
        else if (px > displayWidth / 2 && px < mapPicWidth - displayWidth / 2)
        {
            cx = -(px - displayWidth / 2);
        }
        else
        {
            cx = -(mapPicWidth - displayWidth);
        }

        // Applies the same clamping on the vertical axis, using py and the picture height.
        if (py <= displayHeight / 2)
        {
            cy = 0.0f;
        }
        else if (py > displayHeight / 2 && py < mapPicHeight - displayHeight / 2)
        {
            cy = -(py - displayHeight / 2);
        }
        else
        {
            
            cy = -(mapPicHeight - displayHeight);
        }

        // A picture narrower than the viewport is centred instead, overriding the scroll. Example:
        // a picture 400 wide in a viewport 600 wide gives cx 100.
        if (displayWidth > mapPicWidth)
        {
            cx = (displayWidth - mapPicWidth) / 2;
        }

        if (displayHeight > mapPicHeight)
        {
            cy = (displayHeight - mapPicHeight) / 2;
        }

        ox = cx;
        oy = cy;
    }

    private void DrawObject()
    {
        // Draws each point of the current navigation path as a dot centred on its picture
        // position. Every icon below follows the same pattern: convert world X/Z, add the scroll
        // offset, then centre the texture on the result.
        if (PlayerManager.playerState.CurrNavPathPoint != null)
        {
            foreach (Vector3 vec in PlayerManager.playerState.CurrNavPathPoint)
            {
                float tx, ty;
                GetImageXY(vec.x, vec.z, out tx, out ty);
                tx = ox + tx;
                ty = oy + ty;
                GUI.DrawTexture(new Rect(tx - CommonTexture2.pathDotWidth / 2, ty - CommonTexture2.pathDotHeight / 2, CommonTexture2.pathDotWidth, CommonTexture2.pathDotHeight), CommonTexture2.pathDotLogo);
            }
        }

        if (minimap.jumpPoints != null)
        {
            for (int j = 0; j < minimap.jumpPoints.Count; j++)
            {
                float x, y;
                GetImageXY(minimap.jumpPoints[j].x, minimap.jumpPoints[j].z, out x, out y);
                x = ox + x;
                y = oy + y;
                GUI.DrawTexture(new Rect(x - CommonTexture2.migrateLogoWidth / 2, y - CommonTexture2.migrateLogoHeight / 2, CommonTexture2.migrateLogoWidth, CommonTexture2.migrateLogoHeight), CommonTexture2.migrateLogo);
            }
        }

        if (minimap.towers != null)
        {
            for (int j = 0; j < minimap.towers.Count; j++)
            {

                // Skips null towers and towers without a game object.
                GameObject go = minimap.towers[j] != null ? minimap.towers[j].BaseGameObject : null;
                if (go != null)
                {
                    float x, y;
                    GetImageXY(go.transform.position.x, go.transform.position.z, out x, out y);
                    x = ox + x;
                    y = oy + y;
                    GUI.DrawTexture(new Rect(x - CommonTexture2.towerLogoWidth / 2, y - CommonTexture2.towerLogoHeight / 2, CommonTexture2.towerLogoWidth, CommonTexture2.towerLogoHeight), CommonTexture2.towerLogo);
                }
            }
        }

        if (minimap.collects != null)
        {
            for (int j = 0; j < minimap.collects.Count; j++)
            {
                float x, y;
                GetImageXY(minimap.collects[j].x, minimap.collects[j].z, out x, out y);
                x = ox + x;
                y = oy + y;
                GUI.DrawTexture(new Rect(x - CommonTexture2.collectLogoWidth / 2, y - CommonTexture2.collectLogoHeight / 2, CommonTexture2.collectLogoWidth, CommonTexture2.collectLogoHeight), CommonTexture2.collectLogo);
            }
        }

        if (minimap.npcs != null)
        {
            for (int j = 0; j < minimap.npcs.Count; j++)
            {
                NPCState ncs = minimap.npcs[j];
                GameObject go = ncs.gameObject;
                if (go != null)
                {
                    float x, y;
                    GetImageXY(go.transform.position.x, go.transform.position.z, out x, out y);
                    x = x + ox;
                    y = y + oy;
                    // Task icons show only while isInScene. headTaskStatus 1 selects
                    // taskNpcLogo[0], 2 selects taskNpcLogo[1], and so on.
                    if (minimap.npcs[j].npc.headTaskStatus > 0 && PlayerManager.isInScene == true)
                    {
                        int index = (int)minimap.npcs[j].npc.headTaskStatus - 1;
                        GUI.DrawTexture(new Rect(x - CommonTexture2.taskNpcLogo[index].width / 2, y - CommonTexture2.taskNpcLogo[index].height / 2, CommonTexture2.taskNpcLogo[index].width, CommonTexture2.taskNpcLogo[index].height), CommonTexture2.taskNpcLogo[index]);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(x - CommonTexture2.normalNpcLogoWidth / 2, y - CommonTexture2.normalNpcLogoHeight / 2, CommonTexture2.normalNpcLogoWidth, CommonTexture2.normalNpcLogoHeight), CommonTexture2.normalNpcLogo);
                    }
                    // The label allows 18 pixels per character, centred horizontally on the icon
                    // and raised by X_28. Example: a 4-character name gives a label 72 wide
                    // starting 36 left of the icon centre.
                    int space = ncs.npc.name.Length * 18;
                    int space2 = space / 2;
                    MyGUI.Label(new Rect(x - space2, y - X_28, space, X_20), ncs.npc.name, CommonText.str14middleStyles[0]);
                }
            }
        }

        if (minimap.monsters != null)
        {
            for (int j = 0; j < minimap.monsters.Count; j++)
            {
                GameObject go = minimap.monsters[j] != null ? minimap.monsters[j].BaseGameObject : null;
                if (go != null)
                {
                    float x, y;
                    GetImageXY(go.transform.position.x, go.transform.position.z, out x, out y);
                    x = ox + x;
                    y = oy + y;
                    // Small types 1 to 4 pick the normal, elite, boss and world boss icons; other
                    // values draw nothing. Bosses and world bosses also get their name, shifted
                    // left by half of 18 pixels per character but given the fixed width X_100.
                    switch (minimap.monsters[j].iSmallType)
                    {
                        case 1:
                            GUI.DrawTexture(new Rect(x - CommonTexture2.normalMonsterLogoWidth / 2, y - CommonTexture2.normalMonsterLogoHeight / 2, CommonTexture2.normalMonsterLogoWidth, CommonTexture2.normalMonsterLogoHeight), CommonTexture2.normalMonsterLogo);
                            break;
                        case 2:
                            GUI.DrawTexture(new Rect(x - CommonTexture2.eliteMonsterLogoWidth / 2, y - CommonTexture2.eliteMonsterLogoHeight / 2, CommonTexture2.eliteMonsterLogoWidth, CommonTexture2.eliteMonsterLogoHeight), CommonTexture2.eliteMonsterLogo);
                            break;
                        case 3:
                            GUI.DrawTexture(new Rect(x - CommonTexture2.bossLogoWidth / 2, y - CommonTexture2.bossLogoHeight / 2, CommonTexture2.bossLogoWidth, CommonTexture2.bossLogoHeight), CommonTexture2.bossLogo);
                            int space = minimap.monsters[j].strName.Length * 18 / 2;
                            MyGUI.Label(new Rect(x - space, y - X_20, X_100, X_20), minimap.monsters[j].strName, CommonText.str16middleStyles[0]);
                            break;
                        case 4:
                            GUI.DrawTexture(new Rect(x - CommonTexture2.worldBossLogoWidth / 2, y - CommonTexture2.worldBossLogoHeight / 2, CommonTexture2.worldBossLogoWidth, CommonTexture2.worldBossLogoHeight), CommonTexture2.worldBossLogo);
                            int space2 = minimap.monsters[j].strName.Length * 18 / 2;
                            MyGUI.Label(new Rect(x - space2, y - X_20, X_100, X_20), minimap.monsters[j].strName, CommonText.str16middleStyles[0]);
                            break;
                    }

                }
            }
        }

        if (minimap.players != null)
        {
            for (int j = 0; j < minimap.players.Count; j++)
            {
                DomeUnitCore player = minimap.players[j];

                if (player == null)
                    continue;

                GameObject go = player.BaseGameObject;
                if (go != null)
                {
                    float x, y;
                    GetImageXY(go.transform.position.x, go.transform.position.z, out x, out y);
                    x = ox + x;
                    y = oy + y;
                    // In EWild scenes the icon reflects camp: camps 0 and 100 are neutral. A camp
                    // equal to the local player's camp, or to that camp plus 100, counts as
                    // friendly. Example: with local camp 2, camps 2 and 102 are friendly and camp
                    // 3 is an enemy.
                    if (SceneManager.sceneCore.eSceneType == ESceneType.EWild)
                    {
                        switch (minimap.players[j].bCamp)
                        {
                            case 0:
                            case 100:
                                GUI.DrawTexture(new Rect(x - CommonTexture2.neutralLogoWidth / 2, y - CommonTexture2.neutralLogoHeight / 2, CommonTexture2.neutralLogoWidth, CommonTexture2.neutralLogoHeight), CommonTexture2.neutralLogo);
                                break;
                            default:
                                if (PlayerManager.player.bCamp == minimap.players[j].bCamp || PlayerManager.player.bCamp + 100 == minimap.players[j].bCamp)
                                {
                                    GUI.DrawTexture(new Rect(x - CommonTexture2.campLogoWidth / 2, y - CommonTexture2.campLogoHeight / 2, CommonTexture2.campLogoWidth, CommonTexture2.campLogoHeight), CommonTexture2.campLogo);

                                }
                                else
                                {
                                    GUI.DrawTexture(new Rect(x - CommonTexture2.enemyCampLogoWidth / 2, y - CommonTexture2.enemyCampLogoHeight / 2, CommonTexture2.enemyCampLogoWidth, CommonTexture2.enemyCampLogoHeight), CommonTexture2.enemyCampLogo);
                                }
                                break;
                        }
                    }
                    else if (PlayerManager.isInScene)
                    {
                        // In this branch the local player is skipped and only others get the
                        // other-player icon.
                        if (minimap.players[j].iRealId != SceneManager.sceneCore.LocalPlayerId)
                        {
                            GUI.DrawTexture(new Rect(x - CommonTexture2.otherPlayerLogoWidth / 2, y - CommonTexture2.otherPlayerLogoHeight / 2, CommonTexture2.otherPlayerLogoWidth, CommonTexture2.otherPlayerLogoHeight), CommonTexture2.otherPlayerLogo);
                        }
                    }
                    else
                    {
                        // Otherwise, players sharing the local team id get the team icon and all
                        // others the enemy icon.
                        if (minimap.players[j].iTeamId == PlayerManager.playerState.iTeamId)
                        {
                            GUI.DrawTexture(new Rect(x - CommonTexture2.teamLogoWidth / 2, y - CommonTexture2.teamLogoHeight / 2, CommonTexture2.teamLogoWidth, CommonTexture2.teamLogoHeight), CommonTexture2.teamLogo);
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(x - CommonTexture2.enemyLogoWidth / 2, y - CommonTexture2.enemyLogoHeight / 2, CommonTexture2.enemyLogoWidth, CommonTexture2.enemyLogoHeight), CommonTexture2.enemyLogo);
                        }
                    }
                }
            }
        }

        // The player arrow is drawn last so it sits above every other icon, rotated by the
        // player's yaw.
        float pox = px + ox;
        float poy = py + oy;

        if (minimap.playerPos != null)
        {
            Graphics.DrawRotateTexture(new Rect(pox - CommonTexture2.playerLogoWidth / 2, poy - CommonTexture2.playerLogoHeight / 2, CommonTexture2.playerLogoWidth, CommonTexture2.playerLogoHeight),
                minimap.playerPos.eulerAngles.y, CommonTexture2.playerLogo);
        }

    }
}

/// <summary>
/// Abstract base declaring only a long id and a name.
/// </summary>
public abstract class MatchObjectBase
{
    public long id;
    public string name;
}
