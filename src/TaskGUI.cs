/*
 * Runs a four-tab task window: story tasks (main and branch), daily tasks, bounty tasks (business
 * and camp) and achievements, chosen by toolbarIndex. Init loads three GUIResource layouts, builds
 * the text styles and scroll sliders, and fills the id lists for the starting tab. Each frame,
 * Draw paints the active tab, and the SelectionGrid inside it may change toolbarIndex. Action then
 * notices the change, reloads the lists, resets scrolling and feeds the content heights to the
 * sliders. The selection lives in taskIndicator and showTask, and CalcContentHeight raises
 * flagCalc so the next draw measures the detail text. Button presses go through GUIEvent, which
 * calls the task manager or opens other windows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TaskGUI : IGUI
{
    /// <summary>
    /// Window position, size, id and show/focus flags. Close sets it to null, and Draw and Action
    /// check for null before doing anything.
    /// </summary>
    private GuiData gdata;
    /// <summary>
    /// guiRes_1 holds the window frame, the story/bounty panels and the row geometry shared by
    /// every task list. guiRes_2 is read only for the achievement tab, and guiRes_3 for the daily
    /// tab panels and its activity bar.
    /// </summary>
    private GUIResource guiRes_1;
    private GUIResource guiRes_2;
    private GUIResource guiRes_3;

    /// <summary>
    /// Tab labels, indexed by toolbarIndex 0 to 3. The constructors reject any index outside this
    /// array's length.
    /// </summary>
    private string[] toolbarStrings = { S._("剧情"), S._("日常"), S._("赏金"), S._("成就") };
    /// <summary>
    /// toolbarIndex is written by the SelectionGrid during Draw. lastToolbarIndex records the tab
    /// whose data is loaded, so Action can detect a switch by comparing the two.
    /// </summary>
    private int toolbarIndex;
    private int lastToolbarIndex;
    private int currentclientbtnIndex = -1;

    /// <summary>
    /// Sliders 1 and 2 scroll the task list and the detail panel for tabs 0 and 2. Sliders 5 and 6
    /// do the same for the daily tab, and slider 4 scrolls the achievement list.
    /// </summary>
    private SliderControl sliderControl1;
    private SliderControl sliderControl2;
    private SliderControl sliderControl4;
    private SliderControl sliderControl5;
    private SliderControl sliderControl6;

    /// <summary>
    /// Each sliderY is the scroll offset returned by its slider and used as the y of the inner draw
    /// group. Each sideHeight is the content height passed back to that slider on every update.
    /// </summary>
    private float sliderY1, sliderY2, sliderY4, sliderY5, sliderY6;
    private float sideHeight1, sideHeight2, sideHeight4, sideHeight5, sideHeight6;
    /// <summary>
    /// Set by CalcContentHeight and cleared by the next detail-panel draw, once that draw has
    /// measured the text heights and set the panel's scroll height.
    /// </summary>
    private bool flagCalc = false;
    /// <summary>
    /// Layout spacings in design pixels, scaled by Utils.scaleX or scaleY when the object is built.
    /// rewardCellSize is a square reward cell sized by the horizontal scale.
    /// </summary>
    private float Y_12 = 12 * Utils.scaleY;            
    private float Y_6 = 6 * Utils.scaleY;              
    private float X_8 = 8 * Utils.scaleX;              
    private float X_27 = 27 * Utils.scaleX;              
    private float X_50 = 50 * Utils.scaleX;
    private float rewardCellSize = 92 * Utils.scaleX;              
    private float X_10 = 10 * Utils.scaleX;

    /// <summary>
    /// taskIndicator is the selected task id, or -1 for none, and is also the id that the accept,
    /// finish and quick-finish events act on. tempTaskIndicator holds an id requested by the Task
    /// constructor and is consumed once by SelectTask.
    /// </summary>
    private int taskIndicator = -1;
    private int tempTaskIndicator = -1;

    /// <summary>
    /// Sorted task ids, one list per group. Story uses the main and branch lists, daily uses
    /// dailyTasks, bounty uses the business and camp lists, and achievements use the four
    /// achievement lists. achievementShowList points at one of those four lists, not at a copy.
    /// </summary>
    private List<int> mainTasks;
    private List<int> branchTasks;
    private List<int> dailyTasks;
    private List<int> businessTasks;
    private List<int> campTasks;
    private List<int> achievementExperienceTasks;
    private List<int> achievementProgressTasks;
    private List<int> achievementUpgradeTasks;
    private List<int> achievementInteractTasks;
    private List<int> achievementShowList;
    /// <summary>
    /// selectedAchievement is the achievement sub-tab index, stored as the type constant minus 2.
    /// When initSelectedAchievement is not -1, it names the sub-tab that the next list rebuild
    /// opens.
    /// </summary>
    private int selectedAchievement = -1;
    private int lastSelectedAchievement;
    private int initSelectedAchievement = -1;

    private Texture2D itemTex_2;
    private GUIStyle taskBtnStyle_1;

    /// <summary>
    /// loopCount is the row counter while a list is drawn. tempCount holds the id of a clicked task
    /// row until GUIEvent handles it.
    /// </summary>
    private int loopCount;
    private int tempCount;
    /// <summary>
    /// The Task whose details are drawn; while it is null, the detail panel draws nothing.
    /// </summary>
    private Task showTask;
    GUIStyle segmentTitleStyle;
    GUIStyle textInfoStyle;
    /// <summary>
    /// Row element rects made relative to the list viewport, so they can be placed inside the
    /// list's draw group. item_height is the vertical pitch between rows.
    /// </summary>
    private Rect rect_1;
    private Rect rect_3, rect_4, rect_5, rect_6;
    private float item_height;

    /// <summary>
    /// Achievement row element rects, relative to the achievement list viewport. achieveItemGap is
    /// the pitch between rows, and achieveRewardGap is the horizontal step between reward icons
    /// within a row.
    /// </summary>
    private Rect achieveRect_1, achieveRect_2, achieveRect_3, achieveRect_4, achieveRect_5;
    private float achieveItemGap;
    private float achieveRewardGap;
    private Texture2D baoxiang_dakai;
    private Texture2D baoxiang_guanbi;
    private Texture2D stateAcceptedTex;
    private Texture2D stateFinishedTex;
    private Texture2D stateUnAccepteTex;

    /// <summary>
    /// Cached heights of the goal title, each event text (one entry per task event) and the reward
    /// title, plus the number of reward rows. They are recomputed only while flagCalc is set and
    /// reused in later frames.
    /// </summary>
    private float height_1;
    private float[] height_2;
    private float height_3;
    private int reward_lines;
    private float contWidth;
    /// <summary>
    /// Number of reward icons per row in the detail panel before wrapping to the next row.
    /// </summary>
    private static int REWARD_COUNT_PER_LINE = 5;
    /// <summary>
    /// temp_huoye is the activity threshold of the last clicked claimable chest, passed to
    /// DailyAward by GUIEvent. selectReward is the last clicked reward icon, which the
    /// Manager_Gui_Open handler shows.
    /// </summary>
    private short temp_huoye;
    private Reward selectReward;

    /// <summary>
    /// Opens on the given tab. An out-of-range index leaves both indexes at their default 0.
    /// lastToolbarIndex is set equal so that Action does not treat the opening as a tab switch.
    /// </summary>
    public TaskGUI(int index)
    {
        if (index >= 0 && index < toolbarStrings.Length)
        {
            toolbarIndex = index;
            lastToolbarIndex = index;
        }
    }

    //条件导航面板相关功能,打开任务界面同时选中某个成就
    public TaskGUI(int index, int index2) 
    {
        // Same tab check as the single-index constructor. index2 is stored even when index is
        // rejected, so the first SelectAchievementTaskList opens that achievement sub-tab instead
        // of the first non-empty one.
        if (index >= 0 && index < toolbarStrings.Length) {
            toolbarIndex = index;
            lastToolbarIndex = index;
        }

        this.initSelectedAchievement = index2;
    }

    //任务栏快速引导模式
    public TaskGUI(Task task) {
        // Maps the task's show_type to a tab: main/branch to 0, daily to 1, reward to 2, and
        // anything else to the achievement tab 3. The task id is kept so SelectTask selects this
        // task once the lists are loaded.
        int tmpTabIndex=0;

        if (task.show_type == Task.TYPE_MAIN_BRANCH) {
            tmpTabIndex= 0;
        } else if (task.show_type == Task.TYPE_DAILY) {
            tmpTabIndex= 1;
        } else if (task.show_type == Task.TYPE_REWARD) {
            tmpTabIndex = 2;
        } else {
            tmpTabIndex = 3;
        }

        if (tmpTabIndex >=0 && tmpTabIndex < toolbarStrings.Length) {
            toolbarIndex = tmpTabIndex;
            lastToolbarIndex = tmpTabIndex;
        }

        this.tempTaskIndicator = task.id;
    }

    /// <summary>
    /// Registers the three layouts with the GUI manager. They are only created in Init, so this
    /// must run after Init to register real layouts.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes_1);
        Control.guiManager.guiResources.Add(guiRes_2);
        Control.guiManager.guiResources.Add(guiRes_3); 
    }

    public void Init()
    {
        // The camp activity bonus is read once, when the window initializes. Its text is (bonus +
        // 1) * 100 followed by a percent sign, so a bonus of 0 gives "100%" and a bonus of 1 gives
        // "200%".
        Control.taskManager.activeAward = Control.hordeManager.GetHordeActiveAward();
        Control.taskManager.activeAwardStr = (Control.taskManager.activeAward + 1) * 100 + "%";
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_TaskGUI;
        // The window's origin and size come from the first layout, and every other layout rect is
        // drawn relative to that origin.
        guiRes_1 = new GUIResource("TaskGUI_1", true);
        gdata.x = (int)guiRes_1.ox;
        gdata.y = (int)guiRes_1.oy;
        gdata.width = guiRes_1.width;
        gdata.height = guiRes_1.height;
        guiRes_2 = new GUIResource("TaskGUI_2", true);
        guiRes_3 = new GUIResource("TaskGUI_3", true);

        // Shifts absolute layout rects so they are relative to rects[10], the list viewport,
        // because rows are drawn inside a group that starts there. For example, rects[17] at x 120
        // and rects[10] at x 100 give rect_1.x = 20.
        rect_1 = new Rect(guiRes_1.rects[17].x - guiRes_1.rects[10].x, guiRes_1.rects[17].y - guiRes_1.rects[10].y, guiRes_1.rects[17].width, guiRes_1.rects[17].height);
        rect_3 = new Rect(guiRes_1.rects[6].x - guiRes_1.rects[10].x, guiRes_1.rects[6].y - guiRes_1.rects[10].y, guiRes_1.rects[6].width, guiRes_1.rects[6].height);
        rect_4 = new Rect(guiRes_1.rects[11].x - guiRes_1.rects[10].x, guiRes_1.rects[11].y - guiRes_1.rects[10].y, guiRes_1.rects[11].width, guiRes_1.rects[11].height);
        rect_5 = new Rect(guiRes_1.rects[52].x - guiRes_1.rects[10].x, guiRes_1.rects[52].y - guiRes_1.rects[10].y, guiRes_1.rects[52].width, guiRes_1.rects[52].height);
        rect_6 = new Rect(guiRes_1.rects[29].x - guiRes_1.rects[10].x, guiRes_1.rects[29].y - guiRes_1.rects[10].y, guiRes_1.rects[29].width, guiRes_1.rects[29].height);
        item_height = guiRes_1.rects[17].height;

        // Same conversion for the achievement rows, relative to rects[23] of the second layout,
        // which is also the rect given to sliderControl4.
        achieveRect_1 = new Rect(guiRes_2.rects[9].x - guiRes_2.rects[23].x, guiRes_2.rects[9].y - guiRes_2.rects[23].y, guiRes_2.rects[9].width, guiRes_2.rects[9].height);
        achieveRect_2 = new Rect(guiRes_2.rects[27].x - guiRes_2.rects[23].x, guiRes_2.rects[27].y - guiRes_2.rects[23].y, guiRes_2.rects[27].width, guiRes_2.rects[27].height);
        achieveRect_3 = new Rect(guiRes_2.rects[28].x - guiRes_2.rects[23].x, guiRes_2.rects[28].y - guiRes_2.rects[23].y, guiRes_2.rects[28].width, guiRes_2.rects[28].height);
        achieveRect_4 = new Rect(guiRes_2.rects[10].x - guiRes_2.rects[23].x, guiRes_2.rects[10].y - guiRes_2.rects[23].y, guiRes_2.rects[10].width, guiRes_2.rects[10].height);
        achieveRect_5 = new Rect(guiRes_2.rects[17].x - guiRes_2.rects[23].x, guiRes_2.rects[17].y - guiRes_2.rects[23].y, guiRes_2.rects[17].width, guiRes_2.rects[17].height);
        // The row pitch is the height of one layout rect, and the reward step is the width of
        // another.
        achieveItemGap = guiRes_2.rects[11].height;
        achieveRewardGap = guiRes_2.rects[8].width;

        mainTasks = new List<int>();
        branchTasks = new List<int>();
        dailyTasks = new List<int>();
        businessTasks = new List<int>();
        campTasks = new List<int>();
        achievementExperienceTasks = new List<int>();
        achievementProgressTasks = new List<int>();
        achievementUpgradeTasks = new List<int>();
        achievementInteractTasks = new List<int>();

        // Only the pressed state of the task row button style gets a background. Its other states
        // are left without one, and the selected row draws its own highlight in DrawTaskItemBtn.
        itemTex_2 = Resource.LoadUI("ui_guangxiao8", typeof(Texture2D)) as Texture2D;
        taskBtnStyle_1 = new GUIStyle();
        taskBtnStyle_1.active.background = itemTex_2;

        segmentTitleStyle = new GUIStyle();
        segmentTitleStyle.normal.textColor = Color.white;
        segmentTitleStyle.font = CommonFont.commonFont;
        segmentTitleStyle.fontSize = CommonFont.Size28;
        segmentTitleStyle.alignment = TextAnchor.MiddleLeft;
        // Padding uses the scaled spacing fields truncated to int, so the title is indented by
        // X_27 and spaced by Y_12 above and Y_6 below.
        segmentTitleStyle.padding = new RectOffset((int)X_27, 0, (int)Y_12, (int)Y_6);

        textInfoStyle = new GUIStyle();
        textInfoStyle.normal.textColor = Color.white;
        textInfoStyle.alignment = TextAnchor.MiddleLeft;
        textInfoStyle.font = CommonFont.commonFont;
        textInfoStyle.fontSize = CommonFont.Size22;
        textInfoStyle.wordWrap = true;
        // Word wrap lets CalcHeight in the detail panel return the real multi-line height of each
        // event text for the width contWidth.
        textInfoStyle.padding = new RectOffset((int)X_50, (int)X_8, (int)X_8, (int)X_8);

        // Loads data for the starting tab. This must come after the lists, styles and row rects
        // are set up, because the loaders read the lists, item_height and guiRes_1. The
        // achievement tab also calls RefreshCompete, as Action does when switching to it.
        if (toolbarIndex != 3)
        {
            UpdateTaskData();
        }
        else
        {
            UpdateAchievementTaskData();
            Control.taskManager.RefreshCompete(true, null);
        }

        baoxiang_dakai = Resource.LoadUI("ui_baoxiang_kai", typeof(Texture2D)) as Texture2D;
        baoxiang_guanbi = Resource.LoadUI("ui_baoxiang_guan", typeof(Texture2D)) as Texture2D;
        stateAcceptedTex = Resource.LoadUI("ui_wenhao_hui", typeof(Texture2D)) as Texture2D;
        stateFinishedTex = Resource.LoadUI("ui_wenhao-1", typeof(Texture2D)) as Texture2D;
        stateUnAccepteTex = Resource.LoadUI("ui_tanhao", typeof(Texture2D)) as Texture2D;

        // Width used both to wrap and measure the detail text and to size its labels. It comes
        // from guiRes_1 even when the daily tab draws the text in guiRes_3's panel.
        contWidth = guiRes_1.rects[16].width;

        //滑动区域
        sliderControl1 = new SliderControl(new Rect(guiRes_1.rects[10].x + gdata.x, guiRes_1.rects[10].y + gdata.y, guiRes_1.rects[10].width, guiRes_1.rects[10].height), Control.inputManager, gdata);
        // The sliders get screen-space rects (layout rect plus window origin) because they read
        // input. The bar rect they return is shifted back by gdata.x and gdata.y before it is
        // drawn inside the window group.
        sliderControl2 = new SliderControl(new Rect(guiRes_1.rects[16].x + gdata.x, guiRes_1.rects[16].y + gdata.y, guiRes_1.rects[16].width, guiRes_1.rects[16].height), Control.inputManager, gdata);
        sliderControl4 = new SliderControl(new Rect(guiRes_2.rects[23].x + gdata.x, guiRes_2.rects[23].y + gdata.y, guiRes_2.rects[23].width, guiRes_2.rects[23].height), Control.inputManager, gdata);
        sliderControl5 = new SliderControl(new Rect(guiRes_3.rects[10].x + gdata.x, guiRes_3.rects[10].y + gdata.y, guiRes_3.rects[10].width, guiRes_3.rects[10].height), Control.inputManager, gdata); 
        sliderControl6 = new SliderControl(new Rect(guiRes_3.rects[16].x + gdata.x, guiRes_3.rects[16].y + gdata.y, guiRes_3.rects[16].width, guiRes_3.rects[16].height), Control.inputManager, gdata);

        // Chest offsets on the activity bar are computed once here, after guiRes_3 exists.
        CalcDailyRewardBtnsPosition();

    }

    /// <summary>
    /// Only sets the show flag. Draw needs isShow, and Action needs isShow and isFocus.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        // Sets gdata to null first, so later Draw and Action calls stop at once. After Close the
        // lists and layouts are null, so the loaders can only run again after a new Init.
        gdata = null;

        if (guiRes_1 != null)
        {
            guiRes_1.Free();
            guiRes_1 = null;
        }
        if (guiRes_2 != null)
        {
            guiRes_2.Free();
            guiRes_2 = null;
        }
        if (guiRes_3 != null)
        {
            guiRes_3.Free();
            guiRes_3 = null;
        }

        toolbarIndex = 0;
        lastToolbarIndex = 0;
        toolbarStrings = null;

        mainTasks.Clear();
        mainTasks = null;
        branchTasks.Clear();
        branchTasks = null;
        dailyTasks.Clear();
        dailyTasks = null;
        businessTasks.Clear();
        businessTasks = null;
        campTasks.Clear();
        campTasks = null;
        achievementExperienceTasks.Clear();
        achievementExperienceTasks = null;
        achievementProgressTasks.Clear();
        achievementProgressTasks = null;
        achievementUpgradeTasks.Clear();
        achievementUpgradeTasks = null;
        achievementInteractTasks.Clear();
        achievementInteractTasks = null;
        achievementShowList = null;

        // Textures loaded with Resource.LoadUI are released through Resources.UnloadAsset, and the
        // fields are cleared.
        Resources.UnloadAsset(itemTex_2);
        itemTex_2 = null;
        taskBtnStyle_1 = null;

        showTask = null;
        segmentTitleStyle = null;
        textInfoStyle = null;

        Resources.UnloadAsset(baoxiang_dakai);
        baoxiang_dakai = null;
        Resources.UnloadAsset(baoxiang_guanbi);
        baoxiang_guanbi = null;
        Resources.UnloadAsset(stateAcceptedTex);
        stateAcceptedTex = null;
        Resources.UnloadAsset(stateFinishedTex);
        stateFinishedTex = null;

        sliderControl1 = null;
        sliderControl2 = null;
        sliderControl4 = null;
        sliderControl5 = null;
        sliderControl6 = null;
    }

    /// <summary>
    /// Per-frame update, which runs only while the window is shown and focused. It reacts to a tab
    /// change made by the previous Draw, then scrolls the active tab's panels.
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            // A tab switch plays a sound and records the new tab, so the reload below happens once
            // per switch.
            if (toolbarIndex != lastToolbarIndex)
            {
                Control.audioManager.PlaySound("yx_ui_tabqiehuan");
                lastToolbarIndex = toolbarIndex;
                // Tabs 0 and 2 share sliders 1 and 2 and the same draw code, so both reset those
                // offsets. The daily tab resets 5 and 6, and the achievement tab resets 4,
                // rebuilds the achievement lists and refreshes compete data.
                if (toolbarIndex == 0 || toolbarIndex == 2)
                {
                    sliderY1 = 0;
                    sliderY2 = 0;
                    UpdateTaskData();
                }
                else if (toolbarIndex == 1)
                {
                    sliderY5 = 0;
                    sliderY6 = 0;
                    UpdateTaskData();
                }
                else
                {
                    sliderY4 = 0;
                    UpdateAchievementTaskData();
                    Control.taskManager.RefreshCompete(true, null);
                }
            }

            // Every frame, the active tab's sliders process input against the current content
            // heights. They return the offsets that Draw uses as the y of its inner groups.
            if (toolbarIndex == 0 || toolbarIndex == 2)
            {
                sliderY1 = sliderControl1.SliderUpDown(sideHeight1);
                sliderY2 = sliderControl2.SliderUpDown(sideHeight2);
            }
            else if (toolbarIndex == 1)
            {
                sliderY5 = sliderControl5.SliderUpDown(sideHeight5);
                sliderY6 = sliderControl6.SliderUpDown(sideHeight6);
            }
            else
            {
                sliderY4 = sliderControl4.SliderUpDown(sideHeight4);
            }
        }
    }

    // 更新类别内任务信息
    public void UpdateTaskData()
    {
        // Clears all five task lists but fills only the current tab's groups, so lists of other
        // tabs stay empty until their tab is selected.
        mainTasks.Clear();
        branchTasks.Clear();
        dailyTasks.Clear();
        businessTasks.Clear();
        campTasks.Clear();
        // Tab 3 keeps showType 1, but Init and Action call this method only for tabs 0 to 2.
        byte showType = 1;
        if (toolbarIndex == 0)
        {
            showType = Task.TYPE_MAIN_BRANCH;
        }
        else if (toolbarIndex == 1)
        {
            showType = Task.TYPE_DAILY;
        }
        else if (toolbarIndex == 2)
        {
            showType = Task.TYPE_REWARD;
        }
        List<Task> showTasks = new List<Task>();
        List<Task> addTasks = new List<Task>();
        // A task is kept only if its show_type matches the current tab. On the story tab,
        // main-type tasks go to showTasks and all others to addTasks. On the bounty tab,
        // business-type tasks go to showTasks and others to addTasks, and every daily task goes to
        // showTasks.
        foreach (Task task in Control.taskManager.tasks.Values)
        {
            // 主支线(同一个SHOW_TYPE)
            if (task.show_type == Task.TYPE_MAIN_BRANCH && task.show_type == showType)
            {
                // 主线
                if (task.type == Task.TYPE_MAIN)
                {
                    showTasks.Add(task);
                }
                else
                {
                    addTasks.Add(task);
                }
            }
            // 日常任务(包括日环，周环，传奇)(同一个SHOW_TYPE)
            else if (task.show_type == Task.TYPE_DAILY && task.show_type == showType)
            {
                showTasks.Add(task);
            }
            // 悬赏(同一个SHOW_TYPE)
            else if (task.show_type == Task.TYPE_REWARD && task.show_type == showType)
            {
                // 武盟悬赏
                if (task.type == Task.TYPE_BUSINESS)
                {
                    showTasks.Add(task);
                }
                else
                {
                    addTasks.Add(task);
                }
            }
        }

        // Each collected group is passed to SortWithTaskState together with the id list the draw
        // code reads. On the story tab main tasks come first and then branch tasks; on the bounty
        // tab business comes first and then camp.
        if (toolbarIndex == 0)
        {
            Control.taskManager.SortWithTaskState(showTasks, mainTasks);
            Control.taskManager.SortWithTaskState(addTasks, branchTasks);
        }
        else if (toolbarIndex == 1)
        {
            Control.taskManager.SortWithTaskState(showTasks, dailyTasks);
        }
        else if (toolbarIndex == 2)
        {
            Control.taskManager.SortWithTaskState(showTasks, businessTasks);
            Control.taskManager.SortWithTaskState(addTasks, campTasks);
        }
        // Order matters: the list height is taken from the new counts, then SelectTask picks a
        // selection and arms text measurement for it.
        CalcTaskListHeight();
        SelectTask();
    }

    /// <summary>
    /// Splits achievement tasks into four lists by chengjiu_type. Achievement tasks of any other
    /// type are dropped.
    /// </summary>
    public void UpdateAchievementTaskData()
    {
        achievementExperienceTasks.Clear();
        achievementProgressTasks.Clear();
        achievementUpgradeTasks.Clear();
        achievementInteractTasks.Clear();

        List<Task> showTasks = new List<Task>();
        List<Task> addTasks = new List<Task>();
        List<Task> updateTasks = new List<Task>();
        List<Task> interactTasks = new List<Task>();

        foreach (Task task in Control.taskManager.tasks.Values)
        {
            if (task.show_type == Task.TYPE_ACHIEVEMENT)
            {
                if (task.chengjiu_type == Task.TYPE_ACHIEVEMENT_EXPERIENCE)
                {
                    showTasks.Add(task);
                }
                else if (task.chengjiu_type == Task.TYPE_ACHIEVEMENT_PROGRESS)
                {
                    addTasks.Add(task);
                }
                else if (task.chengjiu_type == Task.TYPE_ACHIEVEMENT_UPGRADE)
                {
                    updateTasks.Add(task);
                }
                else if (task.chengjiu_type == Task.TYPE_ACHIEVEMENT_INTERACT)
                {
                    interactTasks.Add(task);
                }
            }
        }
        Control.taskManager.SortWithTaskState(showTasks, achievementExperienceTasks);
        Control.taskManager.SortWithTaskState(addTasks, achievementProgressTasks);
        Control.taskManager.SortWithTaskState(updateTasks, achievementUpgradeTasks);
        Control.taskManager.SortWithTaskState(interactTasks, achievementInteractTasks);
        // The temporary Task lists are cleared once sorted; only the id lists are kept.
        showTasks.Clear(); showTasks = null;
        addTasks.Clear(); addTasks = null;
        updateTasks.Clear(); updateTasks = null;
        interactTasks.Clear(); interactTasks = null;

        // Chooses which achievement list is shown and sets its scroll height.
        SelectAchievementTaskList();

    }

    /// <summary>
    /// Remembers the current sub-tab, so the next UpdateAchievementTaskData selects it again
    /// instead of falling back to the first non-empty list.
    /// </summary>
    public void SetOldAchievementTab()
    {
        initSelectedAchievement = selectedAchievement;
    }

    /// <summary>
    /// Resets sliderY1 and sliderY2 on every call, including calls for the daily tab.
    /// </summary>
    private void CalcTaskListHeight()
    {
        sliderY1 = 0;
        sliderY2 = 0;

        // 计算列表高度
        float height = 0;
        if (toolbarIndex == 0)
        {
            // For example, 3 main and 2 branch tasks with item_height 60 give (3 + 2 + 4) * 60 =
            // 540. The two group labels fill two of the four extra rows.
            height = (mainTasks.Count + branchTasks.Count + 2 + 2) * item_height;
        }
        else if(toolbarIndex == 1)
        {
            // The daily tab adds four rows to the task count, one of which is filled by the group
            // label.
            height = (dailyTasks.Count + 3 + 1) * item_height;
        }
        else if (toolbarIndex == 2)
        {
            height = (businessTasks.Count + campTasks.Count + 2 + 2) * item_height;
        }

        // The height is never less than the guiRes_1 list viewport height: with a viewport of 400,
        // content of 540 stays 540 and content of 300 becomes 400. Tab 1 writes sideHeight5 and
        // other tabs write sideHeight1.
        if (height < guiRes_1.rects[10].height)
        {
            if (toolbarIndex == 1)
            {
                sideHeight5 = guiRes_1.rects[10].height;
            }
            else
            {
                sideHeight1 = guiRes_1.rects[10].height;
            }
        }
        else
        {
            if (toolbarIndex == 1)
            {
                sideHeight5 = height;
            }
            else
            {
                sideHeight1 = height;
            }
        }
    }

    /// <summary>
    /// The default selection is the first id of the tab's first non-empty group, or -1 if all its
    /// groups are empty.
    /// </summary>
    private void SelectTask()
    {
        taskIndicator = -1;
        if (toolbarIndex == 0)
        {
            if(mainTasks.Count > 0)
            {
                taskIndicator = mainTasks[0];
            }
            else if (branchTasks.Count > 0)
            {
                taskIndicator = branchTasks[0];
            }
        }
        else if (toolbarIndex == 1)
        {
            if (dailyTasks.Count > 0)
            {
                taskIndicator = dailyTasks[0];
            }
        }
        else if (toolbarIndex == 2)
        {
            if (businessTasks.Count > 0)
            {
                taskIndicator = businessTasks[0];
            }
            else if (campTasks.Count > 0)
            {
                taskIndicator = campTasks[0];
            }
        }

        // A pending id from the Task constructor overrides the default when that id exists in the
        // task table. It is cleared at the end either way, so it applies only to the first load.
        if (this.tempTaskIndicator != -1) {
            if (Control.taskManager.tasks.TryGetValue(tempTaskIndicator, out showTask)) {
                CalcContentHeight();
                taskIndicator = tempTaskIndicator;
            }
        }
        else {
            // CalcContentHeight is called only when a Task was found, because it sizes height_2
            // from showTask's events.
            if (Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask)) {
                CalcContentHeight();
            }
        }
        tempTaskIndicator = -1;
    }

    /// <summary>
    /// Without a preset, the first non-empty list is chosen, in the order experience, progress,
    /// upgrade, interact, and the sub-tab index is set to its type constant minus 2. If all four
    /// lists are empty, the shown list and sub-tab index keep their previous values.
    /// </summary>
    private void SelectAchievementTaskList()
    {
        if (initSelectedAchievement == -1)
        {
            if (achievementExperienceTasks.Count > 0)
            {
                achievementShowList = achievementExperienceTasks;
                selectedAchievement = Task.TYPE_ACHIEVEMENT_EXPERIENCE - 2;
            }
            else if (achievementProgressTasks.Count > 0)
            {
                achievementShowList = achievementProgressTasks;
                selectedAchievement = Task.TYPE_ACHIEVEMENT_PROGRESS - 2;
            }
            else if (achievementUpgradeTasks.Count > 0)
            {
                achievementShowList = achievementUpgradeTasks;
                selectedAchievement = Task.TYPE_ACHIEVEMENT_UPGRADE - 2;
            }
            else if (achievementInteractTasks.Count > 0)
            {
                achievementShowList = achievementInteractTasks;
                selectedAchievement = Task.TYPE_ACHIEVEMENT_INTERACT - 2;
            }
        }
        else
        {
            // The preset is consumed here and reset to -1. A preset matching none of the four
            // indexes leaves achievementShowList as it was.
            selectedAchievement = initSelectedAchievement;
            initSelectedAchievement = -1;
            if (selectedAchievement == Task.TYPE_ACHIEVEMENT_EXPERIENCE - 2)
            {
                achievementShowList = achievementExperienceTasks;
            }
            else if (selectedAchievement == Task.TYPE_ACHIEVEMENT_PROGRESS - 2)
            {
                achievementShowList = achievementProgressTasks;
            }
            else if (selectedAchievement == Task.TYPE_ACHIEVEMENT_UPGRADE - 2)
            {
                achievementShowList = achievementUpgradeTasks;
            }
            else if (selectedAchievement == Task.TYPE_ACHIEVEMENT_INTERACT - 2)
            {
                achievementShowList = achievementInteractTasks;
            }
        }
        // Resets scrolling. The content height is rows times pitch, for example 6 rows * 110 =
        // 660. Unlike the task lists, it is not raised to the viewport height.
        sliderY4 = 0;
        if (achievementShowList != null)
        {
            sideHeight4 = achievementShowList.Count * achieveItemGap;
        }
    }

    /// <summary>
    /// Runs when the achievement sub-tab changes. It only repoints achievementShowList at an
    /// already-built list and resets the scroll; it does not reload tasks.
    /// </summary>
    private void UpdateAchievementTasks()
    {
        if (selectedAchievement == Task.TYPE_ACHIEVEMENT_EXPERIENCE - 2)
        {
            achievementShowList = achievementExperienceTasks;
        }
        else if (selectedAchievement == Task.TYPE_ACHIEVEMENT_PROGRESS - 2)
        {
            achievementShowList = achievementProgressTasks;
        }
        else if (selectedAchievement == Task.TYPE_ACHIEVEMENT_UPGRADE - 2)
        {
            achievementShowList = achievementUpgradeTasks;
        }
        else if (selectedAchievement == Task.TYPE_ACHIEVEMENT_INTERACT - 2)
        {
            achievementShowList = achievementInteractTasks;
        }
        sliderY4 = 0;
        if (achievementShowList != null)
        {
            sideHeight4 = achievementShowList.Count * achieveItemGap;
        }
    }

    /// <summary>
    /// Everything in Window is drawn inside a group at the window origin, so all layout rects there
    /// are window-relative.
    /// </summary>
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
        // Returns right after requesting the close, so no more of the window is drawn in that
        // frame.
        if (MyGUI.Button(guiRes_1.rects[38], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)manager_event_type.Manager_Gui_Close);
            return;
        }
        GUI.DrawTexture(guiRes_1.rects[53], guiRes_1.images[53]);
        MyGUI.Label(guiRes_1.rects[65], S._("任务"), CommonText.str30leftStyles[0]);

        // The grid writes toolbarIndex directly. The data reload for a new tab happens in the next
        // Action, when toolbarIndex differs from lastToolbarIndex.
        toolbarIndex = MyGUI.SelectionGrid(guiRes_1.rects[39], toolbarIndex, toolbarStrings, 1, CommonStyle.buttonStyle3);
        // The same badge image is drawn at three places: on the achievement tab when
        // iChengJiuMissonCount is above zero, at rects[19] when isHaveReward is set, and at
        // rects[9] when bounty slots remain.
        if (Control.taskManager.iChengJiuMissonCount > 0)
        {
            GUI.DrawTexture(guiRes_1.rects[76], guiRes_1.images[76]);
        }
        if (TaskManager.isHaveReward)
        {
            GUI.DrawTexture(guiRes_1.rects[19], guiRes_1.images[76]);
        }

        // 阵营赏金判断有求购信息时才可接取求购 
        if ((Control.taskManager.shangmeng_max - Control.taskManager.shangmeng_accept > 0 && Control.taskManager.isRewardEnable) ||
            (Control.taskManager.zhenying_max - Control.taskManager.zhenying_accept > 0 && Control.taskManager.isRewardEnable))
        {
            GUI.DrawTexture(guiRes_1.rects[9], guiRes_1.images[76]);
        }

        // Tabs 0 and 2 share the guiRes_1 panels and draw code. The daily tab uses guiRes_3 panels
        // and adds the activity reward bar, and every other value draws the achievement page.
        if (toolbarIndex == 0 || toolbarIndex == 2)
        {

            // 标签栏背景图
            Graphics.DrawTextureWithPixBorder(guiRes_1.rects[14], guiRes_1.images[14], 50);
            // 缉拿令栏背景图
            Graphics.DrawTextureWithPixBorder(guiRes_1.rects[2], guiRes_1.images[14], 50);
            DrawTaskList();
            DrawTaskInfo();
        }
        else if (toolbarIndex == 1)
        {
            // 标签栏背景图
            Graphics.DrawTextureWithPixBorder(guiRes_3.rects[14], guiRes_3.images[14], 50);
            // 缉拿令栏背景图
            Graphics.DrawTextureWithPixBorder(guiRes_3.rects[2], guiRes_3.images[14], 50);
            DrawTaskList2();
            DrawTaskInfo2();
            DrawDailyReward();
        }
        else
        {
            DrawAchievementUI();
        }
    }

    /// <summary>
    /// The outer group clips to the list viewport. The inner group is moved by sliderY1 and made
    /// taller by sideHeight1, so scrolled rows are placed and clipped. Labels and task rows share
    /// loopCount, so each takes one row at loopCount * item_height.
    /// </summary>
    private void DrawTaskList()
    {
        GUI.BeginGroup(guiRes_1.rects[10]);
        GUI.BeginGroup(new Rect(0
            , sliderY1, guiRes_1.rects[10].width, guiRes_1.rects[10].height + sideHeight1));
        loopCount = 0;
        if (toolbarIndex == 0)
        {
            // 主线剧情
            DrawTaskGroupLabel(S._("主线剧情"), loopCount++);
            foreach (int id in mainTasks)
            {
                DrawTaskItemBtn(id, loopCount++);
            }

            // 支线剧情
            DrawTaskGroupLabel(S._("支线剧情"), loopCount++);
            foreach (int id in branchTasks)
            {
                DrawTaskItemBtn(id, loopCount++);
            }
        }
        else if (toolbarIndex == 2)
        {
            // When both bounty lists are empty, a help text replaces the groups. Otherwise each
            // group label shows the accepted and maximum counts from the task manager.
            if (businessTasks.Count + campTasks.Count <= 0)
            {
                string temp = string.Format("{0}\n{1}\n{2}\n{3}\n{4}", S._("关于此类任务："), S._("1.需要手动接取"), S._("2.每天24点后重置"), S._("3.有接取次数限制"), S._("请留意开放和重置的时间！"));
                MyGUI.Label(new Rect(guiRes_1.rects[12].x - guiRes_1.rects[10].x, guiRes_1.rects[12].y - guiRes_1.rects[10].y, guiRes_1.rects[12].width, guiRes_1.rects[12].height), temp, CommonText.str26leftStyles[0]);
            }
            else
            {
                // 武盟赏金(543/2000)
                DrawTaskGroupLabel(string.Format(S._("武盟赏金({0}/{1})"), Control.taskManager.shangmeng_accept, Control.taskManager.shangmeng_max), loopCount++);
                foreach (int id in businessTasks)
                {
                    DrawTaskItemBtn(id, loopCount++);
                }

                // 阵营赏金(543/2000)
                DrawTaskGroupLabel(string.Format(S._("阵营赏金({0}/{1})"), Control.taskManager.zhenying_accept, Control.taskManager.zhenying_max), loopCount++);
                foreach (int id in campTasks)
                {
                    DrawTaskItemBtn(id, loopCount++);
                }

            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        // Top and bottom shade images are drawn outside the groups whenever slider 1 reports more
        // content beyond that edge.
        if (sliderControl1.isNeedDrawTopShade)
        {
            GUI.DrawTexture(guiRes_1.rects[7], guiRes_1.images[7]);
        }
        if (sliderControl1.isNeedDrawEndShade)
        {
            GUI.DrawTexture(guiRes_1.rects[8], guiRes_1.images[8]);
        }


    }

    /// <summary>
    /// Same layout as DrawTaskList for the daily tab, using guiRes_3's viewport, sliderY5,
    /// sideHeight5 and slider 5. Row element rects still come from guiRes_1 through rect_1 to
    /// rect_6.
    /// </summary>
    private void DrawTaskList2()
    {
        GUI.BeginGroup(guiRes_3.rects[10]);
        GUI.BeginGroup(new Rect(0
            , sliderY5, guiRes_3.rects[10].width, guiRes_3.rects[10].height + sideHeight5));
        loopCount = 0;
        if (toolbarIndex == 1)
        {
            // With no daily tasks, four help lines are drawn at guiRes_3 rects, made relative to
            // that viewport.
            if (dailyTasks.Count <= 0)
            {
                MyGUI.Label(new Rect(guiRes_3.rects[12].x - guiRes_3.rects[10].x, guiRes_3.rects[12].y - guiRes_3.rects[10].y, guiRes_3.rects[12].width, guiRes_3.rects[12].height), S._("关于此类任务："), CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_3.rects[15].x - guiRes_3.rects[10].x, guiRes_3.rects[15].y - guiRes_3.rects[10].y, guiRes_3.rects[15].width, guiRes_3.rects[15].height), S._("1.自动接取"), CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_3.rects[18].x - guiRes_3.rects[10].x, guiRes_3.rects[18].y - guiRes_3.rects[10].y, guiRes_3.rects[18].width, guiRes_3.rects[18].height), S._("2.每天24点后重置"), CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_3.rects[21].x - guiRes_3.rects[10].x, guiRes_3.rects[21].y - guiRes_3.rects[10].y, guiRes_3.rects[21].width, guiRes_3.rects[21].height), S._("请留意开放和重置的时间！"), CommonText.str26leftStyles[0]);
            }
            else
            {


                // 日常任务
                DrawTaskGroupLabel(S._("日常任务"), loopCount++);
                foreach (int id in dailyTasks)
                {
                    DrawTaskItemBtn(id, loopCount++);
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        if (sliderControl5.isNeedDrawTopShade)
        {
            GUI.DrawTexture(guiRes_3.rects[7], guiRes_3.images[7]);
        }
        if (sliderControl5.isNeedDrawEndShade)
        {
            GUI.DrawTexture(guiRes_3.rects[5], guiRes_3.images[5]);
        }
    }

    /// <summary>
    /// Places each daily chest along the activity bar in proportion to its threshold. Entries are
    /// updated only when total_huoyue is above zero; otherwise their shiftx is left untouched.
    /// </summary>
    private void CalcDailyRewardBtnsPosition()
    {
        for (int i = 0; i < Control.taskManager.taskDaily.Count; i++)
        {
            if (Control.taskManager.total_huoyue > 0)
            {
                // For example, huo_yue 40, a bar 500 wide and a chest 60 wide give 0.4 * 500 - 30
                // = 170. Once DrawDailyReward adds the bar's x, the chest is centred on the 40%
                // point.
                Control.taskManager.taskDaily[i].shiftx = Control.taskManager.taskDaily[i].huo_yue / 100.0f * guiRes_3.rects[3].width - guiRes_3.rects[19].width / 2;
            }
        }
    }

    /// <summary>
    /// Draws the activity bar, its value and one chest button per daily reward entry.
    /// </summary>
    private void DrawDailyReward()
    {
        GUI.DrawTexture(guiRes_3.rects[1], guiRes_3.images[1]);
        // The fill texture is drawn at full width inside a group whose width is finish_huoyue
        // percent of the bar, so it is clipped. For example, 30 on a 500-wide bar shows 150
        // pixels.
        GUI.BeginGroup(new Rect(guiRes_3.rects[3].x, guiRes_3.rects[3].y, guiRes_3.rects[3].width * (Control.taskManager.finish_huoyue / 100.0f), guiRes_3.rects[3].height));
        GUI.DrawTexture(new Rect(0, 0, guiRes_3.rects[3].width, guiRes_3.rects[3].height), guiRes_3.images[3]);
        GUI.EndGroup();
        MyGUI.Label(guiRes_3.rects[1], Control.taskManager.finish_huoyue + "/100　　", CommonText.str22rightStyles[0]);
        for (int i = 0; i < Control.taskManager.taskDaily.Count; i++)
        {
            Rect rect = new Rect(Control.taskManager.taskDaily[i].shiftx + guiRes_3.rects[3].x, guiRes_3.rects[19].y, guiRes_3.rects[19].width, guiRes_3.rects[19].height);
            // An entry whose flag is 1 draws an open chest that only shows its rewards when
            // clicked. Otherwise, a reached threshold draws a shaking closed chest whose click
            // claims the reward through GUIEvent, and an unreached one draws a gray chest that
            // shows its rewards.
            if (Control.taskManager.taskDaily[i].flag == 1)
            {
                GUI.DrawTexture(rect, baoxiang_dakai);
                if (MyGUI.Button(rect, string.Empty, GUIStyle.none))
                {
                    Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(Control.taskManager.taskDaily[i].jiangli, string.Format(S._("{0}活跃度奖励"), Control.taskManager.taskDaily[i].huo_yue)));
                }
            }
            else
            {
                if (Control.taskManager.taskDaily[i].huo_yue <= Control.taskManager.finish_huoyue)
                {
                    Graphics.DrawShockTexture(rect, baoxiang_guanbi);
                    if (MyGUI.Button(rect, string.Empty, GUIStyle.none))
                    {
                        temp_huoye = Control.taskManager.taskDaily[i].huo_yue;
                        GUIEvent((int)manager_event_type.Manager_Gui_Close_DailyTask_Reward);
                    }
                }
                else
                {
                    Graphics.DrawGrayTexture(rect, baoxiang_guanbi);
                    if (MyGUI.Button(rect, string.Empty, GUIStyle.none))
                    {
                        Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(Control.taskManager.taskDaily[i].jiangli, string.Format(S._("{0}活跃度奖励"), Control.taskManager.taskDaily[i].huo_yue)));
                    }
                }
            }
        }
    }

    /// <summary>
    /// While flagCalc is set, each text block is measured with CalcHeight at contWidth and cached.
    /// Later frames reuse the cached heights, and drawHeightY accumulates them so each block starts
    /// below the previous one.
    /// </summary>
    private void DrawTaskInfo()
    {
        if (showTask != null)
        {
            GUI.BeginGroup(guiRes_1.rects[16]);
            GUI.BeginGroup(new Rect(0, sliderY2, guiRes_1.rects[16].width, guiRes_1.rects[16].height + sideHeight2));
            // 标题(任务目标)
            float drawHeightY = 0;
            
            string titleText = S._("任务目标");
            if (flagCalc)
            {
                height_1 = segmentTitleStyle.CalcHeight(new GUIContent(titleText), contWidth);
            }
            MyGUI.Label(new Rect(0, drawHeightY, contWidth, height_1), titleText, segmentTitleStyle);
            drawHeightY += height_1;


            // 内容(任务大概情况介绍)
            for (int i = 0; i < showTask.task_event.Length; i++)
            {
                // height_2 was sized to this task's event count by CalcContentHeight, which must
                // have run for the current showTask before this draw.
                if (flagCalc)
                {
                    height_2[i] = textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[i].show_desc), contWidth);
                }
                GUI.Label(new Rect(0, drawHeightY, contWidth, height_2[i]), showTask.task_event[i].show_desc, textInfoStyle);
                drawHeightY += height_2[i];
            }

            // 标题(任务奖励)
            string rewardText = S._("任务奖励");
            // Camp tasks show the activity bonus text in the reward title, but only while the
            // bonus is above zero.
            if (showTask.type == Task.TYPE_CAMP && Control.taskManager.activeAward > 0)
            {
                rewardText = String.Format(S._("任务奖励（阵营活跃度加成：<color=green>{0}</color>）"), Control.taskManager.activeAwardStr);
            }
            if (flagCalc)
            {
                height_3 = segmentTitleStyle.CalcHeight(new GUIContent(rewardText), contWidth);
            }
            // segmentTitleStyle is shared with the goal title, so its text colour is swapped for
            // this label and then restored.
            Color originColor = segmentTitleStyle.normal.textColor;
            segmentTitleStyle.normal.textColor = CommonText.textColors[5];
            MyGUI.Label(new Rect(0, drawHeightY, contWidth, height_3), rewardText, segmentTitleStyle);
            segmentTitleStyle.normal.textColor = originColor;
            drawHeightY += height_3;


            //内容(任务奖励)
            if (flagCalc)
            {
                //计算有多少行
                reward_lines = (showTask.jiangli.Length + REWARD_COUNT_PER_LINE - 1) / REWARD_COUNT_PER_LINE;
            }

            // reward_lines is rewards divided by REWARD_COUNT_PER_LINE, rounded up: 7 rewards give
            // (7 + 4) / 5 = 2 rows, 5 give 1 and 0 give 0.
            int x = 0;  //第几行
            int y = 0;  //该行第几个物品
            float tmpX = X_27;
            float tmpY = Y_12;
            for (int i = 0; i < showTask.jiangli.Length; i++)
            {
                // The column index y steps across by one cell from X_27, and the row index x steps
                // down by one cell plus Y_12 for each finished row. With a scale of 1, item 0 sits
                // at (27, drawHeightY + 12) and item 5 starts the second row at (27, drawHeightY +
                // 116).
                Rect tmpRect = new Rect(tmpX + y * rewardCellSize, drawHeightY + tmpY + x * rewardCellSize, rewardCellSize, rewardCellSize);
                Graphics.DrawRewardInfo(tmpRect, showTask.jiangli[i], false);

                // A reward click counts only when slider 2 reports IsClick. The reward is then
                // stored and shown through the Manager_Gui_Open event.
                if (GUI.Button(tmpRect, String.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl2.IsClick)
                {
                    selectReward = showTask.jiangli[i];
                    GUIEvent((int)manager_event_type.Manager_Gui_Open);
                }
                y += 1;
                if (y >= REWARD_COUNT_PER_LINE)
                {
                    x += 1;
                    y = 0;
                    tmpX = X_27;
                    tmpY += Y_12;
                }
            }
            // The reward rows, each one cell plus one Y_12 gap, are added to the running content
            // height, so sideHeight2 covers the title and goal text above as well. With 7 rewards
            // and a scale of 1, the rows add 2 * (92 + 12) = 208.
            drawHeightY += (rewardCellSize + Y_12) * reward_lines;
            // Only on the measuring frame: the flag is cleared and sideHeight2 is set to the
            // content height, or to the viewport height if that is larger. The flag is shared with
            // DrawTaskInfo2, and only one of the two runs in a frame.
            if (flagCalc)
            {
                flagCalc = false;
                if (drawHeightY < guiRes_1.rects[16].height)
                {
                    sideHeight2 = guiRes_1.rects[16].height;
                }
                else
                {
                    sideHeight2 = drawHeightY;
                }
            }

            GUI.EndGroup();
            GUI.EndGroup();

            // The action button depends on the task state: finished gives submit, none gives
            // accept, and cannot-accept gives a gray track label with no button. Every other state
            // gives a working track button.
            if (showTask.state == Task.STATE_FINISHED)
            {
                if (MyGUI.Button(guiRes_1.rects[25], S._("提交"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                {
                    GUIEvent((int)manager_event_type.RequestFinishTask);
                }
            }
            else if (showTask.state == Task.STATE_NONE)
            {
                if (MyGUI.Button(guiRes_1.rects[25], S._("接受"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent((int)manager_event_type.RequestAcceptTask);
                }
            }
            else if (showTask.state == Task.STATE_CANT_ACCEPT)
            {
                Graphics.DrawGrayTexture(guiRes_1.rects[25], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes_1.rects[25], S._("追踪"), CommonText.str24middleStyles[10]);
            }
            else
            {
                if (MyGUI.Button(guiRes_1.rects[25], S._("追踪"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent((int)manager_event_type.RequestTrackTask);
                }
            }
            // Quick finish appears only for an accepted daily-type task. Its event opens a cost
            // confirmation dialog rather than finishing the task directly.
            if (showTask.type == Task.TYPE_DAILY && showTask.state == Task.STATE_ACCEPTED)
            {
                if (MyGUI.Button(guiRes_1.rects[26], S._("快速完成"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                {
                    GUIEvent((int)manager_event_type.FinishTask);
                }
            }

            // Slider
            if (sliderControl2.IsNeedDrawBar)
            {
                // The slider's bar rect is in screen space, so the window origin is subtracted to
                // draw it inside Draw's group.
                GUI.Label(new Rect(sliderControl2.SliderBarRect().x - gdata.x,
                sliderControl2.SliderBarRect().y - gdata.y,
                sliderControl2.SliderBarRect().width,
                sliderControl2.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
            }
        }
    }

    /// <summary>
    /// Same detail layout as DrawTaskInfo for the daily tab, using guiRes_3's panel, sliderY6,
    /// sideHeight6 and slider 6. The reward title carries no camp bonus text.
    /// </summary>
    private void DrawTaskInfo2()
    {
        if (showTask != null)
        {
            GUI.BeginGroup(guiRes_3.rects[16]);
            GUI.BeginGroup(new Rect(0, sliderY6, guiRes_3.rects[16].width, guiRes_3.rects[16].height + sideHeight6));
            // 标题(任务目标)
            float drawHeightY = 0;
            
            string titleText = S._("任务目标");
            if (flagCalc)
            {
                height_1 = segmentTitleStyle.CalcHeight(new GUIContent(titleText), contWidth);
            }
            MyGUI.Label(new Rect(0, drawHeightY, contWidth, height_1), titleText, segmentTitleStyle);
            drawHeightY += height_1;


            // 内容(任务大概情况介绍)
            for (int i = 0; i < showTask.task_event.Length; i++)
            {
                if (flagCalc)
                {
                    height_2[i] = textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[i].show_desc), contWidth);
                }
                GUI.Label(new Rect(0, drawHeightY, contWidth, height_2[i]), showTask.task_event[i].show_desc, textInfoStyle);
                drawHeightY += height_2[i];
            }

            // 标题(任务奖励)
            string rewardText = S._("任务奖励");
            if (flagCalc)
            {
                height_3 = segmentTitleStyle.CalcHeight(new GUIContent(rewardText), contWidth);
            }
            Color originColor = segmentTitleStyle.normal.textColor;
            segmentTitleStyle.normal.textColor = CommonText.textColors[5];
            MyGUI.Label(new Rect(0, drawHeightY, contWidth, height_3), rewardText, segmentTitleStyle);
            segmentTitleStyle.normal.textColor = originColor;
            drawHeightY += height_3;


            //内容(任务奖励)
            if (flagCalc)
            {
                //计算有多少行
                reward_lines = (showTask.jiangli.Length + REWARD_COUNT_PER_LINE - 1) / REWARD_COUNT_PER_LINE;
            }

            int x = 0;  //第几行
            int y = 0;  //该行第几个物品
            float tmpX = X_27;
            float tmpY = Y_12;
            for (int i = 0; i < showTask.jiangli.Length; i++)
            {
                // Rows are stepped by rewardCellSize (a horizontal scale) plus an extra Y_12 per finished
                // row, so each new row sits one cell height plus 12 scaled units lower. For
                // example, with a scale of 1 and 7 rewards, item 6 lands at x = 27 + 1*92, y =
                // drawHeightY + 12 + 12 + 92.
                Rect tmpRect = new Rect(tmpX + y * rewardCellSize, drawHeightY + tmpY + x * rewardCellSize, rewardCellSize, rewardCellSize);
                Graphics.DrawRewardInfo(tmpRect, showTask.jiangli[i], false);

                if (GUI.Button(tmpRect, String.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl6.IsClick)
                {
                    selectReward = showTask.jiangli[i];
                    GUIEvent((int)manager_event_type.Manager_Gui_Open);
                }
                y += 1;
                if (y >= REWARD_COUNT_PER_LINE)
                {
                    x += 1;
                    y = 0;
                    tmpX = X_27;
                    tmpY += Y_12;
                }
            }
            // The reward rows, each one cell plus one Y_12 gap, are added to the running content
            // height, so the scroll height covers the title and the event text above as well. With
            // 7 rewards and a scale of 1, the rows add 2 * (92 + 12) = 208.
            drawHeightY += (rewardCellSize + Y_12) * reward_lines;
            // Measuring frame, as in DrawTaskInfo: the flag is cleared and sideHeight6 is set to
            // at least the panel height.
            if (flagCalc)
            {
                flagCalc = false;
                if (drawHeightY < guiRes_3.rects[16].height)
                {
                    sideHeight6 = guiRes_3.rects[16].height;
                }
                else
                {
                    sideHeight6 = drawHeightY;
                }
            }

            GUI.EndGroup();
            GUI.EndGroup();
            // Here only the finished and none states get their own buttons; every other state,
            // including cannot-accept, gets the track button.
            if (showTask.state == Task.STATE_FINISHED)
            {
                if (MyGUI.Button(guiRes_3.rects[25], S._("提交"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                {
                    GUIEvent((int)manager_event_type.RequestFinishTask);
                }
            }
            else if (showTask.state == Task.STATE_NONE)
            {
                if (MyGUI.Button(guiRes_3.rects[25], S._("接受"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent((int)manager_event_type.RequestAcceptTask);
                }
            }
            else
            {
                if (MyGUI.Button(guiRes_3.rects[25], S._("追踪"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent((int)manager_event_type.RequestTrackTask);
                }
            }
            if (showTask.type == Task.TYPE_DAILY && showTask.state == Task.STATE_ACCEPTED)
            {
                if (MyGUI.Button(guiRes_3.rects[26], S._("快速完成"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                {
                    GUIEvent((int)manager_event_type.FinishTask);
                }
            }

            // Slider
            if (sliderControl6.IsNeedDrawBar)
            {
                GUI.Label(new Rect(sliderControl6.SliderBarRect().x - gdata.x,
                sliderControl6.SliderBarRect().y - gdata.y,
                sliderControl6.SliderBarRect().width,
                sliderControl6.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
            }
        }
    }

    /// <summary>
    /// The sub-tab grid is one cell wide per type name, with one column per name, so all the names
    /// sit in a single row. selectedAchievement is both read and written by the grid.
    /// </summary>
    private void DrawAchievementUI()
    {
        Graphics.DrawTextureWithPixBorder(guiRes_2.rects[12], guiRes_2.images[12], 15);
        var rect = new Rect(guiRes_2.rects[4].x, guiRes_2.rects[4].y,
            guiRes_2.rects[3].width * Task.ACHIEVEMENT_TYPE_NAMES.Length, guiRes_2.rects[4].height);
        selectedAchievement = MyGUI.SelectionGrid(rect, selectedAchievement, Task.ACHIEVEMENT_TYPE_NAMES, Task.ACHIEVEMENT_TYPE_NAMES.Length, CommonStyle.selectionGridDownStyle, CommonText.outLineColors[1]);
        // A count badge is drawn over column i whenever the i-th finish count is above zero,
        // stepping by the same cell width as the grid.
        for (int i = 0; i < Task.ACHIEVENMENT_TYPE_FINISHICOUNT.Length; i++)
        {
            var newRect = new Rect(guiRes_2.rects[76].x + (i * guiRes_2.rects[3].width), guiRes_2.rects[76].y,
                guiRes_2.rects[76].width, guiRes_2.rects[76].height);
            if (Task.ACHIEVENMENT_TYPE_FINISHICOUNT[i] > 0)
            {
                GUI.DrawTexture(newRect, guiRes_2.images[76]);
                MyGUI.Label(newRect, Task.ACHIEVENMENT_TYPE_FINISHICOUNT[i].ToString(), CommonText.str18middleStyles[12]);
            }
        }

        // Detects a sub-tab change the same way Action detects tab changes.
        // lastSelectedAchievement starts at 0, so a first selection other than 0 repoints the list
        // once on the first frame.
        if (selectedAchievement != lastSelectedAchievement)
        {
            lastSelectedAchievement = selectedAchievement;
            GUIEvent((int)manager_event_type.Manager_Compete_Detail);
        }
        if (achievementShowList != null && achievementShowList.Count > 0)
        {
            GUI.BeginGroup(guiRes_2.rects[23]);
            // The inner group is exactly sideHeight4 tall and offset by sliderY4, and each row i
            // is shifted down by i * achieveItemGap.
            GUI.BeginGroup(new Rect(0, sliderY4, guiRes_2.rects[23].width,
                sideHeight4));
            for (int i = 0; i < achievementShowList.Count; i++)
            {
                Task task;
                if (Control.taskManager.tasks.TryGetValue(achievementShowList[i], out task))
                {
                    // Tasks with level 1 use a different row background image from all other
                    // levels.
                    if (task.level == 1)
                    {
                        Graphics.DrawTextureWithPixBorder(new Rect(achieveRect_1.x, achieveRect_1.y + i * achieveItemGap, achieveRect_1.width, achieveRect_1.height), guiRes_2.images[14], 10);
                    }
                    else
                    {
                        Graphics.DrawTextureWithPixBorder(new Rect(achieveRect_1.x, achieveRect_1.y + i * achieveItemGap, achieveRect_1.width, achieveRect_1.height), guiRes_2.images[9], 10);
                    }
                    MyGUI.Label(new Rect(achieveRect_2.x, achieveRect_2.y + i * achieveItemGap, achieveRect_2.width, achieveRect_2.height), task.name, CommonText.str20leftStyles[5]);
                    // Reads the first task event, so every achievement task shown here needs at
                    // least one event.
                    MyGUI.Label(new Rect(achieveRect_3.x, achieveRect_3.y + i * achieveItemGap, achieveRect_3.width, achieveRect_3.height), task.task_event[0].show_desc, CommonText.str20leftStyles[0]);

                    int count = 0;
                    for (int j = 0; j < task.jiangli.Length; j++)
                    {
                        // Rewards are laid out in a single row stepped by achieveRewardGap, with
                        // no wrapping. A click counts only when slider 4 reports IsClick.
                        Rect rewardRect = new Rect(achieveRect_4.x + count * achieveRewardGap, achieveRect_4.y + i * achieveItemGap, achieveRect_4.width, achieveRect_4.height);
                        Graphics.DrawRewardInfo(rewardRect, task.jiangli[j], false);
                        if (GUI.Button(rewardRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl4.IsClick)
                        {
                            selectReward = task.jiangli[j];
                            GUIEvent((int)manager_event_type.Manager_Gui_Open);
                        }
                        count += 1;
                    }
                    // When the state equals 2 a claim button is drawn, which first sets
                    // taskIndicator to this row's id because RequestFinishTask finishes
                    // taskIndicator. In any other state a gray label is drawn instead.
                    if (task.state == 2)
                    {
                        if (MyGUI.Button(new Rect(achieveRect_5.x, achieveRect_5.y + i * achieveItemGap, achieveRect_5.width, achieveRect_5.height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                        {
                            taskIndicator = task.id;
                            GUIEvent((int)manager_event_type.RequestFinishTask);
                        }
                    }
                    else
                    {
                        Graphics.DrawGrayTexture(new Rect(achieveRect_5.x, achieveRect_5.y + i * achieveItemGap, achieveRect_5.width, achieveRect_5.height), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(new Rect(achieveRect_5.x, achieveRect_5.y + i * achieveItemGap, achieveRect_5.width, achieveRect_5.height), S._("未完成"), CommonText.str24middleStyles[10]);
                    }
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
            // Shade images are drawn outside the groups, based on slider 4's edge flags.
            if (sliderControl4.isNeedDrawTopShade)
            {
                GUI.DrawTexture(guiRes_2.rects[15], guiRes_2.images[15]);
            }
            if (sliderControl4.isNeedDrawEndShade)
            {
                GUI.DrawTexture(guiRes_2.rects[22], guiRes_2.images[22]);
            }
        }
    }

    /// <summary>
    /// Arms the next detail-panel draw to measure text: resets the cached heights and allocates one
    /// slot per event of showTask. It requires showTask to be non-null.
    /// </summary>
    private void CalcContentHeight()
    {
        flagCalc = true;
        height_1 = 0;
        height_2 = new float[showTask.task_event.Length];
        height_3 = 0;
        reward_lines = 0;
    }

    /// <summary>
    /// Draws a group header in row loopCount. The parameter shadows the loopCount field, and the
    /// caller passes the field's value before incrementing it.
    /// </summary>
    private void DrawTaskGroupLabel(string showStr, int loopCount)
    {
        Graphics.DrawTextureWithPixBorder(new Rect(rect_1.x, rect_1.y + loopCount * item_height, rect_1.width, rect_1.height), guiRes_1.images[17], 10);
        MyGUI.Label(new Rect(rect_3.x, rect_3.y + loopCount * item_height, rect_3.width, rect_3.height), showStr, CommonText.str28middleStyles[5]);
    }

    /// <summary>
    /// Draws one task row from its id. An id missing from the task table draws nothing, but the
    /// caller has still used up its row. The prefix and level are added for main and branch tasks,
    /// daily tasks show the bare name, and other types show an empty name.
    /// </summary>
    private void DrawTaskItemBtn(int i, int loopCount)
    {
        Task task;
        if (Control.taskManager.tasks.TryGetValue(i, out task))
        {
            string taskName = string.Empty;
            if (task.type == Task.TYPE_MAIN)
            {
                taskName = string.Format("{0}{1} (Lv.{2})", S._("【主】"), task.name, task.min_dengji);
            }
            else if (task.type == Task.TYPE_BRANCH)
            {
                taskName = string.Format("{0}{1} (Lv.{2})", S._("【支】"), task.name, task.min_dengji);
            }
            else if (task.type == Task.TYPE_DAILY)
            {
                taskName = task.name;
            }
            else if (task.type == Task.TYPE_BUSINESS)
            {
                taskName = string.Format(S._("【武】{0}"), task.name);
            }
            else if (task.type == Task.TYPE_CAMP)
            {
                taskName = string.Format(S._("【阵】{0}"), task.name);
            }
            DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), task.state);
            // Unselected rows get a button with no visible background, while the selected row
            // first draws a highlight and then the same button. A click is accepted if either list
            // slider, 1 or 5, reports IsClick, whichever tab is active.
            if (taskIndicator != i)
            {
                if (MyGUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_1))
                {
                    // On an unselected row the click selects the task through Manager_Show_Update.
                    // On the selected row, Manager_Task_Updated has no effect in GUIEvent.
                    if (sliderControl1.IsClick || sliderControl5.IsClick)
                    {
                        tempCount = i;
                        GUIEvent((int)manager_event_type.Manager_Show_Update);
                    }
                }
            }
            else
            {
                Graphics.DrawTextureWithPixBorder(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), guiRes_1.images[52], 10);
                if (MyGUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_1))
                {
                    if (sliderControl1.IsClick || sliderControl5.IsClick)
                    {
                        tempCount = i;
                        GUIEvent((int)manager_event_type.Manager_Task_Updated);
                    }
                }
            }
            MyGUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), taskName, CommonText.str20leftStyles[0]);
        }
    }

    /// <summary>
    /// Accepted, finished and not-yet-accepted states get their own icons, and cannot-accept draws
    /// the accepted icon in gray. Any other state draws nothing.
    /// </summary>
    private void DrawStateIcon(Rect rect, byte state)
    {
        if (state == Task.STATE_ACCEPTED)
        {
            GUI.DrawTexture(rect, stateAcceptedTex);
        }
        else if (state == Task.STATE_FINISHED)
        {
            GUI.DrawTexture(rect, stateFinishedTex);
        }
        else if (state == Task.STATE_NONE)
        {
            GUI.DrawTexture(rect, stateUnAccepteTex);
        }
        else if (state == Task.STATE_CANT_ACCEPT)
        {
            Graphics.DrawGrayTexture(rect, stateAcceptedTex);
        }
    }

    /// <summary>
    /// 当前点击的按键索引
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        return currentclientbtnIndex;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// 通知界面事件
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        // The event type is stored on the GUI manager before the focus check, so it is recorded
        // even when the window is unfocused and does not handle it.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus)
        {
            return;
        }
        switch (eventType)
        {
            case (int)manager_event_type.Manager_Gui_Close:
                Control.guiManager.CloseGUI(gdata.id);
                break;
            case (int)manager_event_type.Manager_Show_Update:
                // Selects the clicked row's task, loads it into showTask and arms text
                // measurement. The detail scroll offset is not reset here.
                taskIndicator = tempCount;
                Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask);
                CalcContentHeight();
                break;
            case (int)manager_event_type.Manager_Task_Updated:
                break;
            case (int)manager_event_type.Manager_Gui_Close_DailyTask_Reward:
                // Claims the daily chest for the threshold stored when the chest was clicked.
                Control.taskManager.DailyAward(true, temp_huoye, null);
                break;
            case (int)manager_event_type.RequestFinishTask:
                // Finishes taskIndicator, which the achievement claim button sets just before
                // raising this event.
                Control.taskManager.FinishTask(true, taskIndicator, 0, null);
                break;
            case (int)manager_event_type.RequestTrackTask:
                // Starts tracking the shown task, then closes a GUI through the parameterless
                // CloseGUI call.
                Control.taskManager.ProcessTrackTask(showTask);
                Control.guiManager.CloseGUI();
                break;
            case (int)manager_event_type.FinishTask:
                Task task;
                if (Control.taskManager.tasks.TryGetValue(taskIndicator, out task))
                {
                    // finish_cost is split on commas: the first field indexes the currency names
                    // and the second is the amount. For example, "2,30" shows an amount of 30 with
                    // strEnumEconomicValue[2]; the finish itself waits for the dialog's
                    // FinishTaskQuestion.
                    string[] cost = task.finish_cost.Split(',');
                    Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("是否花费<{0}{1}>快速完成该任务？"), int.Parse(cost[1]), EnumManager.strEnumEconomicValue[int.Parse(cost[0])]), new FinishTaskQuestion(taskIndicator)));
                }
                break;
            case (int)manager_event_type.Manager_Show_Update_Nothing:
                // Clears the selection, so the detail panels draw nothing until another task is
                // chosen.
                taskIndicator = -1;
                showTask = null;
                break;
            case (int)manager_event_type.Manager_Compete_Detail:
                UpdateAchievementTasks();
                break;
            case (int)manager_event_type.Manager_Gui_Open:
                // Reward-type entries open the reward viewer and prop-type entries open the props
                // view by id. Any other type does nothing.
                if (selectReward.iType == (int)Reward.type.Type_Reward)
                {
                    Control.packageManager.ViewReward(selectReward);
                }
                else if (selectReward.iType == (int)Reward.type.Type_Props)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, selectReward.id, -1, null, new EnumMenu[0]);
                }
                break;
            case (int)manager_event_type.RequestAcceptTask:
                Task taskToAccept;
                if (Control.taskManager.tasks.TryGetValue(taskIndicator, out taskToAccept))
                {
                    // Below level 35, reward-tab tasks go through a confirmation dialog that
                    // accepts via AcceptTaskQuestion. All other tasks are accepted directly.
                    if (PlayerManager.player.iLevel < 35 && taskToAccept.show_type == Task.TYPE_REWARD)
                    {
                        Control.guiManager.OpenGUI(new QuestionGUI(S._("此类任务限制接受次数，请确认能完成后再接取！"), new AcceptTaskQuestion(taskIndicator), true));
                    }
                    else
                    {
                        Control.taskManager.AcceptTask(true, taskIndicator, null);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets focus on the window and only on the active tab's sliders. Sliders of the other tabs
    /// keep whatever focus they had before.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (toolbarIndex == 0 || toolbarIndex == 2)
        {
            sliderControl1.SetFoucs(ok);
            sliderControl2.SetFoucs(ok);
        }
        else if (toolbarIndex == 1)
        {
            sliderControl5.SetFoucs(ok);
            sliderControl6.SetFoucs(ok);
        }
        else
        {
            sliderControl4.SetFoucs(ok);
        }
    }
}
