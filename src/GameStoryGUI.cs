/*
 * Shows a story screen in one of three modes: text rows revealed left to right, a timed sequence
 * of pictures that fade into one another, or a bottom dialog bar with a player model on the left,
 * an NPC model on the right, and a sliding face portrait. The constructors build or take a
 * StoryInfo and swap the "Player" and "Target" placeholders in dialog text for real names.
 * initType records which constructor ran and later decides the model setup, how names are
 * restored, and what a screen click does. Init must run before Open, Draw or GUIEvent because it
 * creates gdata and guiRes. Each frame, Action advances the animation state and Draw renders from
 * that state. Clicks go through GUIEvent, and Close calls Free to release textures and models and
 * to restore the placeholders.
 */
using UnityEngine;

public class GameStoryGUI:IGUI   // 游戏剧情界面类
{
    /// <summary>
    /// Label on the Words-mode button; Action replaces it once iCurRow has passed the last of the
    /// seven row rects.
    /// </summary>
    string        strBtnName = S._("跳过");          // 按钮上的文字
    /// <summary>
    /// Used only when initType is 0, both for auto-advancing dialogs in Action and for the
    /// countdown drawn in DrawDialogs.
    /// </summary>
    float         fPerDialogTime    = 6;              // 6秒钟展示一次dialog，然后切换
    /// <summary>
    /// Seconds, counted from fDialogStartTime, over which the face portrait slides down by
    /// facePicMoveLength and fades out.
    /// </summary>
    float         facePicMoveTime   = 3;               // 每次移动头像动画花费3秒进入
    bool          showFace          = true;            // 是否显示头像
    /// <summary>
    /// Set in Init to the height of rects[10], so the portrait moves by one portrait height in
    /// total.
    /// </summary>
    float         facePicMoveLength;                // 头像的移动距离
    /// <summary>
    /// Grows from 0 to facePicMoveLength during the slide and is added to the portrait's y in
    /// DrawDialogs.
    /// </summary>
    float         facePicMoveCurrentLength;        // 当前移动的距离

    /// <summary>
    /// A picture starts fading out once this many seconds of its iTime remain; it is also part of
    /// the fade-out rate.
    /// </summary>
    float         fModifyAlphaTime  = 1;                // 开始修改Alpha值时间
    /// <summary>
    /// Fade-out rate is 1 / (1 + 1.5) = 0.4 alpha per second, so a fully opaque picture takes 2.5 s
    /// to vanish and overlaps the next picture for 1.5 s.
    /// </summary>
    float         fTwoPicOverlappingTime = 1.5f;        // 两张图片叠加的时间
    /// <summary>
    /// Seconds a picture takes to fade in from fPicInitialAlpha to full alpha.
    /// </summary>
    float         fPicAlphaRevertTime    = 2;           // 计算图片正常的alpha值变化

    private GUIResource guiRes;            // gui资源数据
    private GuiData gdata;            // gui绘制数据
    /// <summary>
    /// Static, so other screens can read it; Close sets it together with isJustCloseNPCTalkGUI.
    /// </summary>
    public static float fStoreCloseNPCTalkTime;    // 记录上次NPCGUI 关闭时候的时间      
    /// <summary>
    /// Set to 1–5 by the constructors. It selects the substitution source in ResetDialogInfo, the
    /// model setup in Init, and the click behaviour in GUIEvent.
    /// </summary>
    private int         initType;         // 初始化类型
    /// <summary>
    /// Row being revealed in Words mode; Action increments it each time a row reaches its full
    /// width.
    /// </summary>
    int iCurRow;                                 // 当前正在显示的row
    
    /// <summary>
    /// Seven clip rects whose widths start at 0 and grow in Action, so each row of text appears
    /// from left to right.
    /// </summary>
    Rect[]   rectWords;

    GUIStyle    str22leftStyles;
    
    /// <summary>
    /// Advanced by GUIEvent(1); when it reaches dialogInfos.Length, the screen closes.
    /// </summary>
    int         iDialogIndex;                 // 当前正在播放的Dialogindex
    float       fDialogStartTime;            // Dialog播放开始时间

    /// <summary>
    /// Falls from 1 to 0 over facePicMoveTime and multiplies the portrait's alpha.
    /// </summary>
    float        currentColorRate;            // 当前头像颜色因子

    GameObject playerModel;    // 玩家
    GameObject npcModel;    // npc

    string npcName;     // init传递来的NPC的名字，可能为空(Task，NPCFunction系统没有用传来的)，这里主要用于还原NPC名字(从显示的Target到对应的UnitName) 
    /// <summary>
    /// For initType 4, Init copies this into pre_model_file, and Action then loads it
    /// asynchronously into modelView_2.
    /// </summary>
    string npcModle;    // init传递来的NPC的模型，可能为空(Task，NPCFunction系统没有用传来的)，这里主要用于显示NPC模型

    
    int     iCurPicIndex;        // 当前正在显示的图片Index
    float   fStorePicAppearTime; // 开始显示图片的时刻
    
    Color   cStoreColor;        // 用于储存绘制图片时候的默认颜色
    
    /// <summary>
    /// Not assigned in this class, so it keeps its default of 0: pictures start invisible and fade
    /// in over fPicAlphaRevertTime.
    /// </summary>
    float   fPicInitialAlpha;     // 图片第一次出现的alpha值
    
    
    StoryInfo storyInfo;    // 故事信息

    /// <summary>
    /// Asset currently loaded into modelView_2; Action compares it with pre_model_file every frame.
    /// </summary>
    string model_file;          // 模型文件
    /// <summary>
    /// Asset that should be in modelView_2; a change here makes Action unload model_file and load
    /// the new one.
    /// </summary>
    string pre_model_file;      // 预显示模型文件

    /// <summary>
    /// Left view (rects[1]) holding the copy of the player object.
    /// </summary>
    ModelView modelView_1;
    /// <summary>
    /// Right view (rects[2]) holding the NPC object or the asynchronously loaded model.
    /// </summary>
    ModelView modelView_2;

    /// <summary>
    /// Set in Close and not cleared anywhere in this class.
    /// </summary>
    public static bool isJustCloseNPCTalkGUI = false;   // 判断在一点时间之内是否刚关闭过NPCTalkGui

