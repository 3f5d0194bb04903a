//@描述：社交简明面板，展示一种信息，如好友直接返回

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows a compact social panel that lists one category of players at a time, picked from a
/// one-column tag grid. SocialFilter describes each tag: the category, whether offline players are
/// listed, whether the robot image is drawn, and an optional callback for the extra-info cell. The
/// constructors build the filter list and a parallel tag-name array. Init must run before Open,
/// Draw, Action or SetFoucs, because it creates guiRes, guiData and the scroller. Each frame, Draw
/// picks the list for the selected tag and draws its rows. A row click passes the player to
/// onSelect and closes the panel, and scrolling past the loaded rows requests the next page of six.
/// </summary>
public class SocialFilter
{
    /// <summary>
    /// 显示的tag类型
    /// </summary>
    public SocialType base_type = SocialType.Friend;
    /// <summary>
    /// 显示的tag名字
    /// </summary>
    public string tag_name = string.Empty;
    /// <summary>
    /// 离线是否显示
    /// </summary>
    public bool show_offline = true;
    /// <summary>
    /// 是否显示机器人图片
    /// </summary>
    public bool show_robot = false;
    /// <summary>
    /// When set, DrawSocialList calls this instead of drawing the scene name or offline label,
    /// passing the row, this filter and the cell rect.
    /// </summary>
    public ShowExtraInfoDelegate onShowExtraInfo = null;
    public SocialFilter(SocialType base_type, string tag_name, bool show_offline = true, bool show_robot = false, ShowExtraInfoDelegate onShowExtraInfo = null)
    {
        this.base_type = base_type;
        this.tag_name = tag_name;
        this.show_offline = show_offline;
        this.show_robot = show_robot;
        this.onShowExtraInfo = onShowExtraInfo;
    }
}
/// <summary>
/// 展示社交简明面板，原来的社交面板显示信息太多了，所以需要简版的面板，
/// 简版的面板可以让玩家指定需要显示的分类，有效避免面板信息太多，
/// 另外，可以让玩家指定面板需要的版式和尺寸，方便更灵活化的使用面板用来达成不同的目标
/// </summary>
public class SocialMiniGUI : IGUI
{
    /// <summary>
    /// Default titles for the SocialType[] constructor; a type missing here makes that constructor
    /// throw KeyNotFoundException.
    /// </summary>
    public static Dictionary<SocialType, string> social_title = new Dictionary<SocialType, string>()
    {
        { SocialType.Friend, S._("好友") },
        { SocialType.Black, S._("黑名单") },
        { SocialType.Enemy, S._("仇人") },
        { SocialType.Contact, S._("联系") },
        { SocialType.Teammate, S._("队友") },
        { SocialType.Apply, S._("申请") },
        { SocialType.Nearby, S._("附近") },
    };

    /// <summary>
    /// 已加载数量，每个array的数量都不同
    /// </summary>
    private Dictionary<List<SocialBody>, int> already_load_counts = new Dictionary<List<SocialBody>, int>()
    {
        { SocialManager.Friends, 0 },
        { SocialManager.Blacks, 0 },
        { SocialManager.Enemies, 0 },
        { SocialManager.Contacts, 0 },
        { SocialManager.Teammates, 0 },
        { SocialManager.Applies, 0 },
    };
    /// <summary>
    /// 需要加载数量，就是服务器告诉我的数量
    /// </summary>
    private int need_load_count;
    /// <summary>
    /// 当前分页，每个array的分页不同
    /// </summary>
    private Dictionary<List<SocialBody>, byte> list_page_index = new Dictionary<List<SocialBody>, byte>()
    {
        { SocialManager.Friends, 0 },
        { SocialManager.Blacks, 0 },
        { SocialManager.Enemies, 0 },
        { SocialManager.Contacts, 0 },
        { SocialManager.Teammates, 0 },
        { SocialManager.Applies, 0 },
    };
    /// <summary>
    /// 注册的回调，从简明面板返回面板调用的面板管理器
    /// </summary>
    private OnSelectSocialBodyCallBack onSelect = null;

