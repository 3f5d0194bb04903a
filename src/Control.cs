/*
 * Drives the client through its whole life as a state machine kept in the static gameStatus, and
 * holds every manager in static fields so other code can reach them through Control. Start loads
 * the Login scene, and the first Update calls LoadStart, which builds and wires the managers and
 * then moves the status on through the optional level screen, a resolution switch, the install
 * check, the version check and the tap-to-login logo screen. A scene change starts with
 * SetLoadingData; Update then loads the Null scene, OnLevelWasLoaded starts LoadSceneFormWWW to
 * fetch and open the scene bundle, and OnSceneWasLoaded finishes it. DrawUI paints whatever the
 * current status needs, and DeviceCallback turns "name|code|payload" strings from the device layer
 * into login, payment, logout and exit actions.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

//游戏场景主控
public class Control : MonoBehaviour
{
	#region Constants
	
	/// <summary>
	/// Values are only compared with gameStatus and are not in flow order (100, 20 and 111 sit
	/// among small numbers), so the real sequence is set by the transitions in Update, DrawUI and
	/// DeviceCallback.
	/// </summary>
	public static int STATUS_INIT = 0;
	public static int STATUS_INIT2 = 1;
	public static int STATUS_INSTALL = 100;		//安装, 升级本地包
	public static int STATUS_CHECKVER = 2;		//更新
	public static int STATUS_UPDATEVER = 20;	//正在更新
	public static int STATUS_LOGO= 3;			//显示ＬＯＧＯ中
	public static int STATUS_LOGIN = 4;			//登陆中
	public static int STATUS_SELECT_SERVER = 5;	//在选择服务器界面
	public static int STATUS_CREATE_CHAR = 6;
	public static int STATUS_START_LOAD = 7;		//加载中
	public static int STATUS_LOADING_DATA = 8;	//加载中
	public static int STATUS_GAMELOOP = 9;
	public static int STATUS_PAUSE = 10;
	public static int STATUS_INSTALL_APK = 11;	//下载补丁包
	public static int STATUS_GAMELEVEL = 13;		//游戏等级控制
	public static int STATUS_SWITCH_RES = 14;	//游戏资源切换显示过度
	
	public static int STATUS_INIT3 = 111;

	/// <summary>
	/// Update only tests LOADTYPE_SCENE; the other values are stored in loadType but no code shown
	/// here branches on them.
	/// </summary>
	public static int LOADTYPE_SCENE = 1;
	public static int LOADTYPE_PLAYER = 2;
	public static int LOADTYPE_ACTOR = 3;
	public static int LOADTYPE_CREATE_ACTOR = 4;
	#endregion
	
	#region Static
	
	/// <summary>
	/// All of these are null until LoadStart has run in the first Update, so nothing may use them
	/// from Awake or Start.
	/// </summary>
	public static CameraAnimationManager cameraAnimationManager;
	public static NetManager netManager;
	public static MessageQueue messageQueue;
	public static MessageHandler messageHandler;
	public static MessageEvents messageEvents;
	public static AudioManager audioManager;
	public static SceneManager sceneManager;
	public static EventTimerManager eventTimerManager;
	public static InputManager inputManager;
	public static GUIManager guiManager;
	public static PlayerManager playerManager;
	public static EquipmentManager equipmentManager;
	public static FashionManager fashionManager;
	public static ActorManager actorManager;
	public static EventNoticeManager eventNoticeManager;
	public static PackageManager packageManager;
	public static EnumManager enumManager;
	public static VIPManager vipManager;
	public static DailyLoginManager dailyLoginManager;
	public static BusinessManager businessManager;
	public static FightGUI fightGUI;
	public static RechargeAwardsManager rechargeAwardsManager;
	public static MysteryShopManager mysteryShopManager;
	public static NetworkReqGUI networkReqGUI;
	public static ErrorReporter errorReporter;
	public static GameStoryManager gameStoryManager;
	public static SkillManager skillManager;
	public static AssetManager assetManager;
	public static ArenaManager arenaManager;
	public static TrialsManager trialsManager;
	public static TowerManager towerManager;
	public static AthleticsTeamManager athleticsTeamManager;
	public static NPCManager npcManager;
	public static TaskManager taskManager;
	public static RechargeManager rechargeManager;
	public static HeroSoulManager heroSoulManager;
	public static GMSystemManager gmSystemManager;
	public static MonthCardManager monthCardManager;
	public static DigTreasureManager digTreasureManager;
	public static ScheduleHelperManager scheduleHelperManager;
	public static PrerogativeActivityManager prerogativeActivityManager;
	public static HordeManager hordeManager;
	public static InstallManager installManager;
	public static UpdateManager updateManager;
	public static UpdateSectionResourceManager usrManager;
	public static NoviceGuideManager noviceGuideManager;
	public static ShowFps fps;
	public static VoiceManager voiceManager;
	public static GuideManager guideManager;
	public static MyGuideManager myGuideManager;
	public static StoryManager storyManager;
	public static WelfareManager welfareManager;
	public static SpiritBlessManager spiritBlessManager;
	
	//显示UI用到的游戏对象
	public static GameObject actorManagerGameObject;
	public static GameObject guiManagerGameObject;
	public static GameObject messageQueueGameObject;
	
	/// <summary>
	/// Public and static, so there is one status for the whole process and any code that reaches
	/// Control can move it.
	/// </summary>
	public static int gameStatus = STATUS_INIT;
	/// <summary>
	/// SetLoadingData records the caller's status here before switching to STATUS_START_LOAD.
	/// </summary>
	public static int lastGameStatus = STATUS_INIT;

	/// <summary>
	/// When true, OnSceneWasLoaded takes the role-selection branch and clears this flag, and
	/// LoadSceneFormWWW passes SceneLoadMode.SELECT instead of SCENE.
	/// </summary>
	public static bool isLoadSelectRoleScene = false;
	
	/// <summary>
	/// Set to true in DeviceCallback just before a channel login request goes out; it is never set
	/// back to false in this class.
	/// </summary>
	public static bool isLoginReturn = false;

	#endregion
	
	#region Member
	
	/// <summary>
	/// Read by Update in STATUS_START_LOAD to decide whether to load the Null scene first.
	/// </summary>
	public int loadType;
	
	private int loadBaseDataCount = 0;
	
	#endregion
	
	void Awake()
	{
		// Keeps this object alive across the Login, Null and bundle scene loads, so the components
		// later added to its gameObject survive scene changes.
		DontDestroyOnLoad(this);
		
		Application.runInBackground = true;
		// -1 is the never-sleep value for the screen timeout.
		UnityEngine.Screen.sleepTimeout = -1;
		// With vSync off, targetFrameRate takes effect instead of the display refresh rate.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = Config.frameRate;
		// 0.04 seconds gives 25 physics steps per second.
		Time.fixedDeltaTime = 0.04f;
		
		Shader.WarmupAllShaders();
		
		// Bundle scenes that contain a SceneInfo reach OnSceneWasLoaded through this event instead
		// of a direct call from LoadSceneFormWWW.
		SceneInfo.OnSceneLoadDone += OnSceneWasLoaded;
	}
	
	// Use this for initialization
	void Start()
	{
		// Application.LoadLevel does not finish in this call, so the managers are built later by
		// LoadStart, from Update.
		gameStatus = STATUS_INIT;
		Application.LoadLevel("Login");
	}
	
	/// <summary>
	/// Runs once: before it returns it moves gameStatus off STATUS_INIT, to either STATUS_GAMELEVEL
	/// or STATUS_INIT2, so Update never calls it again.
	/// </summary>
	void LoadStart()
	{
		///////////////////////////////////加载公共数据///////////////////////////////////
		Resource.CheckDir();
		UpdateUtil.SetupDir();				//首次解压完整包
		Resource.ReadConfig();
		Resource.ReadLanguageString();
		
		if(Debuger.EnableLog)
			gameObject.AddComponent<UnityGuiConsole>();

		Statistics.OnStart();

		// The rectangles below need scaleX and scaleY, so these calls must come first. With both
		// scales at 1.5, rectBG becomes (274.5, 937.5, 1371, 37.5).
		Utils.InitScreenScale(1280, 720);
		Utils.InitImageScale(1280, 720);
		Utils.InitFightGUIScale(1280, 720);

		rectBG = new Rect(183 * Utils.scaleX, 625 * Utils.scaleY, 914 * Utils.scaleX, 25 * Utils.scaleY);
		rectBar = new Rect(208 * Utils.scaleX, 629 * Utils.scaleY, 865 * Utils.scaleX, 11 * Utils.scaleY);
		rectSpirit = new Rect(115 * Utils.scaleX, 515 * Utils.scaleY, 179 * Utils.scaleX, 147 * Utils.scaleY);
		// Centres a 120-unit wide box: x = (Screen.width - 120 * scaleX) / 2.
		rectLoadPercent = new Rect((Screen.width - 120 * Utils.scaleX) * 0.5f, 620 * Utils.scaleY, 120 * Utils.scaleX, 30 * Utils.scaleY);
		// A full-width strip 36 scaled units high along the bottom edge, used for the tip and
		// notice text.
		rectTips = new Rect(0, Screen.height - 36 * Utils.scaleY, Screen.width, 36 * Utils.scaleY);

		Resource.LoadTaskFlagTexture();
		Resource.LoadDelayAniTexturn();
		Resource.LoadUIBaseTexture();

		actorManagerGameObject = new GameObject("ActorManager");
		actorManager = actorManagerGameObject.AddComponent<ActorManager>();
		actorManager.SetControl(this);

		// The handler, events, queue and net manager refer to each other, so each is created first
		// and SetNetManager then completes the links.
		messageEvents = new MessageEvents(this);
		messageHandler = new MessageHandler(messageEvents);

		messageQueueGameObject = new GameObject("MessageQueue");
		messageQueue = messageQueueGameObject.AddComponent<MessageQueue>();
		netManager = new NetManager(messageHandler, messageQueue);

		messageHandler.SetNetManager(netManager);
		messageQueue.SetNetManager(netManager);

		eventTimerManager = gameObject.AddComponent<EventTimerManager>();

		// Registered with the timer manager created on the line above, so it has to follow it.
		SendHeartPacketEvent sendHeartPacketEvent = new SendHeartPacketEvent(10, false);
		eventTimerManager.Add(sendHeartPacketEvent);

		inputManager = gameObject.AddComponent<InputManager>();
		
		// Created before the GUI manager; Update calls its Update only in STATUS_GAMELOOP.
		myGuideManager = new MyGuideManager();
		guiManagerGameObject = new GameObject("GUIManager");
		guiManager = guiManagerGameObject.AddComponent<GUIManager>();
		guiManager.SetControlObject(this);

		rechargeAwardsManager = new RechargeAwardsManager();
		mysteryShopManager = new MysteryShopManager();

		networkReqGUI = gameObject.AddComponent<NetworkReqGUI>();

		sceneManager = gameObject.AddComponent<SceneManager>();
		sceneManager.SetControlObject(this);

		audioManager = gameObject.AddComponent<AudioManager>();

		gameStoryManager = new GameStoryManager();

		skillManager = gameObject.AddComponent<SkillManager>();

		assetManager = gameObject.AddComponent<AssetManager>();
		playerManager = new PlayerManager(this);
		packageManager = new PackageManager(this);
		equipmentManager = new EquipmentManager(this);
		fashionManager = new FashionManager();
		vipManager = new VIPManager();
		businessManager = new BusinessManager();
		arenaManager = new ArenaManager();
		dailyLoginManager = new DailyLoginManager();
		eventNoticeManager = new EventNoticeManager();
		trialsManager = new TrialsManager();
		towerManager = new TowerManager();
		npcManager = new NPCManager();
		taskManager = new TaskManager();
		rechargeManager = new RechargeManager();
		heroSoulManager = new HeroSoulManager();
		gmSystemManager = new GMSystemManager();
		athleticsTeamManager = new AthleticsTeamManager();
		monthCardManager = new MonthCardManager();
		digTreasureManager = new DigTreasureManager();
		scheduleHelperManager = new ScheduleHelperManager();
		prerogativeActivityManager = new PrerogativeActivityManager();
		hordeManager = new HordeManager();
		noviceGuideManager = new NoviceGuideManager();

		cameraAnimationManager = gameObject.AddComponent<CameraAnimationManager>();

		fps = gameObject.AddComponent<ShowFps>();
		installManager = gameObject.AddComponent<InstallManager>();
		installManager.SetControl(this);
		updateManager = gameObject.AddComponent<UpdateManager>();
		usrManager = gameObject.AddComponent<UpdateSectionResourceManager>();
		voiceManager = new VoiceManager();
		guideManager = new GuideManager();
		errorReporter = gameObject.AddComponent<ErrorReporter>();
		storyManager = gameObject.AddComponent<StoryManager>();
		welfareManager = new WelfareManager();
		spiritBlessManager = new SpiritBlessManager();

		///////////////////////////////////显示游戏logo////////////////////////////////////
		if(Config.enableThirdScreen)
		{
			// The level screen is drawn by DrawUI, which leaves this state after more than 4
			// seconds measured from showStartTime.
			Resource.LoadGameLevelTexture();
			gameStatus = STATUS_GAMELEVEL;
			showStartTime = Time.realtimeSinceStartup;
		}
		else
			gameStatus = STATUS_INIT2;
		
		// Needs assetManager, which was created above.
		InitAssetDir();
		
		Config.InitSystem();
		// DrawUI reads CommonText styles and CommonTexture2.RGBTex, which this loads.
		InitCommonResource();
		enumManager = new EnumManager();

		
		fightGUI = gameObject.AddComponent<FightGUI>();
		fightGUI.Open();

		//加载资源文件list
		Resource.LoadAllResourcesNameFromDat();
		
		//聊天相关         //管理聊天窗口刷新
		//聊天框位置，素材存储
		ChatSystemGUI.Init();
		
		//屏蔽不需要的错误封包
		messageHandler.SetBreakProtocol(12001);
		messageHandler.SetBreakProtocol(12002);
		
		messageHandler.SetBreakProtocol(12000);
	}
	
	/// <summary>
	/// Loads the shared fonts, text styles, GUI styles and textures that DrawUI and other GUI code
	/// draw with.
	/// </summary>
	void InitCommonResource()
	{
		CommonFont.Load();
		CommonText.Load();
		CommonStyle.Load();
		CommonTexture2.Load();
	}
	//初始化目录
	public static void InitAssetDir()
	{
		// Static so it can be called again later; it needs assetManager to exist already.
		assetManager.SetAssetDir(DeviceInterface.GetSDDir() + "/quabevel/moling");
	}

	private bool isShowGUI = false;

	/// <summary>
	/// showEndTime holds the seconds elapsed since showStartTime, on the unscaled real-time clock.
	/// </summary>
	private float showStartTime = 0;
	private float showEndTime = 0;
	public static Rect rectBG;
	public static Rect rectBar;
	public static Rect rectSpirit;
	public static Rect rectLoadPercent;
	public static Rect rectTips;
	// Update is called once per frame
	void Update()
	{
		//游戏开始
		if(gameStatus == STATUS_INIT)
		{
			LoadStart();
		}
		else if(gameStatus == STATUS_INIT2)
		{
			// Spends one frame in STATUS_SWITCH_RES, which DrawUI fills with a single texture,
			// before Update applies the quality settings.
			gameStatus = STATUS_SWITCH_RES;
		}
		//检查资源
		else if(gameStatus == STATUS_INIT3)
		{
			// When Install returns true the status stays at STATUS_INSTALL and the branch below
			// waits for it to finish; otherwise CheckUpdate runs at once and replaces the
			// STATUS_INSTALL set above.
			bool isContinue = true;
			
			//是否强制升级本地的安装包
			if(Config.enableInstall)
			{
				gameStatus = STATUS_INSTALL;
				//判断如果已经安装完成，则继续后面流程
				if(installManager.Install() == true)
				{
					gameStatus = STATUS_INSTALL;
					isContinue = false;
				}
				else
				{
					isContinue = true;
				}
			}
			
			if(isContinue == true)
			{
				CheckUpdate();
			}
		}
		else if(gameStatus == STATUS_SWITCH_RES)
		{
			Config.SetTextureShadow();
			// The same quality value is applied again in OnApplicationPause when the app resumes.
			Screen.SetResolution((EResolutionQuality)Config.QualityValue);
			gameStatus = Control.STATUS_INIT3;
		}
		//必须升级安装包
		else if(gameStatus == STATUS_INSTALL)
		{
			// Polled every frame; CheckUpdate moves the status away from STATUS_INSTALL, so it
			// runs only once.
			if(installManager.GetStatus() == InstallManager.STATUS_FINISH)
			{
				//检查更新
				CheckUpdate();
			}
		}
		else if(gameStatus == STATUS_LOGO)
		{
			// isLoginReturn keeps a tap from starting another login while a channel login
			// answer is pending.
			if(!isLoginReturn && guiManager.IsHaveOpenGUI() == false && inputManager.GetMouseButtonUp(0))
			{
				DoLogin();
			}
		}
		else if(gameStatus == STATUS_START_LOAD)
		{
			// Other load types skip the Null scene. Update has no branch for STATUS_LOADING_DATA,
			// so the status stays there until other code changes it.
			if(loadType == LOADTYPE_SCENE)
			{
				LoadNullScene();
			}
			
			// Set in the same frame the Null scene is requested; the rest of the load goes through
			// OnLevelWasLoaded and LoadSceneFormWWW.
			gameStatus = STATUS_LOADING_DATA;
		}
		else if(gameStatus == STATUS_GAMELOOP)
		{
			Control.myGuideManager.Update();
		}
		
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			// Blocked during the version check and update, while input is off, while a question
			// dialog is already open (so they don't stack) and when AnySDK is enabled. Otherwise
			// it opens the SDK exit UI, the month-card reminder with its flag set, or the plain
			// exit question.
			if(gameStatus != Control.STATUS_UPDATEVER && gameStatus != Control.STATUS_CHECKVER 
			   && Control.inputManager.GetState() == true && guiManager.FindGUI(GUIDef.GUI_QuestionGUI) == null
			   && !Config.enableAnySDK)
			{
				if(Config.enableExit) 
				{
					DeviceInterface.ExitSDKUI();
				}
				else if(dailyLoginManager.isNeedRemindBuyMonthCard == true)
				{
					ExitGameQuestion evt = new ExitGameQuestion();
					evt.SetFlag(true);
					QuestionGUI gui = new QuestionGUI(S._("购买月卡或无限卡可开启离线钓鱼功能\n勇士！你确定现在就离开游戏吗？"), evt, S._("离开游戏"), S._("前往购买"), false, -1, true);
					guiManager.OpenGUI(gui);
				}
				else
				{
					ExitGameQuestion evt = new ExitGameQuestion();
					QuestionGUI gui = new QuestionGUI(S._("勇士！你确定要离开游戏吗？"), evt, S._("离开游戏"), S._("继续游戏"), false, -1, true);
					guiManager.OpenGUI(gui);
				}
			}
		}
	}
	
	//检查更新
	public void CheckUpdate()
	{
		// Called from STATUS_INIT3 and STATUS_INSTALL. It leaves the status either at
		// STATUS_CHECKVER, while the update manager connects, or at STATUS_LOGO.
		DeviceInterface.NotiInfo();
		
		if(Config.enableUpdate)
		{
			gameStatus = STATUS_CHECKVER;
			updateManager.ConnectServer();
		}
		else
		{
			gameStatus = STATUS_LOGO;
		}
	}
	
	//登录游戏
	public void DoLogin()
	{
    	// Leaving STATUS_LOGO first stops the tap check in Update from calling DoLogin again. An
    	// SDK login answers later through DeviceCallback with "SdkLogin".
    	Control.gameStatus = Control.STATUS_LOGIN;

    	//播放登录音乐
    	Control.audioManager.PlayMusic(EMUSIC_TYPE.EMUSIC_LOGIN);
    	
		if(Config.enableLogin)
		{
			DeviceInterface.Login();
		}
		else
		{
			guiManager.CloseAllGUI();
			guiManager.OpenGUI(new UserLoginGUI());
		}
	}
	
	/// <summary>
	/// Both overloads hand the work to Update through STATUS_START_LOAD; only this overload also
	/// starts the scene fade.
	/// </summary>
	public void SetLoadingData(int loadtype, string name, int laststatus)
	{
		loadType = loadtype;
		lastGameStatus = laststatus;
		gameStatus = STATUS_START_LOAD;
		
		sceneManager.SetLoadingScene(true);
		sceneManager.FadeInOut(false);
	}
	
	public void SetLoadingData(int loadtype, int id, int laststatus)
	{
		loadType = loadtype;
		lastGameStatus = laststatus;
		gameStatus = STATUS_START_LOAD;
		
		sceneManager.SetLoadingScene(true);
	}
	
	/// <summary>
	/// OnLevelWasLoaded runs after every level load, including Login and the bundle scene itself.
	/// This flag makes only the Null load start the bundle coroutine.
	/// </summary>
	private bool isLoadNullScene = false;
	
	/// <summary>
	/// Static and read by DrawUI for the progress bar. After the Null scene replaces the old scene,
	/// a destroyed SceneInfo compares equal to null under Unity's overloaded ==, so DrawUI falls
	/// back to async_operation.
	/// </summary>
	private static AsyncOperation async_operation;
	private static SceneInfo current_scene_info;
	
	private void LoadNullScene()
	{
		// Cleared so DrawUI shows no bar from the previous load until the new async load starts.
		async_operation = null;
		
		isLoadNullScene = true;
		Application.LoadLevel("Null");
		
		Handheld.ClearShaderCache();		//内存优化
	}
	
	/// <summary>
	/// Downloads the bundle at R_DIR + "sc/" + the scene name, opens the level of the same name
	/// asynchronously, then unloads the bundle with false so the objects already loaded stay alive.
	/// Download and bundle errors are only logged, and the SceneInfo lookup below still runs.
	/// </summary>
	IEnumerator LoadSceneFormWWW()
	{
		string url = Resource.R_DIR + "sc/" + sceneManager.GetResourcesName();
		WWW www = new WWW(url);
		yield return www;
		
		if(www.error == null)
		{
			AssetBundle ab = www.assetBundle;
			if(ab == null)
			{
				Debuger.LogError("场景加载出错 : " + sceneManager.GetResourcesName());
			}
			else
			{
				async_operation = Application.LoadLevelAsync(sceneManager.GetResourcesName());
				yield return async_operation;
				if(ab != null)
				{
					ab.Unload(false);
				}
			}
		}
		else
		{
			Debuger.LogError(www.error);
		}
		
		// The WWW is disposed only after the level load has finished and the bundle has been
		// unloaded.
		url = null;
		www.Dispose();
		www = null;
		
		current_scene_info = FindObjectOfType(typeof(SceneInfo)) as SceneInfo;
		
		//======================
		//如果是新的场景 直接跳到目标点
		//======================
		if(current_scene_info)
		{
			// Completion is then left to SceneInfo, whose OnSceneLoadDone event Awake tied to
			// OnSceneWasLoaded.
			current_scene_info.SetScene(ComponentEngine.DomeSceneCore.Instance.bornPos, isLoadSelectRoleScene ? SceneLoadMode.SELECT : SceneLoadMode.SCENE);
		}
		else
		{
			// A scene without a SceneInfo is finished straight away.
			OnSceneWasLoaded();
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		if(isLoadNullScene)
		{
			isLoadNullScene = false;
			
			StartCoroutine(LoadSceneFormWWW());
		}
	}
	
	void OnSceneWasLoaded()
	{
		// Normal scene: binds the camera, sizes the minimap from sceneCore, ends the loading
		// screen and resets the local-player and first-actor flags. Visuals, drops, interactions
		// and monsters are loaded only when PlayerManager.isInScene is false.
		if(isLoadSelectRoleScene == false)
		{
			sceneManager.GetCamera();
			sceneManager.miniMap.SetData(sceneManager.GetResourcesName(), SceneManager.sceneCore.iWidth,
				SceneManager.sceneCore.iHeight);
			sceneManager.SetLoadingScene(false);
			sceneManager.isLoadingSceneCompleted = true;
			
			assetManager.isLocalPlayerLoaded = false;
			assetManager.isFirstActorLoaded = false;
			if(!PlayerManager.isInScene)
			{
				skillManager.LoadAllVisualsFromDat();
				
				sceneManager.LoadDropModel();

				//场景交互资源加载（先加载交互模型，再加载交互等级）
				sceneManager.LoadSceneEvenes();
				//在交互等级加载后加载野怪模型
				sceneManager.LoadSceneMonster();
			}
		}
		else
		{
			sceneManager.GetCamera();

			sceneManager.isLoadScene = false;
			// Role-select scene: moves on to character creation and clears the flag, so the next
			// load takes the normal branch.
			gameStatus = STATUS_CREATE_CHAR;
			isLoadSelectRoleScene = false;
			sceneManager.isLoadingSceneCompleted = true;
			assetManager.isLocalPlayerLoaded = false;
			assetManager.isFirstActorLoaded = false;
			// With both role lists null it goes straight into role creation with 0; otherwise it
			// opens the selection GUI.
			if(PlayerManager.AlreadyCreateRoleList == null && PlayerManager.CanCreateRoleList == null)
			{
				sceneManager.HandleCreateRole(0);
			}
			else
			{
				SelectRoleGUI gui = new SelectRoleGUI(null);
				guiManager.OpenGUI(gui);
			}
		}

		// Runs after both branches. The two loads with false and the material destroy free the
		// logo and loading textures.
		Config.setVisualAngle();
		
		//洗掉内存
		Resource.LoadLogoTexture(false);
		Resource.LoadLodingFullScreenTexture(false);
		DestroyImmediate(Resource.logoEffectMat);
	}
	
	#region GUI
	
	/// <summary>
	/// Paints only what the current gameStatus needs. The STATUS_GAMELEVEL branch also moves the
	/// status on, so that timing depends on this method being called.
	/// </summary>
	public void DrawUI()
	{
		//开始游戏
		if(gameStatus == STATUS_START_LOAD || gameStatus == STATUS_LOADING_DATA)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), FadeInOut.fadeOutTexture);
			
			if(Resource.loadingFullScreenBG != null)
			{
				// Fits the 1280x720 art inside the screen using the smaller scale. With scaleX 1.5
				// and scaleY 1.2 it draws 1536x864, centred.
				float scale = Utils.scaleX <= Utils.scaleY ? Utils.scaleX : Utils.scaleY;
				float width = 1280 * scale;
				float height = 720 * scale;
				Rect rect = new Rect((Screen.width - width) * 0.5f, (Screen.height - height) * 0.5f, width, height);
				GUI.DrawTexture(rect, Resource.loadingFullScreenBG);
			}
			
			//提示文字显示   显示随机的tip
			if(Resource.curLoadingTips != null && Resource.curLoadingTips.Length > 0)
			{
				GUI.Label(rectTips, string.Format(S._("<color={0}>小提示：</color>{1}"), CommonText.strTextColors[4],Resource.curLoadingTips), CommonText.str22middleStyles[0]);
			}
			else
			{
				// Stores the default tip, so the next frames take the first branch.
				Resource.curLoadingTips = S._("欢迎回到冒险飞船！在没有你的日子里，彩虹都失去了颜色...");
				GUI.Label(rectTips, string.Format(S._("<color={0}>小提示：</color>{1}"), CommonText.strTextColors[4],Resource.curLoadingTips), CommonText.str22middleStyles[0]);
			}	
			if(current_scene_info != null)
			{
				// The bundle's async load fills 0–25% and SceneInfo fills the rest. A SceneInfo
				// progress of 0.6 shows 0.6*75+25 = 70%, and an async progress of 0.6 shows 15%.
				float progress = current_scene_info.Progress * 75 + 25;
				Graphics.DrawProcessingBar(rectBG, rectBar, rectSpirit, progress);
				MyGUI.Label(rectLoadPercent, ((int)progress).ToString() + "%", CommonText.str20middleStyles[0]);
			}
			else if(async_operation != null)
			{
				float progress = async_operation.progress * 25;
				Graphics.DrawProcessingBar(rectBG, rectBar, rectSpirit, progress);
				MyGUI.Label(rectLoadPercent, ((int)progress).ToString() + "%", CommonText.str20middleStyles[0]);
			}
		}
		else if(gameStatus == STATUS_LOGIN || gameStatus == STATUS_SELECT_SERVER || gameStatus == STATUS_CHECKVER
			|| gameStatus == STATUS_UPDATEVER || gameStatus == STATUS_INSTALL)
		{
			if(gameStatus == STATUS_LOGIN || gameStatus == STATUS_SELECT_SERVER)
			{
				GUI.Label(rectTips, S._("抵制不良游戏，拒绝盗版游戏，注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身，合理安排时间，享受健康生活。"), CommonText.str20middleStyles[10]);
				//logo
				if(gameStatus == STATUS_LOGIN)
				{
					Graphics.DrawLogoImage();
				}
			}
		}
		else if(gameStatus == STATUS_INIT ||gameStatus == STATUS_INIT2 || gameStatus == STATUS_INSTALL_APK)
		{
			Graphics.DrawLogoImage();
		}
		//一进来显示logo的界面
		else if(gameStatus == Control.STATUS_GAMELEVEL)
		{
			if(Resource.gameLevelTexture != null)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Resource.gameLevelTexture);
			}
			showEndTime = Time.realtimeSinceStartup - showStartTime;
			
			// After more than 4 seconds it goes to STATUS_INIT2, and the level texture is
			// released.
			if(showEndTime > 4)
			{
				gameStatus = STATUS_INIT2;
				Resource.LoadGameLevelTexture(false);
			}
		}
		else if(gameStatus == Control.STATUS_LOGO)
		{
			Graphics.DrawLogoImage();
			
			// Shown for the first 250 ms of every 500 ms: at 1234 ms, 1234 % 500 = 234, so it is
			// drawn; at 1300 ms, 300, so it is hidden.
			if(!isLoginReturn && guiManager.IsHaveOpenGUI() == false &&(Utils.GetSystemMillisecond() % 500) < 250)
			{				
				MyGUI.Label(new Rect(0, 0, Screen.width, Screen.height), S._("点击屏幕继续"), CommonText.str30middleStyles[10]);
			}
		}
		//切换资源展示全白
		else if(gameStatus == Control.STATUS_SWITCH_RES)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), CommonTexture2.RGBTex[3]);
		}
	}
	#endregion GUI
	
	/// <summary>
	/// Static, so DeviceCallback's "SdkExit" can call it. The SDK exit is called only when the SDK
	/// login is enabled.
	/// </summary>
	public static void QuitGame()
	{
		messageHandler.Logout();
		
		netManager.CloseConnect();
		
		Application.Quit();
		Statistics.OnEnd();
		
		if(Config.enableLogin)
			DeviceInterface.ExitSDK();
	}
	
	//退出或暂停逻辑处理
	private void PasueGame(bool pause)
	{
		//pause是false代表暂停
		if(!pause)
		{
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		// pause is false on resume, so the resolution quality is applied again then.
		if(!pause)
		{
			Screen.SetResolution((EResolutionQuality)Config.QualityValue);
		}
		
		PasueGame(pause);
	}
	
	void OnApplicationFocus(bool focus)
	{
		PasueGame(focus);
	}
	
	void OnApplicationQuit()
	{
	}
	
	/// <summary>
	/// Only logs the given string with a fixed prefix.
	/// </summary>
	public void InterfaceDebug(string info)
	{
		Debuger.Log("===InterfaceDebug===:" + info);
	}
	
	/// <summary>
	/// Expects exactly three '|'-separated parts, name, code and payload; anything else is ignored.
	/// A code of 1 means success and 0 failure, and int.Parse throws if the code is not a number.
	/// For example "SdkLogin|1|abc" sends a channel login with "abc" as the last argument.
	/// </summary>
	public void DeviceCallback(string info)
	{
		Debuger.Log("DeviceCallback=" + info);
		string[] infos = info.Split('|');
		if(infos != null && infos.Length==3)
		{
			Debuger.Log("s1=" + infos[0]);
			Debuger.Log("s2=" + infos[1]);
			Debuger.Log("s3=" + infos[2]);
			
			int codeSuccess = 1;
			int codeFail = 0;
			
			if(infos[0].Equals("SdkInit"))
			{
				if(int.Parse(infos[1]) == codeSuccess)
				{
					
				}
				else //弹提示窗
				{
					ShowInfoGUI gui = new ShowInfoGUI(string.Format(S._("SDK初始化失败！= {0}"),infos[2]), null);
					guiManager.OpenGUI(gui);
				}
			}
			else if(infos[0].Equals("SdkLogin"))
			{
				if(int.Parse(infos[1]) == codeSuccess)
				{
					// Set before the request, so the logo screen ignores taps while the answer is
					// pending.
					isLoginReturn = true;
					messageHandler.ChannelLogin(Config.CHANNEL_ID.ToString(), Config.ver, Config.packageID, Config.packageCode, infos[2]);
				}
				else if(int.Parse(infos[1]) == codeFail) //弹提示窗
				{
					ShowInfoGUI gui = new ShowInfoGUI(string.Format(S._("登录失败！请重新再试！= {0}"), infos[2]), null);
					guiManager.OpenGUI(gui);
					gameStatus = STATUS_LOGO;
				}
				else //取消
				{
					// Codes other than 1 and 0 return to the logo screen with no message, so the
					// player can tap again.
					gameStatus = STATUS_LOGO;
				}
			}
			//退出
			else if(infos[0].Equals("SdkLogout"))
			{
				if(int.Parse(infos[1]) == codeSuccess)
				{
					// Success ends the server session and returns to the logo screen.
					messageHandler.Logout();
					netManager.CloseConnect();
					gameStatus = STATUS_LOGO;
				}
				else //取消
				{
					
				}
			}
			else if(infos[0].Equals("SdkPay"))
			{
				if(int.Parse(infos[1]) == codeSuccess)
				{
					//接收"支付订单提交成功"包判断, 如果接收到则不重置可供发送状态(充值成功直接弹出Loading转,等待服务器数据),否则重置可发送状态
					if(!Control.rechargeManager.isReviceMsg)
					{
						MessageHandler.EnableSendingStatus(11011);
					}
				}
				//弹提示窗
				else if(int.Parse(infos[1]) == codeFail)
				{
					ShowInfoGUI gui = new ShowInfoGUI(string.Format(S._("SDK充值失败！= {0}"), infos[2]), null);
					guiManager.OpenGUI(gui);
				}
			}
			else if(infos[0].Equals("SdkPayCheck"))
			{
				// The code is not checked here; only the payload is passed on.
				Control.messageEvents.CheckPayReceipt(infos[2]);
			}
			//切换账号
			else if(infos[0].Equals("SdkChangeAccount"))
			{
				if(int.Parse(infos[1]) == codeSuccess)
				{
					// Outside server selection it frees the account's data and drops the
					// connection; on the server screen it closes the GUIs and goes back to
					// STATUS_LOGIN. Both paths then log in again with the new payload.
					if(gameStatus != STATUS_SELECT_SERVER)
					{
						actorManager.QuitAccountFreeData();
						netManager.CloseConnect();
					}
					else
					{
						guiManager.CloseAllGUI();
						gameStatus = STATUS_LOGIN;
					}
					
					isLoginReturn = true;
					messageHandler.ChannelLogin(Config.CHANNEL_ID.ToString(), Config.ver, Config.packageID, Config.packageCode, infos[2]);
				}
				else //取消
				{
					
				}
			}
			else if(infos[0].Equals("SdkCloseUI"))
			{
				if(int.Parse(infos[1]) == codeSuccess)
				{
					// Returns to the logo screen unless an install is in progress.
					if(gameStatus != STATUS_INSTALL)
					{
						gameStatus = STATUS_LOGO;
					}
				}
				else //取消
				{
					
				}
			}
			//退出
			else if(infos[0].Equals("SdkOp"))
			{
				if(int.Parse(infos[1]) == codeSuccess)
				{
					// Only the "Logout" payload is acted on. It works like an account change, but
					// without a new login, and the logo state is not entered while installing.
					if(infos[2].Equals("Logout"))
					{
						//sdk退出账号
						if(gameStatus != STATUS_SELECT_SERVER)
						{
							actorManager.QuitAccountFreeData();
							netManager.CloseConnect();
						}
						else
						{
							guiManager.CloseAllGUI();
							if(gameStatus != STATUS_INSTALL)
							{
								gameStatus = STATUS_LOGO;
							}
						}
					}
				}
				else //取消
				{
					
				}
			}
			else if(infos[0].Equals("SdkExit"))
			{
				if(int.Parse(infos[1]) == codeSuccess)
				{
					// Only success quits; any other code keeps the game running.
					QuitGame();
				}
				else //取消
				{
					
				}
			}
			else if(infos[0].Equals("SdkShare"))
			{
				if(int.Parse(infos[1]) == codeSuccess)
				{
				}
				else //失败
				{
					// Any code other than 1 is shown to the player as a share failure.
					ShowInfoGUI gui = new ShowInfoGUI(string.Format(S._("分享失败！= {0}"),infos[2]), null);
					guiManager.OpenGUI(gui);
				}
			}
		}
	}
}