    /// <summary>
    /// Dialog placeholders are replaced here using Control.npcManager.currentNPC, so the same NPC
    /// must still be current when Free restores them.
    /// </summary>
    public GameStoryGUI( StoryInfo info ) // 由StoryManager调用的构造函数
    {
        initType    =   2;  // 2类表示 StoryManager
        if( info == null ) // 如果传递来的info数据为空，则创建一个新的info，但是不会初始化体内的任何数据
        {
            storyInfo = new StoryInfo();
        }
        else    // 如果info不为空
        {
            storyInfo = info;   // 把info记录下来

            // Only Dialog stories get name substitution; Words and Picture data are used as given.
            if( storyInfo.storyType == EnumStoryType.Dialog && storyInfo.dialogInfos != null )
            {
                for( int i=0;i<storyInfo.dialogInfos.Length; ++i )
                {
                    // CheckContent edits the shared DialogInfo objects in place, which is why Free
                    // later runs ResetDialogInfo on each of them.
                    CheckContent( storyInfo.dialogInfos[i] );   // 检查纹理名字，替换玩家名字、替换Target
                }
            }
        }
    }

    /// <summary>
    /// Builds a single dialog line; with initType 1, a screen click calls HandleFuncUI on the
    /// current NPC and then closes.
    /// </summary>
    public GameStoryGUI( int pos,string strFace,string strName,string strWords  ) // 在游戏开发中如果使用这个构造函数，传递一个Dialog
    {
        initType    = 1;    // 构造函数1类型，但是再初始化是否把自己加到管理器中
        storyInfo   =  new StoryInfo();
        storyInfo.storyType = EnumStoryType.Dialog;
        storyInfo.dialogInfos      = new DialogInfo[1];
        storyInfo.dialogInfos[0]   = new DialogInfo();
        storyInfo.dialogInfos[0].iPosition  =   pos;
        storyInfo.dialogInfos[0].strFace    =   strFace;
        storyInfo.dialogInfos[0].strName    =   strName;
        storyInfo.dialogInfos[0].strWords   =   strWords;
        CheckContent( storyInfo.dialogInfos[0] ); // 检查纹理名字，替换玩家名字、替换Target
    }

    /// <summary>
    /// One line on the right side (position 1) with no face texture ("-1") and the name "Target",
    /// which becomes the current NPC's name if there is one; with initType 3, a click only closes.
    /// </summary>
    public GameStoryGUI( string strWords )
    {
        initType = 3;
        storyInfo = new StoryInfo();
        storyInfo.storyType = EnumStoryType.Dialog;
        storyInfo.dialogInfos      = new DialogInfo[1];
        storyInfo.dialogInfos[0]   = new DialogInfo();
        storyInfo.dialogInfos[0].iPosition  = 1;
        storyInfo.dialogInfos[0].strFace    = "-1";
        storyInfo.dialogInfos[0].strName    = "Target";
        storyInfo.dialogInfos[0].strWords   = strWords;
        CheckContent( storyInfo.dialogInfos[0] ); // 检查纹理名字，替换玩家名字、替换Target
    }

    // 否则，这个构造函数是在Task执行的时候，需要通知客户端播放Dialog而调用的
    public GameStoryGUI( StoryInfo info,string npcName,string npcModle ) // 由StoryManager调用的构造函数
    {
        initType        = 4;
        this.npcName    = npcName;  // 有可能是null的
        this.npcModle   = npcModle;

        if( info == null ) // 如果传递来的info数据为空，则创建一个新的info，但是不会初始化体内的任何数据
        {
            storyInfo = new StoryInfo();
        }
        else    // 如果info不为空
        {
            storyInfo = info;   // 把info记录下来

            if( storyInfo.storyType == EnumStoryType.Dialog && storyInfo.dialogInfos != null )
            {
                for( int i=0;i<storyInfo.dialogInfos.Length; ++i )
                {
                    // CheckContent2 leaves "Target" in place when npcName is null.
                    CheckContent2( storyInfo.dialogInfos[i],npcName );   // 检查纹理名字，替换玩家名字、替换Target
                }
            }
        }
    }

    // 后来加入的函数    
    public GameStoryGUI( string npcName,string content ) // 由StoryManager调用的构造函数
    {
        initType    = 5;
        int position;

        if(npcName.Equals("Player"))
        {
            position =0;
        }
        else
        {
            position =1;
        }
        this.npcName = npcName;
        storyInfo   = new StoryInfo();

        storyInfo.storyType         = EnumStoryType.Dialog;
        storyInfo.dialogInfos       = new DialogInfo[1];
        storyInfo.dialogInfos[0]    = new DialogInfo();
        storyInfo.dialogInfos[0].iPosition  = position;
        storyInfo.dialogInfos[0].strFace    = "-1";
        storyInfo.dialogInfos[0].strName    = npcName;
        storyInfo.dialogInfos[0].strWords   =content;
        // Only "Player" is replaced here; a "Target" in the text stays literal.
        CheckContent3( storyInfo.dialogInfos[0] ); // 检查纹理名字，替换玩家名字
    }

    /// <summary>
    /// Adds the guiRes created by Init, so it must be called after Init.
    /// </summary>
    public void SetGUIResourceList() // 设置需要加载的图片或者其他资源
    {
        Control.guiManager.guiResources.Add( guiRes );
    }

    /// <summary>
    /// Loads the face texture unless strFace is "-1". A name that is exactly "Player" or "Target"
    /// after trimming is replaced, while in the words every occurrence of the substring is
    /// replaced. Example: with player "Hero" and NPC "Elder", "Player, see Target" becomes "Hero,
    /// see Elder".
    /// </summary>
    private void CheckContent( DialogInfo di ) // 检查图片是否正确、替换玩家名字、替换Target
    {
        if( di.strFace != "-1" )
        {
            di.texFace  =   Resource.LoadUI( "Face/" + di.strFace,typeof(Texture2D) );
        }

        if( di.strName.Trim().Equals( "Player" )  )
        {
            di.strName = PlayerManager.player.strName;
        }
        else if(  di.strName.Trim().Equals( "Target" )  && Control.npcManager.currentNPC != null  )
        {
            di.strName = Control.npcManager.currentNPC.name;
        }

        if( di.strWords.Contains( "Player" ) )
        {
            di.strWords = di.strWords.Replace( "Player",PlayerManager.player.strName );
        }

        if( di.strWords.Contains( "Target" ) )
        {
            di.strWords = di.strWords.Replace( "Target",Control.npcManager.currentNPC.name );
        }
    }