    /// <summary>
    /// Holds the show and focus flags and the clamped screen rect; it stays null until Init, which
    /// is why Draw checks it.
    /// </summary>
    GuiData guiData;
    GUIResource guiRes;
    /// <summary>
    /// Vertical scroller for the row list; its CurrSlidePos is added to every row's y.
    /// </summary>
    Slide slide;
    Vector2 pos;
    /// <summary>
    /// Nearby players, filled by reference in Open and refreshed only there.
    /// </summary>
    List<SocialBody> nears = new List<SocialBody>();

    /// <summary>
    /// Parallel to tag_names: grid index i selects filter i.
    /// </summary>
    List<SocialFilter> social_tag_filters;
    string[] tag_names;
    /// <summary>
    /// Starts at 0, so the first filter is shown first; at least one filter is needed, since
    /// WindowFunc indexes this list.
    /// </summary>
    int select_social_tag_index;
    /// <summary>
    /// Keeps the given filters in order and copies each tag_name into the grid labels.
    /// </summary>
    public SocialMiniGUI(Vector2 pos, OnSelectSocialBodyCallBack onSelect, params SocialFilter[] tag_filters)
    {
        this.pos = pos;
        this.social_tag_filters = new List<SocialFilter>();
        this.tag_names = new string[tag_filters.Length];
        for (int i = 0; i < tag_filters.Length; i++)
        {
            this.social_tag_filters.Add(tag_filters[i]);
            this.tag_names[i] = tag_filters[i].tag_name;
        }
        this.onSelect = onSelect;
    }
    /// <summary>
    /// Each pair gives a category and its custom title; show_offline stays true, show_robot false
    /// and no extra-info callback is set.
    /// </summary>
    public SocialMiniGUI(Vector2 pos, OnSelectSocialBodyCallBack onSelect, params KeyValuePair<SocialType, string>[] tags_to_show)
    {
        this.pos = pos;
        this.social_tag_filters = new List<SocialFilter>();
        this.tag_names = new string[tags_to_show.Length];
        for (int i = 0; i < tags_to_show.Length; i++)
        {
            SocialFilter filter = new SocialFilter(tags_to_show[i].Key, tags_to_show[i].Value);
            this.social_tag_filters.Add(filter);
            this.tag_names[i] = filter.tag_name;
        }
        this.onSelect = onSelect;
    }
    /// <summary>
    /// Titles come from social_title.
    /// </summary>
    public SocialMiniGUI(Vector2 pos, OnSelectSocialBodyCallBack onSelect, params SocialType[] tags_to_show)
    {
        this.pos = pos;
        this.social_tag_filters = new List<SocialFilter>();
        this.tag_names = new string[tags_to_show.Length];
        for (int i = 0; i < tags_to_show.Length; i++)
        {
            SocialFilter filter = new SocialFilter(tags_to_show[i], SocialMiniGUI.social_title[tags_to_show[i]]);
            this.social_tag_filters.Add(filter);
            this.tag_names[i] = filter.tag_name;
        }
        this.onSelect = onSelect;
    }

