/*
 * Shows the helper's growth page as two scrolling lists inside the main helper window. The first
 * is a column of categories from Control.fightGUI.zhuShouTypes; the second shows the entries of
 * the selected category, with a go-to button wherever an entry has a kaifangMol. Init sizes both
 * lists, picks the first category if the player's level allows it and loads icons onto the shared
 * entries. Action feeds each list's content height to its slider and stores the offsets that
 * Window applies. Choosing a category swaps zhuShous and resets the entry slider, and Close frees
 * the resource, the button style and the icons.
 */
using UnityEngine;
using System.Collections.Generic;
public class HelperGrowGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    /// <summary>
    /// The parent window; its position and SonGUIRect give this page's screen offset.
    /// </summary>
    private HelperMainGUI helperMainGUI;
    /// <summary>
    /// Highlight style for the selected category, built in LoadButtonStyle62 and released together
    /// with its textures.
    /// </summary>
    GUIStyle buttonStyle62Ex;

    /// <summary>
    /// sliderControl1, sliderY1 and sideHeight1 belong to the entry list in rects[14]; the matching
    /// 2 fields belong to the category list in rects[5].
    /// </summary>
    private SliderControl sliderControl1;
    private SliderControl sliderControl2;
    private float sliderY1 = 0;
    private float sliderY2 = 0;
    private float sideHeight1 = 0;
    private float sideHeight2 = 0;

    /// <summary>
    /// Screen offset of this page, set in Init from the parent window.
    /// </summary>
    int TEMP_X = 0;
    int TEMP_Y = 0;

    /// <summary>
    /// Index of the highlighted category; it starts at 0 even when the first category is still
    /// locked.
    /// </summary>
    int selectType = 0;
    /// <summary>
    /// The entries currently listed; while this is null the entry list draws nothing.
    /// </summary>
    List<FightGUI.ZhuShou> zhuShous ;
    public HelperGrowGUI(HelperMainGUI mainGUI)
    {
        helperMainGUI = mainGUI;
    }
    /// <summary>
    /// 注册gui资源
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    void LoadButtonStyle62(bool isLoad)
    {
        if (isLoad)
        {
            // Normal uses the down texture and active uses the up texture, so the selected
            // category looks pressed.
            buttonStyle62Ex = new GUIStyle();
            buttonStyle62Ex.normal.textColor = CommonText.textColors[0];
            buttonStyle62Ex.normal.background = Resource.LoadUI("ui_anniu62_down", typeof(Texture2D)) as Texture2D;

            buttonStyle62Ex.active.textColor = CommonText.textColors[0];
            buttonStyle62Ex.active.background = Resource.LoadUI("ui_anniu62_up", typeof(Texture2D)) as Texture2D;

            buttonStyle62Ex.alignment = TextAnchor.MiddleCenter;
            buttonStyle62Ex.font = CommonFont.commonFont;
            buttonStyle62Ex.fontSize = CommonFont.Size24;
        }
        else
        {
            if (buttonStyle62Ex != null)
            {
                // Unloads the two textures this style loaded before dropping the style.
                Resources.UnloadAsset(buttonStyle62Ex.normal.background);
                Resources.UnloadAsset(buttonStyle62Ex.active.background);
                buttonStyle62Ex = null;
            }
        }
    }
    public void Init()
    {
        gdata = new GuiData();
        //设置当前界面                         
        gdata.isShow = false;
        //设置当前界面ID                       
        gdata.id = GUIDef.GUI_HelperGrowGUI;

        //读取Style                        
        guiRes = new GUIResource("HelperGrowGUI", true, 0, 0);

        //获取整个界面宽度                            
        gdata.width = guiRes.width;

        //获取整个界面高度                            
        gdata.height = guiRes.height;

        //设置界面坐标                     
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;

        // The page is drawn inside the parent's window group and its SonGUIRect group, so the
        // screen position is the sum of both origins. For example, a parent at x 200 with
        // SonGUIRect.x 30 gives TEMP_X 230.
        TEMP_X = (int)helperMainGUI.GetGUIData().x + (int)helperMainGUI.SonGUIRect.x;
        TEMP_Y = (int)helperMainGUI.GetGUIData().y + (int)helperMainGUI.SonGUIRect.y;

        // Slider areas are given in screen coordinates by adding that offset, and the sliders
        // receive no GuiData.
        sliderControl1 = new SliderControl(new Rect(guiRes.rects[14].x + TEMP_X, guiRes.rects[14].y + TEMP_Y, guiRes.rects[14].width, guiRes.rects[14].height), Control.inputManager, null);
        sliderControl2 = new SliderControl(new Rect(guiRes.rects[5].x + TEMP_X, guiRes.rects[5].y + TEMP_Y, guiRes.rects[5].width, guiRes.rects[5].height), Control.inputManager, null);

        // Category content height is one rects[3] row per category plus the gap from the list top
        // to the first row.
        sideHeight2 = Control.fightGUI.zhuShouTypes.Count * guiRes.rects[3].height + guiRes.rects[3].y - guiRes.rects[5].y;
        Debuger.Log("Control.fightGUI.zhuShouTypes[0].minLevel" + Control.fightGUI.zhuShouTypes[0].minLevel);
        // This reads zhuShouTypes[0], so at least one category must exist. If the player is below
        // its minimum level, no entries are listed until another category is chosen.
        if (PlayerManager.player.iLevel >= Control.fightGUI.zhuShouTypes[0].minLevel)
        {
            zhuShous = Control.fightGUI.zhuShouTypes[0].zhushou;
            // Entry rows are rects[7] high with no extra gap; for example, 5 entries of height 90
            // give 450.
            sideHeight1 = zhuShous.Count * guiRes.rects[7].height;
            sliderY1 = 0;
        }
        LoadIcon();
        Debuger.Log("打开小助手成长界面");
    }

    void LoadIcon()
    {
        LoadButtonStyle62(true);
        // Icons are loaded for the entries of every category, not only the one shown, and stored
        // on the shared entry objects, so switching categories needs no further loading.
        for (int i = 0; i < Control.fightGUI.zhuShouTypes.Count; i++)
        {
            if (Control.fightGUI.zhuShouTypes[i].zhushou != null)
            {
                for (int j = 0; j < Control.fightGUI.zhuShouTypes[i].zhushou.Count; j++)
                {
                    if (Control.fightGUI.zhuShouTypes[i].zhushou[j].iconname != null)
                    {
                        Control.fightGUI.zhuShouTypes[i].zhushou[j].iconTex = Resource.GetIcon(Control.fightGUI.zhuShouTypes[i].zhushou[j].iconname, 1, 1, false, false);
                    }
                }
            }
        }
    }

    void FreeIcon()
    {
        LoadButtonStyle62(false);
        for (int i = 0; i < Control.fightGUI.zhuShouTypes.Count; i++)
        {
            if (Control.fightGUI.zhuShouTypes[i].zhushou != null)
            {
                for (int j = 0; j < Control.fightGUI.zhuShouTypes[i].zhushou.Count; j++)
                {
                    if (Control.fightGUI.zhuShouTypes[i].zhushou[j].iconname != null)
                    {
                        // Releases each icon by name, matching each GetIcon call in LoadIcon.
                        Resource.FreeIcon(Control.fightGUI.zhuShouTypes[i].zhushou[j].iconname);
                    }
                }
            }
        }
    }

    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        zhuShous = null;

        sliderControl1 = null;
        sliderControl2 = null;
        // Icons are freed after the fields are cleared; FreeIcon walks the shared category list,
        // not zhuShous.
        FreeIcon();
    }
    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        // Each slider updates only while this page has focus; otherwise the offsets keep their
        // last value.
        if (sliderControl1 != null && gdata != null && gdata.isFocus)
        {
            sliderY1 = sliderControl1.SliderUpDown(sideHeight1, 0.0f, false);
        }
        if (sliderControl2 != null && gdata != null && gdata.isFocus)
        {
            sliderY2 = sliderControl2.SliderUpDown(sideHeight2, 0.0f, false);
        }
    }

    public void Draw()
    {        
        if (gdata != null && gdata.isShow )
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    private void Window(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 30);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[4], 30);

        GUI.BeginGroup(guiRes.rects[5]);
        // The inner group is taller than the visible area by the content height and is shifted by
        // sliderY2 to scroll.
        GUI.BeginGroup(new Rect(0, sliderY2, guiRes.rects[5].width, guiRes.rects[5].height + sideHeight2));
        for (int i = 0; i < Control.fightGUI.zhuShouTypes.Count; i++)
        {
            GUIStyle style;
            if (selectType == i)
            {
                style = buttonStyle62Ex;
            }
            else
            {
                style = CommonStyle.buttonStyle62;
            }
            // Button positions are rects[12] translated into list-local coordinates, one rects[3]
            // height per row. A press counts only when sliderControl2 reports IsClick.
            if (MyGUI.Button(new Rect(guiRes.rects[12].x - guiRes.rects[5].x, guiRes.rects[12].y - guiRes.rects[5].y + i * guiRes.rects[3].height, guiRes.rects[12].width, guiRes.rects[12].height), Control.fightGUI.zhuShouTypes[i].name, style, default(Color)) && sliderControl2.IsClick)
            {
                // A locked category shows a tip with its minimum level and leaves the selection
                // unchanged.
                if (PlayerManager.player.iLevel < Control.fightGUI.zhuShouTypes[i].minLevel)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1f, string.Format(S._("最低开放等级【{0}】"), Control.fightGUI.zhuShouTypes[i].minLevel), Color.red, false));

                }
                else
                {
                    zhuShous = Control.fightGUI.zhuShouTypes[i].zhushou;
                    selectType = i;
                    sideHeight1 = zhuShous.Count * guiRes.rects[7].height;
                    // sideHeight1 is recomputed before the reset, so the list starts at the top
                    // and the slider works with the new length from the next Action.
                    sliderControl1.SlideToTop();
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        GUI.BeginGroup(guiRes.rects[14]);
        GUI.BeginGroup(new Rect(0, sliderY1, guiRes.rects[14].width, guiRes.rects[14].height + sideHeight1));
        if (zhuShous != null)
        {
            for (int i = 0; i < zhuShous.Count; i++)
            {
                // Same translation as the category list: rects are in page coordinates and are
                // shifted into the group, one rects[7] row per entry.
                float xx = -guiRes.rects[14].x;
                float yy = -guiRes.rects[14].y + i * guiRes.rects[7].height;
                Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[7].x + xx, guiRes.rects[7].y + yy, 
                    guiRes.rects[7].width, guiRes.rects[7].height), guiRes.images[7], 10);
                GUI.DrawTexture(new Rect(guiRes.rects[8].x + xx, guiRes.rects[8].y + yy, guiRes.rects[8].width, guiRes.rects[8].height), zhuShous[i].iconTex);
                GUI.Label(new Rect(guiRes.rects[9].x + xx, guiRes.rects[9].y + yy, guiRes.rects[9].width, guiRes.rects[9].height), zhuShous[i].name, CommonText.str22leftStyles[5]);
                GUI.Label(new Rect(guiRes.rects[6].x + xx, guiRes.rects[6].y + yy, guiRes.rects[6].width, guiRes.rects[6].height), zhuShous[i].des, CommonText.str16leftStyles[0]);

                if (zhuShous[i].kaifangMol != null)
                {
                    if (MyGUI.Button(new Rect(guiRes.rects[40].x + xx, guiRes.rects[40].y + yy, guiRes.rects[40].width, guiRes.rects[40].height), S._("前往"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && sliderControl1.IsClick)
                    {
                        // Switches the fight GUI to the entry's module and asks the manager to
                        // close the whole helper window; the loop stops right after that request.
                        Control.fightGUI.SwitchModule(zhuShous[i].kaifangMol.id, true);
                        Control.guiManager.CloseGUI(GUIDef.GUI_HelperMainGUI);
                        break;
                    }
                    // An opening level of 1 or below is labelled as daily play. Higher levels show
                    // "LV n" in style 7 while still above the player's level and in style 1 once
                    // reached; for example, level 30 against a level 25 player uses style 7.
                    if (zhuShous[i].kaifangMol.kaifang_dengji <= 1)
                    {
                        GUI.Label(new Rect(guiRes.rects[10].x + xx, guiRes.rects[10].y + yy, guiRes.rects[10].width, guiRes.rects[10].height), S._("日常玩法"), CommonText.str18leftStyles[0]);
                    }
                    else if (zhuShous[i].kaifangMol.kaifang_dengji > PlayerManager.player.iLevel)
                    {
                        GUI.Label(new Rect(guiRes.rects[10].x + xx, guiRes.rects[10].y + yy, guiRes.rects[10].width, guiRes.rects[10].height), "LV " + zhuShous[i].kaifangMol.kaifang_dengji, CommonText.str18leftStyles[7]);

                    }
                    else
                    {
                        GUI.Label(new Rect(guiRes.rects[10].x + xx, guiRes.rects[10].y + yy, guiRes.rects[10].width, guiRes.rects[10].height), "LV " + zhuShous[i].kaifangMol.kaifang_dengji, CommonText.str18leftStyles[1]);

                    }
                }
                else
                {
                    // Entries without a kaifangMol get only the daily play label and no go-to
                    // button.
                    GUI.Label(new Rect(guiRes.rects[10].x + xx, guiRes.rects[10].y + yy, guiRes.rects[10].width, guiRes.rects[10].height), S._("日常玩法"), CommonText.str18leftStyles[0]);
                }

            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // The event type is recorded before the focus and input checks, which may still reject the
        // event.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        
        // Event 0 closes the page without the click sound; event 1 plays the sound and does
        // nothing else.
        if (eventType!=0)
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
        }
        switch (eventType)
        {
            case 0:
                Control.guiManager.CloseGUI(GUIDef.GUI_HelperGrowGUI);
                break;
            case 1:
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    public int CurrentClickButton()
    {
        return 0; ;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }
}
