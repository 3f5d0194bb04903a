/*
 * Shows a centered popup with a title and a grid of Reward cells, four per row. Clicking a cell
 * stores it as selectReward and passes it to the package manager's ViewReward. A left click
 * outside the window closes it. Init builds gdata and the layout from the "ViewRewardListGUI"
 * resource, Open shows the window, and Draw and Action run each frame. Close frees the resource
 * and nulls gdata, which turns Draw and Action into no-ops.
 */
using UnityEngine;

public class ViewRewardListGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata;
    Rect rectCloseWindow;

    private string title;
    private Reward[] packageRewards;
    /// <summary>
    /// Reward of the most recently clicked cell; it is set just before EVENT_2 is raised so
    /// GUIEvent knows what to pass to ViewReward.
    /// </summary>
    private Reward selectReward;

    public ViewRewardListGUI(string title,Reward[] packageRewards)
    {
        this.title = title;
        this.packageRewards = packageRewards;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init()
    {
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = (int)GUIData.cVIEW_REWARDLIST_GUI_ID;
        this.guiRes = new GUIResource("ViewRewardListGUI");
        this.gdata.width = guiRes.width;
        this.gdata.height = guiRes.height;
        this.gdata.x = (Screen.width - this.gdata.width) / 2.0f;
        this.gdata.y = (Screen.height - this.gdata.height) / 2.0f;

        // Window bounds in screen coordinates, captured at Init, used only for the outside-click
        // test in Action.
        rectCloseWindow = new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height);
    }
    public void Open()
    {
        this.gdata.isShow = true;

        Control.audioManager.PlaySound("yx_ui_chuangkou2");
    }
    public void Close()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
    }
    public void Action()
    {
        // 防止其它窗口相通点栏时，窗口关闭后的鼠标事件触发此窗口状态改变
        if (gdata == null || gdata.isShow == false || gdata.isFocus == false)
            return;

        Vector2 pos = Control.inputManager.ScaledScreenMousePosition;

        if (Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(pos))
        {
            this.GUIEvent((int)EnumGUIEventType.EXIT_CHILD_GUI_EVENT);
            return;
        }
    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    private void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[14], guiRes.images[14], 80);

        MyGUI.Label(guiRes.rects[4], title, CommonText.str24middleStyles[4], 1.0f);

        // A null list draws only the background and the title.
        if (packageRewards != null)
        {
            for (int i = 0; i < packageRewards.Length; i++)
            {
                // Cell i sits in column i % 4 and row (i - i % 4) / 4, stepping by rects[24]'s
                // size from rects[3]'s origin, with rects[23]'s size. Example: i = 6 gives column
                // 2, row 1, so x = rects[3].x + 2 * rects[24].width and y = rects[3].y +
                // rects[24].height.
                Rect rectFirstFrame = new Rect(guiRes.rects[3].x + i % 4 * guiRes.rects[24].width, guiRes.rects[3].y + (i - i % 4) / 4 * guiRes.rects[24].height, guiRes.rects[23].width, guiRes.rects[23].height);
                
                Graphics.DrawRewardInfo(rectFirstFrame, packageRewards[i],false);

                // An invisible button over the cell catches clicks after DrawRewardInfo has
                // painted it.
                if (GUI.Button(rectFirstFrame, string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    selectReward = packageRewards[i];
                    // If GUIEvent's focus, input or guide checks fail, selectReward has still
                    // changed but no view opens.
                    GUIEvent((int)EnumGUIEventType.EVENT_2_GUI_EVENT);
                }
            }
        }
    }

    public void GUIEvent(int eventType)
    {
        // Recorded before the checks, so the manager sees the event type even when it is then
        // ignored.
        Control.guiManager.currentGUIEventType = eventType;

        // 窗口处理是否有焦点
        if (gdata.isFocus == false || !Control.inputManager.GetState())
        {
            return;
        }

        // 非教学关卡，无任何限制点击按钮
        // 教学状态，限制按钮的点击
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }

        if (eventType == (int)EnumGUIEventType.EXIT_CHILD_GUI_EVENT)
        {
            Control.guiManager.CloseGUI((int)GUIData.cVIEW_REWARDLIST_GUI_ID);
        }
        else if (eventType == (int)EnumGUIEventType.EVENT_2_GUI_EVENT)
        {
            // Passes selectReward, which stays null until a cell has been clicked.
            Control.packageManager.ViewReward(selectReward);
        }
    }
    public void SetFoucs(bool ok)
    {
        // Only valid between Init and Close, since Close sets gdata to null.
        gdata.isFocus = ok;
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
}
