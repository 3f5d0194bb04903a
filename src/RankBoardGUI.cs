/*
 * Shows the leaderboard window: a two-level menu of boards and sub-boards, a scrollable list of
 * ranked rows for the selected sub-board, and the player's own rank. Open asks RankManager for the
 * boards, and Action builds the menu lazily once RankManager.AllRankBoards has entries. The nested
 * event class writes clicked choices into select_rank_board and select_sub_rank_board, which
 * WindowFunc reads and defaults. Row data comes from RankManager.AllRankDatas, keyed by sub-board
 * id, and is requested when absent. Clicking a row opens a context menu whose choice
 * OnMenuCallBack turns into a player or social action.
 */
using System.Collections.Generic;
using UnityEngine;
public class RankBoardGUI : IGUI
{
    GuiData guiData;
    GUIResource guiRes;
    Slide slide_items;

    /// <summary>
    /// This selection is shared with RankTwoLevelBtnEvent. WindowFunc sets it to the first board
    /// and first sub-board while it is null, and Close does not reset it.
    /// </summary>
    RankBoard select_rank_board;
    SubRankBoard select_sub_rank_board;

    #region 绘制二级菜单
    /// <summary>
    /// Built in Action once boards exist, then freed and nulled in Close, so the next Action after
    /// reopening rebuilds it from the current boards.
    /// </summary>
    private DrawTwoLevelBtnList drawTwoLevelBtnList = null;
    //实现排行榜（二级菜单）绘制事件接口
    class RankTwoLevelBtnEvent : ITwoLevelBtnEvent
    {
        RankBoardGUI gui;
        public RankTwoLevelBtnEvent(RankBoardGUI gui)
        {
            this.gui = gui;
        }
        /// <summary>
        /// First-level ids are the board's index in RankManager.AllRankBoards, as assigned in
        /// Action. Choosing a board selects its first sub-board; a board with no sub-boards leaves
        /// the previous sub-board selection unchanged.
        /// </summary>
        public void ClickFirstLevelBtn(int iFirstLevelBtnID)
        {
            //检验数据
            if (iFirstLevelBtnID < 0 || iFirstLevelBtnID > RankManager.AllRankBoards.Count)
            {
               return;
            }

            gui.select_rank_board = RankManager.AllRankBoards[iFirstLevelBtnID];
            if (gui.select_rank_board.sub_rank_boards.Count > 0)
            {
                gui.select_sub_rank_board = gui.select_rank_board.sub_rank_boards[0];
            }
        }
        /// <summary>
        /// Second-level ids are sub-board ids, the keys Action puts in dicSecondLevelBtn. When Find
        /// matches none, the selection becomes null and WindowFunc falls back to the board's first
        /// sub-board on the next draw.
        /// </summary>
        public void ClickSecondLevelBtn(int iFirstLevelBtnID, int iSecondLevelBtnID)
        {
            //检验数据
            if (iFirstLevelBtnID < 0 || iFirstLevelBtnID > RankManager.AllRankBoards.Count)
            {
                return;
            }

            gui.select_rank_board = RankManager.AllRankBoards[iFirstLevelBtnID];
            if (gui.select_rank_board.sub_rank_boards.Count > 0)
            {
                gui.select_sub_rank_board = gui.select_rank_board.sub_rank_boards.Find((item) =>
                {
                    return item.id == iSecondLevelBtnID;
                });
            }
        }
    }
    #endregion 
    
    public RankBoardGUI()
    {

    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiRes = new GUIResource("RankBoardGUI", true, -1, -1);//排行榜界面资源
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_RankBoardGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The Slide's input area is the list rect moved by the window position, because drawing
        // happens inside the window group with local rects.
        slide_items = new Slide(OffsetRect(guiRes.rects[26], guiData.x, guiData.y), Control.inputManager);
    }

    public void Open()
    {
        guiData.isShow = true;
        // Requests the board list; the menu cannot be built until RankManager.AllRankBoards is
        // filled.
        RankManager.InitRankBoards(true);
    }

    public void Close()
    {
        guiData.isShow = false;

        // Frees the resource and the menu; nulling the menu makes Action rebuild it after
        // reopening.
        guiRes.Free();

        if (drawTwoLevelBtnList != null)
        {
            drawTwoLevelBtnList.Free();
            drawTwoLevelBtnList = null;
        }
    }

