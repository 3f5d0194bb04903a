/*
 * Lists the camp reward tasks open to the second camp and shows the details of one selected task,
 * in a window with two scrolling panels. UpdateTaskData, called from Init, fills campRewardTasks
 * with task ids, sizes the left list and selects the first entry. Selecting a task sets flagCalc,
 * so the next Draw measures the right panel's text and caches those heights and sideHeight2. On
 * each Action call, sideHeight1 and sideHeight2 go to the two slider controls, and the returned
 * offsets are stored in sliderY1 and sliderY2, which Draw uses to shift the panel contents. Clicks
 * in Draw are routed through GUIEvent, which only acts while the window has focus.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 军营悬赏阶层2分页GUI。
/// </summary>
public class CampRewardTwoGUI : IGUI
{
    /// <summary>
    /// Event codes passed from Draw to GUIEvent; GUIEvent also stores the raw value in the
    /// manager's currentGUIEventType before its focus check.
    /// </summary>
    private enum GUIEventType
    {
        CLOSE = 1,
        TASK_ITEM = 2,
        UNCLOSE = 3,
        LEFT_CLICK = 4
    }

    private GuiData gdata;
    private GUIResource guiRes;
    /// <summary>
    /// Scrolls the task list in rects[10]; both controls take screen-space rectangles, so Init adds
    /// the window origin gdata.x and gdata.y to the panel rects.
    /// </summary>
    private SliderControl sliderControl1;
    private SliderControl sliderControl2;

    float sliderY1 = 0;//左侧列表的滚动条
    float sliderY2 = 0;//右侧内容滚动条
    /// <summary>
    /// Scrollable content heights for the left list and the right panel; each is kept at least as
    /// tall as its viewport, so a short list has nothing to scroll.
    /// </summary>
    float sideHeight1 = 0;
    float sideHeight2 = 0;

    /// <summary>
    /// Set by CalcContentHeight and cleared at the end of the next Draw of the detail panel; while
    /// set, that Draw measures text into height_1, height_2, height_3, reward_lines and
    /// sideHeight2, and later frames reuse the cached values.
    /// </summary>
    private bool flagCalc;
    private List<int> campRewardTasks;//根据分页显示任务
    private Texture2D itemTex_1;
    private Texture2D itemTex_2;
    private GUIStyle taskBtnStyle_1;
    private GUIStyle taskBtnStyle_2;
    private int currentclientbtnIndex = -1;
    int loopCount = 0;//循环计数器
    int tempCount = 0;//点击的任务id
    /// <summary>
    /// Id of the selected task, or -1 when the list is empty; the row whose id matches is drawn
    /// with the swapped button style.
    /// </summary>
    int taskIndicator = -1;
    Task showTask;//当前显示的任务
    private GUIStyle segmentTitleStyle;
    private GUIStyle textInfoStyle;
    /// <summary>
    /// rect_1 to rect_6 are layout rectangles moved into the left panel's coordinates by
    /// subtracting the origin of rects[10], because they are drawn inside a group that starts
    /// there; each row adds loopCount * item_height to their y.
    /// </summary>
    private Rect rect_1;
    private Rect rect_2;
    private Rect rect_3;
    private Rect rect_4;
    private Rect rect_5;
    private Rect rect_6;
    /// <summary>
    /// Row pitch of the left list, taken from the height of rects[7].
    /// </summary>
    private float item_height;
    private Texture2D stateNoneTex;    // 任务显示列表：任务未接状态图标
    private Texture2D stateAcceptedTex;    // 任务显示列表：任务已接未完成状态图标
    private Texture2D stateFinishedTex;    // 任务显示列表：任务已完成状态图标
    private float height_1;//任务目标
    /// <summary>
    /// One measured height per entry of showTask.task_event; reallocated by CalcContentHeight each
    /// time a task is selected.
    /// </summary>
    private float[] height_2;//具体信息
    private float height_3;//任务奖励
    private static int REWARD_COUNT_PER_LINE = 5;//每行奖励数量
    /// <summary>
    /// Rows of reward cells in the right panel, derived from jiangli.Length during the measuring
    /// Draw.
    /// </summary>
    private int reward_lines;
    private float contWidth;

    //======================================================
    float Y_12 = 12 * Utils.scaleY;  //y 轴12像素适配
    float Y_6 = 6 * Utils.scaleY;  //y 轴6像素适配
    float X_8 = 8 * Utils.scaleX;  //x 轴8像素适配
    float X_27 = 27 * Utils.scaleX;  //x 轴27像素适配
    float rewardCellSize = 92 * Utils.scaleX;  //x 轴92像素适配
    float X_10 = 10 * Utils.scaleX;  //x 轴10像素适配
    //======================================================

    public CampRewardTwoGUI()
    {

    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);

    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_CampRewardTwoGUI;
        guiRes = new GUIResource("RewardGUI");
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        rect_1 = new Rect(guiRes.rects[17].x - guiRes.rects[10].x, guiRes.rects[17].y - guiRes.rects[10].y, guiRes.rects[17].width, guiRes.rects[17].height);
        rect_2 = new Rect(guiRes.rects[18].x - guiRes.rects[10].x, guiRes.rects[18].y - guiRes.rects[10].y, guiRes.rects[18].width, guiRes.rects[18].height);
        rect_3 = new Rect(guiRes.rects[6].x - guiRes.rects[10].x, guiRes.rects[6].y - guiRes.rects[10].y, guiRes.rects[6].width, guiRes.rects[6].height);
        rect_4 = new Rect(guiRes.rects[11].x - guiRes.rects[10].x, guiRes.rects[11].y - guiRes.rects[10].y, guiRes.rects[11].width, guiRes.rects[11].height);
        rect_5 = new Rect(guiRes.rects[7].x - guiRes.rects[10].x, guiRes.rects[7].y - guiRes.rects[10].y, guiRes.rects[7].width, guiRes.rects[7].height);
        rect_6 = new Rect(guiRes.rects[29].x - guiRes.rects[10].x, guiRes.rects[29].y - guiRes.rects[10].y, guiRes.rects[29].width, guiRes.rects[29].height);
        item_height = guiRes.rects[7].height;

        campRewardTasks = new List<int>();
        itemTex_1 = Resource.LoadUI("sys1_shurukuang", typeof(Texture2D));
        itemTex_2 = Resource.LoadUI("sys1_shurukuang_down", typeof(Texture2D));
        // The two list button styles swap the normal and pressed backgrounds, so the selected row
        // (taskBtnStyle_2) looks held down.
        taskBtnStyle_1 = new GUIStyle();
        taskBtnStyle_1.normal.background = itemTex_1;
        taskBtnStyle_1.active.background = itemTex_2;
        taskBtnStyle_2 = new GUIStyle();
        taskBtnStyle_2.normal.background = itemTex_2;
        taskBtnStyle_2.active.background = itemTex_1;
        segmentTitleStyle = new GUIStyle();
        segmentTitleStyle.normal.textColor = new Color(0.5f, 0.34f, 0.14f);
        segmentTitleStyle.font = CommonFont.commonFont;
        segmentTitleStyle.fontSize = CommonFont.Size24;
        segmentTitleStyle.normal.background = guiRes.images[17];
        segmentTitleStyle.alignment = TextAnchor.MiddleCenter;
        segmentTitleStyle.fixedHeight = guiRes.rects[8].height;
        segmentTitleStyle.margin = new RectOffset(0, 0, 0, (int)Y_12);
        textInfoStyle = new GUIStyle();
        textInfoStyle.normal.textColor = Color.white;
        textInfoStyle.alignment = TextAnchor.MiddleLeft;
        textInfoStyle.font = CommonFont.commonFont;
        textInfoStyle.fontSize = CommonFont.Size20;
        textInfoStyle.wordWrap = true;
        textInfoStyle.padding = new RectOffset((int)X_8, (int)X_8, (int)X_8, (int)X_8);
        textInfoStyle.margin = new RectOffset(0, 0, (int)Y_6, (int)Y_6);

        // Runs before the slider controls are created; it only touches the task list, the heights
        // and the selection, and does not use sliderControl1 or sliderControl2.
        UpdateTaskData();

        stateNoneTex = Resource.LoadUI("ui_anniu61_up", typeof(Texture2D));
        stateAcceptedTex = Resource.LoadUI("ui_anniu61_up", typeof(Texture2D));
        stateFinishedTex = Resource.LoadUI("ui_anniu61_up", typeof(Texture2D));
        contWidth = guiRes.rects[16].width;

        // Both sliders receive a screen-space rectangle (panel rect plus window origin) and the
        // width of rects[5]; the left one covers rects[10], the right one rects[16].
        sliderControl1 = new SliderControl(new Rect(guiRes.rects[10].x + gdata.x, guiRes.rects[10].y + gdata.y, guiRes.rects[10].width, guiRes.rects[10].height), Control.inputManager, this.gdata, guiRes.rects[5].width, 0);
        sliderControl2 = new SliderControl(new Rect(guiRes.rects[16].x + gdata.x, guiRes.rects[16].y + gdata.y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, this.gdata, guiRes.rects[5].width, 0);


    }

    public void Open()
    {
        gdata.isShow = true;

    }

    public void Close()
    {
        // Releases everything Init created; with gdata null, Draw and Action skip all work
        // afterwards.
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        campRewardTasks.Clear();
        campRewardTasks = null;
        Resources.UnloadAsset(itemTex_1);
        itemTex_1 = null;
        Resources.UnloadAsset(itemTex_2);
        itemTex_2 = null;
        taskBtnStyle_1 = null;
        taskBtnStyle_2 = null;
        showTask = null;
        segmentTitleStyle = null;
        textInfoStyle = null;
        Resources.UnloadAsset(stateNoneTex);
        stateNoneTex = null;
        Resources.UnloadAsset(stateAcceptedTex);
        stateAcceptedTex = null;
        Resources.UnloadAsset(stateFinishedTex);
        stateFinishedTex = null;
        sliderControl1 = null;
        sliderControl2 = null;
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow)
        {
            // SliderUpDown receives the content height and returns the scroll offset that Draw
            // applies; this runs only while the window is shown.
            sliderY1 = sliderControl1.SliderUpDown(this.sideHeight1, 0.0f, false);
            sliderY2 = sliderControl2.SliderUpDown(this.sideHeight2, 0.0f, false);
        }
    }

    public void UpdateTaskData()
    {
        // Rebuilds the list: keeps tasks of camp type that are not yet taken (STATE_NONE) and
        // whose camp requirement is CAMP_TWO or CAMP_ALL, in the order the task dictionary
        // enumerates them.
        campRewardTasks.Clear();
        foreach (var item in Control.taskManager.tasks.Values)
        {
            if (item.type == Task.TYPE_CAMP && item.state == Task.STATE_NONE)
            {
                if (item.xuqiu_zhenying == Task.CAMP_TWO || item.xuqiu_zhenying == Task.CAMP_ALL)
                {
                    campRewardTasks.Add(item.id);
                }
            }
        }
        // Sizing resets both scroll offsets to 0, and SelectTask then picks the first listed task,
        // so a refresh returns to the top with the first task shown.
        CalcTaskListHeight();
        SelectTask();
    }

    private void CalcTaskListHeight()
    {
        sliderY1 = 0;
        sliderY2 = 0;
        float height = 0;
        // One row for the progress header plus one per task; with 4 tasks and item_height 60 this
        // is 5 * 60 = 300, raised to the height of rects[10] if smaller.
        height = (campRewardTasks.Count + 1) * item_height;
        if (height < guiRes.rects[10].height)
        {
            this.sideHeight1 = guiRes.rects[10].height;
        }
        else
        {
            this.sideHeight1 = height;
        }
    }

    private void SelectTask()
    {
        // When the list is empty the key -1 is looked up; if no task has it, TryGetValue sets
        // showTask to null and Draw skips the detail panel.
        taskIndicator = -1;
        if (campRewardTasks.Count > 0)
        {
            taskIndicator = campRewardTasks[0];
        }
        if (Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask))
        {
            CalcContentHeight();
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // Everything in Window is drawn relative to the window origin.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }


    }

    void Window(int windowID)
    {
        //关闭按钮
        if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)GUIEventType.CLOSE);
            // Returns right after raising CLOSE, so nothing else of the window is drawn in that
            // frame.
            return;
        }

        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
        GUI.Label(guiRes.rects[65], Task.CAMP_TYPE_NAMES[(int)Task.CAMP_TWO], CommonText.str24middleStyles[0]);

        GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[14]);

        // The outer group clips to the list viewport; the inner group is shifted by sliderY1 and
        // made sideHeight1 taller, so scrolled rows stay drawable.
        GUI.BeginGroup(guiRes.rects[10]);

        float currPosX = 0.0f;
        float currPosY = sliderY1;
        GUI.BeginGroup(new Rect(currPosX, currPosY, guiRes.rects[10].width, guiRes.rects[10].height + sideHeight1));

        // Row 0 is the progress header with the manager's zhenying_accept and zhenying_max counts;
        // tasks take rows 1 onward, matching the Count + 1 used in CalcTaskListHeight.
        loopCount = 0;
        DrawTaskGroupLabel(string.Format(S._("当前进度({0}/{1})"), Control.taskManager.zhenying_accept, Control.taskManager.zhenying_max), loopCount++);
        foreach (int item in campRewardTasks)
        {
            DrawTaskItemBtn(item, loopCount++);
        }

        GUI.EndGroup();
        GUI.EndGroup();

        if (showTask != null)
        {
            GUI.BeginGroup(guiRes.rects[16]);
            // Same clip-and-shift arrangement as the list, using rects[16], sliderY2 and
            // sideHeight2.
            GUI.BeginGroup(new Rect(0.0f, sliderY2, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight2));

            currPosY = 0.0f;
            string reader = S._("任务目标");
            // CalcHeight runs only on the measuring frame, and later frames draw with the cached
            // height_1; the divider texture sits at the bottom of the title and is rect_2.height
            // tall.
            if (flagCalc) height_1 = segmentTitleStyle.CalcHeight(new GUIContent(reader), contWidth);
            GUI.Label(new Rect(0.0f, currPosY, contWidth, height_1), reader, segmentTitleStyle);
            GUI.DrawTexture(new Rect(0.0f, currPosY + height_1 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
            currPosY += height_1;

            for (int j = 0; j < showTask.task_event.Length; j++)
            {
                // Each objective gets its own measured height; the colour tag is added only when
                // drawing, not when measuring.
                if (flagCalc) height_2[j] = textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[j].show_desc), contWidth);
                GUI.Label(new Rect(0.0f, currPosY, contWidth, height_2[j]), "<color=#327f91>" + showTask.task_event[j].show_desc + "</color>", textInfoStyle);
                currPosY += height_2[j];
            }

            reader = S._("任务奖励");
            if (flagCalc) height_3 = segmentTitleStyle.CalcHeight(new GUIContent(reader), contWidth);
            GUI.Label(new Rect(0.0f, currPosY, contWidth, height_3), reader, segmentTitleStyle);
            GUI.DrawTexture(new Rect(0.0f, currPosY + height_3 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
            currPosY += height_3;

            // Rows = (count + 5) / 5 in integer math; for 3 rewards this gives 8 / 5 = 1, for 7
            // rewards 12 / 5 = 2.
            if (flagCalc) reward_lines = (showTask.jiangli.Length + REWARD_COUNT_PER_LINE) / REWARD_COUNT_PER_LINE;
            int iy = 0;
            int ix = 0;
            float posx = X_27;
            float posy = Y_12;
            // Cells go 5 per row starting at X_27, Y_12; each new row adds one cell size plus
            // another Y_12, so row 1 starts 92 + 12 scaled pixels below row 0.
            for (int j = 0; j < showTask.jiangli.Length; j++)
            {
                Rect rewardRect = new Rect(posx + ix * rewardCellSize, currPosY + posy + iy * rewardCellSize, rewardCellSize, rewardCellSize);
                Graphics.DrawRewardInfo(rewardRect, showTask.jiangli[j], false);
                // Opens a PropsInfoGUI for the package item with the reward's id, and only when
                // sliderControl2.IsClick is true.
                if (GUI.Button(rewardRect, string.Empty, GUIStyle.none) && sliderControl2.IsClick)
                {
                    Control.guiManager.OpenGUI(new PropsInfoGUI(Control.packageManager.GetPropsByID(showTask.jiangli[j].id)));
                }

                ix++;
                if (ix >= REWARD_COUNT_PER_LINE)
                {
                    iy++;
                    ix = 0;
                    posx = X_27;
                    posy += Y_12;
                }
            }
            // Advances past all reward rows at rewardCellSize + Y_12 each, giving the full content
            // height used below.
            currPosY += (rewardCellSize + Y_12) * reward_lines;
            // Ends the measuring frame: the content height, but at least the viewport height of
            // rects[16], becomes sideHeight2 for the following Action calls.
            if (flagCalc)
            {
                flagCalc = false;
                if (currPosY < guiRes.rects[16].height)
                {
                    sideHeight2 = guiRes.rects[16].height;
                }
                else
                {
                    sideHeight2 = currPosY;
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();

            // The accept button appears only for an untaken task; the state is read every frame,
            // so the button disappears once the task state changes.
            if (this.showTask.state == Task.STATE_NONE)
            {
                if (MyGUI.Button(guiRes.rects[25], S._("接受"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent((int)GUIEventType.LEFT_CLICK);
                }
            }

            if (sliderControl2.IsNeedDrawBar)
            {
                // SliderBarRect is in screen coordinates; subtracting the window origin places the
                // bar inside the window group.
                GUI.Label(new Rect(sliderControl2.SliderBarRect().x - this.gdata.x, sliderControl2.SliderBarRect().y - this.gdata.y, sliderControl2.SliderBarRect().width, sliderControl2.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
            }
        }

        if (sliderControl1.IsNeedDrawBar)
        {
            GUI.Label(new Rect(sliderControl1.SliderBarRect().x - this.gdata.x, sliderControl1.SliderBarRect().y - this.gdata.y, sliderControl1.SliderBarRect().width, sliderControl1.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
        }
    }

    private void CalcContentHeight()
    {
        // Only resets the cached sizes and sets flagCalc; the measuring happens in the next Draw,
        // so sideHeight2 keeps its old value until then.
        flagCalc = true;
        height_1 = 0;
        height_2 = new float[showTask.task_event.Length];
        height_3 = 0;
        reward_lines = 0;
    }

    private void DrawTaskGroupLabel(string showStr,int loopCount)
    {
        // Draws one header row at the given row index, offset by index * item_height.
        GUI.DrawTexture(new Rect(rect_1.x, rect_1.y + loopCount * item_height, rect_1.width, rect_1.height), guiRes.images[17]);
        GUI.DrawTexture(new Rect(rect_2.x, rect_2.y + loopCount * item_height, rect_2.width, rect_2.height), guiRes.images[18]);
        GUI.Label(new Rect(rect_3.x, rect_3.y + loopCount * item_height, rect_3.width, rect_3.height), showStr, CommonText.str24middleStyles[4]);
    }

    private void DrawTaskItemBtn(int i,int loopCount)
    {
        // Ids no longer in the task dictionary draw nothing, leaving an empty row.
        Task t;
        if (Control.taskManager.tasks.TryGetValue(i, out t))
        {
            var label = string.Empty;
            // Tasks of other types get an empty label.
            if (t.type == Task.TYPE_BUSINESS)
            {
                label = string.Format(S._("【商】{0}"), t.name);
            }
            else if (t.type == Task.TYPE_CAMP)
            {
                label = string.Format(S._("【阵】{0}"), t.name);
            }

            // Unselected rows raise TASK_ITEM to select the task; the selected row uses the
            // pressed style and raises UNCLOSE, which GUIEvent ignores.
            if (taskIndicator != i)
            {
                DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), t.state);
                if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_1) && sliderControl1.IsClick)
                {
                    tempCount = i;
                    GUIEvent((int)GUIEventType.TASK_ITEM);
                }
                GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), label, CommonText.str22leftStyles[10]);
            }
            else
            {
                DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), t.state);
                if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_2) && sliderControl1.IsClick)
                {

                    tempCount = i;
                    GUIEvent((int)GUIEventType.UNCLOSE);



                }
                GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), label, CommonText.str22leftStyles[10]);
            }
        }
    }

    /// <summary>
    /// Picks the icon by state; any other state draws no icon.
    /// </summary>
    private void DrawStateIcon(Rect rect, byte state)
    {
        //状态产生的icon
        if (state == Task.STATE_NONE)
        {
            GUI.DrawTexture(rect, stateNoneTex);
        }
        else if (state == Task.STATE_ACCEPTED)
        {
            GUI.DrawTexture(rect, stateAcceptedTex);
        }
        else if (state == Task.STATE_FINISHED)
        {
            GUI.DrawTexture(rect, stateFinishedTex);
        }
    }


    public int CurrentClickButton()
    {
        return currentclientbtnIndex;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    { }

    /// <summary>
    /// 获得GUI数据
    /// </summary>
    /// <returns></returns>
    public GuiData GetGUIData() {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
        // The event code is recorded even when the window lacks focus; nothing else happens then.
        Control.guiManager.currentGUIEventType = eventType;
        if (this.gdata.isFocus == false)
        { return; }
        switch (eventType)
        {
            case (int)GUIEventType.CLOSE:
                Control.guiManager.CloseGUI(GUIDef.GUI_CampRewardTwoGUI);
                break;
            case (int)GUIEventType.TASK_ITEM:
                // Switches the detail panel to the clicked task and flags it for remeasuring in
                // the next Draw.
                taskIndicator = tempCount;
                Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask);
                CalcContentHeight();
                break;
            case (int)GUIEventType.UNCLOSE:
                break;
            case (int)GUIEventType.LEFT_CLICK:
                // Accepts the shown task through the task manager; the list is not rebuilt here.
                Control.taskManager.AcceptTask(true, showTask.id, null);
                break;
        }

    }

    /// <summary>
    /// 设置焦点区域
    /// </summary>
    public void SetFoucs(bool ok)
    {
        // Passes focus to both sliders as well.
        this.gdata.isFocus = ok;
        sliderControl1.SetFoucs(ok);
        sliderControl2.SetFoucs(ok);
    }

}
