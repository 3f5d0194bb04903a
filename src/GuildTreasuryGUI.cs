/*
 * Shows the guild treasury window: coin stocks, a scrollable list of treasury items, a scrollable
 * 24-hour log and a lottery button that is only live while draws remain and the cost fits the
 * player's iGongHuiGX. Init must run first, since it builds guiRes, guiData and both Slide
 * scrollers. Open requests treasury data from GuildManager and shows the window. Draw then reads
 * GuildManager's static lists and values on every call, so the view follows that data as it
 * changes. Action scrolls both lists and closes on an outside click; Close hides the window and
 * frees the resource and the item icons.
 */
using System;
using UnityEngine;

public class GuildTreasuryGUI : IGUI 
{
    #region field
    private GuiData guiData;
    private GUIResource guiRes = null;

    /// <summary>
    /// Scrolls the item list drawn in rects[27]; its CurrSlidePos shifts every row, and its
    /// MaxLength is reset on each draw from the item count.
    /// </summary>
    private Slide slide;
    /// <summary>
    /// Scrolls the log area in rects[31]; its length is measured from the heights of the log
    /// entries as they are laid out in WindowFunc.
    /// </summary>
    private Slide slide_log;
    #endregion    
    
    #region constructor
    public GuildTreasuryGUI() {
    }  

    /// <summary>
    /// guiRes is only assigned in Init, so this registers a real resource only after Init has run.
    /// </summary>
    public void SetGUIResourceList() {       
        Control.guiManager.guiResources.Add(guiRes);
    }
    #endregion

