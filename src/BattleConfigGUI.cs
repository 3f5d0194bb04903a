/*
 * Shows a battle preparation window driven by a BattleConfigEvent. It draws the event's title,
 * state, countdown or elapsed time, a scrollable rule text and two grids of team slots, and passes
 * clicks on players, join, leave and chat back to the event. Init must run before Action, Draw or
 * SetFoucs, because it builds guiData and the three Slide scrollers from the GUIResource rects.
 * Open and Close toggle visibility and notify the event, and Action moves the scrollers only while
 * the window is shown and focused. Content is read from the event on every Draw, so state changes
 * appear without rebuilding the window.
 */
using UnityEngine;
using System.Collections.Generic;


public class BattleConfigGUI : IGUI
{
    /// <summary>
    /// Maps each battle state to the status line drawn in rects[16]. Draw indexes this table
    /// directly with the event's state, so every state the event can reach needs an entry here.
    /// </summary>
    public static readonly Dictionary<BattleState, string> state_tips = new Dictionary<BattleState, string>()
    {
        {BattleState.Prepare,S._("战斗准备中...")},
        {BattleState.SystemPrepare,S._("系统准备中...")},
        {BattleState.Fighting,S._("战斗进行中...")},
        {BattleState.Ended,S._("战斗已结束")},
    };
    GuiData guiData;
    GUIResource guiRes;
    /// <summary>
    /// Scroll offsets for the own-team grid, the enemy-team grid and the rule text. Init builds
    /// their rects from rects[7], rects[29] and rects[10], shifted by the window origin.
    /// </summary>
    Slide sf_team_slider;
    Slide em_team_slider;
    Slide rule_desc_slider;
    /// <summary>
    /// Source of every value shown and target of every click. It may be null, and Init, Open, Close
    /// and WindowFunc each check for that before using it.
    /// </summary>
    BattleConfigEvent battle_event;
    public BattleConfigEvent BattleEvent
    {
        get { return battle_event; }
    }
    string title = S._("战斗准备");
    public BattleConfigGUI(BattleConfigEvent battle_event)
    {
        // Only stores the event; the layout and sliders are not built until Init runs.
        this.battle_event = battle_event;
    }
    // 添加当前GUI涉及的资源
    public void SetGUIResourceList()
    {
        // Hands the resource built in Init to the GUI manager's resource list.
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiRes = new GUIResource("BattleConfigGUI");
        guiData = new GuiData();
        guiData.isShow = false;

        guiData.id = (int)GUIType.BATTLECONFIG;
        guiData.x = (int)(guiRes.ox);
        guiData.y = (int)(guiRes.oy);
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The layout rects are relative to the window, so each slider rect is offset by guiData.x
        // and guiData.y to get screen coordinates for input.
        sf_team_slider = new Slide(new Rect(guiData.x + guiRes.rects[7].x, guiData.y + guiRes.rects[7].y, guiRes.rects[7].width, guiRes.rects[7].height), Control.inputManager, -1, SlideType.UpDown, 1000);
        em_team_slider = new Slide(new Rect(guiData.x + guiRes.rects[29].x, guiData.y + guiRes.rects[29].y, guiRes.rects[29].width, guiRes.rects[29].height), Control.inputManager, -1, SlideType.UpDown, 1000);
        rule_desc_slider = new Slide(new Rect(guiData.x + guiRes.rects[10].x, guiData.y + guiRes.rects[10].y, guiRes.rects[10].width, guiRes.rects[10].height), Control.inputManager, -1, SlideType.UpDown, 1000);
        if (battle_event != null)
        {
            // The rule slider's scroll range is the height of the rule text wrapped at the rect's
            // width, measured with the same style Draw uses. It is computed once here, so a later
            // change to rule_desc does not resize it.
            rule_desc_slider.MaxLength = CommonText.str18upperleftStyles[10].CalcHeight(new GUIContent(battle_event.rule_desc), guiRes.rects[10].width);
        }
    }

    public void Open()
    {
        // The event is notified before the window becomes visible on open, and only after it is
        // hidden on close.
        if (battle_event != null)
            battle_event.OnOpenGUI();
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        if (battle_event != null)
            battle_event.OnCloseGUI();
    }
    public void Action()
    {
        // Scroll input is ignored unless the window is both focused and visible.
        if (!guiData.isFocus || !guiData.isShow)
            return;

        sf_team_slider.Update();
        em_team_slider.Update();
        rule_desc_slider.Update();
    }

