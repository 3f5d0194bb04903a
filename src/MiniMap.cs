/*
 * Draws a scrolling, camera-rotated minimap in the top-right corner of the screen with
 * immediate-mode GUI. It shows the scene picture and markers for the navigation path, jump points,
 * towers, collect points, NPCs, monsters, other players and the local player, followed by the
 * scene name and the player's coordinates. Init must run first because it creates the marker lists
 * and the window position. SetData then resets the lists for a scene and starts a coroutine that
 * loads the picture, and the Add methods register markers. Each Draw call computes the player's
 * pixel position and scroll offset, rotates every marker around the player by the camera yaw,
 * converts it to picture pixels, shifts it by the offset and drops it if it falls outside the
 * window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ComponentEngine;

/// <summary>
/// Derives from MonoBehaviour so SetData can start the picture-loading coroutine with
/// StartCoroutine.
/// </summary>
public class MiniMap : MonoBehaviour {

    #region 地图元素，每帧绘制

    /// <summary>
    /// Entries are removed only by SetData or Clear; Draw skips null entries and units whose
    /// BaseGameObject is gone.
    /// </summary>
    public List<DomeUnitCore> players;
    public List<DomeUnitCore> monsters;
    public List<DomeUnitCore> towers;
    public List<NPCState> npcs;
    /// <summary>
    /// Raw world positions rather than units, so these markers never move once added.
    /// </summary>
    public List<Vector3> collects;
    public List<Vector3> jumpPoints;

    #endregion

    #region 地图尺寸

    /// <summary>
    /// sceneWidth and sceneHeight are the world extent along x and z. mapPicWidth and mapPicHeight
    /// are the texture size times fightGUIScale and stay zero until a texture loads, so GetImageXY
    /// returns 0 before then.
    /// </summary>
    public float sceneWidth, sceneHeight, mapPicWidth, mapPicHeight;

    #endregion

    #region 地图显示窗口

    /// <summary>
    /// Static fields are computed once when the class initialises; at scale 1 the window is 181 by
    /// 131.
    /// </summary>
    public static int DISPLAY_WIDTH = (int)(181 * Utils.fightGUIScale);
    public static int DISPLAY_HEIGHT = (int)(131 * Utils.fightGUIScale);
    /// <summary>
    /// Top-left corner of the window on screen, set in Init from the Screen.width of that moment,
    /// right-aligned with an 11*scale margin.
    /// </summary>
    int ox;
    int oy;

    #endregion

    #region 偏移量

    /// <summary>
    /// Scroll offsets, always zero or negative, added to picture coordinates so the player stays
    /// centred until the picture edge is reached.
    /// </summary>
    float dx, dy;

    #endregion

    #region 玩家位置

    //玩家在地图图片上的位置
    float ix, iy;

    #endregion


    public Texture2D mapPicture;

    string mapPicName;
    public Transform playerPos;

    /// <summary>
    /// Layout of the two labels: the scene name sits at y = stepHeight and the line-and-coordinates
    /// text at y = stepHeight2.
    /// </summary>
    int nameHeight = (int)(20 * Utils.fightGUIScale);
    int stepHeight = (int)(41 * Utils.fightGUIScale);
    float nameX;
    int nameHeight2 = (int)(16 * Utils.fightGUIScale);
    int stepHeight2 = (int)(152 * Utils.fightGUIScale);
    float nameX2;
    Texture2D sceneNameBG;
    float playerX, playerY;

    // shader param
    Material maskMat;

    Vector4 posVec = Vector4.zero;
    /// <summary>
    /// Shader parameter: x and y hold the player's normalised position on the picture, and z holds
    /// the camera yaw in radians.
    /// </summary>
    Vector4 rotVec = Vector4.zero;

    /// <summary>
    /// Camera yaw in degrees, updated only while the picture is loaded and Camera.main exists.
    /// CalcPos and the player arrow use the last stored value.
    /// </summary>
    float cameraAngle;
    /// <summary>
    /// Helper object created on first use by the Vector3 CalcPos overload; Clear does not destroy
    /// it.
    /// </summary>
    GameObject tempgo;

    /// <summary>
    /// Set false when the picture fails to load and true when it loads, and changed from outside
    /// through Show.
    /// </summary>
    bool isShow = true;

    /// <summary>
    /// Must run before SetData or any Add call, since those use the lists created here.
    /// </summary>
    public void Init()
    {
        ox = Screen.width - DISPLAY_WIDTH - (int)(11 * Utils.fightGUIScale);
        oy = (int)(39 * Utils.fightGUIScale);
        players = new List<DomeUnitCore>();
        monsters = new List<DomeUnitCore>();
        towers = new List<DomeUnitCore>();
        npcs = new List<NPCState>();
        collects = new List<Vector3>();
        jumpPoints = new List<Vector3>();
        sceneNameBG = Resource.LoadUI("ui_zhujiemian_ditubg",typeof(Texture2D)) as Texture2D;
        // Centres the 157*scale name label in the window; at scale 1 it starts at ox + (181 - 157)
        // / 2 = ox + 12.
        nameX = ox + (DISPLAY_WIDTH - 157 * Utils.fightGUIScale) / 2;
        nameX2 = ox + (DISPLAY_WIDTH - 142 * Utils.fightGUIScale) / 2;
    }

    /// <summary>
    /// Prepares the minimap for a new scene. isShow is not touched here, so a minimap hidden by an
    /// earlier failed load stays hidden until this load succeeds.
    /// </summary>
    public void SetData(string name,int sceneWidth,int sceneHeight)
    {
        mapPicName = null;
        mapPicName = name;
        this.sceneWidth = sceneWidth;
        this.sceneHeight = sceneHeight;
        // Nulling the picture makes Draw skip the map image and its material until the coroutine
        // assigns the new texture.
        mapPicture = null;
        StartCoroutine(LoadMinimapTex(mapPicName));

        players.Clear();
        monsters.Clear();
        towers.Clear();
        npcs.Clear();
        collects.Clear();
        jumpPoints.Clear();
        
        // init map point

        TransmitManager.GetJumpTransmitPointForMinimap(SceneManager.sceneCore.iBaseId);
        TransmitManager.GetFlightTransmitPointForMinimap(SceneManager.sceneCore.iBaseId);

    }

    /// <summary>
    /// Loads the picture file named by s from under Resource.R_DIR. On error it only hides the
    /// minimap and leaves mapPicture null; on success it stores the texture, its scaled size and a
    /// new mask material.
    /// </summary>
    IEnumerator LoadMinimapTex(string s)
    {
        string path = Resource.R_DIR + "/sc/m/" + s + ".i";
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            isShow = false;
        }
        else
        {
            mapPicture = www.texture;
            
            isShow = true;
            // For example, a 512-pixel-wide texture at scale 1.5 gives mapPicWidth 768.
            mapPicWidth = mapPicture.width * Utils.fightGUIScale;
            mapPicHeight = mapPicture.height * Utils.fightGUIScale;

            //init shader
            maskMat = new Material(Shader.Find("TalraLia/MapClip"));
            // A new material is made on every successful load; Draw later feeds it _Rot each
            // frame.
            maskMat.SetTexture("_MainTex", mapPicture);
        }
        path = null;
        www = null;
    }

    public void SetPlayer(Transform t)
    {
       playerPos = t; 
    }

    public void AddPlayer(DomeUnitCore du)
    {
        players.Add(du); 
    }
    public void AddMonster(DomeUnitCore du)
    {
        monsters.Add(du);
    }
    public void AddTower(DomeUnitCore du)
    {
        towers.Add(du);
    }
    public void AddNPC(NPCState ns)
    {
        npcs.Add(ns);
    }
    public void AddCollect(Vector3 vect)
    {
        collects.Add(vect);
    }
    public void AddJumpPoint(Vector3 vect)
    {
        jumpPoints.Add(vect);
    }

    /// <summary>
    /// After this call the lists are null, so Add methods and SetData throw until Init runs again;
    /// the marker loops in Draw check for null and skip.
    /// </summary>
    public void Clear()
    {
        players.Clear();
        players = null;
        monsters.Clear();
        monsters = null;
        towers.Clear();
        towers = null;
        npcs.Clear();
        npcs = null;
        collects.Clear();
        collects = null;
        jumpPoints.Clear();
        jumpPoints = null;
        playerPos = null;
        mapPicName = null;

        if (sceneNameBG != null)
        {
            Resources.UnloadAsset(sceneNameBG);
            sceneNameBG = null;
        }
    }

    public void Show(bool ok)
    {
        isShow = ok;
    }

    public bool GetShow()
    {
        return isShow;
    }

    /// <summary>
    /// Maps world x and z to picture pixels, flipping the vertical axis because GUI y grows
    /// downward. Example: sceneWidth 200, mapPicWidth 400, x 50 gives 100; sceneHeight 100,
    /// mapPicHeight 300, y 20 gives SyHeight 80 and destY 240.
    /// </summary>
    private void GetImageXY(float x, float y, out float destX, out float destY)
    {
        float SyHeight = sceneHeight - y;

        destX = mapPicWidth / this.sceneWidth * x;
        destY = mapPicHeight / this.sceneHeight * SyHeight;
    }

    /// <summary>
    /// Clamps scrolling to the picture. If playerPos is null, ix and iy keep their previous values.
    /// </summary>
    private void GetOffsetXY()
    {
        if (this.playerPos != null)
        {
            GetImageXY(playerPos.position.x, playerPos.position.z, out ix, out iy);
        }
    
        // DISPLAY_WIDTH / 2 is integer division, so 181 gives 90. With mapPicWidth 400: ix 50
        // gives dx 0, ix 200 gives -110, and ix 350 (at least 310) gives -219.
        if (ix <= DISPLAY_WIDTH / 2)
        {
            dx = 0;
        }
        else if (ix > DISPLAY_WIDTH/2 && ix < mapPicWidth - DISPLAY_WIDTH / 2)
        {
            dx = -(ix - DISPLAY_WIDTH / 2);
        }
        else
        {
            dx = -(mapPicWidth - DISPLAY_WIDTH);
        }


        if (iy <= DISPLAY_HEIGHT / 2)
        {
            dy = 0;
        }
        else if (iy > DISPLAY_HEIGHT/2 && iy < mapPicHeight - DISPLAY_HEIGHT / 2)
        {
            dy = -(iy - DISPLAY_HEIGHT/2);
        }
        else
        {
            dy = -(mapPicHeight - DISPLAY_HEIGHT);
        }

    }

    /// <summary>
    /// Layers are drawn in this order: map, path, jump points, towers, collects, NPCs, monsters,
    /// other players, self and labels, so later icons cover earlier ones. GUI.depth is saved and
    /// restored around the whole pass.
    /// </summary>
    public void Draw()
    {
        if (!isShow) return;

        int temp = GUI.depth;
        GUI.depth = 0;
        {
            // Runs first because every marker below uses ix, iy, dx and dy.
            GetOffsetXY();

            #region draw map

            if (mapPicture)
            {
                rotVec.x = ix / mapPicWidth;
                rotVec.y = iy / mapPicHeight;

                if(Camera.main) 
                {
					// Flattening forward onto the XZ plane ignores camera pitch, so the Euler y of
					// LookRotation is the pure yaw in 0 to 360 degrees.
					Vector3 cameraVec = new Vector3(Camera.main.transform.forward.x,0,Camera.main.transform.forward.z);
					cameraAngle = Quaternion.LookRotation(cameraVec).eulerAngles.y;
					rotVec.z = cameraAngle * Mathf.Deg2Rad;
                }
    
                maskMat.SetVector("_Rot", rotVec);

                GUI.BeginGroup(new Rect(ox, oy, DISPLAY_WIDTH, DISPLAY_HEIGHT));
                // Graphics.DrawTexture is called only on Repaint events. The full picture is
                // centred on the window rather than shifted by dx and dy; the per-frame position
                // reaches the material through _Rot instead.
                if (Event.current.type == EventType.Repaint)
                    Graphics.DrawTexture(new Rect(-(mapPicWidth - DISPLAY_WIDTH) * 0.5f, -(mapPicHeight - DISPLAY_HEIGHT) * 0.5f, mapPicWidth, mapPicHeight), mapPicture, maskMat);

                GUI.EndGroup();   
            }
            #endregion

            #region 绘制拓寻路径

            // Each marker layer uses the same pipeline: CalcPos rotates the point around the
            // player by the camera yaw, GetImageXY turns it into pixels, and the window origin
            // plus dx and dy place it on screen.
            if (PlayerManager.playerState.CurrNavPathPoint != null)
            {
                foreach (Vector3 point in PlayerManager.playerState.CurrNavPathPoint)
                {
                    float x0, y0;
                    CalcPos(point, this.playerPos, out x0, out y0);
                    GetImageXY(x0, y0, out x0, out y0);

                    x0 = ox + (x0 + dx);
                    y0 = oy + (y0 + dy);

                    // Strict comparisons, so a marker exactly on the window border is not drawn;
                    // icons are centred on the point and may overhang the edge.
                    if (x0 > ox && y0 > oy && x0 < ox + DISPLAY_WIDTH && y0 < oy + DISPLAY_HEIGHT)
                    {
                        GUI.DrawTexture(new Rect(x0 - CommonTexture2.pathDotWidth / 2.0f, y0 - CommonTexture2.pathDotHeight / 2.0f, CommonTexture2.pathDotWidth, CommonTexture2.pathDotHeight), CommonTexture2.pathDotLogo);
                    }
                }
            }

            #endregion

            #region 绘制跳转点
            if (jumpPoints != null)
            {
                for (var i = 0; i < jumpPoints.Count; i++)
                {
                    float x0, y0;
                    CalcPos(jumpPoints[i], this.playerPos, out x0, out y0);
                    GetImageXY(x0, y0, out x0, out y0);

                    x0 = ox + (x0 + dx);
                    y0 = oy + (y0 + dy);

                    if (x0 > ox && y0 > oy && x0 < ox + DISPLAY_WIDTH && y0 < oy + DISPLAY_HEIGHT)
                    {
                        GUI.DrawTexture(new Rect(x0 - CommonTexture2.migrateLogoWidth / 2.0f, y0 - CommonTexture2.migrateLogoHeight / 2.0f, CommonTexture2.migrateLogoWidth, CommonTexture2.migrateLogoHeight), CommonTexture2.migrateLogo);
                    }
                }
            }

            #endregion

            #region 绘制塔

            if (towers != null)
            {
                for (int i = 0; i < towers.Count; i++)
                {
                    // A null entry and a destroyed GameObject (Unity's == null) are both skipped.
                    var go = towers[i] != null ? towers[i].BaseGameObject : null;
                    if (go != null)
                    {
                        float x0, y0;
                        CalcPos(go.transform, this.playerPos, out x0, out y0);
                        GetImageXY(x0, y0, out x0, out y0);

                        x0 = ox + (x0 + dx);
                        y0 = oy + (y0 + dy);

                        if (x0 > ox && y0 > oy && x0 < ox + DISPLAY_WIDTH && y0 < oy + DISPLAY_HEIGHT)
                        {
                            GUI.DrawTexture(new Rect(x0 - CommonTexture2.towerLogoWidth / 2.0f, y0 - CommonTexture2.towerLogoHeight / 2.0f, CommonTexture2.towerLogoWidth, CommonTexture2.towerLogoHeight), CommonTexture2.towerLogo);
                        }
                    }
                }
            }

            #endregion

            #region 绘制NPC

            // Collect points are drawn under this region before the NPCs, so NPC icons cover them.
            if (collects != null)
            {
                for (int i = 0; i < collects.Count; i++)
                {
                    float x0, y0;
                    CalcPos(collects[i], this.playerPos, out x0, out y0);
                    GetImageXY(x0, y0, out x0, out y0);

                    x0 = ox + (x0 + dx);
                    y0 = oy + (y0 + dy);

                    if (x0 > ox && y0 > oy && x0 < ox + DISPLAY_WIDTH && y0 < oy + DISPLAY_HEIGHT)
                    {
                        GUI.DrawTexture(new Rect(x0 - CommonTexture2.collectLogoWidth / 2.0f, y0 - CommonTexture2.collectLogoHeight / 2.0f, CommonTexture2.collectLogoWidth, CommonTexture2.collectLogoHeight), CommonTexture2.collectLogo);
                    }
                }
            }

            if (npcs != null)
            {
                for (int i = 0; i < npcs.Count; i++)
                {
                    GameObject go = npcs[i] != null ? npcs[i].gameObject : null;
                    if (go != null)
                    {
                        float x0, y0;
                        CalcPos(go.transform, this.playerPos, out x0, out y0);
                        GetImageXY(x0, y0, out x0, out y0);

                        x0 = ox + (x0 + dx);
                        y0 = oy + (y0 + dy);

                        if (x0 > ox && y0 > oy && x0 < ox + DISPLAY_WIDTH && y0 < oy + DISPLAY_HEIGHT)
                        {
                            // A positive headTaskStatus picks taskNpcLogo[status - 1], so status 2
                            // uses index 1. This happens only while PlayerManager.isInScene;
                            // otherwise the normal NPC icon is used. The task icon offsets use
                            // integer division of the texture size.
                            if (npcs[i].npc.headTaskStatus > 0 && PlayerManager.isInScene)
                            {
                                int index = npcs[i].npc.headTaskStatus - 1;
                                GUI.DrawTexture(new Rect(x0 - CommonTexture2.taskNpcLogo[index].width / 2, y0 - CommonTexture2.taskNpcLogo[index].height / 2, CommonTexture2.taskNpcLogo[index].width, CommonTexture2.taskNpcLogo[index].height), CommonTexture2.taskNpcLogo[index]);
                            }
                            else
                            {
                                GUI.DrawTexture(new Rect(x0 - CommonTexture2.normalNpcLogoWidth / 2.0f, y0 - CommonTexture2.normalNpcLogoHeight / 2.0f, CommonTexture2.normalNpcLogoWidth, CommonTexture2.normalNpcLogoHeight), CommonTexture2.normalNpcLogo);
                            }
                        }
                    }
                }
            }

            #endregion

            #region 绘制怪物

            if (monsters != null)
            {
                for (var i = 0; i < monsters.Count; i++)
                {
                    var go = monsters[i] != null ? monsters[i].BaseGameObject : null;
                    if (go != null)
                    {
                        float x0, y0;
                        CalcPos(go.transform, this.playerPos, out x0, out y0);
                        GetImageXY(x0, y0, out x0, out y0);

                        x0 = ox + (x0 + dx);
                        y0 = oy + (y0 + dy);

                        if (x0 > ox && y0 > oy && x0 < ox + DISPLAY_WIDTH && y0 < oy + DISPLAY_HEIGHT)
                        {
                            // iSmallType values 1 to 4 select normal, elite, boss or world boss
                            // icons; any other value draws nothing.
                            switch (monsters[i].iSmallType)
                            {
                                case 1:
                                    GUI.DrawTexture(new Rect(x0 - CommonTexture2.normalMonsterLogoWidth / 2.0f, y0 - CommonTexture2.normalMonsterLogoHeight / 2.0f, CommonTexture2.normalMonsterLogoWidth, CommonTexture2.normalMonsterLogoHeight), CommonTexture2.normalMonsterLogo);
                                    break;
                                case 2:
                                    GUI.DrawTexture(new Rect(x0 - CommonTexture2.eliteMonsterLogoWidth / 2.0f, y0 - CommonTexture2.eliteMonsterLogoHeight / 2.0f, CommonTexture2.eliteMonsterLogoWidth, CommonTexture2.eliteMonsterLogoHeight), CommonTexture2.eliteMonsterLogo);
                                    break;
                                case 3:
                                    GUI.DrawTexture(new Rect(x0 - CommonTexture2.bossLogoWidth / 2.0f, y0 - CommonTexture2.bossLogoHeight / 2.0f, CommonTexture2.bossLogoWidth, CommonTexture2.bossLogoHeight), CommonTexture2.bossLogo);
                                    break;
                                case 4:
                                    GUI.DrawTexture(new Rect(x0 - CommonTexture2.worldBossLogoWidth / 2.0f, y0 - CommonTexture2.worldBossLogoHeight / 2.0f, CommonTexture2.worldBossLogoWidth, CommonTexture2.worldBossLogoHeight), CommonTexture2.worldBossLogo);
                                    break;
                            }
                        } 
                    }                   
                }
            }

            #endregion
            
            #region 绘画玩家

            if (players != null)
            {
                for (var i = 0; i < players.Count; i++)
                {
                    DomeUnitCore du = players[i];
                    if (du == null)
                    {
                        continue;
                    }

                    GameObject go = du.BaseGameObject;
                    if (go != null)
                    {
                        float x0, y0;
                        CalcPos(go.transform, this.playerPos, out x0, out y0);
                        GetImageXY(x0, y0, out x0, out y0);

                        x0 = ox + x0 + dx;
                        y0 = oy + y0 + dy;     

                        if (x0 > ox && y0 > oy && x0 < ox + DISPLAY_WIDTH && y0 < oy + DISPLAY_HEIGHT)
                        {
                            // In wild scenes camp 0 or 100 is neutral. A camp equal to the local
                            // player's camp, or that camp plus 100, is friendly and anything else
                            // is hostile; with own camp 3, camps 3 and 103 get campLogo and 5 gets
                            // enemyCampLogo.
                            if (SceneManager.sceneCore.eSceneType == ESceneType.EWild)
                            {
                                switch (players[i].bCamp)
                                {
                                    case 0:
                                    case 100:
                                        GUI.DrawTexture(new Rect(x0 - CommonTexture2.neutralLogoWidth / 2.0f, y0 - CommonTexture2.neutralLogoHeight / 2.0f, CommonTexture2.neutralLogoWidth, CommonTexture2.neutralLogoHeight), CommonTexture2.neutralLogo);
                                        break;
                                    default:
                                        if (PlayerManager.player.bCamp == players[i].bCamp || PlayerManager.player.bCamp + 100 == players[i].bCamp)
                                        {
                                            GUI.DrawTexture(new Rect(x0 - CommonTexture2.campLogoWidth / 2.0f, y0 - CommonTexture2.campLogoHeight / 2.0f, CommonTexture2.campLogoWidth, CommonTexture2.campLogoHeight), CommonTexture2.campLogo);
                                        }
                                        else
                                        {
                                            GUI.DrawTexture(new Rect(x0 - CommonTexture2.enemyCampLogoWidth / 2.0f, y0 - CommonTexture2.enemyCampLogoHeight / 2.0f, CommonTexture2.enemyCampLogoWidth, CommonTexture2.enemyCampLogoHeight), CommonTexture2.enemyCampLogo);
                                        }
                                        break;
                                }
                            }
                            else if (PlayerManager.isInScene)
                            {
                                // In this branch only other players are drawn; the local player is
                                // left to the arrow below.
                                if (players[i].iRealId != SceneManager.sceneCore.LocalPlayerId)
                                {
                                    GUI.DrawTexture(new Rect(x0 - CommonTexture2.otherPlayerLogoWidth / 2.0f, y0 - CommonTexture2.otherPlayerLogoHeight / 2.0f, CommonTexture2.otherPlayerLogoWidth, CommonTexture2.otherPlayerLogoHeight), CommonTexture2.otherPlayerLogo);
                                }
                            }
                            else if (players[i].iTeamId == PlayerManager.playerState.iTeamId)
                            {
                                GUI.DrawTexture(new Rect(x0 - CommonTexture2.teamLogoWidth / 2.0f, y0 - CommonTexture2.teamLogoHeight / 2.0f, CommonTexture2.teamLogoWidth, CommonTexture2.teamLogoHeight), CommonTexture2.teamLogo);
                            }
                            else
                            {
                                GUI.DrawTexture(new Rect(x0 - CommonTexture2.enemyLogoWidth / 2.0f, y0 - CommonTexture2.enemyLogoHeight / 2.0f, CommonTexture2.enemyLogoWidth, CommonTexture2.enemyLogoHeight), CommonTexture2.enemyLogo);
                            }
                        }
                    }	
                }
            }
            #endregion

            #region 绘画自己

            // The arrow sits at the player's picture position plus the scroll offset and is turned
            // by player yaw minus camera yaw, matching the rotated markers.
            if (playerPos != null)
            {
                float x = ox + (ix + dx);
                float y = oy + (iy + dy);

                Graphics.DrawRotateTexture(new Rect(x - CommonTexture2.playerLogoWidth / 2.0f, y - CommonTexture2.playerLogoHeight / 2.0f, CommonTexture2.playerLogoWidth, CommonTexture2.playerLogoHeight),this.playerPos.eulerAngles.y - cameraAngle,CommonTexture2.playerLogo);
            }

            #endregion
            
            #region 地图名和坐标
            // Shows the scene name, then the line number and the player's coordinates from
            // Utils.CoordinateConversion, cut to integers. The format string goes through S._
            // before string.Format.
            if (SceneManager.sceneCore.strName != null)
            {
                MyGUI.Label(new Rect(nameX, stepHeight, 157 * Utils.fightGUIScale, nameHeight), SceneManager.sceneCore.strName, CommonText.str18middleStyles[19], 1f, new Color());

                Utils.CoordinateConversion(playerPos.position.x, playerPos.position.z, out playerX, out playerY);
                MyGUI.Label(new Rect(nameX2, stepHeight2, 142 * Utils.fightGUIScale, nameHeight2), string.Format(S._("<color={0}>{1}线</color><color={2}>({3},{4})</color>"), CommonText.strTextColors[19], DomeSceneCore.Instance.iLine, CommonText.strTextColors[1], (int)playerX, (int)playerY), CommonText.str16middleStyles[0], 1f, new Color());
            }
            #endregion
        }
        // Restores the caller's depth so later GUI code is unaffected.
        GUI.depth = temp;
    }
    
    /// <summary>
    /// Rotates the real target transform around the player about world up by 360 - cameraAngle,
    /// reads its x and z, then puts back position and rotation. Without the restore, units would
    /// visibly orbit the player each frame. Example: cameraAngle 90 rotates by 270 degrees.
    /// </summary>
    private void CalcPos(Transform target, Transform player,out float x, out float y)
    {
        Vector3 oldpos = target.position;
        Quaternion oldrot = target.rotation;
     
        target.RotateAround(player.position, Vector3.up, 360 - cameraAngle);
        x = target.position.x;
        y = target.position.z;

        target.position = oldpos;
        target.rotation = oldrot;

    }

    /// <summary>
    /// Same rotation for a bare position. It moves the reused tempgo instead of a scene object, so
    /// nothing needs restoring.
    /// </summary>
    private void CalcPos(Vector3 target, Transform player, out float x, out float y)
    {
        if (tempgo == null) tempgo = new GameObject("minimap_calcpos");
        tempgo.transform.position = target;
        tempgo.transform.RotateAround(player.position, Vector3.up, 360 - cameraAngle);
        x = tempgo.transform.position.x;
        y = tempgo.transform.position.z;
    }
}
