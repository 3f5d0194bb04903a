/*
 * Shows one ranking activity as a child panel inside a PayActivityMainGUI: a background and title
 * image chosen by activity type, the time and rule text, the player's rank with a claim button,
 * and a scrollable list of reward tiers. The order of calls matters. InitRankActivityStr fills the
 * type-to-image maps that Init reads. Init builds the window data and the Slide and loads the
 * textures and reward icons. Open and Close toggle visibility, and Close frees what Init loaded.
 * Draw nests ShowWindow inside the parent's SonGUIRect, and Action advances the Slide only while
 * the panel is shown and focused.
 */
using System.Collections.Generic;
using UnityEngine;
public class RankActivityGUI : IGUI
{
    GUIResource guiRes;
    GuiData guiData;
    Slide slide;

    PayActivityMainGUI pam;
    RankActivity rank_activity;

    /// <summary>
    /// Keyed by rank_activity.type; Init loads the mapped texture into showTex, and a type without
    /// an entry falls back to drawing the activity name as text.
    /// </summary>
    private Dictionary<short, string> allRankActivityStr = new Dictionary<short, string>();    //所有的活动对应其图片字符
    /// <summary>
    /// Same keys, mapped to the background loaded into showBG; an unmapped type keeps the
    /// resource's own background image.
    /// </summary>
    private Dictionary<short, string> allRankActivityBgStr = new Dictionary<short, string>();
    /// <summary>
    /// These fields are static, so the offset is shared by every instance, and a panel built with a
    /// null parent keeps whatever the last constructor stored (0 before any).
    /// </summary>
    private static int TEMP_X;
    private static int TEMP_Y;

    private Texture2D showTex;
    private Texture2D showBG;

