/*
 * Trial selection window listing the trials, their rewards, the refresh countdown and costs, and
 * buttons to sweep, start or refresh. Init builds the layout and a vertical slider, then asks
 * Control.trialsManager for data; allTask stays null until InitTrialsTaskData parses the reply
 * into counts, costs and TaskData entries. Action scrolls the list and requests new data whenever
 * the countdown runs out. Window draws the fixed panels first and everything else only once data
 * exists, and every click goes through GUIEvent's integer codes. The task list, counts and costs
 * are static, so other classes reach them through GetAward, ModifyEnterTime and ReduceEnterTime.
 */
using UnityEngine;
using ComponentEngine;
using System;
using System.Collections.Generic;

public class TrialsGUI : IGUI
{
    GuiData gData;
    GUIResource guiRes;
    /// <summary>
    /// This is assigned only in InitTrialsTaskData and reset to null by Close, so it is null
    /// whenever no reply has been parsed.
    /// </summary>
    static List<TaskData> allTask;
    /// <summary>
    /// The value is −1 when there is no selection; parsing sets it to 0 when at least one task
    /// arrives.
    /// </summary>
    int iSelectedTask;
    Reward clickAward;
    /// <summary>
    /// Seconds from fTimeStart until the next automatic request, overwritten by the value each
    /// reply carries.
    /// </summary>
    int refresh_time;
    static int remain_count;
    static int remain_buy;
    /// <summary>
    /// Index into EconomicIcon and strEnumEconomicValue, clamped when parsed so the lookup stays in
    /// range.
    /// </summary>
    public static byte cost_type;
    public static int cost_value;
    public static byte buy_cost_type;
    public static int buy_cost_value;

    SliderControl taskSlide;
    /// <summary>
    /// Vertical scroll offset from taskSlide, applied to the inner group in DrawTask.
    /// </summary>
    float fStartY;
    /// <summary>
    /// Five star positions; a task shows as many as its task_pingzhi, capped at five.
    /// </summary>
    Rect[] rtTaskQualities;

    float fTimeStart;

    private string strDes;
    /// <summary>
    /// This is static, so once any refresh dialog has been shown it stays false for later windows
    /// too.
    /// </summary>
    static bool refreshShowTip = true;

    //自己对象的初始化方法
    public  void SetGUIResourceList ()
    {
        Control.guiManager.guiResources.Add (guiRes);
    }

    public  void Init ()
    {
        gData = new GuiData ();
        gData.isShow = false;
        gData.id = (int)EnumGuiId.TRIALSGUI;

        guiRes = new GUIResource ("TrialsGUI", true, -1, -1);
        gData.x = ( int )guiRes.ox;
        gData.y = ( int )guiRes.oy;
        gData.width = guiRes.width;
        gData.height = guiRes.height;
        
        rtTaskQualities = new Rect[]{ guiRes.rects[4], guiRes.rects[6], guiRes.rects[7], guiRes.rects[8], guiRes.rects[9], };
        // The slider rect is in screen space (window origin added), while the drawing rects are
        // relative to the window group.
        Rect rectTaskSlide = new Rect(gData.x + guiRes.rects[71].x, gData.y + guiRes.rects[71].y,
	                              guiRes.rects[71].width, guiRes.rects[71].height);
        taskSlide = new SliderControl(rectTaskSlide, Control.inputManager, gData);
        taskSlide.SlideToTop();

        strDes = S._("1.点击刷新按钮需要花费钻石\n2.怪物具有星等，星等越高奖励越丰厚\n3.试炼失败不会扣除今日可完成试炼次数\n4.试炼关卡的通关方式各不相同\n5.完成试炼时评分越高，奖励内容将具有加成");

        allTask = null;
        refresh_time = 30;
        fTimeStart = Time.time;

        // The request runs now, but the list appears only after InitTrialsTaskData runs.
        Control.trialsManager.GetAllTowerInfoDate(true, null);
    }

    public  void Open ()
    {
        gData.isShow = true;
    }

    public  void Close ()
    {
        gData.isShow = false;
        gData = null;
        if (guiRes != null) {
            guiRes.Free ();
            guiRes = null;
        }
        
        // Icons are freed before allTask is cleared, because FreeIcon walks that list.
        FreeIcon();
        allTask = null;
    }

    /// <summary>
    /// Only entries with a loaded texture are freed by name, and each texture is then cleared so a
    /// second call does not free it again.
    /// </summary>
    void FreeIcon()
    {
        if (allTask == null) return;
        foreach (var task in allTask)
        {
            if (task.iconTexture != null)
            {
                Resource.FreeIcon(task.task_icon);
                task.iconTexture = null;
            }

            if (task.ashow == null) continue;
            foreach (var reward in task.ashow)
            {
                if(reward.texIcon != null)
                {
                    Resource.FreeIcon(reward.strIcon);
                    reward.texIcon = null;
                }
            }
        }
    }

