/*
 * Drives the role-selection screen. Init builds a scrollable column of slots: one per existing
 * role, with "add role" slots filling up to three. Open then shows the model of the last-logged-in
 * role. Each frame, Action scrolls the column, turns the shown model by horizontal drags inside a
 * fixed area, and pins the main camera. Draw renders the slots and buttons and routes clicks to
 * GUIEvent, which swaps the model, opens the create or delete screen, logs out, or starts the game
 * for the role at curShowIndex. The role list, the shown model object and its facing live in
 * static PlayerManager state.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// 游戏选择角色界面
/// </summary>
public class SelectRoleGUI : IGUI
{
    /// <summary>
    /// Event codes are passed as int to GUIEvent, which stores them in the manager's
    /// currentGUIEventType before deciding whether to act on them.
    /// </summary>
    private enum GUIEventType
    {
        CHANGE_ROLESHOW = 1,
        TO_CREAT_ROLE = 2,
        RETURN = 3,
        ENTER_GAME = 4,
        DELETE_ROLE = 5
    }

    private GUIResource guiRes;
    private GuiData gdata;
    /// <summary>
    /// Set by SetUIEnable; while it is false, GUIEvent records the event type but does nothing
    /// else.
    /// </summary>
    private bool guiEnable = true;//控件可用
    InputManager inputManager = Control.inputManager;
    //--------------
    public int curShowIndex;//当前显示的角色--等于-1是没有角色
    /// <summary>
    /// Row clicked in ShowWindow; GUIEvent compares it with curShowIndex and swaps the model only
    /// when the two differ.
    /// </summary>
    private int wantoShowIndex;//当前期望显示的角色--非显式意义
    //按钮样式
    private GUIStyle selectRoleBtnUpStyle;
    private GUIStyle selectRoleBtnDownStyle;
    //-------按钮数据
    private int iRectLen = 3;//按钮个数，已创建过，或可创建的
    private Rect[] rectBtn;
    private Rect[] rectBtnBg;
    private Rect[] rectIcon;
    private Rect[] rectLevel;
    private Rect[] rectName;
    private Rect[] rectAdd;
    private SliderControl sliderControl = null;
    /// <summary>
    /// Vertical offset returned by the slider on each Action and applied to the inner draw group,
    /// so the rows scroll inside the container.
    /// </summary>
    private float fSliderY;//滑动组件
    private float fTotalHeight;//滑动组总高度
    //------模型
    private float sharkSpaceTime = 6;
    /// <summary>
    /// Degrees around Y applied to the shown model; reset from PlayerManager.vectDir.y whenever a
    /// model is chosen, then accumulated by drags.
    /// </summary>
    private float rotateY;//模型旋转值
    private bool isMouseInSliderArea = false;
    /// <summary>
    /// Time of the last drag rotation step, used to keep steps at least 0.01 s apart.
    /// </summary>
    private float fMouseDownTimeStore = 0;
    private Vector2 posMouseDown;
    /// <summary>
    /// Screen-space area, offset by the window origin, where a press must start for dragging to
    /// rotate the model.
    /// </summary>
    private Rect rectSliderArea;//组件可操作区域
    private float lastSharkTime;//记录每次晃动的时间
    /// <summary>
    /// Captured in Init and written back to the main camera on every Action, which holds the camera
    /// in place while this screen runs.
    /// </summary>
    private Vector3 cameraPos;//等镜头切换好后初始化位置坐标

    //------------
    private string strBeShowModel = null;
    /// <summary>
    /// Profession model handed over by the previous screen; ShowDefaultModel hides it before
    /// showing a role's model.
    /// </summary>
    private string strUnShowModel;
    public SelectRoleGUI(string unShowModel=null)
    {
        strUnShowModel = unShowModel;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Open()
    {
        gdata.isShow = true;
        ShowDefaultModel(strUnShowModel);
    }

    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Builds window data and button styles, then the slot geometry. Example: with five existing
    /// roles iRectLen becomes 5, so five of each row rect are made and no slot is an add slot. With
    /// two roles there are still three slots, and the third becomes an add slot.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_SelectRoleGUI;
        guiRes = new GUIResource(this.GetType().Name, true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.ForceShowScene = true;

        selectRoleBtnUpStyle = new GUIStyle();
        selectRoleBtnUpStyle.normal.background = Resource.LoadUI("ui__dikuang20_hui", typeof(Texture2D)) as Texture2D;
        selectRoleBtnUpStyle.active.background = Resource.LoadUI("ui_guangxiao5", typeof(Texture2D)) as Texture2D;

        selectRoleBtnDownStyle = new GUIStyle();
        selectRoleBtnDownStyle.normal.background = Resource.LoadUI("ui__dikuang20", typeof(Texture2D)) as Texture2D;
        selectRoleBtnDownStyle.active.background = Resource.LoadUI("ui_guangxiao5", typeof(Texture2D)) as Texture2D;

        lastSharkTime = Time.time;
        if (Camera.main)
        {
            cameraPos = Camera.main.transform.position;
        }
        if (PlayerManager.CanCreateRoleList != null && PlayerManager.CanCreateRoleList.Count > 0)
        {
            rotateY = PlayerManager.vectDir.y;
        }
        // rects[16] is window-relative, so the window origin is added to make it comparable with
        // the scaled mouse position used in Action.
        rectSliderArea = new Rect(gdata.x + guiRes.rects[16].x, gdata.y + guiRes.rects[16].y, guiRes.rects[16].width, guiRes.rects[16].height);

        iRectLen = 3;
        // A non-positive create limit defaults to the three slots.
        if(PlayerManager.maxCreate <=0)
        {
            PlayerManager.maxCreate = iRectLen;
        }
        // More roles than the three default slots widens the list to the role count, so every
        // existing role gets a slot; otherwise there are three slots and the ones past the role
        // count show as "add role" buttons.
        if (PlayerManager.AlreadyCreateRoleList != null && PlayerManager.AlreadyCreateRoleList.Count > iRectLen)
        {
            iRectLen = PlayerManager.AlreadyCreateRoleList.Count;
        }
        rectBtn = new Rect[iRectLen];
        rectBtnBg = new Rect[iRectLen];
        rectIcon = new Rect[iRectLen];
        rectLevel = new Rect[iRectLen];
        rectName = new Rect[iRectLen];
        rectAdd = new Rect[iRectLen];
        for (int i = 0; i < iRectLen; i++)
        {
            // Resource rects are window-relative. Subtracting the container origin (rects[23])
            // makes them relative to the container group, and each row moves down by one row
            // height (rects[25].height). Example: with a row height of 90, slot 2 sits 180 below
            // slot 0.
            float fX = -guiRes.rects[23].x;//相对于容器的坐标
            float fY = i * guiRes.rects[25].height - guiRes.rects[23].y;
            rectBtn[i] = new Rect(guiRes.rects[2].x + fX, guiRes.rects[2].y + fY, guiRes.rects[2].width, guiRes.rects[2].height);
            rectBtnBg[i] = new Rect(guiRes.rects[2].x + fX, guiRes.rects[2].y + fY, guiRes.rects[2].width, guiRes.rects[2].height);
            rectIcon[i] = new Rect(guiRes.rects[24].x + fX, guiRes.rects[24].y + fY, guiRes.rects[24].width, guiRes.rects[24].height);
            rectLevel[i] = new Rect(guiRes.rects[17].x + fX, guiRes.rects[17].y + fY, guiRes.rects[17].width, guiRes.rects[17].height);
            rectName[i] = new Rect(guiRes.rects[18].x + fX, guiRes.rects[18].y + fY, guiRes.rects[18].width, guiRes.rects[18].height);
            rectAdd[i] = new Rect(guiRes.rects[10].x + fX, guiRes.rects[10].y + fY, guiRes.rects[10].width, guiRes.rects[10].height);
        }
        // Example: three slots of height 90 give 270, which is the extent passed to SliderUpDown.
        fTotalHeight = iRectLen * guiRes.rects[25].height;//滑动组总高度
        //滑动容器
        sliderControl = new SliderControl(new Rect(gdata.x + guiRes.rects[23].x, gdata.y + guiRes.rects[23].y, guiRes.rects[23].width, guiRes.rects[23].height), Control.inputManager, null);
    }

    /// <summary>
    /// Drops the window data and resources and unloads the four style textures. It also releases
    /// the photo and gray copy of each role within the slot count, nulling both so that ShowWindow
    /// loads them again the next time the screen is drawn.
    /// </summary>
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        sliderControl = null;

        Resources.UnloadAsset(selectRoleBtnUpStyle.normal.background);
        Resources.UnloadAsset(selectRoleBtnUpStyle.active.background);
        selectRoleBtnUpStyle = null;
        Resources.UnloadAsset(selectRoleBtnDownStyle.normal.background);
        Resources.UnloadAsset(selectRoleBtnDownStyle.active.background);
        selectRoleBtnDownStyle = null;
        for (int i = 0; i < iRectLen; i++)
        {
            if (PlayerManager.AlreadyCreateRoleList != null && i < PlayerManager.AlreadyCreateRoleList.Count)
            {
                if (PlayerManager.AlreadyCreateRoleList[i].texPhoto != null)
                {
                    Resource.FreeIcon(PlayerManager.AlreadyCreateRoleList[i].strPhoto);
                    PlayerManager.AlreadyCreateRoleList[i].texPhoto = null;
                }
                if (PlayerManager.AlreadyCreateRoleList[i].texPhotoGray != null)
                {
                    GameObject.Destroy(PlayerManager.AlreadyCreateRoleList[i].texPhotoGray);
                    PlayerManager.AlreadyCreateRoleList[i].texPhotoGray = null;
                }
            }
        }
        
    }


    /// <summary>
    /// Runs only while the screen is shown and focused. The slider updates even with no roles, but
    /// model dragging, camera pinning and the shake timer need at least one role.
    /// </summary>
    public void Action()
    {
        if (gdata == null || !gdata.isShow || !gdata.isFocus) return;
        fSliderY = sliderControl.SliderUpDown(fTotalHeight, guiRes.rects[25].height, true);

        //移动模型
        if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count <= 0) return;
        if (PlayerManager.curShowRoleGameObj != null)//若当前模型已被销毁（等待加载状态）就不再拉动模型
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            // A press inside the area arms dragging and stores the start point; a release anywhere
            // disarms it.
            if (inputManager.GetMouseButtonDown(0) && rectSliderArea.Contains(mousePos))//发生了点击事件
            {
                isMouseInSliderArea = true;
                posMouseDown = mousePos;
            }
            else if (inputManager.GetMouseButtonUp(0))//鼠标抬起
            {
                if (isMouseInSliderArea)//如果是在最新鼠标影响区域内，就移除，否则不处理
                {
                    isMouseInSliderArea = false;
                }                
            }
            else if (inputManager.GetMouseButton(0) && rectSliderArea.Contains(mousePos) && isMouseInSliderArea
                && Time.time - fMouseDownTimeStore > 0.01f)  //滑动
            {
                // Uses the horizontal change since the last step, then moves the reference point,
                // so each step adds only the new movement. Example: the pointer moving from x=300
                // to x=290 gives deltaPos.x = 10, turning the model +10 degrees; moving right
                // turns it the other way.
                Vector2 deltaPos = posMouseDown - mousePos;
                rotateY += deltaPos.x;
                PlayerManager.curShowRoleGameObj.transform.rotation = Quaternion.Euler(new Vector3(0f, rotateY, 0f));
                fMouseDownTimeStore = Time.time;
                posMouseDown = mousePos;
            }
        }

        //模型和镜头抖动
        if (Camera.main)
        {
            Camera.main.transform.position = cameraPos;
        }
        // When the interval elapses, the timer restarts and a new interval is drawn. The integer
        // overload of Random.Range excludes its upper bound, so the new interval is 4 to 9
        // seconds.
        if (Time.time - lastSharkTime > sharkSpaceTime)
        {
            float val = UnityEngine.Random.Range(0.2f, 0.4f);
            int count = UnityEngine.Random.Range(3, 7);
            float time = UnityEngine.Random.Range(0.06f, 0.1f);
            sharkSpaceTime = UnityEngine.Random.Range(4, 10);
            lastSharkTime = Time.time;
        }
    }

    /// <summary>
    /// Centres the window on screen instead of using gdata.x and gdata.y. Example: a 960-wide
    /// window on a 1280-wide screen starts at x=160.
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2f, (Screen.height - gdata.height) / 2f, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws the frame, then the role column inside two nested groups: the outer group clips to the
    /// container, and the inner one shifts by fSliderY to scroll. Rows past the role count become
    /// add-role buttons.
    /// </summary>
    private void ShowWindow(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        GUI.Label(guiRes.rects[15], S._("选择角色"), CommonText.str30leftStyles[0]);//标题
        //小模型
        GUI.BeginGroup(guiRes.rects[23]);
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[23].width, fTotalHeight));
        for (int i = 0; i < iRectLen; i++)
        {
            if (PlayerManager.AlreadyCreateRoleList != null && i < PlayerManager.AlreadyCreateRoleList.Count)
            {                
                // Photos load lazily. One frame fetches the colour icon and a later frame builds
                // the gray copy from it, so unselected rows show no photo until the gray copy
                // exists.
                if (PlayerManager.AlreadyCreateRoleList[i].texPhoto == null)//头像没有
                {
                    PlayerManager.AlreadyCreateRoleList[i].texPhoto = Resource.GetIcon(PlayerManager.AlreadyCreateRoleList[i].strPhoto);
                }
                else if (PlayerManager.AlreadyCreateRoleList[i].texPhotoGray == null && PlayerManager.AlreadyCreateRoleList[i].texPhoto != null)//生成灰色头像
                {
                    PlayerManager.AlreadyCreateRoleList[i].texPhotoGray = Utils.Color2Gray(PlayerManager.AlreadyCreateRoleList[i].texPhoto);
                }

                // The selected row is drawn as a highlighted button with the colour photo, and its
                // click result is not checked.
                if (curShowIndex == i)
                {
                    GUI.Button(rectBtnBg[i], string.Empty, selectRoleBtnDownStyle); //边框的光
                    GUI.DrawTexture(rectBtn[i], guiRes.images[26]);//灰色底光
                    GUI.DrawTexture(rectBtn[i], guiRes.images[2]);//黄色底光
                    //头像
                    if (PlayerManager.AlreadyCreateRoleList[i].texPhoto != null)
                    {
                        GUI.DrawTexture(rectIcon[i], PlayerManager.AlreadyCreateRoleList[i].texPhoto);
                    }
                    //等级
                    GUI.Label(rectLevel[i], PlayerManager.AlreadyCreateRoleList[i].iRoleLevel.ToString(), CommonText.str20middleStyles[10]);
                    //名字
                    GUI.Label(rectName[i], PlayerManager.AlreadyCreateRoleList[i].strNickName, CommonText.str22middleStyles[0]);
                }
                else
                {
                    // A click counts only when sliderControl.IsClick is also true.
                    if (GUI.Button(rectBtnBg[i], string.Empty, selectRoleBtnUpStyle) && sliderControl.IsClick)
                    {
                        wantoShowIndex = i;
                        GUIEvent((int)GUIEventType.CHANGE_ROLESHOW);
                    }
                    GUI.DrawTexture(rectBtn[i], guiRes.images[3]);//灰色底光
                    //头像
                    if (PlayerManager.AlreadyCreateRoleList[i].texPhotoGray != null)
                    {
                        GUI.DrawTexture(rectIcon[i], PlayerManager.AlreadyCreateRoleList[i].texPhotoGray);
                    }
                    //等级
                    GUI.Label(rectLevel[i], PlayerManager.AlreadyCreateRoleList[i].iRoleLevel.ToString(), CommonText.str20middleStyles[9]);
                    //名字
                    GUI.Label(rectName[i], PlayerManager.AlreadyCreateRoleList[i].strNickName, CommonText.str22middleStyles[9]);
                }
            }
            else//没角色显示增加角色
            {
                // Returns at once after switching to the create screen, so nothing more of this
                // window is drawn in that frame.
                if (GUI.Button(rectBtnBg[i], string.Empty, selectRoleBtnUpStyle) && sliderControl.IsClick)
                {
                    GUIEvent((int)GUIEventType.TO_CREAT_ROLE);
                    return;
                }

                GUI.DrawTexture(rectBtn[i], guiRes.images[3]);//灰色底光                
                GUI.DrawTexture(rectAdd[i], guiRes.images[10]);//加号
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        if (sliderControl != null)
            sliderControl.DrawFlashingArrow(false);

        // Return logs out of the account. Start and Delete rely on GUIEvent to ignore them when no
        // role is selected.
        if (GUI.Button(guiRes.rects[11], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)GUIEventType.RETURN);
            return;
        }
        if (MyGUI.Button(guiRes.rects[13], S._("开始"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))//开始
        {
            GUIEvent((int)GUIEventType.ENTER_GAME);
            return;
        }
        if (MyGUI.Button(guiRes.rects[12], S._("删除"), CommonStyle.buttonStyle21, CommonText.outLineColors[2]))//删除
        {
            GUIEvent((int)GUIEventType.DELETE_ROLE);
        }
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
        return this.gdata;
    }

    /// <summary>
    /// The event type is recorded before the checks, so it is stored even when the event is dropped
    /// for lack of focus or input state, or while the UI is disabled.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState() || !guiEnable)
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
        if (eventType == (int)GUIEventType.CHANGE_ROLESHOW)//更换模型展示(当前角色和想要展示的角色不一样)
        {
            if (curShowIndex != wantoShowIndex)
            {
                // The old profession is read before curShowIndex changes, so ChangeModelToShow
                // receives both the model to hide and the one to show with its elements.
                string professionName = PlayerManager.AlreadyCreateRoleList[curShowIndex].strProfessionName;
                curShowIndex = wantoShowIndex;
                string newProfessionName = PlayerManager.AlreadyCreateRoleList[wantoShowIndex].strProfessionName;
                Control.playerManager.ChangeModelToShow(professionName, newProfessionName, PlayerManager.AlreadyCreateRoleList[wantoShowIndex].elements);

                rotateY = PlayerManager.vectDir.y;//记录最新模型朝向角度
            }
        }
        else if (eventType == (int)GUIEventType.TO_CREAT_ROLE)//跳到创建角色界面
        {
            // The current role's profession goes to the create screen, and it stays null when
            // there are no roles. It is read before CloseAllGUI runs.
            string strShowModel = null;
            if (PlayerManager.AlreadyCreateRoleList != null && PlayerManager.AlreadyCreateRoleList.Count > 0)
            {
                strShowModel = PlayerManager.AlreadyCreateRoleList[curShowIndex].strProfessionName;
            }
            Control.guiManager.CloseAllGUI();
            CreateRoleGUI createRoleGUI = new CreateRoleGUI(strShowModel);
            Control.guiManager.OpenGUI(createRoleGUI);
        }
        else if (eventType == (int)GUIEventType.RETURN)//退出游戏账号
        {
            Control.actorManager.QuitAccountFreeData();
        }
        else if (eventType == (int)GUIEventType.ENTER_GAME)//开始游戏
        {
            if (PlayerManager.AlreadyCreateRoleList == null || 
                PlayerManager.AlreadyCreateRoleList.Count <= 0 || 
                curShowIndex == -1)
            {
                return;
            }
            Debuger.LogError(PlayerManager.AlreadyCreateRoleList[curShowIndex].strNickName + "]请求进入游戏>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            
            // Copies the chosen role's id and profession into the player and network state before
            // InitGame is called.
            PlayerManager.player.id = PlayerManager.AlreadyCreateRoleList[curShowIndex].iRoleID;
            PlayerManager.player.iProfessionID = PlayerManager.AlreadyCreateRoleList[curShowIndex].iProfession;
            NetManager.roleid = PlayerManager.player.id;

            Control.playerManager.InitGame(true);
        }
        else if (eventType == (int)GUIEventType.DELETE_ROLE)//删除角色
        {
            if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count <= 0 || curShowIndex == -1)
            {
                return;
            }
            // Opens the delete dialog on top without closing this screen.
            DeleteRoleGUI delRole = new DeleteRoleGUI();
            Control.guiManager.OpenGUI(delRole);
        }
    }

    public void SetFoucs(bool ok)
    {
        // Also passes focus on to the slider control.
        gdata.isFocus = ok;
        if (sliderControl != null)
            sliderControl.SetFoucs(ok);
    }
    //控件是否可用
    public void SetUIEnable(bool isEnable)
    {
        // False while a request is pending: this blocks GUIEvent and shows the request overlay. On
        // re-enable, the rim colours for the "wq" and "yf" parts are set from the selected role's
        // weapon and body star levels; a curShowIndex of -1 skips this.
        guiEnable = isEnable;
        NetworkReqGUI.isShow = !isEnable;//请求中样式屏蔽
        if (isEnable == true)
        {
            if (PlayerManager.curShowRoleGameObj != null && PlayerManager.AlreadyCreateRoleList.Count > 0 && curShowIndex>=0)
            {
                PlayerManager.iCurShowRoleWeaponLevel = PlayerManager.AlreadyCreateRoleList[curShowIndex].iWeaponStarLevel;
                PlayerManager.iCurShowRoleBodyLevel = PlayerManager.AlreadyCreateRoleList[curShowIndex].iBodyStarLevel;
                // The hit-star table is created if missing before the two colour lookups run.
                if (EquipmentManager.tableHitStars == null)
                {
                    EquipmentManager.tableHitStars = new TableHitStars();
                }
                //更新模型颜色
                Utils.ChangeSkinRimColor(PlayerManager.curShowRoleGameObj, Control.equipmentManager.GetEquipColor(PlayerManager.iCurShowRoleWeaponLevel), "wq");
                Utils.ChangeSkinRimColor(PlayerManager.curShowRoleGameObj, Control.equipmentManager.GetEquipColor(PlayerManager.iCurShowRoleBodyLevel), "yf"); 
            }
        }
        Debuger.Log("SelectRoleGUI---------isEnable-：" + isEnable);
    }
    /// <summary>
    /// 默认展示选择角色的模型
    /// </summary>
    public void ShowDefaultModel(string unShowModel)
    {
        rotateY = PlayerManager.vectDir.y;//记录最新模型朝向角度
        // Hides the model handed over by the previous screen.
        if (unShowModel != null)
        {
            Control.playerManager.ChangeModelToShow(unShowModel, null);
        }

        // With no roles, both indices become -1 and the UI is enabled right away.
        if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count == 0) 
        {
            //是没角色，不是请求状态，请求不显示模型，属性列表不显示，明细按扭灰
            curShowIndex = -1;//显示
            wantoShowIndex = -1;//等同
            SetUIEnable(true);
            return;
        }
        //寻找上次登陆角色
        for (int i = 0; i < PlayerManager.AlreadyCreateRoleList.Count; i++)
        {
            // Prefers the role last logged in.
            if (PlayerManager.AlreadyCreateRoleList[i].iRoleID == PlayerManager.lastLoginRole)
            {
                curShowIndex = i;//显示
                wantoShowIndex = i;//等同
                string professionName = PlayerManager.AlreadyCreateRoleList[i].strProfessionName;
                Control.playerManager.ChangeModelToShow(null, professionName, PlayerManager.AlreadyCreateRoleList[i].elements);
                return;
            }
        }        
        // No role matched the last login id, so the first role's model is shown.
        Control.playerManager.ChangeModelToShow(null, PlayerManager.AlreadyCreateRoleList[0].strProfessionName, PlayerManager.AlreadyCreateRoleList[0].elements);
    }

    /// <summary>
    /// 设置当前选择的角色
    /// </summary>
    /// <param name="isDeleteRole"></param>
    /// <param name="iCreatId"></param>
    public void SetCurSelectRole(bool isDeleteRole, int iCreatId=0)
    {
        // Checks run in order. An empty list gives -1, a deletion selects row 0, and an id of 0 or
        // less leaves the selection unchanged. Otherwise the row with that role id is selected; an
        // id that is not found also leaves the selection unchanged.
        if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count == 0)//做角色
        {
            curShowIndex = -1;//没角色需要重新设置为某一个有角色     
            wantoShowIndex = -1;
            return;
        }
        if (isDeleteRole)//刚删除
        {
            curShowIndex = 0;//没角色需要重新设置为某一个有角色            
            wantoShowIndex = 0;
            return;
        }

        if (iCreatId <= 0)
            return;
        //寻找创建角色并设置为当前角色
        for (int i = 0; i < PlayerManager.AlreadyCreateRoleList.Count; i++)
        {
            if (PlayerManager.AlreadyCreateRoleList[i].iRoleID == iCreatId)
            {
                curShowIndex = i;
                wantoShowIndex = i;
                return;
            }
        }
    }
}
