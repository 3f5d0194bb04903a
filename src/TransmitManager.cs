/*
 * Keeps static tables of transmit points, and of the paid links between them, loaded from two data
 * tables, plus a separate table of monster track positions. Each point is stored by id and also
 * bucketed by scene into a jump list or a flight list, and links are grouped by source point id.
 * Flight finds the link between the current and the selected flight point, asks the player to
 * confirm and stores that link in tempTtl. When a successful GateTransmit reply arrives for the
 * local player, that cost is charged, a scene load starts and FinishTransmit runs as its callback.
 * TrackWildWorld and Track move the player toward a position, switching line or scene as needed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;
using System.IO;
using ComponentEngine;
public static class TransmitManager
{
    /// <summary>
    /// Callback for a finished track: Track calls it directly when the target is in the current
    /// scene, and otherwise passes it on to TrackSelector.
    /// </summary>
    public delegate void FinishTrackWildWorld();

    /// <summary>
    /// Points by id; a duplicate id in the table makes Add throw ArgumentException, which the
    /// IOException handler does not catch.
    /// </summary>
    private static Dictionary<int, TransmitPoint> all_transmit_points = new Dictionary<int, TransmitPoint>();
    /// <summary>
    /// Source point id to every link row read for it; several rows with the same id append to one
    /// list.
    /// </summary>
    private static Dictionary<int, List<TransmitTargetLinker>> transmit_target_map = new Dictionary<int, List<TransmitTargetLinker>>();

    /// <summary>
    /// Per-scene point lists; each point lands in exactly one of these two, the flight map when its
    /// type is FLIGHT and the jump map otherwise.
    /// </summary>
    private static Dictionary<int, List<TransmitPoint>> scene_jump_transmit_map = new Dictionary<int, List<TransmitPoint>>();
    private static Dictionary<int, List<TransmitPoint>> scene_flight_transmit_map = new Dictionary<int, List<TransmitPoint>>();

    /// <summary>
    /// trackSceneId and destPosition are written only by Track, when the target lies in another
    /// scene.
    /// </summary>
    public static int trackSceneId;
    public static Vector3 destPosition;
    public static bool isNeedTrack = false;
    /// <summary>
    /// Link picked by Flight and kept until a successful GateTransmit reply charges its cost and
    /// clears it.
    /// </summary>
    public static TransmitTargetLinker tempTtl;
    public static FinishTrackWildWorld finishTrack;

    public static Dictionary<int, MonsterTrack> monsterTracks = new Dictionary<int, MonsterTrack>();

    /// <summary>
    /// Unknown ids give string.Empty, not null.
    /// </summary>
    public static string GetPointDesc(int pointId)
    {
        string desc = string.Empty;
        TransmitPoint tp;
        if (all_transmit_points.TryGetValue(pointId, out tp))
        {
            desc = tp.desc;
        }
        return desc;
    }

    public static void LoadAllTransmitDatas()
    {
        // Clearing first lets a reload start from empty maps instead of failing on ids that are
        // already present.
        TransmitManager.Clear();

		FileIO fileIO = Resource.ReadTable("ti_guanqia_chuansong.dat", true);
		if (fileIO != null)
		{
			try
			{
				// Each record is read field by field in a fixed order (int, two bytes, two ints,
				// two strings, two ints, nine floats), so this order must match the table layout
				// exactly.
				int len = fileIO.GetShort();
                Debuger.Log("LoadAllTransmitDatas【ti_guanqia_chuansong表】 = " + len);
				for (int i=0; i<len; i++)
				{
                    TransmitPoint transmit_point = new TransmitPoint();
					transmit_point.id = fileIO.GetInt();
					transmit_point.type = (TransmitType)fileIO.GetByte();
                    transmit_point.form = (TransmitForm)fileIO.GetByte();
					transmit_point.npc = fileIO.GetInt();
					transmit_point.iOpenGUIID = fileIO.GetInt();
					transmit_point.name = fileIO.GetString();
					transmit_point.desc = fileIO.GetString();
					transmit_point.level = fileIO.GetInt();
					transmit_point.scene_id = fileIO.GetInt();
					transmit_point.position.x = fileIO.GetFloat();
					transmit_point.position.y = fileIO.GetFloat();
					transmit_point.position.z = fileIO.GetFloat();
					transmit_point.born_position.x = fileIO.GetFloat();
					transmit_point.born_position.y = fileIO.GetFloat();
					transmit_point.born_position.z = fileIO.GetFloat();
					transmit_point.born_rotation.x = fileIO.GetFloat();
					transmit_point.born_rotation.y = fileIO.GetFloat();
					transmit_point.born_rotation.z = fileIO.GetFloat();
                    all_transmit_points.Add(transmit_point.id, transmit_point);
                    // Picks the per-scene map by type, creating the scene's list the first time
                    // that scene appears.
                    Dictionary<int, List<TransmitPoint>> ttm = scene_jump_transmit_map;
                    if (transmit_point.type == TransmitType.FLIGHT)
                    {
                        ttm = scene_flight_transmit_map;
                    }
                    if (!ttm.ContainsKey(transmit_point.scene_id))
					{
                        ttm.Add(transmit_point.scene_id, new List<TransmitPoint>());
					}
                    ttm[transmit_point.scene_id].Add(transmit_point);

				}
				fileIO.Close();
			}
			catch (IOException e)
			{
				Debuger.LogError(e);
			}
		}
        // Link rows hold source id, target id, a cost type byte and a cost count; the point table
        // is loaded first so that target_point can be resolved here, and it stays null when
        // target_id has no point.
        fileIO = Resource.ReadTable("ti_chuansong_shoufei.dat", true);
        if (fileIO != null)
        {
            try
            {
                int len = fileIO.GetShort();
                Debuger.Log("LoadAllTransmitDatas【ti_chuansong_shoufei表】 = " + len);
                for (int i = 0; i < len; i++)
                {
                    int id = fileIO.GetInt();
                    int target_id = fileIO.GetInt();
                    byte cost_type = fileIO.GetByte();
                    int cost_count = fileIO.GetInt();
                    if (!transmit_target_map.ContainsKey(id))
                    {
                        transmit_target_map.Add(id, new List<TransmitTargetLinker>());
                    }
                    TransmitTargetLinker ttl = new TransmitTargetLinker();
                    ttl.id = id;
                    ttl.target_id = target_id;
                    if (all_transmit_points.ContainsKey(target_id))
                    {
                        ttl.target_point = all_transmit_points[target_id];
                    }
                    ttl.cost_type = cost_type;
                    ttl.cost_count = cost_count;
                    transmit_target_map[id].Add(ttl);
                }
            }
            catch(IOException e)
            {
                Debuger.LogError(e);
            }
            fileIO.Close();
        }
    }

    /// <summary>
    /// Fills monsterTracks on its own; Clear does not touch this table. Vector3 arguments are
    /// evaluated left to right in C#, so x, y and z are read in file order.
    /// </summary>
    public static void LoadMonsterTrackData()
    {
        monsterTracks.Clear();
        FileIO fileIO = Resource.ReadTable("ti_guaiwu_zhuizong.dat", true);
        if (fileIO != null)
        {
            try
            {
                int len = fileIO.GetShort();
                for (int i = 0; i < len; i++)
                {
                    MonsterTrack mt = new MonsterTrack();
                    mt.id = fileIO.GetInt();
                    mt.guanqiaId = fileIO.GetInt();
                    mt.monsterName = fileIO.GetString();
                    mt.position = new Vector3(fileIO.GetFloat(), fileIO.GetFloat(), fileIO.GetFloat());
                    monsterTracks.Add(mt.id, mt);
                }
            }
            catch (IOException e)
            {
                Debuger.LogError(e);
            }
            fileIO.Close();
        }
    }

    public static MonsterTrack GetMonsterTrack(int mtid)
    {
        MonsterTrack mt;
        if (monsterTracks.TryGetValue(mtid, out mt))
        {
            return mt;
        }
        return null;
    }

    /// <summary>
    /// Returns the stored list itself, so changes by the caller change the table; null when the
    /// scene has no jump points.
    /// </summary>
    public static List<TransmitPoint> GetJumpTransmitPointInScene(int scene_id)
    {
        if (scene_jump_transmit_map.ContainsKey(scene_id))
        {
            return scene_jump_transmit_map[scene_id];
        }
        return null;
    }
    //绘制场景跳转点
    public static void GetJumpTransmitPointForMinimap(int scene_id)
    {
        if (scene_jump_transmit_map.ContainsKey(scene_id))
        {      
            foreach(TransmitPoint tp in scene_jump_transmit_map[scene_id])
            {
                Control.sceneManager.miniMap.AddJumpPoint(tp.position);
            }
        }
    }

    //得到这个场景中配置的飞行跳转点
    public static List<TransmitPoint> GetFlightTransmitPointInScene(int scene_id)
    {
        if (scene_flight_transmit_map.ContainsKey(scene_id))
        {
            return scene_flight_transmit_map[scene_id];
        }
        return null;
    }
    //绘制传送点
    public static void GetFlightTransmitPointForMinimap(int scene_id)
    {
        // Flight points are drawn with the same AddJumpPoint call as jump points.
        if (scene_flight_transmit_map.ContainsKey(scene_id))
        {
            foreach (TransmitPoint tp in scene_flight_transmit_map[scene_id])
            {
                Control.sceneManager.miniMap.AddJumpPoint(tp.position);
            }
        }
    }

    //根据传送点或出生点获得可传向的组
    public static List<TransmitTargetLinker> GetTransmitPointTargets(int transmit_point_id)
    {
        // Keyed by source point id; null when the point has no outgoing links.
        if (transmit_target_map.ContainsKey(transmit_point_id))
        {
            return transmit_target_map[transmit_point_id];
        }
        return null;
    }

    //根据ID得到传送点
    public static TransmitPoint GetTransmitPoint(int id)
    {
        TransmitPoint ttm;
        if (all_transmit_points.TryGetValue(id, out ttm))
        {
            return ttm;
        }
        return null;
    }

    /// <summary>
    /// selectedTransmitPoint must be a loaded id, since target is dereferenced without a null
    /// check. Links from every flight point of the current scene are pooled, and the first one
    /// whose target_id is the selected point and whose id is currentTransmitPoint is used.
    /// </summary>
    public static void Flight(int selectedTransmitPoint, int currentTransmitPoint, int line_id = -1)
    {
        TransmitPoint target = GetTransmitPoint(selectedTransmitPoint);

        List<TransmitPoint> target_points = GetFlightTransmitPointInScene(SceneManager.sceneCore.iBaseId);

        if ( target_points != null && target_points.Count>0)
        {
            List<TransmitTargetLinker> target_links = new List<TransmitTargetLinker>();
            foreach(TransmitPoint point in target_points)
            {
                List<TransmitTargetLinker> tm = GetTransmitPointTargets(point.id);
                if (tm != null)
                {
                    target_links.AddRange(tm);
                }
            }
            if (target_links.Count > 0)
            {
                TransmitTargetLinker ttl = null;
                for(int i = 0; i < target_links.Count; i++)
                {
                    if (target_links[i].target_id == target.id)
                    {
                        if(target_links[i].id == currentTransmitPoint)
                        {
                            ttl = target_links[i];
                            break;
                        }
                    }
                }
                if (ttl != null)
                {
                    // A level of -1 is tested before the player's level, so a closed target is
                    // reported whatever the player's level.
                    if (target.level == -1)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("目标场景未开放，敬请期待"), Color.red, false));
                    }
                    else if (PlayerManager.player.iLevel < target.level)
                    {
                        //玩家等级不够
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format(S._("【{0}】级开放"), target.level), Color.red, false));
                    }
                    else
                    {
                        string tipsContent = S._("是否立即进行传送？");
                        // With cost_count 0 the plain question is shown; with cost_count 50 the
                        // prompt names strEnumEconomicValue[cost_type] and 50.
                        if (ttl.cost_count > 0)
                        {
                            tipsContent = string.Format(S._("是否花费【{0} x {1}】进行传送？"), EnumManager.strEnumEconomicValue[(int)ttl.cost_type], ttl.cost_count);
                        }
                        // Stored before the question opens so that the later GateTransmit reply
                        // knows what to charge.
                        tempTtl = ttl;
                        Control.guiManager.OpenGUI(new QuestionGUI(tipsContent, 
                            new TransmitQuestion(ttl, line_id), S._("确定"), S._("取消"), false, -1f, true));
                    }
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("找不到对应的目标飞行点"), Color.red, false));
                }
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("找不到对应的目标飞行点"), Color.red, false));
            }
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("当前场景没有飞行点"), Color.red, false));
        }
    }

    //追踪NPC，怪物，宝箱
    public static void TrackWildWorld(int scendId, Vector3 vect, FinishTrackWildWorld trackEvent = null, int line_id = -1)
    {
        // The line id is reset before any checks. Only wild and ordinary scenes allow tracking,
        // and a confirmation appears only when a line is given, the player is in a field team and
        // that line differs from the current one.
        NPCManager.ResetLineId();
        if (SceneManager.sceneCore.eSceneType == ESceneType.EWild || SceneManager.sceneCore.eSceneType == ESceneType.EScene)
        {
            if (line_id != -1 && TeamManager.FieldTeam.isInATeam)
            {
                if (line_id != DomeSceneCore.Instance.iLine)
                {
                    Control.guiManager.OpenGUI(new QuestionGUI(S._("追踪目标与你不在一条线上，切换线路后将暂离队伍，是否继续？"),
                        new TrackWildQuestion(scendId, vect, trackEvent, line_id), S._("确定"), S._("取消"), false, -1f, true));
                }
                else
                {
                    TransmitManager.Track(scendId, vect, trackEvent, line_id);
                }
            }
            else
            {
                TransmitManager.Track(scendId, vect, trackEvent, line_id);
            }
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("当前场景不能追踪！"), Color.red, false));
        }
    }

    public static void Track(int scendId, Vector3 vect, FinishTrackWildWorld trackEvent, int line_id)
    {        
        // For another scene, the destination is recorded and TrackSelector takes over. In the same
        // scene, a line switch is requested first when needed, then the player is sent toward
        // vect, and trackEvent runs right after WaypontToGoal returns.
        if (SceneManager.sceneCore.iBaseId != scendId)
        {
            trackSceneId = scendId;
            destPosition = vect;

            Control.npcManager.TrackSelector(scendId, vect, false, trackEvent, line_id);
        }
        else
        {
            if (line_id != -1 && line_id != DomeSceneCore.Instance.iLine)
            {
                TransmitManager.SwitchLine(true, (int)PlayerManager.player.id, SceneManager.sceneCore.iBaseId, (short)line_id, null);
                NPCManager.ResetLineId();
            }
            Control.playerManager.WaypontToGoal(vect);

            if (trackEvent != null)
            {
                trackEvent();

            }
        }

    }

    /// <summary>
    /// Empties the point and link maps only; monsterTracks and tempTtl keep their contents.
    /// </summary>
    public static void Clear()
    {
        all_transmit_points.Clear();
        transmit_target_map.Clear();

        scene_jump_transmit_map.Clear();
        scene_flight_transmit_map.Clear();
    }

    /// <summary>
    /// Starts one asset load per jump point of the scene given by DomeSceneCore, each with its own
    /// request object carrying that point; flight points get no model.
    /// </summary>
    public static void InitSceneJumpPoint()
    {
        if (scene_jump_transmit_map.ContainsKey(DomeSceneCore.Instance.iBaseId))
        {
            List<TransmitPoint> temp = scene_jump_transmit_map[DomeSceneCore.Instance.iBaseId];
            for(int i = 0; i < temp.Count; i++)
            {
                AssetManager.Instance.LoadAsset(new LoadJumpPointReq("stx_chuansongmen", temp[i]), Resource.S_DIR + "ef/sk/");
            }
        }
    }

    public class LoadJumpPointReq : IAssetEvent
    {
        private TransmitPoint transmit_point;
        public LoadJumpPointReq(string file_name, TransmitPoint transmit_point)
            : base(file_name)
        {
            this.transmit_point = transmit_point;
        }

        /// <summary>
        /// Returns false when the asset has no main object. Otherwise the copy is placed at the
        /// point, given a trigger capsule if it has no collider, and tagged with a JumpPointState
        /// naming the point and model.
        /// </summary>
        public override bool OnAssetLoad(Asset asset)
        {
            if (asset.main_asset)
            {
                GameObject go = GameObject.Instantiate(asset.main_asset) as GameObject;
                go.transform.position = transmit_point.position;
                go.layer = 2;//IGNORE_RAYCAST
                if (!go.collider)
                {
                    CapsuleCollider cc = go.AddComponent<CapsuleCollider>();
                    // Height 10 centred at y 3 makes the trigger span local y -2 to 8.
                    cc.height = 10;
                    cc.radius = 2;
                    cc.center = new Vector3(0, 3, 0);
                    cc.isTrigger = true;
                }
                JumpPointState jps = go.AddComponent<JumpPointState>();
                jps.transmit_point_info = transmit_point;
                jps.model_file = asset.asset_name;
                return true;
            }
            return false;
        }

        public override void OnAssetLoadFailed(string error) { }
    }


    /*-------------------------------------*
	 *			网络逻辑
	 *-------------------------------------*/
    public static void GateTransmit(bool isReq, int current_id, int target_id, int line_id = -1, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message((short)2003);
            msg.PutInt(current_id);
            msg.PutInt(target_id);
            msg.PutInt(line_id);
            msg.Send();
        }
        else
        {
            short resCode = msg.GetShort();
            switch (resCode)
            {
                case 0:     //成功
                    {
                        int role_id = msg.GetInt();


                        // Only a reply for the local player reads on; for other role ids nothing
                        // past role_id is read.
                        if (role_id == PlayerManager.player.id)
                        {
                            if (tempTtl != null)
                            {
                                // The stored link is charged once, for the local player only,
                                // and then cleared.
                                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)tempTtl.cost_type, -tempTtl.cost_count, 3, "传送花费");
                                tempTtl = null;
                            }
                            // Two vectors follow role_id; the scene load uses the first one and
                            // calls FinishTransmit when done.
                            Vector3 current_pos = new Vector3(msg.GetFloat(), msg.GetFloat(), msg.GetFloat());
                            Vector3 target_pos = new Vector3(msg.GetFloat(), msg.GetFloat(), msg.GetFloat());
                            Control.sceneManager.FadeOut(1f);

                            SceneInfo si = GameObject.FindObjectOfType(typeof(SceneInfo)) as SceneInfo;
                            if (si)
                                si.SetScene(current_pos, SceneLoadMode.BaseArea, 150, FinishTransmit);

                        }
                    }break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("传送失败(错误码:-1)"), Color.red, false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("传送失败,服务器错误(错误码:-2)"), Color.red, false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("传送失败,您的金钱不足"), Color.red, false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("传送失败,您的等级不足"), Color.red, false));
                    break;
            }

        }
    }

    public static void FinishTransmit()
    {
        // When a player object exists, the scene is rebound to the player's transform and the
        // player's position is snapped to the terrain using its RealScale. The fade back in runs
        // either way.
        if (PlayerManager.playerGameObject != null)
        {
            SceneInfo si = GameObject.FindObjectOfType(typeof(SceneInfo)) as SceneInfo;
            if (si)
                si.SetScene(PlayerManager.playerGameObject.transform, SceneLoadMode.BaseArea, 150, null);

            Vector3 pos = PlayerManager.playerPos.CurrPosition;
            Utils.GetTerrainPos(ref pos, PlayerManager.playerState.RealScale);
            PlayerManager.playerPos.CurrPosition = pos;
        }
        Control.sceneManager.FadeInOut(true);
       
    }

    public static void SwitchLine(bool isReq, int role_id, int gate_id, short line_id, Message msg = null)
    {
        // Only the request branch does anything; with isReq false the call has no effect.
        if (isReq)
        {
            msg = new Message((short)2004);
            msg.PutInt(role_id);
            msg.PutInt(gate_id);
            msg.PutShort(line_id);
            msg.Send();
        }
    }

    public class LoadNPCForMap : IAssetEvent
    {
        private string dropProp;
        private ModelView view;

        public LoadNPCForMap(string dropProp, ModelView view)
            : base(dropProp)
        {
            this.view = view;
            this.dropProp = dropProp;
        }

        /// <summary>
        /// Instantiates the model, loops its "jiaotan" animation, removes the copy's NPCState
        /// component, swaps its shader and hands the result to the view.
        /// </summary>
        public override bool OnAssetLoad(Asset asset)
        {


            GameObject go=GameObject.Instantiate(asset.main_asset) as GameObject;


			Utils.PlayAniamtion(go, "jiaotan", WrapMode.Loop);

            GameObject.Destroy(go.GetComponent<NPCState>());

            Utils.ChangeCharacterSkinShader(go);


            view.SetModel(go);
            return true;
        }

        public override void OnAssetLoadFailed(string error) { }
    }
}
