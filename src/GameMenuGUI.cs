/*
 * Shows a popup list of social menu entries as buttons in a vertically scrolling area and runs the
 * chosen entry. Init builds the layout and the Slide scroller from the GameMenuGUI layout, so it
 * has to run before Action, Draw or SetFoucs. A press outside the window closes it. A press on an
 * entry calls the callback or dispatches the parallel menu item code through GameMenuItem, then
 * closes the menu. Close also frees the layout textures.
 */
using System;
using UnityEngine;

public class GameMenuGUI : IGUI
{
    public delegate void OnCallBack(SocialMenuItem menu_item, int item_index, object obj);

    private GuiData guiData = null;
    private GUIResource guiRes = null;
    private Slide slide;
    private Vector2 pos;
    private short[] menu_items;
    private SocialMenuItem[] menu_item_names;
    private object obj;
    private OnCallBack call_back;
    private string titleStr;

    private GUIStyle button_sytle;

    #region 构造函数
    /// <summary>
    /// Each constructor sets only one of call_back and menu_items, so a click runs one of the two
    /// dispatch paths in DrawWindow.
    /// </summary>
    public GameMenuGUI(Vector2 pos, object obj, OnCallBack call_back, SocialMenuItem[] menu_item_names, string titleStr = null)
    {
        this.pos = pos;
        this.menu_item_names = menu_item_names;
        this.obj = obj;
        this.call_back = call_back;
        this.titleStr = titleStr;
    }

    /// <summary>
    /// menu_items needs an entry for every index of menu_item_names, since DrawWindow reads both
    /// arrays with the same index.
    /// </summary>
    public GameMenuGUI(Vector2 pos, object obj, short[] menu_items, SocialMenuItem[] menu_item_names, string titleStr = null)
    {
        this.pos = pos;
        this.menu_item_names = menu_item_names;
        this.obj = obj;
        this.menu_items = menu_items;
        this.titleStr = titleStr;
    }
    #endregion

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiRes = new GUIResource("GameMenuGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GameMenuGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // Replaces the centred origin with the requested position, clamped so the window stays on
        // screen: pos.x 1200 with width 200 on a 1280 screen gives 1080.
        guiData.x = Mathf.Min(pos.x, Screen.width - guiData.width);
        guiData.y = Mathf.Min(pos.y, Screen.height - guiData.height);

        button_sytle = new GUIStyle(CommonStyle.buttonStyle);
        button_sytle.normal.background = guiRes.images[1];
        button_sytle.active.background = guiRes.images[5];
        // The scroll area is rect 2 moved into screen space, and the scroll range is one row
        // height (rect 4) per entry.
        slide = new Slide(OffsetRect(guiRes.rects[2], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);
        slide.MaxLength = guiRes.rects[4].height * menu_item_names.Length;
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
    }

    public void Action()
    {
        if (guiData.isFocus && guiData.isShow)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // A press outside the window sets SceneManager.isTouchGUIButton, closes the menu
                // and returns before the slide update for this frame.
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
        GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
        DrawWindow(guiData.id);
        GUI.EndGroup();
    }

    public void DrawWindow(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 20);

        if (titleStr != null)
        {
            GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);
            MyGUI.Label(guiRes.rects[156], titleStr, CommonText.str20middleStyles[0], 1f);
        }

        GUI.BeginGroup(guiRes.rects[2]);
        // Button rects are in layout space, so subtracting rect 2's origin makes them relative to
        // the scroll group, and the slide position moves them vertically.
        float x = -1 * guiRes.rects[2].x;
        float y = slide.CurrSlidePos - guiRes.rects[2].y;

        for (int i = 0; i < menu_item_names.Length; i++)
        {
            // A press counts only when the slide also reports a click and the window has focus.
            if (MyGUI.Button(OffsetRect(guiRes.rects[1], x, y), SocialStaticInfo.SocialMenuItemNames[menu_item_names[i]], button_sytle) && slide.IsClick && guiData.isFocus)
            {
                if (call_back != null)
                    call_back(menu_item_names[i], i, obj);
                if (menu_items != null)
                    new GameMenuItem().Call(menu_items[i]);
                Control.guiManager.CloseGUI(this);
            }
            // Each entry sits one rect-4 height below the previous one.
            y += guiRes.rects[4].height;
        }
        GUI.EndGroup();
    }

    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType) { }

    public void SetFoucs(bool ok)
    {
        // Focus sets both the window state and whether the slide reacts to input.
        slide.Enable = guiData.isFocus = ok;
    }
}
