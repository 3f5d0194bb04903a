/*
 * Shows the kill-monster activity as a row of task cards inside the parent activity window's child
 * area, which the player can scroll sideways. Clicks on a card claim its award, preview its
 * rewards or open a dungeon. Init builds the layout and the slider, then hands off to the activity
 * manager. UpdateData later takes the manager's killMonster, sizes the strip, loads icons and sets
 * drawFlag, and only then does Draw show anything. Each frame, Action turns slider input into
 * fSliderX, which Window uses to shift every card, and counts leftTime down. Close releases
 * resources, after which Draw shows nothing.
 */
using UnityEngine;

public class KillMonstersGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    public KillMonster killMonster;
    /// <summary>
    /// Task whose icon or claim button was last pressed in Window. GUIEvent reads its id, award and
    /// title, so it is set just before GUIEvent(1) or GUIEvent(2) is called.
    /// </summary>
    private KillMonster.KillMonsterTask selectKillMonsterTask;

    // 滑动界面
    private SliderControl sliderControl;
    /// <summary>
    /// Horizontal offset returned by the slider in Action. Window uses it as the inner group's x,
    /// so every card scrolls together.
    /// </summary>
    private float fSliderX;
    /// <summary>
    /// Width of the whole task strip: task count times gap1, or 0 with no tasks. It is the slider's
    /// scroll range and is added to the inner group's width.
    /// </summary>
    private float fTotalWidth;

    private PayActivityMainGUI pam;
    /// <summary>
    /// Stays false until UpdateData finds data, so Draw shows nothing before the activity manager
    /// has supplied killMonster.
    /// </summary>
    public bool drawFlag;
    
    private int fontSize;
    /// <summary>
    /// Outer origin of the parent's child area: the parent window position plus the SonGUIRect
    /// offset. The slider rect is built outside the GUI groups that Window uses, so it needs this
    /// offset.
    /// </summary>
    private int TEMP_X;
    private int TEMP_Y;
    /// <summary>
    /// Card element rects, stored relative to rects[27], the scroll viewport. Adding i * gap1 to x
    /// places an element on card i.
    /// </summary>
    private Rect taskBgRect, titleRect, iconRect, stoneIconRect, goldIconRect, countBarRect, countRect, serverCountRect, conditionLabelRect, monsterRect, goButtonRect, claimButtonRect, dailyCountRect;
    /// <summary>
    /// gap1 is the horizontal step between cards and also the slider's step. gap2 is the vertical
    /// step between monster rows within one card.
    /// </summary>
    private float gap1, gap2;

    public KillMonstersGUI(PayActivityMainGUI pam)
    {
        this.pam = pam;
    }

    /// <summary>
    /// Needs Init to have created guiRes first.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        drawFlag = false;

        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_KillMonstersGUI;

        // Window size and origin come from this resource's values.
        guiRes = new GUIResource("KillMonstersGUI");
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;

        // Reads the parent's GUI data and SonGUIRect, so the parent must be set up before Init
        // runs.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        // Worked example: rects[18] at (120, 80) and rects[27] at (100, 60) give taskBgRect at
        // (20, 20) inside the viewport group. Card 2 then draws it at x = 20 + 2 * gap1.
        taskBgRect = new Rect(guiRes.rects[18].x - guiRes.rects[27].x, guiRes.rects[18].y - guiRes.rects[27].y, guiRes.rects[18].width, guiRes.rects[18].height);
        titleRect = new Rect(guiRes.rects[10].x - guiRes.rects[27].x, guiRes.rects[10].y - guiRes.rects[27].y, guiRes.rects[10].width, guiRes.rects[10].height);
        iconRect = new Rect(guiRes.rects[4].x - guiRes.rects[27].x, guiRes.rects[4].y - guiRes.rects[27].y, guiRes.rects[4].width, guiRes.rects[4].height);
        stoneIconRect = new Rect(guiRes.rects[53].x - guiRes.rects[27].x, guiRes.rects[53].y - guiRes.rects[27].y, guiRes.rects[53].width, guiRes.rects[53].height);
        goldIconRect = new Rect(guiRes.rects[30].x - guiRes.rects[27].x, guiRes.rects[30].y - guiRes.rects[27].y, guiRes.rects[30].width, guiRes.rects[30].height);
        countBarRect = new Rect(guiRes.rects[28].x - guiRes.rects[27].x, guiRes.rects[28].y - guiRes.rects[27].y, guiRes.rects[28].width, guiRes.rects[28].height);
        countRect = new Rect(guiRes.rects[29].x - guiRes.rects[27].x, guiRes.rects[29].y - guiRes.rects[27].y, guiRes.rects[29].width, guiRes.rects[29].height);
        serverCountRect = new Rect(guiRes.rects[33].x - guiRes.rects[27].x, guiRes.rects[33].y - guiRes.rects[27].y, guiRes.rects[33].width, guiRes.rects[33].height);
        conditionLabelRect = new Rect(guiRes.rects[12].x - guiRes.rects[27].x, guiRes.rects[12].y - guiRes.rects[27].y, guiRes.rects[12].width, guiRes.rects[12].height);
        monsterRect = new Rect(guiRes.rects[14].x - guiRes.rects[27].x, guiRes.rects[14].y - guiRes.rects[27].y, guiRes.rects[14].width, guiRes.rects[14].height);
        goButtonRect = new Rect(guiRes.rects[11].x - guiRes.rects[27].x, guiRes.rects[11].y - guiRes.rects[27].y, guiRes.rects[11].width, guiRes.rects[11].height);
        claimButtonRect = new Rect(guiRes.rects[5].x - guiRes.rects[27].x, guiRes.rects[5].y - guiRes.rects[27].y, guiRes.rects[5].width, guiRes.rects[5].height);
        dailyCountRect = new Rect(guiRes.rects[23].x - guiRes.rects[27].x, guiRes.rects[23].y - guiRes.rects[27].y, guiRes.rects[23].width, guiRes.rects[23].height);

        gap1 = guiRes.rects[13].width;
        gap2 = guiRes.rects[32].height;

        // The slider covers the viewport rect shifted into the parent's outer coordinates, and it
        // is given the parent's GUI data.
        sliderControl = new SliderControl(new Rect(guiRes.rects[27].x + TEMP_X, guiRes.rects[27].y + TEMP_Y, guiRes.rects[27].width, guiRes.rects[27].height), Control.inputManager, pam.GetGUIData());

        // Hands off to the activity manager. Draw stays blank until UpdateData later finds the
        // manager's killMonster set.
        Control.prerogativeActivityManager.HandleKillMonstersInit(true);
    }

    /// <summary>
    /// If the manager has no killMonster yet, the previous data and drawFlag are left unchanged.
    /// </summary>
    public void UpdateData()
    {
        if (Control.prerogativeActivityManager.killMonster != null)
        {
            killMonster = Control.prerogativeActivityManager.killMonster;
            // Example: 5 tasks with gap1 = 300 give fTotalWidth = 1500. A null task array gives 0,
            // leaving no scroll range.
            fTotalWidth = killMonster.killMonsterTasks != null ? killMonster.killMonsterTasks.Length * gap1 : 0;
            // Icons are loaded again on every successful update, and FreeIcon releases them by the
            // same iconName values.
            LoadIcon();
            drawFlag = true;
        }
    }

    /// <summary>
    /// Fills each task's iconTex from its iconName. Null tasks are skipped here, as they are in
    /// Window.
    /// </summary>
    private void LoadIcon()
    {
        if (killMonster == null)
            return;

        if (killMonster.killMonsterTasks != null && killMonster.killMonsterTasks.Length > 0)
        {
            for (int i = 0; i < killMonster.killMonsterTasks.Length; i++)
            {
                if (killMonster.killMonsterTasks[i] == null)
                    continue;

                killMonster.killMonsterTasks[i].iconTex = Resource.GetIcon(killMonster.killMonsterTasks[i].iconName);
            }
        }
    }

    /// <summary>
    /// Mirrors LoadIcon, releasing by iconName for each non-null task of the current killMonster.
    /// </summary>
    private void FreeIcon()
    {
        if (killMonster == null)
            return;

        if (killMonster.killMonsterTasks != null && killMonster.killMonsterTasks.Length > 0)
        {
            for (int i = 0; i < killMonster.killMonsterTasks.Length; i++)
            {
                if (killMonster.killMonsterTasks[i] == null)
                    continue;

                Resource.FreeIcon(killMonster.killMonsterTasks[i].iconName);
            }
        }
    }

    /// <summary>
    /// Clears layout, GUI data and slider, then releases task icons. killMonster and drawFlag stay
    /// set; Draw stops only because gdata becomes null.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;

        sliderControl = null;

        FreeIcon();

        pam = null;
    }

    /// <summary>
    /// Only makes the window visible. Drawing still waits for drawFlag.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_tabqiehuan");
    }

    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Scroll input is read only while the window is shown and focused. The countdown runs whenever
    /// killMonster exists, whatever the visibility.
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            if (sliderControl != null)
            {
                fSliderX = sliderControl.SliderLeftRight(fTotalWidth, gap1);
            }
        }

        if (killMonster != null && killMonster.leftTime>0)
        {
            killMonster.leftTime -= Time.deltaTime;
            // Clamping keeps a large frame delta from pushing leftTime below 0.
            killMonster.leftTime = Mathf.Clamp(killMonster.leftTime, 0, 10000000);
        }
    }

    /// <summary>
    /// The group makes Window's coordinates relative to the parent's child area. The slider arrow
    /// is drawn after the group has ended, outside it.
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow && drawFlag && pam != null)
        {
            GUI.BeginGroup(pam.SonGUIRect);
            Window();
            GUI.EndGroup();
            if (sliderControl != null)
            {
                sliderControl.DrawFlashingArrow();
            }
        }
    }

    private void Window()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[17], guiRes.images[17], 50);//引导

		GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        if (killMonster != null)
        {
            MyGUI.Label(guiRes.rects[7], string.Format("{0}{1}", S._("活动时间："), killMonster.activityTime), CommonText.str16leftStyles[0]);
            MyGUI.Label(guiRes.rects[8], string.Format("{0}{1}", S._("活动说明："), killMonster.activityDesc), CommonText.str16leftStyles[0]);
            if (killMonster.killMonsterTasks != null && killMonster.killMonsterTasks.Length > 0)
            {
                // Two nested groups are used. The outer one clips to the viewport rects[27]. The
                // inner one is shifted by fSliderX and is viewport width + fTotalWidth wide, so it
                // can hold every card.
                GUI.BeginGroup(guiRes.rects[27]);
                GUI.BeginGroup(new Rect(fSliderX, 0, guiRes.rects[27].width + fTotalWidth, guiRes.rects[27].height));
                for (int i = 0; i < killMonster.killMonsterTasks.Length; i++)
                {
                    if (killMonster.killMonsterTasks[i] == null)
                        continue;

                    // Each element is offset by the array index i, so a null task leaves an empty
                    // slot instead of closing the gap.
                    Graphics.DrawTextureWithPixBorder(new Rect(taskBgRect.x + i * gap1, taskBgRect.y, taskBgRect.width, taskBgRect.height), guiRes.images[18], 50);//背景
                    MyGUI.Label(new Rect(titleRect.x + i * gap1, titleRect.y, titleRect.width, titleRect.height), killMonster.killMonsterTasks[i].title, CommonText.str24middleStyles[5]);//标题
                    GUI.DrawTexture(new Rect(iconRect.x + i * gap1, iconRect.y, iconRect.width, iconRect.height), guiRes.images[4]);//框
                    GUI.DrawTexture(new Rect(iconRect.x + i * gap1, iconRect.y, iconRect.width, iconRect.height), killMonster.killMonsterTasks[i].iconTex); //icon
                    // A transparent button over the icon. It acts only when sliderControl.IsClick
                    // is true, and then GUIEvent(2) opens a reward preview for this task.
                    if (GUI.Button(new Rect(iconRect.x + i * gap1, iconRect.y, iconRect.width, iconRect.height), "", CommonStyle.rectEmptyButtonStyle))//icon
                    {
                        if (sliderControl.IsClick)
                        {
                            selectKillMonsterTask = killMonster.killMonsterTasks[i];
                            GUIEvent(2);
                        }
                    }
                    // Type 1 and type 2 choose which currency icon is drawn. Any other type draws
                    // none.
                    if (killMonster.killMonsterTasks[i].type == 1)//金币
                    {
                        GUI.DrawTexture(new Rect(goldIconRect.x + i * gap1, goldIconRect.y, goldIconRect.width, goldIconRect.height), guiRes.images[30]);//金币icon
                    }
                    else if (killMonster.killMonsterTasks[i].type == 2)
                    {
                        GUI.DrawTexture(new Rect(stoneIconRect.x + i * gap1, stoneIconRect.y, stoneIconRect.width, stoneIconRect.height), guiRes.images[53]);//魔石

                    }

                    GUI.DrawTexture(new Rect(countBarRect.x + i * gap1, countBarRect.y, countBarRect.width, countBarRect.height), guiRes.images[28]);//条
                    // The count text is always x1, whatever the task.
                    GUI.Label(new Rect(countRect.x + i * gap1, countRect.y, countRect.width, countRect.height), "x1", CommonText.str16middleStyles[4]);//数量

                    // A positive serverLeftCount shows the server-wide remainder. The claim button
                    // then depends only on isCanGet, not on the daily count.
                    if (killMonster.killMonsterTasks[i].serverLeftCount > 0)//全服限量
                    {
                        GUI.Label(new Rect(serverCountRect.x + i * gap1, serverCountRect.y, serverCountRect.width, serverCountRect.height), string.Format("{0}{1}", S._("全服："), killMonster.killMonsterTasks[i].serverLeftCount), CommonText.str18middleStyles[0]);
                        
                        if (isCanGet(killMonster.killMonsterTasks[i]))
                        {
                            if (MyGUI.Button(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                            {
                                if (sliderControl.IsClick)
                                {
                                    selectKillMonsterTask = killMonster.killMonsterTasks[i];
                                    GUIEvent(1);
                                }
                            }
                        }
                        else
                        {
                            // A greyed background plus a label replaces the button, so nothing can
                            // be clicked here.
                            Graphics.DrawGrayTexture(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), CommonStyle.buttonStyle.normal.background);//背景
                            MyGUI.Label(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), S._("领取"), CommonText.str24middleStyles[10]);//领取
                        }
                    }
                    else
                    {
                        // With no positive server count, the daily remaining/total is shown. It
                        // uses one style while leftCount is above 0 and another at 0 or below.
                        if (killMonster.killMonsterTasks[i].leftCount>0)
                        {
                            GUI.Label(new Rect(dailyCountRect.x + i * gap1, dailyCountRect.y, dailyCountRect.width, dailyCountRect.height), string.Format(S._("每天({0}/{1})"), killMonster.killMonsterTasks[i].leftCount, killMonster.killMonsterTasks[i].totalCount), CommonText.str18middleStyles[1]);
                        }
                        else
                        {
                            GUI.Label(new Rect(dailyCountRect.x + i * gap1, dailyCountRect.y, dailyCountRect.width, dailyCountRect.height), string.Format(S._("每天({0}/{1})"), killMonster.killMonsterTasks[i].leftCount, killMonster.killMonsterTasks[i].totalCount), CommonText.str18middleStyles[7]);
                        }
                        //全服无限量,判断每日次数
                        if (killMonster.killMonsterTasks[i].serverLeftCount == -1)
                        {
                            // Reached only when serverLeftCount is -1. The button is live only
                            // when a daily count is left and every monster target is met;
                            // otherwise it is grey.
                            if (killMonster.killMonsterTasks[i].leftCount> 0)//是否领取过
                            {
                                if (isCanGet(killMonster.killMonsterTasks[i]))
                                {
                                    if (MyGUI.Button(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                                    {
                                        if (sliderControl.IsClick)
                                        {
                                            selectKillMonsterTask = killMonster.killMonsterTasks[i];
                                            GUIEvent(1);
                                        }
                                    }
                                }
                                else
                                {
                                    Graphics.DrawGrayTexture(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), CommonStyle.buttonStyle.normal.background);//背景
                                    MyGUI.Label(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), S._("领取"), CommonText.str24middleStyles[10]);//领取
                                }
                            }
                            else
                            {
                                Graphics.DrawGrayTexture(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), CommonStyle.buttonStyle.normal.background);//背景
                                MyGUI.Label(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), S._("领取"), CommonText.str24middleStyles[10]);//领取
                            }
                        }
                        else
                        {
                            // Reached when serverLeftCount is 0 or below but not -1, for example
                            // 0. The button is always grey here.
                            Graphics.DrawGrayTexture(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), CommonStyle.buttonStyle.normal.background);//背景
                            MyGUI.Label(new Rect(claimButtonRect.x + i * gap1, claimButtonRect.y, claimButtonRect.width, claimButtonRect.height), S._("领取"), CommonText.str24middleStyles[10]);//领取
                        }

                    }

                    MyGUI.Label(new Rect(conditionLabelRect.x + i * gap1, conditionLabelRect.y, conditionLabelRect.width, conditionLabelRect.height), S._("所需条件:"), CommonText.str20leftStyles[0]);

                    // Each non-null monster entry gets a progress row and a go button on this
                    // card.
                    if (killMonster.killMonsterTasks[i].monsters != null && killMonster.killMonsterTasks[i].monsters.Length > 0)
                    {
                        for (int j = 0; j < killMonster.killMonsterTasks[i].monsters.Length; j++)
                        {
                            if (killMonster.killMonsterTasks[i].monsters[j] == null)
                                continue;

                            // The row colour depends on whether currentCount has reached
                            // totalCount. For example, 10/10 and 12/10 use colour 1, while 9/10
                            // uses colour 7.
                            if (killMonster.killMonsterTasks[i].monsters[j].currentCount >= killMonster.killMonsterTasks[i].monsters[j].totalCount)
                            {
                                MyGUI.Label(new Rect(monsterRect.x + i * gap1, monsterRect.y + j * gap2, monsterRect.width, monsterRect.height), string.Format("{0}<color={1}>({2}/{3})</color>", killMonster.killMonsterTasks[i].monsters[j].des, CommonText.strTextColors[1], killMonster.killMonsterTasks[i].monsters[j].currentCount, killMonster.killMonsterTasks[i].monsters[j].totalCount), CommonText.str18leftStyles[0]);
                            }
                            else
                            {
                                MyGUI.Label(new Rect(monsterRect.x + i * gap1, monsterRect.y + j * gap2, monsterRect.width, monsterRect.height), string.Format("{0}<color={1}>({2}/{3})</color>", killMonster.killMonsterTasks[i].monsters[j].des, CommonText.strTextColors[7], killMonster.killMonsterTasks[i].monsters[j].currentCount, killMonster.killMonsterTasks[i].monsters[j].totalCount), CommonText.str18leftStyles[0]);
                            }
                            // Rows step down by gap2 for each monster index j. The button opens
                            // the crossing GUI for that monster's fubenID, but only when IsClick
                            // is true.
                            if (MyGUI.Button(new Rect(goButtonRect.x + i * gap1, goButtonRect.y + j * gap2, goButtonRect.width, goButtonRect.height), S._("前往"), CommonStyle.buttonStyle26))
                            {
                                if (sliderControl.IsClick)
                                {
                                    FubenManager.OpenCrossingGUI(killMonster.killMonsterTasks[i].monsters[j].fubenID);
                                }
                            }
                        }
                    }
                }
                // Closes the inner group, then the outer one. Both are opened only when tasks
                // exist, so they are closed only in that case too.
                GUI.EndGroup();
                GUI.EndGroup();
            }
        }
    }

    /// <summary>
    /// Returns true only when at least one monster entry exists and no non-null entry is short of
    /// its total. Null entries are skipped, so an array holding only nulls returns true, while a
    /// null or empty array returns false.
    /// </summary>
    private bool isCanGet(KillMonster.KillMonsterTask task)
    {
        if (task == null)
            return false;

        if (task.monsters == null)
            return false;

        if (task.monsters.Length > 0)
        {
            for (int i = 0; i < task.monsters.Length; i++)
            {
                if (task.monsters[i] == null)
                    continue;

                if (task.monsters[i].currentCount< task.monsters[i].totalCount)
                {
                    return false;
                }
            }

            return true;
        }
        return false;
    }
    public void GUIEvent(int eventType)
    {
        // The event type is stored before the focus and input checks, so it is recorded even when
        // the event is then dropped.
        Control.guiManager.currentGUIEventType = eventType;

        if (gdata.isFocus == false)//当前GUI没有焦点
            return;

        if (Control.inputManager.GetState() == false)//有鼠标按下状态
            return;

        // Type 0 closes this window. Type 1 claims the selected task's award by its id. Type 2
        // opens a reward preview titled with the task's title.
        Control.audioManager.PlaySound("yx_ui_dianji");
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_KillMonstersGUI);
        }
        else if (eventType == 1)
        {
            Control.prerogativeActivityManager.HandleGetAwards(true, 1, selectKillMonsterTask.id);
        }
        else if (eventType == 2)
        {
            Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(selectKillMonsterTask.award, string.Format(S._("{0}奖励"), selectKillMonsterTask.title)));
        }
    }

    /// <summary>
    /// Keeps the slider's focus in step with the window's, so slider input follows focus. Needs
    /// gdata from Init.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    /// <summary>
    /// Always returns 0.
    /// </summary>
    public int CurrentClickButton()
    {
        return 0;
    }

    /// <summary>
    /// Does nothing; this window draws no hint box.
    /// </summary>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    { }
    public GuiData GetGUIData()
    { return gdata; }
}
