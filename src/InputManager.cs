/*
 * Reads mouse and touch input each frame, checks where each press starts against screen rectangles
 * built in Start, and publishes the results through static flags that other code reads, such as
 * isInLimitArea, isOneFingerCanRotate and iRotateFingerID. A two-finger pinch that starts inside
 * the zoom rectangle drives the main camera's zoom. A release inside the NPC-click rectangle
 * raycasts into the scene to select an NPC or another player, which may open a social menu whose
 * choice is handled by OnMenuCallBack. The isEnable flag gates that click and several wrapper
 * queries, but not the flag updates in Update.
 */
using UnityEngine;
using ComponentEngine;

public class InputManager : MonoBehaviour {

    // 摇杆相关
    public static GameObject joySticks;
    public static Joystick moveJoystick;
    // 左下角摇杆区域
    public static Rect rectJoyStick;
    // 右下角技能区域
    public static Rect rectSkillShow;
    // 缩放区域
    public static Rect rectZoomCamera;

    public static Rect rectClickNPC;

    public static Rect rectRotateCamera;

    // 可以通过右侧区域空白点进行摄像机旋转
    public static bool isOneFingerCanRotate = true;
    public static bool isTwoFingerCanRotate = false;
    /// <summary>
    /// -1 means no finger owns camera rotation; otherwise it holds the fingerId of the latest touch
    /// that began inside rectRotateCamera.
    /// </summary>
    public static int iRotateFingerID = -1;

    private Vector2 firstTouchPosition;
    private Vector2 secondTouchPosition;
    /// <summary>
    /// distance is this pass's finger spacing and storeDistance the previous one; their difference
    /// picks the zoom direction.
    /// </summary>
    private float distance;
    private float storeDistance;

    /// <summary>
    /// Press timestamps read by GetMouseButtonUpToMove to tell a short tap from a hold.
    /// </summary>
    private float timeMouseDown;
    private float timeTouchDown;
    private float timeTouchCount;

    /// <summary>
    /// The currently highlighted click target, kept so UnSelecteCharacter can clear it before a new
    /// selection.
    /// </summary>
    private NPCState touchedNPCState;
    private DomeUnitCore touchedDomeUnitCore;

    private bool isEnable = true;

    /// <summary>
    /// Where touch indices 0 and 1 first landed, in scaled top-left coordinates, kept across frames
    /// so the zoom test uses the starting points, not the current ones.
    /// </summary>
    public static Vector2 firstStartPosition = Vector2.zero;
    public static Vector2 secondStartPosition = Vector2.zero;

    /// <summary>
    /// True while a press that started on the joystick or skill area is held; it blocks pinch zoom.
    /// </summary>
    public static bool isInLimitArea = false;

    void Awake() {}