    /// <summary>
    /// Registers guiRes with the manager, so it must follow Init, which creates guiRes.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// Rect is a struct, so only the copy moves: (10,20) offset by (-5,30) returns (5,50).
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }
    public void Init()
    {
        guiRes = new GUIResource("SocialMiniGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_SocialMiniGUI;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // Keeps the panel's right and bottom edges on screen: pos.x 900, screen 1024, width 300
        // gives x 724; a smaller pos.x is kept.
        guiData.x = Mathf.Min(pos.x, Screen.width - guiData.width);
        guiData.y = Mathf.Min(pos.y, Screen.height - guiData.height);
        // The tag column grows by one rect height per filter, so a 40-high rect with 3 tags
        // becomes 120, one grid row each.
        guiRes.rects[45] = new Rect(guiRes.rects[45].x, guiRes.rects[45].y, guiRes.rects[45].width, guiRes.rects[45].height * this.social_tag_filters.Count);
        // The scroller gets the list rect shifted by the panel origin, in screen coordinates,
        // while drawing inside the group uses the unshifted rect.
        slide = new Slide(OffsetRect(guiRes.rects[46], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000);
    }

    public void Open()
    {
        guiData.isShow = true;
        // Requests counts that WindowFunc reads from CurrentSocialBodyCount as need_load_count.
        SocialManager.GetCount(true);
        SocialManager.CollectNears(ref nears);
    }

    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
    }

    /// <summary>
    /// Runs only while shown and focused; the early return skips the scroller update in the frame
    /// the panel closes.
    /// </summary>
    public void Action()
    {
        if (guiData.isShow && guiData.isFocus)
        {
            // A left click outside the panel rect closes the panel and sets
            // SceneManager.isTouchGUIButton.
            if (Control.inputManager.GetMouseButtonDown(0) && !(new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition)))
            {
                SceneManager.isTouchGUIButton = true;
                Control.guiManager.CloseGUI(this);
                return;
            }
            slide.Update();
        }
    }
    public void Draw()
    {
        if (guiData != null && guiData.isShow == true)
        {
            // The group makes every rect drawn in WindowFunc relative to the panel's top-left
            // corner.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    void WindowFunc(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 10);
        // Refreshed every frame for the selected category; it caps how many rows DrawSocialList
        // will request.
        need_load_count = SocialManager.CurrentSocialBodyCount[this.social_tag_filters[this.select_social_tag_index].base_type];
        switch (this.social_tag_filters[this.select_social_tag_index].base_type)
        {
            case SocialType.Friend:
                this.DrawSocialList(SocialManager.Friends);
                break;
            case SocialType.Nearby:
                this.DrawSocialList(nears);
                break;
            case SocialType.Enemy:
                this.DrawSocialList(SocialManager.Enemies);
                break;
            case SocialType.Contact:
                this.DrawSocialList(SocialManager.Contacts);
                break;
            case SocialType.Apply:
                this.DrawSocialList(SocialManager.Applies);
                break;
            case SocialType.Black:
                this.DrawSocialList(SocialManager.Blacks);
                break;
            case SocialType.Teammate:
                this.DrawSocialList(SocialManager.Teammates);
                break;
        }
        // Drawn after the list, so a new selection takes effect on the next frame.
        this.select_social_tag_index = MyGUI.SelectionGrid(guiRes.rects[45], this.select_social_tag_index, this.tag_names, 1, CommonStyle.buttonStyle40, CommonText.outLineColors[2]);
    }
    private void DrawSocialList(List<SocialBody> list)
    {
        // Returning before BeginGroup avoids leaving a group unclosed.
        if (list == null) return;
        int nCount = list.Count;
        GUI.BeginGroup(guiRes.rects[46]);
        // Row rects are in panel coordinates; subtracting the list origin maps them into this
        // group, and offSetY adds the scroll: row y 70, list y 60 and CurrSlidePos -30 give
        // 70-30-60 = -20.
        float offsetX = -guiRes.rects[46].x;
        float offSetY = slide.CurrSlidePos - guiRes.rects[46].y;
        for (int i = 0; i < list.Count; ++i)
        {
            // The break ends this row and all later ones, not just this one.
            if (!this.social_tag_filters[this.select_social_tag_index].show_offline && !list[i].online)
            {
                break;
            }
            if (this.social_tag_filters[this.select_social_tag_index].show_robot)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[37], offsetX, offSetY), guiRes.images[37]);
            }
            GUI.DrawTexture(OffsetRect(guiRes.rects[5], offsetX, offSetY), guiRes.images[5]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[9], offsetX, offSetY), guiRes.images[9]);
            // A profession of 0 or one past the icon table draws no icon; the VIP check below
            // works the same way.
            if ((list[i].profession > 0) && (list[i].profession < CommonIcon.ProfessorIcon.Length))
                GUI.DrawTexture(OffsetRect(guiRes.rects[3], offsetX, offSetY), CommonIcon.ProfessorIcon[list[i].profession]);
            MyGUI.Label(OffsetRect(guiRes.rects[32], offsetX, offSetY), list[i].name, CommonText.str18leftStyles[(int)TextColor.DEEP_YELLOW]);
            GUI.Label(OffsetRect(guiRes.rects[34], offsetX, offSetY), string.Format("Lv.{0}", list[i].level), CommonText.str18leftStyles[(int)TextColor.DEEP_YELLOW]);
            if (this.social_tag_filters[this.select_social_tag_index].onShowExtraInfo == null)
            {
                GUI.Label(OffsetRect(guiRes.rects[1], offsetX, offSetY), list[i].online ? list[i].scene_name : S._("角色不在线"), CommonText.str18rightStyles[(int)TextColor.GREEN]);
            }
            else
            {
                this.social_tag_filters[this.select_social_tag_index].onShowExtraInfo(list[i], this.social_tag_filters[this.select_social_tag_index], OffsetRect(guiRes.rects[1], offsetX, offSetY));
            }
            GUI.Label(OffsetRect(guiRes.rects[33], offsetX, offSetY), string.Format(S._("战力:{0}"), list[i].force), CommonText.str18leftStyles[(int)TextColor.DEEP_YELLOW]);
            if ((list[i].vip_level > 0) && (list[i].vip_level < CommonTexture2.VipIcon.Length))
                GUI.DrawTexture(OffsetRect(guiRes.rects[10], offsetX, offSetY), CommonTexture2.VipIcon[list[i].vip_level]);
            // The press counts only while focused and while slide.IsClick is true.
            if (GUI.Button(OffsetRect(guiRes.rects[5], offsetX, offSetY), string.Empty, CommonStyle.rectEmptyButtonStyle) && guiData.isFocus && slide.IsClick)
            {
                if (this.onSelect != null) this.onSelect(list[i], this.social_tag_filters[this.select_social_tag_index].base_type, this.social_tag_filters[this.select_social_tag_index].tag_name);
                // Closing returns at once so that no more rows are drawn after CloseGUI. The group
                // opened above is ended before returning.
                Control.guiManager.CloseGUI(this);
                GUI.EndGroup();
                return;
            }
            // Each row takes rects[2].height.
            offSetY += guiRes.rects[2].height;
        }
        // Scroll length uses the full list count, including rows the offline break did not draw.
        slide.MaxLength = (list.Count * guiRes.rects[2].height);
        // Lists with no entry in already_load_counts, such as nears, keep list.Count.
        if (already_load_counts.ContainsKey(list)) nCount = already_load_counts[list];
        // Asks for more once the visible bottom passes the loaded rows, the server count is not
        // reached and no request is pending: row 80 and 6 loaded give 480, and a window of 400 at
        // CurrSlidePos -100 gives 500 > 480.
        if (-slide.CurrSlidePos + guiRes.rects[46].height > (nCount * guiRes.rects[2].height) && nCount < need_load_count && SocialManager.CurrentGettingType == 0)
        {
            // The page index is read and then incremented, so pages go 0, 1, 2…; the count rises
            // by 6 at request time, which stops repeat requests until the user scrolls further.
            SocialManager.GetList(true, list_page_index[list]++, 6, (byte)this.social_tag_filters[this.select_social_tag_index].base_type);
            already_load_counts[list] += 6;
        }
        slide.DrawSlideBar(guiRes.rects[46], 10.0f);
        GUI.EndGroup();
    }

    /// <summary>
    /// The panel reports no clicked button.
    /// </summary>
    public int CurrentClickButton()
    {
        return -1;
    }
    /// <summary>
    /// Hint boxes are not used by this panel.
    /// </summary>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }
    public GuiData GetGUIData()
    {
        return guiData;
    }

    /// <summary>
    /// The panel ignores GUI events.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        return;
    }
    /// <summary>
    /// Focus and scroller input switch together; slide must exist, so Init comes first.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        slide.Enable = guiData.isFocus = ok;
    }
}