    public RankActivityGUI( RankActivity rank_activity, PayActivityMainGUI _pam )
    {
        this.rank_activity = rank_activity;

        pam = _pam;

        // The offset is the parent window origin plus the child area's position in it. For
        // example, a parent at x 100 with SonGUIRect.x 20 gives TEMP_X 120, which Init adds to the
        // Slide's rectangle.
        if (pam != null)
        {
            //计算偏移量
            TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
            TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        }


    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so this can run only once per instance. Types 56
    /// and 57 have no entry and use the fallbacks in ShowWindow.
    /// </summary>
    public void InitRankActivityStr() 
    {
        allRankActivityStr.Add(50, "ui_zhanlidiantan");//战力巅峰
        allRankActivityStr.Add(51, "ui_wangmingchongji");//王铭冲击
        allRankActivityStr.Add(52, "ui_zhuangbiejinsai");//庄裴竞赛
        allRankActivityStr.Add(53, "ui_yingzaishengchon");//鹰仔升冲
        allRankActivityStr.Add(54, "ui_Weiwangshentan");//威望深探
        allRankActivityStr.Add(55, "ui_wangzheguishu");//王者归术
        allRankActivityStr.Add(58, "ui_leirenlingdi");//雷刃领地
        allRankActivityStr.Add(59, "ui_tulongjuming");//屠龙聚名
        allRankActivityStr.Add(60, "ui_yongwushenhua"); //勇武神话

        allRankActivityBgStr.Add(50, "ui_ditu104");
        allRankActivityBgStr.Add(51, "ui_ditu104");
        allRankActivityBgStr.Add(52, "ui_ditu104");
        allRankActivityBgStr.Add(53, "ui_ditu105");
        allRankActivityBgStr.Add(54, "ui_ditu103");
        allRankActivityBgStr.Add(55, "ui_ditu105");
        allRankActivityBgStr.Add(58, "ui_ditu102");
        allRankActivityBgStr.Add(59, "ui_ditu102");
        allRankActivityBgStr.Add(60, "ui_ditu104");
    }

    public void Init()
    {
        guiRes = new GUIResource("RankActivityGUI", true, 0, 0);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_RankActivityGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // Only the Slide's input rectangle is shifted by the parent offset; drawing uses the
        // unshifted rects because Draw and ShowWindow nest groups instead.
        slide = new Slide(OffsetRect(guiRes.rects[38], TEMP_X, TEMP_Y), Control.inputManager);

        string str;
        // Reads the maps filled by InitRankActivityStr; without that call both lookups miss and
        // both textures stay null.
        if (allRankActivityStr.TryGetValue(rank_activity.type, out str))
        {
            showTex = Resource.LoadUI("" + str, typeof(Texture2D)) as Texture2D;
        }

        string strBg;
        if (allRankActivityBgStr.TryGetValue(rank_activity.type, out strBg))
        {
            showBG = Resource.LoadUI("" + strBg, typeof(Texture2D)) as Texture2D;
        }

        if (rank_activity != null && rank_activity.reward != null)
        {
            for (int i = 0; i < rank_activity.reward.Count; i++)
            {
                //设置物品图标
                for (int j = 0; j < rank_activity.reward[i].rewards.Count; j++)
                {
                    // An icon already set is kept. Only entries with id above 128 get one loaded
                    // here, and Close uses the same id test when freeing, so load and free stay
                    // paired.
                    if (rank_activity.reward[i].rewards[j].texIcon == null)
                    {
                        if (rank_activity.reward[i].rewards[j].id > 128)
                        {
                            rank_activity.reward[i].rewards[j].texIcon = Resource.GetIcon(rank_activity.reward[i].rewards[j].strIcon, 1, 1, false, false);
                        }
                    }
                }
            }
        }
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;

        // Frees by strIcon every set icon whose id is above 128, mirroring the load condition in
        // Init; texIcon itself is left assigned.
        if (rank_activity != null && rank_activity.reward != null)
        {
            for (int i = 0; i < rank_activity.reward.Count; i++)
            {
                for (int j = 0; j < rank_activity.reward[i].rewards.Count; j++)
                {
                    if (rank_activity.reward[i].rewards[j].texIcon != null && rank_activity.reward[i].rewards[j].id > 128)
                    {
                        Resource.FreeIcon(rank_activity.reward[i].rewards[j].strIcon);
                    }
                }
            }
        }

        // The maps are released here, so the type lookups in Init only work between
        // InitRankActivityStr and Close.
        allRankActivityStr.Clear();
        allRankActivityStr = null;
        allRankActivityBgStr.Clear();
        allRankActivityBgStr = null;
        // The textures are released with Resources.UnloadAsset, and the fields are nulled so any
        // later draw falls back to the default images.
        if (showTex != null)
        {
            Resources.UnloadAsset(showTex);
            showTex = null;
        }
        //背景
        if (showBG != null)
        {
            Resources.UnloadAsset(showBG);
            showBG = null;
        }
    }

    public void Action()
    {
        // Scroll input is processed only while the panel is visible and has focus.
        if (guiData.isShow && guiData.isFocus)
        {
            slide.Update();
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            // Without a parent nothing is drawn, since every rect is laid out relative to the
            // parent's SonGUIRect.
            if (pam != null)
            {
                GUI.BeginGroup(pam.SonGUIRect);

                ShowWindow();
                GUI.EndGroup();
            }


        }
    }

    void ShowWindow()
    {
        //背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[5], guiRes.images[5], 50);
        // An activity-specific background replaces the resource's default one when Init found a
        // mapping for the type.
        if (showBG !=null )
        {
            Graphics.DrawTextureWithPixBorder(guiRes.rects[1], showBG, 30);
        }
        else
        {
            Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 30);
        }
        //旁边的图片
        if (showTex != null)
        {
            GUI.DrawTexture(guiRes.rects[9], showTex);
        }
        else
        {
            // With no title image for the type, the activity name is written in its place.
            MyGUI.Label(guiRes.rects[9], rank_activity.name, CommonText.str30middleStyles[5]);
        }

        MyGUI.Label(guiRes.rects[15], string.Format(S._("活动时间：{0}\n领取时间：{1}\n活动规则：{2}"), rank_activity.time, rank_activity.collectTime, rank_activity.rule), CommonText.str20leftStyles[0], 1f, Color.black);

        MyGUI.Label(guiRes.rects[65], S._("活动奖励："), CommonText.str28leftStyles[4]);
        // The claim button is live in one case only: the player is ranked, has not collected
        // (collected_reward 0) and has a rank within maxRankDecide. For example, rank 7 with
        // maxRankDecide 10 gets a clickable button, while rank 12 gets a greyed one.
        if (rank_activity.player_rank == -1)
        {
            MyGUI.Label(guiRes.rects[8], S._("您未上榜,请继续努力"), CommonText.str24middleStyles[10]);
            Graphics.DrawGrayTexture(guiRes.rects[36], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[36], S._("领取"), CommonText.str24middleStyles[10]);
        }
        else
        {
            MyGUI.Label(guiRes.rects[8], string.Format(S._("您的排名：{0}"), rank_activity.player_rank), CommonText.str24middleStyles[0]);
            if (rank_activity.collected_reward == 0)
            {
                if (rank_activity.player_rank <= rank_activity.maxRankDecide)
                {
                    if (MyGUI.Button(guiRes.rects[36], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        // The request goes through RankManager with the activity id; the button
                        // stays live until collected_reward on rank_activity changes.
                        RankManager.CollectActivityReward(true, rank_activity.id);
                    }
                }
                else
                {
                    Graphics.DrawGrayTexture(guiRes.rects[36], CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(guiRes.rects[36], S._("领取"), CommonText.str24middleStyles[10]);
                }
            }
            else if (rank_activity.collected_reward == 1)
            {
                // collected_reward 1 shows the collected label; any value other than 0 or 1 falls
                // to the grey default.
                Graphics.DrawGrayTexture(guiRes.rects[36], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[36], S._("已领取"), CommonText.str24middleStyles[10]);

            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[36], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[36], S._("领取"), CommonText.str24middleStyles[10]);
            }
        }

        // Rects are in window coordinates but drawn inside the rects[38] group, so subtracting the
        // group origin makes them group-local, and the slide position scrolls them. For example,
        // group y 200, tier rect y 210 and slide 0 put the tier at 10.
        float x = -guiRes.rects[38].x;
        float y = slide.CurrSlidePos - guiRes.rects[38].y;
        GUI.BeginGroup(guiRes.rects[38]);
        for (int i = 0; i < rank_activity.reward.Count; i++)
        {
            Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[14], x, y), guiRes.images[14], 30);
            RankReward item = rank_activity.reward[i];
            // A tier is drawn as a range only when it spans more than one rank; for example min 4
            // and max 4 shows only "4", while min 4 and max 5 shows "4-5".
            if (item.max_rank > item.min_rank)
            {
                MyGUI.Label(OffsetRect(guiRes.rects[2], x, y), string.Format(S._("第{0}-{1}名"), item.min_rank, item.max_rank), CommonText.str20leftStyles[0]);
            }
            else
            {
                MyGUI.Label(OffsetRect(guiRes.rects[2], x, y), string.Format(S._("第{0}名"), item.min_rank), CommonText.str20leftStyles[0]);
            }

            // Reward icons run left to right within a tier, each one advancing by rects[6].width.
            float newX = -guiRes.rects[40].x;
            for (int j = 0; j < item.rewards.Count; j++)
            {
                Graphics.DrawRewardInfo(OffsetRect(guiRes.rects[55], newX, y), item.rewards[j]);

                //判断点击到物品，弹出查看物品
                if (slide.IsClick && GUI.Button(OffsetRect(guiRes.rects[55], newX, y), "", CommonStyle.rectEmptyButtonStyle))
                {
                    Control.packageManager.ViewReward(item.rewards[j]);
                }

                newX += guiRes.rects[6].width;
            }
            y += guiRes.rects[40].height;
        }
        // The scrollable length is one rects[40] row per tier; for example, 3 tiers with a row
        // height of 100 give 300.
        slide.MaxLength = guiRes.rects[40].height * rank_activity.reward.Count;
        //内容滑动栏
        slide.DrawSlideBar(guiRes.rects[38], 5);
        GUI.EndGroup();
        //点击活动说明弹出提示界面
        GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
        // The rule icon raises its event through GUIEvent, which opens the explanation window.
        if (GUI.Button(guiRes.rects[29], "", CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent((int)ButtonName.ACTIVITY_RULEEXPLAIN);
        }
    }

    /// <summary>
    /// x、y的偏移量
    /// </summary>
    private Rect OffsetRect(Rect rc, float x, float y)
    {
        // Rect is a struct, so only the local copy moves; for example, (10,20) offset by -5 and 3
        // returns (5,23).
        rc.x = rc.x + x;
        rc.y = rc.y + y;
        return rc;
    }

    #region IGUI成员

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        // Only the rule-explain event is handled: it opens an ExplainGUI with rank_activity.desc,
        // and any other event is ignored.
        switch (eventType)
        {
            case (int)ButtonName.ACTIVITY_RULEEXPLAIN:
                {
                    Control.guiManager.OpenGUI(new ExplainGUI(rank_activity.desc, S._("活动说明"), 1.0f));
                    break;
                }
        }

    }

    public void SetFoucs(bool ok)
    {
        // Focus gates Action, so an unfocused panel still draws but does not scroll.
        guiData.isFocus = ok;
    }

    #endregion
}