    /// <summary>
    /// Same steps as CheckContent, except that "Target" maps to the given npcName, and both Target
    /// replacements are skipped when npcName is null.
    /// </summary>
    private void CheckContent2( DialogInfo di,string npcName ) // 检查图片是否正确、替换玩家名字、替换Target
    {
        if( di.strFace != "-1" )
        {
            di.texFace  =   Resource.LoadUI( "Face/" + di.strFace,typeof(Texture2D) );
        }

        if( di.strName.Trim().Equals( "Player" )  )
        {
            di.strName = PlayerManager.player.strName;
        }
        else if(  di.strName.Trim().Equals( "Target" )  && npcName != null  )
        {
            di.strName = npcName;
        }

        if( di.strWords.Contains( "Player" ) )
        {
            di.strWords = di.strWords.Replace( "Player",PlayerManager.player.strName );
        }

        if( di.strWords.Contains( "Target" )  && npcName != null  )
        {
            di.strWords = di.strWords.Replace( "Target",npcName );
        }
    }
    /// <summary>
    /// Replaces only the player placeholder; the NPC name passed to the fifth constructor is
    /// already real.
    /// </summary>
    private void CheckContent3( DialogInfo di ) // 检查图片是否正确、替换玩家名字
    {
        if( di.strFace != "-1" )
        {
            di.texFace  =   Resource.LoadUI( "Face/" + di.strFace,typeof(Texture2D) );
        }

        if( di.strName.Trim().Equals( "Player" )  )
        {
            di.strName = PlayerManager.player.strName;
        }

        if( di.strWords.Contains( "Player" ) )
        {
            di.strWords = di.strWords.Replace( "Player",PlayerManager.player.strName );
        }
    }



    /// <summary>
    /// Increments the HideAllUI counter, which Close decrements, so each Open needs exactly one
    /// Close.
    /// </summary>
    public void Open() // 由GUIManager调用的打开自己的默认接口
    {
        gdata.isShow                    =   true;
        Control.inputManager.HideJoystickTex( true ); // 隐藏主界面
        Control.fightGUI.HideAllUI      += 1;
        
    }

    public void Close() // 关闭自己的部分
    {
        Control.inputManager.HideJoystickTex( false );  // 显示主界面
        Control.fightGUI.HideAllUI      -= 1;
        // Free sets gdata to null, so Draw stops rendering immediately after Close.
        Free();// 释放自己的数据
        
        
        isJustCloseNPCTalkGUI       = true;
        // Records the time of closing so other code can tell how long ago this screen shut.
        fStoreCloseNPCTalkTime      = Time.time;
    }
    