    #region method
    public void Init() {   
        {
            guiRes = new GUIResource("GuildTreasuryGUI", true, -1, -1);

            guiData = new GuiData();
            guiData.isShow = false;
            guiData.id = (int)EnumGuiId.GuildTreasuryGUI;
            guiData.x = guiRes.ox;
            guiData.y = guiRes.oy;
            guiData.width = guiRes.width;
            guiData.height = guiRes.height;     

            // Each Slide gets screen coordinates (resource rect plus window origin), while drawing
            // uses window-relative rects; rects[27] at (20,100) with the window at (300,50) gives
            // a slide rect at (320,150).
            slide = new Slide(OffsetRect(guiRes.rects[27], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);

            slide_log = new Slide(OffsetRect(guiRes.rects[31], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
        }
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the entry in guiRes.rects is left unchanged; the
    /// shifted copy is returned.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y) {
        src.x += x;
        src.y += y;
        return src;
    }
    
    public void Open() {     
        { 
            // Draw shows the empty-list labels until GuildTreasuryItems or GuildTreasuryLogs have
            // entries, so the window can be shown before the data arrives.
            GuildManager.GetGuildTreasuryData(true, null);                     
            
            guiData.isShow = true;
        }
    }

    public void Close() {
        guiData.isShow = false;

        guiRes.Free();

        // FreeIcon is called on every treasury item; Draw only draws an item's Icon when it tests
        // true.
        for (int i = 0; i < GuildManager.GuildTreasuryItems.Count; i++)
        {
            GuildManager.GuildTreasuryItems[i].FreeIcon();
        }
    }
    
    public void Action() {
        // Scrolling and the outside-click test run only while the window is both shown and
        // focused.
        if (!guiData.isFocus || !guiData.isShow)
            return;

        slide.Update();
        slide_log.Update();

        if (Control.inputManager.GetMouseButtonDown(0) && guiData.isFocus) {
            Rect rFullScreen = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);
            // The window rectangle is compared with the scaled mouse position; clicks inside are
            // left for the buttons drawn in WindowFunc.
            if (!rFullScreen.Contains(Control.inputManager.ScaledScreenMousePosition))
            { 
                Control.guiManager.CloseGUI(this); 
            }
        }
    }
    
    public void Draw() {        
        if (guiData != null && guiData.isShow) {
            // Everything drawn in WindowFunc is relative to this group, so guiRes.rects hold
            // positions relative to the window origin.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));

            WindowFunc(guiData.id);

            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws the frame, title and coin stocks, then the item list, the log list, the rare-item rate
    /// and the lottery controls, in that order, so later parts sit on top of earlier ones.
    /// </summary>
    private void WindowFunc(int id) {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[44], guiRes.images[44], 10);

        GUI.DrawTexture(guiRes.rects[45], guiRes.images[45]);

        MyGUI.Label(guiRes.rects[103], S._("公会宝库"), CommonText.str30middleStyles[0]);

        GUI.Label(guiRes.rects[3], S._("公会银币库存："), CommonText.str20rightStyles[0]);
        GUI.Label(guiRes.rects[4], S._("公会金币库存："), CommonText.str20rightStyles[0]);
        
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
        GUI.DrawTexture(guiRes.rects[16], guiRes.images[7]);
        
        GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);

        // Coin values appear only once PlayerGuild is set; until then only their captions are
        // drawn.
        if (GuildManager.PlayerGuild != null)
        {
            GUI.Label(guiRes.rects[17], GuildManager.PlayerGuild.gold_coin_num.ToString(), CommonText.str20middleStyles[5]);
            GUI.Label(guiRes.rects[5], GuildManager.PlayerGuild.silver_coin_num.ToString(), CommonText.str20middleStyles[5]);        
        }
        
        //绘制列表     
        Graphics.DrawTextureWithPixBorder(guiRes.rects[54], guiRes.images[54], 10);
        
        Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[54], 10);
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[10], guiRes.images[54], 10);

        //绘制游戏道具
        if (GuildManager.GuildTreasuryItems.Count > 0) {          
            GUI.BeginGroup(guiRes.rects[27]);

                // Inside the group the origin is rects[27]'s corner, so its position is subtracted
                // from each row rect and the scroll offset is added; with rects[27].y = 200,
                // rects[9].y = 200 and CurrSlidePos = -60, beginY is -260 and the first row lands
                // at y = -60.
                float beginX = -guiRes.rects[27].x;
                float beginY = slide.CurrSlidePos - guiRes.rects[27].y;

                for (int i = 0; i < GuildManager.GuildTreasuryItems.Count; i++) {
                    Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[9], beginX, beginY), guiRes.images[9], 10);
                    GUI.DrawTexture(OffsetRect(guiRes.rects[13], beginX, beginY), guiRes.images[13]);

                    // quality indexes both the text style array and PropsColorBGSquare, so it must
                    // lie within both arrays.
                    MyGUI.Label(OffsetRect(guiRes.rects[23], beginX, beginY), GuildManager.GuildTreasuryItems[i].name, CommonText.str20middleStyles[(int)GuildManager.GuildTreasuryItems[i].quality]);
                    GUI.DrawTexture(OffsetRect(guiRes.rects[22], beginX, beginY), CommonTexture2.PropsColorBGSquare[(int)GuildManager.GuildTreasuryItems[i].quality]);
                    if (GuildManager.GuildTreasuryItems[i].Icon) {
                        GUI.DrawTexture(OffsetRect(guiRes.rects[22], beginX, beginY), GuildManager.GuildTreasuryItems[i].Icon);
                    }                   
                    MyGUI.Label(OffsetRect(guiRes.rects[24], beginX, beginY), GuildManager.GuildTreasuryItems[i].num.ToString(), CommonText.str18rightStyles[0]);

                    // rare_flag 2 gets the rare label in color 7; any other value gets the common
                    // label in color 1.
                    if (GuildManager.GuildTreasuryItems[i].rare_flag == 2)
                    {
                        GUI.Label(OffsetRect(guiRes.rects[25], beginX, beginY), string.Format(S._("评级：<color={0}>稀有</color>"), CommonText.strTextColors[7]), CommonText.str18middleStyles[16]);
                    }
                    else { 
                        GUI.Label(OffsetRect(guiRes.rects[25], beginX, beginY), string.Format(S._("评级：<color={0}>普通</color>"), CommonText.strTextColors[1]), CommonText.str18middleStyles[16]);
                    }


                    // Because of the && order, GUI.Button is only evaluated while slide.IsClick is
                    // true.
                    if (slide.IsClick && GUI.Button(OffsetRect(guiRes.rects[9], beginX, beginY), string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, GuildManager.GuildTreasuryItems[i].id);
                    }

                    // Rows are spaced by rects[26].height rather than by the row rect rects[9],
                    // and that same pitch sets MaxLength below.
                    beginY += guiRes.rects[26].height;                   
                }

                // MaxLength is recomputed on each draw: 5 items with a pitch of 80 give 400.
                slide.MaxLength = guiRes.rects[26].height * GuildManager.GuildTreasuryItems.Count;
                slide.DrawSlideBar(guiRes.rects[27], 10);