    public void Action()
    {
        // Without focus, neither scrolling nor the menu is updated.
        if (!guiData.isFocus) return;

        slide_items.Update();

        #region 构建二级菜单数据
        // Built once: each board becomes a first-level button with its list index as id and its
        // sub-boards keyed by sub-board id. Dictionary.Add throws if two sub-boards of one board
        // share an id.
        if (drawTwoLevelBtnList == null)
        {
            if (RankManager.AllRankBoards.Count > 0)
            {
                List<TwoLevelBtn> listTwoLevelBtn = new List<TwoLevelBtn>();
                for (int i = 0; i < RankManager.AllRankBoards.Count; ++i)
                {
                    RankBoard firstLevelBtn = RankManager.AllRankBoards[i];
                    TwoLevelBtn newTwoLevelBtn = new TwoLevelBtn();
                    newTwoLevelBtn.dicSecondLevelBtn = new Dictionary<int, string>();
                    for (int j = 0; j < firstLevelBtn.sub_rank_boards.Count; ++j)
                    {
                        newTwoLevelBtn.dicSecondLevelBtn.Add(firstLevelBtn.sub_rank_boards[j].id, firstLevelBtn.sub_rank_boards[j].name);
                    }
                    newTwoLevelBtn.iFirstLevelID = i;
                    newTwoLevelBtn.strFirstLevelName = firstLevelBtn.name;
                    listTwoLevelBtn.Add(newTwoLevelBtn);
                }
                drawTwoLevelBtnList = new DrawTwoLevelBtnList(this, guiRes.rects[6], guiRes.rects[3], new RankTwoLevelBtnEvent(this), listTwoLevelBtn, isAutoRunSonBtnEvent: false);
            }
            else
            {
                // With no boards yet, the rest of Action waits for a later frame.
                return;
            }
        }
        #endregion
        drawTwoLevelBtnList.Action();

        if (Input.GetKeyUp(KeyCode.T))
        {
            RankManager.InitRankActivity(true);
        }
        if (Input.GetKeyUp(KeyCode.L))
        {
            RankManager.CollectActivityReward(true, 1000001);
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

    private void WindowFunc(int id)
    {
        if (GUI.Button(guiRes.rects[38], "", CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)ButtonName.RANKBOARD_CLOSE);
        }
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 20);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[15], 20);
        MyGUI.Label(guiRes.rects[65], S._("排行榜"), CommonText.str30leftStyles[0]);
        // Until Action builds the menu, only the frame, the title and the return button are drawn.
        if (drawTwoLevelBtnList == null)
        {
            return;
        }

        drawTwoLevelBtnList.Draw();

        // The default selection when nothing has been clicked is the first board, then its first
        // sub-board.
        if (select_rank_board == null && RankManager.AllRankBoards.Count > 0)
        {
            select_rank_board = RankManager.AllRankBoards[0];
        }
        if (select_sub_rank_board == null && select_rank_board != null && select_rank_board.sub_rank_boards.Count > 0)
        {
            select_sub_rank_board = select_rank_board.sub_rank_boards[0];
        }

        if (select_sub_rank_board == null)
        {
            return;
        }

        //绘制标题名
        GUI.Label(guiRes.rects[75], select_sub_rank_board.col_names[0], CommonText.str22middleStyles[0]);
        // Four column titles are read, so col_names needs at least four entries; col_names[3] also
        // labels the player's own value below the list.
        GUI.Label(guiRes.rects[19], select_sub_rank_board.col_names[1], CommonText.str22middleStyles[0]);
        GUI.Label(guiRes.rects[23], select_sub_rank_board.col_names[2], CommonText.str22middleStyles[0]);
        GUI.Label(guiRes.rects[24], select_sub_rank_board.col_names[3], CommonText.str22middleStyles[0]);

        //取得排行数据
        List<RankData> data = null;
        int player_rank = -1;
        int player_value = 0;
        // While no cached entry exists for the sub-board, a request is sent on each draw and
        // nothing below is drawn that frame.
        if (RankManager.AllRankDatas.ContainsKey(select_sub_rank_board.id))
        {
            data = RankManager.AllRankDatas[select_sub_rank_board.id];
        }
        else
        {
            RankManager.GetRankData(true, select_sub_rank_board.id);
            return;
        }