    /// <summary>
    /// Creates gdata and loads the layout named after the story type. Each layout uses fixed rect
    /// indices: 1–7 and 9 for Words, 2, 3, 9 and 50 for Picture, and 1–5, 7 and 9–12 for Dialog.
    /// </summary>
    public  void Init() // 初始化
    {   
        gdata                       = new GuiData();
        gdata.isShow                = false;
        gdata.id                    = GUIDef.GUI_GameStoryGUI;
        gdata.ForceShowScene        = true;

        string guiName      = string.Empty;

        if( storyInfo != null )
        {
            if( storyInfo.storyType == EnumStoryType.Words ) // 文字
            {   
                guiName                 = "GameStoryGUI_Words";
                guiRes                  = new GUIResource( guiName,true,-1,-1 );
                gdata.x                 = (int)guiRes.ox;
                gdata.y                 = (int)guiRes.oy;
                gdata.width             = guiRes.width;
                gdata.height            = guiRes.height;

                // 初始化 rectWords的值
                rectWords               = new Rect[7];

                rectWords[0].x          = guiRes.rects[1].x;
                rectWords[0].y          = guiRes.rects[1].y;
                rectWords[0].width      = 0;
                rectWords[0].height     = guiRes.rects[1].height;


                rectWords[1].x          = guiRes.rects[2].x;
                rectWords[1].y          = guiRes.rects[2].y;
                rectWords[1].width      = 0;
                rectWords[1].height     = guiRes.rects[2].height;

                rectWords[2].x          = guiRes.rects[3].x;
                rectWords[2].y          = guiRes.rects[3].y;
                rectWords[2].width      = 0;
                rectWords[2].height     = guiRes.rects[3].height;

                rectWords[3].x          = guiRes.rects[4].x;
                rectWords[3].y          = guiRes.rects[4].y;
                rectWords[3].width      = 0;
                rectWords[3].height     = guiRes.rects[4].height;

                rectWords[4].x          = guiRes.rects[5].x;
                rectWords[4].y          = guiRes.rects[5].y;
                rectWords[4].width      = 0;
                rectWords[4].height     = guiRes.rects[5].height;

                rectWords[5].x          = guiRes.rects[6].x;
                rectWords[5].y          = guiRes.rects[6].y;
                rectWords[5].width      = 0;
                rectWords[5].height     = guiRes.rects[6].height;

                rectWords[6].x          = guiRes.rects[7].x;
                rectWords[6].y          = guiRes.rects[7].y;
                rectWords[6].width      = 0;
                rectWords[6].height     = guiRes.rects[7].height;

            }
            else if( storyInfo.storyType == EnumStoryType.Picture ) // 图片
            {
                guiName                 = "GameStoryGUI_Picture";

                guiRes                  = new GUIResource( guiName,true,-1,-1 );
                gdata.x                 = (int)guiRes.ox;
                gdata.y                 = (int)guiRes.oy;
                gdata.width             = guiRes.width;
                gdata.height            = guiRes.height;

                if( storyInfo != null && storyInfo.picAndWordsInfos != null && storyInfo.picAndWordsInfos.Length>0 ) // 如果信息中有记载图片和文字的信息
                {
                    for( int i=0;i<storyInfo.picAndWordsInfos.Length;++i ) // 修改需要显示的图片的颜色,加载图片
                    {   
                        if( storyInfo.picAndWordsInfos[i] == null )
                        { 
                            continue;
                        } // End of if
                        
                        // Each picture's colour is the current GUI colour with alpha scaled by
                        // fPicInitialAlpha (0 here), so every picture starts transparent.
                        storyInfo.picAndWordsInfos[i].cPicColor = new Color( GUI.color.r,GUI.color.g,GUI.color.b,GUI.color.a * fPicInitialAlpha );

                        // 加载图片
                        storyInfo.picAndWordsInfos[i].texPic = Resource.GetIcon( storyInfo.picAndWordsInfos[i].strPic,1,1,false,false );
                    }

                    // Only the first picture is marked visible and its timer started; Action
                    // reveals later pictures one at a time.
                    iCurPicIndex                                        = 0;
                    fStorePicAppearTime                                 = Time.time;

                    cStoreColor                                         = GUI.color; // 只用于记录默认颜色

                    storyInfo.picAndWordsInfos[iCurPicIndex].isPicShow  = true; // 将第一个的 是否显示 信息置为true
                }
            }
            else if( storyInfo.storyType == EnumStoryType.Dialog ) // 对话
            {
                guiName                     = "GameStoryGUI_Dialog";
                guiRes                      = new GUIResource( guiName,true,-1,-1 );
                gdata.x                     = (int)guiRes.ox;
                gdata.y                     = (int)guiRes.oy;
                gdata.width                 = guiRes.width;
                gdata.height                = guiRes.height;

                // This timestamp drives both the portrait animation and the auto-advance
                // countdown.
                fDialogStartTime            = Time.time;    // 记录开始显示第一次对话的时间

                facePicMoveLength              = guiRes.rects[10].height; // 移动的距离就是头像的高度

                modelView_1                 = new ModelView( guiRes.rects[1],null,0.50f,ViewMode.RenderBufferMode,0.7f,512,512,0f );
                modelView_2                 = new ModelView( guiRes.rects[2],null,0.50f,ViewMode.RenderBufferMode,0.7f,512,512,0f );

                // The player object is copied, and the copy's AudioListener is removed so the
                // scene does not gain a second listener.
                playerModel                        = GameObject.Instantiate( PlayerManager.playerGameObject ) as GameObject;
                GameObject.DestroyImmediate( playerModel.GetComponent<AudioListener>() );
                // The copy loops the clip named "daiji1".
                Utils.PlayAniamtion(playerModel,"daiji1",WrapMode.Loop);

                // For initType 4 no NPC object is made here; Action loads the model from
                // pre_model_file into modelView_2.
                if( initType == 4 ) //  如果是策划特殊设定的initType,用于在某个动作时播放Dialog
                {
                    pre_model_file = npcModle;
                }
                else if( initType == 5 )
                {
                    if(npcName.Equals("Player")){
                        npcModel=null;
                    }else{
                        // Uses the scene's own object for that name, not a copy; a "Player" line
                        // leaves the right view empty.
                        npcModel                    = Control.sceneManager.GetUnitGameObjectByName(npcName);
                    }
                }
                else
                {
                    // Copies the current NPC object, loops "jiaotan" on the copy, hides its task
                    // flag, removes its NPCState component, and changes its skin shader.
                    npcModel                        = GameObject.Instantiate( Control.npcManager.currentNPC.npcState.gameObject ) as GameObject;
                    Utils.PlayAniamtion(npcModel,"jiaotan",WrapMode.Loop);
                    npcModel.GetComponent<NPCState>().taskFlag.SetActive(false);
                    GameObject.Destroy( npcModel.GetComponent<NPCState>() );
                    Utils.ChangeCharacterSkinShader(npcModel);
                }

                modelView_1.SetModel( playerModel );
                // Under initType 4, modelView_2 is filled later by ModelLoadReq.OnAssetLoad.
                if( initType != 4 ) 
                {
                    modelView_2.SetModel( npcModel );
                }
                
            }
        }

        #region 初始化字体

        // Style for the rows in DrawWords; rows use a size 24 font, matching the width maths in
        // Action.
        str22leftStyles = new GUIStyle();
        str22leftStyles.font = CommonFont.commonFont;
        str22leftStyles.fontSize = CommonFont.Size24;
        str22leftStyles.alignment = TextAnchor.MiddleLeft;
        str22leftStyles.wordWrap  = false;
        str22leftStyles.normal.textColor = Color.white;
        #endregion

        if( InputManager.moveJoystick != null)
        {
            // Resets the move joystick and hides the joystick object while the story plays; Free
            // makes it visible again.
            InputManager.moveJoystick.ResetJoystick();
        }

        if(InputManager.joySticks != null )
        {
            InputManager.joySticks.SetActive(false);
        }
    }

    /// <summary>
    /// Releases what Init and the constructors set up. storyInfo is always non-null here because
    /// every constructor assigns it.
    /// </summary>
    void Free()
    {
        gdata = null;
        
        if( guiRes != null )
        {
            guiRes.Free();
            guiRes  = null;
        }
        
        str22leftStyles = null;

        // Only dialog stories own copied models and changed text, so only they restore their
        // entries and destroy playerModel and npcModel. Picture stories instead release the icons they loaded
        // by name.
        if( storyInfo.storyType == EnumStoryType.Dialog && storyInfo.dialogInfos != null )       // 如果对话系统持有的纹理需要自己释放(对话系统传进来的数据持有的纹理并不属于策划表，所以无法被Preload和unLoad)
        {   
            for( int i=0;i<storyInfo.dialogInfos.Length; ++i )
            {
                // Restores "Player" and "Target" in the shared DialogInfo objects so the same data
                // can be shown again later with fresh names.
                ResetDialogInfo( storyInfo.dialogInfos[i] );    // 确保在创建的时候被替换的的Target、Player都被还原
            }

            if( playerModel != null )
            {
                // DestroyImmediate removes the model objects in this frame instead of at the end
                // of the frame.
                GameObject.DestroyImmediate( playerModel );
            }

            if( npcModel != null )
            {
                GameObject.DestroyImmediate( npcModel );
            }
        }
        else if( storyInfo.storyType == EnumStoryType.Picture ) // 图片系统需要自己释放图片数据
        {
            if( storyInfo != null && storyInfo.picAndWordsInfos != null )
            {
                for( int i=0;i<storyInfo.picAndWordsInfos.Length;++i ) // 释放加载的图片
                {   
                    if( storyInfo.picAndWordsInfos[i] == null )
                    { 
                        continue;
                    } // End of if
                
                    Resource.FreeIcon( storyInfo.picAndWordsInfos[i].strPic );
                }
            }
        }

        // The views are freed for every story type, and they exist only when Init took the Dialog
        // branch.
        if( modelView_1 != null )
        {
            modelView_1.Free();
        }
        if( modelView_2 != null )
        {
            modelView_2.Free();
        }

        // Reverses the SetActive(false) done at the end of Init.
        if(InputManager.joySticks != null )
        {
            InputManager.joySticks.SetActive(true);
        }
    }

