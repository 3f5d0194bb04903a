/*
 * Runs a lottery window with 24 reward slots, a dice animation, a monster model drawn into a
 * render texture and a highlight frame that travels from slot to slot. A button press goes through
 * GUIEvent, which checks focus, input state, isGUIEnable and the guide manager before acting.
 * GetStart then sends the lottery request and clears the result and wait flags, and
 * UpdateLuckyLottery is later handed the outcome. Action, run each frame, waits for the minimum
 * roll time and the result, then moves the frame itself for a single draw or lets DrawRunningFram
 * cycle it for a ten-draw; on arrival it flies the prize icon and either starts the next automatic
 * draw or unlocks the buttons. Init must run before Draw, and all store state is read from the
 * static data on BusinessManager.
 */
using UnityEngine;

public class LuckyStoreGUI : IGUI
{

    private GUIResource guiRes;       //界面资源
    private GuiData gdata;            //界面数据
    private ModelView modelView;    //图片
    private GameObject monster;        //怪物
    /// <summary>
    /// Slot i is the box for stop position i + 1, because luckyStoreBaseData.iCurStopLuckyPos and
    /// iCurLightPos count from 1.
    /// </summary>
    private Rect[] rectLuckyRewards;    //奖品的背景框
    private Rect[] rectLuckyRewardNames;    //奖品的名字
    private bool isSelectDiamond;               //是否选择钻石
    private Texture2D texSelect;          //选中图
    private Texture2D texUnSelect;        //未选中图
    private bool isJumpAction;                  //跳过动画
    private GUIStyle packageBtStyle;            //背包按钮样式
    private int iSelectPropsID;                 //选择的道具
    /// <summary>
    /// Both shaking bounds are 1-based slot positions, and the range may wrap so that
    /// iMinShakingPos is greater than iMaxShakingPos (for example 23 to 4).
    /// </summary>
    private int iMinShakingPos;                 //滚动范围起点
    private int iMaxShakingPos;                 //滚动范围终点
    private float fBeginFlyTime;                //图标开始飞行时间
    private bool isIconoFlying;                 //图标是否在飞行
    private Texture2D[] texLuckySZ;             //骰子点数图
    private Texture2D[] texLuckySZgif;          //骰子转动图
    private bool isStartMoveRollPoint;    //开始滚动框
    private float fRunningFramStartTime;        //滚动框上次移动时间
    private bool isFlashing;                    //背包按钮是否在闪烁
    private float fStartFlashTime;              //闪烁已经过去的时间
    /// <summary>
    /// Sizes both rect arrays and is the wrap point for the shaking range in GUIEvent case 4.
    /// </summary>
    private int iLuckyRewardCount = 24;         //奖品个数
    private Props stopPosProps = new Props();
    /// <summary>
    /// Delay between the frame reaching its target and the next automatic draw. ShowWindow rewrites
    /// it every frame: 0.2 s when skipping animations, 0.5 s otherwise.
    /// </summary>
    private float fWaitFlyTime_Auto = 0.5f;
    /// <summary>
    /// Delay after a single draw reaches its target before the draw buttons unlock again.
    /// </summary>
    private float fIconFlyTime = 1.5f;
    /// <summary>
    /// Starts true so that the slot at the current stop position is flashed as soon as the window
    /// opens.
    /// </summary>
    private bool isFramRunToTheTarget = true;   //滚动框是否已到达目标
    /// <summary>
    /// DrawRunningFram rewrites this each frame: 0.02 s in ten-draw or skip mode, 0.3 s for a
    /// normal single draw. Action also uses it for single-draw stepping.
    /// </summary>
    private float fRunningFramTimeSpace = 0.3f; //滚动框移动间隔
    /// <summary>
    /// Valid values are 1 to 24; any other value makes DrawRunningFram draw no frame.
    /// </summary>
    private int iCurLightPos = 1;                       //当前闪光位置
    /// <summary>
    /// With fFlashSpace at 0.15 s, the 0.75 s blink splits into five 0.15 s phases.
    /// </summary>
    private float fFlashTime = 0.75f;
    private float fFlashSpace = 0.15f;

    public LuckyStoreGUI()
    {

    }