    public  void Action ()
    {
        if (gData == null || !gData.isFocus || allTask == null)
            return;

        // Content height is row height × task count with one row as the step, e.g. 4 rows of 120
        // give 480.
        if (allTask.Count > 0)
            fStartY = taskSlide.SliderUpDown(guiRes.rects[31].height * allTask.Count, guiRes.rects[31].height, true);
       
        // Elapsed time is cut to whole seconds; when it reaches refresh_time the timer restarts at
        // 30 and a new request goes out.
        if ((int)(Time.time - fTimeStart) >= refresh_time)
        {
            fTimeStart = Time.time;
            refresh_time = 30;
            Control.trialsManager.GetAllTowerInfoDate(true, null);
        }
    }

    public  void Draw ()
    {
        if (gData != null && gData.isShow) {
            GUI.BeginGroup (new Rect (gData.x, gData.y, gData.width, gData.height));
            Window (gData.id); 
            GUI.EndGroup ();
        }
    }

    private void Window (int windowId)
    {
        //关闭勇者试炼界面按钮
        if (GUI.Button(guiRes.rects[65], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(1);
            return;
        }

        //勇者试炼标题
        GUI.Label(guiRes.rects[39], S._("勇者试炼"), CommonText.str30leftStyles[0]);

        //绘制列表
        Graphics.DrawTextureWithPixBorder ( guiRes.rects[35], guiRes.images[35], 10 );

        //花费背景
        Graphics.DrawTextureWithPixBorder ( guiRes.rects[30], guiRes.images[30], 10 );
        
        //右侧游戏说明背景
        Graphics.DrawTextureWithPixBorder ( guiRes.rects[74], guiRes.images[30], 10 );

        //游戏说明标题背景
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        
        //游戏说明文本
        GUI.Label(guiRes.rects[41], S._("玩法说明"), CommonText.str24middleStyles[5]);
        GUI.Label(guiRes.rects[60], strDes, CommonText.str20upperleftStyles[0]);

        // Without data, only the fixed panels and instructions are drawn.
        if (allTask == null)
            return;

        //刷新倒计时背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[34], guiRes.images[30], 10);

        //刷新倒计时
        GUI.Label(guiRes.rects[66], string.Format(S._("刷新倒计时：<color={0}>{1}</color>"), CommonText.strTextColors[7],
            Utils.GetTimeFormat(refresh_time - (int)(Time.time - fTimeStart), 3)), CommonText.str20leftStyles[0]);

        //刷新消耗文本
        GUI.Label(guiRes.rects[75], S._("消耗："), CommonText.str20leftStyles[0]);                                    
        
        //刷新消耗图标
        GUI.DrawTexture(guiRes.rects[37], CommonTexture2.EconomicIcon[cost_type]);                        
        
        //刷新消耗量
        GUI.Label(guiRes.rects[36], cost_value.ToString(), CommonText.str20leftStyles[0]); 

        //刷新按钮
        if (MyGUI.Button(guiRes.rects[27], S._("刷新"), CommonStyle.buttonStyle26))
        {
            GUIEvent(4);
        }

        //剩余试练次数
        GUI.Label(guiRes.rects[40], string.Format(S._("今日可完成试练次数：{0}"), remain_count), CommonText.str20leftStyles[0]);

        //可进入次数或者可扫荡次数大于1时，开始试炼和扫荡按钮正常初始化
        if (iSelectedTask == -1 || remain_count + remain_buy <= 0)
        {
            Graphics.DrawGrayTexture(guiRes.rects[28], CommonStyle.buttonStyle21.normal.background);
            MyGUI.Label(guiRes.rects[28], S._("扫荡"), CommonText.str24middleStyles[10]);
            Graphics.DrawGrayTexture(guiRes.rects[29], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[29], S._("开始试炼"), CommonText.str24middleStyles[10]);
        }
        else
        {
            if (MyGUI.Button(guiRes.rects[28], S._("扫荡"), CommonStyle.buttonStyle21, CommonText.outLineColors[2]))
            {
                GUIEvent(2);
            }

            if (MyGUI.Button(guiRes.rects[29], S._("开始试炼"), CommonStyle.buttonStyle))
            {
                GUIEvent(3);
            }
        }
        //刷新任务列表
        DrawTask();
    }

    /// <summary>
    /// Converts a window-space layout rect into list-group space by subtracting the rects[71]
    /// origin, then moves it down by index rows, e.g. y 200 − 150 + 100 × 2 = 250.
    /// </summary>
    Rect TaskItemRect( Rect item, int index)
    {
        return new Rect(item.x - guiRes.rects[71].x, item.y - guiRes.rects[71].y + guiRes.rects[31].height * index,
                                           item.width, item.height);
                                           
    }

    /// <summary>
    /// Award j of a task sits j reward-slot widths to the right of that task's first reward rect.
    /// </summary>
    Rect AwardItemRect(int task_index, int award_index)
    {
        Rect rtTask = TaskItemRect(guiRes.rects[18], task_index);
        rtTask.x += guiRes.rects[18].width * award_index;
        return rtTask;
    }

    void DrawTask()
    {
        if (allTask == null || allTask.Count < 1)
            return;

        // The outer group clips to the list area, and the inner group, offset by fStartY, holds
        // all rows so scrolling moves them together.
        GUI.BeginGroup(guiRes.rects[71]);
        GUI.BeginGroup(new Rect(0, fStartY, guiRes.rects[31].width, guiRes.rects[31].height * allTask.Count));
     
        for (int i = 0; i < allTask.Count; i++)
        {
            TaskData task = allTask[i];
            //底图
            Graphics.DrawTextureWithPixBorder(TaskItemRect(guiRes.rects[31], i), guiRes.images[31], 10);
            
            //品质底图
            GUI.DrawTexture(TaskItemRect(guiRes.rects[10], i), guiRes.images[10]);

            //图标
            GUI.DrawTexture(TaskItemRect(guiRes.rects[3], i), task.iconTexture);

            //星级
            for (int j = 0; j < rtTaskQualities.Length; ++j)
            {
                // Stars stop at task_pingzhi, so a value of 0 draws none and anything above 5
                // still draws five.
                if (j > task.task_pingzhi - 1)
                    break;
                GUI.DrawTexture(TaskItemRect(rtTaskQualities[j], i), guiRes.images[4]);
            }

            //边框
            if (i == iSelectedTask)
                Graphics.DrawTextureWithPixBorder(TaskItemRect(guiRes.rects[31], i), CommonTexture2.SelectFrameWidth, 20);
            
            //奖励
            if (task.ashow != null && task.ashow.Length > 0)
            {
                for (int j = 0; j < task.ashow.Length; j++)
                {
                    Rect rtAward = AwardItemRect(i, j);
                    Graphics.DrawRewardInfo(rtAward, task.ashow[j], true);

                    // Each reward has an invisible button that stores the reward for event 9,
                    // which opens its details.
                    if (GUI.Button(rtAward, string.Empty, GUIStyle.none))
                    {
                        clickAward = task.ashow[j];
                        GUIEvent(9);
                    }
                }
            }

            //点击区域
            if (GUI.Button(TaskItemRect(guiRes.rects[31], i), string.Empty, GUIStyle.none) && taskSlide.IsClick)
            {
                iSelectedTask = i;
            }

            //名字
            GUI.Label(TaskItemRect(guiRes.rects[5], i), task.strName, CommonText.str20middleStyles[5]);
            
            //描述
            GUI.Label(TaskItemRect(guiRes.rects[11], i), task.task_Des, CommonText.str16upperleftStyles[0]);
            
            //通关奖励
            GUI.Label(TaskItemRect(guiRes.rects[43], i), S._("奖励"), CommonText.str20middleStyles[5]);
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }

    private Rect OffsetRect (Rect rect,Vector2 pos)
    {
        return new Rect (rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    public  int CurrentClickButton ()
    {
        return -1;
    }

    public  void DrawHintBox ( Rect targetposition, bool showme, HintType type )
    {
    }

    public  GuiData GetGUIData ()
    {
        return gData;
    }

    /// <summary>
    /// Codes: 1 close, 2 sweep, 3 start trial, 4 refresh, 9 reward details; all are blocked without
    /// focus, input state or guide permission.
    /// </summary>
    public  void GUIEvent ( int eventType )
    {
        if (false == gData.isFocus || false == Control.inputManager.GetState ()) {
            return;
        }

        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }

        switch (eventType) {
            case 1://关闭勇者试炼界面
                Control.guiManager.CloseGUI ();//关闭勇者试炼界面
                break;
            case 2://扫荡试练关卡
                // With no entries left, a purchase question opens if buys remain, otherwise a
                // notice, and the sweep does not run.
                if (remain_count <= 0)
                {
                    if (remain_buy > 0)
                    {
                        string str = string.Format(S._("是否花费<color=red>{0}</color><color=yellow>{1}</color>购买1次进入次数?\n剩余购买次数<color=yellow>{2}</color>"),
                                                    buy_cost_value, EnumManager.strEnumEconomicValue[buy_cost_type], remain_buy);
                        BuyEnterTimeQuestion quest = new BuyEnterTimeQuestion(ESceneType.ETrial, 1);
                        QuestionGUI question = new QuestionGUI(str, quest);
                        Control.guiManager.OpenGUI(question);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new ShowInfoGUI(S._("已经没有购买次数了")));
                    }
                    return;
                }

                // Window enables this button only when iSelectedTask is not −1, so this check only
                // covers an index past the list end.
                if (allTask.Count <= iSelectedTask)
                {
                    Control.guiManager.OpenGUI(new ShowInfoGUI(S._("请先选择一个试练任务!")));
                    return;
                }

                // CanSweep is set during parsing; if it is false, the player is asked to go to the
                // bound checkpoint, with strSweepTips as the reason.
                if (allTask[iSelectedTask].CanSweep)
                {
                    MopUpGUI.strTrialName = allTask[iSelectedTask].strName;
                    Control.guiManager.OpenGUI(MopUpGUI.Instance());
                    FubenManager.HandleMopUp(true, allTask[iSelectedTask].task_id);
                }
                else
                {
                    string str = string.Format(S._("{0}\n是否立即前往刷星?"), allTask[iSelectedTask].strSweepTips);
                    QuestionGUI question = new QuestionGUI(str, new TrialsToCheckpointQuestion(allTask[iSelectedTask].banding_guangqia), false);
                    Control.guiManager.OpenGUI(question);
                }
                break;
            case 3:
                // Same purchase flow as sweeping; a trial starts only while remain_count is
                // positive.
                if (remain_count <= 0)
                {
                    if (remain_buy > 0)
                    {
                        string str = string.Format(S._("是否花费<color=red>{0}</color><color=yellow>{1}</color>购买1次进入次数?\n剩余购买次数<color=yellow>{2}</color>"),
                             buy_cost_value, EnumManager.strEnumEconomicValue[buy_cost_type], remain_buy);
                        BuyEnterTimeQuestion quest = new BuyEnterTimeQuestion(ESceneType.ETrial, 1);
                        QuestionGUI question = new QuestionGUI(str, quest);
                        Control.guiManager.OpenGUI(question);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new ShowInfoGUI(S._("已经没有购买次数了")));
                    }
                }
                else
                {
                    TrialsManager.StartTrial(true, allTask[iSelectedTask].task_id);
                }
                break;
            case 4://刷新试练关卡
                // Affordability is checked first; if the player cannot afford it, the shortage
                // handler runs and nothing is refreshed.
                if (PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)cost_type) >= cost_value)
                {
                    string str = null;
                    // The first refresh always asks with the cost; later ones ask only if some
                    // task has four or more stars, and otherwise refresh at once.
                    if (refreshShowTip)
                    {
                        str = string.Format(S._("刷新将会使界面上所有的试炼（<color=red>星等、内容</color>与<color=red>奖励</color>）," +
                                          "您确定花费<color=yellow>{0}</color><color=red>{1}</color>,进行刷新吗？"),
                                          cost_value, EnumManager.strEnumEconomicValue[cost_type]);
                    }
                     
                    else if (allTask != null)
                    {
                        foreach (var task in allTask)
                        {
                            if (task.task_pingzhi >= 4)
                            {
                                str = S._("当前具有四星或以上等级试炼，刷新将使其发生变化，" +
                                    "是否仍旧进行刷新？");
                                break;
                            }
                        }
                    }

                    if (str != null)
                    {
                        // Any confirmation shown turns the first-time warning off.
                        refreshShowTip = false;
                        TrialsBuyInfo sell = new TrialsBuyInfo();
                        QuestionGUI question = new QuestionGUI(str, sell);
                        Control.guiManager.OpenGUI(question);
                    }
                    else
                        TrialsManager.RefeshTrialsTask();
                }
                else
                {
                    Control.playerManager.HandleEconomicValueNotEnough((EnumManager.EnumEconomicValue)cost_type);
                    return;
                }
                break;
            case 9://通关奖励详情
                if (clickAward != null)
                    Control.packageManager.ViewReward(clickAward);
                break;
        }
    }

    public  void SetFoucs (bool ok)
    {
        gData.isFocus = ok;
        taskSlide.SetFoucs(ok);
    }

    public static void ModifyEnterTime(int surTime, int surBuyTime)
    {
        remain_count = surTime;
        remain_buy = surBuyTime;
    }

    /// <summary>
    /// The count drops only while it is positive and never goes below zero, e.g. 1 minus 3 gives 0,
    /// and the notify badge is always updated.
    /// </summary>
    public static void ReduceEnterTime(int time = 1)
    {
        if (remain_count > 0)
        {
            remain_count -= (short)time;

            if (remain_count < 0)
                remain_count = 0;
        }
        Control.fightGUI.SetNotifyNum(BtnFunc.yongzheshilian, 0, remain_count);
    }

    /// <summary>
    /// Fields are read in fixed order: refresh seconds, remaining count, remaining buys, buy cost
    /// type and value, refresh cost type and value, task count, then each task and its rewards; the
    /// order must match the sender.
    /// </summary>
    public void InitTrialsTaskData(Message reMsg, int result)
    {
        FreeIcon();
        fTimeStart = Time.time;
        refresh_time = reMsg.GetInt();
        remain_count = reMsg.GetShort();
        Control.fightGUI.SetNotifyNum(BtnFunc.yongzheshilian, 0, remain_count);
        remain_buy = reMsg.GetShort();
        buy_cost_type = reMsg.GetByte();
        buy_cost_value = reMsg.GetInt();
        cost_type = reMsg.GetByte();
        cost_value = reMsg.GetInt();
        // Clamping keeps the types valid as icon indexes, e.g. with five icons a type of 9 becomes
        // 4.
        buy_cost_type = (byte)Mathf.Clamp((int)buy_cost_type, 0, CommonTexture2.EconomicIcon.Length - 1);
        cost_type = (byte)Mathf.Clamp((int)cost_type, 0, CommonTexture2.EconomicIcon.Length - 1);
        int taskCount = reMsg.GetShort();
        // The selection stays −1 if the reply has no tasks; otherwise it ends at 0, the first
        // task.
        iSelectedTask = -1;
        allTask = new List<TaskData>();
        for (int j = 0; j < taskCount; j++)
        {
            iSelectedTask = 0;
            TaskData task = new TaskData();
            task.task_id = reMsg.GetInt();
            task.strName = reMsg.GetString();
            task.task_icon = reMsg.GetString();
            task.iconTexture = Resource.GetIcon(task.task_icon);
            task.task_pingzhi = reMsg.GetByte();
            // Quality is capped at the last index of PropsColorBGCircle.
            task.task_pingzhi = (byte)Mathf.Clamp((int)task.task_pingzhi, 0, CommonTexture2.PropsColorBGCircle.Length - 1);
            task.task_Des = reMsg.GetString();
            task.banding_guangqia = reMsg.GetInt();
            task.guangqia_score = reMsg.GetInt();
            // The task is passed by ref so the sweep check can fill CanSweep and related fields.
            FubenManager.CheckCanTrialCanSweep(ref task);
            int awardCount = reMsg.GetShort();
            task.ashow = new Reward[awardCount];
            for (int n = 0; n < awardCount; n++)
            {
                task.ashow[n] = new Reward();
                task.ashow[n].iType = reMsg.GetByte();
                task.ashow[n].id = reMsg.GetInt();
                task.ashow[n].iNum = reMsg.GetInt();
                task.ashow[n].strName = reMsg.GetString();
                task.ashow[n].strIcon = reMsg.GetString();
                task.ashow[n].texIcon = Resource.GetIcon(task.ashow[n].strIcon);
                task.ashow[n].iQuality = reMsg.GetByte();
                task.ashow[n].iPlayerLevel = reMsg.GetShort();
                task.ashow[n].strDes = reMsg.GetString();
            }
            allTask.Add(task);
        }
    }

    /// <summary>
    /// Returns the live static list, or null before data arrives or after Close.
    /// </summary>
    public static List<TaskData> GetAward()
    {
        return allTask;
    }
}


/// <summary>
/// Holds one trial's data as parsed from the server reply.
/// </summary>
public class TaskData
{
    public int task_id;
    public string strName = string.Empty;
    public string task_icon;
    public Texture2D iconTexture;
    /// <summary>
    /// Star count drawn in the list; values of 4 or more trigger the refresh warning.
    /// </summary>
    public byte task_pingzhi;
    public string task_Des;
    /// <summary>
    /// Passed to TrialsToCheckpointQuestion when sweeping is refused, and used by TrialCarnetGUI as
    /// a count of stars.
    /// </summary>
    public int banding_guangqia;
    public int guangqia_score;
    public Reward[] ashow;
    /// <summary>
    /// Not read from the message; it stays false unless the sweep check sets it.
    /// </summary>
    public bool CanSweep;
    public string strSweepTips;
}