    /// <summary>
    /// Undoes the CheckContent substitutions. A name equal to the player's name becomes "Player",
    /// otherwise a name equal to the NPC name becomes "Target"; in the words, every occurrence of
    /// each name is turned back. Example: "Hero, see Elder" returns to "Player, see Target".
    /// </summary>
    void ResetDialogInfo( DialogInfo di )
    {
        if( di.strFace != null )
        {
            Resources.UnloadAsset( di.texFace );
            di.texFace  = null;
        }

        // initType 4 restores names from npcName; every other type uses the NPC that is current
        // now.
        if( initType == 4 )
        {
            if( di.strName.Equals( PlayerManager.player.strName ) )
            {
                di.strName = "Player";
            }
            else if( npcName != null && di.strName.Equals( npcName ) )
            {
                di.strName = "Target";
            }
        }
        else
        {
            if( di.strName.Equals( PlayerManager.player.strName ) )
            {
                di.strName = "Player";
            }
            else if( Control.npcManager.currentNPC != null && di.strName.Equals( Control.npcManager.currentNPC.name ) )
            {
                di.strName = "Target";
            }
        }

        // This replaces every occurrence of the player's name, including ones that were already in
        // the text before substitution.
        if( di.strWords.Contains( PlayerManager.player.strName ) ) // 如果对话系统传过来的信息中含有玩家的名字，就换成玩家
        {
            di.strWords = di.strWords.Replace( PlayerManager.player.strName ,"Player" );
        }

        if( initType == 4 )
        {
            if( npcName != null &&  di.strWords.Contains( npcName ) ) // 如果对话系统传过来的信息中含有NPC的名字，就换成Target
            {
                di.strWords = di.strWords.Replace( npcName, "Target" );
            }
        }
        else
        {
            if( Control.npcManager.currentNPC != null && di.strWords.Contains( Control.npcManager.currentNPC.name ) ) // 如果对话系统传过来的信息中含有NPC的名字，就换成Target
            {
                di.strWords = di.strWords.Replace( Control.npcManager.currentNPC.name,"Target" );
            }
        }
    }

    /// <summary>
    /// Runs every frame and advances only state; drawing happens in Draw, which reads the widths,
    /// alphas and offsets set here.
    /// </summary>
    public void Action() // 动作逻辑
    {
        if( storyInfo == null )
        {
            return;
        }

        // Auto-advance runs only when initType is 0: every fPerDialogTime seconds it triggers the
        // same path as a screen click.
        if( storyInfo.storyType == EnumStoryType.Dialog && (Time.time - fDialogStartTime) > fPerDialogTime && iDialogIndex<storyInfo.dialogInfos.Length && initType == 0 ) 
        {   
            // 如果是对话，则每隔一段时间就播放下一个对话，该功能是目前仅仅在播放Guid的时候，用于详细解释当前游戏操作的一个动画表情对话系统
            // 但是这个功能有一个弊端，就是需要在一定时间内完成客户端向服务器的通讯确保服务器广播所有位置的玩家看到同一操作
            fDialogStartTime = Time.time;

            GUIEvent( 1 ); // 执行自动下一个操作
        } // End of if

        if( storyInfo.storyType == EnumStoryType.Words  )  // 如果是播放文字动画，则一定是播放完一行之后再播放下一行，一行播放完之后就显示播放下一行的button
        {
            // Reveals only one row at a time, and only while iCurRow is within both the text rows
            // and the seven rects.
            if( storyInfo.wordsInfos != null && iCurRow < storyInfo.wordsInfos.Length && iCurRow < rectWords.Length )
            {
                // The target width assumes each character is Size24 pixels wide, and the width
                // grows by ten characters' worth per second. Example: a 12-character row reaches
                // 12 × Size24 in 1.2 s.
                if( rectWords[iCurRow].width < storyInfo.wordsInfos[iCurRow].Length * CommonFont.Size24)
                {
                    rectWords[iCurRow].width += Time.deltaTime * CommonFont.Size24 * 10;
                }
                else
                {
                    // Clamps the width to the exact target before moving to the next row, so no
                    // row is left partly revealed.
                    rectWords[iCurRow].width = storyInfo.wordsInfos[iCurRow].Length * CommonFont.Size24;
                    
                    ++iCurRow;
                    
                    if( iCurRow == rectWords.Length )
                    {
                        strBtnName = S._("开始");
                    }
                }
            }
            
        }
        else if( storyInfo.storyType == EnumStoryType.Picture ) // 如果是播放图片动画
        {
            // Stops once the index has run past the array or points at a null entry.
            if( storyInfo.picAndWordsInfos == null || iCurPicIndex + 1 > storyInfo.picAndWordsInfos.Length || storyInfo.picAndWordsInfos[iCurPicIndex] == null)
            {
                return;
            }

            // 判断当前是否到达了需要显示下一张图片的时刻
            if( (Time.time - fStorePicAppearTime) >= storyInfo.picAndWordsInfos[iCurPicIndex].iTime )
            {
                fStorePicAppearTime = Time.time;

                if( storyInfo.picAndWordsInfos[iCurPicIndex].iTime != -1 ) // 如果最后一张图片的时间不等于-1，则继续播放
                {
                    ++iCurPicIndex; // 修改播放索引 
                    // The index may now equal Length; in that case this frame stops here, and the
                    // early return at the top catches it in later frames.
                    if( iCurPicIndex < storyInfo.picAndWordsInfos.Length )
                    {                    
                        storyInfo.picAndWordsInfos[iCurPicIndex].isPicShow = true;
                    }
                    else
                    {
                        return;
                    }
                }    
            }

            // 判断是否达到了修改alpha值的信息
            if( storyInfo.picAndWordsInfos[iCurPicIndex].iTime - (Time.time - fStorePicAppearTime) <= fModifyAlphaTime 
                && storyInfo.picAndWordsInfos[iCurPicIndex].iTime != -1 
                && storyInfo.picAndWordsInfos[iCurPicIndex].isModifyAlpha == false )
            {
                storyInfo.picAndWordsInfos[iCurPicIndex].isModifyAlpha = true;
            }

            // 执行显示下一张图片的代码
            if( storyInfo.picAndWordsInfos[iCurPicIndex].isPicShow && 
                !storyInfo.picAndWordsInfos[iCurPicIndex].isModifyAlpha && 
                storyInfo.picAndWordsInfos[iCurPicIndex].cPicColor.a < 1.0 )
            {
                storyInfo.picAndWordsInfos[iCurPicIndex].cPicColor.a += Time.deltaTime * ( ( 1.0f - fPicInitialAlpha ) / fPicAlphaRevertTime  );
            }

            // 执行修改alpha代码
            for( int i=0;i<storyInfo.picAndWordsInfos.Length;++i ) // 修改需要显示的图片的颜色
            {   
                if( storyInfo.picAndWordsInfos[i] == null || storyInfo.picAndWordsInfos[i].isModifyAlpha == false )
                { 
                    continue;
                } // End of if
                
                if( storyInfo.picAndWordsInfos[i].cPicColor.a > 0 )
                {
                    storyInfo.picAndWordsInfos[i].cPicColor.a -= Time.deltaTime * (1.0f / (fModifyAlphaTime + fTwoPicOverlappingTime));
                }
                else
                {
                    // Once its alpha reaches 0, a picture is hidden and its fade flag cleared, so
                    // DrawPictures skips it from then on.
                    storyInfo.picAndWordsInfos[i].cPicColor.a = 0;
                    storyInfo.picAndWordsInfos[i].isModifyAlpha = false;
                    storyInfo.picAndWordsInfos[i].isPicShow = false;
                }
            }



        } // End of else if
        else if( storyInfo.storyType == EnumStoryType.Dialog ) // 则开始绘制dialog的box了
        {
            // 处理头像动画
            float endTime = facePicMoveTime - Time.time + fDialogStartTime;

            if( endTime > 0 ) // 如果动画时间还没到
            {
                currentColorRate            = endTime / facePicMoveTime;
                facePicMoveCurrentLength    = facePicMoveLength * ( 1.0f - endTime / facePicMoveTime);
            }
            else // 如果时间用完之后，就应该不显示头像区域了
            {       
                // After the animation, the portrait is hidden until GUIEvent sets showFace again
                // for the next line.
                if( showFace == true )
                {
                    showFace = false;
                    facePicMoveCurrentLength = 0;
                }
            }

            // Keeps modelView_2 in step with pre_model_file: it loads when a file is wanted and
            // none is loaded, unloads when none is wanted, and swaps when the two names differ.
            if( model_file == null )
            {
                if( pre_model_file != null )
                {
                    model_file = pre_model_file;
                    AssetManager.Instance.LoadAsset( new ModelLoadReq( model_file, modelView_2 ), null );
                }
            }
            else
            {
                if( pre_model_file == null )
                {
                    // Destroys the object that SetModel returns when the view is cleared, then
                    // releases the asset.
                    GameObject.DestroyImmediate( modelView_2.SetModel( null ) );
                    AssetManager.Instance.UnLoadAsset( model_file, false );
                    model_file = null;
                }
                else if( model_file.Equals( pre_model_file ) == false )
                {
                    GameObject.DestroyImmediate( modelView_2.SetModel( null ) );
                    AssetManager.Instance.UnLoadAsset( model_file, false );
                    model_file = pre_model_file;
                    AssetManager.Instance.LoadAsset( new ModelLoadReq( model_file, modelView_2 ), null );
                }
            }

            // Both views are updated every frame in Dialog mode, whichever side is speaking.
            if( modelView_1 != null )
            {
                modelView_1.Update();
            }

            if( modelView_2 != null )
            {
                modelView_2.Update();
            }
        }
    }

