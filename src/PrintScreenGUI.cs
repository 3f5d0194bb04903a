/*
 * A single shared screenshot panel that toggles a hidden-UI mode and takes screenshots. It can be
 * dragged by a handle and closes on a press outside it. Open makes sure the save folder exists and
 * closes the panel with a message if the folder cannot be created. Hidden mode raises and lowers
 * the fightGUI.HideAllUI counter and can hide the FPS display. Close undoes hidden mode, frees
 * resources and clears the shared instance, so the next Instance call builds a fresh panel.
 */
using System;
using System.IO;
using UnityEngine;
/// <summary>
/// 截屏界面
/// </summary>
public class PrintScreenGUI : IGUI
{
    private GUIResource guiRes;//GUI组件
    private GuiData gdata;
    private string strPath;
    private bool isHideUI;

    /// <summary>
    /// Point the last drag step started from; it is updated after each move.
    /// </summary>
    private Vector2 lastTouchPos;
    private bool isTouchRightRect;
    private bool isTouchMove;
    /// <summary>
    /// The drag handle rects[156], converted to screen coordinates.
    /// </summary>
    private Rect rightRect;
    private string strSavePath;
    private static PrintScreenGUI printScreenGUI;
    /// <summary>
    /// FPS visibility captured in Init; HideAllUI changes the FPS display only when this is true.
    /// </summary>
    private bool showFps;
    /// <summary>
    /// Screen rect of the whole panel. It serves as the Draw group, and a press outside it closes
    /// the panel.
    /// </summary>
    private Rect rectClose;