    /// <summary>
    /// Rect is a struct, so the offset changes only the copy passed in, and the layout rect stored
    /// in guiRes stays unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public void Draw()
    {
        if (guiData != null)
        {
            if (guiData.isShow)
            {
                GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
                WindowFunc(guiData.id);
                GUI.EndGroup();
            }
        }
    }
    private void WindowFunc(int id)
    {
        // The return button is handled before the null check on the event, so the window can still
        // be closed without one. A player who has joined gets a tip instead of a close.
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            if (battle_event!=null&& battle_event.is_self_joined)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3, S._("您当前已加入队伍中,不能离开"), Color.red, false));
            }
            else
            {
                Control.guiManager.CloseGUI(this);
            }
        }
        if (battle_event == null)
            return;
        MyGUI.Label(guiRes.rects[1], battle_event.gui_title, CommonText.str30leftStyles[0]);

        GUI.DrawTexture(guiRes.rects[24], guiRes.images[24]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[26], guiRes.images[4]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[12], guiRes.images[4]);
        GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[22]);
        GUI.Label(guiRes.rects[14], battle_event.self_title, CommonText.str26middleStyles[5]);
        GUI.Label(guiRes.rects[15], battle_event.enemy_title, CommonText.str26middleStyles[5]);
        GUI.Label(guiRes.rects[16], state_tips[battle_event.state], CommonText.str26middleStyles[4]);
        // A countdown is shown during Prepare, a waiting text during SystemPrepare and the elapsed
        // fight time during Fighting. Nothing is shown once Ended. Times are cast to int before
        // formatting.
        switch (battle_event.state)
        {
            case BattleState.Prepare:
                GUI.Label(guiRes.rects[17], S._("距战斗打响还有:"), CommonText.str20leftStyles[10]);
                GUI.Label(guiRes.rects[18], Utils.TimeFormate((int)battle_event.left_start_time, false), CommonText.str20middleStyles[7]);
                break;
            case BattleState.SystemPrepare:
                GUI.Label(guiRes.rects[17], S._("距战斗打响还有:"), CommonText.str20leftStyles[10]);
                GUI.Label(guiRes.rects[18], S._("请等待..."), CommonText.str20middleStyles[7]);
                break;
            case BattleState.Fighting:
                GUI.Label(guiRes.rects[17], S._("战斗已开始:"), CommonText.str20leftStyles[10]);
                GUI.Label(guiRes.rects[18], Utils.TimeFormate((int)battle_event.fight_tick_count, false), CommonText.str20middleStyles[7]);
                break;
            case BattleState.Ended:
                break;
        }


        GUI.BeginGroup(guiRes.rects[10]);
        // The label sits at the slider's current offset inside the rule group, so the group clips
        // it and scrolling moves the text. Its height is the measured MaxLength.
        GUI.Label(new Rect(0,rule_desc_slider.CurrSlidePos, guiRes.rects[10].width, rule_desc_slider.MaxLength), battle_event.rule_desc, CommonText.str18upperleftStyles[10]);
        GUI.EndGroup();

        GUI.BeginGroup(guiRes.rects[7]);
        // Slots are laid out four per row: slot i goes to column i % 4 and row i / 4, and the cell
        // size comes from rects[6]. For example, i = 6 gives column 2, row 1. Subtracting the
        // group's own position places slot rects given in window space relative to the group.
        for (int i = 0; i < battle_event.team_max_player; ++i)
        {
            float x = -guiRes.rects[7].x + guiRes.rects[6].width * (i % 4);
            float y = sf_team_slider.CurrSlidePos - guiRes.rects[7].y + guiRes.rects[6].height * (i / 4);
            GUI.DrawTexture(OffsetRect(guiRes.rects[5], x, y), guiRes.images[5]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[25], x, y), guiRes.images[25]);
            // Empty frames are drawn for every slot up to team_max_player. Only slots with a
            // player get an icon, level, name and click button.
            if (i >= battle_event.self_team.Count)
                continue;

            GUI.DrawTexture(OffsetRect(guiRes.rects[28], x, y), CommonIcon.ProfessorIcon[(int)battle_event.self_team[i].profession]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[9], x, y), guiRes.images[9]);
            GUI.Label(OffsetRect(guiRes.rects[20], x, y), string.Format("Lv.{0}", battle_event.self_team[i].level), CommonText.str14middleStyles[0]);
            // The local player's own name uses a different text style from teammates' names.
            if (battle_event.self_team[i].id == PlayerManager.player.id)
            {
                MyGUI.Label(OffsetRect(guiRes.rects[21], x, y), battle_event.self_team[i].name, CommonText.str14middleStyles[11]);
            }
            else
            {
                MyGUI.Label(OffsetRect(guiRes.rects[21], x, y), battle_event.self_team[i].name, CommonText.str14middleStyles[14]);
            }
            // An invisible button covering the whole slot reports the clicked player, with false
            // marking the own team.
            if (GUI.Button(OffsetRect(guiRes.rects[5], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                battle_event.OnClickPlayer(battle_event.self_team[i], false);
            }
        }
        // The scroll range is the row count times the row height, and Clamp01 on the remainder
        // adds one row for a partial row. For example, 10 players give 10 / 4 = 2 plus Clamp01(2)
        // = 1, which is 3 rows.
        sf_team_slider.MaxLength = (battle_event.team_max_player / 4 + Mathf.Clamp01(battle_event.team_max_player % 4)) * guiRes.rects[6].height;
        GUI.EndGroup();

        // A placeholder hides the enemy grid while the enemy list is null or the battle is still
        // in Prepare.
        if (battle_event.enemy_team == null || battle_event.state == BattleState.Prepare)
        {
            GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
            GUI.Label(guiRes.rects[23], S._("备战中"), CommonText.str30middleStyles[4]);
        }
        else
        {
            GUI.BeginGroup(guiRes.rects[29]);
            float x = -guiRes.rects[7].x;
            float y = em_team_slider.CurrSlidePos - guiRes.rects[7].y;
            for (int i = 0; i < battle_event.team_max_player; ++i)
            {
                // Slot positions are computed as for the own team, but with the enemy slider's
                // offset.
                x = -guiRes.rects[7].x + guiRes.rects[6].width * (i % 4);
                y = em_team_slider.CurrSlidePos - guiRes.rects[7].y + guiRes.rects[6].height * (i / 4);
                GUI.DrawTexture(OffsetRect(guiRes.rects[5], x, y), guiRes.images[5]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[25], x, y), guiRes.images[25]);
                if (i >= battle_event.enemy_team.Count)
                    continue;

                GUI.DrawTexture(OffsetRect(guiRes.rects[28], x, y), CommonIcon.ProfessorIcon[(int)battle_event.enemy_team[i].profession]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[9], x, y), guiRes.images[9]);
                GUI.Label(OffsetRect(guiRes.rects[20], x, y), string.Format("Lv.{0}", battle_event.enemy_team[i].level), CommonText.str14middleStyles[0]);
                MyGUI.Label(OffsetRect(guiRes.rects[21], x, y), battle_event.enemy_team[i].name, CommonText.str14middleStyles[14]);
                if (GUI.Button(OffsetRect(guiRes.rects[5], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    // True marks the clicked player as an enemy.
                    battle_event.OnClickPlayer(battle_event.enemy_team[i], true);
                }
            }
            em_team_slider.MaxLength = (battle_event.team_max_player / 4 + Mathf.Clamp01(battle_event.team_max_player % 4)) * guiRes.rects[6].height;
            GUI.EndGroup();

        }
        // The join or leave button works only in Prepare. In other states a gray texture and a
        // label take its place, so membership cannot change by click. Which text appears depends
        // on is_self_joined.
        if (battle_event.is_self_joined)
        {
            if (battle_event.state == BattleState.Prepare)
            {
                if (MyGUI.Button(guiRes.rects[11], S._("离开队伍"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    battle_event.OnClickLeaveBattle();
                }
            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[11], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[11], S._("离开队伍"), CommonText.str20middleStyles[10]);
            }
        }
        else
        {
            if (battle_event.state == BattleState.Prepare)
            {
                if (MyGUI.Button(guiRes.rects[11], S._("加入战斗"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                {
                    battle_event.OnClickJoinBattle();
                }
            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[11], CommonStyle.buttonStyle35.normal.background);
                MyGUI.Label(guiRes.rects[11], S._("加入战斗"), CommonText.str20middleStyles[10]);
            }
        }
        GUI.DrawTexture(guiRes.rects[27], guiRes.images[27]);
        // An unstyled button laid over the chat icon forwards the click to the event.
        if (GUI.Button(guiRes.rects[27],string.Empty,GUIStyle.none))
        {
            battle_event.OnClickChat();
        }
    }

    // 返回涉及GUI中点击的元素的名称
    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    // 获取GUI的数据
    public GuiData GetGUIData()
    {
        return guiData;
    }

    // GUI事件	
    public void GUIEvent(int eventType) { }

    //设置窗口焦点
    public void SetFoucs(bool ok)
    {
        // Focus also switches all three scrollers on or off, so scrolling stops when focus is
        // lost.
        guiData.isFocus = ok;
        em_team_slider.Enable = guiData.isFocus;
        sf_team_slider.Enable = guiData.isFocus;
        rule_desc_slider.Enable = guiData.isFocus;
    }
}
