/*
 * Keeps the local player's client state in static fields and runs the request and reply exchanges
 * with the server that cover the role list, role creation and deletion, entering the game,
 * attributes and power score, renaming, other players' data, skills, purchases, account binding
 * and network checks. Many public methods take an isReq flag. True builds a Message with an OP
 * code and sends it. False parses the server's reply: it reads fields in a fixed order after a
 * leading short result code, where 0 means success in most handlers and negative codes usually
 * open a TipsInfoGUI warning. Parsed data goes into the shared player object, the role lists and
 * dictionaries, and GUIs found through Control.guiManager. InitRoleList must run first, because it
 * fills CanCreateRoleList and allRoleBornSyncState, which role preview, creation, game entry and
 * fashion sync read later; Reset clears per-session data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

public class PlayerManager
{
    /// <summary>
    /// Filled by InitPlayerAttribute from the int that follows the currency and TiLi fields in the
    /// game-start message; static, so it keeps the value from the last login until the next
    /// InitGame reply.
    /// </summary>
    public static int iPlayerBaseSpeed = 0;
    /// <summary>
    /// The player's scene object: EnterAvatarStatus clones it, and ExitAvatarStatus gives it back
    /// to the camera and the NPC manager. PlayerLevelUp also plays its effect on this object's
    /// transform, so it must be set before a level-up reply arrives.
    /// </summary>
    public static GameObject playerGameObject;
	public static PositionComponent playerPos;
    /// <summary>
    /// Null, or a destroyed object (which Unity compares equal to null), means no avatar is active.
    /// EnterAvatarStatus creates the clone only when this test passes, and ExitAvatarStatus
    /// destroys it without setting the field back to null.
    /// </summary>
    public static GameObject avatarGameObject = null;
    /// <summary>
    /// Unit state used for AI control, idle and waypoint moves, renaming the overhead label and
    /// registering skills; StarAiControl and InitSkillData return early while it is null.
    /// </summary>
    public static DomeUnitCore playerState;
    public static CombatPartComponent playerFightAttr;
    /// <summary>
    /// HandleCheckNetwrok stores Utils.GetMatchTime here when it sends the check, and on the reply
    /// stores the elapsed difference in lCurrNetwork. For example, sent at 1000 and answered at
    /// 1150 gives 150, in that clock's units.
    /// </summary>
    public static long lSendTime = 0;
    public static long lCurrNetwork = 0;

    /// <summary>
    /// The single record for the logged-in role; InitGame, InitPlayerAttribute,
    /// ReadPlayerAttrFromMsg, the economic-value handlers and the rename handler all write into
    /// this same instance.
    /// </summary>
    public static Player player = new Player();
    public static BasicAttr basicAttr = new BasicAttr();
   	public static float CHECK_NETWORK_INTER = 6;
    public static List<string> userNameAndPwdList   = new List<string>();
    public static float x;
    public static float z;
    public static bool isLoaded = false;
    public static bool isInScene = false;
    public static string strLoginAccount;
    public static string strLoginPwd;

	/// <summary>
	/// Set true by a successful HandleRefreshTili reply and reset to false by Reset, so it shows
	/// whether the current session has received a TiLi refresh yet.
	/// </summary>
	public static bool isHaveRequestTiLi = false;    
    /// <summary>
    /// ReadPlayerAttrFromMsg replaces this with player.CloneSelf() before it reads new values, so
    /// it holds the attributes as they were just before the latest attribute update.
    /// </summary>
    public static Player clonePlayer_Test = new Player();
    
    /// <summary>
    /// Replaced on each successful TiLi refresh reply with a new event built from the remaining
    /// minutes; that event is added to Control.eventTimerManager.
    /// </summary>
    public TiLiRefreshLimitTimeEvent tiliLimitTimeEvent;
    public static string strBindingPhone = null;
    public static string strBindingEmail = null;

    /// <summary>
    /// Null rather than empty when the server reports zero existing roles; CreateRole creates the
    /// list on demand and adds the new role to it.
    /// </summary>
    public static List<Role> AlreadyCreateRoleList;
    /// <summary>
    /// Creatable role templates, one per profession entry, from the InitRoleList reply; existing
    /// roles, new roles, InitGame and fashion sync copy their model names from the entry whose
    /// iProfession matches. Null when the server sends none.
    /// </summary>
    public static List<Role> CanCreateRoleList;
    /// <summary>
    /// Id of the role most recently logged in or created; InitRoleList, CreateRole and InitGame
    /// each overwrite it.
    /// </summary>
    public static int lastLoginRole;
    public static int maxCreate;

    /// <summary>
    /// Preview models keyed by profession name, the same key allRoleBornSyncState uses.
    /// InitRoleList recreates it empty, ChangeModelToShow reads and removes entries, and Reset
    /// replaces it with an empty dictionary.
    /// </summary>
    public static Dictionary<string, GameObject> allRoleGameObjDic;
    /// <summary>
    /// Load and appearance state for each creatable profession, keyed by strProfessionName.
    /// ChangeModelToShow indexes it directly, so any name passed as beShowPrefeb must be a key
    /// here.
    /// </summary>
    public static Dictionary<string, CreateRoleSyncState> allRoleBornSyncState;
    /// <summary>
    /// The preview model currently shown. ChangeModelToShow sets it to null while a model is still
    /// unloaded, and ModifyCurSelectRoleEquipColor does nothing while it is null.
    /// </summary>
    public static GameObject curShowRoleGameObj = null;
    /// <summary>
    /// Star levels that ModifyCurSelectRoleEquipColor turns into rim colors for the "wq" and "yf"
    /// parts; RoleExitGame copies them from EquipmentManager when the player leaves the game.
    /// </summary>
    public static int iCurShowRoleWeaponLevel = 0;
    public static int iCurShowRoleBodyLevel = 0;
    /// <summary>
    /// Position and Euler rotation given to a preview model each time ChangeModelToShow shows it;
    /// vectDir is also reapplied when the same model is selected again.
    /// </summary>
    public static Vector3 vectPos;
    public static Vector3 vectDir;

    /// <summary>
    /// Set true once a role is created, just before InitGame is requested for it; nothing in this
    /// class sets it back.
    /// </summary>
    public static bool isCreateNewRole = false;

	/// <summary>
	/// Loading tips grouped by player level, built by GetLoadingTips from the tips table only for a
	/// window of levels starting at the login level. Reset sets it to null.
	/// </summary>
	private Dictionary<int, List<string>> allTipsByLevel;  
	/// <summary>
	/// Upper level bound for tips: records with no max level, or with a min level above this cap,
	/// are clamped to it, and the level window never goes past it.
	/// </summary>
	private int iTipsMaxLevel = 120;
	/// <summary>
	/// Width of the tips window: levels level through level+10 are filled, so logging in at 30
	/// fills keys 30 to 40.
	/// </summary>
	private int iTipsLevelSpace = 10;

    /// <summary>
    /// Item cost for renaming the role, filled by GetModifyNameCost. CheckModifyNameCost requests
    /// it only while this is null, and Reset clears it so the next session asks again.
    /// </summary>
    public static Props modifyPlayerNameCost;
    public static Props modifyTeamNameCost;
    public static Props modifyGuildNameCost;
    /// <summary>
    /// Static managers created by the Control constructor; each new PlayerManager(Control) replaces
    /// them for every caller, while the parameterless constructor leaves them as they are.
    /// </summary>
    public static PetManager petManager;
    public static MountManager mountManager;
    /// <summary>
    /// Result of the latest successful RequestOtherPlayerData reply; each success replaces it
    /// completely before the comparison screens open.
    /// </summary>
    public static TargetPlayerData targetPlayerData;

	/// <summary>
	/// Creates the pet and mount managers; the Control argument is not read here.
	/// </summary>
	public PlayerManager(Control control)
	{
		petManager= new PetManager();
        mountManager = new MountManager();
	}
	
    /// <summary>
    /// Starts AI-driven control of the player with the given chase radius and optional target list.
    /// It returns silently when there is no unit state. A mounted player is first dismounted,
    /// through ModifyMountStatus on the scene core and a summon call on the mount manager, before
    /// AI control starts.
    /// </summary>
    public void StarAiControl(float chase_radius = 20,List<string> target = null)
    {
        if (playerState == null)
        {
            return;
        }
        if (playerState.HasMount)
        {
            SceneManager.sceneCore.ModifyMountStatus(playerState.iRealId, 0, null, null);
            mountManager.HandleSummon(true, -1, 1, 0, null);
        }
        playerState.StartAiControl(chase_radius, target);
    }

    /// <summary>
    /// 寻路到某个点
    /// </summary>
    public void WaypontToGoal(Vector3 goal)
    {
        // Any active AI control is ended first, so the unit is no longer marked IsAiControl when
        // the waypoint move is issued from the current position toward goal.
        if (playerState.IsAiControl)
        {
            playerState.EndAiControl();            
        }
        SceneManager.sceneCore.ReceiveMoveInput(playerPos.CurrPosition, goal,
           EMoveType.EWaypoint, false);
    }

    /// <summary>
    /// 待机站位
    /// </summary>
    public void Idle()
    {
        // Issues a walk input whose target is the unit state's own current position, so the move
        // asks for no distance beyond where the unit already stands; the final false is passed
        // through unchanged.
        SceneManager.sceneCore.ReceiveMoveInput(playerPos.CurrPosition, playerState.Position.CurrPosition,
           EMoveType.EWalk, false);
    }

    /// <summary>
    /// 进入Avatar状态
    /// </summary>
    public bool EnterAvatarStatus()
    {        
        // The clone is made only once: if an avatar already exists the method returns true right
        // away. It returns false only when no avatar exists and there is no player object to
        // clone.
        if (avatarGameObject == null)
        {
            if (playerGameObject != null)
            {                
                avatarGameObject = UnityEngine.Object.Instantiate(playerGameObject) as GameObject;

                AvatarState avatar_state = avatarGameObject.AddComponent<AvatarState>();
                // Move speed is scaled by 0.001 before it reaches the avatar state; for example,
                // an fMoveSpeed of 5000 gives 5.0.
                avatar_state.InitData(playerState.CombatPart.fMoveSpeed * 0.001f);
                
                //增加条件判断
                AudioListener listenner=playerGameObject.GetComponent<AudioListener>();
                // Instantiate copies components, so the clone carries its own AudioListener;
                // disabling the one on the original object leaves only the clone's listener
                // active.
                if(listenner!=null)
                {
                    listenner.enabled = false;
                }
				// The avatar is registered with the scene core, the NPC manager and the camera, so
				// all three follow the clone instead of the original player object.
				DomeSceneCore.Instance.SetLocalPlayerAvatar(avatarGameObject);
                Control.npcManager.SetLocalPlayerAvatar(avatarGameObject);
                Control.sceneManager.SetCameraTarget(avatarGameObject.transform);
            }
            else
            {
                return false;
            }
        }
            
        return true;
    }
    /// <summary>
    /// 离开Avatar状态
    /// </summary>
    public void ExitAvatarStatus()
    {
        if (avatarGameObject != null)
        {
            // Unity's Destroy takes effect at the end of the frame, and the field is not reset. An
            // EnterAvatarStatus call in the same frame still sees a non-null avatar and returns
            // true without making a new clone; later calls see it as null and clone again.
            UnityEngine.Object.Destroy(avatarGameObject);
        }
		// Every step below runs even when no avatar existed: the scene core avatar is cleared, and
		// the NPC manager and camera go back to playerGameObject, which must not be null here.
		DomeSceneCore.Instance.SetLocalPlayerAvatar(null);
        
        Control.npcManager.SetLocalPlayerAvatar(playerGameObject);
        Control.sceneManager.SetCameraTarget(playerGameObject.transform);

        AudioListener listenner=playerGameObject.GetComponent<AudioListener>();
        if(listenner!=null)
        {
            // Restores the original object's listener that EnterAvatarStatus disabled, so the
            // player object has audio again once the clone is gone.
            listenner.enabled = true;
        }
    }

    /// <param name="id">NPCID</param>
    public void CheckDoWaypoint(long id, NPCState npcState)
    {
        // Only the NPC that the NPC manager is currently targeting triggers pathing; any other id
        // returns at once.
        if (id != Control.npcManager.targetNPCID)
        {
            return;
        }
        // Both ids can match at -1 after an earlier reset, and the > 0 test stops that case. For
        // example, id -1 with targetNPCID -1 passes the first check but not this one, so no second
        // path is started.
        if (Control.npcManager.targetNPCID > 0 && npcState != null)
        {
            Control.npcManager.targetNPCID = -1; //防止找路失败又自动去找路
            Control.npcManager.targetNPC = npcState.npc;
            npcState.npc.checkFindroad = true; //找到npc
            // The target NPC is recorded and flagged before the move starts, and the waypoint goal
            // is the NPC's transform position at the moment of this call.
            WaypontToGoal(npcState.transform.position);
        }
    }

    // 请求/反馈初始化创建和待创建角色列表
    public void InitRoleList(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            // The request carries only the client language; the reply comes back through this same
            // method with isReq false.
            Message msg = new Message((short)OP.InitRoleList);
            msg.PutString(Config.language);
            msg.Send();
            MessageHandler.EnableSendingStatus(10600);

            Debuger.Log(this + "：InitRoleList：【请求初始化创建和待创建角色列表】...");
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                // On code 0 the reply reads, in order: last role id, max create count, creatable
                // roles, then existing roles. Every read advances the message, so the field order
                // below must match the server exactly.
                short result = reMsg.GetShort();

                Debuger.Log(this + "：InitRoleList：result：" + result);

                switch (result)
                {
                    case 0://载入完成
                        lastLoginRole = reMsg.GetInt();
                        maxCreate = reMsg.GetByte();
                        // Both dictionaries are replaced with new empty ones on each successful
                        // reply, so earlier preview entries are dropped from them before the
                        // creatable roles are added again.
                        allRoleBornSyncState = new Dictionary<string, CreateRoleSyncState>();
                        allRoleGameObjDic = new Dictionary<string, GameObject>();

                        short canCreateRoleNum = reMsg.GetShort();
                        if (canCreateRoleNum > 0)
                        {
                            CanCreateRoleList = new List<Role>();
                            for (int i = 0; i < canCreateRoleNum; i++)
                            {
                                Role role = new Role();
                                role.iProfession = reMsg.GetInt();
                                role.bSex = reMsg.GetByte();
                                role.strProfessionName = reMsg.GetString();
                                role.strDes = reMsg.GetString();
                                role.strPhoto = reMsg.GetString();
                                role.strBaseModel = reMsg.GetString();
                                role.strBaseHatModel = reMsg.GetString();
                                role.strBaseClothesModel = reMsg.GetString();
                                role.strBaseWeaponModel = reMsg.GetString();

                                role.strShowHatModel = reMsg.GetString();
                                role.strShowClothesModel = reMsg.GetString();
                                role.strShowWeaponModel = reMsg.GetString();

                                role.strShowChiBang = reMsg.GetString();
                                role.strShowXiangYun = reMsg.GetString();
                                // The five show models are entered into role.elements with an
                                // empty second argument; the born-sync state below builds its own
                                // separate dictionary from the same five names.
                                CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strShowHatModel,string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strShowClothesModel, string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strShowWeaponModel, string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strShowChiBang, string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strShowXiangYun, string.Empty);
                                role.strAction = reMsg.GetString();
                                role.strEffects = reMsg.GetString();

                                // Position arrives as a comma-separated triple: "1.5,0,-3" gives
                                // (1.5, 0, -3). Any other number of parts leaves role.pos at its
                                // default, and the direction string below is handled the same way.
                                string[] pos = reMsg.GetString().Split(new char[] { ',' });
                                if (pos.Length == 3)
                                {
                                    role.pos = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]));
                                }

                                string[] dir = reMsg.GetString().Split(new char[] { ',' });
                                if (dir.Length == 3)
                                {
                                    role.dir = new Vector3(float.Parse(dir[0]), float.Parse(dir[1]), float.Parse(dir[2]));
                                }

                                // Preview scale is fixed at one on every axis rather than read
                                // from the message; existing roles later copy this value from
                                // their template.
                                role.scale = new Vector3(1, 1, 1);

                                CanCreateRoleList.Add(role);

                                CreateRoleSyncState crss = new CreateRoleSyncState();
                                crss.iRoleID = role.iRoleID;
                                crss.iProfession = role.iProfession;
                                crss.baseModelName = role.strBaseModel;

                                // A fresh dictionary is built here instead of reusing
                                // role.elements, so changes to the sync state's elements do not
                                // alter the template role.
                                crss.elements = new Dictionary<string, CharacterElement>();
                                CharacterDownloader.ModifyCharacterElement(ref crss.elements, role.strShowHatModel, string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref crss.elements, role.strShowClothesModel,string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref crss.elements, role.strShowWeaponModel, string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref crss.elements, role.strShowChiBang, string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref crss.elements, role.strShowXiangYun, string.Empty);
                                crss.strProfessionName = role.strProfessionName;
                                crss.position = role.pos;
                                crss.dir = role.dir;
                                crss.scale = role.scale;
                                                                
                                // Keyed by profession name; Dictionary.Add throws if two creatable
                                // entries share the same strProfessionName.
                                allRoleBornSyncState.Add(role.strProfessionName, crss);
                                
                                role = null;
                            }
                        }
                        else
                        {
                            // With no templates, the existing-role loop below skips the copy step,
                            // so those roles get no model names, position or description.
                            CanCreateRoleList = null;
                            Debuger.LogError(this + ":InitRoleList:待创建列表为空！已创建角色模型也将无法显示！！");
                        }

                        short alreadyCreateRoleNum = reMsg.GetShort();

                        if (alreadyCreateRoleNum > 0)
                        {
                            AlreadyCreateRoleList = new List<Role>();
                            for (int i = 0; i < alreadyCreateRoleNum; i++)
                            {
                                Role role = new Role();

                                // Only id, nickname, level and profession are read per existing
                                // role; the remaining display data comes from the first template
                                // with the same iProfession.
                                role.iRoleID = reMsg.GetInt();
                                role.strNickName = reMsg.GetString();
                                role.iRoleLevel = reMsg.GetShort();
                                role.iProfession = reMsg.GetInt();

                                if (CanCreateRoleList != null)
                                {
                                    foreach (Role o in CanCreateRoleList)
                                    {
                                        if (o.iProfession == role.iProfession)
                                        {
                                            role.strProfessionName = o.strProfessionName;
                                            role.bSex = o.bSex;
                                            role.strPhoto = o.strPhoto;
                                            role.strBaseModel = o.strBaseModel;
                                            role.strBaseHatModel = o.strBaseHatModel;
                                            role.strBaseClothesModel = o.strBaseClothesModel;
                                            role.strBaseWeaponModel = o.strBaseWeaponModel;

                                            // Existing roles start from the template's base hat,
                                            // weapon and clothes models, not its show models;
                                            // their fashion models are added after that.
                                            CharacterDownloader.ModifyCharacterElement(ref role.elements,role.strBaseHatModel,string.Empty);
                                            CharacterDownloader.ModifyCharacterElement(ref role.elements, role.strBaseWeaponModel, string.Empty);
                                            CharacterDownloader.ModifyCharacterElement(ref role.elements,role.strBaseClothesModel, string.Empty);

                                            role.pos = o.pos;
                                            role.dir = o.dir;
                                            role.scale = o.scale;

                                            role.strDes = o.strDes;

                                            break;
                                        }
                                    }
                                }

                                // Each worn fashion item adds its model to role.elements after the
                                // base models, and the FashionDress array is allocated only when
                                // the count is positive.
                                short fashionDressNum = reMsg.GetShort();
                                Debuger.Log("【角色身着的时装】长度： " + fashionDressNum);
                                if (fashionDressNum > 0)
                                {
                                    role.fashoinDress = new FashionDress[fashionDressNum];
                                    for (int m = 0; m < fashionDressNum; m++)
                                    {
                                        FashionDress fashoinDress = new FashionDress();
                                        fashoinDress.iPosition = reMsg.GetByte();
                                        Debuger.Log("时装部位： " + fashoinDress.iPosition);
                                        Dress dress = new Dress();
                                        dress.id = reMsg.GetInt();
                                        dress.icon = reMsg.GetString();
                                        dress.pinzhi = reMsg.GetByte();
                                        dress.modelname = reMsg.GetString();										
                                        Debuger.Log("角色身着的时装dress.modelname： " + dress.modelname);

                                        CharacterDownloader.ModifyCharacterElement(ref role.elements, dress.modelname, string.Empty);

                                        fashoinDress.dress = dress;
                                        role.fashoinDress[m] = fashoinDress;
                                    }
                                }
                                // The two star levels are read after the fashion block whatever
                                // its length, so they always follow the last dress entry in the
                                // message.
                                role.iWeaponStarLevel = reMsg.GetShort();
                                role.iBodyStarLevel = reMsg.GetShort();
                                
                                AlreadyCreateRoleList.Add(role);

                                role = null;
                            }
                        }
                        else
                        {
                            AlreadyCreateRoleList = null;
                        }
                        
						// The screen depends on whether any role exists: one or more opens role
						// selection, none opens role creation.
						if (AlreadyCreateRoleList != null && AlreadyCreateRoleList.Count > 0)
                        {
                            //跳转进入角色选择界面
                            SelectRoleGUI selectRoleGUI = new SelectRoleGUI();
                            Control.guiManager.OpenGUI(selectRoleGUI);
                        }
                        else
                        {
                            //跳转进入角色创建界面       
                            CreateRoleGUI createRoleGUI = new CreateRoleGUI();
                            Control.guiManager.OpenGUI(createRoleGUI);

                        }
                        break;
                    // Both failure codes send the client back to server selection and also queue a
                    // warning tip; codes not listed leave the warning null and show nothing.
                    case -1:
                        warning = S._("获取角色列表，失败！（错误码：-1）");
                        Control.actorManager.BackToSelectServer();
                        break;
                    case -2:
                        warning = S._("获取角色列表，服务器错误！（错误码：-2）");
                        Control.actorManager.BackToSelectServer();
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// Swaps the role preview on the select or create screen: unShowPrefeb names the model to
    /// remove, beShowPrefeb the one to show, both keyed by profession name, and either may be null.
    /// elements, when given, overrides the extra appearance parts of the shown model.
    /// </summary>
    public void ChangeModelToShow(string unShowPrefeb, string beShowPrefeb, Dictionary<string, CharacterElement> elements = null)
    {
        Debuger.Log("【unShowPrefeb】:" + unShowPrefeb + ",【beShowPrefeb】:" + beShowPrefeb);

        SelectRoleGUI selectR = null;
        CreateRoleGUI createR = null;

        selectR = (SelectRoleGUI)Control.guiManager.FindGUI(GUIDef.GUI_SelectRoleGUI);
        createR = (CreateRoleGUI)Control.guiManager.FindGUI(GUIDef.GUI_CreateRoleGUI);

        Debuger.Log("【selectR】 = " + selectR + ", 【createR】 = " + createR);

        // The open screen's UI is disabled during the swap; the select screen takes priority if
        // both are found. It is re-enabled only on the already-loaded path.
        if (beShowPrefeb != null)
        {
            if (selectR != null)
            {
                selectR.SetUIEnable(false);
            }
            else if (createR != null)
            {
                createR.SetUIEnable(false);
            }

            // Model not loaded yet: the sync state is marked isload, receives copies of any extra
            // elements, and is handed to the actor manager, while the UI stays disabled and
            // curShowRoleGameObj stays null.
            if (!allRoleGameObjDic.ContainsKey(beShowPrefeb))
            {
                Debuger.Log("======未加载模型=========");
                curShowRoleGameObj = null;

                if (allRoleBornSyncState[beShowPrefeb]!=null)
                {
                    allRoleBornSyncState[beShowPrefeb].isload = true;
                }

                if (elements != null)
                {
                    CharacterDownloader.CopyCharacterElement(ref allRoleBornSyncState[beShowPrefeb].extraElements, elements);
                }

                Control.actorManager.SetCreateRoleSyncState(allRoleBornSyncState[beShowPrefeb]);
            }
            else
            {
                Debuger.Log("======已经加载模型=========");
                
                if (elements != null)
                {
                    // Loaded model: each supplied part is written into extraElements under its
                    // key. The "xy" and "cb" entries are emptied when the new set lacks them, so
                    // those parts left from an earlier call are not carried over.
                    foreach (KeyValuePair<string, CharacterElement> kvp in elements)
                    {
                        CharacterDownloader.ModifyCharacterElement(ref allRoleBornSyncState[beShowPrefeb].extraElements,
                            kvp.Value.strMaterialName,
                            kvp.Key);
                    }

                    if (!elements.ContainsKey("xy"))
                    {
                        CharacterDownloader.ModifyCharacterElement(ref allRoleBornSyncState[beShowPrefeb].extraElements, string.Empty, "xy");
                    }

                    if (!elements.ContainsKey("cb"))
                    {
                        CharacterDownloader.ModifyCharacterElement(ref allRoleBornSyncState[beShowPrefeb].extraElements, string.Empty, "cb");
                    }
                }
                
                if (elements != null)
                {
                    // The whole element set ("all") is applied to the loaded model, and
                    // ModifyCurSelectRoleEquipColor is passed as the completion callback so rim
                    // colors are set after the change.
                    CharacterDownloader.ChangeCharacterElement(null, allRoleGameObjDic[beShowPrefeb], allRoleBornSyncState[beShowPrefeb].extraElements, "all",
                        new ModifyElementsSync.Finsih(this.ModifyCurSelectRoleEquipColor));
                }

                // Reselecting the shown model only resets its rotation and re-enables the UI. The
                // early return skips the destroy step at the end, which would otherwise remove the
                // model being shown.
                if (unShowPrefeb == beShowPrefeb)
                {
                    allRoleGameObjDic[unShowPrefeb].transform.rotation = Quaternion.Euler(vectDir);
                    curShowRoleGameObj = allRoleGameObjDic[unShowPrefeb];
                    Debuger.Log("不用更换显示模型======================");
                    if (selectR != null)
                    {
                        selectR.SetUIEnable(true);
                    }
                    else if (createR != null)
                    {
                        createR.SetUIEnable(true);
                    }
                    return;
                }

                // The newly shown model is placed at vectPos with vectDir rotation and activated.
                // Its SelectHalo child, if present, is hidden.
                allRoleGameObjDic[beShowPrefeb].transform.position = vectPos;
                allRoleGameObjDic[beShowPrefeb].transform.rotation = Quaternion.Euler(vectDir);
                allRoleGameObjDic[beShowPrefeb].SetActive(true);

                Transform halo = allRoleGameObjDic[beShowPrefeb].transform.FindChild("SelectHalo");
                if (halo)
                {
                    halo.gameObject.SetActive(false);
                }
                curShowRoleGameObj = allRoleGameObjDic[beShowPrefeb];

                if (selectR != null)
                {
                    selectR.SetUIEnable(true);
                }
                else if (createR != null)
                {
                    createR.SetUIEnable(true);
                }
            }
        }

        // The hidden model is destroyed and removed from the dictionary, so showing it again later
        // goes through the not-loaded path.
        if (unShowPrefeb != null&&allRoleGameObjDic.ContainsKey(unShowPrefeb))
        {
            UnityEngine.Object.Destroy(allRoleGameObjDic[unShowPrefeb]);
            allRoleGameObjDic.Remove(unShowPrefeb);
        }
        
        Debuger.Log(this + ":ChangeModelToShow:关闭:【" + unShowPrefeb + "】的显示，打开【" + beShowPrefeb + "】的显示...");
    }

    public void ModifyCurSelectRoleEquipColor()
    {
        if (curShowRoleGameObj != null)
        {
            // The hit-stars table is created on first use so that GetEquipColor has data to read;
            // weapon ("wq") and body ("yf") rim colors then come from the two stored star levels.
            if (EquipmentManager.tableHitStars == null)
            {
                EquipmentManager.tableHitStars = new TableHitStars();
            }
            
            Utils.ChangeSkinRimColor(curShowRoleGameObj, Control.equipmentManager.GetEquipColor(iCurShowRoleWeaponLevel), "wq");
            Utils.ChangeSkinRimColor(curShowRoleGameObj, Control.equipmentManager.GetEquipColor(iCurShowRoleBodyLevel), "yf");
        }
    }
    // 请求/反馈创建角色
    public void CreateRole(bool isReq, string roleName, int iProfession, Message reMsg)
    {
        // The request sends name then profession, and player.iProfessionID is set at once, before
        // the server confirms.
        if (isReq)
        {
            Message msg = new Message((short)OP.CreateRole);
            msg.PutString(roleName);
            msg.PutInt(iProfession);
            msg.Send();
            MessageHandler.EnableSendingStatus(10601);
            Debuger.Log(this + "：CreateRole：【请求创建角色】：昵称：" + roleName + ",职业ID：" + iProfession);
            player.iProfessionID = iProfession;
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();
                
                switch (result)
                {
                    case 0://创建成功
                        {
                            // On success the reply gives nickname, profession and new role id;
                            // level starts at 1, and model names plus a 60x60 icon and its grey
                            // copy come from the matching template.
                            Role role = new Role();
                            role.strNickName = reMsg.GetString();
                            role.iProfession = reMsg.GetInt();
                            role.iRoleID = reMsg.GetInt();
                            role.iRoleLevel = 1;
                            foreach (Role o in CanCreateRoleList)
                            {
                                if (o.iProfession == role.iProfession)
                                {
                                    role.strProfessionName = o.strProfessionName;
                                    role.bSex = o.bSex;
                                    role.strPhoto = o.strPhoto;
                                    role.strBaseModel = o.strBaseModel;
                                    role.strBaseClothesModel = o.strBaseClothesModel;
                                    role.strBaseWeaponModel = o.strBaseWeaponModel;
                                    role.strBaseHatModel = o.strBaseHatModel;
                                    role.texPhoto = Resource.GetIcon(o.strPhoto, 60, 60, false, false);
                                    role.texPhotoGray = Utils.Color2Gray(role.texPhoto);
                                    role.strDes = o.strDes;
                                    break;
                                }
                            }

                            // The new id becomes both lastLoginRole and player.id, so the InitGame
                            // request below sends the role just created.
                            lastLoginRole = role.iRoleID;
                            
                            //进入游戏
                            player.id = role.iRoleID;
                            if (AlreadyCreateRoleList == null)
                            {
                                AlreadyCreateRoleList = new List<Role>();
                            }

                            AlreadyCreateRoleList.Add(role);

                            //跳转进入角色选择界面，定位角色为最新创建的角色
                            Control.guiManager.CloseGUI();
                            SelectRoleGUI selectRoleGUI = new SelectRoleGUI();
                            selectRoleGUI.SetCurSelectRole(false, role.iRoleID);
                            Control.guiManager.OpenGUI(selectRoleGUI);
                            isCreateNewRole = true;

                            Control.playerManager.InitGame(true, null);

                            // Stores a per-role guide value keyed by the role id string, using the
                            // integer parsed from a base-2 string of nine 1 digits; DeleteRole
                            // removes the entry with the same kind of key.
                            Config.SetGuideValue(player.id.ToString(), Convert.ToInt32("111111111", 2));
                            DeviceInterface.EventCount("register", string.Empty);
                        }
                        break;
                    case -1:
                        warning = S._("创建角色，服务器错误！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("账号已创建角色数已到最大值！");
                        break;
                    case -3:
                        warning = S._("创建角色失败！（错误码：-3）");
                        break;
                    case -4:
                        warning = S._("昵称已存在，请重新命名！");
                        break;
                    case -5:
                        warning = S._("昵称不合法！");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }

    // 请求/反馈删除角色
    public void DeleteRole(bool isReq, int roleID, Message reMsg = null)
    {
        if (isReq)
        {
            // Only the role id is sent; the reply echoes the deleted id, and local lists are
            // changed only after that confirmation.
            Message msg = new Message((short)OP.DeleteRole);
            msg.PutInt(roleID);
            msg.Send();
            MessageHandler.EnableSendingStatus(10602);
            Debuger.Log(this + "：DeleteRole：【请求删除角色】：角色ID：" + roleID);
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();

                switch (result)
                {
                    case 0://删除成功
                        int pRoleID = reMsg.GetInt();
                        string prefebNameCurrentShow = null;
                        string prefebNameNextToShow = null;

                        // The loop breaks right after Remove, because continuing to enumerate a
                        // List<T> after changing it throws InvalidOperationException.
                        foreach (Role role in AlreadyCreateRoleList)
                        {
                            if (role.iRoleID == pRoleID)
                            {
                                prefebNameCurrentShow = role.strProfessionName;
                                AlreadyCreateRoleList.Remove(role);
                                break;
                            }
                        }

                        // Elements for the next preview fall back to the first template's, then to
                        // the first remaining role's when any role is left.
                        Dictionary<string, CharacterElement> elements = null;

                        if (CanCreateRoleList != null && CanCreateRoleList.Count > 0)
                        {
                            elements = CanCreateRoleList[0].elements;
                        }

                        // Example: with roles [A "Warrior", B "Mage"], deleting A hides the
                        // "Warrior" model and shows "Mage" with B's elements.
                        if (AlreadyCreateRoleList.Count > 0)
                        {
                            prefebNameNextToShow = AlreadyCreateRoleList[0].strProfessionName;
                            elements = AlreadyCreateRoleList[0].elements;
                        }

                        if ((SelectRoleGUI)Control.guiManager.FindGUI(GUIDef.GUI_SelectRoleGUI) != null)                       
                        {
                            ((SelectRoleGUI)Control.guiManager.FindGUI(GUIDef.GUI_SelectRoleGUI)).SetCurSelectRole(true, 0);
                        }

                        // When no role is left, all GUIs close, the create screen opens with the
                        // deleted profession name, and the first template becomes the next model
                        // to show.
                        if (AlreadyCreateRoleList == null || AlreadyCreateRoleList.Count == 0)
                        {
                            if (CanCreateRoleList != null && CanCreateRoleList.Count > 0)
                            {
                                prefebNameNextToShow = CanCreateRoleList[0].strProfessionName;
                            }

                            Control.guiManager.CloseAllGUI();

                            //跳转回角色创建界面
                            CreateRoleGUI createRoleGUI = new CreateRoleGUI(prefebNameCurrentShow);
                            Control.guiManager.OpenGUI(createRoleGUI);
                        }

                        ChangeModelToShow(prefebNameCurrentShow, prefebNameNextToShow,elements);

						Debuger.Log(this + ":DeleteRole:删除角色（id=" + pRoleID);
                        // The guide entry cleared is keyed by player.id, the id of the role last
                        // entered or created in this session.
                        Config.DeleteGuideValue(player.id.ToString());
                        break;
                    case -1:
                        warning = S._("删除角色，失败！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("删除角色，服务器错误！（错误码：-2）");
                        break;
                    case -3:
                        warning = S._("删除角色，角色不存在！");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }

    // 请求/反馈给出随机昵称
    public void RandomNickname(bool isReq, byte bSex, Message reMsg)
    {
        if (isReq)
        {
            // The sex byte comes before the language string, and the reply is routed back into
            // this method with isReq false.
            Message msg = new Message((short)OP.RandomNickname);
            msg.PutByte(bSex);
            msg.PutString(Config.language);

            msg.Send();
            MessageHandler.EnableSendingStatus(10603);
            Debuger.Log(this + ":RandomNickname:性别【" + bSex + "】请求随机获得昵称...");
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();

                switch (result)
                {
                    case 0://成功
                        string nickName = reMsg.GetString();
                        // The returned name goes to every open screen that accepts one: the create
                        // screen and the rename screen are checked separately, so both are filled
                        // when both are open.
                        if (Control.guiManager.FindGUI(GUIDef.GUI_CreateRoleGUI) != null)
                        {
                            ((CreateRoleGUI)Control.guiManager.FindGUI(GUIDef.GUI_CreateRoleGUI)).SetNickName(nickName);
                        }
                        if (Control.guiManager.FindGUI(GUIDef.GUI_ChangeRoleNameGUI) != null)
                        {
                            ((ChangeRoleNameGUI)Control.guiManager.FindGUI(GUIDef.GUI_ChangeRoleNameGUI)).SetNickName(nickName);
                        }

                        break;
                    case -1:
                        warning = S._("随机获取昵称，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("随机获取昵称，服务器错误！（错误码：-2）");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }

    // 请求/反馈游戏初始化
    public void InitGame(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            // Sends player.id cast to int, set earlier by selection or by CreateRole, with the
            // client language.
            Message msg = new Message((short)OP.InitGame);
            msg.PutInt((int)player.id);
            msg.PutString(Config.language);
            msg.Send();
            msg = null;
            MessageHandler.EnableSendingStatus(10604);
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();

                Debuger.Log("游戏初始化：result：" + result);

                switch (result)
                {
                    case 0:
                        // The fight GUI loads its data before any field is parsed, and the scene
                        // id arrives as a long that is cast down to int.
                        Control.fightGUI.LoadDataAndInit();
                        SceneManager.serverSceneID = (int)reMsg.GetLong();
                        // The id from the reply overwrites player.id and lastLoginRole and is
                        // passed to the message handler, so later requests carry the server's id.
                        player.id = reMsg.GetInt();
                        lastLoginRole = (int)player.id;
                        Control.messageHandler.SetRoleID(player.id);
                        // Identity and base model data come from the existing role with the same
                        // id. player.element is rebuilt from base clothes, weapon and hat only,
                        // and the icon is loaded at 1x1.
                        foreach (Role role in AlreadyCreateRoleList)
                        {
                            if (role.iRoleID == player.id)
                            {
                                player.iProfessionID = role.iProfession;
                                player.strProfessionName = role.strProfessionName;
                                player.bSex = role.bSex;
                                player.strBaseModel = role.strBaseModel;
                                player.element = new Dictionary<string, CharacterElement>();
                                CharacterDownloader.ModifyCharacterElement(ref player.element,role.strBaseClothesModel,string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref player.element, role.strBaseWeaponModel, string.Empty);
                                CharacterDownloader.ModifyCharacterElement(ref player.element, role.strBaseHatModel, string.Empty);
                                player.strName = role.strNickName;
                                player.strIcon = role.strPhoto;
                                player.texPhoto = Resource.GetIcon(role.strPhoto, 1, 1, false, false);
                                break;
                            }
                        }

                        player.bCamp = reMsg.GetByte();
                        player.iTiShenLeftDay = reMsg.GetShort();
                        // A positive iTiShenLeftDay sets ArenaGUI.isAIReplace; nothing here sets
                        // it back to false when the count is zero.
                        if (player.iTiShenLeftDay > 0)
                        {
                            ArenaGUI.isAIReplace = true;
                        }

                        // Attribute, equipment and fashion blocks are read before lKeyID, so the
                        // key is the last field after those variable-length sections.
                        ReadInitGameData(reMsg);
                        player.lKeyID = reMsg.GetLong();

						// The order after parsing is: tips for the current level, NPC talk data, a
						// scene data request, device and social reports with the current server,
						// then guide data.
						GetLoadingTips(true, player.iLevel);
                        Control.npcManager.LoadNPCTalksFromDat();

						Control.sceneManager.ReqSceneData(SceneManager.serverSceneID);
                        
                        DeviceInterface.TransData(player.id.ToString(), player.strName, player.iLevel.ToString(),
                            MessageHandler.serverList.GetCurLoginSever().id.ToString(), MessageHandler.serverList.GetCurLoginSever().name, string.Empty);                        
                        DeviceInterface.FBPlugins(Control.messageEvents.serverID, lastLoginRole.ToString(), string.Empty);
						
						Control.myGuideManager.LoadGuideDataFromDat();
                        break;
                    // Codes 1 and 2 only show a tip and do not enter the game; likewise for the
                    // negative codes.
                    case 1:
                        warning = S._("版本兼容！");
                        break;
                    case 2:
                        warning = S._("版本过期！");
                        break;
                    case -1:
                        warning = S._("初始化同步数据错误！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("服务器暂不可用！（错误码：-2）");
                        break;
                    case -3://角色被封停
                        // The ban reply has one extra int: -1 marks a permanent ban, any other
                        // value is the remaining time formatted by TimeFormateToSMHch.
                        int pTime = reMsg.GetInt();
                        if (pTime == -1)
                        {
                            warning = S._("该角色已被永久封停！");
                        }
                        else
                        {
                            warning = string.Format(S._("该角色已被封停，解封时间剩余：{0}！"), Utils.TimeFormateToSMHch(pTime));
                        }
                        break;
                    case -4:
                        warning = S._("请重试！");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }

    private void ReadInitGameData(Message msg)
    {
        // The three readers consume the same message one after another, so this order must follow
        // the server's layout.
        InitPlayerAttribute(msg);
        Control.equipmentManager.InitDressEquipment(msg);
        Control.fashionManager.InitFashionDress(msg);
    }

    #region 玩家表现-玩家属性

    // 初始化玩家属性
    private void InitPlayerAttribute(Message msg)
    {
        // Currency, points, ShengWang and TiLi values are read as fixed-width fields in this exact
        // order, followed by the base speed.
        player.iDiamond = msg.GetInt();
        player.iJinBi = msg.GetInt();
        player.iYinBi = msg.GetInt();
        player.iXingBi = msg.GetInt();
        player.iLingQi = msg.GetInt();
        player.iJingJiJF = msg.GetInt();
        player.iMaxJingJiJF_Week = msg.GetInt();
        player.iGongHuiGX = msg.GetInt();
        player.iRongYu = msg.GetInt();
        player.iShengWang = msg.GetInt();
        player.iShengWangLevel = msg.GetShort();
        player.strShengWangName = msg.GetString();
        player.iTiLi = msg.GetInt();
        player.iBaseTiLi = msg.GetInt();
        player.iMaxTiLi = msg.GetInt();
        iPlayerBaseSpeed = msg.GetInt();

        Debuger.Log(string.Format("角色经济数值：钻石{0}，金币{1}，银币{2}，灵气{3}，竞技积分{4}，周积分上限{5}，体力{6}，体力基础上限{7}，体力上限{8},声望{9},声望等级{10},名称：{11}，公会贡献:{12},星币：{13}"
            , player.iDiamond, player.iJinBi, player.iYinBi, player.iLingQi, player.iJingJiJF, player.iMaxJingJiJF, player.iTiLi, player.iBaseTiLi, player.iMaxTiLi,player.iShengWang,player.iShengWangLevel,player.strShengWangName,player.iGongHuiGX, player.iXingBi));

        // The stored power is zeroed before reading so that CheckPlayerZhanLiChange skips
        // ForceChangeGUI during login; the computed total then becomes the baseline for later
        // changes.
        player.iPlayerStoreZhanLi = 0;
        ReadPlayerAttrFromMsg(msg);
        player.iPlayerStoreZhanLi = player.iPlayerTotalZhanLi;
    }

    // 读取玩家属性
    public void ReadPlayerAttrFromMsg(Message msg, bool isLevelUp = false)
    {
        // The snapshot is taken before any field changes, so clonePlayer_Test keeps the values
        // from before this message.
        clonePlayer_Test = player.CloneSelf();
        player.iLevel = msg.GetShort();
        player.iCurExp = msg.GetInt();
        player.iUpdateExp = msg.GetInt();
        player.iJingJiDuanWei = msg.GetShort();
        player.iCurJingJiExp = msg.GetInt();
        player.iUpdateJingJiExp = msg.GetInt();

        // A short count is followed by that many (byte id, int value) pairs; each one is applied
        // through SetPlayerAttribute, so attributes not listed keep their old values.
        short count = msg.GetShort();
        Debuger.LogError("******************len = " + count);
        for (int i = 0; i < count; i++)
        {
            byte attrID = msg.GetByte();
            int value = msg.GetInt();
            player.SetPlayerAttribute((EnumManager.EnumAttrType)attrID, value);
        }

        // On level-up, HP and energy are refilled after the loop, so they match the new maximums
        // just read.
        if (isLevelUp)
        {
            player.iCurrHp = player.iMaxHp;
            player.iCurEnergy = player.iMaxEnergy;
        }
        CheckPlayerZhanLiChange();
    }

    public void CheckPlayerZhanLiChange()
    {
        // The total is recomputed on every call, but ForceChangeGUI is told only once a stored
        // baseline above zero exists.
        player.iPlayerTotalZhanLi = CalculatePlayerZhanLi(player);
        if (player.iPlayerStoreZhanLi > 0)
        {
            ForceChangeGUI.Instance.CheckPlayerZhanLiChange();
        }
    }

    /// <summary>
    /// Power score is the sum of CalCulateAttrScore over ids 1 to 31, each paired with one Player
    /// field; a null player scores 0. The factor table is initialised first if it is null or empty.
    /// </summary>
    public int CalculatePlayerZhanLi(Player player)
    {
        if (player == null)
        {
            return 0;
        }

        if (EquipmentManager.dicEquipScoreFactor == null || EquipmentManager.dicEquipScoreFactor.Count <= 0)
        {
            Control.equipmentManager.InitEquipScoreFactor();
        }

        int value = 0;

        value += Control.equipmentManager.CalCulateAttrScore(1, player.iCurrHp);   //当前生命值   

        value += Control.equipmentManager.CalCulateAttrScore(2, player.iCurEnergy);   //当前能量值   

        value += Control.equipmentManager.CalCulateAttrScore(3, player.iMaxEnergy);   //最大能量值   

        value += Control.equipmentManager.CalCulateAttrScore(4, player.iMaxHp);   //生命值上限   

        value += Control.equipmentManager.CalCulateAttrScore(5, player.iAttack);   //物理\魔法攻击   

        value += Control.equipmentManager.CalCulateAttrScore(6, player.iDefense);   //物理\魔法防御   

        value += Control.equipmentManager.CalCulateAttrScore(7, player.iPoFang);   //破防   

        value += Control.equipmentManager.CalCulateAttrScore(8, player.iCrit);   //暴击   

        value += Control.equipmentManager.CalCulateAttrScore(9, player.iTenacity);   //坚韧   

        value += Control.equipmentManager.CalCulateAttrScore(10, player.iHit);   //命中   

        value += Control.equipmentManager.CalCulateAttrScore(11, player.iDodge);   //闪避   

        value += Control.equipmentManager.CalCulateAttrScore(12, player.fMoveSpeed);   //移动速度   

        value += Control.equipmentManager.CalCulateAttrScore(13, player.iRecoveryHp);   //生命恢复   

        value += Control.equipmentManager.CalCulateAttrScore(14, player.iRecEnergy);   //能量恢复   

        value += Control.equipmentManager.CalCulateAttrScore(15, player.fAttackRecHp);   //普击伤害吸血   

        value += Control.equipmentManager.CalCulateAttrScore(16, player.iAttackRecEnergy);   //普击命中回能   

        value += Control.equipmentManager.CalCulateAttrScore(17, player.fCritHurtRate);   //爆击伤害比率   

        value += Control.equipmentManager.CalCulateAttrScore(18, player.fHarmAddRate);   //伤害加成比率   

        value += Control.equipmentManager.CalCulateAttrScore(19, player.fHarmRedRate);   //伤害减免比率   

        value += Control.equipmentManager.CalCulateAttrScore(20, player.fReduceSkillCold);   //技能冷却减少比率   

        value += Control.equipmentManager.CalCulateAttrScore(21, player.fAttackInterval);   //普攻冷却时间   

        value += Control.equipmentManager.CalCulateAttrScore(22, player.fAttackRange);   //普攻范围   

        value += Control.equipmentManager.CalCulateAttrScore(23, player.iDefenseNeed);   //物理\魔法防御需求   

        value += Control.equipmentManager.CalCulateAttrScore(24, player.iCritNeed);   //暴击需求   

        value += Control.equipmentManager.CalCulateAttrScore(25, player.iDodgeNeed);   //命中、闪避需求   

        value += Control.equipmentManager.CalCulateAttrScore(26, player.fBaseSpeed);   //基础速度   

        value += Control.equipmentManager.CalCulateAttrScore(27, player.fBaseAttackInterval);   //基础普击冷却时间   

        value += Control.equipmentManager.CalCulateAttrScore(28, player.fBaseAttackRange);   //基础范围   

        value += Control.equipmentManager.CalCulateAttrScore(29, player.fSpeedAdd);   //速度百分比增幅   

        value += Control.equipmentManager.CalCulateAttrScore(30, player.fSpeedReduce);   //速度百分比减幅   

        value += Control.equipmentManager.CalCulateAttrScore(31, player.fZhanLiCanShu);    //战力计算参数	
		    
		return value;
    }
    
    /// <summary>
    /// The unit overload reads CombatPart and adds ids 1 to 21, 23 to 27 and 31 only, leaving out
    /// 22 and 28 to 30, so its total can differ from the Player overload for the same character.
    /// </summary>
    public int CalculatePlayerZhanLi(DomeUnitCore player)
    {
        if (player == null)
        {
            return 0;
        }

        if (EquipmentManager.dicEquipScoreFactor == null || EquipmentManager.dicEquipScoreFactor.Count <= 0)
        {
            Control.equipmentManager.InitEquipScoreFactor();
        }

        int value = 0;
        value += Control.equipmentManager.CalCulateAttrScore(1, player.CombatPart.iCurrHp); //当前生命值   
        value += Control.equipmentManager.CalCulateAttrScore(2, player.CombatPart.iCurrEnergy); //当前能量值   
        value += Control.equipmentManager.CalCulateAttrScore(3, player.CombatPart.iMaxEnergy); //最大能量值   
        value += Control.equipmentManager.CalCulateAttrScore(4, player.CombatPart.iMaxHp); //生命值上限   
        value += Control.equipmentManager.CalCulateAttrScore(5, player.CombatPart.iAttack); //物理\魔法攻击   
        value += Control.equipmentManager.CalCulateAttrScore(6, player.CombatPart.iDefense); //物理\魔法防御   
        value += Control.equipmentManager.CalCulateAttrScore(7, player.CombatPart.iPoFang); //破防   
        value += Control.equipmentManager.CalCulateAttrScore(8, player.CombatPart.iCrit); //暴击   
        value += Control.equipmentManager.CalCulateAttrScore(9, player.CombatPart.iTenacity); //坚韧   
        value += Control.equipmentManager.CalCulateAttrScore(10, player.CombatPart.iHit); //命中   
        value += Control.equipmentManager.CalCulateAttrScore(11, player.CombatPart.iDodge); //闪避   
        value += Control.equipmentManager.CalCulateAttrScore(12, player.CombatPart.fMoveSpeed); //移动速度   
        value += Control.equipmentManager.CalCulateAttrScore(13, player.CombatPart.fRecoveryHp); //生命恢复   
        value += Control.equipmentManager.CalCulateAttrScore(14, player.CombatPart.fRecoveryEnergy); //能量恢复   
        value += Control.equipmentManager.CalCulateAttrScore(15, player.CombatPart.fAttackRecHp); //普击伤害吸血   
        value += Control.equipmentManager.CalCulateAttrScore(16, player.CombatPart.fAttackRecEnergy); //普击命中回能   
        value += Control.equipmentManager.CalCulateAttrScore(17, player.CombatPart.fCritHurtRate); //爆击伤害比率   
        value += Control.equipmentManager.CalCulateAttrScore(18, player.CombatPart.fHarmAddRate); //伤害加成比率   
        value += Control.equipmentManager.CalCulateAttrScore(19, player.CombatPart.fHarmRedRate); //伤害减免比率   
        value += Control.equipmentManager.CalCulateAttrScore(20, player.CombatPart.fReduceSkillCold); //技能冷却减少比率   
        value += Control.equipmentManager.CalCulateAttrScore(21, player.CombatPart.fAttackInterval); //普攻冷却时间   
        value += Control.equipmentManager.CalCulateAttrScore(23, player.CombatPart.iDefenseNeed); //物理\魔法防御需求   
        value += Control.equipmentManager.CalCulateAttrScore(24, player.CombatPart.iCritNeed); //暴击需求   
        value += Control.equipmentManager.CalCulateAttrScore(25, player.CombatPart.iDodgeNeed); //命中、闪避需求   
        value += Control.equipmentManager.CalCulateAttrScore(26, player.CombatPart.fBaseMoveSpeed); //基础速度   
        value += Control.equipmentManager.CalCulateAttrScore(27, player.CombatPart.fBaseAttackInterval); //基础普击冷却时间
        value += Control.equipmentManager.CalCulateAttrScore(31, player.CombatPart.iZhanliBuchang);
        return value;
    }

    //广播更新玩家属性
    public void UpdatePlayerAttribute(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            // An empty request; a success reply is parsed by ReadPlayerAttrFromMsg without the
            // level-up refill.
            Message msg = new Message((short)OP.UpdatePlayerAttribute);
            msg.Send();
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();
                Debuger.Log("收到玩家属性更新=====：" + result);
                switch (result)
                {
                    case 0://获取成功
                        ReadPlayerAttrFromMsg(reMsg);
                        break;
                    case -1:
                        warning = S._("获取玩家属性数据，失败！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("获取玩家属性数据，服务器错误！（错误码：-2）");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }

    // 请求/反馈角色经济数值
    public void UpdatePlayerEconomicValue(bool isReq, int type, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)OP.UpdatePlayerEconomicValue);
            // The requested type goes as one byte; the reply holds a short count of (byte type,
            // int value) pairs.
            msg.PutByte((byte)type);
            msg.Send();
            msg = null;
        }
        else
        {
            if (reMsg != null)
            {
                short result = reMsg.GetShort();

                Debuger.Log("更新角色经济数值：result：" + result);

                switch (result)
                {
                    case 0://获取成功
                        short length = reMsg.GetShort();
                        if (length > 0)
                        {
                            for (short i = 0; i < length; i++)
                            {
                                int econValueType = reMsg.GetByte();
                                int econValue = reMsg.GetInt();
                                // Each pair is handed to ModifyEconomicValue; failure codes here
                                // are only logged, and no tip is shown.
                                player.ModifyEconomicValue((EnumManager.EnumEconomicValue)econValueType, econValue);
                            }
                        }
                        break;
                    case -1:
                        Debuger.Log("更新角色经济数值：失败！（错误码：-1）");
                        break;
                    case -2:
                        Debuger.Log("更新角色经济数值：服务器错误！（错误码：-2）");
                        break;
                }
            }
        }
    }
    #endregion
    #region 播放玩家表现-升级后
    // 角色升级
    public void PlayerLevelUp(Message msg)
    {
        if (msg != null)
        {
            string warning = null;

            short result = msg.GetShort();
            Debuger.Log("角色升级：result：" + result);
            switch (result)
            {
                case 0://获取成功
                    int playId = msg.GetInt();
                    Debuger.Log(string.Format("角色升级:升级角色ID：{0}，我的角色ID：{1}..", playId, player.id));
                    // Level-up messages for other roles return here, before their remaining fields
                    // are read.
                    if (playId != player.id)
                    {
                        return;
                    }
                    // The old level is read before the attribute block, and ReadPlayerAttrFromMsg
                    // runs with the level-up flag so HP and energy refill.
                    player.iOldLevel = msg.GetShort();
                    ReadPlayerAttrFromMsg(msg, true);
                    BusinessManager.isNeedUpdateNPCSell = true;

                    Control.packageManager.LevelUpChecking(player.iLevel);
                    Control.noviceGuideManager.LevelUpChecking(); //升级开启新手功能
                    Control.fightGUI.UpdateButtons(); //升级开启功能菜单
                    Control.fightGUI.CheckSystemOpen(1); //记录升级开启功能提示
                    TowerGUI.CheckCrossingState(); //检测通天塔开启状态，等级变了，开启状态也变了
                    VisualManager.Instance.PlaySpecialEffectBundle(playerGameObject.transform, "ztx_shengji", "yx_ui_shengji_js");
                    // Only picks the tips list built at login. Example: login at 30 builds keys 30
                    // to 40, so reaching 41 finds no key and aLoadingTips keeps its previous list.
                    GetLoadingTips(false, player.iLevel);

                    // Resource section checking is flagged again only when update sections exist.
                    if (Control.updateManager.sections != null)
                    {
                        UpdateSectionResourceManager.status = UpdateSectionResourceManager.STATUS_CHECK_SECTION; //升级再检查一下可下载资源
                    }
                    Statistics.SetLevel(player.iLevel);
                    Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ELevelUp, player.iLevel.ToString());
                    Control.noviceGuideManager.CheckUseLevelBox(player.iLevel);
                    // Analytics events fire only at levels 5, 10, 15 and 20; other levels report
                    // nothing here.
                    if (player.iLevel == 5)
                    {
                        DeviceInterface.EventCount("levelup5", string.Empty);
                    }
                    else if (player.iLevel == 10)
                    {
                        DeviceInterface.EventCount("levelup10", string.Empty);
                    }
                    else if (player.iLevel == 15)
                    {
                        DeviceInterface.EventCount("levelup15", string.Empty);
                    }
                    else if (player.iLevel == 20)
                    {
                        DeviceInterface.EventCount("levelup20", string.Empty);
                    }
                    break;
                case -1:
                    warning = S._("角色升级，获取玩家数据失败！（错误码：-1）");
                    break;
                case -2:
                    warning = S._("角色升级，服务器错误！（错误码：-2）");
                    break;
            }

            if (warning != null)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[9]));
        }
    }

    // 角色段位升级
    public void PlayerDuanWeiUp(Message msg)
    {
        if (msg != null)
        {
            string warning = null;

            short result = msg.GetShort();
            Debuger.Log("角色段位升级：result：" + result);
            switch (result)
            {
                case 0://获取成功
                    // Five fields are read in order, including a rank string; four of them are
                    // stored and the NPC sell data is marked for update.
                    int duanWei = msg.GetShort();
                    int curJingJiExp = msg.GetInt();
                    string maxRank = msg.GetString();
                    int updatejingJiExp = msg.GetInt();
                    int maxWeekJifen = msg.GetInt();

                    player.iJingJiDuanWei = duanWei;
                    player.iCurJingJiExp = curJingJiExp;
                    player.iUpdateJingJiExp = updatejingJiExp;
                    player.iMaxJingJiJF_Week = maxWeekJifen;

                    BusinessManager.isNeedUpdateNPCSell = true;
                    break;
                case -1:
                    warning = S._("角色段位升级，获取玩家数据失败！（错误码：-1）");
                    break;
                case -2:
                    warning = S._("角色段位升级，服务器错误！（错误码：-2）");
                    break;
            }

            if (warning != null)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[9]));
        }
    }
    #endregion

    // 检查玩家改名消耗（升级检查和请求逻辑可能重复）
    public void CheckModifyNameCost()
    {
        // Asks the server only while no cost is cached; Reset clears the cache so each session
        // asks once.
        if (modifyPlayerNameCost == null)
        {
            Control.playerManager.GetModifyNameCost(true, null);
        }
    }

    // 获取玩家改名消耗
    public void GetModifyNameCost(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)OP.GetModifyNameCost);
            msg.Send();
            Debuger.Log("请求修改【各种】名称花费。。。。");
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();

                Debuger.Log(this + ":GetModifyNameCost:result：" + result);
                switch (result)
                {
                    case 0://获取成功
                        // The player rename cost comes first with its quality as a byte, then the
                        // guild cost with its quality as a signed byte; each icon is loaded at
                        // 1x1.
                        modifyPlayerNameCost = new Props();
                        modifyPlayerNameCost.iPropsId = reMsg.GetInt();
                        modifyPlayerNameCost.strName = reMsg.GetString();
                        modifyPlayerNameCost.iQuality = reMsg.GetByte();
                        modifyPlayerNameCost.strPictureName = reMsg.GetString();
                        modifyPlayerNameCost.iCurStack = reMsg.GetShort();
                        modifyPlayerNameCost.texPicture = Resource.GetIcon(modifyPlayerNameCost.strPictureName, 1, 1, false, false);


                        modifyGuildNameCost = new Props();
                        modifyGuildNameCost.iPropsId = reMsg.GetInt();
                        modifyGuildNameCost.strName = reMsg.GetString();
                        modifyGuildNameCost.iQuality = reMsg.GetSByte();
                        modifyGuildNameCost.strPictureName = reMsg.GetString();
                        modifyGuildNameCost.iCurStack = reMsg.GetShort();
                        modifyGuildNameCost.texPicture = Resource.GetIcon(modifyGuildNameCost.strPictureName, 1, 1, false, false);
                        break;
                    case -1:
                        warning = S._("获取改名消耗，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("获取改名消耗，服务器错误！（错误码：-2）");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }
    // 请求/反馈 修改角色昵称
    public void ModifyRoleName(bool isReq, string strName, Message reMsg = null)
    {
        if (isReq)
        {
            // The reply comes back through this method and, on success, updates the name in every
            // place that holds it.
            Message msg = new Message((short)OP.ModifyRoleName);
            msg.PutString(strName);
            msg.Send();
            MessageHandler.EnableSendingStatus(11006);
            Debuger.Log(this + ":ModifyRoleName:请求修改角色昵称为：" + strName);
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();

                switch (result)
                {
                    case 0://获取成功
                        string nickName = reMsg.GetString();
                        // The new name is written to the player record, the matching entry in the
                        // role list, and the overhead label, and the rename screen is closed.
                        player.strName = nickName;

                        if (AlreadyCreateRoleList != null)
                        {
                            for (int i = 0; i < AlreadyCreateRoleList.Count; i++)
                            {
                                if (AlreadyCreateRoleList[i].iRoleID == player.id)
                                {
                                    AlreadyCreateRoleList[i].strNickName = nickName;
                                    break;
                                }
                            }
                        }

                        Control.guiManager.CloseGUI(GUIDef.GUI_ChangeRoleNameGUI);
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("恭喜您！角色更名成功O(∩_∩)O~"), false));
                        playerState.Draw.ModifyName(nickName);
                        break;
                    case -1:
                        warning = S._("修改角色昵称，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("修改角色昵称，服务器错误！（错误码：-2）");
                        break;
                    case -3:
                        warning = S._("缺少角色更名道具！");
                        break;
                    case -4:
                        warning = S._("您输入的昵称已存在！");
                        break;
                    case -5:
                        warning = S._("您输入的昵称不合法！");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }

    // 角色退出游戏，返回角色选择界面
    public void RoleExitGame(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)OP.RoleExitGame);
            msg.Send();
            MessageHandler.EnableSendingStatus(12512);
            Debuger.Log(this + ":RoleExitGame:请求回到角色列表界面，切换角色...");
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();
                switch (result)
                {
                    case 0://获取成功
                        Debuger.Log(this + ":RoleExitGame:回到角色列表界面，切换角色.成功!");

                        // The role's entry takes the session's level, fashion, elements and star
                        // levels, so the role list matches what was worn in game; the preview star
                        // levels are copied as well.
                        if (AlreadyCreateRoleList != null)
                        {
                            for (int i = 0; i < AlreadyCreateRoleList.Count; i++)
                            {
                                if (AlreadyCreateRoleList[i].iRoleID == player.id)
                                {
                                    AlreadyCreateRoleList[i].iRoleLevel = player.iLevel;
                                    AlreadyCreateRoleList[i].fashoinDress = FashionManager.DressFashion;
									AlreadyCreateRoleList[i].elements=player.element;
                                    AlreadyCreateRoleList[i].iWeaponStarLevel = EquipmentManager.iWeaponStarLevel;
                                    AlreadyCreateRoleList[i].iBodyStarLevel = EquipmentManager.iBodyStarLevel;
                                    iCurShowRoleWeaponLevel = EquipmentManager.iWeaponStarLevel;
                                    iCurShowRoleBodyLevel = EquipmentManager.iBodyStarLevel;
                                    break;
                                }
                            }
                        }
                        // Actor data and the scene are freed before the role-selection flow
                        // starts, in this order.
                        Control.actorManager.FreeData();
                        Control.sceneManager.FreeScene();
                        Control.sceneManager.HandleCreateRole(1);
                        break;
                    case -1:
                        warning = S._("角色退出失败，请稍后再试！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("角色退出，服务器错误！（错误码：-2）");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }
	
	// 更改公会名称
    public void ModifyGuildName(bool isReq, string name,Message msg){
        if(isReq){            
            // The request uses raw opcode 1013 and reuses the msg parameter as the outgoing
            // message.
            msg = new Message((short)1013);
            msg.PutString(name);
            msg.Send();
        }else{
            short result= msg.GetShort();
            // Codes -1 to -6 show a red tip and return; 0 and any code not listed go on to read
            // the new name, player id and player name.
            switch(result){
            case 0:
                break;
            case -1:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("公会改名失败(错误码:-1)"),Color.red,false));
                return;
            case -2:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("公会改名失败,服务器错误(错误码:-2)"),Color.red,false));
                return;
            case -3:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("公会改名失败,道具不足"),Color.red,false));
                return;
            case -4:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("公会改名失败,该名称已存在"),Color.red,false));
                return;
            case -5:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("公会改名失败,改名成不合法"),Color.red,false));
                return;
            case -6:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("公会改名失败,您的权限不足"),Color.red,false));
                return;
            }
            // Without local guild data the handler returns before reading the name fields.
            if(GuildManager.PlayerGuild==null){
                Debuger.LogWarning("没有公会数据 @ModifyGuildName(bool, string, Message)!");
                return;
            }
            name= msg.GetString();
            int playerID= msg.GetInt();
            string playerName= msg.GetString();
            //修改成功
            if(playerID == player.id){
                Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("公会改名成功!"),false));
            }
                ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}将公会名称改为{1}"),
                                        ChatMessage.PlayerString(playerID, playerName, 0, -1),
                                         ChatMessage.ColorString(0xFFFF00FF, name)),
                                         ChatMessageChannel.EGuild);
            //如果是同一个公会,改成新的名字
            GuildManager.PlayerGuild.name= name;
            //改变头顶上的信息
            ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(GuildManager.PlayerGuild.name,
                GuildManager.PlayerDuty.name, GuildManager.PlayerGuild.flag_icon_file);
            
        }
    }
    /////////////////////////////////////////////////////////-BEG-请求其他玩家数据用-BEG---
    // 请求/反馈某个玩家的数据
    public void RequestOtherPlayerData(bool isReq, int playerID, Message reMsg = null)
    {
        if (isReq)
        {
            // Asks for one player's data by id; the reply fills targetPlayerData and opens the
            // comparison screens.
            Message msg = new Message((short)OP.RequestPlayerData);
            msg.PutInt(playerID);
            msg.Send();
            Debuger.Log(this + ":RequestOtherPlayerData:请求他人数据...." + playerID);
            MessageHandler.EnableSendingStatus(11014);
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();
                Debuger.Log(this + ":RequestOtherPlayerData:result:" + result);

                switch (result)
                {
                    case 0://查询成功
                        targetPlayerData = new TargetPlayerData();
                        targetPlayerData.id = reMsg.GetInt();
                        targetPlayerData.strName = reMsg.GetString();
                        targetPlayerData.bSex = reMsg.GetByte();
                        targetPlayerData.iProfessor = reMsg.GetByte();
                        targetPlayerData.strBaseModle = reMsg.GetString();
                        targetPlayerData.strBaseModle_TouBu = reMsg.GetString();
                        targetPlayerData.strBaseModle_ShenTi = reMsg.GetString();
                        targetPlayerData.strBaseModle_WuQi = reMsg.GetString();
                        targetPlayerData.bCamp = reMsg.GetByte();
                        targetPlayerData.strGongHuiName = reMsg.GetString();
                        targetPlayerData.iVipLevel = reMsg.GetByte();
                        targetPlayerData.iPlayerLevel = reMsg.GetShort();
                        targetPlayerData.iPlayerTotalZhanLi = reMsg.GetInt();
                        targetPlayerData.iEuqipScore = reMsg.GetInt();
                        targetPlayerData.iFashionDressScore = reMsg.GetInt();
                        targetPlayerData.iWeaponStarLevel = reMsg.GetInt();
                        targetPlayerData.iBodyStarLevel = reMsg.GetInt();
                        // Eight empty equipment slots are created, and the server sends only
                        // filled slots with a 1-based index: index 3 fills dressEquip[2].
                        int dressEquipLength = 8;
                        int modifyLength = reMsg.GetShort();
                        targetPlayerData.dressEquip = new Props[dressEquipLength];

                        for (int i = 0; i < dressEquipLength; i++)
                        {
                            targetPlayerData.dressEquip[i] = new Props();
                        }

                        for (int i = 0; i < modifyLength; i++)
                        {
                            int index = reMsg.GetSByte();

                            targetPlayerData.dressEquip[index - 1].id = reMsg.GetLong();
                            string icon = reMsg.GetString();
                            targetPlayerData.dressEquip[index - 1].strPictureName = icon;
                            targetPlayerData.dressEquip[index - 1].texPicture = Resource.GetIcon(icon, 1, 1, false, false);
                            targetPlayerData.dressEquip[index - 1].iQuality = reMsg.GetByte();
                            targetPlayerData.dressEquip[index - 1].iCurNaiJiu = reMsg.GetShort();
                            targetPlayerData.dressEquip[index - 1].iFromWhere=EnumManager.EnumFromWhere.OtherPlayer;

                             //读宝石属性
                             int stonelen=reMsg.GetShort();
                             targetPlayerData.dressEquip[index - 1].aStonesAttr= new Props.StonesAttr[stonelen];
                             for (int nn = 0; nn <stonelen; nn++)
                             {
                                targetPlayerData.dressEquip[index - 1].aStonesAttr[nn] = new Props.StonesAttr();
                                targetPlayerData.dressEquip[index - 1].aStonesAttr[nn].iPropsId = reMsg.GetInt();
                                  string  stoneIcon = reMsg.GetString();
                                    targetPlayerData.dressEquip[index - 1].aStonesAttr[nn].strIcon = stoneIcon;
                                    targetPlayerData.dressEquip[index - 1].aStonesAttr[nn].texIcon = Resource.GetIcon(stoneIcon, 1, 1, false, false);
                            }
                        }

                        // Fashion slots number one less than the fashion enum count, with
                        // positions from 1: a count of 6 gives five slots with positions 1 to 5.
                        int dressFashionLength = EnumManager.iEnumFashionDress.Count-1;
                        targetPlayerData.dressFashion = new Props[dressFashionLength];

                        for (int i = 0; i < dressFashionLength; i++)
                        {
                            targetPlayerData.dressFashion[i] = new Props();
                            targetPlayerData.dressFashion[i].iPosition = i + 1;
                        }

                        int dressFashionModifyLength = reMsg.GetShort();

						for (int i = 0; i < dressFashionModifyLength; i++)
						{
						    int index = reMsg.GetSByte();

                            targetPlayerData.dressFashion[index - 1].iPosition = index;
						    targetPlayerData.dressFashion[index - 1].iPropsId = reMsg.GetInt();
						    string icon = reMsg.GetString();
                            targetPlayerData.dressFashion[index - 1].strPictureName = icon;
                            targetPlayerData.dressFashion[index - 1].texPicture = Resource.GetIcon(icon, 1, 1, false, false);
						    targetPlayerData.dressFashion[index - 1].strModel = reMsg.GetString();
						    targetPlayerData.dressFashion[index - 1].iQuality = reMsg.GetByte();
						    targetPlayerData.dressFashion[index - 1].iFromWhere =EnumManager.EnumFromWhere.OtherPlayer;
						}

                        // The power parameter attribute is skipped before anything is added, so
                        // the three lists stay aligned by index.
                        short attrLength = reMsg.GetShort();
                        targetPlayerData.listSelfAttr = new List<string>();
                        targetPlayerData.listTagetAttr = new List<string>();
                        targetPlayerData.listCompareResult = new List<short>();

                        for (int i = 0; i < attrLength; i++)
                        {
                            byte attrID = reMsg.GetByte();
                            int attrValue = reMsg.GetInt();
							if((EnumManager.EnumAttrType)attrID ==EnumManager.EnumAttrType.ZhanLiCanShu){
								continue;
							}
							targetPlayerData.listTagetAttr.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)attrID, attrValue,true,false,null,
                                CommonText.strTextColors[5],true));
                            int attrValue_local = player.GetPlayerAttribute((EnumManager.EnumAttrType)attrID);
                            // The local value is compared with the target's: higher is stored as 1
                            // with color 11, lower as -1 with color 7, equal as 0 with no color.
                            // Example: target attack 900 against local 1000 gives 1.
                            if (attrValue_local > attrValue)
                            {
                                targetPlayerData.listSelfAttr.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)attrID, attrValue_local, true, false, null,
							         CommonText.strTextColors[11],true));
                                targetPlayerData.listCompareResult.Add(1);
                            }
                            else if (attrValue_local < attrValue)
                            {
                                targetPlayerData.listSelfAttr.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)attrID, attrValue_local, true,
                                    false,null,CommonText.strTextColors[7],true));
                                targetPlayerData.listCompareResult.Add(-1);
                            }
                            else
                            {
								targetPlayerData.listSelfAttr.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)attrID, attrValue_local, true,
                                    false, null, null, true));
                                targetPlayerData.listCompareResult.Add(0);
                            }
						}

                        // Equipment and attribute panels open together in one full-screen GUI.
                        OtherPlayerEquipGUI equipGUI = new OtherPlayerEquipGUI(false);
                        OtherPlayerAttributeGUI attrGUI = new OtherPlayerAttributeGUI(true);
                        FullScreenGUI fsgui = new FullScreenGUI(equipGUI, attrGUI);
                        Control.guiManager.OpenGUI(fsgui);

                        break;                    
                    case -1:
                        warning = S._("获取目标数据，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("获取目标数据，服务器错误！（错误码：-2）");
                        break;
                    case -3:
                        warning = S._("该玩家尚未登录，请稍后再进行查询！");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }

	
	/// <summary>
	/// Holds one other player's profile as read by RequestOtherPlayerData: identity, model names,
	/// scores, eight equipment slots, fashion slots, and three lists aligned by index for the
	/// attribute comparison.
	/// </summary>
	public class TargetPlayerData{
		public int id;
		public int iProfessor;
		public string strName;
		public byte bSex;
        public string strBaseModle;
        public string strBaseModle_TouBu;
        public string strBaseModle_ShenTi;
        public string strBaseModle_WuQi;
        public byte bCamp;
		public string strGongHuiName;
        public int iVipLevel;
        public int iPlayerLevel;
        public int iPlayerTotalZhanLi;
        public int iEuqipScore;
        public int iFashionDressScore;
        public int iWeaponStarLevel;
		public int iBodyStarLevel;
        public Props[] dressEquip;
        public Props[] dressFashion;
        public List<string> listTagetAttr;
        public List<string> listSelfAttr;
        public List<short> listCompareResult;

	}
    //玩家技能
    public static PlayerSkill[] playerSkills = null;
    /// <summary>
    /// Number of skill upgrades available among the first five skills; CheckSkillCondition recounts
    /// it on each call and shows it on the skill button.
    /// </summary>
    public int iSkillCanLevelUpCount = 0;
    /// <summary>
    /// Ensures skills are registered with the unit state only once; Reset sets it back to false.
    /// </summary>
    public static bool hadInitSkillData = false;

    /// <summary>
    /// 每次打开技能界面检查是否有数据
    /// </summary>
    public void CheckSkillData()
    {
        // The list is requested only when none is cached, so reopening the skill screen does not
        // resend the request.
        if (playerSkills == null)
        {
            HandleGetSkillList(true, null);
        }
    }

    public void CheckSkillCondition()
    {
        iSkillCanLevelUpCount = 0;
        if (playerSkills != null)
        {
            foreach (PlayerSkill skill in playerSkills)
            {
                // Only skills with iEquipPos from 0 to 4 count; since the list reader sets
                // iEquipPos to the array index, these are the first five entries.
                if (skill != null && skill.iEquipPos >= 0 && skill.iEquipPos <= 4)
                {
                    iSkillCanLevelUpCount += skill.Check();
                }
            }
        }

        Control.fightGUI.SetNotifyNum(BtnFunc.jineng, 0, iSkillCanLevelUpCount);
    }

    // 属性消耗广播
    public void HandleAttrsCostSync(Message reMsg)
    {
        // Each (type, amount) pair is subtracted: type t with amount 50 becomes
        // AddOrReduceEconomicValue(t, -50).
        int result = reMsg.GetShort();
        Debuger.Log("角色属性消耗同步  result =  " + result);
        switch (result)
        {
            case 0:
                int cnt = reMsg.GetShort();
                for (int i = 0; i < cnt; i++)
                {
                    byte sType = reMsg.GetByte();
                    int sNum = reMsg.GetInt();
                    player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)sType, -sNum,1,"服务器推送同步协议");
                }
                break;
        }
    }

    // 刷新体力
    public void HandleRefreshTili(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)OP.RefreshTili);
            msg.Send();
            msg = null;
            Debuger.Log("请求刷新角色体力");
        }
        else
        {
            // On success the TiLi value and the minutes left arrive as shorts; a new timer event
            // is created and added on every successful reply.
            int result = reMsg.GetShort();
            Debuger.Log("收到刷新角色体力  result =  " + result);
            switch (result)
            {
                case 0:
                    int tili = reMsg.GetShort();
                    int leftMinute = reMsg.GetShort();
                    Debuger.Log("--->tili: " + tili);
                    isHaveRequestTiLi = true;
                    player.iTiLi = tili;
                    Debuger.Log("--->shengyuTime； " + leftMinute);
                    tiliLimitTimeEvent = new TiLiRefreshLimitTimeEvent(leftMinute, true);
                    Control.eventTimerManager.Add(tiliLimitTimeEvent);
                    break;

                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("刷新体力失败!(错误码：-1)"), false));
                    break;

                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("刷新体力服务器错误!(错误码：-2)"), false));
                    break;
            }
        }
    }
    /// <summary>
    /// Purchase settings keyed by buy type; null until fetched and again after Reset.
    /// </summary>
    public static Dictionary<EnumManager.EnumEconomicValue, BuyShuZhiInfo> dicBuyShuZhiInfo = null;

    // 获取购买数值信息
    public void HandleGetBuyShuZhiInfo(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)OP.GetBuyShuZhiCfg);
            msg.Send();
            msg = null;
            Debuger.Log("获取购买数值信息");
            MessageHandler.EnableSendingStatus(11022);
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到获取购买数值信息  result =  " + result);
            switch (result)
            {
                case 0:
                    // The dictionary is rebuilt on each reply, and a repeated buy type keeps its
                    // first entry.
                    dicBuyShuZhiInfo = new Dictionary<EnumManager.EnumEconomicValue, BuyShuZhiInfo>();
                    short len = reMsg.GetShort();
                    if (len > 0)
                    {
                        for (int i = 0; i < len; i++)
                        {
                            BuyShuZhiInfo info = new BuyShuZhiInfo();
                            info.iBuyType = reMsg.GetByte();
                            info.iGetNum = reMsg.GetInt();
                            info.iCostType = reMsg.GetByte();
                            info.iCostNum = reMsg.GetInt();
                            info.leftBuyCount = reMsg.GetShort();
                            info.totalBuyCount = reMsg.GetShort();
                            if (!dicBuyShuZhiInfo.ContainsKey((EnumManager.EnumEconomicValue)info.iBuyType))
                            {
                                dicBuyShuZhiInfo.Add((EnumManager.EnumEconomicValue)info.iBuyType, info);
                            }
                        }
                    }
                    break;

                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取购买信息失败!(错误码：-1)"), false));
                    break;

                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取购买信息服务器错误!(错误码：-2)"), false));
                    break;
            }
        }
    }

    // 购买数值
    public void HandleBuyShuZhi(bool isReq, byte shuzhiTypeReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)OP.BuyNum);
            msg.PutByte(shuzhiTypeReq);
            msg.Send();
            msg = null;
            MessageHandler.EnableSendingStatus(11008);
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到购买数值  result =  " + result);
            switch (result)
            {
                case 0:
                    // The reply layout is: bought type, amount, the value read as resetSecond,
                    // base rate, cost type, cost, next cost type, next cost, next amount, buy
                    // type.
                    byte shuzhiTypeGet = reMsg.GetByte();
                    int shuzhiNum = reMsg.GetInt();
                    int resetSecond = reMsg.GetInt();
                    float baseRate = reMsg.GetFloat();
                    byte costEconmicType = reMsg.GetByte();
                    int costRMB = reMsg.GetInt();
                    byte iNextCostType = reMsg.GetByte();  //新增下一次购买消耗类型
                    int iNextCostCount = reMsg.GetInt();  //新增下一次购买消耗数
                    int iNextBuyCount = reMsg.GetInt();  //新增下一次购买获得数
                    byte buyType = reMsg.GetByte();
                    int iPreBuyCount = 0;

                    if (dicBuyShuZhiInfo != null)
                    {
                        // The previous amount is kept for the GUI, the remaining count drops by
                        // one and is clamped at 0 (0 becomes -1, then 0 again), and the next price
                        // and amount replace the cached ones.
                        if (dicBuyShuZhiInfo.ContainsKey((EnumManager.EnumEconomicValue)shuzhiTypeGet))
                        {
                            iPreBuyCount = dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)shuzhiTypeGet].iGetNum;
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)shuzhiTypeGet].leftBuyCount--;
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)shuzhiTypeGet].leftBuyCount = (short)Mathf.Clamp(
                                dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)shuzhiTypeGet].leftBuyCount, 0, short.MaxValue);
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)shuzhiTypeGet].iCostType = iNextCostType;
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)shuzhiTypeGet].iCostNum = iNextCostCount;
                            dicBuyShuZhiInfo[(EnumManager.EnumEconomicValue)shuzhiTypeGet].iGetNum = iNextBuyCount;
                        }
                    }
                    //存加减
                    player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)costEconmicType, -costRMB, 1, "购买数值_消耗");
                    // The cost is subtracted first, then the value read as resetSecond is added to
                    // the bought type and passed to the TiLi screen as the amount gained.
                    player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)shuzhiTypeGet, resetSecond, 1, "购买数值_获得");

                    TiLiMainGUI gui = (TiLiMainGUI)Control.guiManager.FindGUI((short)GUIType.TILI);
                    if (gui != null)
                    {
                        gui.Success(resetSecond, iPreBuyCount, baseRate, buyType);
                    }
                    break;

                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("购买失败!(错误码：-1)"), CommonText.textColors[7], false));
                    break;

                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("购买服务器错误!(错误码：-2)"), CommonText.textColors[7], false));
                    break;

                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("已达上限，无法继续增加!"), CommonText.textColors[7], false));
                    break;

                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("剩余次数不足!"), CommonText.textColors[7], false));
                    break;

                case -5:
                    // Not enough diamonds routes to the shared diamond prompt instead of a plain
                    // tip.
                    HandleDiamondNotEnough();
                    break;
            }
        }
    }

    /// <summary>
    /// At login, reads the tips table and files each tip under the levels from level to
    /// min(level+10, 120) inside its range. Each record holds an unused int, the tip, a min level
    /// and a max level.
    /// </summary>
    private void GetLoadingTips(bool isInit, int level)
    {
        Debuger.Log("isInit = " + isInit + ", Level = " + level);
        if (isInit)
        {
            FileIO file = Resource.ReadTable("ti_tishi.dat", true);
            if (file != null)
            {
                allTipsByLevel = new Dictionary<int, List<string>>();
                short count = file.GetShort();
                Debuger.Log("GetLoadingTips = 【" + count + "】");
                for (int i = 0; i < count; i++)
                {
                    file.GetInt();
                    string tips = file.GetString();
                    int tipsMinLevel = file.GetInt();
                    // Example: min 0 becomes 1, and max 0 becomes 120. At level 25, a record with
                    // range 20 to 30 is added under keys 25 to 30.
                    if (tipsMinLevel <= 0)
                    {
                        tipsMinLevel = 1;
                    }
                    int tipsMaxLevel = file.GetInt();
                    if (tipsMaxLevel <= 0 || tipsMinLevel > iTipsMaxLevel)
                    {
                        tipsMaxLevel = iTipsMaxLevel;
                    }

                    int max = (level + iTipsLevelSpace) > iTipsMaxLevel ? iTipsMaxLevel : (level + iTipsLevelSpace);
                    for (int j = level; j <= max; j++)
                    {
                        if (tipsMinLevel <= j && tipsMaxLevel >= j)
                        {
                            if (!allTipsByLevel.ContainsKey(j))
                            {
                                List<string> list = new List<string>();
                                allTipsByLevel.Add(j, list);
                            }
                            allTipsByLevel[j].Add(tips);
                        }
                    }
                }

                // The global tips list changes only when the current level has at least one tip;
                // otherwise the earlier list stays.
                if (allTipsByLevel.ContainsKey(level) && allTipsByLevel[level].Count > 0)
                {
                    Resource.aLoadingTips = allTipsByLevel[level];
                }
                file.Close();
            }
        }
        else
        {
            if (allTipsByLevel.ContainsKey(level) && allTipsByLevel[level].Count > 0)
            {
                Resource.aLoadingTips = allTipsByLevel[level];
            }
        }
    }

    // 角色进入场景时初始化技能数据
    public void InitSkillData()
    {
        // Needs both the skill list and the unit state, and after the first full run it is skipped
        // until Reset clears hadInitSkillData.
        if (playerSkills == null || playerState == null)
        {
            return;
        }

        if (hadInitSkillData)
        {
            return;
        }

        hadInitSkillData = true;

        for (int i = 0; i < playerSkills.Length; i++)
        {
            // Only skills in state 3, the state a successful learn sets, are registered, each with
            // its array index as slot and its range taken from FightManager.
            if (playerSkills[i] != null && playerSkills[i].iCurrState == 3)
            {
                ComponentEngine.SkillData skilldata = new ComponentEngine.SkillData();
                skilldata.iBaseSkillId = playerSkills[i].iBaseSkill;
                skilldata.iRealSkillId = playerSkills[i].iRealSkill;
                skilldata.iCostEnergy = playerSkills[i].iCostEnergy;
                skilldata.iPos = i;
                skilldata.iRecoveryEnergy = playerSkills[i].iRecoveryEnergy;
                skilldata.fColdTime = playerSkills[i].fColdTime;
                skilldata.fReduceEnergy = playerSkills[i].fReduceEnergy;
                skilldata.fReduceSkillCold = playerSkills[i].fReduceSkillCold;
                skilldata.fHarmAddRate = playerSkills[i].fHarmAddRate;
                skilldata.iExtraBuff = playerSkills[i].iExtraBuff;
                skilldata.fAttackRange = ComponentEngine.FightManager.Instance.GetSkillRange(skilldata.iBaseSkillId);

                playerState.AddSkillData(skilldata);
                // Visual data is loaded only for skills FightManager does not know yet.
                if (ComponentEngine.FightManager.Instance.GetSkill(skilldata.iBaseSkillId) == null)
                {
                    Control.skillManager.LoadSkillVisual(skilldata.iBaseSkillId);
                }
            }
        }
    }

	#region 技能操作
    // 获取技能列表
	public void HandleGetSkillList(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message msg = new Message((short)OP.GetSkillList);
			msg.Send();
			Debuger.LogError("获取技能列表--");
			msg= null;
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.LogError("获取技能列表--result=  " + result );
			string warning = string.Empty;
			switch (result)
			{
			case 0:
				int count = reMsg.GetShort();
				// The array is rebuilt from the reply. Cooldown is read as an int and stored in a
				// float, and iEquipPos is set to the array index.
				playerSkills = new PlayerSkill[count];
				for (int i = 0; i < count; i++)
				{
					playerSkills[i] = new PlayerSkill();
					playerSkills[i].strName = reMsg.GetString();
					playerSkills[i].strIcon = reMsg.GetString();
					playerSkills[i].iBaseSkill = reMsg.GetInt();
					playerSkills[i].iBaseLevel = reMsg.GetShort();
					playerSkills[i].iRealSkill = reMsg.GetInt();
					playerSkills[i].iRealLevel = reMsg.GetShort();
					playerSkills[i].strDes = reMsg.GetString ();

					playerSkills[i].iCostEnergy = reMsg.GetInt();
					playerSkills[i].fColdTime = reMsg.GetInt();
					int num = reMsg.GetShort();
					// Recovery energy is allocated only when its count is positive, so a zero
					// count leaves the field as it was (null for a new skill).
					if(num > 0)
					{
						playerSkills[i].iRecoveryEnergy = new int[num];
						for(int j = 0; j < num; j++)
						{
							playerSkills[i].iRecoveryEnergy[j] = reMsg.GetInt();
						}
					}

					playerSkills[i].iNextRealSkill = reMsg.GetInt();
					playerSkills[i].strNextDes = reMsg.GetString ();

					playerSkills[i].iCurrState = reMsg.GetByte();
					playerSkills[i].iEquipPos = i;
					
					playerSkills[i].iUpNeedLevel = reMsg.GetShort();
					int upNeedCount = reMsg.GetShort();
					playerSkills[i].iUpNeedType = new int[upNeedCount];
					playerSkills[i].iUpNeedValue = new int[upNeedCount];
					for(int j = 0; j < upNeedCount; j++)
					{
						playerSkills[i].iUpNeedType[j] = reMsg.GetByte();
						playerSkills[i].iUpNeedValue[j] = reMsg.GetInt();
					}

					playerSkills[i].fHarmAddRate = reMsg.GetFloat();
					playerSkills[i].fReduceSkillCold = reMsg.GetFloat();
					playerSkills[i].fReduceEnergy = reMsg.GetFloat();
					playerSkills[i].iExtraBuff = reMsg.GetInt();
					
					playerSkills[i].InitUpNeed();
					playerSkills[i].texPicture = Resource.GetIcon(playerSkills[i].strIcon, 60, 60, false, false);
				}
				
				// Registration with the unit state runs right after parsing; the skill screen, if
				// open, reloads its data.
				InitSkillData();
				
				HeroSoulGUI gui = (HeroSoulGUI)Control.guiManager.FindGUI((short)GUIType.HEROSOUL);
				if(gui != null)
				{
					gui.InitPlayerSkillData();
				}
				break;
            case -1:
                warning = S._("获取技能列表失败,错误代码-1");
				break;
			case -2:
                warning = S._("获取技能列表服务器错误,错误代码-2");			
				break;
			}
			
			// These skill handlers use an empty string as "no warning", where the other handlers
			// use null.
			if (warning != string.Empty)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, false));
			}
		}
	}
	
	// 学习技能
	public void HandleLearnSkill(bool isReq, int guid, Message reMsg)
	{
		if (isReq)
		{
			Message msg = new Message((short)OP.LearnSkill);
			msg.PutInt(guid);
			msg.Send();
			Debuger.LogError("学习技能--");
			msg= null;
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.LogError("学习技能--result=  " + result );
			string warning = string.Empty;
			switch (result)
			{
			case 0:
				// The reply's id replaces guid, and the matching skill is marked learned and gets
				// its new upgrade requirements; with no match the remaining fields are not read.
				guid  = reMsg.GetInt();
				for(int i = 0; i < playerSkills.Length; i++)
				{
					if(playerSkills[i].iBaseSkill == guid)
					{
						playerSkills[i].iCurrState = 3;
						playerSkills[i].iUpNeedLevel = reMsg.GetShort();
						int num = reMsg.GetShort();
						playerSkills[i].iUpNeedType = new int[num];
						playerSkills[i].iUpNeedValue = new int[num];
						for(int j = 0; j < num; j++)
						{
							playerSkills[i].iUpNeedType[j] = reMsg.GetByte();
							playerSkills[i].iUpNeedValue[j] = reMsg.GetInt();
						}
						playerSkills[i].InitUpNeed();
                        // The unlock notice appears only for skills whose iEquipPos is 0 to 4.
                        if (playerSkills[i].iEquipPos >= 0 && playerSkills[i].iEquipPos <= 4)
                        {
                            Texture2D texture = Resource.GetIcon(playerSkills[i].strIcon, 1, 1, false, false);
                            Control.noviceGuideManager.SetOpenSystemInfo(texture, string.Format(S._("开启新技能 [{0}]"), playerSkills[i].strName), BtnFunc.jineng, playerSkills[i].iBaseSkill);
                        }
						break;
					}
				}
				break;

			case -1:
				warning = S._("学习技能,失败,错误代码-1");
				break;
			case -2:
				warning = S._("学习技能,服务器错误,错误代码-2");					
				break;
			case -3:
				warning = S._("该技能已经学习过了");						
				break;
			case -4:
				warning = S._("角色等级不满足");					
				break;
			case -5:
				warning = S._("需求数值不满足");					
				break;
			}
			
			if (warning != string.Empty)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, false));
			}
		}
	}
	
	// 装备技能
	public void HandleEquipSkill(bool isReq, List<PlayerSkill> currSkillList, Message reMsg)
	{
		if (isReq)
		{
            // Four slot values follow the count, for list indexes 1 to 4. Example: with three
            // entries, slots 1 and 2 send skill ids, and slots 3 and 4 send the numbers 3 and 4.
            if (currSkillList == null) return;

			Message msg = new Message((short)OP.EquipSkill);
			msg.PutShort(4);
			for(int i = 1; i < 5; i++)
            {
                if (currSkillList.Count<=i)
                {
                    msg.PutInt(i);
                }
                else
                {
                    msg.PutInt(currSkillList[i].iBaseSkill);
                    Debuger.LogError("装备技能--Pos= " + i + "  skillId= " + currSkillList[i].iBaseSkill);
                }
			}
			msg.Send();
			msg= null;
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.LogError("装备技能--result=  " + result );
			string warning= string.Empty;
			switch (result)
			{
			case 0:
				int count = reMsg.GetShort();
				// Searching a copy of the array matters: writing playerSkills[i+1] during the loop
				// would otherwise hide skills that were moved. Ids [7, 9] put skill 7 at index 1
				// and skill 9 at index 2, and index 0 is untouched.
				List<PlayerSkill> temList = new List<PlayerSkill>();
				foreach(PlayerSkill skill in playerSkills)
				{
					temList.Add (skill);
				}
				
				for(int i = 0; i < count; i++)
				{
					int skillID = reMsg.GetInt();
					foreach(PlayerSkill tempSkill in temList)
					{
						if(tempSkill.iBaseSkill == skillID)
						{
							playerSkills[i+1] = tempSkill;
							break;
						}
					}
				}
				
				HeroSoulGUI gui = (HeroSoulGUI)Control.guiManager.FindGUI((short)GUIType.HEROSOUL);
				if(gui!= null)
				{
					gui.InitEditorSkillList(true);
				}
				
				temList.Clear();
				break;
			case -1:
				warning = S._("装备技能,失败,错误代码-1");			
				break;
			case -2:
				warning = S._("装备技能,服务器错误,错误代码-2");					
				break;
			}
			
			if (warning != string.Empty)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, false));
			}
		}
	}
	
	// 升级技能
	public void HandleUpgradeSkill(bool isReq, int guid, byte type, Message reMsg)
	{
		if (isReq)
		{
			// Sends the skill's base id and the upgrade type byte.
			Message msg = new Message((short)OP.UpgradeSkill);
			msg.PutInt(guid);
			msg.PutByte(type);
			msg.Send();
			Debuger.LogError("升级技能--");
			msg= null;
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.LogError("升级技能--result=  " + result );
			string warning= string.Empty;
			switch (result)
			{
			case 0:	
				guid  = reMsg.GetInt();
				for(int i = 0; i < playerSkills.Length; i++)
				{
					if(playerSkills[i].iBaseSkill == guid)
					{
						playerSkills[i].iBaseLevel = reMsg.GetShort();
						playerSkills[i].iRealSkill = reMsg.GetInt();
						playerSkills[i].iRealLevel = reMsg.GetShort();
						string iconNew = reMsg.GetString();
						playerSkills[i].strDes = reMsg.GetString ();
						playerSkills[i].iCostEnergy = reMsg.GetInt();
						playerSkills[i].fColdTime = reMsg.GetInt();
						// When the icon name changes, the old icon is freed and the new one loaded
						// at 60x60 only if a texture had been loaded; the name is updated either
						// way.
						if(playerSkills[i].strIcon != iconNew)
						{
							if(playerSkills[i].texPicture != null)
							{
								Resource.FreeIcon(playerSkills[i].strIcon);
								playerSkills[i].texPicture = Resource.GetIcon(iconNew, 60 ,60);
							}
							playerSkills[i].strIcon = iconNew;
						}

						int num = reMsg.GetShort();
						if(num > 0)
						{
							playerSkills[i].iRecoveryEnergy = new int[num];
							for(int j = 0; j < num; j++)
							{
								playerSkills[i].iRecoveryEnergy[j] = reMsg.GetInt();
							}
						}
						// Each listed cost is subtracted from the player's values before the
						// next-level requirements are read.
						int costNum = reMsg.GetShort();
						for(int c = 0 ; c < costNum; c++)
						{
							byte sType =reMsg.GetByte();
							int sNum = reMsg.GetInt();
							player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)sType,-sNum,1,"升级技能消耗");
						}
                        playerSkills[i].iNextRealSkill = reMsg.GetInt();
                        playerSkills[i].strNextDes = reMsg.GetString();
                        playerSkills[i].iUpNeedLevel = reMsg.GetShort();
                        int upNeedCount = reMsg.GetShort();
                        playerSkills[i].iUpNeedType = new int[upNeedCount];
                        playerSkills[i].iUpNeedValue = new int[upNeedCount];
                        for (int j = 0; j < upNeedCount; j++)
						{
							playerSkills[i].iUpNeedType[j] = reMsg.GetByte();
							playerSkills[i].iUpNeedValue[j] = reMsg.GetInt();
						}
						playerSkills[i].InitUpNeed();

						// An open skill screen plays its upgrade effect; otherwise a success tip
						// is queued through the warning variable. The upgrade badge count is then
						// refreshed.
						HeroSoulGUI gui = (HeroSoulGUI)Control.guiManager.FindGUI((short)GUIType.HEROSOUL);
						if(gui != null)
						{
							gui.PlayUpdateSkillEfect();
						}
						else
						{
							warning = S._("技能升级成功！");	
						}
						Control.audioManager.PlaySound("yx_ui_shengji_xiao", 0, 0);

                        CheckSkillCondition();
						
						break;
					}
				}
				break;
			case -1:
				warning = S._("升级技能,失败,错误代码-1");		
				break;
			case -2:
				warning = S._("升级技能,服务器错误,错误代码-2");
				break;
			case -3:
				warning = S._("该技能尚未学习");
				break;
			case -4:
				warning = S._("角色等级不满足");
				break;
			case -5:
				warning = S._("银币数量不足");
				break;
			case -6:
				warning = S._("该技能已经满级");
				break;
			}
			
			if (warning != string.Empty)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, false));
			}
		}
	}
	
	// 技能加成
	public void HandleUpdateSkillAddition(bool isReq,Message reMsg)
	{
		if (isReq)
		{
			Message msg = new Message((short)OP.UpdateSkillAddition);
			msg.Send();
			Debuger.LogError("更新技能加成--");
			msg= null;
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.LogError("更新技能加成--result=  " + result );
			string warning= string.Empty;
			switch (result)
			{
			case 0:
				// Updates the four bonus fields of the matching skill; nothing is read further
				// when no skill matches.
				int skillID = reMsg.GetInt();
				foreach(PlayerSkill skill in playerSkills)
				{
					if(skill.iBaseSkill == skillID)
					{
						skill.fHarmAddRate = reMsg.GetFloat();
						skill.fReduceSkillCold = reMsg.GetFloat();
						skill.fReduceEnergy = reMsg.GetFloat();
						skill.iExtraBuff = reMsg.GetInt();
						break;
					}
				}
				break;
			case -1:
				warning = S._("升级技能,失败,错误代码-1");					
				break;
			case -2:
				warning = S._("升级技能,服务器错误,错误代码-2");				
				break;
			case -3:
				warning = S._("该技能尚未学习");					
				break;
			case -4:
				warning = S._("角色等级不满足");					
				break;
			case -5:
				warning = S._("需求数值不满足");					
				break;
			case -6:
				warning = S._("该技能已经满级");					
				break;	
			}
			
			if (warning != string.Empty)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, false));
			}
		}
	}
	#endregion
    // 初始化威望等级信息
    public void InitShengWangLevel(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)OP.GetShengWangAttr);
            // The request sends a single 0 byte.
            msg.PutByte(0);
            msg.Send();
            MessageHandler.EnableSendingStatus(11012);
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;
                short result = reMsg.GetShort();
                Debuger.Log("初始化威望等级信息=====：" + result);
                switch (result)
                {
                    case 0://获取成功
                        // A flag of 1 marks NPC sell data for update. Both attribute dictionaries
                        // are rebuilt, and Dictionary.Add throws on a repeated type byte.
                        byte flag = reMsg.GetByte();
                        if (flag == 1)
                        {
                            BusinessManager.isNeedUpdateNPCSell = true;
                        }

                        player.iShengWang = reMsg.GetInt();
                        player.iShengWangLevel = reMsg.GetShort();
                        player.strShengWangName = reMsg.GetString();
                        player.iCurShengWang = reMsg.GetInt();
                        player.iUpdateShengWang = reMsg.GetInt();
                        player.curShengWangAttr = new Dictionary<byte, int>();

                        short curLen = reMsg.GetShort();
                        for (int i = 0; i < curLen; i++)
                        {
                            byte cType = reMsg.GetByte();
                            int cValue = reMsg.GetInt();
                            player.curShengWangAttr.Add(cType, cValue);
                        }

                        player.nextShengWangAttr = new Dictionary<byte, int>();

                        short nextLen = reMsg.GetShort();
                        for (int i = 0; i < nextLen; i++)
                        {
                            byte nType = reMsg.GetByte();
                            int nValue = reMsg.GetInt();
                            player.nextShengWangAttr.Add(nType, nValue);
                        }

                        break;
                    case -1:
                        warning = S._("初始化威望等级信息，失败！（错误码：-1）");
                        break;
                    case -2:
                        warning = S._("初始化威望等级信息，服务器错误！（错误码：-2）");
                        break;
                }
                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[7]));
            }
        }
    }
	
	#region 充值操作
	// 钻石不足的处理
	public void HandleDiamondNotEnough()
	{
        // When authentication is required only a plain tip appears; otherwise a question offers
        // recharge for diamonds.
        if (Config.isNeedAuthentication)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("钻石不足！"), CommonText.textColors[7], false));
        }
        else
        {
            RechargeQuestion rechargeQuestionEvent = new RechargeQuestion(EnumManager.EnumEconomicValue.Diamond);
            QuestionGUI questionGUI = new QuestionGUI(S._("您的钻石数量不足，是否马上充值？"), rechargeQuestionEvent, S._("充值"), S._("取消"), false, -1, true);
            Control.guiManager.OpenGUI(questionGUI);
        }
	}

	// 经济数值不足的处理
	public void HandleEconomicValueNotEnough(EnumManager.EnumEconomicValue valueType)
	{
		IGUI gui = null;
		// Diamond shortages use the diamond handler; TiLi, JinBi and YinBi get a buy question
		// using the value's display name; any other type gets a plain tip.
		switch(valueType)
		{
			case EnumManager.EnumEconomicValue.Diamond:
				HandleDiamondNotEnough();
                return; //钻石单独处理
			case EnumManager.EnumEconomicValue.TiLi:
			case EnumManager.EnumEconomicValue.JinBi:
            case EnumManager.EnumEconomicValue.YinBi:
                RechargeQuestion buyQuestionEvent = new RechargeQuestion(valueType);
                gui = new QuestionGUI(string.Format(S._("您的{0}数量不足，是否马上购买？"), EnumManager.strEnumEconomicValue[(int)valueType]), buyQuestionEvent, S._("购买"), S._("取消"), false, -1, true);
				break;
			default:
                gui = new TipsInfoGUI(2, string.Format(S._("{0}数量不足"), EnumManager.strEnumEconomicValue[(int)valueType]), false);
				break;
		}

		Control.guiManager.OpenGUI(gui);
	}
	
	// 充值处理
	public void HandleRecharge()
	{
        // When payment is enabled, the recharge list is requested with the device country code;
        // otherwise an info box appears.
        if (Config.enablePay)
        {
            string countryCode = DeviceInterface.GetCountry();
            Control.rechargeManager.GetRechargeList(true, countryCode);            
        }
        else
        {
            Control.guiManager.OpenGUI(new ShowInfoGUI(S._("亲，充值功能暂未开放！"), null));
        }
    }	
	
	
	// 经济数值处理
	public void HandleAddTiLi()
	{
        // TiLi, JinBi and YinBi open the TiLiMainGUI for that value, while diamonds go through
        // recharge.
        Control.guiManager.OpenGUI(new TiLiMainGUI(EnumManager.EnumEconomicValue.TiLi));
    }

	public void HandleAddDiamond()
	{
		Control.playerManager.HandleRecharge();
	}

	public void HandleAddJinBi()
	{
        Control.guiManager.OpenGUI(new TiLiMainGUI(EnumManager.EnumEconomicValue.JinBi));
	}

	public void HandleAddYinBi()
	{
        Control.guiManager.OpenGUI(new TiLiMainGUI(EnumManager.EnumEconomicValue.YinBi));
	}
	#endregion
    // 绑定账号到邮箱
    public void BindingAccount(bool isReq, string strEmail, string strVcode, Message reMsg)
    {
        if (isReq)
        {
            // The email and code are sent together. Result 0 means a code was sent and 1 means the
            // account is bound; both are success paths.
            Message msg = new Message((short)OP.BindingAccount);
            msg.PutString(strEmail);
            msg.PutString(strVcode);
            msg.Send();
            MessageHandler.EnableSendingStatus(10510);
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();

                BindingAccountGUI gui = (BindingAccountGUI)Control.guiManager.FindGUI((int)GUIType.BINDTELPHONE);

                switch (result)
                {
                    case 1://绑定成功
                        if (gui != null)
                        {
                            gui.BinDingSuccess();
                        }

                        Control.guiManager.OpenGUI(new ShowInfoGUI(S._("账号绑定成功！"), null));

                        break;
                    case 0://发送验证码成功
                        string strTip = S._("验证码发送成功！\n\n请尽快前往绑定邮箱提取！\n（<color=red>不要退出游戏哦！</color>）");
                        if (gui != null)
                        {
                            gui.SetGetCodeBtnEnable();
                        }

                        Control.guiManager.OpenGUI(new ShowInfoGUI(strTip, null));

                        break;
                    case -1:
                        warning = S._("操作失败！");
                        break;
                    case -2:
                        warning = S._("服务器错误！");
                        break;
                    case -3:
                        warning = S._("邮箱验证失败！");
                        break;
                    case -4:
                        warning = S._("邮箱格式错误！");
                        break;
                    case -5:
                        warning = S._("该邮箱已绑定其他账号！");
                        break;
                    case -11:
                        warning = S._("账号绑定失败！");
                        break;
                    case -12:
                        warning = S._("验证码错误或已过期！");
                        break;
                    case -13:
                        warning = S._("该账号已绑定邮箱！");
                        break;
                    case -14:
                        warning = S._("请求过于频繁，请稍后再试!");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, CommonText.textColors[10]));
            }
        }
    }

    // 账号解除绑定
    public void UnBindingAccount(bool isReq, string strVcode, Message reMsg)
    {
        if (isReq)
        {
            // Result 1 clears the stored email and closes the binding screen, and its success
            // message goes through the warning tip; 0 means an unbinding code was sent.
            Message msg = new Message((short)OP.UnBindingAccount);
            msg.PutString(strVcode);
            msg.Send();
            MessageHandler.EnableSendingStatus(10511);
        }
        else
        {
            if (reMsg != null)
            {
                string warning = null;

                short result = reMsg.GetShort();

                BindingAccountGUI gui = (BindingAccountGUI)Control.guiManager.FindGUI((int)GUIType.BINDTELPHONE);

                switch (result)
                {
                    case 1://解绑成功
                        warning = S._("账号解绑成功!");
                        strBindingEmail = null;
                        Control.guiManager.CloseGUI((int)GUIType.BINDTELPHONE);

                        break;
                    case 0://发送验证码成功
                        if (gui != null)
                        {
                            gui.SetGetCodeBtnEnable();
                        }
                        string strTip = S._("解绑验证码发送成功！\n\n请尽快前往绑定邮箱提取！\n（<color=red>不要退出游戏哦！</color>）");

                        Control.guiManager.OpenGUI(new ShowInfoGUI(strTip, null));
                        break;
                    case -1:
                        warning = S._("操作失败！");
                        break;
                    case -2:
                        warning = S._("服务器错误！");
                        break;
                    case -3:
                        warning = S._("验证码获取失败!");
                        break;
                    case -11:
                        warning = S._("解绑失败!");
                        break;
                    case -12:
                        warning = S._("验证码错误或已过期!");
                        break;
                    case -13:
                        warning = S._("该账号未绑定邮箱!");
                        break;
                    case -14:
                        warning = S._("请求过于频繁，请稍后再试!");
                        break;
                }

                if (warning != null)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, warning, false));
            }
        }
    }
    public void HandleFashionDressSyn(Message reMsg)
    {
        if (reMsg == null)
        {
            return;
        }

		// Reads key id (long cast to int), profession, fashion position, type and model name;
		// changes made by the local player return here.
		int iKeyID = (int)reMsg.GetLong();
        byte proIdCurrShow = reMsg.GetByte();
        byte iFashionPosition = reMsg.GetByte();
		byte iFashionType= reMsg.GetByte();
		string strFashionModleName= reMsg.GetString();
        if (iKeyID == player.id)
		{
			return;
		}
        
        DomeUnitCore unit = DomeSceneCore.Instance.GetUnitByKeyid(iKeyID);
        if (unit != null)
        {
            // Type 1 puts on the named model in the category for that position. Type 0 restores
            // the base hat ("tb"), clothes ("yf") or weapon ("wq") of the profession template, and
            // clears "xy" for luckyCloud and "cb" for wing.
            if (iFashionType == 1)
            {
				CharacterDownloader.ModifyCharacterElement(ref unit.elements,strFashionModleName,string.Empty);
				CharacterDownloader.ChangeCharacterElement(unit, unit.BaseGameObject, unit.elements, CharacterElement.GetElementCategory(iFashionPosition));

            }
            else if (iFashionType == 0)
            {
				for(int i=0;i<CanCreateRoleList.Count;i++){
					if (CanCreateRoleList[i].iProfession == proIdCurrShow)
					{
						switch ((FashionManager.FashionPositionEnum)iFashionPosition)
						{
							case FashionManager.FashionPositionEnum.hat:
								string hairstyle = CanCreateRoleList[i].strBaseHatModel;
								Debuger.LogError("原始发型: " + hairstyle);
								CharacterDownloader.ModifyCharacterElement(ref unit.elements,hairstyle, string.Empty);
								CharacterDownloader.ChangeCharacterElement(unit, unit.BaseGameObject, unit.elements, "tb");
								break;
                            case FashionManager.FashionPositionEnum.cloth:
                                string cloth = CanCreateRoleList[i].strBaseClothesModel;
                                Debuger.LogError("原始衣服: " + cloth);
								CharacterDownloader.ModifyCharacterElement(ref unit.elements,cloth, string.Empty);
								CharacterDownloader.ChangeCharacterElement(unit, unit.BaseGameObject, unit.elements, "yf");
								break;
                            case FashionManager.FashionPositionEnum.luckyCloud:
								string cloud=string.Empty;
								CharacterDownloader.ModifyCharacterElement(ref unit.elements,cloud, "xy");
								CharacterDownloader.ChangeCharacterElement(unit, unit.BaseGameObject, unit.elements, "xy");
								break;
                            case FashionManager.FashionPositionEnum.weapon:
								string weapon = CanCreateRoleList[i].strBaseWeaponModel;
								Debuger.LogError("原始武器: " + weapon);
								CharacterDownloader.ModifyCharacterElement(ref unit.elements,weapon, string.Empty);
								CharacterDownloader.ChangeCharacterElement(unit, unit.BaseGameObject, unit.elements, "wq");                          
								break;
                            case FashionManager.FashionPositionEnum.wing:
								string wing = string.Empty;
								CharacterDownloader.ModifyCharacterElement(ref unit.elements,wing, "cb");
                                CharacterDownloader.ChangeCharacterElement(unit, unit.BaseGameObject, unit.elements, "cb");
								break;
						}
						break;
					}
				}
            }
        }
    }
    public void Reset()
    {
        // Marks the player as in-scene, frees the player icon, and replaces the preview dictionary
        // with an empty one so later lookups do not meet null.
        isInScene = true;
        if (player.texPhoto != null)
        {
            Resource.FreeIcon(player.strIcon);
            player.texPhoto = null;
        }
        if (allRoleGameObjDic != null)
        {
            allRoleGameObjDic.Clear();
            allRoleGameObjDic = null;
        }
        allRoleGameObjDic = new Dictionary<string, GameObject>();
        // The tips dictionary is set to null, so GetLoadingTips must run its table-reading path
        // again before the level-up path can use it.
        if (allTipsByLevel != null)
        {
            allTipsByLevel.Clear();
            allTipsByLevel = null;
        }
        modifyPlayerNameCost = null;
		isHaveRequestTiLi = false;

        player.iShengWang = 0;
        player.iShengWangLevel = 0;
        player.strShengWangName = string.Empty;
        player.iCurShengWang = 0;
        player.iUpdateShengWang = 0;
        player.curShengWangAttr = null;
        player.nextShengWangAttr = null;

        // Both power values are zeroed, so the next CheckPlayerZhanLiChange does not call
        // ForceChangeGUI until a new baseline is stored.
        player.iPlayerStoreZhanLi = 0;
        player.iPlayerTotalZhanLi = 0;
        ForceChangeGUI.Instance.Close();

        // Loaded skill icons are freed, and clearing the list and the init flag makes the next
        // skill list reply register skills again.
        if (playerSkills != null)
        {
            for (int i = 0; i < playerSkills.Length; i++)
            {
                if (playerSkills[i] != null && playerSkills[i].texPicture != null)
                {
                    Resource.FreeIcon(playerSkills[i].strIcon);
                }
            }
        }
        playerSkills = null;
        hadInitSkillData = false;
        dicBuyShuZhiInfo = null;

    }

    //脱离卡死
    public void HandleDivorceStuck(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            // Sends the scene core's uRefid; only a non-zero reply shows a tip.
            Message msg = new Message((short)OP.DIVORCEPLAYERSTUCK);
            msg.PutLong(SceneManager.sceneCore.uRefid);
            msg.Send();
            msg = null;
        }
        else
        {
            int result = reMsg.GetShort();
            if (result != 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("脱离卡死失败,请重试"), Color.red, false));
            }
        }
    }

	public void HandleCheckNetwrok(bool isReq, Message reMsg)
	{
		if (isReq)
		{
			Message msg = new Message((short)OP.CHECKNETWORK);
			msg.Send();
			msg = null;
			// The send time stamped here is subtracted on the reply to give lCurrNetwork.
			lSendTime = Utils.GetMatchTime();
		}
		else
		{
			lCurrNetwork = Utils.GetMatchTime() - lSendTime;
		}
	}
    /// <summary>
    /// Unlike the Control constructor, this one does not create the static pet and mount managers.
    /// </summary>
    public PlayerManager()
    {

    }
}