    private PrintScreenGUI()
    {
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Builds the panel lazily. Init must run before Open, because Open and Action use the gdata
    /// that Init creates.
    /// </summary>
    public static PrintScreenGUI Instance()
    {
        if (printScreenGUI == null)
        {
            printScreenGUI = new PrintScreenGUI();
        }
        return printScreenGUI;
    }

    //打开截屏UI
    public void Open()
    {
        gdata.isShow = true;
        if (!Directory.Exists(Resource.I_DIR))
        {
            try
            {
                Directory.CreateDirectory(Resource.I_DIR);
            }
            catch (Exception)
            {
                string tempstr = Resource.I_DIR;
                // The message names the parent folder by stripping "/PrintScreen/" from the save
                // path.
                tempstr = tempstr.Replace("/PrintScreen/", string.Empty);
                Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("保存截图文件夹不存在且创建失败,请在{0}文件夹下手动创建PrintScreen文件夹"), tempstr)));
                Control.guiManager.CloseGUI(GUIDef.GUI_PrintScreenGUI);
            }
        }
    }
    //关闭截屏界面
    public void Close()
    {
        // HideAllUI is a counter on fightGUI, so closing decrements it only when hidden mode is on,
        // balancing the increment made when it was turned on.
        if (isHideUI)
            HideAllUI(false);
        Free();
        printScreenGUI = null;
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_PrintScreenGUI;
        guiRes = new GUIResource("PrintScreenGUI", true, 0, 0);
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.isSingleUI = true;//单独UI

        strPath = S._("拍照时此窗口自动隐藏！\n隐藏UI模式下摇杆将在拍照时自动隐藏！\n图片保存于");
        strPath += Resource.I_DIR;
        isHideUI = false;
        // Copies the handle's size and then moves it into screen coordinates using the panel
        // origin.
        rightRect = guiRes.rects[156];
        rightRect.x = this.gdata.x + guiRes.rects[156].x;
        rightRect.y = this.gdata.y + guiRes.rects[156].y;
        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        showFps = Control.fps.IsShowFPS;
    }

    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
    }

    //处理业务逻辑
    public void Action()
    {
        if (gdata == null || !gdata.isShow) return;
        
        Vector2 ve = Control.inputManager.ScaledScreenMousePosition;
        // A press inside the handle starts a possible drag. A press elsewhere outside the panel,
        // while focused, closes it, and the early return skips the rect update.
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            if (rightRect.Contains(ve))
            {
                isTouchRightRect = true;
                lastTouchPos = ve;
            }
            else
            {
                isTouchRightRect = false;
                if (gdata.isFocus && !rectClose.Contains(ve))
                {
                    GUIEvent(1);
                    return;
                }
            }
        }
        else if (Control.inputManager.GetMouseButton(0))
        {
            // Movement counts only beyond 20 pixels. From (100,100), the point (112,116) is
            // exactly 20 away and moves nothing, while (115,120) is 25 away and moves the panel by
            // (15,20).
            if (isTouchRightRect && Vector2.Distance(lastTouchPos, ve) > 20f)
            {
                isTouchMove = true;
                gdata.x += (int)(ve.x - lastTouchPos.x);
                gdata.y += (int)(ve.y - lastTouchPos.y);

                // Keeps the whole panel on screen, since the upper bound subtracts the panel's
                // size.
                gdata.x = Mathf.Clamp(gdata.x, 0, Screen.width - gdata.width);
                gdata.y = Mathf.Clamp(gdata.y, 0, Screen.height - gdata.height);

                lastTouchPos = ve;
            }
        }
        else if (Control.inputManager.GetMouseButtonUp(0))
        {
            // Only a finished drag resets the handle flag; a press on the handle without movement
            // leaves it set until the next press.
            if (isTouchMove)
            {
                isTouchRightRect = false;
                isTouchMove = false;
            }
        }
        // Recomputed every frame from gdata.x and gdata.y, so dragging moves the hit rects and the
        // draw group together.
        rightRect.x = this.gdata.x + guiRes.rects[156].x;
        rightRect.y = this.gdata.y + guiRes.rects[156].y;
        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }

    //显示UI
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(rectClose);
            MainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    //窗口处理
    private void MainWindow(int windowID)
    {
        //背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 30);
        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);
        MyGUI.Label(guiRes.rects[5], S._("截屏"), CommonText.str24middleStyles[0]);
        GUI.Label(guiRes.rects[4], S._("隐藏UI"), CommonText.str22leftStyles[16]);
        GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
        if (isHideUI)
            GUI.DrawTexture(guiRes.rects[26], guiRes.images[26]);
        if (GUI.Button(guiRes.rects[19], string.Empty, GUIStyle.none))
        {
            // Tells SceneManager that this touch landed on a GUI button.
            SceneManager.isTouchGUIButton = true;
            isHideUI = !isHideUI;
            if (isHideUI)
                HideAllUI(true);
            else
                HideAllUI(false);
        }
        if (MyGUI.Button(guiRes.rects[1], S._("截屏"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            SceneManager.isTouchGUIButton = true;
            GUIEvent(2);
        }
        GUI.Label(guiRes.rects[7], strPath, CommonText.str20middleStyles[16]);
    }

    /// <summary>
    /// HideAllUI is a shared counter, so each true call must be matched by one false call. FPS is
    /// shown again only if it was visible at Init.
    /// </summary>
    private void HideAllUI(bool ok)
    {
        if (ok)
        {
            Control.fightGUI.HideAllUI++;
        }
        else
        {
            Control.fightGUI.HideAllUI--;
        }
        if (showFps)
        {
            Control.fps.IsShowFPS = !ok;
        }
    }

    //当前点中按钮
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // The event type is stored before the focus check, as in the other panels.
        if (!gdata.isFocus || !Control.inputManager.GetState()) return;

        if (eventType == 1)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_PrintScreenGUI);//关闭界面
        }
        else if (eventType == 2)
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            // Captures the full screen at origin (0,0) and passes the hidden-UI flag to the
            // capture.
            Control.inputManager.PrintScreen(Screen.width, Screen.height, 0, 0, isHideUI);
        }
    }
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    //设置打开或关闭
    public void SetActive(bool open)
    {
        gdata.isShow = open;
    }
}