    /// <summary>
    /// Load callback that places a loaded model into a given view; a failed load leaves the view
    /// empty.
    /// </summary>
    private class ModelLoadReq : IAssetEvent
    {
        private string dropProp;

        private ModelView view;

        public ModelLoadReq( string dropProp,ModelView view )
            : base( dropProp )
        {
            this.view = view;
            this.dropProp = dropProp;
        }

        public override bool OnAssetLoad( Asset asset )
        {
            // Instantiates the loaded main asset, then sets the same animation and shader that
            // Init uses for copied NPCs.
            GameObject obj = GameObject.Instantiate( asset.main_asset ) as GameObject;

            view.SetModel( obj );
            Utils.PlayAniamtion( obj, "jiaotan", WrapMode.Loop );

            Utils.ChangeCharacterSkinShader( obj );
            return true;
        }

        public override void OnAssetLoadFailed( string error )
        {

        }
    }

    /// <summary>
    /// gdata is null after Free, so nothing is drawn once the screen has closed.
    /// </summary>
    public void Draw() // 绘制自己的界面
    {
        if( gdata != null && gdata.isShow )
        {
            ShowMainWindow( gdata.id );
        }
    }

    void ShowMainWindow(int windowID)
    {
        if( storyInfo == null ) // 理论上不可能
        {
            return;
        }

        // Words and Picture modes darken the whole screen and draw their group at the layout
        // position.
        if( storyInfo.storyType == EnumStoryType.Words ) // 如果是显示文字，则放在中间
        {
            GUI.DrawTexture( new Rect( 0,0,Screen.width,Screen.height ),CommonTexture2.RGBTex[3] );
            GUI.BeginGroup( new Rect( gdata.x,gdata.y,gdata.width,gdata.height )  );

            DrawWords();

            GUI.EndGroup();
        }
        else if( storyInfo.storyType == EnumStoryType.Picture ) // 如果是图片
        {
            GUI.DrawTexture( new Rect( 0,0,Screen.width,Screen.height ),CommonTexture2.RGBTex[3] );
            GUI.BeginGroup( new Rect( gdata.x,gdata.y,gdata.width,gdata.height )  );

            DrawPictures();

            GUI.EndGroup();
        }
        else if( storyInfo.storyType == EnumStoryType.Dialog ) // 否则，在底部绘制
        {
            // Dialog mode draws the bar image rects[12] along the bottom edge and pins the group
            // to Screen.height - gdata.height, ignoring the layout's y.
            GUI.DrawTexture( new Rect( 0,Screen.height-guiRes.rects[12].height,Screen.width,guiRes.rects[12].height ),guiRes.images[12] );

            GUI.BeginGroup( new Rect( gdata.x,Screen.height-gdata.height,gdata.width,gdata.height )  );
            DrawDialogs();
            GUI.EndGroup();
        }
    }

