/*
 * Shows a battle result table for the own and enemy teams, which are passed in with the win flag.
 * Draw lists each player with remaining hp or a fallen mark, totals damage and remaining hp per
 * team, shows alive/total counts and highlights the winning side's badge. Action closes the window
 * on a click outside it, after a 20-second timer or, in the scene type it checks, on a click
 * outside the panel rect. Otherwise it scrolls both lists. Init must run before the other methods,
 * and Close frees the resource.
 */
using UnityEngine;
using System.Collections.Generic;


public class BattleResultGUI : IGUI
{
    GuiData guiData;
    GUIResource guiRes;
    Slide self_slide;
    Slide enemy_slide;

    Rect rectCloseWindow;

    List<BattlePlayer> self_team;
    List<BattlePlayer> enemy_team;
    bool is_win;

    /// <summary>
    /// Seconds left before the window closes itself. It counts down only during Action calls made
    /// while the window is shown and focused.
    /// </summary>
    float leave_time = 20.0f;

    public BattleResultGUI(List<BattlePlayer> self_team,List<BattlePlayer> enemy_team,bool is_win)
    {
        this.self_team = self_team;
        this.enemy_team = enemy_team;
        this.is_win = is_win;
    }

    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    // 添加当前GUI涉及的资源
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }


    public void Init()
    {
        guiRes = new GUIResource("BattleResultGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.ForceShowScene = true;
        guiData.isShowBlack = true;

        guiData.id = (int)GUIType.BATTLERESULT;
        guiData.x = (int)(guiRes.ox);
        guiData.y = (int)(guiRes.oy);
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // The whole window area. A click outside it closes the window through GUIEvent(0).
        rectCloseWindow = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);
        // Slider rects are shifted from window space to screen space, because they read screen
        // input.
        self_slide = new Slide(OffsetRect(guiRes.rects[7], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
        enemy_slide = new Slide(OffsetRect(guiRes.rects[11], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        // Unlike Open, Close also frees the layout resource.
        guiRes.Free();
    }
    public void Action()
    {
        if (guiData == null || !guiData.isShow || !guiData.isFocus)
        {
            return;
        }

        // The outside-click check runs before the timer, so that click closes through GUIEvent,
        // which also checks the input state.
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
            if (!rectCloseWindow.Contains(pos))
            {
                GUIEvent(0);
                return;
            }
        }

        // Time.deltaTime is subtracted once per Action call, so from the starting 20 the window
        // closes after about 20 seconds of focused display.
        leave_time -= Time.deltaTime;
        if (leave_time <= 0)
        {
            SceneManager.isTouchGUIButton = true;
            Control.guiManager.CloseGUI(this);
            return;
        }

        // In this scene type, a click outside the panel rect rects[1], shifted to screen space,
        // also closes the window, even inside the wider window area.
        if (ComponentEngine.DomeSceneCore.Instance.eSceneType == ComponentEngine.ESceneType.EScene)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                if (!OffsetRect(guiRes.rects[1], guiData.x, guiData.y).Contains(Control.inputManager.ScaledScreenMousePosition))
                {
                    SceneManager.isTouchGUIButton = true;
                    Control.guiManager.CloseGUI(this);
                    return;
                }
            }
        }

            // The lists scroll only on frames where none of the close paths above returned.
            self_slide.Update();
            enemy_slide.Update();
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
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        MyGUI.Label(guiRes.rects[2], S._("战绩表"), CommonText.str30middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[3]);
      
        // Per-frame totals: the alive count and remaining hp include only players with hp above
        // zero, while damage is summed for every player.
        int self_alive = 0;
        int self_lefthp = 0;
        int self_damage = 0;
        // x and y move row rects from window space into the group's local space. y starts at the
        // slider offset and grows by one row height per player. For example, with the slider at
        // -30 and 40-unit rows, the third row is drawn 50 below where the first row sits
        // unscrolled.
        float x = -guiRes.rects[7].x;
        float y = self_slide.CurrSlidePos - guiRes.rects[7].y;
        GUI.BeginGroup(guiRes.rects[7]);
        for (int i = 0; i < self_team.Count; ++i)
        {
            if (self_team[i].hp > 0)
            {
                GUI.Label(OffsetRect(guiRes.rects[8], x, y), self_team[i].name, CommonText.str22middleStyles[2]);
                GUI.Label(OffsetRect(guiRes.rects[9], x, y), self_team[i].hp.ToString(), CommonText.str22middleStyles[2]);
                ++self_alive;
                self_lefthp += self_team[i].hp;
            }
            else
            {
                GUI.Label(OffsetRect(guiRes.rects[8], x, y), self_team[i].name, CommonText.str22middleStyles[9]);
                GUI.Label(OffsetRect(guiRes.rects[9], x, y), S._("阵亡"), CommonText.str22middleStyles[9]);
            }
            self_damage += self_team[i].damage;
            y += guiRes.rects[10].height;
        }
        // The scroll range is the player count times the row height.
        self_slide.MaxLength = self_team.Count * guiRes.rects[10].height;
        GUI.EndGroup();

        GUI.Label(guiRes.rects[12], S._("总输出血量"), CommonText.str22middleStyles[14]);
        GUI.Label(guiRes.rects[13], self_damage.ToString(), CommonText.str22middleStyles[1]);
        GUI.Label(guiRes.rects[14], S._("总剩余血量"), CommonText.str22middleStyles[14]);
        GUI.Label(guiRes.rects[15], self_lefthp.ToString(), CommonText.str22middleStyles[1]);
        GUI.Label(guiRes.rects[5], string.Format(S._("我方战队 ({0}/{1})"), self_alive, self_team.Count), CommonText.str26middleStyles[1]);
        // The winner's side draws images[16] highlighted and the loser's side draws images[17].
        // The own side uses rects[16] and rects[17], and the enemy side mirrors this at rects[25]
        // and rects[26].
        if (is_win)
        {
            Graphics.DrawHighLightTexture(guiRes.rects[16], guiRes.images[16]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        }

        int enemy_alive = 0;
        int enemy_lefthp = 0;
        int enemy_damage = 0;
        // Enemy rows use the same scheme, with group rects[11] and row height rects[18].
        x = -guiRes.rects[11].x;
        y = enemy_slide.CurrSlidePos - guiRes.rects[11].y;
        GUI.BeginGroup(guiRes.rects[11]);
        for (int i = 0; i < enemy_team.Count; ++i)
        {
            if (enemy_team[i].hp > 0)
            {
                GUI.Label(OffsetRect(guiRes.rects[19], x, y), enemy_team[i].name, CommonText.str22middleStyles[7]);
                GUI.Label(OffsetRect(guiRes.rects[20], x, y), enemy_team[i].hp.ToString(), CommonText.str22middleStyles[7]);
                ++enemy_alive;
                enemy_lefthp += enemy_team[i].hp;
            }
            else
            {
                GUI.Label(OffsetRect(guiRes.rects[19], x, y), enemy_team[i].name, CommonText.str22middleStyles[9]);
                GUI.Label(OffsetRect(guiRes.rects[20], x, y), S._("阵亡"), CommonText.str22middleStyles[9]);
            }
            enemy_damage += enemy_team[i].damage;
            y += guiRes.rects[18].height;
        }
        enemy_slide.MaxLength = enemy_team.Count * guiRes.rects[18].height;
        GUI.EndGroup();

        GUI.Label(guiRes.rects[21], S._("总输出血量"), CommonText.str22middleStyles[14]);
        GUI.Label(guiRes.rects[22], enemy_damage.ToString(), CommonText.str22middleStyles[7]);
        GUI.Label(guiRes.rects[23], S._("总剩余血量"), CommonText.str22middleStyles[14]);
        GUI.Label(guiRes.rects[24], enemy_lefthp.ToString(), CommonText.str22middleStyles[7]);
        if (!is_win)
        {
            Graphics.DrawHighLightTexture(guiRes.rects[25], guiRes.images[16]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[26], guiRes.images[17]);
        }

        GUI.Label(guiRes.rects[6], string.Format(S._("敌方战队 ({0}/{1})"), enemy_alive, enemy_team.Count), CommonText.str26middleStyles[7]);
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
    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the manager before the focus and input-state check, so it
        // is set even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (!guiData.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        // 关闭界面
        if (eventType == 0)
        {
            // Closes the window by its type id rather than by instance.
            Control.guiManager.CloseGUI((int)GUIType.BATTLERESULT);
        }
    }

    //设置窗口焦点
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        // Focus switches both list scrollers on or off.
        self_slide.Enable = guiData.isFocus;
        enemy_slide.Enable = guiData.isFocus;
    }
}
