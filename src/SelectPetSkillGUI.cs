/*
 * A singleton picker window that lets the player choose a pet skill book from the backpack.
 * Instance stores the pet's current skills and creates the single object. Init then lists the
 * skill books, marks the ones the pet already has, loads their icons and builds the scroll slide,
 * so it must follow Instance and come before Draw, Action or SetFoucs. Draw lays the books out in
 * a four-column grid. Clicks go through GUIEvent, which changes the selection, passes the chosen
 * book to the pet window or closes the picker. Free clears the singleton, so the next Instance
 * call builds a fresh object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 宠物技能选择界面
/// </summary>
public class SelectPetSkillGUI : IGUI
{
    /// <summary>
    /// 当前选择的技能播
    /// </summary>
    private int iSelectedSkillIndex = -1;

    /// <summary>
    /// Index of the cell clicked this frame; it is held here until the CHOOSE_SKILLBOOK event
    /// copies it into iSelectedSkillIndex and selectSkill.
    /// </summary>
    private int iClickSkillIndex;
    /// <summary>
    /// 当前选定的学习技能书
    /// </summary>
    private PetSkillBook selectSkill = null;
    /// <summary>
    /// 所有宠物技能书的集合
    /// </summary>
    private List<PetSkillBook> allPetSkills;

    /// <summary>
    /// 滑动框
    /// </summary>
    private Slide skillSlide;
    /// <summary>
    /// Holds the window's screen origin, size, show and focus flags and the event filter; it is
    /// created in Init.
    /// </summary>
    private GuiData guiData;

    /// <summary>
    /// Layout rects and images, picked by index; the rects are relative to the window origin.
    /// </summary>
    private GUIResource guiRes;

    /// <summary>
    /// 点击不关闭的矩形
    /// </summary>
    private Rect clickRect;

    /// <summary>
    /// 当前宠物的技能
    /// </summary>
    private static List<PetSkill> currSkillList;
    /// <summary>
    /// 单例实现
    /// </summary>
    private static SelectPetSkillGUI selectPetGUI = null;
    /// <summary>
    /// Private, so the only way to get an instance is through Instance.
    /// </summary>
    private SelectPetSkillGUI()
    { }
    public void SetGUIResourceList()
    {
        // Adds guiRes to the manager's list, so it has to run after Init has created it.
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// 单例实现接口
    /// </summary>
    /// <param name="skills">当前宠物的技能集合</param>
    /// <returns></returns>
    public static SelectPetSkillGUI Instance(List<PetSkill> skills)
    {
        // The object is created only once, but the skill list below is replaced on every call,
        // even when the instance already exists.
        if (selectPetGUI == null)
        {
            selectPetGUI = new SelectPetSkillGUI();
           
        }
        // Init reads this static list, so the learned flags reflect the list passed in the last
        // Instance call before Init.
        currSkillList = skills;
        
        return selectPetGUI;
    }

    /// <summary>
    /// 滑动框内图标位置的xy偏移
    /// </summary>
    private float fIconXAdd, fIconYAdd;

    /// <summary>
    /// 滑动框内文字的xy偏移
    /// </summary>
    private float fNameXAdd, fNameYAdd;
    public void Init()
    {
        guiRes = new GUIResource("SelectPetSkillGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = (int)EnumGUI.PET_SELECT_SKILL_GUI;
		// The window origin comes from the resource's ox/oy; clickRect and the slide rect are
		// shifted by it further down.
		guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;

        // Returns the books that match the given type triple; the result may be null, and then the
        // list stays empty.
        Props[] skillBooks = Control.packageManager.GetPoppsWithType(EnumManager.iEnumPropsBigType[3],
            EnumManager.iEnumDaoJuSecondType[7], EnumManager.iEnumPetThirdType[3]);

        allPetSkills = new List<PetSkillBook>();
        if (skillBooks != null)
        {
            // Learned flags are only worked out when the pet has at least one skill; with no
            // skills every book is listed as not learned.
            if (currSkillList != null && currSkillList.Count > 0)
            {
                // Each book is compared with every pet skill, matching the book's iPropsId against
                // the skill's iBookID; the first match sets the flag.
                for (int i = 0; i < skillBooks.Length; ++i)
                {
                    PetSkillBook newSkillBook = new PetSkillBook();
                    newSkillBook.iPropsId = skillBooks[i].iPropsId;
                    newSkillBook.strName = skillBooks[i].strName;
                    newSkillBook.strPictureName = skillBooks[i].strPictureName;
                    newSkillBook.strDes = skillBooks[i].strDes;
                    newSkillBook.hadLearnToPet = false;
                    newSkillBook.iQuality = skillBooks[i].iQuality;
                    for (int j = 0; j < currSkillList.Count; ++j)
                    {
                        if (newSkillBook.iPropsId == currSkillList[j].iBookID)
                        {
                            newSkillBook.hadLearnToPet = true;
                            break;
                        }
                    }
                    allPetSkills.Add(newSkillBook);
                }
            }
            else
            {
                for (int i = 0; i < skillBooks.Length; ++i)
                {
                    PetSkillBook newSkillBook = new PetSkillBook();
                    newSkillBook.iPropsId = skillBooks[i].iPropsId;
                    newSkillBook.strName = skillBooks[i].strName;
                    newSkillBook.strPictureName = skillBooks[i].strPictureName;
                    newSkillBook.strDes = skillBooks[i].strDes;
                    newSkillBook.hadLearnToPet = false;
                    newSkillBook.iQuality = skillBooks[i].iQuality;
                    allPetSkills.Add(newSkillBook);
                }
            }
        }
        
         // 已学的放后面
        allPetSkills.Sort(delegate(PetSkillBook b1, PetSkillBook b2)
        {
            // bool.CompareTo orders false before true, so unlearned books come first; List.Sort is
            // not stable, so books within each group may change order.
            return b1.hadLearnToPet.CompareTo(b2.hadLearnToPet);
        });
        
        // rects[4] is the framed background drawn in ShowWindow; it is moved to screen coordinates
        // because Action tests it against the screen mouse position.
        clickRect = guiRes.rects[4];
        clickRect.x += guiData.x;
        clickRect.y += guiData.y;
        // Icons are loaded after sorting; loading them does not depend on the order.
        LoadIcon(false);
        // The slide gets a screen-space rect built from rects[68], while the grid itself is drawn
        // inside a group at the layout position of rects[68].
        skillSlide = new Slide(OffsetRect(guiRes.rects[68], guiData.x, guiData.y),
            Control.inputManager, -1, SlideType.UpDown,
            1000.0f);
    }

    private void Sort(PetSkillBook book1, PetSkillBook book2)
    {
    }

    // 是否是加载图片，false表示加载，true表示释放
    private void LoadIcon(bool isFree)
    {
        // 如果是释放图片则只需要循环释放图片即可
        if (allPetSkills == null || allPetSkills.Count <= 0)
        {
            // An empty or missing list has no icons to load or free.
            return;
        }
        if(isFree)
        {
            foreach (PetSkillBook book in allPetSkills)
            {                
                // Icons are freed by picture name, and only for books whose texture was actually
                // assigned.
                if (book.texPicture != null)
                {
                     Resource.FreeIcon(book.strPictureName);
                }
            }
        }
        else
        {
            foreach(PetSkillBook book in allPetSkills)
            {
                // Each icon is requested at 60×60, whatever the size of the cell it is drawn in.
                book.texPicture = Resource.GetIcon(book.strPictureName, 60, 60);
            }
        }
    }

    // 相对原矩形进行偏移并返回偏移后的结果
    private Rect OffsetRect(Rect src, float x, float y)
    {
        // Rect is a struct, so src is a copy and the caller's rect does not change.
        src.x += x;
        src.y += y;
        return src;
    }
    public void Free()
    {
        //释放图片资源

        guiRes.Free();
		// The order is: release the resource, then the icons, then clear the singleton.
		guiRes = null ;
        LoadIcon(true);
        // Clearing the singleton makes the next Instance build a new object, and its Init rebuilds
        // the book list from the backpack.
        selectPetGUI = null;
    }

    public void Open()
    {
        guiData.isShow = true;        
    }

    public void Close()
    {
        guiData.isShow = false;
        // Closing also frees the window, so opening it again needs Instance and Init again.
        Free();
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            // Every rect used in ShowWindow is relative to this group's origin.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            ShowWindow(guiData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// 绘制界面
    /// </summary>
    /// <param name="iWindowID"></param>
    private void ShowWindow(int iWindowID)
    {
        // 标题 背景 边框
        Graphics.DrawTextureWithPixBorder( guiRes.rects[4], guiRes.images[4], 30);

        // 选择技能
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);

        // 右面物品背景 右面图片 右面文字说明 背景
        GUI.DrawTexture(guiRes.rects[89], guiRes.images[89]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[74], guiRes.images[74], 20);


        // 获取图标/文字的偏移量
        fIconXAdd = guiRes.rects[75].x - guiRes.rects[72].x;
        fIconYAdd = guiRes.rects[75].y - guiRes.rects[72].y;
        fNameXAdd = guiRes.rects[6].x - guiRes.rects[72].x;
        fNameYAdd = guiRes.rects[6].y - guiRes.rects[72].y;

        //如果技能列表大于8，则滚动
        if (allPetSkills != null && allPetSkills.Count > 0)
        {
            // 默认首个选中
            if (iSelectedSkillIndex == -1 && allPetSkills[0] != null)
            {
                // The first frame with books selects index 0; after sorting, that is an unlearned
                // book if any exists.
                selectSkill = allPetSkills[0];
                iSelectedSkillIndex = iClickSkillIndex = 0;
            }
            GUI.BeginGroup(guiRes.rects[68]);
            Rect iconRect = guiRes.rects[75];
            Rect nameRect = guiRes.rects[6];

            #region 第一行技能
            // With 8 books or fewer, exactly 8 cells (2 rows of 4) are drawn, and the cells past
            // the last book get the empty-slot image.
            if (allPetSkills.Count <= 8)
            {
                for (int i = 0; i < 8; ++i)
                {
                    iconRect.x = fIconXAdd + i % 4 * guiRes.rects[72].width;
                    iconRect.y = fIconYAdd + i / 4 * guiRes.rects[72].height +
                        skillSlide.CurrSlidePos;

                    nameRect.x = fNameXAdd + i % 4 * guiRes.rects[72].width;
                    nameRect.y = fNameYAdd + i / 4 * guiRes.rects[72].height +
                        skillSlide.CurrSlidePos;
                    if (i < allPetSkills.Count)
                    {
                        GUI.DrawTexture(iconRect, CommonTexture2.PropsColorBGSquare[allPetSkills[i].iQuality]);
                        // Unity's implicit bool conversion is false for a missing or destroyed
                        // texture, so the icon is skipped and only the quality background shows.
                        if (allPetSkills[i].texPicture)
                        {
                            if (allPetSkills[i].hadLearnToPet)
                            {
                                // Books the pet already knows are drawn grey.
                                Graphics.DrawGrayTexture(iconRect, allPetSkills[i].texPicture);
                            }
                            else
                            {
                                GUI.DrawTexture(iconRect, allPetSkills[i].texPicture);
                            }
                        }
                        FadeInOut.DrawAlpha(nameRect, -1);
                        GUI.Label(nameRect, allPetSkills[i].strName,
                                    CommonText.str14middleStyles[allPetSkills[i].iQuality]);
                        // An invisible button covers the icon; it only counts when
                        // skillSlide.IsClick is also true.
                        if (GUI.Button(iconRect, string.Empty, GUIStyle.none) && skillSlide.IsClick)
                        {
                            iClickSkillIndex = i;
                            GUIEvent((int)SELECTPETSKILLGUIEvent.CHOOSE_SKILLBOOK);
                        }
                        if (iSelectedSkillIndex == i)
                        {
                            GUI.DrawTexture(iconRect, CommonTexture2.SelectFrameSquare);
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(iconRect, guiRes.images[(int)PackageImageType.PACKAGE_IMG_NO_EQUIPMENT]);
                    }
                }

                // Two rows is the scroll length here.
                skillSlide.MaxLength = 2f * guiRes.rects[72].height;
            }

            #endregion

            #region 剩余技能
            else
            {
                // With more than 8 books, only the real books are drawn, with no empty-slot cells.
                int iOffsetIndex = 0;
                foreach (PetSkillBook book in allPetSkills)
                {
                    iconRect.x = fIconXAdd + iOffsetIndex % 4 * guiRes.rects[72].width;
                    iconRect.y = fIconYAdd + iOffsetIndex / 4 * guiRes.rects[72].height +
                        skillSlide.CurrSlidePos;

                    nameRect.x = fNameXAdd + iOffsetIndex % 4 * guiRes.rects[72].width;
                    nameRect.y = fNameYAdd + iOffsetIndex / 4 * guiRes.rects[72].height +
                        skillSlide.CurrSlidePos;

                    GUI.DrawTexture(iconRect, CommonTexture2.PropsColorBGSquare[book.iQuality]);
                    if (book.texPicture)
                    {
                        if (book.hadLearnToPet)
                        {
                            Graphics.DrawGrayTexture(iconRect, book.texPicture);
                        }
                        else
                        {
                            GUI.DrawTexture(iconRect, book.texPicture);
                        }
                    }
                    FadeInOut.DrawAlpha(nameRect, -1);
                    GUI.Label(nameRect, book.strName,
                                    CommonText.str14middleStyles[book.iQuality]);
                    if (iSelectedSkillIndex == iOffsetIndex)
                    {
                        GUI.DrawTexture(iconRect, CommonTexture2.SelectFrameSquare);
                    }

                    if (GUI.Button(iconRect, string.Empty, GUIStyle.none) && skillSlide.IsClick)
                    {
                        iClickSkillIndex = iOffsetIndex;
                        GUIEvent((int)SELECTPETSKILLGUIEvent.CHOOSE_SKILLBOOK);
                    }

                    ++iOffsetIndex;
                }
                // The scroll length is the row count, rounded up, times the cell height. For
                // example, 10 books give 10/4 = 2 and 10%4 = 2 > 0, so 3 rows.
                skillSlide.MaxLength = (iOffsetIndex / 4 +
                    (iOffsetIndex % 4 > 0 ? 1 : 0)) * guiRes.rects[72].height;
            }
            #endregion

            GUI.EndGroup();
        }
        else
        {
            // With no books, the window shows eight empty slots and keeps the two-row scroll
            // length.
            GUI.BeginGroup(guiRes.rects[68]);
            Rect iconRect = guiRes.rects[75];
            for (int i = 0; i < 8; ++i)
            {
                iconRect.x = fIconXAdd + i % 4 * guiRes.rects[72].width;
                iconRect.y = fIconYAdd + i / 4 * guiRes.rects[72].height +
                    skillSlide.CurrSlidePos;
                GUI.DrawTexture(iconRect, guiRes.images[(int)PackageImageType.PACKAGE_IMG_NO_EQUIPMENT]);
            }

            skillSlide.MaxLength = 2f * guiRes.rects[72].height;
            GUI.EndGroup();
        }
        // 详细说明 
        if (selectSkill != null)
        {
            if (selectSkill.hadLearnToPet)
            {
                // Learned books get a red suffix after the name, built through the format string.
                GUI.Label(guiRes.rects[87], string.Format
                    (S._("{0}<color=red>(已学)</color>"),selectSkill.strName), CommonText.str26leftStyles[selectSkill.iQuality]);
            }
            else
            {
                GUI.Label(guiRes.rects[87], selectSkill.strName,
                CommonText.str26leftStyles[selectSkill.iQuality]);
            }


            GUI.Label(guiRes.rects[88], selectSkill.strDes,
                        CommonText.str20leftStyles[15]);
            // This redraws the selected book's picture over the background drawn earlier at the
            // same rect.
            GUI.DrawTexture(guiRes.rects[89], selectSkill.texPicture);

            // The Select button works only while a book is selected.
            if (MyGUI.Button(guiRes.rects[103], S._("选择"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent((int)SELECTPETSKILLGUIEvent.SELECT);
            }
        }
        else
        {
            MyGUI.Label(guiRes.rects[87], S._("请选择技能"),
                    CommonText.str26leftStyles[4]);
            // With nothing selected, the button is drawn grey with a plain label, so it cannot be
            // clicked.
            Graphics.DrawGrayTexture(guiRes.rects[103], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[103], S._("选择"),
                            CommonText.str24middleStyles[10]);
        }

        // Cancel is drawn in every state.
        if (MyGUI.Button(guiRes.rects[1], S._("取消"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent((int)SELECTPETSKILLGUIEvent.QUIT);
        }
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    /// <summary>
    /// 事件处理函数
    /// </summary>
    /// <param name="eventType">事件类型</param>
    public void GUIEvent(int eventType)
    {
        // When filterEvent is set (not -1), every other event type is dropped before anything else
        // happens.
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
        {
            return;
        }

        // The event type is recorded even when the window lacks focus; the focus check comes
        // after.
        Control.guiManager.currentGUIEventType = eventType;

        if (!guiData.isFocus)
        {
            return;
        }
        switch (eventType)
        {
            case (int)SELECTPETSKILLGUIEvent.QUIT:      // 取消学习技能
                Control.guiManager.CloseGUI(guiData.id);
                break;
            case (int)SELECTPETSKILLGUIEvent.SELECT:    // 学习技能
                if (selectSkill != null)
                {
                    if (selectSkill.hadLearnToPet)
                    {
                        // An already learned book shows a tip and returns without closing, so the
                        // player can pick another.
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("宠物已经拥有这个技能了"), false));
                        return;
                    }
                    else
                    {
                        if (PlayerManager.petManager.petGUI != null)
                        {

                            // The book goes to the pet window only if one exists; the picker
                            // closes either way.
                            PlayerManager.petManager.petGUI.SetSelectSkill(selectSkill);
                        }
                        Control.guiManager.CloseGUI(guiData.id);
                    }
                }
                break;
            case (int)SELECTPETSKILLGUIEvent.CHOOSE_SKILLBOOK: // 选择技能本
                // Clicking the book that is already selected changes nothing.
                if (iClickSkillIndex != iSelectedSkillIndex)
                {
                    // iClickSkillIndex is only set from cells drawn for existing books, so it
                    // stays within the list.
                    selectSkill = allPetSkills[iClickSkillIndex];
                    iSelectedSkillIndex = iClickSkillIndex;
                }
                break;
            // Action raises this when the mouse goes down outside clickRect.
            case (int)SELECTPETSKILLGUIEvent.OBLIQUITOUS: // 边外点击
                Control.guiManager.CloseGUI(guiData.id);
                break;
        }
    }

    /// <summary>
    /// 设置窗体焦点
    /// </summary>
    /// <param name="ok">false不能操作true是操作</param>
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        // Scrolling follows focus; skillSlide only exists after Init.
        skillSlide.Enable = ok;
    }

    /// <summary>
    /// 操作
    /// </summary>
    public void Action()
    {
        if (guiData == null)
        {
            return;
        }
        if (!guiData.isFocus)
        {
            return;
        }
        // A left-button press outside the window frame closes the window through GUIEvent.
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            if (!(clickRect.Contains(mousePos)))
            {
                GUIEvent((int)SELECTPETSKILLGUIEvent.OBLIQUITOUS);
            }
        }
        // The slide is updated on every focused call, whether or not there was a click.
        skillSlide.Update();
    }

    public int CurrentClickButton()
    {
        // This window always reports no clicked button.
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
}