    void Start()
    {
        // Joystick and skill rectangles are anchored to the bottom-left and bottom-right corners
        // and sized by fightGUIScale; with scale 1 on a 1080-pixel-high screen the joystick rect
        // spans x 0 to 350 and y 800 to 1080.
        rectJoyStick = new Rect(0, Screen.height - 280f * Utils.fightGUIScale, 350f * Utils.fightGUIScale, 280f * Utils.fightGUIScale);
        rectSkillShow = new Rect(Screen.width - 340f * Utils.fightGUIScale, Screen.height - 340f * Utils.fightGUIScale, 340f * Utils.fightGUIScale, 340f * Utils.fightGUIScale);
        rectZoomCamera = new Rect((Screen.width - 900f * Utils.scaleX) / 2, (Screen.height - 450f * Utils.scaleY) / 2, 900f * Utils.scaleX, 450f * Utils.scaleY);
        // The rotate rectangle is a centered 600x450 box inside the 900x450 zoom box; at scale 1
        // on 1920x1080 it spans x 660 to 1260 and y 315 to 765.
        rectRotateCamera = new Rect((Screen.width - 600f * Utils.scaleX) / 2, (Screen.height - 450f * Utils.scaleY) / 2, 600f * Utils.scaleX, 450f * Utils.scaleY);
        rectClickNPC = new Rect(340f * Utils.fightGUIScale, 135f * Utils.fightGUIScale, 600f * Utils.fightGUIScale, 450f * Utils.fightGUIScale);
    }
    void Update()
    {
        // No input is processed while the game is in the install status.
        if (Control.gameStatus == Control.STATUS_INSTALL) {
            return;
        }
        // The mouse path runs only when no finger is down and returns early, so the touch loop
        // below never runs in the same frame.
        if(Input.touchCount <= 0)
        {
            if (Input.GetMouseButtonDown(0)) {
                timeMouseDown = Time.time;

                // Each left press re-evaluates the limit-area flag from scratch.
                if (IsStartPosInLimitArea(ScaledScreenMousePosition)) {
                    isInLimitArea = true;
                } else {
                    isInLimitArea = false;
                }
            }

            // A left release in the NPC rectangle clicks regardless of where the press began.
            if (Input.GetMouseButtonUp(0) && rectClickNPC.Contains(ScaledScreenMousePosition)) {
                CharacterClick();
            }

            // A right press decides whether dragging may rotate the camera for this press.
            if (Input.GetMouseButtonDown(1)) {
                if (rectRotateCamera.Contains(ScaledScreenMousePosition)) {
                    isOneFingerCanRotate = true;
                } else {
                    isOneFingerCanRotate = false;
                }
            }
            return;
        }

        // With two fingers the zoom block at the end runs once per index in the same frame; the
        // second pass sees no change in distance, so the camera zooms at most once per frame.
        for(int i = 0 ; i < Input.touchCount; i++)
        {
            // 按下
            if(Input.GetTouch(i).phase == TouchPhase.Began) {
                // Only a lone first finger stamps the tap timer, so a second finger landing does
                // not restart it.
                if (Input.touchCount == 1) {
                    timeTouchDown = Time.time;
                }

                Vector2 scaledTouchPosition = GetScaledTouchPos(i);

                // Any finger landing on the joystick or skill area sets the flag; it is cleared
                // only when the last finger lifts.
                if (IsStartPosInLimitArea(scaledTouchPosition)) {
                    isInLimitArea = true;
                }

                // The index is the position in this frame's touch list, not the fingerId; touches
                // beyond the second are not tracked.
                if (i == 0) {
                    firstStartPosition = scaledTouchPosition;
                } else if (i == 1) {
                    secondStartPosition = scaledTouchPosition;
                }

                // One-finger rotation is switched off by any touch starting outside the rotate box
                // and restored when the last finger lifts.
                if (!rectRotateCamera.Contains(scaledTouchPosition)) {
                    isOneFingerCanRotate = false;
                }

                // The most recent touch to begin decides two-finger rotation, overriding earlier
                // fingers.
                if (rectRotateCamera.Contains(scaledTouchPosition)) {
                    isTwoFingerCanRotate = true;
                    iRotateFingerID = GetTouch(i).fingerId;
                } else {
                    isTwoFingerCanRotate = false;
                    iRotateFingerID = -1;
                }
            }

            // 抬起
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                // The ending touch is still counted in this frame, so a count of 1 or less means
                // the last finger is lifting.
                if (Input.touchCount <= 1) {
                    isInLimitArea = false;
                    isOneFingerCanRotate = true;
                }

                if (Input.touchCount == 1) {
                    // Tap duration is measured only when a lone finger lifts.
                    timeTouchCount = Time.time - timeTouchDown;

                    // Only a lone finger lifting inside the NPC rectangle counts as a character
                    // tap.
                    if (rectClickNPC.Contains(GetScaledTouchPos(i))) {
                        CharacterClick();
                    }
                }
                
                // Any finger lifting cancels two-finger rotation.
                isTwoFingerCanRotate = false;
                iRotateFingerID = -1;
            }

            // A finger that has not moved this frame keeps its last moved position for the
            // distance measurement.
            if (Input.GetTouch(i).phase == TouchPhase.Moved) {
                if (i == 0) {
                    firstTouchPosition = GetScaledTouchPos(i);
                } else if (i == 1) {
                    secondTouchPosition = GetScaledTouchPos(i);
                }
            }

            // 缩放
            if (Input.touchCount > 1 &&
                PlayerManager.playerPos != null && Control.sceneManager.mainCameraScript != null
                && !isInLimitArea
                && rectZoomCamera.Contains(firstStartPosition) 
                && rectZoomCamera.Contains(secondStartPosition)) {

                    // Pinch zoom needs both start points inside the zoom box and no press on the
                    // limit area, and it takes over from two-finger rotation.
                    isTwoFingerCanRotate = false;
                    iRotateFingerID = -1;

                    distance = Vector2.Distance(firstTouchPosition, secondTouchPosition);

                    // Spreading the fingers zooms by -0.5 and pinching by 0.5; for example 200 to
                    // 230 calls ZoomDistance(-0.5f), while an unchanged distance does nothing.
                    if (distance - storeDistance > 0) {
                        Control.sceneManager.mainCameraScript.ZoomDistance(-0.5f);
                    }
                    if (distance - storeDistance < 0) {
                        Control.sceneManager.mainCameraScript.ZoomDistance(0.5f);
                    }

                    storeDistance = distance;
            }
        }
    }

    /// <summary>
    /// 角色模型被左键点击回调
    /// </summary>
    private void CharacterClick() {
        // Skipped when input is disabled or no main camera exists.
        if (!isEnable || Camera.main == null) {
            return;
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // The ray starts at the mouse position; nothing changes if nothing is hit, any GUI or
        // special GUI is open, names are disabled or a guide is running.
        if (Physics.Raycast(ray, out hit) && !Control.guiManager.IsHaveOpenGUI() 
            && !Control.guiManager.IsSpecialGUIOpened() && !Config.isDisableShowName
            && !Control.myGuideManager.IsGuiding) {
            // The old selection is cleared before the tag check, so clicking an untagged object
            // still deselects.
            UnSelecteCharacter();

            GameObject model = hit.collider.gameObject;
            // An NPC is clicked and highlighted only if it carries an NPCState component.
            if (model.tag == "NPC") {
                NPCState state = model.GetComponent<NPCState>();
                if (state != null) {
                    state.ClickNpc();
                    state.SetSelected(true);

                    touchedNPCState = state;
                }
            } else if (model.tag == "Player") {
                // Other players respond only when the player is in scene or the scene type is
                // EWild.
                if (PlayerManager.isInScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild) {
                    DomeUnitCore v_domeUnitCore = SceneManager.sceneCore.GetUnitByGameObject(model);
                    v_domeUnitCore.SetSelected(true);

                    touchedDomeUnitCore = v_domeUnitCore;

                    // Clicking your own character highlights it but opens no menu.
                    if (v_domeUnitCore.iBaseId != PlayerManager.player.id)  {
                        SocialBody socialBody = new SocialBody();
                        socialBody.id = v_domeUnitCore.iBaseId;
                        socialBody.name = v_domeUnitCore.strName;
                        // Team members get menu list 1 and others list 10; the title reads like
                        // "LV35 " followed by the unit's name.
                        if (TeamManager.FieldTeam.IsInTeam(socialBody.id))
                        {
                            Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, socialBody, OnMenuCallBack, SocialStaticInfo.AllSocialMenuItemLists[1].ToArray(), string.Format("LV{0} {1}", v_domeUnitCore.iLevel, v_domeUnitCore.strName)));
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, socialBody, OnMenuCallBack, SocialStaticInfo.AllSocialMenuItemLists[10].ToArray(), string.Format("LV{0} {1}", v_domeUnitCore.iLevel, v_domeUnitCore.strName)));
                        }
                    }

                }
            }
        }
    }

    private void OnMenuCallBack(SocialMenuItem menu_item, int item_index, object obj)
    {
        // obj is the SocialBody passed to GameMenuGUI in CharacterClick; menu items without a case
        // do nothing.
        SocialBody body = (SocialBody)obj;
        switch (menu_item)
        {
            case SocialMenuItem.wildInviteJoin:
                // The inviting flag and the online mark are set before OnSelectPlayer is called.
                Control.fightGUI.isInviting = true;
                body.online = true;
                Control.fightGUI.OnSelectPlayer(body, SocialType.UnKnow, null);
                break;
            case SocialMenuItem.checkPlayer:
                Control.playerManager.RequestOtherPlayerData(true, body.id, null);
                break;

            case SocialMenuItem.chat:
                ChatSystemGUI.SetToPrivateChat(body.id, body.name, body.profession);
                break;
            case SocialMenuItem.addFriend:
                // The fourth argument is 1 for addFriend and 2 for blackList.
                SocialManager.Add(true, body.name, body.id, 1, null);
                break;
            case SocialMenuItem.blackList:
                SocialManager.Add(true, body.name, body.id, 2, null);
                break;
            case SocialMenuItem.mail:
                SocialGUI.WriteMailToPlayer(body.id, body.name, string.Empty);
                break;
            case SocialMenuItem.copyName:
                // The name is appended to any text already in the chat input before the chat
                // window opens.
                ChatMainGUI.Instance.InputContent += body.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;

		}
	}

    /// <summary>
    /// Both the NPC and the unit highlight are cleared, so at most one target stays selected after
    /// a click.
    /// </summary>
    private void UnSelecteCharacter() {
        if (touchedNPCState != null) {
            touchedNPCState.SetSelected(false);
            touchedNPCState = null;
        }

        if (touchedDomeUnitCore != null) {
            touchedDomeUnitCore.SetSelected(false);
            touchedDomeUnitCore = null;
        }
    }

    /// <summary>
    /// 是否允许点击世界地图
    /// </summary>
    public void SetEnable(bool ok) {
        // SetEnable and SetOpenOrClose write the same flag; the last call wins.
        isEnable = ok;
    }

    /// <summary>
    /// 判断触摸点是否为禁区域
    /// </summary>
    /// <param name="start">触摸点</param>
    private bool IsStartPosInLimitArea(Vector2 start) {
        // The limit area is the union of the joystick and skill rectangles.
        if (rectJoyStick.Contains(start) ||
            rectSkillShow.Contains(start)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 摇杆摆放
    /// </summary>
    /// <param name="load">加载摇杆</param>
    public void SetJoystickObject(bool load) {
        // A false argument does nothing; each true call creates a new Joysticks object and
        // overwrites both statics.
        if (!load) {
            return;
        }

        // 创建摇杆对象
        joySticks = new GameObject("Joysticks");

        // 挂载摇杆脚本
        moveJoystick = joySticks.AddComponent<Joystick>();
    }

    /// <summary>
    /// 输入控制是否可用
    /// </summary>
    public void SetOpenOrClose(bool oc) {
        isEnable = oc;
    }

    /// <summary>
    /// 获得输入管理控制状态
    /// </summary>
    public bool GetState() {
        return isEnable;
    }

    /// <summary>
    /// 触摸点击点数
    /// </summary>
    public int GetTouchCount() {
        // Reports zero touches while input is disabled, even if fingers are down.
        if (isEnable) {
            return Input.touchCount;
        }
        return 0;
    }

    /// <summary>
    /// 触摸点坐标
    /// </summary>
    public Touch GetTouch(int index) {
        // Not gated by isEnable; the index must be below Input.touchCount.
        return Input.GetTouch(index);
    }

    public Vector2 GetScaledTouchPos(int index) {
        Vector2 temp = Input.GetTouch(index).position;
        // Flips Unity's bottom-left pixel origin to top-left and divides by the GUI scale; with
        // height 1080 and scale 2, (400, 1000) becomes (200, 40).
        return new Vector2(temp.x / GUIManager.gui_scale.x, (Screen.height - temp.y) / GUIManager.gui_scale.y);
    }

    public Vector2 GetScaledTouchPos(Touch touch) {
        Vector2 temp = touch.position;
        return new Vector2(temp.x / GUIManager.gui_scale.x, (Screen.height - temp.y) / GUIManager.gui_scale.y);
    }

    /// <summary>
    /// 触摸状态
    /// </summary>
    public TouchPhase GetTouchStatus(int index) {
        // Returns Canceled instead of calling GetTouch when no finger is down.
        if (Input.touchCount > 0) {
            return Input.GetTouch(index).phase;
        }
        return TouchPhase.Canceled;
    }

    /// <summary>
    /// 获取UI上的缩放鼠标点击坐标
    /// </summary>
    public Vector2 ScaledUIMousePosition {
        get
        {
            // Same flip and scale as ScaledScreenMousePosition, but offset by the current UI
            // origin.
            float x = (Input.mousePosition.x - GUIManager.currShowUIox) / GUIManager.gui_scale.x;
            float y = (Screen.height - Input.mousePosition.y - GUIManager.currShowUIoy) / GUIManager.gui_scale.y;
            return new Vector2(x, y);
        }
    }

    /// <summary>
    /// 获取屏幕上的缩放的鼠标点击坐标
    /// </summary>
    public Vector2 ScaledScreenMousePosition {
        get
        {
            float x = Input.mousePosition.x / GUIManager.gui_scale.x;
            float y = (Screen.height - Input.mousePosition.y) / GUIManager.gui_scale.y;
            return new Vector2(x, y);
        }
    }

    /// <summary>
    /// 滑动向量
    /// </summary>
    public Vector2 GetDeltaPos(int index) {
        return Input.GetTouch(index).deltaPosition;
    }

    /// <summary>
    /// 鼠标按下
    /// </summary>
    /// <param name="type">0为左键 1为右键 2为滚轮中间</param>
    public bool GetMouseButtonDown(int type) {
        if (isEnable && Input.GetMouseButtonDown(type)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 鼠标持续按下
    /// </summary>
    /// <param name="type">0为左键 1为右键 2为滚轮中间</param>
    public bool GetMouseButton(int type) {
        if (isEnable && Input.GetMouseButton(type)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 鼠标抬起
    /// </summary>
    /// <param name="type">0为左键 1为右键 2为滚轮中间</param>
    public bool GetMouseButtonUp(int type) {
        if (isEnable) {
            return Input.GetMouseButtonUp(type);
        }
        return false;
    }
    
    /// <summary>
    /// 鼠标抬起移动
    /// </summary>
    public bool GetMouseButtonUpToMove() {
        if (isEnable) {
            // For touch, this fires only in the frame a lone touch ends, using the time since that
            // touch began.
            if (Input.touchCount == 0) {
                bool mouseUp = Input.GetMouseButtonUp(0);
                // A tap counts only if released under 0.3 seconds after the press; a press at 10.0
                // released at 10.2 returns true, at 10.4 false.
                if (mouseUp && Time.time - timeMouseDown < 0.3) {
                    return true;
                }
            } else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended && Time.time - timeTouchDown < 0.3) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 游戏屏幕截图
    /// </summary>
    /// <param name="width">截图的宽度</param>
    /// <param name="height">截图的高度</param>
    /// <param name="x">截图的x坐标</param>
    /// <param name="y">截图的y坐标</param>
    public void PrintScreen(int width, int height, int x = 0, int y = 0, bool hideUIAndJoystick = false, bool isShareToOther = false)
    {
        // The capture runs as a coroutine started on this component, so it can span several
        // frames.
        StartCoroutine(Utils.PrintScreen(width, height, x, y, hideUIAndJoystick, isShareToOther));
    }

    /// <summary>
    /// 是否隐藏摇杆的图片
    /// </summary>
    /// <param name="isHide">隐藏或出现</param>
	public void HideJoystickTex(bool isHide) {
		// Does nothing until SetJoystickObject(true) has created the joystick.
		if(moveJoystick != null) {
			moveJoystick.SetView(!isHide);
		}
    }
}