    /*界面资源加入资源管理器*/
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }

    public void Init()
    {
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = GUIDef.GUI_LuckyStoreGUI;

        // The window rectangle in gdata is copied from the loaded resource, so the layout is
        // defined entirely by the "LuckyStoreGUI" resource.
        this.guiRes = new GUIResource("LuckyStoreGUI", true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // normal and onNormal share the same "up" texture. FlashTheBtnName makes the button blink
        // by swapping normal.background between the active and onNormal textures.
        packageBtStyle = new GUIStyle();
        packageBtStyle.normal.textColor = CommonText.textColors[0];
        packageBtStyle.normal.background = Resource.LoadUI("ui_anniu23_up", typeof(Texture2D));
        packageBtStyle.active.textColor = CommonText.textColors[12];
        packageBtStyle.active.background = Resource.LoadUI("ui_anniu23_down", typeof(Texture2D));
        packageBtStyle.onNormal.textColor = CommonText.textColors[12];
        packageBtStyle.onNormal.background = Resource.LoadUI("ui_anniu23_up", typeof(Texture2D));
        packageBtStyle.alignment = TextAnchor.MiddleCenter;
        packageBtStyle.font = CommonFont.commonFont;
        packageBtStyle.fontSize = CommonFont.Size20;

        // These two images serve as the checked and unchecked marks for every check box in the
        // window (skip animation, diamond and item choice).
        this.texSelect = guiRes.images[44];
        this.texUnSelect = guiRes.images[45];

        strLuckyTips = S._("正在拼命为您夺取宝物！请耐心等待.");
        strLuckyDes = string.Format(S._("传说在<龙渊古地>的地下深处，有一只世代守护着星界宝库的吞天神兽。\n\n若想获得当中的宝物，必须使用[<color={0}>幸运币</color>]或[<color={1}>钻石</color>]驱使神兽进行夺宝。\n\n每次夺宝成功可能会额外获得幸运值，幸运暴击时幸运值将翻倍！当幸运值爆满时，将激活幸运宝箱获得丰厚奖励！"),
            CommonText.strTextColors[3],
            CommonText.strTextColors[4]);

        // The highlight walks through this array in index order, so the order of resource rect
        // indices listed here sets the path the frame takes around the board.
        rectLuckyRewards = new Rect[iLuckyRewardCount];
        rectLuckyRewards[0] = guiRes.rects[17];
        rectLuckyRewards[1] = guiRes.rects[19];
        rectLuckyRewards[2] = guiRes.rects[20];
        rectLuckyRewards[3] = guiRes.rects[21];
        rectLuckyRewards[4] = guiRes.rects[22];
        rectLuckyRewards[5] = guiRes.rects[23];
        rectLuckyRewards[6] = guiRes.rects[24];
        rectLuckyRewards[7] = guiRes.rects[58];
        rectLuckyRewards[8] = guiRes.rects[29];
        rectLuckyRewards[9] = guiRes.rects[30];
        rectLuckyRewards[10] = guiRes.rects[31];
        rectLuckyRewards[11] = guiRes.rects[59];
        rectLuckyRewards[12] = guiRes.rects[60];
        rectLuckyRewards[13] = guiRes.rects[38];
        rectLuckyRewards[14] = guiRes.rects[37];
        rectLuckyRewards[15] = guiRes.rects[36];
        rectLuckyRewards[16] = guiRes.rects[35];
        rectLuckyRewards[17] = guiRes.rects[34];
        rectLuckyRewards[18] = guiRes.rects[33];
        rectLuckyRewards[19] = guiRes.rects[46];
        rectLuckyRewards[20] = guiRes.rects[32];
        rectLuckyRewards[21] = guiRes.rects[27];
        rectLuckyRewards[22] = guiRes.rects[26];
        rectLuckyRewards[23] = guiRes.rects[25];

        rectLuckyRewardNames = new Rect[iLuckyRewardCount];
        for (int i = 0; i < iLuckyRewardCount; i++)
        {
            // The name strip sits 26 scaled pixels above the bottom of the slot box and is 20
            // scaled pixels tall. For a slot at y = 100 with height 80 and scaleY 1, the strip is
            // at y = 154.
            rectLuckyRewardNames[i] = new Rect(rectLuckyRewards[i].x, rectLuckyRewards[i].y + rectLuckyRewards[i].height - 26 * Utils.scaleY, rectLuckyRewards[i].width, 20 * Utils.scaleY);
        }

        // Until SetModelToShow supplies the GameObject, modelView stays null and ShowWindow draws
        // only the model frame background.
        ModelViewSync ms = new ModelViewSync();
        ms.iInGUI = 603;
        ms.strModelName = "gw_lieyanmolong";
        ms.strName = S._("守护圣兽");
        ms.fSize = 0.2f;
        Control.assetManager.SetActorBornAsset(ms);

        // Passing false loads the six dice faces and the four rolling frames.
        FreeLuckyLotterySZ(false);
    }

    /// <summary>
    /// Starts the idle loop on the model, then builds a ModelView over rects[13] that renders into
    /// a 1024x1024 buffer. ShowWindow draws that buffer in the same rect.
    /// </summary>
    public void SetModelToShow(GameObject obj)
    {
        this.monster = obj;
        Utils.PlayAniamtion(monster, "gw_lieyanmolong_paobu2", WrapMode.Loop);

        float x = guiRes.rects[13].x;
        float y = guiRes.rects[13].y;
        modelView = new ModelView(new Rect(x, y, guiRes.rects[13].width, guiRes.rects[13].height), monster, 2.8f,
            ViewMode.RenderBufferMode, 0.5f, 1024, 1024);
    }

    /// <summary>
    /// Switches the model between the action loop (true) and the idle loop (false). When animations
    /// are skipped, or before any model has been set, no clip changes.
    /// </summary>
    private void PlayAnimation(bool isStart)
    {
        if (isJumpAction)
        {
            return;
        }
        if (monster == null)
        {
            return;
        }
        if (isStart)
        {
            Utils.PlayAniamtion(monster, "gw_lieyanmolong_shifa3_dz1", WrapMode.Loop);
        }
        else
        {
            Utils.PlayAniamtion(monster, "gw_lieyanmolong_paobu2", WrapMode.Loop);
        }
    }

    /*显示、关闭和退出界面调用*/
    private void FreeModelView()
    {
        // The monster is destroyed only when a ModelView exists, and that happens only after
        // SetModelToShow has been called.
        if (this.modelView != null)
        {
            this.modelView.Free();
            this.modelView = null;
            GameObject.Destroy(this.monster);
        }
    }


    /// <summary>
    /// Setting gdata to null first makes Draw stop rendering. The style textures, the store data in
    /// the business manager, the flying icons, the model and the dice icons are then released in
    /// turn.
    /// </summary>
    private void Free()
    {
        this.gdata = null;

        if (this.guiRes != null)
        {
            this.guiRes.Free();
            this.guiRes = null;
        }
        Resource.FreeIcon("ui_yuanhua_shangcheng");

        // packageBtStyle.onNormal uses the same "up" texture as normal, so it is unloaded here as
        // the same asset.
        Resources.UnloadAsset(packageBtStyle.normal.background);
        Resources.UnloadAsset(packageBtStyle.active.background);
        Resources.UnloadAsset(packageBtStyle.onNormal.background);
        this.packageBtStyle = null;

        Control.businessManager.FreeLuckyStoreDarta();

        Graphics.FreeFlyIconAndString();

        FreeModelView();

        FreeLuckyLotterySZ(true);
    }

    /*开启和关闭窗口调用*/
    public void Open()
    {
        this.gdata.isShow = true;
    }

    public void Close()
    {
        // Closing releases everything, so the window has to be set up again through Init before it
        // can be shown.
        this.Free();
    }

    #region action and draw
    /*逻辑运算*/
    public void Action()
    {
        // Minimum roll time: the dice keep animating until luckyWaitTime_One (single draw) or
        // luckyWaitTime_Auto (ten-draw) seconds have passed since luckyStoreClickTime. ShowWindow
        // sets these to 1.8/0.3 s, or 0.2/0.2 s when skipping animations.
        if (!this.isPassWaitTime)
        {
            if (this.isAutoRoll)
            {
                if (Time.time - this.luckyStoreClickTime >= luckyWaitTime_Auto)
                {
                    this.isPassWaitTime = true;
                }
            }
            else
            {
                if (Time.time - this.luckyStoreClickTime >= luckyWaitTime_One)
                {
                    this.isPassWaitTime = true;
                }
            }
        }
        // Reacts once per successful result. UpdateLuckyLottery sets isNeedDoOnce only on success,
        // and it is cleared here so the start of the frame movement and the crit effects do not
        // repeat each frame.
        if (this.isPassWaitTime && this.isLuckyGetResult && isNeedDoOnce)
        {
            isNeedDoOnce = false;
            if (this.isProtocolSuccess)
            {
                if (BusinessManager.luckyStoreBaseData != null)
                {
                    // In a ten-draw, clearing isFramRunToTheTarget lets DrawRunningFram cycle the
                    // frame. A single draw instead starts the stepping below.
                    if (this.isAutoRoll)
                    {
                        isFramRunToTheTarget = false;
                    }
                    else
                    {
                        isStartMoveRollPoint = true;
                        fRunningFramStartTime = Time.time;
                    }

                    // The multiplier comes from UpdateLuckyLottery and defaults to 1, so the
                    // floating text and icon appear only for a crit above 1.
                    if (fGetYuanNengCrit > 1f)
                    {
                        Graphics.AddStringReadyToFly(string.Format(S._("幸运值x{0}倍"), fGetYuanNengCrit), gdata, guiRes.rects[81], 2f, -1, CommonText.str20leftStyles[11]);
                        Graphics.AddIconReadyToFly(guiRes.rects[80], guiRes.rects[80], null, guiRes.images[80], 0.8f, 0.1f, 1.5f, 2f);
                    }
                }

            }
        }

        // Single-draw stepping: every fRunningFramTimeSpace seconds the frame moves one slot
        // forward, wrapping from 24 to 1. From 22 to a stop of 3 it passes 23, 24, 1, 2, 3, which
        // is five steps or 1.5 s at 0.3 s.
        if (isStartMoveRollPoint && Time.time - fRunningFramStartTime >= fRunningFramTimeSpace && iCurLightPos != BusinessManager.luckyStoreBaseData.iCurStopLuckyPos)
        {
            fRunningFramStartTime = Time.time;
            iCurLightPos++;
            Control.audioManager.PlaySound("yx_ui_baoshicc", 0, 0);
            if (iCurLightPos > rectLuckyRewards.Length)
            {
                iCurLightPos = 1;
            }
            // On arrival the frame is marked at target and the fly timer starts. The monster plays
            // its action clip and the prize icon is queued to fly.
            if (iCurLightPos == BusinessManager.luckyStoreBaseData.iCurStopLuckyPos)
            {
                isFramRunToTheTarget = true;
                isIconoFlying = true;
                fBeginFlyTime = Time.time;
                isStartMoveRollPoint = false;
                PlayAnimation(true);
                AddPropsToFly(BusinessManager.luckyStoreBaseData.iCurStopLuckyPos);
            }
        }

        // In a ten-draw, each arrival waits fWaitFlyTime_Auto before counting down. GUIEvent case
        // 5 already set the counter to 9 for the first draw, so draws follow at 8 down to 0 (ten
        // in all), and the value -1 ends the run.
        if (isAutoRoll)
        {
            if (isIconoFlying && Time.time - fBeginFlyTime >= fWaitFlyTime_Auto)
            {
                isIconoFlying = false;
                luckyAutoCountLeft--;
                if (luckyAutoCountLeft >= 0)
                {
                    GetStart();
                }
                else
                {
                    isCanStarNewClick = true;
                    isAutoRoll = false;
                    PlayAnimation(false);
                }
            }
        }
        else if (isIconoFlying && Time.time - fBeginFlyTime >= fIconFlyTime)
        {
            isIconoFlying = false;
            isCanStarNewClick = true;
            PlayAnimation(false);
        }

        // Advances the backpack button blink, if one is running, by this frame's deltaTime.
        FlashTheBtnName(1);
    }

    /*绘制*/
    public void Draw()
    {
        if (this.gdata != null)
        {
            if (this.gdata.isShow)
            {
                this.ShowWindow();
            }
        }
    }

    private void ShowWindow()
    {
        //背景
        GUI.DrawTexture(guiRes.rects[84], guiRes.images[84]);
        GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[54], guiRes.images[54], 20);
        GUI.Label(guiRes.rects[63], strLuckyDes, CommonText.str20upperleftStyles[15]);
        // Returning right after opening the backpack skips the rest of this frame's drawing.
        if (MyGUI.Button(guiRes.rects[61], S._("　背包"), packageBtStyle))
        {
            this.GUIEvent(0);
            return;
        }
        if (MyGUI.Button(guiRes.rects[65], S._("幸运轨迹"), CommonStyle.buttonStyle41, CommonText.outLineColors[2]))
        {
            this.GUIEvent(8);
        }

        GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
        if (modelView != null)
        {
            modelView.Show();
            if (modelView.RenderTarget)
                GUI.DrawTexture(guiRes.rects[13], modelView.RenderTarget);
        }

        GUI.DrawTexture(guiRes.rects[4], texUnSelect);
        MyGUI.Label(guiRes.rects[9], S._("跳过动画"), CommonText.str16rightStyles[0]);
        // The timings are rewritten on every draw, so a change to the skip check box takes effect
        // in Action from the next frame on.
        if (isJumpAction)
        {
            GUI.DrawTexture(guiRes.rects[4], texSelect);
            luckyWaitTime_One = 0.2f;
            luckyWaitTime_Auto = 0.2f;
            fWaitFlyTime_Auto = 0.2f;
        }
        else
        {
            luckyWaitTime_One = 1.8f;
            luckyWaitTime_Auto = 0.3f;
            fWaitFlyTime_Auto = 0.5f;
        }

        // An invisible button over the check box sends event 10, which toggles isJumpAction. Like
        // every event, it is refused while a draw is running.
        if (GUI.Button(guiRes.rects[4], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            this.GUIEvent(10);
        }

        if (!isJumpAction)
        {
            // The spinner turns at 300 degrees per second, in the negative direction, during a
            // ten-draw or while a single draw's icon is flying. It is hidden in skip mode.
            if (isAutoRoll || !isAutoRoll && isIconoFlying)
            {
                float angle = -Time.time * 300f;
                Graphics.DrawRotateTexture(guiRes.rects[5], angle, guiRes.images[5]);
            }
        }

        // Everything below this point needs store data and an open store.
        if (BusinessManager.luckyStoreBaseData == null || !BusinessManager.luckyStoreBaseData.isLuckyStoreOpen)
        {
            return;
        }

        //骰子
        if (!isLuckyGetResult || !isPassWaitTime)
        {
            if (texLuckySZgif != null)
            {
                int iGifIndex = 0;
                if (Time.time % 0.4 >= 0 && Time.time % 0.4 < 0.1)
                {
                    iGifIndex = 0;
                }
                else if (Time.time % 0.4 >= 0.1 && Time.time % 0.4 < 0.2)
                {
                    iGifIndex = 1;
                }
                else if (Time.time % 0.4 >= 0.2 && Time.time % 0.4 < 0.3)
                {
                    iGifIndex = 2;
                }
                else
                {
                    iGifIndex = 3;
                }
                if (texLuckySZgif[iGifIndex] != null)
                {
                    GUI.DrawTexture(guiRes.rects[8], texLuckySZgif[iGifIndex]);
                }
            }
        }
        else if (BusinessManager.luckyStoreBaseData.iCurRollNum > 0 && BusinessManager.luckyStoreBaseData.iCurRollNum <= 6 && texLuckySZ != null && texLuckySZ[BusinessManager.luckyStoreBaseData.iCurRollNum - 1] != null)
        {
            GUI.DrawTexture(guiRes.rects[8], texLuckySZ[BusinessManager.luckyStoreBaseData.iCurRollNum - 1]);
        }

        // LuckyStoreProps is indexed by slot, and each entry's iQuality picks both the background
        // square and the name style.
        for (int i = 0; i < rectLuckyRewards.Length; i++)
        {
            GUI.DrawTexture(this.rectLuckyRewards[i], guiRes.images[17]);
            if (BusinessManager.LuckyStoreProps != null)
            {
                if (BusinessManager.LuckyStoreProps[i] != null)
                {
                    int quality = BusinessManager.LuckyStoreProps[i].iQuality;
                    GUI.DrawTexture(rectLuckyRewards[i], CommonTexture2.PropsColorBGSquare[quality]);
                    if (BusinessManager.LuckyStoreProps[i].texPicture != null)
                    {
                        GUI.DrawTexture(this.rectLuckyRewards[i], BusinessManager.LuckyStoreProps[i].texPicture);
                    }
                    if (BusinessManager.LuckyStoreProps[i].iCurStack > 1)
                    {
                        // The stack count is drawn twice, offset by -1 and +1 pixels in style 8,
                        // and then once in place in style 0, which outlines the text.
                        string strCurStack = "x" + BusinessManager.LuckyStoreProps[i].iCurStack;
                        GUI.Label(new Rect(rectLuckyRewards[i].x - 1, rectLuckyRewards[i].y - 1, rectLuckyRewards[i].width, rectLuckyRewards[i].height), strCurStack, CommonText.str22middleStyles[8]);
                        GUI.Label(new Rect(rectLuckyRewards[i].x + 1, rectLuckyRewards[i].y + 1, rectLuckyRewards[i].width, rectLuckyRewards[i].height), strCurStack, CommonText.str22middleStyles[8]);
                        GUI.Label(rectLuckyRewards[i], strCurStack, CommonText.str22middleStyles[0]);
                    }

                    string name = BusinessManager.LuckyStoreProps[i].strName;
                    // Names longer than five characters become their first four characters plus
                    // "..". A five-character name is shown whole.
                    if (name.Length > 5)
                    {
                        name = name.Substring(0, 4);
                        name += "..";
                    }
                    GUI.DrawTexture(rectLuckyRewards[i], CommonTexture2.NumBG);
                    MyGUI.Label(rectLuckyRewardNames[i], name, CommonText.str14middleStyles[quality]);
                    // The stop slot gets a static flash only while the frame is idle at its
                    // target, so it does not compete with the moving frame.
                    if (i + 1 == BusinessManager.luckyStoreBaseData.iCurStopLuckyPos && !isStartMoveRollPoint && isFramRunToTheTarget)
                    {
                        Graphics.DrawFlashTexture(rectLuckyRewards[i], CommonTexture2.SelectFrameSquare, 3f);
                    }
                    // Clicking a slot stores its props id for event 7, which opens the item viewer
                    // for that id.
                    if (GUI.Button(rectLuckyRewards[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        iSelectPropsID = BusinessManager.LuckyStoreProps[i].iPropsId;
                        this.GUIEvent(7);
                    }
                }
            }
        }

        // Drawn after the slots so that the moving frame appears on top of them.
        DrawRunningFram();

        if(BusinessManager.luckyStoreBaseData == null)
        {
            return;
        }

        // When the luck value reaches its maximum, a shaking box button that claims the lucky box
        // (event 9) replaces the box preview button (event 6).
        if (BusinessManager.luckyStoreBaseData.iCurYuanNeng >= BusinessManager.luckyStoreBaseData.iMaxYuanNeng)
        {
            Graphics.DrawShockTexture(guiRes.rects[64], guiRes.images[64], 1.5f, 10f);
            if (GUI.Button(guiRes.rects[64], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                this.GUIEvent(9);
            }
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[39], guiRes.images[39]);
            if (GUI.Button(guiRes.rects[39], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                this.GUIEvent(6);
            }
        }
        GUI.DrawTexture(guiRes.rects[40], guiRes.images[40]);
        // The group clips the full-width bar texture to width × ratio. For 30/120 the ratio is
        // 0.25, so a 200 px bar shows 50 px.
        float curLength = (float)BusinessManager.luckyStoreBaseData.iCurYuanNeng / (float)BusinessManager.luckyStoreBaseData.iMaxYuanNeng;

        GUI.BeginGroup(new Rect(guiRes.rects[41].x, guiRes.rects[41].y, guiRes.rects[41].width * curLength, guiRes.rects[41].height));
        GUI.DrawTexture(new Rect(0, 0, guiRes.rects[41].width, guiRes.rects[41].height), guiRes.images[41]);
        GUI.EndGroup();
        MyGUI.Label(guiRes.rects[3], BusinessManager.luckyStoreBaseData.iCurYuanNeng + "/" + BusinessManager.luckyStoreBaseData.iMaxYuanNeng, CommonText.str22middleStyles[0]);


        // There are three cost layouts. When both diamonds and an item are accepted, two options
        // are shown at rects 42 and 43. When only one of them is accepted, a single option uses
        // rects 74 to 77. When neither is accepted, no cost is drawn.
        if (BusinessManager.luckyStoreBaseData.iCostDiamond > 0 && BusinessManager.luckyStoreBaseData.costProps != null)
        {
            GUI.DrawTexture(guiRes.rects[42], guiRes.images[42]);
            GUI.DrawTexture(guiRes.rects[44], texUnSelect);
            if (isSelectDiamond)
            {
                GUI.DrawTexture(guiRes.rects[44], texSelect);
            }
            GUI.DrawTexture(guiRes.rects[47], CommonTexture2.EconomicIcon[11]);
            // Style 0 is used when the player holds enough diamonds for one draw, and style 7
            // otherwise.
            if (PlayerManager.player.iDiamond >= BusinessManager.luckyStoreBaseData.iCostDiamond)
            {
                GUI.Label(guiRes.rects[52], string.Format(S._("{0}/次"), BusinessManager.luckyStoreBaseData.iCostDiamond), CommonText.str20middleStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[52], string.Format(S._("{0}/次"), BusinessManager.luckyStoreBaseData.iCostDiamond), CommonText.str20middleStyles[7]);
            }
            if (GUI.Button(guiRes.rects[42], string.Empty, GUIStyle.none))
            {
                this.GUIEvent(2);
            }

            GUI.DrawTexture(guiRes.rects[43], guiRes.images[42]);
            GUI.DrawTexture(guiRes.rects[45], texUnSelect);
            if (!isSelectDiamond)
            {
                GUI.DrawTexture(guiRes.rects[45], texSelect);
            }
            if (BusinessManager.luckyStoreBaseData.costProps.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[48], BusinessManager.luckyStoreBaseData.costProps.texPicture);
            }
            // Prints iMaxStack/iCurStack in style 0 when iMaxStack is at least iCurStack. GetStart
            // uses the same test to allow an item draw.
            if (BusinessManager.luckyStoreBaseData.costProps.iMaxStack >= BusinessManager.luckyStoreBaseData.costProps.iCurStack)
            {
                GUI.Label(guiRes.rects[53], BusinessManager.luckyStoreBaseData.costProps.iMaxStack + "/" + BusinessManager.luckyStoreBaseData.costProps.iCurStack, CommonText.str20middleStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[53], BusinessManager.luckyStoreBaseData.costProps.iMaxStack + "/" + BusinessManager.luckyStoreBaseData.costProps.iCurStack, CommonText.str20middleStyles[7]);
            }
            if (GUI.Button(guiRes.rects[43], string.Empty, GUIStyle.none))
            {
                this.GUIEvent(3);
            }
        }
        if (BusinessManager.luckyStoreBaseData.iCostDiamond > 0 && BusinessManager.luckyStoreBaseData.costProps == null)
        {
            GUI.DrawTexture(guiRes.rects[74], guiRes.images[42]);
            GUI.DrawTexture(guiRes.rects[75], texUnSelect);
            if (isSelectDiamond)
            {
                GUI.DrawTexture(guiRes.rects[75], texSelect);
            }
            GUI.DrawTexture(guiRes.rects[76], CommonTexture2.EconomicIcon[11]);
            if (PlayerManager.player.iDiamond >= BusinessManager.luckyStoreBaseData.iCostDiamond)
            {
                GUI.Label(guiRes.rects[77], BusinessManager.luckyStoreBaseData.iCostDiamond + string.Empty, CommonText.str20middleStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[77], BusinessManager.luckyStoreBaseData.iCostDiamond + string.Empty, CommonText.str20middleStyles[7]);
            }
            if (GUI.Button(guiRes.rects[74], string.Empty, GUIStyle.none))
            {
                this.GUIEvent(2);
            }
        }

        // Item-only layout: it reuses the single-option rects but shows the item picture and
        // count, and its click selects the item (event 3).
        if (BusinessManager.luckyStoreBaseData.iCostDiamond <= 0 && BusinessManager.luckyStoreBaseData.costProps != null)
        {
            GUI.DrawTexture(guiRes.rects[74], guiRes.images[42]);
            GUI.DrawTexture(guiRes.rects[75], texUnSelect);
            if (!isSelectDiamond)
            {
                GUI.DrawTexture(guiRes.rects[75], texSelect);
            }
            if (BusinessManager.luckyStoreBaseData.costProps.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[76], BusinessManager.luckyStoreBaseData.costProps.texPicture);
            }
            if (BusinessManager.luckyStoreBaseData.costProps.iMaxStack >= BusinessManager.luckyStoreBaseData.costProps.iCurStack)
            {
                GUI.Label(guiRes.rects[77], BusinessManager.luckyStoreBaseData.costProps.iMaxStack + "/" + BusinessManager.luckyStoreBaseData.costProps.iCurStack, CommonText.str20middleStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[77], BusinessManager.luckyStoreBaseData.costProps.iMaxStack + "/" + BusinessManager.luckyStoreBaseData.costProps.iCurStack, CommonText.str20middleStyles[7]);
            }
            if (GUI.Button(guiRes.rects[74], string.Empty, GUIStyle.none))
            {
                this.GUIEvent(3);
            }
        }

        // While a draw is running, the single-draw button is replaced by a gray image with a
        // label, so it cannot be clicked.
        if (isCanStarNewClick)
        {
            if (MyGUI.Button(guiRes.rects[49], S._("抽1次"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                this.GUIEvent(4);
            }
        }
        else
        {
            Graphics.DrawGrayTexture(this.guiRes.rects[49], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[49], S._("抽1次"), CommonText.str24middleStyles[10]);
        }

        // During a ten-draw the button shows the current draw number, luckyAutoCount -
        // luckyAutoCountLeft. This reads 1 on the first draw (10 - 9) and 10 on the last (10 - 0).
        if (isAutoRoll)
        {
            Graphics.DrawGrayTexture(this.guiRes.rects[50], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[50], string.Format(S._("第{0}抽"), luckyAutoCount - luckyAutoCountLeft), CommonText.str24middleStyles[10]);
        }
        else if (MyGUI.Button(guiRes.rects[50], S._("抽10次"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            this.GUIEvent(5);
        }

        //距离宝库关闭
        if (BusinessManager.luckyStoreBaseData.iLeftTime > 0)
        {
            if (BusinessManager.luckyStoreBaseData.leftTimeEvent != null)
            {
                if (BusinessManager.luckyStoreBaseData.leftTimeEvent.GetSurplusTime() > 0)
                {
                    MyGUI.Label(guiRes.rects[78], string.Format(S._("距离宝库关闭时间还剩：{0}"), Utils.GetTime2(BusinessManager.luckyStoreBaseData.leftTimeEvent.GetSurplusTime())), CommonText.str16middleStyles[0]);
                }
            }
        }
        else//宝库将于 开启！
        {
            if (BusinessManager.luckyStoreBaseData.iNextRoundTime > 0)
            {
                if (BusinessManager.luckyStoreBaseData.nextRoundTimeEvent != null)
                {
                    if (BusinessManager.luckyStoreBaseData.nextRoundTimeEvent.GetSurplusTime() > 0)
                    {
                        MyGUI.Label(guiRes.rects[78], string.Format(S._("宝库将于{0}后开启！"), Utils.GetTime2(BusinessManager.luckyStoreBaseData.nextRoundTimeEvent.GetSurplusTime())), CommonText.str16middleStyles[0]);
                    }
                }
            }
        }

        // Flying icons and strings are drawn last so they appear above the whole window.
        Graphics.DrawFlyIcon();
        Graphics.DrawFlyString();
    }
    #endregion

    /*类通用调用函数 */
    private bool IsToogleBtnEnable()
    {
        if (this.gdata.isFocus && Control.inputManager.GetState())
        {
            return true;
        }
        return false;
    }

    /*类通用调用函数 */
    public int CurrentClickButton()
    {
        return 0;
    }

    /*类通用调用函数 悬停框*/
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }

    /*类通用调用函数*/
    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    /*类通用调用函数 */
    public bool isGUIEnable()
    {
        if (!isCanStarNewClick)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, strLuckyTips, CommonText.textColors[1], false));
        }
        return isCanStarNewClick;
    }

    /*类通用事件入口。界面在处理相关键值和相关按钮的eventType为int类型，强制调用*/
    public void GUIEvent(int eventType)
    {
        // The event type is stored before the checks below, so it is recorded even when the event
        // is then ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (!this.gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (!this.isGUIEnable())
        {
            return;
        }

        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }
        switch (eventType)
        {
            case 0:
                PackageGUI bagGui = new PackageGUI(true, 0);
                PlayerEquipGUI equipGui = new PlayerEquipGUI(0, 0);
                Control.guiManager.OpenGUI(new FullScreenGUI(equipGui, bagGui));
                break;
            case 1:
                break;
            case 2://选择钻石
                isSelectDiamond = true;
                break;
            case 3://选择道具
                isSelectDiamond = false;
                break;
            case 4:
                // The shaking range starts one slot past the current stop (24 wraps to 1) and
                // spans iLuckyStoreMaxStep slots, wrapping past 24. For a stop of 22 and max step
                // 6, this gives min 23 and max 28 - 24 = 4.
                iMinShakingPos = BusinessManager.luckyStoreBaseData.iCurStopLuckyPos + 1;
                if (iMinShakingPos > iLuckyRewardCount)
                {
                    iMinShakingPos = 1;
                }
                iMaxShakingPos = iMinShakingPos + BusinessManager.luckyStoreBaseData.iLuckyStoreMaxStep - 1;
                if (iMaxShakingPos > iLuckyRewardCount)
                {
                    iMaxShakingPos -= iLuckyRewardCount;
                }
                // The highlight starts from the current stop so that stepping continues from where
                // the last draw ended.
                iCurLightPos = BusinessManager.luckyStoreBaseData.iCurStopLuckyPos;
                GetStart();
                break;
            case 5:
                this.isAutoRoll = true;
                this.luckyAutoCountLeft = this.luckyAutoCount;
                // A ten-draw cycles over the whole board, positions 1 to 24.
                iMinShakingPos = 1;
                iMaxShakingPos = 24;
                iCurLightPos = BusinessManager.luckyStoreBaseData.iCurStopLuckyPos;
                // The first draw of the ten consumes one count here, and Action counts down the
                // rest.
                this.luckyAutoCountLeft--;
                GetStart();
                break;
            case 6:
                Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(BusinessManager.aLuckyBoxRewards, S._("幸运宝箱")));
                break;
            case 7:
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, iSelectPropsID);
                break;
            case 8:
                Control.guiManager.OpenGUI(new LuckyLogGUI());
                break;
            case 9:
                Control.businessManager.GetLuckyBox(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, null);
                break;
            case 10:
                if (isJumpAction)
                {
                    isJumpAction = false;
                }
                else
                {
                    isJumpAction = true;
                }
                break;
            default:
                break;
        }
    }

    /*开始抽奖*/
    private void GetStart()
    {
        bool isStarted = false;
        if (isSelectDiamond)
        {
            Control.businessManager.StartLuckyLottery(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, 0, null);
            isStarted = true;
        }
        else if (BusinessManager.luckyStoreBaseData.costProps.iMaxStack >= BusinessManager.luckyStoreBaseData.costProps.iCurStack)
        {
            Control.businessManager.StartLuckyLottery(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, 1, null);
            isStarted = true;
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("需求物品数量不足！"), CommonText.textColors[7], false));
            isStarted = false;
        }

        // A started draw locks the buttons, marks the result as pending and restarts the
        // minimum-wait timer from now, so Draw returns to the dice animation.
        if (isStarted)
        {
            this.isFramRunToTheTarget = false;
            this.isCanStarNewClick = false;
            this.isLuckyGetResult = false;
            luckyStoreClickTime = Time.time;
            this.isPassWaitTime = false;

            if (!isJumpAction)
            {
                Control.audioManager.PlaySound("yx_ui_shaizi", 0, 0);
            }
            // A ten-draw starts the monster's action clip when the request is sent, while a single
            // draw starts it only when the frame arrives in Action.
            if (isAutoRoll)
            {
                PlayAnimation(true);
            }
        }
        else
        {
            // A refused draw unlocks the buttons and cancels automatic mode, so a ten-draw stops
            // early once the item count runs short.
            this.isCanStarNewClick = true;
            this.isAutoRoll = false;
            PlayAnimation(false);
        }
    }

    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
    }

    /// <summary>
    /// Defaults to paying with diamonds and switches to the item when the item is affordable
    /// (iMaxStack at least iCurStack) or when no diamond price is set. It then parks the highlight
    /// on the current stop and loads the slot icons.
    /// </summary>
    public void InitLuckyData()
    {
        this.isSelectDiamond = true;
        if (BusinessManager.luckyStoreBaseData != null && BusinessManager.luckyStoreBaseData.costProps != null)
        {
            if (BusinessManager.luckyStoreBaseData.costProps.iMaxStack >= BusinessManager.luckyStoreBaseData.costProps.iCurStack)
            {
                isSelectDiamond = false;
            }
        }
        if (BusinessManager.luckyStoreBaseData != null)
        {
            if (BusinessManager.luckyStoreBaseData.iCostDiamond <= 0)
            {
                isSelectDiamond = false;
                iCurLightPos = BusinessManager.luckyStoreBaseData.iCurStopLuckyPos;
            }
        }
        if (BusinessManager.luckyStoreBaseData != null)
        {
            iCurLightPos = BusinessManager.luckyStoreBaseData.iCurStopLuckyPos;
        }
        InitIcons();
    }

    /*背包按钮闪烁 0开始 1刷新*/
    private void FlashTheBtnName(int iFlag)
    {
        if (iFlag == 0)
        {
            isFlashing = true;
            fStartFlashTime = 0f;
        }
        else if (iFlag == 1 && isFlashing)
        {
            // The end check comes before the increment, so the blink ends on the first frame that
            // starts at or past fFlashTime.
            if (fStartFlashTime >= fFlashTime)
            {
                isFlashing = false;
                fStartFlashTime = 0f;
                packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                return;
            }
            fStartFlashTime += Time.deltaTime;
            if (fStartFlashTime % fFlashTime < fFlashSpace)
            {
                packageBtStyle.normal.background = packageBtStyle.active.background;
            }
            else if (fStartFlashTime % fFlashTime >= fFlashSpace && fStartFlashTime % fFlashTime < 2f * fFlashSpace)
            {
                packageBtStyle.normal.background = packageBtStyle.onNormal.background;
            }
            else if (fStartFlashTime % fFlashTime >= 2f * fFlashSpace && fStartFlashTime % fFlashTime < 3f * fFlashSpace)
            {
                packageBtStyle.normal.background = packageBtStyle.active.background;
            }
            else if (fStartFlashTime % fFlashTime >= 3f * fFlashSpace && fStartFlashTime % fFlashTime < 4f * fFlashSpace)
            {
                packageBtStyle.normal.background = packageBtStyle.onNormal.background;
            }
            else if (fStartFlashTime % fFlashTime >= 4f * fFlashSpace && fStartFlashTime % fFlashTime < 5f * fFlashSpace)
            {
                packageBtStyle.normal.background = packageBtStyle.active.background;
            }
            else
            {
                packageBtStyle.normal.background = packageBtStyle.onNormal.background;
            }
        }
    }

    /// <summary>
    /// Called with the server outcome. On success with the item selected, the item cost is deducted
    /// locally (iMaxStack minus iCurStack), so the count label and later affordability checks
    /// reflect the spend before fresh data arrives.
    /// </summary>
    public void UpdateLuckyLottery(bool isSuccess, float fYuanNengCrit = 1f)
    {
        this.isProtocolSuccess = isSuccess;
        this.fGetYuanNengCrit = fYuanNengCrit;
        if (isSuccess)
        {
            if (!isSelectDiamond && BusinessManager.luckyStoreBaseData != null && BusinessManager.luckyStoreBaseData.costProps != null)
            {
                BusinessManager.luckyStoreBaseData.costProps.iMaxStack -= BusinessManager.luckyStoreBaseData.costProps.iCurStack;
            }
            // Marks the result as received and arms the one-time reaction in Action. It also
            // starts the backpack button blink.
            this.isLuckyGetResult = true;
            this.isNeedDoOnce = true;
            FlashTheBtnName(0);
        }
        else
        {
            // On failure the buttons unlock and both the result and the wait are marked done, so
            // the dice stop at once. No one-time reaction is armed, and a ten-draw is cancelled.
            this.isCanStarNewClick = true;

            this.isLuckyGetResult = true;
            this.isNeedDoOnce = false;

            this.isPassWaitTime = true;
            this.isAutoRoll = false;
            PlayAnimation(false);
        }
        Debuger.Log("isLuckyGetResult :" + this.isLuckyGetResult + ", isPassWaitTime =" + this.isPassWaitTime);
    }

    #region Running framse
    //旋转的框架
    private void DrawRunningFram()
    {
        // A ten-draw cycles every 0.02 s. Until both the result and the wait are done, and again
        // once the target is reached, this returns before drawing, so no moving frame is shown;
        // only the static highlight in ShowWindow marks the stop slot.
        if (isAutoRoll)
        {
            fRunningFramTimeSpace = 0.02f;
            if (!isLuckyGetResult || !isPassWaitTime || isFramRunToTheTarget)
            {
                return;
            }
            // In skip mode the frame jumps straight to the stop slot and the prize flies
            // immediately.
            if (isJumpAction)
            {
                if (!isFramRunToTheTarget)
                {
                    isFramRunToTheTarget = true;
                    isIconoFlying = true;
                    fBeginFlyTime = Time.time;
                    iCurLightPos = BusinessManager.luckyStoreBaseData.iCurStopLuckyPos;
                    AddPropsToFly(BusinessManager.luckyStoreBaseData.iCurStopLuckyPos);
                }
            }
            else if (Time.time - fRunningFramStartTime >= fRunningFramTimeSpace)
            {
                fRunningFramStartTime = Time.time;
                // For an unwrapped range the frame cycles inside [min, max]. On the full board 1
                // to 24, position 24 goes back to 1.
                if (iMinShakingPos < iMaxShakingPos)
                {
                    if (iCurLightPos >= iMaxShakingPos)
                    {
                        iCurLightPos = iMinShakingPos;
                    }
                    else
                    {
                        iCurLightPos++;
                    }
                }
                else if (iMinShakingPos > iMaxShakingPos)
                {
                    iCurLightPos++;
                    if (iCurLightPos > rectLuckyRewards.Length)
                    {
                        iCurLightPos = 1;
                    }
                    else if (iCurLightPos == iMaxShakingPos + 1)
                    {
                        iCurLightPos = iMinShakingPos;
                    }
                }
                // The cycle ends when the frame lands on the stop position, which sets up the same
                // fly timer Action checks for the next automatic draw.
                if (!isFramRunToTheTarget && iCurLightPos == BusinessManager.luckyStoreBaseData.iCurStopLuckyPos)
                {
                    isFramRunToTheTarget = true;
                    isIconoFlying = true;
                    fBeginFlyTime = Time.time;
                    AddPropsToFly(BusinessManager.luckyStoreBaseData.iCurStopLuckyPos);
                }
            }
        }
        else if (isJumpAction)
        {
            fRunningFramTimeSpace = 0.02f;
        }
        else
        {
            fRunningFramTimeSpace = 0.3f;
        }

        // The frame is drawn only for positions 1 to 24, which map to slots 0 to 23.
        if (iCurLightPos - 1 >= 0 && iCurLightPos <= rectLuckyRewards.Length)
        {
            Graphics.DrawFlashTexture(rectLuckyRewards[iCurLightPos - 1], CommonTexture2.SelectFrameSquare, 3f);
        }
    }
    #endregion

    #region Props show and fly
    /// <summary>
    /// iStopPos is 1-based. In skip mode the icon flies to rects[10] with timings 0.5/1.5;
    /// otherwise it flies to rects[51] with 1/1. During a ten-draw the first timing becomes
    /// fWaitFlyTime_Auto. The won item is then also passed to the props tip window.
    /// </summary>
    private void AddPropsToFly(int iStopPos)
    {
        if (BusinessManager.LuckyStoreProps == null)
        {
            return;
        }
        if (BusinessManager.LuckyStoreProps.Count <= 0)
        {
            return;
        }
        if (isJumpAction)
        {
            if (iStopPos <= BusinessManager.LuckyStoreProps.Count && BusinessManager.LuckyStoreProps[iStopPos - 1] != null)
            {
                float fFirstTime = 0.5f;
                float fSecondTime = 1.5f;
                if (isAutoRoll)
                {
                    fFirstTime = fWaitFlyTime_Auto;
                }
                Graphics.AddIconReadyToFly(rectLuckyRewards[iStopPos - 1], guiRes.rects[10], BusinessManager.LuckyStoreProps[iStopPos - 1].strPictureName, null, fFirstTime, fSecondTime, 0f, 1.3f);
            }
            GetPropsTipsGUI.Instance.SetShowProps(BusinessManager.LuckyStoreProps[iStopPos - 1]);
        }
        else
        {
            if (iStopPos <= BusinessManager.LuckyStoreProps.Count && BusinessManager.LuckyStoreProps[iStopPos - 1] != null)
            {
                float fFirstTime = 1f;
                float fSecondTime = 1f;
                if (isAutoRoll)
                {
                    fFirstTime = fWaitFlyTime_Auto;
                }
                Graphics.AddIconReadyToFly(rectLuckyRewards[iStopPos - 1], guiRes.rects[51], BusinessManager.LuckyStoreProps[iStopPos - 1].strPictureName, null, fFirstTime, fSecondTime, 0f, 1.3f);
            }
            GetPropsTipsGUI.Instance.SetShowProps(BusinessManager.LuckyStoreProps[iStopPos - 1]);
        }
    }

    /// <summary>
    /// Releasing each loaded icon and clearing texPicture lets a later InitIcons load it again.
    /// </summary>
    private void FreeIcons()
    {
        if (BusinessManager.LuckyStoreProps == null)
        {
            return;
        }
        for (int i = 0; i < BusinessManager.LuckyStoreProps.Count; i++)
        {
            if (BusinessManager.LuckyStoreProps[i].texPicture != null)
            {
                Resource.FreeIcon(BusinessManager.LuckyStoreProps[i].strPictureName);
                BusinessManager.LuckyStoreProps[i].texPicture = null;
            }
        }
    }

    /// <summary>
    /// Loads only icons that are still missing, so repeated calls from InitLuckyData leave loaded
    /// textures alone.
    /// </summary>
    public void InitIcons()
    {
        if (BusinessManager.LuckyStoreProps == null)
        {
            return;
        }
        for (int i = 0; i < BusinessManager.LuckyStoreProps.Count; i++)
        {
            if (BusinessManager.LuckyStoreProps[i].texPicture == null)
            {
                BusinessManager.LuckyStoreProps[i].texPicture = Resource.GetIcon(BusinessManager.LuckyStoreProps[i].strPictureName, 1, 1);
            }
        }
    }
    #endregion

    #region lucky dice
    /*骰子图片 true释放 false加载*/
    private void FreeLuckyLotterySZ(bool isFree)
    {
        if (isFree)
        {
            if (texLuckySZ != null)
            {
                for (int i = 0; i < texLuckySZ.Length; i++)
                {
                    Resource.FreeIcon("UI_shaizi_" + (i + 1));
                }
            }
            if (texLuckySZgif != null)
            {
                for (int i = 0; i < texLuckySZgif.Length; i++)
                {
                    Resource.FreeIcon("UI_shaizi_gif_" + (i + 1));
                }
            }
        }
        else
        {
            if (texLuckySZ == null)
            {
                texLuckySZ = new Texture2D[6];
                for (int i = 0; i < texLuckySZ.Length; i++)
                {
                    texLuckySZ[i] = Resource.GetIcon("UI_shaizi_" + (i + 1), 1, 1);
                }
            }
            if (texLuckySZgif == null)
            {
                texLuckySZgif = new Texture2D[4];
                for (int i = 0; i < texLuckySZgif.Length; i++)
                {
                    texLuckySZgif[i] = Resource.GetIcon("UI_shaizi_gif_" + (i + 1), 1, 1);
                }
            }
        }
    }
    #endregion

    #region isCanStarNewClick
    /// <summary>
    /// Gates the single-draw button, and, through isGUIEnable, every GUIEvent.
    /// </summary>
    private bool isCanStarNewClick = true;                //开始抽奖是否可以点
    #endregion

    #region luckyWaitTime

    /// <summary>
    /// Both wait times are rewritten by ShowWindow on every draw according to the skip check box.
    /// </summary>
    private float luckyWaitTime_One = 1.8f;
    private float luckyWaitTime_Auto = 0.3f;
    private float luckyStoreClickTime;//点击开始抽奖开始记录时间
    /// <summary>
    /// Starts true, together with isLuckyGetResult, so that the window opens on a still dice face
    /// rather than the rolling animation.
    /// </summary>
    private bool isPassWaitTime = true;//是否已经过了强制等待时间

    #endregion

    #region luck n get sz

    private bool isNeedDoOnce;//是否需要执行开始 (内容：)
    private bool isLuckyGetResult = true;//是否服务端已经返回结果
    /// <summary>
    /// As traced in Action, this gives ten draws per ten-draw run.
    /// </summary>
    private int luckyAutoCount = 10;//自动抽奖的次数设置
    private bool isProtocolSuccess;//抽卡协议是否成功
    /// <summary>
    /// The luck multiplier from the last result; a value above 1 triggers the floating crit text in
    /// Action.
    /// </summary>
    private float fGetYuanNengCrit;
    #endregion

    #region auto roll
    private bool isAutoRoll;//自动抽功能
    private int luckyAutoCountLeft;//剩余的自动抽奖次数
    #endregion

    #region luckyTips
    /// <summary>
    /// Shown by isGUIEnable whenever an event arrives while a draw is running.
    /// </summary>
    private string strLuckyTips;
    #endregion

    #region description
    /// <summary>
    /// The description text has two color tags filled from CommonText.strTextColors entries 3 and
    /// 4.
    /// </summary>
    private string strLuckyDes;
    #endregion

}
