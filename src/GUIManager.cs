/*
 * Keeps a stack of open windows in a linked list whose last node has focus and input, and applies
 * open and close requests that callers queue. Update handles at most one queued close and then at
 * most one queued open per frame, runs each window's Action and the sliding tip windows, and shows
 * or hides the joystick according to the count of full-screen windows. OnGUI applies the screen
 * scale, then draws the scene UI, the window stack from bottom to top with a dark backdrop and a
 * currency bar, and finally the singleton overlays and tips. Windows with id 11 do not enter the
 * stack; they go to a separate list, and each new one pushes the earlier ones upward. A second
 * class loads story records from a table file into a static dictionary keyed by story id, and
 * opens a story window through the same open queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIManager : MonoBehaviour
{

    /// <summary>
    /// Signature shared by both notifications; the argument is the window that was opened or
    /// closed.
    /// </summary>
    public delegate void GUIEventCallBack(IGUI igui);

    /// <summary>
    /// Raised at the end of OpenGUI2 once the window is on the stack and counted; tips with id 11
    /// return before this point and never raise it.
    /// </summary>
    public GUIEventCallBack OnGUIOpened;

    /// <summary>
    /// Raised only from Update, after a queued close has removed the window from common_windows and
    /// called its Close.
    /// </summary>
    public GUIEventCallBack OnGUIClosed;

    /// <summary>
    /// Window stack in draw order: First is drawn first and Last is drawn on top. Last is the
    /// window that holds focus and can take input in Show.
    /// </summary>
    private LinkedList<IGUI> common_windows = new LinkedList<IGUI>();

	//特殊的GUI,可以个计划窗口同时共存
    private LinkedList<IGUI> tipsInfoGUIs = new LinkedList<IGUI>();

    /// <summary>
    /// Filled by OpenGUI and drained one entry per Update, so N requests made in the same frame
    /// need N frames. GetGUICount and IsHasOpenGUI also read the requests that are still waiting
    /// here.
    /// </summary>
    private Queue<IGUI> open_queue = new Queue<IGUI>();

    /// <summary>
    /// Filled by the CloseGUI overloads and CloseAllGUI, and drained one entry per Update before
    /// the open queue. An entry that is no longer in the stack is dropped, but the top window is
    /// still refocused and the camera is still updated.
    /// </summary>
    private Queue<IGUI> close_queue = new Queue<IGUI>();

    /// <summary>
    /// Assigned by SetControlObject; OnGUI calls DrawUI only after it has been assigned.
    /// </summary>
    private Control control;

    /// <summary>
    /// Created on the first OpenGUI2 call by InitEconomicGuiRes. DrawEconomic reads its rects and
    /// images without a null check, so the resource must exist before any full-screen window is
    /// drawn.
    /// </summary>
    private GUIResource guiRes;

    /// <summary>
    /// Last guid handed out by GetGUID; it starts at 0, so the first window opened gets guid 1.
    /// </summary>
    private int guidCount = 0;

	/// <summary>
	/// Written by GUIEvent and read once through GetCurrentGUIActionType, which resets it to -1.
	/// </summary>
	public int currentGUIEventType = -1;

    /// <summary>
    /// Last event type passed to SetFilterEvent, recorded whichever window it was meant for.
    /// </summary>
    public int currentGUIFilterEventType = -1;

    /// <summary>
    /// Number of full-screen windows on the stack. OpenGUI2 raises it, and it is lowered when such
    /// a window is closed or replaced. While it is above zero the fight GUI is not drawn and the
    /// joystick is hidden.
    /// </summary>
    private int full_screen_count = 0;

    /// <summary>
    /// Cleared and refilled through the new top window's SetGUIResourceList each time the top of
    /// the stack changes.
    /// </summary>
    public List<GUIResource> guiResources = new List<GUIResource>();

    /// <summary>
    /// Ratio of the real screen size to Screen.src_width and src_height, recomputed at the end of
    /// every Update. For example, a 1920x1080 screen against a 960x540 source gives 2 on each axis.
    /// </summary>
    public static Vector3 gui_scale = Vector3.one;

    /// <summary>
    /// Rebuilt from gui_scale at the start of each OnGUI and assigned to GUI.matrix, so drawing
    /// code can work in source-resolution coordinates.
    /// </summary>
    public static Matrix4x4 gui_matrix = Matrix4x4.identity;

	//测试射线检测碰撞位置
	private bool show_ray_pos = false;
	private RaycastHit ray_hit;

    public int currentGUIType = 0;//当前要打开的界面ID
    /// <summary>
    /// Stored together with currentGUIType when SetFilterEvent finds no open window with the
    /// requested id.
    /// </summary>
    public int currentEventType = 0;

    public bool isNeedCheckGuide = false;//当界面全部关闭时是否需要检查指引

    public bool isNeedCheckGuide2 = false;//是否需要检查指引2

    /// <summary>
    /// Base size for the full-screen test: a window counts as full screen only when both of its
    /// truncated dimensions reach these values.
    /// </summary>
    public static float guiWidth;
    public static float guiHeight;

    public static bool is43Screen = false;

    public static float scaleUIX;

    public static float scaleUIY;

    public static float currShowUIox;//当界面前一个开始位置X

    public static float currShowUIoy;//当界面前一个开始位置Y

    /// <summary>
    /// SetFilterEvent routes an event filter value to the right window. guitype 100 goes to the
    /// fight GUI. Any other value is looked up with FindGUI, which also returns the singletons for
    /// ids 106, 34 and 39 while they are shown. A window whose data id is 15 is cast to
    /// FullScreenGUI and the value is set on its halves; the right half is set only when a left
    /// half exists. Any other window gets the value directly, and an id with no open window is
    /// stored for later use.
    /// </summary>
    public void SetFilterEvent(int guitype, int eventtype)
    {
        currentGUIFilterEventType = eventtype;

        if (guitype == 100)
        {
            GuiData data = Control.fightGUI.GetGUIData();
            data.filterEvent = eventtype;
        }
        else
        {
            IGUI igui = FindGUI(guitype);

            if (igui != null)
            {
                GuiData data = igui.GetGUIData();
                if (data.id == 15)
                {
					//大型掉落页面，第一个参数个是左边那个个GUI处理
                    FullScreenGUI fgui = (FullScreenGUI)igui;

                    IGUI lgui = fgui.GetLeftGUI();

                    if (lgui != null)
                    {
                        lgui.GetGUIData().filterEvent = eventtype;

                        if (fgui.GetRightGUI() != null)
                        {
                            fgui.GetRightGUI().GetGUIData().filterEvent = eventtype;
                        }
                    }
                }
                else
                {
					//在标题栏，或关闭按钮点击时，设置本界面无法操作节点码
                    data.filterEvent = eventtype;
                }
            }
            else
            {
                currentGUIType = guitype;
                currentEventType = eventtype;
            }
        }
    }


	/// <summary>
	/// 在场景中有MonoBehaviour脚本来调用本类的这个方法，
	/// 我觉得脚本和GUI不该有关联，所以无用，统一在总控入口LoadingGUI.cs中调用了
	/// </summary>
	/// <param name="control"></param>
    public void SetControlObject(Control control)
    {
        this.control = control;
    }

    void Awake()
    {
		//函数作用：加载对象，并确认在瓦片场景切换时它不会被销毁。
        DontDestroyOnLoad(this);
    }

    // The one full-screen test that opening, closing and replacing a window share.
    static bool IsFullScreen(GuiData data)
    {
        // The casts truncate before comparing. With guiWidth 960, a window 959.9 wide gives 959 <
        // 960 and does not count as full screen, while 960.4 does.
        return (int)data.width >= (int)guiWidth && (int)data.height >= (int)guiHeight;
    }

    /// <summary>
    /// Update processes the close before the open, so if a close and an open are both queued, the
    /// stack shrinks before the new window is pushed. Window actions, tip movement and the joystick
    /// state all run after the stack has changed for this frame.
    /// </summary>
    void Update()
    {

        if (close_queue.Count > 0)
        {
            IGUI igui = close_queue.Dequeue();

            // Set on every processed close, whether or not the window was found on the stack.
            SceneManager.isTouchGUIButton = true;

            LinkedListNode<IGUI> node = common_windows.First;
            for (; node != null; node = node.Next)
            {
                if (node.Value == igui)
                {
                    // The counter is lowered only for a window found on the stack, which mirrors
                    // the increment in OpenGUI2. Ids 55, 54 and 37 close without the sound but are
                    // still counted.
                    if (IsFullScreen(igui.GetGUIData()))
                    {
						if (igui.GetGUIData().id != 55 && igui.GetGUIData().id != 54 && igui.GetGUIData().id != 37)
						{
							Control.audioManager.PlaySound("yx_ui_guangbi", 0, 0);
						}
                        full_screen_count--;
                    }
                    break;
                }
            }

            // node is non-null here only if the search loop broke on a match.
            if (node != null)
            {
                common_windows.Remove(node);

                // The guide trigger fires before Close, and the window id is passed as a string.
                Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ECloseGUI, node.Value.GetGUIData().id.ToString());
                node.Value.Close();

                if (OnGUIClosed != null)
                {
                    OnGUIClosed(node.Value);
                }
                
            }

            // Focus and the resource list move to the new top window. When the stack becomes
            // empty, guiResources keeps whatever it held before.
            if (common_windows.Last != null)
            {
                common_windows.Last.Value.SetFoucs(true);

                guiResources.Clear();
                common_windows.Last.Value.SetGUIResourceList();
            }

            UpdateCamera();
        }

        if (open_queue.Count > 0)
        {
            IGUI igui = open_queue.Dequeue();

            if (igui != null)
            {
                // A request for a window that is already open brings it to the top: the current
                // top loses focus and the node moves to the end of the list. Init and OpenGUI2 are
                // skipped, so the guid and full_screen_count stay unchanged.
                LinkedListNode<IGUI> node = common_windows.Find(igui);

                if (node == null)
                {
                    // Init runs for every new window, including tips with id 11 that OpenGUI2 then
                    // sends to tipsInfoGUIs.
                    igui.Init();

                    OpenGUI2(igui, common_windows);
                }
                else
                {
                    if (common_windows.Last != null)
                    {
                        common_windows.Last.Value.SetFoucs(false);
                    }

                    common_windows.Remove(node);

                    common_windows.AddLast(node);

                    node.Value.SetFoucs(true);
                }

                // Both paths, and tips too, fire the open guide trigger, rebuild guiResources from
                // this window and update the camera.
                Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EOpenGUI, igui.GetGUIData().id.ToString());

                guiResources.Clear();
                igui.SetGUIResourceList();

                UpdateCamera();
            }
        }

		//改变界面的坐标
		DoAction();

        //特殊的GUI,可以个计划窗口同时共存
        SpecialGUIAciton();

        // Only during the game loop: the joystick is hidden while a scene loads or while any
        // full-screen window is counted.
        if (Control.gameStatus == Control.STATUS_GAMELOOP)
        {
            if (Control.sceneManager.isLoadingScene() || full_screen_count > 0)
            {
                if (InputManager.joySticks != null)
                {
                    InputManager.joySticks.SetActive(false);
                }
            }
            else
            {
                if (InputManager.joySticks != null)
                {
                    InputManager.joySticks.SetActive(true);
                }
            }
        }

        // The singleton overlays get their Action every frame, apart from the window stack.
        ForceChangeGUI.Instance.Action();     
        ChatBillboardGUI.Instance.Action();
        GetPropsTipsGUI.Instance.Action();
        UsePropsGUI.Instance.Action();
        OpenNewSystemGUI.Instance.Action();
        TrackBaoZangGUI.Instance.Action();

        TowerFightingPromptGUI.Instance.Action();
        gui_scale.x = (float)UnityEngine.Screen.width / (float)Screen.src_width;
        gui_scale.y = (float)UnityEngine.Screen.height / (float)Screen.src_height;
    }

    void OnGUI()
    {
        // Applies the scale computed in Update to all drawing in this OnGUI call.
        gui_matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, gui_scale);
        GUI.matrix = gui_matrix;

		// Restored after the overlays have been drawn and before the debug label.
		bool org_guiEnabled = GUI.enabled;

        // && binds tighter than ||. Outside of Repaint, controls drawn here are enabled only with
        // fewer than two touches, an empty window stack and the input state on. Repaint events
        // always pass, so disabled controls are still drawn.
        GUI.enabled = Input.touchCount < 2 && common_windows.Count == 0 && Control.inputManager.GetState() || Event.current.type == EventType.Repaint;
		if (control)
		{
			control.DrawUI();
		}
        
        // The fight GUI appears only in the game loop, outside scene loading, and while no
        // full-screen window covers it.
        if (Control.gameStatus == Control.STATUS_GAMELOOP && !Control.sceneManager.isLoadingScene())
        {
            if (full_screen_count == 0)
            {
                Control.fightGUI.Draw();
            }
        }

        if(!Control.isLoadSelectRoleScene)
            Show();

        Control.guideManager.Draw();

        // Overlays drawn after Show appear above the window stack. Show restores GUI.enabled on
        // exit, so these overlays follow the empty-stack rule set at the start of OnGUI.
        ChatBillboardGUI.Instance.Draw();     

                UsePropsGUI.Instance.Draw();       

                ForceChangeGUI.Instance.Draw();    

                SpecialGUIDraw();         
        GetPropsTipsGUI.Instance.Draw();
        TrackBaoZangGUI.Instance.Draw();
        OpenNewSystemGUI.Instance.Draw();
        Graphics.DrawMissonProgress();
        Graphics.DrawMissionComplete();

        TowerFightingPromptGUI.Instance.Draw();
		
		GUI.enabled = org_guiEnabled;

		//测试射线检测碰撞位置
		if (show_ray_pos)
		{
			GUI.Label(new Rect(Control.inputManager.ScaledScreenMousePosition.x - 100, Control.inputManager.ScaledScreenMousePosition.y - 10, 200, 20), ray_hit.point.ToString());
		}

		// Drawn last and after GUI.enabled is restored, so it sits above everything and uses the
		// caller's enabled state.
		Control.myGuideManager.Draw();
    }

    /// <summary>
    /// Only queues the request. The window joins the stack in a later Update, so FindGUI and
    /// GetCurrentGUI do not see it yet. A null entry is dequeued and ignored.
    /// </summary>
    public void OpenGUI(IGUI gui)
    {
        open_queue.Enqueue(gui);
    }

    /// <summary>
    /// Pushes a window that is not yet on the stack. Tips with id 11 are diverted first. Windows
    /// marked isSingleUI replace an open one with the same id. The window then gets a guid, focus
    /// and Open, and full-screen windows are counted.
    /// </summary>
    private void OpenGUI2(IGUI gui, LinkedList<IGUI> target_list)
    {
        if (gui == null || target_list == null)
        {
            return;
        }

        GuiData gdata = gui.GetGUIData();

        if (gdata == null)
        {
            return;
        }

        //特殊的GUI,可以个计划窗口同时共存
        if (SpecialGUIOpen(gdata, gui))
        {
            return;
        }


        // Makes sure the currency bar resource exists before Show can draw a full-screen window.
        InitEconomicGuiRes();

        LinkedListNode<IGUI> node = null;

        // Only the first window on the stack with the same id is replaced.
        if (gdata.isSingleUI)
        {
            IGUI old_gui = null;

            node = target_list.First;

            while (node != null)
            {
                if (node.Value.GetGUIData().id == gdata.id)
                {
                    old_gui = node.Value;
                    break;
                }

                node = node.Next;
            }

            if (old_gui != null)
            {
                if (IsFullScreen(old_gui.GetGUIData()))
                {
                    full_screen_count--;
                }

                // The old instance is closed directly and does not go through close_queue, so
                // OnGUIClosed and the close guide trigger do not fire for it.
                old_gui.Close();

                target_list.Remove(node);
            }
        }

        // The new window always goes on top, and the previous top loses focus before the new one
        // gains it.
        node = target_list.AddLast(gui);

        if (node.Previous != null)
        {
            node.Previous.Value.SetFoucs(false);
        }

        // A fresh guid is assigned on each push, and FindGUI(long) looks windows up by it.
        gui.GetGUIData().guid = GetGUID();

        gui.SetFoucs(true);

        gui.Open();

        // Full-screen windows are counted and play the opening sound, except for ids 55, 54 and
        // 37. Smaller windows play a different sound and are not counted.
        if (IsFullScreen(gui.GetGUIData()))
        {
			if (gui.GetGUIData().id != 55 && gui.GetGUIData().id != 54 && gui.GetGUIData().id != 37)
			{
                Control.audioManager.PlaySound("yx_ui_chuangkou1", 0, 0);
			}
            full_screen_count++;
        }
        else
        {
            Control.audioManager.PlaySound("yx_ui_chuangkou2", 0, 0);
        }

		if (OnGUIOpened != null)
		{
			OnGUIOpened(gui);
		}
    }

    /// <summary>
    /// Runs the task guide check once the stack is empty. The flag is cleared first, so the check
    /// happens only once for each time the flag is set.
    /// </summary>
    private void CheckGuide()
    {
		//如果所有的GUI都打开了，还有指引需要，需要打开相应的GUI
        if (isNeedCheckGuide && common_windows.Count <= 0)
        {
            isNeedCheckGuide = false;

            Control.taskManager.CheckGuideTask2();
        }
    }

	/// <summary>
	/// 把LinkedList对象的所有窗口对象放到关闭UI的队列中（Queue容器）
	/// </summary>
    public void CloseAllGUI()
    {
        // Queued from the top down, so Update closes the top window first, one per frame. Windows
        // still waiting in open_queue are not included.
        for (LinkedListNode<IGUI> node = common_windows.Last; node != null; node = node.Previous)
        {
            close_queue.Enqueue(node.Value);
        }
    }

    /// <summary>
    /// 把LinkedList容器最后一个对象放入Queue容器close_queue中
    /// </summary>
    public void CloseGUI()
    {
        // Queues whatever is on top at the time of the call. Calling it twice in one frame queues
        // the same window twice, and the second entry is then dropped because the window is no
        // longer found.
        if (common_windows.Count > 0)
        {
            close_queue.Enqueue(common_windows.Last.Value);            
        }
    }

    /// <summary>
    /// Id 11 closes the oldest tip immediately and returns. Any other id queues the first matching
    /// window on the stack; an id with no open window is ignored.
    /// </summary>
    public void CloseGUI(int id)
    {
        //特殊的GUI,可以个计划窗口同时共存
        if (SpecialGUIClose(id))
        {
            return;
        }

        LinkedListNode<IGUI> node = common_windows.First;

        while (node != null)
        {
            if (node.Value.GetGUIData().id == id)
            {
                break;
            }

            node = node.Next;
        }

        if (node != null)
        {
            close_queue.Enqueue(node.Value);
        }
    }

    /// <summary>
    /// A tip is closed immediately. Any other non-null window is queued even if it is not on the
    /// stack, and Update then drops it.
    /// </summary>
    public void CloseGUI(IGUI igui)
    {
        //特殊的GUI,可以个计划窗口同时共存
        if (SpecialGUIClose(igui))
        {
            return;
        }

        if (igui == null)
        {
            return;
        }

        close_queue.Enqueue(igui);
    }

    /// <summary>
    /// Counts the stack plus pending opens that are not tips. For example, 2 open windows and a
    /// queue holding one TipsInfoGUI and one other window give 3.
    /// </summary>
    public int GetGUICount()
    {
        if (open_queue.Count > 0)
        {
            int count = 0;
            foreach (IGUI igui in open_queue)
            {
                if (!(igui is TipsInfoGUI))
                {
                    count++;
                }
            }

            return common_windows.Count + count;
        }

        return common_windows.Count;
    }

    /// <summary>
    /// True only when the stack is non-empty; queued requests and tips are ignored.
    /// </summary>
    public bool IsHaveOpenGUI()
    {
        return GetCurrentGUI() != null;
    }

    /// <summary>
    /// True for a tip, a stacked window or a pending open. A window waiting in close_queue still
    /// counts as open until Update removes it.
    /// </summary>
    public bool IsHasOpenGUI(IGUI igui)
    {
        //特殊的GUI,可以个计划窗口同时共存
        if (IsHasSpecialGUI(igui))
        {
            return true;
        }

        if (common_windows.Contains(igui) || open_queue.Contains(igui))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Searches the stack from the bottom and returns the first match. For ids 106, 34 and 39 it
    /// then falls back to the singleton overlay while its isShow is set.
    /// </summary>
    public IGUI FindGUI(int id)
    {
        LinkedListNode<IGUI> node = common_windows.First;
        while (node != null)
        {
            if (node.Value.GetGUIData().id == id)
            {
                return node.Value;
            }

            node = node.Next;
        }

        if (id == 106 && UsePropsGUI.Instance.GetGUIData().isShow)
        {
            return UsePropsGUI.Instance;
        }

        if (id == 34 && OpenNewSystemGUI.Instance.GetGUIData().isShow)
        {
            return OpenNewSystemGUI.Instance;
        }

        if (id == 39 && TrackBaoZangGUI.Instance.GetGUIData().isShow)
        {
            return TrackBaoZangGUI.Instance;
        }

        return null;
    }

    /// <summary>
    /// Checks only those three singleton overlays; tips in tipsInfoGUIs are not considered.
    /// </summary>
    public bool IsSpecialGUIOpened()
    {
        if (UsePropsGUI.Instance.GetGUIData().isShow)
        {
            return true;
        }

        if (OpenNewSystemGUI.Instance.GetGUIData().isShow)
        {
            return true;
        }

        if (TrackBaoZangGUI.Instance.GetGUIData().isShow)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Searches only the stack, by the guid that OpenGUI2 assigned.
    /// </summary>
    public IGUI FindGUI(long guid)
    {
        LinkedListNode<IGUI> node = common_windows.First;
        while (node != null)
        {
            if (node.Value.GetGUIData().guid == guid)
            {
                return node.Value;
            }

            node = node.Next;
        }

        return null;
    }

    /// <summary>
    /// Returns the window just below the top, or null when fewer than two windows are open.
    /// </summary>
    public IGUI GetLastGUI()
    {
        if (common_windows.Last != null && common_windows.Last.Previous != null)
        {
            return common_windows.Last.Previous.Value;
        }

        return null;
    }

    public IGUI GetCurrentGUI()
    {
        if (common_windows.Last != null)
        {
            return common_windows.Last.Value;
        }

        return null;
    }

    /// <summary>
    /// Returns a zero rect when nothing is open or the top window has no data.
    /// </summary>
    public Rect GetGUIRect()
    {
        Rect rect = new Rect(0, 0, 0, 0);

        IGUI current_g = GetCurrentGUI();

        if (current_g != null && current_g.GetGUIData() != null)
        {
            rect.x = current_g.GetGUIData().x;
            rect.y = current_g.GetGUIData().y;
            rect.width = current_g.GetGUIData().width;
            rect.height = current_g.GetGUIData().height;
        }

        return rect;
    }

    /// <summary>
    /// Read-once accessor: a second call without a new GUIEvent returns -1.
    /// </summary>
    public int GetCurrentGUIActionType()
    {
        int tmp = currentGUIEventType;
        currentGUIEventType = -1;

        return tmp;
    }

    /// <summary>
    /// Draws the stack from bottom to top and restores GUI.enabled on exit.
    /// </summary>
    private void Show()
    {
        LinkedListNode<IGUI> node = common_windows.First;
		
        bool org_guiEnabled = GUI.enabled;
        bool showBlackTexture = false;
        int blackTextureIndex = 0;//只画一次
        while (node != null)
        {
            // Only the top node can take input. Lower windows are disabled except on Repaint, so
            // they still render.
            GUI.enabled =  Input.touchCount < 2 && node == common_windows.Last && Control.inputManager.GetState()
			|| Event.current.type == EventType.Repaint;

            GuiData guiData = node.Value.GetGUIData();
            // Ids 2 and 310 request the backdrop only through their own isShowBlack.
            if (guiData.id == 2 || guiData.id == 310)
            {
                //大型掉落界面不播放黑色背景
                if (guiData.isShowBlack && GUI.enabled)
                {
                    showBlackTexture = true;
                    ++blackTextureIndex;
                }
            }
            else
            {
                // Reads as (top of a stack of two or more) or isShowBlack. On Repaint, with
                // windows A and B where B is on top and neither sets isShowBlack, only B
                // qualifies, so the backdrop is drawn between A and B.
                if (node == common_windows.Last && common_windows.Count > 1 || guiData.isShowBlack)
                {
                    if (GUI.enabled)
                    {
                        showBlackTexture = true;
                        ++blackTextureIndex;
                    }
                }
            }

			if (showBlackTexture && blackTextureIndex == 1)//只画一次
            {
                // show black bg
				FadeInOut.DrawAlpha(new Rect(0, 0, Screen.width, Screen.height), -1);
            }

            // Same truncating full-screen test, but skipped for ForceShowScene. It covers the
            // scene with the background texture and adds the currency bar under the window.
            if (!guiData.ForceShowScene && (int)guiData.width >= (int)guiWidth && (int)guiData.height >= (int)guiHeight)
            {
                if (CommonIcon.FullScreenBGTexture != null)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), CommonIcon.FullScreenBGTexture);
                }

                DrawEconomic(guiData);
            }
			
			node.Value.Draw();

            node = node.Next;
        }

        GUI.enabled = org_guiEnabled;
    }

    /// <summary>
    /// Creates the currency bar resource once and keeps it for all later calls.
    /// </summary>
    public void InitEconomicGuiRes()
    {
        if (guiRes == null)
        {
		    guiRes = new GUIResource("FullScreenGUI", true, -1, -1);
        }
    }

    /// <summary>
    /// Draws the currency bar inside a group placed at the resource's ox and oy. Ids 301, 604, 1101
    /// and 1352 get no bar. Each currency row has a backdrop, a value label, an icon, an add button
    /// that calls GUIEvent, and a press-and-hold readout of the exact value.
    /// </summary>
    private void DrawEconomic(GuiData gdata)
    {
        if (gdata != null)
        {
            switch (gdata.id)
            {
                case 301:
                case 604:
                case 1101:
                case 1352:
                    return;
            }
        }
        
        GUI.BeginGroup(new Rect((int)guiRes.ox, (int)guiRes.oy, guiRes.width, guiRes.height));

        //将底图放在这里绘制便于统一管理和处理
        GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);

        //合法用户才可见
        if (!Config.isNeedAuthentication)
        {
            GUI.DrawTexture(guiRes.rects[12], guiRes.images[(int)WindowImageType.moneyback]);
            GUI.Label(guiRes.rects[78], PlayerManager.player.iDiamond.ToString(), CommonText.str22middleStyles[0]);
            GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
            if (GUI.Button(guiRes.rects[10], "", CommonStyle.addButtonCircleStyle))
            {
			    GUIEvent(1);
            }

            // RepeatButton returns true while it is held, so the overlay with the full value shows
            // only during the press.
            if (GUI.RepeatButton(guiRes.rects[12], "", GUIStyle.none))
            {
                GUI.DrawTexture(guiRes.rects[1], FadeInOut.fadeOutTexture);
                GUI.Label(guiRes.rects[1], "" + PlayerManager.player.iDiamond, CommonText.str22middleStyles[1]);
            }
        }
        GUI.DrawTexture(guiRes.rects[11], guiRes.images[(int)WindowImageType.moneyback]);
        GUI.Label(guiRes.rects[81], PlayerManager.player.iJinBi.ToString(), CommonText.str22middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        if (GUI.Button(guiRes.rects[9], "", CommonStyle.addButtonCircleStyle))
        {
            GUIEvent(2);
        }

        if (GUI.RepeatButton(guiRes.rects[11], "", GUIStyle.none))
        {
            GUI.DrawTexture(guiRes.rects[3], FadeInOut.fadeOutTexture);
            GUI.Label(guiRes.rects[3], "" + PlayerManager.player.iJinBi, CommonText.str22middleStyles[1]);
        }

        GUI.DrawTexture(guiRes.rects[4], guiRes.images[(int)WindowImageType.moneyback]);
        // The silver label uses the short formatted value; holding the row shows the raw number.
        GUI.Label(guiRes.rects[82], Utils.ValueFormatToMillion(PlayerManager.player.iYinBi), CommonText.str22middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
        if (GUI.Button(guiRes.rects[8], "", CommonStyle.addButtonCircleStyle))
        {
			GUIEvent(3);
        }

        if (GUI.RepeatButton(guiRes.rects[4], "", GUIStyle.none))
        {
            GUI.DrawTexture(guiRes.rects[13], FadeInOut.fadeOutTexture);
            GUI.Label(guiRes.rects[13], "" + PlayerManager.player.iYinBi, CommonText.str22middleStyles[1]);
        }
        GUI.EndGroup();
    }
    /// <summary>
    /// 货币界面按钮消息处理
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {      
        // The type is recorded before the input check, so GetCurrentGUIActionType sees the click
        // even when the handlers are skipped. Types other than 1 to 3 are only recorded.
        Control.guiManager.currentGUIEventType = eventType;
        if (!Control.inputManager.GetState())
        {
            return;
        }
        if (eventType == 1)
        {
            //界面钻石按钮
            Control.playerManager.HandleAddDiamond();
        }
        else if (eventType == 2)
        {
            //界面金币按钮
            Control.playerManager.HandleAddJinBi();
        }
        else if (eventType == 3)
        {
            //界面银币按钮            
            Control.playerManager.HandleAddYinBi();
        }
    }


    /// <summary>
    /// 改变GUI的当前位置
    /// </summary>
    private void DoAction()
    {
        // Before each window's Action, the static currShowUIox and currShowUIoy hold that window's
        // own x and y.
        LinkedListNode<IGUI> node = common_windows.First;
        while (node != null)
        {
            //当界面前一个开始位置X
            currShowUIox = node.Value.GetGUIData().x;
            //当界面前一个开始位置Y
            currShowUIoy = node.Value.GetGUIData().y;

            node.Value.Action();            
            node = node.Next;
        }
    }
	
    /// <summary>
    /// 根据GUI ID获取GUI实例
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public IGUI GetGUIFromID(int id, string parm = "0", string parm2=null)
    {        
        // Builds a window from an id plus string parameters. parm goes through int.Parse, so a
        // non-numeric value throws FormatException. Ids with no case return null, and some cases
        // return shared instances instead of new ones.
        switch (id)
        {
            case 152:
                {
                    PlayerEquipGUI pg = new PlayerEquipGUI(0, 0);
                    Props equip = pg.FundAndSelectOneDressEquip();
                    // When no equipment is found, case 152 falls through to break and the method
                    // returns null.
                    if (equip != null)
                    {
                        EquipStrengthenGUI eg = new EquipStrengthenGUI(true, null, EquipStrengthenGUI.EnumEquipStrengGrid.Null);
                        eg.SetTargetEquip(equip, int.Parse(parm));

                        FullScreenGUI fg = new FullScreenGUI(pg, eg);
                        return fg;
                    }
                }
                break;
                //魔法武器：

            case 651:
                {
                   return new MagicWeaponGUI( (MagicWeaponGUITag)(int.Parse(parm)));
                }

            case 1051:
                {
                    return MountGUI.Instance(0);
                }

            case 602:
                {
                    int iBusinessValue = int.Parse(parm);
                    // Values below 10 select a store tab; otherwise 10 is subtracted to get a
                    // store type, so 12 gives type 2.
                    if (iBusinessValue < 10)
                    {
                        return new StoreBusinessGUI((BusinessManager.EnumStoreTab)iBusinessValue);
                    }
                    else
                    {
                        return new StoreBusinessGUI((BusinessManager.EnumStoreType)(byte)(iBusinessValue - 10));
                    }
                }

            case 901:
                {
                    return new SocialGUI(int.Parse(parm));
                }

            case 156:
                {
                    PlayerEquipGUI pg = new PlayerEquipGUI(0, 0);
                    pg.isShowEquipWindow = false;
                    pg.iSelectIndex = int.Parse(parm);

                    FashionStrengthenGUI eg = new FashionStrengthenGUI(true, FashionStrengthenGUI.EnumSelectGrid.DuiHuan);
                    eg.SetTargetFashion(int.Parse(parm));

                    FullScreenGUI fg = new FullScreenGUI(pg, eg);
                    return fg;
                }

            case 601:
                {
                    return new NPCBusinessGUI(int.Parse(parm), parm2);
                }

            case 751:
                {
                    // The second parameter is optional, and its value defaults to 0 when parm2 is
                    // null.
                    int pingfen = 0;
                    if (parm2 != null)
                    {
                        pingfen = int.Parse(parm2);
                    }
                    return PetGUI.Instance(int.Parse(parm), pingfen);
                }

            case 803:
                {
                    return new CampRewardOneGUI();
                }

            case 804:
                {
                    return new CampRewardTwoGUI();
                }

            case 802:
                return new BusinessRewardGUI();

            case 1255:
                {
                    return new HordeChooseGUI();
                }
            case 1351:
                {
                    return new PilotGUI(0,null);
                }
            case 301:
                {
                    return ChooseFubenGUI.Instance(-1,-1);
                }
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// 刷新摄像机
    /// </summary>
    private void UpdateCamera()
    {
        // Without a main camera the culling mask is left as it is.
        if (!Camera.main)
        {
            return;
        }

        // Scans from the top down. Any full-screen window without ForceShowScene limits the main
        // camera to the UI layer; otherwise int.MaxValue turns on layers 0 through 30.
        bool isOff = true;

        LinkedListNode<IGUI> node = common_windows.Last;
        while (node != null)
        {
            GuiData gdata = node.Value.GetGUIData();

            if (!gdata.ForceShowScene && (int)gdata.width >= (int)guiWidth && (int)gdata.height >= (int)guiHeight)
            {
                isOff = false;
                break;
            }

            node = node.Previous;
        }

        if (!isOff)
        {
            Camera.main.cullingMask = LayerMask.GetMask(new string[] { "UI" });
        }
        else
        {
            Camera.main.cullingMask = int.MaxValue;
        }
    }

    private bool GetMaskType(int type)
    {
        return true;
    }
    /// <summary>
    /// Undoes SetFilterEvent for every stack window by setting filterEvent to -1, using the same id
    /// 15 split into halves. The fight GUI and currentGUIFilterEventType are not touched.
    /// </summary>
    public void RestoreAllGUI()
    {
        LinkedListNode<IGUI> node = common_windows.First;

        while (node != null)
        {
            IGUI igui = node.Value;

            if (igui != null)
            {
                if (igui.GetGUIData().id == 15)
                {
                    FullScreenGUI fgui = (FullScreenGUI)igui;

                    IGUI lgui = fgui.GetLeftGUI();

                    if (lgui != null)
                    {
                        lgui.GetGUIData().filterEvent = -1;

                        if (fgui.GetRightGUI() != null)
                        {
                            fgui.GetRightGUI().GetGUIData().filterEvent = -1;
                        }
                    }
                }
                else
                {
                    igui.GetGUIData().filterEvent = -1;
                }
            }

			node = node.Next;
        }
    }

    /// <summary>
    /// Returns the first window with this id, cast with as. The result is null both when no window
    /// matches and when the match is not an IGUIMessage.
    /// </summary>
    public IGUIMessage GetIGUIMessageInst(int id)
    {
        LinkedListNode<IGUI> node = common_windows.First;
        while (node != null)
        {
            if (node.Value.GetGUIData().id == id)
            {
                return node.Value as IGUIMessage;
            }

            node = node.Next;
        }

        return null;
    }

    /// <summary>
    /// Increments and then wraps: from int.MaxValue - 1 the counter reaches int.MaxValue, is reset,
    /// and 0 is returned. The sequence is therefore 1 up to int.MaxValue - 1, then 0, 1 and so on.
    /// </summary>
    private int GetGUID()
    {
        ++guidCount;

        if (guidCount >= int.MaxValue)
        {
            guidCount = 0;
        }

        return guidCount;
    }

    /// <summary>
    /// 特殊的GUI,GUI动画，可以个计划窗口同时共存
    /// </summary>
    /// <param name="guiData"></param>
    /// <param name="gui"></param>
    private bool SpecialGUIOpen(GuiData guiData,IGUI gui)
    {
        if (guiData.id == 11)
        {
            //打开提示信息窗口
            gui.Open();
            LinkedListNode<IGUI> node = tipsInfoGUIs.First;
            LinkedListNode<IGUI> node2 = tipsInfoGUIs.Last;
            float top = 0f;
            // The first tip has no predecessor, so top stays 0 and nothing moves.
            if (node2 != null&&node2.Value.GetGUIData()!=null)
            {
                top = node2.Value.GetGUIData().height;
            }
            while (node != null)
            {
                GuiData data= node.Value.GetGUIData();
                data.startMoveTime=Time.time;
                data.moveTime=0.2f;

                data.fMoveDistance += top;
                // The speed is overwritten rather than added. Tips arriving in quick succession
                // keep the accumulated distance but move at the latest rate.
                data.fMoveSpeed = top/ 0.2f;

                node = node.Next;
            }
            tipsInfoGUIs.AddLast(gui);
            return true;
        }

        return false;
    }
    //关闭全部的特殊GUI
    private void SpecialGUICloseAll()
    {
        LinkedListNode<IGUI> node = tipsInfoGUIs.First;
        while (node != null)
        {
            node.Value.Close();
            node = node.Next;
        }
        tipsInfoGUIs.Clear();
    }
    /// <summary>
    ///  关闭特殊GUI,可以个计划窗口同时共存
    /// </summary>
    private bool SpecialGUIClose(int id)
    {
        // Closes the oldest tip first. It returns true even when the list is empty, so
        // CloseGUI(int) never searches the stack for id 11.
        if (id == 11)
        {
            if (tipsInfoGUIs.First != null)
            {
                tipsInfoGUIs.First.Value.Close();
                tipsInfoGUIs.RemoveFirst();
            }
            return true;
        }

        return false;
    }

    private bool SpecialGUIClose(IGUI igui)
    {
        if (igui == null)
        {
            return false;
        }

        // Any window with id 11 is closed immediately, and it is removed from tipsInfoGUIs if
        // present. Close is called even when the window was not in the list.
        if (igui.GetGUIData().id == 11)
        {
            LinkedListNode<IGUI> node = tipsInfoGUIs.First;
            while (node != null)
            {
                if (node.Value == igui)
                {
                    tipsInfoGUIs.Remove(node);
                    break;
                }
                node = node.Next;
            }

            igui.Close();
            return true;
        }
        return false;
    }

    //特殊GUI动作处理
    private void SpecialGUIAciton()
    {
        LinkedListNode<IGUI> node = tipsInfoGUIs.First;

        while (node != null)
        {
            GuiData data = node.Value.GetGUIData();

            // At speed 200 and 60 fps, each frame moves y and the remaining distance by about 3.3,
            // so a distance of 40 takes about 12 frames. The last step can take the distance
            // slightly below zero.
            if (data.fMoveDistance > 0f)
            {
                data.fMoveDistance -= data.fMoveSpeed * Time.deltaTime;
                data.y -= data.fMoveSpeed * Time.deltaTime;
            }
            node.Value.Action();
            node = node.Next;
        }
    }
    //绘画特殊GUI
    private void SpecialGUIDraw()
    {
        LinkedListNode<IGUI> node = tipsInfoGUIs.First;
        while (node != null)
        {
            node.Value.Draw();
            node = node.Next;
        }
    }
    //是否拥有特殊GUI
    private bool IsHasSpecialGUI(IGUI igui)
    {
        LinkedListNode<IGUI> node = tipsInfoGUIs.First;

        while (node != null)
        {
            if (node.Value == igui)
            {
                return true;
            }
            node = node.Next;
        }
        return false;
    }
}

#region 剧情管理
/// <summary>
/// Owns the story table; the constructor replaces the static dictionary each time an instance is
/// created.
/// </summary>
public class GameStoryManager
{
    /// <summary>
    /// Static, so all instances share one map from story id to record.
    /// </summary>
    public static Dictionary<int, StoryInfo> storyInfos;

    public GameStoryManager()
    {
        storyInfos = new Dictionary<int, StoryInfo>();
    }

    /// <summary>
    /// With isInit true, reads the table into storyInfos; with false, clears it. The file holds a
    /// short record count, then for each record: int id, dialog string, int level id, int task id,
    /// byte story type, word string and picture-text string. Every Get call advances the reader, so
    /// fields must be read in exactly this order, even when a string is empty.
    /// </summary>
    public void InitStoryInfo(bool isInit)
    {
        if (isInit)
        {
            FileIO fio = Resource.ReadTable("ti_juqing_xinxi.dat", true);

            if (fio != null)
            {
                short lineCount = fio.GetShort();
                // An empty or negative count leaves the dictionary unchanged.
                if (lineCount <= 0)
                {
                    return;
                }

                for (int i = 0; i < lineCount; ++i)
                {
                    StoryInfo info = new StoryInfo();

                    info.id = fio.GetInt();

                    //先是对白数据
                    string dialogInfo = fio.GetString();
                    // "~" marks no dialog entries. Otherwise '|' separates the entries and '#'
                    // separates four fields, so "0#a#b#c" gives position 0, face "a", name "b" and
                    // words "c".
                    if (null != dialogInfo && dialogInfo != "~" && dialogInfo.Length > 0)
                    {
                        string[] dialogInfos = dialogInfo.Split('|');
                        info.dialogInfos = new DialogInfo[dialogInfos.Length];
                        for (int j = 0; j < dialogInfos.Length; j++)
                        {
                            info.dialogInfos[j] = new DialogInfo();

                            string[] items = dialogInfos[j].Split('#');
                            if (items.Length != 4)
                            {
                                Debuger.LogError("Error: storyInfo.id " + info.id);
                                Debuger.LogError("Error: 对白剧情数据填写错误，第" + j + "条。。。");
                                // A malformed entry keeps a default DialogInfo, so the array
                                // length always matches the entry count.
                                continue;
                            }

                            info.dialogInfos[j].iPosition = int.Parse(items[0]);
                            info.dialogInfos[j].strFace = items[1];
                            info.dialogInfos[j].strName = items[2];
                            info.dialogInfos[j].strWords = items[3];
                        }
                    }

                    info.iGuanQiaID = fio.GetInt();
                    info.iRenWuID = fio.GetInt();
                    info.storyType = (EnumStoryType)(fio.GetByte());

                    //图片字符串数组
                    string wordInfos = fio.GetString();
                    // This field uses "-1" for an empty value, where the other string fields use
                    // "~".
                    if (null != wordInfos && wordInfos != "-1"&&wordInfos.Length>0)
                    {
                        info.wordsInfos = wordInfos.Split('|');
                    }

                    //图片文字信息
                    string picAndWordInfos = fio.GetString();
                    if (null != picAndWordInfos && picAndWordInfos != "~" && picAndWordInfos.Length > 0)
                    {
                        string[] picAndWordsInfos = picAndWordInfos.Split('|');
                        info.picAndWordsInfos = new PicAndWordsInfo[picAndWordsInfos.Length];
                        for (int j = 0; j < picAndWordsInfos.Length; j++)
                        {
                            info.picAndWordsInfos[j] = new PicAndWordsInfo();

                            // Five fields: picture, words, an integer time, audio and the stop
                            // flag string.
                            string[] items = picAndWordsInfos[j].Split('#');
                            if (items.Length != 5)
                            {
                                Debuger.LogError("Error: 图文剧情数据填写错误，第" + j + "条。。。");
                                continue;
                            }

                            info.picAndWordsInfos[j].strPic = items[0];
                            info.picAndWordsInfos[j].strWords = items[1];
                            info.picAndWordsInfos[j].iTime = int.Parse(items[2]);
                            info.picAndWordsInfos[j].strAudio = items[3];
                            info.picAndWordsInfos[j].strNeedStop = items[4];
                        }
                    }

                    // Duplicate ids keep the first record read.
                    if (!storyInfos.ContainsKey(info.id))
                    {
                        storyInfos.Add(info.id,info);
                    }
                }
                fio.Close();
            }
        }
        else
        {
            storyInfos.Clear();
        }
    }

    /// <summary>
    /// Linear scan by level id. It returns null, not an empty list, when the map is empty or
    /// nothing matches.
    /// </summary>
    public List<StoryInfo> FindStoryByScene(int iSceneID)
    {
        if (null == storyInfos || storyInfos.Count == 0)
        {
            return null;
        }

        List<StoryInfo> tmpInfos = new List<StoryInfo>();
        StoryInfo homeInfo;
        List<int> keysInfo = new List<int>(storyInfos.Keys);
        foreach (int key in keysInfo)
        {
            if (storyInfos.TryGetValue(key, out homeInfo))
            {
                if (homeInfo.iGuanQiaID == iSceneID)
                {
                    tmpInfos.Add(homeInfo);
                }
            }
        }
        if (tmpInfos.Count > 0)
        {
            return tmpInfos;
        }

        return null;
    }

	/// <summary>
	/// 在关卡开始执行是被调用，检查剧情是否开始
	/// </summary>
	/// <param name="serverSceneID"></param>
    public void CheckPlayStory(int serverSceneID,int iZhiDingRenWuID = -1)
    {
        List<StoryInfo> tmpStoryInfos = FindStoryByScene(serverSceneID);
        if (null != tmpStoryInfos)
        {
            for (int i = 0; i < tmpStoryInfos.Count; i++)
            {
				//剧情任务为-1
                if (tmpStoryInfos[i].iRenWuID == -1)
                {
                    break;
                }

                if(iZhiDingRenWuID != -1 && tmpStoryInfos[i].iRenWuID == iZhiDingRenWuID)
                {
                    break;
                }

                Task taskInfo;
                if (Control.taskManager.tasks.TryGetValue(tmpStoryInfos[i].iRenWuID, out taskInfo))//获取对应的任务
                {
					//任务已经开始，等待完成
					if(taskInfo.state == Task.STATE_ACCEPTED)
					{
                        break;
					}
                }
            }
        }
    }

    /// <summary>
    /// An unknown id is ignored. A known one queues a new GameStoryGUI, which appears on a later
    /// Update.
    /// </summary>
    public void PlayStoryWithID(int id)
    {
        StoryInfo info;
        if (storyInfos.TryGetValue(id, out info))
        {
            Control.guiManager.OpenGUI(new GameStoryGUI(info));
        }
    }

    public void Reset()
    {
        // Does nothing when the dictionary has not been created.
        if (null != storyInfos)
        {
            storyInfos.Clear();
            storyInfos = new Dictionary<int, StoryInfo>();
        }
    }
}

/// <summary>
/// One parsed table row. The array fields stay null when the table marks them empty.
/// </summary>
public class StoryInfo
{
    public EnumStoryType storyType;
    public int id;                   //剧情ID
    /// <summary>
    /// Matched against the scene id passed to FindStoryByScene.
    /// </summary>
    public int iGuanQiaID;
    public int iRenWuID; //完成某任务后的触发剧情
    public string[] wordsInfos;    //图片字符串数组

    public PicAndWordsInfo[] picAndWordsInfos;

    public DialogInfo[] dialogInfos;  //对白数组
}

/// <summary>
/// One picture-and-text step. The loader fills strPic, strWords, iTime, strAudio and strNeedStop;
/// the texture, colour, flags and audio index stay at their defaults.
/// </summary>
public class PicAndWordsInfo
{
    public string strPic;
    public Texture2D texPic;
    public Color cPicColor;
    public bool isPicShow;
    public bool isModifyAlpha;

    public string strWords;

    public int iTime;

    public string strAudio;

    public int iAudioIndex;

    public string strNeedStop;//判断是否停止动作
}
#endregion