            GUI.EndGroup();
        }
        else {
            GUI.Label(guiRes.rects[27], S._("当前宝库中没有宝物!"), CommonText.str22middleStyles[10]);       
        }

        //绘制宝库界置信息
        GUI.Label(guiRes.rects[30], S._("宝库24小时日志"), CommonText.str22middleStyles[0]);

        if (GuildManager.GuildTreasuryLogs.Count > 0)
        {
            GUI.BeginGroup(guiRes.rects[31]);

            // y is where the next entry starts and cy is where the current one ends, both in group
            // coordinates and starting at the scroll position.
            float y = slide_log.CurrSlidePos, cy = slide_log.CurrSlidePos;
            MessageView mv;
            // y grows by mv.maxHeight in the loop increment, which runs even for entries skipped
            // by continue, so y ends at the scroll position plus the height of all entries.
            for (int i = 0; i < GuildManager.GuildTreasuryLogs.Count; y += mv.maxHeight, i++)
            {
                // View is called for every entry, drawn or not, because each one's height is
                // needed to place the next.
                mv = GuildManager.GuildTreasuryLogs[i].View(guiRes.rects[31].width);

                cy += mv.maxHeight;

                // Entries ending above the top or starting below the area's height are skipped, so
                // only entries overlapping the visible area are drawn.
                if (cy < 0) continue;

                if (y > guiRes.rects[31].height) continue;
                mv.Draw(0, y, slide.IsClick);
            }

            // While MaxLength is still 0 the slider is moved to the bottom using the summed
            // height; afterwards only the length is updated. For example, three entries of 40 give
            // 120.
            if (slide_log.MaxLength == 0) {
                slide_log.MoveToBottom(y-slide_log.CurrSlidePos);                
            }
            else
            {
                slide_log.MaxLength = y - slide_log.CurrSlidePos;
            }                        
            
            slide_log.DrawSlideBar(guiRes.rects[31], 10);

            GUI.EndGroup();
        }
        else
        {
            GUI.Label(guiRes.rects[31], S._("没有日志信息!"), CommonText.str22middleStyles[10]);
        }


        // The rate is formatted with {0:0%}, so 0.15 shows as 15%.
        GUI.Label(guiRes.rects[12], string.Format(S._("抽到<color={0}>稀有物品</color>概率："), CommonText.strTextColors[7]) + string.Format("{0:0%}", GuildManager.RateToDrawRareItem), CommonText.str18leftStyles[0]);


        // canDrawLottery starts true and either check below clears it: no draws left, or a cost
        // above the player's iGongHuiGX.
        bool canDrawLottery = true;
        if (GuildManager.TreasuryDrawLotteryTimes > 0)
        {
            GUI.Label(guiRes.rects[18], S._("剩余次数：") + GuildManager.TreasuryDrawLotteryTimes.ToString(), CommonText.str18leftStyles[0]);            
        }
        else {
            GUI.Label(guiRes.rects[18], S._("剩余次数：") + string.Format("<color={0}>{1}</color>", CommonText.strTextColors[7], GuildManager.TreasuryDrawLotteryTimes.ToString()), CommonText.str18leftStyles[0]); 

            canDrawLottery = false;
        }

        GUI.DrawTexture(guiRes.rects[1], guiRes.images[7]);

        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);

        // The label always shows cost/owned; only the style index changes, and a cost equal to the
        // amount owned still allows the draw.
        if (GuildManager.DrawLotteryCostContributionValue > PlayerManager.player.iGongHuiGX)
        {
            GUI.Label(guiRes.rects[51], string.Format("{0}/{1}", GuildManager.DrawLotteryCostContributionValue, PlayerManager.player.iGongHuiGX), CommonText.str18middleStyles[7]);

            canDrawLottery = false;
        }
        else
        {
            GUI.Label(guiRes.rects[51], string.Format("{0}/{1}", GuildManager.DrawLotteryCostContributionValue, PlayerManager.player.iGongHuiGX), CommonText.str18middleStyles[5]);            
        }

        if (canDrawLottery)
        {
            // A live button first opens a confirmation; the draw happens only through
            // LotteryEvent.ProcessOK.
            if (MyGUI.Button(guiRes.rects[20], S._("抽奖"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("您确定花费<color=yellow>{0}公会贡献</color>\n进行宝库抽奖?"),GuildManager.DrawLotteryCostContributionValue), new LotteryEvent()));
            }
        }
        else {

            // Disabled state: a grayed texture with a plain label, and an invisible button over it
            // that shows the reason on click.
            Graphics.DrawGrayTexture(guiRes.rects[20], CommonStyle.buttonStyle.normal.background);

            MyGUI.Label(guiRes.rects[20], S._("抽奖"), CommonText.str24middleStyles[10]);

            if (MyGUI.Button(guiRes.rects[20], string.Empty, GUIStyle.none, default(Color)))
            {
                // The draw count is tested first, so when both checks fail only the no-draws tip
                // appears.
                if (GuildManager.TreasuryDrawLotteryTimes < 1)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您的抽取次数已用完，请明日再来！"), Color.red, false));
                }
                else if (GuildManager.DrawLotteryCostContributionValue > PlayerManager.player.iGongHuiGX)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您的公会贡献不足"), Color.red, false));
                }
            }  
        }       
    }   

    public int CurrentClickButton() {
       return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) {
       
    }

    public GuiData GetGUIData() {
        return guiData;
    }

    public void GUIEvent(int eventType) {

    }

    public void SetFoucs(bool ok) {
        // The focus flag is passed to both sliders' Enable along with guiData.isFocus.
        slide_log.Enable = slide.Enable = guiData.isFocus = ok;
    }
    #endregion

    /// <summary>
    /// Receives the answer to the QuestionGUI opened by the lottery button.
    /// </summary>
    class LotteryEvent : IGUIEvent
    {

        #region IGUIEvent Members

        public void ProcessOK()
        {
            // OK sends the draw request and then closes the question window by its id; cancel only
            // closes it.
            GuildManager.DrawLottery(true, null);

            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        #endregion
    }
}
