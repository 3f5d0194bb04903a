/*
 * Shows a world map of nine flight points, lets the player pick a destination and starts a flight
 * through TransmitManager. The constructor sets the current point to the one nearest the player
 * and picks an initial destination, using either the scene's flight points (type 0) or a supplied
 * linker list. Init loads the layout resource, the button style and three scrolling cloud
 * materials, and it must run before Open, Draw or GUIEvent. Each frame, Draw paints the regions
 * and buttons, and Action advances a CloudGUI animation while the window has focus. Button clicks
 * go through GUIEvent, where the mini-map, dungeon and close events hand a window-switching
 * callback to cloudGUI, and Close releases the resource, materials and textures and nulls gdata so
 * Draw and Action stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PilotGUI : IGUI
{
    /// <summary>
    /// Window state: position, size, visibility, focus and event filter. It is null until Init and
    /// again after Close, which is why Draw and Action test it first.
    /// </summary>
    private GuiData gdata = null;
    /// <summary>
    /// Layout resource whose rects and images are indexed by fixed numbers in Window; region art
    /// uses matching indices (images[i] on rects[i]), images[24] is the selected-point marker and
    /// images[25] is the frame behind the player's photo.
    /// </summary>
    private GUIResource guiRes = null;
    /// <summary>
    /// Destination point id. 0 means nothing is selected, and the go event rejects it with a tip.
    /// </summary>
    private int selectedTransmitPoint = 0;
    /// <summary>
    /// Id of the point nearest the player. The player's photo is drawn on its region, and choosing
    /// it as the destination is refused.
    /// </summary>
    private int currentTransmitPoint = 0;
    /// <summary>
    /// 0 when the window is built from the scene's own flight points; any other value when it is
    /// built from a linker list. A non-zero type disables picking regions and the side buttons, and
    /// makes the flight carry line_id with tracking turned on.
    /// </summary>
    private int type;

    //UI使用到的数组
    private int[] transmitPoints = new int[9] { 10001001, 10002001, 30800101, 30800201, 30800202, 30800301, 30800302, 30800102, 30800103 };

    /// <summary>
    /// Shared by every invisible image button: images[59] when idle, images[37] while pressed.
    /// </summary>
    private GUIStyle guiStyle = null;
    /// <summary>
    /// Refreshed from TransmitManager.GetPointDesc at construction and on each region click that
    /// changes the selection.
    /// </summary>
    private string selectedPointDesc = string.Empty;

    //云层纹理
    private Texture2D topCloudTex;
    private Texture2D middleCloudTex;
    private Texture2D bottomCloudTex;
    //云层材质
    private Material topCloudMaterial;
    private Material middleCloudMaterial;
    private Material bottomCloudMaterial;
    //云层
    private CloudGUI cloudGUI;

    //寻路的line_id
    private int line_id;

    #region [ 初始化界面窗口 ]
    /// <summary>
    /// For type 0, both current and selected start at the scene point nearest the player, so the go
    /// button reports that the player is already there until another region is clicked. For other
    /// types, current comes from the linkers' own ids, and selected is the first linker's target
    /// when tracking an NPC, otherwise the linker target nearest vect (the origin by default). If
    /// no point is found, the ids stay 0.
    /// </summary>
    public PilotGUI(int type = 0, List<TransmitTargetLinker> flightPointLinkerList = null, Vector3 vect = new Vector3(), bool isTrackNpc = false, int line_id = -1)
    {
        this.type = type;

        if (type == 0)
        {
            // A null or empty list from the scene lookup leaves both ids at 0.
            List<TransmitPoint> flightPointList = TransmitManager.GetFlightTransmitPointInScene(SceneManager.sceneCore.iBaseId);
            if (flightPointList != null && flightPointList.Count > 0)
            {
                TransmitPoint tp = FindNearestFlightPoint(flightPointList);
                if (tp != null)
                {
                    selectedTransmitPoint = currentTransmitPoint = tp.id;
                }
            }
        }
        else
        {
            // Measures from the player to each linker's source point (its id), not its target.
            TransmitPoint tp = FindNearestFlightPointWithTTL(flightPointLinkerList);
            if (tp != null)
            {
                currentTransmitPoint = tp.id;
            }

            if (isTrackNpc)
            {
                // Takes the first linker's target_id as it is, with no distance comparison.
                if (flightPointLinkerList.Count > 0)
                {
                    selectedTransmitPoint = flightPointLinkerList[0].target_id;
                }
            }
            else
            {
                // Picks the target point closest to vect rather than to the player.
                TransmitPoint tp2 = FindNearestFlightPointWithTTL(flightPointLinkerList, vect);
                if (tp2 != null)
                {
                    selectedTransmitPoint = tp2.id;
                }
            }
        }
        //目标飞行点描述
        selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
        // Kept only for the tracked flight that non-zero types start in GUIEvent.
        this.line_id = line_id;
    }

    /// <summary>
    /// Adds guiRes to the manager's list. guiRes is created in Init, so this belongs after Init.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }

    /// <summary>
    /// 找到最近的飞行点
    /// </summary>
    /// <param name="tps"></param>
    /// <returns></returns>
    public TransmitPoint FindNearestFlightPoint(List<TransmitPoint> tps)
    {
        // Linear minimum search. The first element seeds the distance, and later elements replace
        // it only when strictly closer, so ties keep the earlier point. Example: distances 5, 3, 3
        // return the second point. An empty list returns null.
        float dis = 0;
        TransmitPoint tpReturn = null;

        //这里是判断当前地图下，所有飞行点
        for (int i = 0; i < tps.Count; i++)
        {
            //主角和飞行点之间的空间距离，Vector3.Distance静态方法，计算x差的平方，y差的平方，z差的平方，三者相加开根号
            float d = Vector3.Distance(PlayerManager.playerPos.CurrPosition, tps[i].position);

            // Seeding from element 0 is needed because the starting value of dis is 0, which no
            // distance could beat.
            if (i == 0)     //没有目标飞行点存在，那么飞行点第一次显示默认位置
            {
                dis = d;
                tpReturn = tps[i];
            }
            else
            {
                //逐一比较大小，通过距离大小决定谁是目标飞行点
                if (d < dis)
                {
                    dis = d;
                    tpReturn = tps[i];
                }
            }

        }
        return tpReturn;
    }

    /// <summary>
    /// Same minimum search as FindNearestFlightPoint, but each linker's id is first resolved
    /// through TransmitManager.GetTransmitPoint and measured from the player's position.
    /// </summary>
    public TransmitPoint FindNearestFlightPointWithTTL(List<TransmitTargetLinker> tps)
    {
        float dis = 0;
        TransmitPoint tpReturn = null;
        for (int i = 0; i < tps.Count; i++)
        {
            TransmitPoint tp = TransmitManager.GetTransmitPoint(tps[i].id);
            float d = Vector3.Distance(PlayerManager.playerPos.CurrPosition, tp.position);
            if (i == 0)
            {
                dis = d;
                tpReturn = tp;
            }
            else
            {
                if (d < dis)
                {
                    dis = d;
                    tpReturn = tp;
                }
            }

        }
        return tpReturn;
    }

    /// <summary>
    /// Measures from vect to each linker's target_point and returns that target. Ties keep the
    /// earlier linker, and an empty list gives null.
    /// </summary>
    public TransmitPoint FindNearestFlightPointWithTTL(List<TransmitTargetLinker> tps, Vector3 vect)
    {
        float dis = 0;
        TransmitPoint tpReturn = null;
        for (int i = 0; i < tps.Count; i++)
        {
            float d = Vector3.Distance(vect, tps[i].target_point.position);
            if (i == 0)
            {
                dis = d;
                tpReturn = tps[i].target_point;
            }
            else
            {
                if (d < dis)
                {
                    dis = d;
                    tpReturn = tps[i].target_point;
                }
            }

        }
        return tpReturn;
    }

    /// <summary>
    /// Builds the window data, style, cloud materials and cloudGUI. The frame's position and size
    /// come from the resource's origin and dimensions.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIEnum.PilotGUI;
        gdata.isShowBlack = true;

        guiRes = new GUIResource("PilotGUI", true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        //imageButton 自定义的button
        guiStyle = new GUIStyle();
        guiStyle.normal.background = guiRes.images[59];
        guiStyle.active.background = guiRes.images[37];

        //顶部云
        topCloudTex = (Texture2D)Resources.Load("ui_dtzhongyunshang", typeof(Texture2D));
        // Each cloud layer gets its own material instance so it can have its own _Speed. The top
        // layer uses +0.25 in x, while the middle (-0.3) and bottom (-0.25) layers use negative
        // values, so they scroll the opposite way.
        topCloudMaterial = new Material(Shader.Find("TalraLia/UI Effect/Repeat"));
        topCloudMaterial.SetVector("_Speed", new Vector3(0.25f, 0, 1));
        //中间云
        middleCloudTex = (Texture2D)Resources.Load("ui_dtzhongyunzhong", typeof(Texture2D));
        middleCloudMaterial = new Material(Shader.Find("TalraLia/UI Effect/Repeat"));
        middleCloudMaterial.SetVector("_Speed", new Vector3(-0.3f, 0, 1));
        //底部云
        bottomCloudTex = (Texture2D)Resources.Load("ui_dtzhongyunxia", typeof(Texture2D));
        bottomCloudMaterial = new Material(Shader.Find("TalraLia/UI Effect/Repeat"));
        bottomCloudMaterial.SetVector("_Speed", new Vector3(-0.25f, 0, 1));

        // Action, Window and GUIEvent all dereference cloudGUI, so none of them can run before
        // this point.
        cloudGUI = new CloudGUI();
    }
    #endregion

    #region [ 各种事件 ]
    /// <summary>
    /// Only flips visibility, relying on the gdata that Init created.
    /// </summary>
    public void Open()
    {
        this.gdata.isShow = true;
    }

    /// <summary>
    /// The materials were created with new Material, so they are destroyed explicitly. The textures
    /// came from Resources.Load, so they are released with Resources.UnloadAsset.
    /// </summary>
    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        guiStyle = null;
        //销毁材质
        GameObject.Destroy(topCloudMaterial);
        GameObject.Destroy(middleCloudMaterial);
        GameObject.Destroy(bottomCloudMaterial);
        //释放纹理资源
        Resources.UnloadAsset(topCloudTex);
        Resources.UnloadAsset(middleCloudTex);
        Resources.UnloadAsset(bottomCloudTex);
    }

    public void Action()
    {
        if (gdata == null || !gdata.isShow)
        {
            return;
        }
        // The cloud animation only advances while the window has focus.
        if (gdata.isFocus != false)
        {
            cloudGUI.Action();
        }
    }
    #endregion

    #region [ DrawGUI ]
    /// <summary>
    /// BeginGroup offsets everything by the window origin, so every guiRes rect inside Window is
    /// relative to the frame.
    /// </summary>
    public void Draw()
    {
        if (gdata == null) return;
        if (gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws in painter's order, so later calls cover earlier ones. After a button fires an event,
    /// the method returns at once and skips the rest of that frame's controls.
    /// </summary>
    private void Window(int windowID)
    {
        //总的背景框
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        //副本imageButton 暂时设置为弹出tips
        if (GUI.Button(guiRes.rects[35], string.Empty, guiStyle))
        {
            // The three side buttons only show a tip when type is 0; for other types the click
            // does nothing.
            if (type == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("敬请期待"), Color.green));
            }
        }
        //灰色的副本imageButton
        Graphics.DrawGrayTexture(guiRes.rects[45], guiRes.images[45]);
        //地图imageButton
        if (GUI.Button(guiRes.rects[36], string.Empty, guiStyle))
        {
            // This button raises event 2, which after the cloud animation opens ChooseFubenGUI.
            if (type == 0)
            {
                GUIEvent(2);
                return;
            }
        }

        //日常图标
        GUI.DrawTexture(guiRes.rects[56], guiRes.images[56]);
        if (GUI.Button(guiRes.rects[26], string.Empty, guiStyle))
        {
            if (type == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("敬请期待"), Color.green));
            }
        }
        Graphics.DrawGrayTexture(guiRes.rects[19], guiRes.images[19]);
        //竞技场
        if (GUI.Button(guiRes.rects[27], string.Empty, guiStyle))
        {
            if (type == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("敬请期待"), Color.green));
            }
        }
        Graphics.DrawGrayTexture(guiRes.rects[20], guiRes.images[20]);


        #region [ 初始化传送点小地图 ]
        //暗能量港口
        if (currentTransmitPoint == transmitPoints[0] || selectedTransmitPoint == transmitPoints[0])
        {
            GUI.DrawTexture(guiRes.rects[23], guiRes.images[23]);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[23], guiRes.images[23]);
        }

        //看有没有选中目标飞行点，是的话，就贴上目标传送点贴图
        if (selectedTransmitPoint == transmitPoints[0])
        {
            // The selected slot is drawn as a plain image, not a button, so clicking it again does
            // nothing.
            GUI.DrawTexture(guiRes.rects[34], guiRes.images[24]);
        }
        else
        {
            if (GUI.Button(guiRes.rects[34], string.Empty, guiStyle))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[0];
                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }

        if (currentTransmitPoint == transmitPoints[0])
        {
            // The frame image is drawn first and the photo on the same rect above it. Nothing is
            // drawn while texPhoto is null.
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[3], guiRes.images[25]);
                GUI.DrawTexture(guiRes.rects[3], PlayerManager.player.texPhoto);
            }
        }

        //棱角神殿
        if (currentTransmitPoint == transmitPoints[1] || selectedTransmitPoint == transmitPoints[1])
        {
            GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[9], guiRes.images[9]);
        }
        if (selectedTransmitPoint == transmitPoints[1])
        {
            GUI.DrawTexture(guiRes.rects[32], guiRes.images[24]);
        }
        else
        {
            if (GUI.Button(guiRes.rects[32], string.Empty, guiStyle))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[1];
                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }
        if (currentTransmitPoint == transmitPoints[1])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[4], guiRes.images[25]);
                GUI.DrawTexture(guiRes.rects[4], PlayerManager.player.texPhoto);
            }
        }

        //车站
        if (currentTransmitPoint == transmitPoints[2] || selectedTransmitPoint == transmitPoints[2])
        {
            GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[22], guiRes.images[22]);
        }
        if (selectedTransmitPoint == transmitPoints[2])
        {
            GUI.DrawTexture(guiRes.rects[31], guiRes.images[24]);
        }
        else
        {
            if (GUI.Button(guiRes.rects[31], string.Empty, guiStyle))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[2];
                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }
        if (currentTransmitPoint == transmitPoints[2])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[5], guiRes.images[25]);
                GUI.DrawTexture(guiRes.rects[5], PlayerManager.player.texPhoto);
            }
        }

        //贝尔文沙漠
        if (currentTransmitPoint == transmitPoints[3] || selectedTransmitPoint == transmitPoints[3])
        {
            GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[7], guiRes.images[7]);
        }
        if (selectedTransmitPoint == transmitPoints[3])
        {
            GUI.DrawTexture(guiRes.rects[30], guiRes.images[24]);
        }
        else
        {
            if (GUI.Button(guiRes.rects[30], string.Empty, guiStyle))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[3];
                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }
        if (currentTransmitPoint == transmitPoints[3])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[6], guiRes.images[25]);
                GUI.DrawTexture(guiRes.rects[6], PlayerManager.player.texPhoto);
            }
        }

        //扎克玛哈禅修院
        if (currentTransmitPoint == transmitPoints[4] || selectedTransmitPoint == transmitPoints[4])
        {
            GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[10], guiRes.images[10]);
        }
        if (selectedTransmitPoint == transmitPoints[4])
        {
            GUI.DrawTexture(guiRes.rects[33], guiRes.images[24]);
        }
        else
        {
            if (GUI.Button(guiRes.rects[33], string.Empty, guiStyle))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[4];
                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }
        if (currentTransmitPoint == transmitPoints[4])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[13], guiRes.images[25]);
                GUI.DrawTexture(guiRes.rects[13], PlayerManager.player.texPhoto);
            }
        }

        //诺亚树林
        if (currentTransmitPoint == transmitPoints[5] || selectedTransmitPoint == transmitPoints[5])
        {
            GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[8], guiRes.images[8]);
        }

        if (selectedTransmitPoint == transmitPoints[5])
        {
            GUI.DrawTexture(guiRes.rects[28], guiRes.images[24]);
        }
        else
        {
            if (GUI.Button(guiRes.rects[28], string.Empty, guiStyle))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[5];
                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }
        if (currentTransmitPoint == transmitPoints[5])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[14], guiRes.images[25]);
                GUI.DrawTexture(guiRes.rects[14], PlayerManager.player.texPhoto);
            }
        }

        //亚伯拉罕平原
        if (currentTransmitPoint == transmitPoints[6] || selectedTransmitPoint == transmitPoints[6])
        {
            GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[11], guiRes.images[11]);
        }
        if (selectedTransmitPoint == transmitPoints[6])
        {
            GUI.DrawTexture(guiRes.rects[29], guiRes.images[24]);
        }
        else
        {
            if (GUI.Button(guiRes.rects[29], string.Empty, guiStyle))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[6];
                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }
        if (currentTransmitPoint == transmitPoints[6])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[15], guiRes.images[25]);
                GUI.DrawTexture(guiRes.rects[15], PlayerManager.player.texPhoto);
            }
        }

        // The last two blocks follow the same pattern using rects 1/49/16 and 12/53/17.
        if (currentTransmitPoint == transmitPoints[7] || selectedTransmitPoint == transmitPoints[7])
        {
            GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[1], guiRes.images[1]);
        }
        if (selectedTransmitPoint == transmitPoints[7])
        {
            GUI.DrawTexture(guiRes.rects[49], guiRes.images[24]);
        }
        else
        {
            if (GUI.Button(guiRes.rects[49], string.Empty, guiStyle))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[7];
                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }
        if (currentTransmitPoint == transmitPoints[7])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[16], guiRes.images[25]);
                GUI.DrawTexture(guiRes.rects[16], PlayerManager.player.texPhoto);
            }
        }

        if (currentTransmitPoint == transmitPoints[8] || selectedTransmitPoint == transmitPoints[8])
        {
            GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[12], guiRes.images[12]);
        }
        if (selectedTransmitPoint == transmitPoints[8])
        {
            GUI.DrawTexture(guiRes.rects[53], guiRes.images[24]);
        }
        else
        {
            if (GUI.Button(guiRes.rects[53], string.Empty, guiStyle))
            {
                if (type == 0)
                {
                    selectedTransmitPoint = transmitPoints[8];
                    selectedPointDesc = TransmitManager.GetPointDesc(selectedTransmitPoint);
                }
            }
        }
        if (currentTransmitPoint == transmitPoints[8])
        {
            if (PlayerManager.player.texPhoto != null)
            {
                GUI.DrawTexture(guiRes.rects[17], guiRes.images[25]);
                GUI.DrawTexture(guiRes.rects[17], PlayerManager.player.texPhoto);
            }
        }
        #endregion

        //移动云朵
        DrawMoveCloud();
        // The clouds are drawn after the regions so they lie over the map, and cloudGUI's own
        // overlay comes after them.
        cloudGUI.Draw();

        //小地图贴图
        GUI.DrawTexture(guiRes.rects[51], guiRes.images[51]);
        //标题贴图
        GUI.DrawTexture(guiRes.rects[55], guiRes.images[55]);
        // The label shares the title image's rect, so the text sits centred on it.
        MyGUI.Label(guiRes.rects[55], S._("世界地图"), CommonText.str30middleStyles[0]);

        //关闭窗口button
        if (MyGUI.Button(guiRes.rects[46], string.Empty, CommonStyle.returnButtonStyle))
        {
            // Close goes through event 4, so the window stays until the cloud callback closes it.
            GUIEvent(4);
            return;
        }

        //飞行特效
        GUI.DrawTexture(guiRes.rects[57], guiRes.images[57]);
        //前往button
        if (MyGUI.Button(guiRes.rects[21], S._("前往"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(3);
            return;
        }
        // The mini-map button exists only for type 0.
        if (type == 0)
        {
            if (MyGUI.Button(guiRes.rects[38], S._("小地图"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(1);
                return;
            }
        }
        
    }
    #endregion

    //移动云朵
    private void DrawMoveCloud()
    {
        // UnityEngine.Graphics is written out in full because the unqualified Graphics in Window
        // is a different class that provides DrawGrayTexture.
        UnityEngine.Graphics.DrawTexture(guiRes.rects[50], topCloudTex, topCloudMaterial);
        UnityEngine.Graphics.DrawTexture(guiRes.rects[18], middleCloudTex, middleCloudMaterial);
        UnityEngine.Graphics.DrawTexture(guiRes.rects[52], bottomCloudTex, bottomCloudMaterial);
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

    //事件处理
    public void GUIEvent(int eventType)
    {
        // A filterEvent of -1 lets every event through; any other value admits only that event
        // type. The event type is recorded on the manager before the focus check, so it is
        // recorded even when the window is unfocused.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType) return;
        Control.guiManager.currentGUIEventType = eventType;

        if (gdata.isFocus == false)
            return;

        // Events 1, 2 and 4 are dropped while cloudGUI.IsMark is true. Otherwise they pass
        // cloudGUI a FinishCloudMove callback that performs the window switch.
        switch (eventType)
        {
            case 1:
                {//打开小地图

                    if (cloudGUI.IsMark)
                    {
                        return;
                    }
                    cloudGUI.InitAttr(1, new CloudGUI.FinishCloudMove(OpenMiniMap));
                    break;
                }
            case 2:
                {//打开副本
                    if (cloudGUI.IsMark)
                    {
                        return;
                    }
                    cloudGUI.InitAttr(1, new CloudGUI.FinishCloudMove(OpenFubenGUI));
                    break;
                }
            case 3:
                {//前往
                    // Example: if selected is 0, a tip asks for a target; if selected equals
                    // current, a tip says the player is already there; otherwise the flight is
                    // started. No cloud animation is involved here.
                    if (selectedTransmitPoint != 0)
                    {
                        if (selectedTransmitPoint == currentTransmitPoint)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("你已经在当前飞行点！"), Color.red));
                        }
                        else
                        {
                            if (type == 0)//这里用于区分是传送台还是NPC对话
                            {
                                TransmitManager.Flight(selectedTransmitPoint, currentTransmitPoint);
                            }
                            else
                            {
                                // For non-zero types, the tracking flag is set on TransmitManager
                                // and line_id is passed along with the flight.
                                TransmitManager.isNeedTrack = true;
                                TransmitManager.Flight(selectedTransmitPoint, currentTransmitPoint, line_id);
                            }
                        }
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请选择目标飞行点"), Color.red));
                    }
                    break;
                }
            case 4:
                {//关闭窗口
                    if (cloudGUI.IsMark)
                    {
                        return;
                    }
                    cloudGUI.InitAttr(1, new CloudGUI.FinishCloudMove(ClosePilotGUI));
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Focus gates both the cloud animation in Action and every event in GUIEvent.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    //打开小地图
    private void OpenMiniMap()
    {
        // This window is closed before MapGUI opens, so the two are never open together.
        Control.guiManager.CloseGUI(GUIEnum.PilotGUI);
        Control.guiManager.OpenGUI(new MapGUI());
    }

    //打开副本
    private void OpenFubenGUI()
    {
        Control.guiManager.CloseGUI(GUIEnum.PilotGUI);
        Control.guiManager.OpenGUI(ChooseFubenGUI.Instance());
    }

    //关闭窗口
    private void ClosePilotGUI()
    {
        Control.guiManager.CloseGUI(GUIEnum.PilotGUI);
    }

}