    #region 绘制相关

    /// <summary>
    /// Each row is drawn inside its own group, so the growing group width clips the label and
    /// reveals the text gradually; rows past the seventh are skipped.
    /// </summary>
    void DrawWords()
    {
        if( storyInfo.wordsInfos != null ) // 反复绘制Label
        {
            for( int i=0;i<storyInfo.wordsInfos.Length;++i ) // 绘制多个Words，如果数量超出范围则不管它
            {
                if( i >= rectWords.Length  )
                {
                    continue;
                }
                GUI.BeginGroup( rectWords[i] );
                GUI.Label( new Rect( 0,0,rectWords[i].width,rectWords[i].height),storyInfo.wordsInfos[i],str22leftStyles );
                GUI.EndGroup();
            }
        }

        // Draws a flashing button image, then a label offset by one pixel in a second style, then
        // the same label at the true position on top.
        Graphics.DrawFlashTexture( guiRes.rects[9],guiRes.images[9],3 );
        GUI.Label( new Rect( guiRes.rects[9].x + 1, guiRes.rects[9].y + 1, guiRes.rects[9].width, guiRes.rects[9].height ), strBtnName, CommonText.str22middleStyles[10] );
        GUI.Label( guiRes.rects[9], strBtnName, CommonText.str22middleStyles[2] );
        
        // An invisible button over rects[9] catches the click; in Words mode, GUIEvent(0) closes
        // the screen.
        if( GUI.Button( guiRes.rects[9],string.Empty,GUIStyle.none ) ) // 绘制文字开始
        {
            GUIEvent( 0 );
            return;
        }



    }
    /// <summary>
    /// Loops from last to first, so lower indices are drawn later and appear on top: an older
    /// picture fading out stays above the newer one fading in.
    /// </summary>
    void DrawPictures()
    {
        if( storyInfo.picAndWordsInfos == null )
        {
            return;
        }

        for( int i=storyInfo.picAndWordsInfos.Length-1;i>=0;--i ) // 每个都绘制，绘制必须在isPicShow为true的情况下才绘制，并且需要考虑绘制顺序
        {
            if( storyInfo.picAndWordsInfos[i] == null || storyInfo.picAndWordsInfos[i].texPic == null || storyInfo.picAndWordsInfos[i].isPicShow == false )
            {
                continue;
            }

            // Every picture except the last shows a skip button at rects[50]; the last shows a
            // flashing start button at rects[9]. Both close through GUIEvent(0).
            if( i < storyInfo.picAndWordsInfos.Length - 1  )
            {
                GUI.color = storyInfo.picAndWordsInfos[i].cPicColor;

                if( storyInfo.picAndWordsInfos[i].texPic != null )
                {
                    GUI.DrawTexture( guiRes.rects[3], storyInfo.picAndWordsInfos[i].texPic );
                }
                GUI.Label( new Rect( guiRes.rects[2].x + 1, guiRes.rects[2].y + 1, guiRes.rects[2].width, guiRes.rects[2].height ),
                storyInfo.picAndWordsInfos[i].strWords, CommonText.str22middleStyles[11] );
                GUI.Label( guiRes.rects[2], storyInfo.picAndWordsInfos[i].strWords,CommonText.str22middleStyles[2] );
                // Restores the default colour so the tint of this picture does not carry into
                // later draws.
                GUI.color = cStoreColor;

                if( MyGUI.Button( guiRes.rects[50],S._("跳过"),CommonStyle.buttonStyle,CommonText.outLineColors[1] ) )
                {
                    GUIEvent(0);
                    return;
                }
            }

            if( i == storyInfo.picAndWordsInfos.Length - 1 )
            {
                GUI.color = storyInfo.picAndWordsInfos[i].cPicColor;

                if( storyInfo.picAndWordsInfos[i].texPic != null )
                {
                    GUI.DrawTexture( guiRes.rects[3], storyInfo.picAndWordsInfos[i].texPic );
                }
                GUI.Label( new Rect( guiRes.rects[2].x + 1, guiRes.rects[2].y + 1, guiRes.rects[2].width, guiRes.rects[2].height ), 
                storyInfo.picAndWordsInfos[i].strWords, CommonText.str22middleStyles[11] );
                GUI.Label(  guiRes.rects[2], storyInfo.picAndWordsInfos[i].strWords, CommonText.str22middleStyles[2] );

                Graphics.DrawFlashTexture( guiRes.rects[9],guiRes.images[9],3 );
                GUI.Label( new Rect( guiRes.rects[9].x + 1, guiRes.rects[9].y + 1, guiRes.rects[9].width, guiRes.rects[9].height ),S._("征战"), CommonText.str22middleStyles[11] );
                GUI.Label( guiRes.rects[9],S._("征战"),CommonText.str22middleStyles[2] );

                if( GUI.Button( guiRes.rects[9], string.Empty, GUIStyle.none ) ) // 绘制文字开始
                {
                    GUIEvent( 0 );
                    return;
                } // End of if
                GUI.color = cStoreColor;
            }
        }

        
    }
    /// <summary>
    /// Position 0 shows the left view and the portrait at rects[11]; any other position shows the
    /// right view and the portrait at rects[7]. Name and words share rects[5] and rects[3].
    /// </summary>
    void DrawDialogs()
    {  
        if( storyInfo.dialogInfos != null && iDialogIndex < storyInfo.dialogInfos.Length && storyInfo.dialogInfos[iDialogIndex] != null )
        {
            if( storyInfo.dialogInfos[iDialogIndex].iPosition == 0 )
            {
                modelView_1.Show();
                if( modelView_1.RenderTarget )
                {
                    GUI.DrawTexture( guiRes.rects[1], modelView_1.RenderTarget );
                }
                
                if( storyInfo.dialogInfos[iDialogIndex].texFace != null && showFace == true ) // 绘制左上方的头像picture
                {
                    Color originalColor  = GUI.color;
                    // Multiplies the portrait's alpha by currentColorRate, so it fades out while
                    // sliding down.
                    GUI.color            = new Color( originalColor.r,originalColor.g,originalColor.b,originalColor.a * currentColorRate );

                    GUI.DrawTexture( new Rect( guiRes.rects[11].x,guiRes.rects[11].y + facePicMoveCurrentLength,guiRes.rects[11].width,guiRes.rects[11].height ),storyInfo.dialogInfos[iDialogIndex].texFace );
                    
                    GUI.color            = originalColor;
                }

                MyGUI.Label( guiRes.rects[5],storyInfo.dialogInfos[iDialogIndex].strName, CommonText.str24leftStyles[0], 1, default(Color) );


                GUI.Label( guiRes.rects[3],storyInfo.dialogInfos[iDialogIndex].strWords,CommonText.str22leftStyles[0] );

            }
            else
            {
                modelView_2.Show();
                if( modelView_2.RenderTarget )
                {
                    GUI.DrawTexture( guiRes.rects[2], modelView_2.RenderTarget );
                }
                
                if( storyInfo.dialogInfos[iDialogIndex].texFace != null && showFace == true  ) // 绘制右上方的头像picture
                {
                    Color originalColor  = GUI.color;
                    GUI.color            = new Color( originalColor.r,originalColor.g,originalColor.b,originalColor.a * currentColorRate );
                    
                    GUI.DrawTexture( new Rect( guiRes.rects[7].x,guiRes.rects[7].y + facePicMoveCurrentLength,guiRes.rects[7].width,guiRes.rects[7].height ),storyInfo.dialogInfos[iDialogIndex].texFace );

                    GUI.color            = originalColor;
                }

                MyGUI.Label( guiRes.rects[5],storyInfo.dialogInfos[iDialogIndex].strName, CommonText.str24leftStyles[0], 1, default(Color) );
                GUI.Label( guiRes.rects[3],storyInfo.dialogInfos[iDialogIndex].strWords,CommonText.str22leftStyles[0] );


            }
            
        }
        Graphics.DrawFlashTexture( guiRes.rects[4], guiRes.images[4], 3 ); // 绘制点击继续button

        // Example countdown: with 6 s per dialog and 2.3 s elapsed, (int)3.7 shows 3.
        if( initType == 0 )
        {
            GUI.Label( guiRes.rects[9], string.Format( S._("点击继续({0}s)"),(int)(fPerDialogTime + fDialogStartTime - Time.time) ),CommonText.str18leftStyles[10] );
        }
        else
        {
            GUI.Label( guiRes.rects[9], S._("点击继续"),CommonText.str18leftStyles[10] );
        }
        

        // The whole bottom bar is an invisible click area that sends GUIEvent(1), the screen-click
        // path.
        if( GUI.Button( guiRes.rects[12], string.Empty, GUIStyle.none ) ) // 绘制文字开始
        {
            GUIEvent( 1 );
            return;
        } // End of if
    
    }
    