        int pos = 1;
        GUI.BeginGroup(guiRes.rects[26]);

        // As in the activity panel, subtracting the group origin makes window-space rects local to
        // the rects[26] group, and the slide position scrolls the rows.
        float x = -guiRes.rects[26].x;
        float y = -guiRes.rects[26].y + slide_items.CurrSlidePos;

        for (int i = 0; i < data.Count; ++i)
        {
            // The player's rank is the 1-based index of the first row with the player's id; for
            // example, a match in data[4] gives rank 5 along with that row's value.
            if (player_rank == -1 && data[i].role_id == PlayerManager.player.id)
            {
                player_rank = i + 1;
                player_value = data[i].value;
            }
            pos = i + 1;

            //绘制背景
            Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[7], x, y), guiRes.images[7], 10);
            int color_idx = 0;

            //绘制排名
            if (pos == 1)
            {
                // Ranks 1 to 3 use images 8, 30 and 31 instead of a number. Rank 1 also switches
                // its labels to style index 5, and all other rows use index 0.
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], x, y), guiRes.images[8]);
                color_idx = 5;
            }
            else if (pos == 2)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], x, y), guiRes.images[30]);
            }
            else if (pos == 3)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], x, y), guiRes.images[31]);
            }
            else
            {
                GUI.Label(OffsetRect(guiRes.rects[8], x, y), pos.ToString(), CommonText.str20middleStyles[0]);
            }

            //绘制项
            DrawItem(select_rank_board.rtype, select_rank_board.name, data[i], x, y, color_idx);
            // Each row advances by the height of rects[14], which is also the clickable row rect
            // in DrawItem.
            y = y + guiRes.rects[14].height;
        }
        // The scroll length is the distance the rows covered, since the starting value is
        // subtracted back out; for example, 20 rows of height 40 give 800.
        slide_items.MaxLength = y - (-guiRes.rects[26].y + slide_items.CurrSlidePos);

        GUI.EndGroup();


        //绘制自己的排名
        if (player_rank == -1)
        {
            // A player absent from the loaded rows gets the hint text; otherwise the player's
            // value, titled by col_names[3], and rank are shown.
            MyGUI.Label(guiRes.rects[27], S._( "您尚未上榜,请多加努力!"), CommonText.str18middleStyles[7]);
        }
        else if (player_rank < 4)
        {
            MyGUI.Label(guiRes.rects[25], string.Format(S._("您的{0}:{1}"), select_sub_rank_board.col_names[3], player_value), CommonText.str18middleStyles[0]);
            MyGUI.Label(guiRes.rects[27], string.Format(S._("您的排名:{0}"), player_rank), CommonText.str18middleStyles[0]); 
        }
        else
        {
            MyGUI.Label(guiRes.rects[25], string.Format(S._("您的{0}:{1}"), select_sub_rank_board.col_names[3], player_value), CommonText.str18middleStyles[0]);
            MyGUI.Label(guiRes.rects[27], string.Format(S._("您的排名:{0}"), player_rank), CommonText.str18middleStyles[0]);   
        }
        
        //绘制帮助
        GUI.Label(guiRes.rects[18], select_sub_rank_board.desc, CommonText.str18leftStyles[0]);

        // Images 30 and 31, used above for ranks 2 and 3, are also drawn at their own fixed rects.
        GUI.DrawTexture(guiRes.rects[30], guiRes.images[30]);
        GUI.DrawTexture(guiRes.rects[31], guiRes.images[31]);
    }

    private void DrawItem(byte rtype, string rankboard_name, RankData item, float x, float y, int color_idx)
    {
        //绘制数值
        GUI.Label(OffsetRect(guiRes.rects[21], x, y), item.value.ToString(), CommonText.str22middleStyles[color_idx]);

        // GUI.Button is called before the other tests, so every row registers as a button, but a
        // click counts only when the Slide reports one and the window has focus.
        bool click = GUI.Button(OffsetRect(guiRes.rects[14], x, y), "", CommonStyle.rectEmptyButtonStyle) && slide_items.IsClick && guiData.isFocus;
        //如果是物品排行
        if (rtype == 4)
        {
            // For this type the camp icon sits at rects[1] and the text columns show attach_str
            // and role_name; the other branch places the icon at rects[11]. Camp 1 uses
            // images[11], camp 2 uses images[1], and any other camp draws no icon.
            if (item.role_camp.Equals((byte)1))
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[1], x, y), guiRes.images[11]);
            }
            else if (item.role_camp.Equals((byte)2) )
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[1], x, y), guiRes.images[1]);
            }

            GUI.Label(OffsetRect(guiRes.rects[20], x, y), item.attach_str, CommonText.str20middleStyles[color_idx]);

            GUI.Label(OffsetRect(guiRes.rects[66], x, y), item.role_name, CommonText.str20middleStyles[color_idx]);

            if (click)
            {
                Vector3 pos = Input.mousePosition;
                // Input.mousePosition counts y from the bottom while GUI counts from the top, so y
                // is flipped; for example, on a 720-high screen, mouse y 100 becomes 620.
                pos.y = Screen.height - pos.y;
                // The row's RankData is handed to the menu and comes back as obj in
                // OnMenuCallBack; this type uses menu item list 7, and the other branch uses list
                // 3.
                Control.guiManager.OpenGUI(new GameMenuGUI(pos, item, OnMenuCallBack, SocialStaticInfo.AllSocialMenuItemLists[7].ToArray(), item.role_name));
            }
        }
        else
        {

            if (item.role_camp.Equals((byte)1))
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[11], x, y), guiRes.images[11]);
            }
            else if (item.role_camp.Equals((byte)2))
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[11], x, y), guiRes.images[1]);
            }

            GUI.Label(OffsetRect(guiRes.rects[20], x, y), item.role_name, CommonText.str20middleStyles[color_idx]);

            // role_profession indexes EnumManager.strEnumProfessor directly, so it must lie within
            // that array.
            GUI.Label(OffsetRect(guiRes.rects[66], x, y), EnumManager.strEnumProfessor[item.role_profession],CommonText.str20middleStyles[color_idx]);
            if (click)
            {
                Vector3 pos = Input.mousePosition;
                pos.y = Screen.height - pos.y;
                Control.guiManager.OpenGUI(new GameMenuGUI(pos, item, OnMenuCallBack, SocialStaticInfo.AllSocialMenuItemLists[3].ToArray(), item.role_name));
            }
            
        }
    }

    private void OnMenuCallBack(SocialMenuItem item, int item_index, object obj)
    {
        // obj is the RankData passed to GameMenuGUI in DrawItem; menu items not listed below do
        // nothing.
        RankData role = (RankData)obj;
        switch (item)
        {
            case SocialMenuItem.checkPet:
                // attach_value is passed along with the role id for the pet lookup.
                PlayerManager.petManager.HandleCheckPet(true, role.role_id, role.attach_value);
                break;
            case SocialMenuItem.checkPlayer:
                Control.playerManager.RequestOtherPlayerData(true, role.role_id);
                break;
            case SocialMenuItem.mail:
                SocialGUI.WriteMailToPlayer(role.role_id, role.role_name);
                break;
            case SocialMenuItem.chat:
                ChatSystemGUI.SetToPrivateChat(role.role_id, role.role_name, role.role_profession);
                break;
            case SocialMenuItem.addFriend:
                // Friend and blacklist use the same call and differ only in the last argument, 1
                // versus 2.
                SocialManager.Add(true, role.role_name, role.role_id, 1);
                break;
            case SocialMenuItem.blackList:
                SocialManager.Add(true, role.role_name, role.role_id, 2);
                break;
        }
    }

    private Rect OffsetRect(Rect rect, float x, float y)
    {
        // Rect is a struct, so only the local copy moves; for example, (10,20) offset by -5 and 3
        // returns (5,23).
        rect.x += x;
        rect.y += y;
        return rect;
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
        // The event type is recorded with the GUI manager before the focus check, so it is stored
        // even when the window ignores it.
        Control.guiManager.currentGUIEventType = eventType;

        if (!guiData.isFocus)
        {
            return;
        }

        // Only the close event is handled; it asks the GUI manager to close this window.
        switch (eventType)
        {
            case (int)ButtonName.RANKBOARD_CLOSE:
                Control.guiManager.CloseGUI(this);
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        // One value drives both flags, so the Slide stops taking input whenever the window loses
        // focus.
        slide_items.Enable = guiData.isFocus = ok;
    }
    #endregion
}
