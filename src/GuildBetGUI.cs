/*
 * Lets the player pick one guild from a match's participants and bet an amount chosen from
 * GuildManager.GuildBaseData.bet_levels on it. The constructor stores the match, and Open copies
 * its objects and its current bet into objects and selected_obj. WindowFunc draws the scrolling
 * guild list, the selected name, the amount stepper and the confirm button every frame. Init must
 * run before the other methods, since it creates guiRes, guiData and the Slide. selected_bet_level
 * lasts for the life of the instance. The stepper keeps it within the bet_levels range and rejects
 * levels whose role requirement exceeds the player's level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 公会投注界面
public class GuildBetGUI : IGUI
{
    // 界面资源
    GuiData guiData;
    GUIResource guiRes;
    Slide slide;

    GuildMatchEvent match_event;
    /// <summary>
    /// Starts as an empty list, so WindowFunc can loop over it even when Open has no match to copy
    /// from.
    /// </summary>
    List<MatchObjectBase> objects = new List<MatchObjectBase>();
    /// <summary>
    /// Guild chosen for betting. Open sets it to the match's existing bet_object, and a row click
    /// replaces it.
    /// </summary>
    MatchObjectBase selected_obj;

    /// <summary>
    /// Index into bet_levels. It starts at 0 and changes only through the minus and plus buttons,
    /// which clamp it to 0..Count-1.
    /// </summary>
    int selected_bet_level;


    /// <summary>
    /// match_event can be null. Open then leaves objects empty, and WindowFunc checks match_event
    /// before reading match_event.bet_object.
    /// </summary>
    public GuildBetGUI(GuildMatchEvent match_event)
    {
        this.match_event = match_event;
    }

    /// <summary>
    /// Must run after Init, which creates guiRes.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiRes = new GUIResource("GuildBetGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GuildBetGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // rects[10] is shifted by the window origin so the slide's area is in screen coordinates,
        // like the window rect that Action tests.
        slide = new Slide(new Rect(guiData.x + guiRes.rects[10].x, guiData.y + guiRes.rects[10].y, guiRes.rects[10].width, guiRes.rects[10].height), Control.inputManager, -1f, SlideType.UpDown, 1000f);

    }

    public void Open()
    {
        if (match_event != null)
        {
            objects = match_event.EnumObjects();
            // Pre-selecting the existing bet makes an already placed bet show as the selected
            // guild.
            selected_obj = match_event.bet_object;
        }

        guiData.isShow = true;
    }

    public void Close()
    {
        // objects, selected_obj and selected_bet_level are left as they are. Open overwrites the
        // first two only when there is a match.
        guiData.isShow = false;
        guiRes.Free();
    }

    public void Action()
    {
        // The outside-click test runs before slide.Update, so the slide is not updated on the
        // frame the window closes.
        if (guiData.isShow && guiData.isFocus)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                if (!new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
                {
                    SceneManager.isTouchGUIButton = true;
                    Control.guiManager.CloseGUI(this);
                    return;
                }
            }

            slide.Update();
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    void WindowFunc(int id)
    {
        // 底板
        Graphics.DrawTextureWithPixBorder(guiRes.rects[44], guiRes.images[44], 30);
        GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
        MyGUI.Label(guiRes.rects[103], S._("冠军竞猜"), CommonText.str28middleStyles[0]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[29], guiRes.images[29], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[46], guiRes.images[29], 10);

        GUI.Label(guiRes.rects[15], S._("公会"), CommonText.str18middleStyles[4]);

        GUI.Label(guiRes.rects[2], S._("会长"), CommonText.str18middleStyles[4]);

        GUI.Label(guiRes.rects[3], S._("战力"), CommonText.str18middleStyles[4]);

        GUI.Label(guiRes.rects[11], S._("竞猜"), CommonText.str18middleStyles[4]);

        //  公会列表
        GUI.BeginGroup(guiRes.rects[10]);

        // Rows are offset by minus rects[9]'s position within the rects[10] group. A row rect at
        // rects[9]'s position therefore lands at the group's top-left corner, moved by
        // CurrSlidePos for scrolling.
        float temp_x = -guiRes.rects[9].x;
        float temp_y = slide.CurrSlidePos - guiRes.rects[9].y;

        for (int i = 0; i < objects.Count; i++)
        {
            // Each entry is read as a GuildMatchObject to get leader_name and force.
            GuildMatchObject temp_obj = (GuildMatchObject)objects[i];

            // Style 0 is for other guilds. The player's own guild, matched by id, uses style 4.
            int text_style = 0;
            if (GuildManager.PlayerGuild && temp_obj.id == GuildManager.PlayerGuild.id)
            {
                text_style = 4;
            }


            Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[8], temp_x, temp_y), guiRes.images[29], 10);

            // 公会名
            GUI.Label(OffsetRect(guiRes.rects[20], temp_x, temp_y), temp_obj.name, CommonText.str16middleStyles[text_style]);

            // 会长
            GUI.Label(OffsetRect(guiRes.rects[4], temp_x, temp_y), temp_obj.leader_name, CommonText.str16middleStyles[text_style]);

            // 战力
            GUI.Label(OffsetRect(guiRes.rects[5], temp_x, temp_y), temp_obj.force.ToString(), CommonText.str16middleStyles[text_style]);

            // An invisible button covers the whole row. A press changes the selection only when
            // slide.IsClick is true.
            if (GUI.Button(OffsetRect(guiRes.rects[8], temp_x, temp_y), string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                if (slide.IsClick)
                {
                    selected_obj = objects[i];
                }
            }

            // The selection frame is drawn after the button so it sits on top of the row.
            // Selection is matched by reference to the entry in objects.
            if (selected_obj == objects[i])
            {
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[8], temp_x, temp_y), CommonTexture2.SelectFrameWidth, 10);
            }

            temp_y += guiRes.rects[9].height;
        }

        // E.g. 8 guilds with a row height of 40 give 320 to scroll.
        slide.MaxLength = objects.Count * guiRes.rects[9].height;
        GUI.EndGroup();


        // 竞猜公会
        GUI.Label(guiRes.rects[12], S._("选中公会:"), CommonText.str18leftStyles[0]);

        if (selected_obj != null)
        {
            GUI.Label(guiRes.rects[14], selected_obj.name, CommonText.str18middleStyles[5]);
        }
        else
        {
            GUI.Label(guiRes.rects[14], S._("未选择"), CommonText.str18middleStyles[9]);
        }


        // 投注
        GUI.Label(guiRes.rects[16], string.Format(S._("竞猜{0}:"), EnumManager.strEnumEconomicValue[(int)GuildManager.GuildBaseData.bet_value_type]), CommonText.str18leftStyles[5]);
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        // Currency icon is images[18] for JinBi and images[1] for any other bet_value_type.
        if (GuildManager.GuildBaseData.bet_value_type == EnumManager.EnumEconomicValue.JinBi)
        {
            GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[18], guiRes.images[1]);
        }

        // The amount shown is bet_value_count of the current level, the same value sent when
        // confirming.
        GUI.Label(guiRes.rects[98], GuildManager.GuildBaseData.bet_levels[selected_bet_level].bet_value_count.ToString(), CommonText.str18middleStyles[5]);
        if (GUI.Button(guiRes.rects[37], string.Empty, CommonStyle.reduceButtonRect2Style))
        {
            // Decrement, then clamp, so at index 0 the button has no effect.
            selected_bet_level--;
            selected_bet_level = Mathf.Clamp(selected_bet_level, 0, GuildManager.GuildBaseData.bet_levels.Count - 1);
        }

        if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.addButtonRect2Style))
        {
            // The previous index is saved so it can be restored when the new level's
            // role_level_req is higher than the player's level. E.g. with requirements 0, 30, 50
            // and player level 40, a press at index 1 moves to 2; since 50 > 40, a 3 second tip
            // shows and the index returns to 1. At the last index, the clamp keeps the index
            // unchanged.
            int temp_level = selected_bet_level;

            selected_bet_level++;
            selected_bet_level = Mathf.Clamp(selected_bet_level, 0, GuildManager.GuildBaseData.bet_levels.Count - 1);

            if (GuildManager.GuildBaseData.bet_levels[selected_bet_level].role_level_req > PlayerManager.player.iLevel)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3f, string.Format(S._("角色需要达到{0}级,才能竞猜更多金额!"), GuildManager.GuildBaseData.bet_levels[selected_bet_level].role_level_req)));

                selected_bet_level = temp_level;

            }
        }

        // 确定竞猜
        if (match_event != null && match_event.bet_object != null)
        {
            // A bet already recorded on the match disables confirming, whatever row is selected
            // now.
            Graphics.DrawGrayTexture(guiRes.rects[30], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[30], S._("已竞猜"), CommonText.str24middleStyles[10]);
        }
        else if (selected_obj != null)
        {
            if (MyGUI.Button(guiRes.rects[30], S._("确定竞猜"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
            {
                // Bets on the selected guild's id with the amount of the current level. The button
                // stays available as long as match_event.bet_object is null.
                GuildManager.BetGuildMatch(true, selected_obj.id, GuildManager.GuildBaseData.bet_levels[selected_bet_level].bet_value_count);
            }
        }
        else
        {
            // Without a selection, the confirm button is drawn gray and takes no clicks.
            Graphics.DrawGrayTexture(guiRes.rects[30], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[30], S._("确定竞猜"), CommonText.str24middleStyles[10]);
        }

        // 竞猜金额提示
        GUI.Label(guiRes.rects[19], S._("角色等级越高可竞猜金额越大"), CommonText.str16middleStyles[0]);
    }

    /// <summary>
    /// Returns a shifted copy. Rect is a struct, so the source rect is unchanged.
    /// </summary>
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    #region 不需要实现接口

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    #endregion

    #region 没用的方法

    public GuiData GetGUIData()
    {
        return guiData;
    }

    #endregion

    public void GUIEvent(int eventType)
    {
    }

    public void SetFoucs(bool ok)
    {
        // Focus and slide scrolling are switched together, so the list scrolls only while the
        // window has focus.
        slide.Enable = guiData.isFocus = ok;
    }
}