    #endregion


    public void DrawHintBox (Rect targetposition, bool showme ,HintType type) // 剧情界面不需要绘制Hint
    {
        
    }

    public GuiData GetGUIData() // 返回自己的绘制数据
    {
        return gdata;
    }

    /// <summary>
    /// Always 0, since this screen keeps no menu position.
    /// </summary>
    public int CurrentClickButton() // 用于在菜单系统中，记录当前的菜单位置
    {
        return 0;
    }

    /// <summary>
    /// Event 0 is a button press and event 1 is a screen click. The type is stored in the GUI
    /// manager before the focus and input checks, so it is recorded even when the event is ignored.
    /// </summary>
    public void GUIEvent( int eventType )
    {
        Control.guiManager.currentGUIEventType = eventType;

        if( gdata.isFocus == false || Control.inputManager.GetState() == false )
        {
            return;
        }

        // 事件类型描述:  0表示按钮点击，1表示屏幕点击，就下一屏
        if( eventType == 0 && storyInfo.storyType != EnumStoryType.Dialog  ) // 如果是文字或者图片的点击事件
        {
			Control.guiManager.CloseGUI(GUIDef.GUI_GameStoryGUI);

        }
        else if( eventType == 1 ) // 点击空白区域
        {
            Control.audioManager.PlaySound( "yx_ui_dianji", 0f, 0f );

            // Types 0, 2, 4 and 5 step through the lines. After the last one they close, tell the
            // story manager the talk finished, and, for types 0 and 2 only, report the pending
            // task event if taskid is not -1.
            if( initType == 0 || initType == 2 || initType == 4 || initType == 5 ) // 如果是任务剧情、StoryManager、或者NPC剧情，Task系统
            {
                ++iDialogIndex;
                fDialogStartTime = Time.time;
                if( iDialogIndex >= storyInfo.dialogInfos.Length  )// 如果播放完毕，则关闭自己
                {
                    Control.guiManager.CloseGUI(GUIDef.GUI_GameStoryGUI);

                    Control.storyManager.SetFinishStatus( StoryCommand.FINISH_TALK ); // 通知Story播放完全
                    
                    if( initType != 4 && initType != 5 ) //如果不是执行Task才会到达的部分
                    {
                        if( Control.npcManager.taskid != -1 ) // 设置Task完成情况
                        {
                            Control.taskManager.TaskEventState( true,Control.npcManager.taskid,(byte)Control.npcManager.taskEventIndex, 1, string.Empty, null ); // 设置任务状态
                            Control.npcManager.ResetTrackNPCFromTask(); // 移除追踪NPCDisplayID信息
                        }
                    }
                } // End of if
                else // 否则开始播放下一个对话
                {   
                    // Restarts the portrait slide for the next line; fDialogStartTime was already
                    // reset above.
                    showFace = true;
                    facePicMoveCurrentLength = 0;
                }
            }
            else if( initType == 1 ) // 如果是NPC剧情
            {
                // For initType 1, a click opens the current NPC's function UI, if there is an NPC,
                // and closes this screen.
                if( Control.npcManager.currentNPC != null )
                {
                    Control.npcManager.currentNPC.HandleFuncUI();
                }

                Control.guiManager.CloseGUI(GUIDef.GUI_GameStoryGUI);
            }
            else if( initType == 3 ) // 如果是NPC头顶冒泡信息
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_GameStoryGUI); // 目前点击NPC头顶冒泡信息不做处理
            }
        }
    }

    /// <summary>
    /// Sets the focus flag that GUIEvent checks; while it is false, every click is ignored.
    /// </summary>
    public void SetFoucs( bool ok )
    {
        gdata.isFocus = ok;
    }
}
