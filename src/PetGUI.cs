/*
 * Draws and drives a single pet window built on Unity's immediate-mode GUI. It has attribute,
 * skill-learning, equipment and compose tabs, plus a row of eight pet slots shared by most tabs.
 * Instance creates or returns the one object and records the requested tab and item. Init loads
 * four layout resources and precomputes slot rects, and LoadPetResource picks the first pet, item
 * and equipment from PetManager's static lists. Each frame, every button calls GUIEvent with an
 * event number, which updates selection fields or sends requests through PlayerManager.petManager.
 * Callbacks come back through public setters such as SetCurrPetInfo, SetComposePet and ReleasePet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 宠物界面 = PetGUI
/// </summary>
public class PetGUI : IGUI
{
    #region  pet gui inner data sturct.
    /// <summary>
    /// Values stored in iClickComposPos to say which compose side was clicked. SetComposePet treats
    /// LEFT_COMPOS_PET as the left side and any other value as the right side.
    /// </summary>
    public const int LEFT_COMPOS_PET = 1;
    public const int RIGHT_COMPOS_PET = 2;

    /// <summary>
    /// Tab indices matched by DrawTab. ShowNames holds only two names, so the tab grid shows
    /// buttons for the first two tabs. The equipment and compose tabs are reached only when code
    /// such as ChangeCurrMainTab writes the index directly.
    /// </summary>
    public const int MAIN_TAB_ATTRIBUTE = 0;
    public const int MAIN_TAB_LEARN_SKILL = 1;
    public const int MAIN_TAB_EQUIPMENT = 2;
    public const int MAIN_TAB_DEMON = 3;

    /// <summary>
    /// Four cells per row in every grid drawn here. The pet-slot arrays are sized at twice this,
    /// giving eight pet slots, and DrawSkills wraps its columns with it.
    /// </summary>
    public const int SKILL_COUNT_PET_LINE = 4;//一排技能
    /// <summary>
    /// DrawSkills shows at least this many cells, which is two rows of four, and fills the unused
    /// cells with empty backgrounds.
    /// </summary>
    public const int MIN_SKILL_COUNT = 8;//技能书格子最小数

    /// <summary>
    /// Tab the grid reports this frame. ShowWindow compares it with iSelectedMainTab to detect a
    /// switch, and GUIEvent(1) then commits it.
    /// </summary>
    private int iClickMainTab;
    /// <summary>
    /// Static, so Instance can set it before Init runs and the value survives Free and the creation
    /// of a new window object.
    /// </summary>
    private static int iSelectedMainTab;
    /// <summary>
    /// iClickPetIndex carries the slot clicked this frame into GUIEvent. iSelectedPetIndex is the
    /// slot of the pet on display, or -1 when there is none, and DrawAllPets compares it with each
    /// slot number to draw the selection frame.
    /// </summary>
    private int iClickPetIndex;
    private int iSelectedPetIndex;
    /// <summary>
    /// selectedPet feeds the attribute and skill tabs. leftSelectedPet and rightSelectedPet are the
    /// two compose inputs; they are set only through SetComposePet and are cleared when the compose
    /// tab is left.
    /// </summary>
    private Pet selectedPet;
    private Pet leftSelectedPet;
    private Pet rightSelectedPet;
    /// <summary>
    /// As an int field it starts at 0. SetComposePet resets it to -1 each time both sides are
    /// filled.
    /// </summary>
    private int lockPetIndex;//合成锁定索引，-1无锁定，0左侧宠物，1右侧宠物
    private int iClickComposPos;//当前选择的合成位置
    /// <summary>
    /// Skill last clicked in any skill grid. GUIEvent(27) opens a description dialog for it.
    /// </summary>
    private PetSkill clickSkill;//选中的宠物技能。
    /// <summary>
    /// One badge rect and one visibility flag per tab name. Both are built in Init, the flags are
    /// toggled by SetShowTips, and ShowWindow draws a badge for each raised flag.
    /// </summary>
    private Rect[] tipRects;
    private bool[] showTip;
    /// <summary>
    /// Precomputed rects for the eight pet slots: icon, add marker, light-up toggle and battle
    /// flag. Each one is shifted right by one slot spacing per index.
    /// </summary>
    private Rect[] petRects;
    private Rect[] petAddRects;
    private Rect[] petLightRects;
    private Rect[] petFlagRects;
    private Rect[] propCountRects;

    /// <summary>
    /// Six equipment slot rects, one level-up badge rect per slot, and four needed-material cells
    /// with their count label rects. All are built once in Init.
    /// </summary>
    private Rect[] equipmentRects;
    private Rect[] equipmentLevelUpRects;
    private Rect[] equipmentNeedPropRects;
    private Rect[] equipmentNeedPropCountRects;
    #endregion
    /// <summary>
    /// 宠物点亮按钮样式
    /// </summary>
    private GUIStyle lightUpStyle;

    /// <summary>
    /// Scroll areas built in Init with rects offset by the window origin. SetFoucs enables them and
    /// Action updates them each frame. The draw code reads CurrSlidePos to shift rows and writes
    /// MaxLength to set the scrollable height.
    /// </summary>
    private Slide aptitudeSkillSlide;//生命资质滑动框
    private Slide learnPassivitySkillSlide;//学习技能滑动区
    private Slide composeLeftSkillSlide;//合成左边宠物滑动区
    private Slide composeRightSkillSlide;//合成右边宠物滑动区
    private Slide propSlide;//道具滑动框
    /// <summary>
    /// Fill fraction of the experience bar. SetCurrPetInfo and ModifyCurrPetInfo keep it in the
    /// 0..1 range.
    /// </summary>
    private float fCurrExpRatio = 1f;
    /// <summary>
    /// Empty-cell background taken from the skill layout. The item grid and DrawSkills reuse it.
    /// </summary>
    private Texture2D skillBgTex;
    private string[] petPropsAffectAttr;
    /// <summary>
    /// Position and object of the chosen item in PetManager.petProps. iClickPropIndex carries a
    /// clicked cell into GUIEvent(33), which changes the selection only when the cell differs from
    /// the current one.
    /// </summary>
    private int iSelectedPropIndex;
    private int iClickPropIndex;
    private PetProp selectedProp;
    /// <summary>
    /// Skill book placed in the learn slot. SetSelectSkill loads its texPicture icon, and that icon
    /// is freed when the book is replaced, when the compose tab is left, and in Free.
    /// </summary>
    private PetSkillBook selectedSkill;
    /// <summary>
    /// Chosen equipment and its index in PetManager.petEquipment. iClickEquipmentIndex and
    /// clickEquipmentUpProp pass clicks on slots and material cells to GUIEvent(41) and
    /// GUIEvent(43).
    /// </summary>
    private PetEquipment selectedEquipment;
    private int iSelectedEquipmentIndex;
    private int iClickEquipmentIndex;
    private PetEquipment.LevelUpProp clickEquipmentUpProp;

    /// <summary>
    /// Renders the selected pet's model into a texture that ShowWindow draws. SetCurrPetInfo and
    /// SetModel swap the model shown in it.
    /// </summary>
    private ModelView modelView;
    private GuiData guiData;
    /// <summary>
    /// Localized tab names. Their count sets how many tab buttons, badge rects and badge flags
    /// exist.
    /// </summary>
    private string[] ShowNames;
    //npc静态Id
    private int iNpcID;
    //当前想要选择的宠物道具（用于界面跳转时直接选中相应的道具）
    static int iWantoSelectPetPropsID;

    #region 界面布局
    /// <summary>
    /// Layout resources, one per tab. Each supplies the rects and images indexed throughout the
    /// draw code, and SetGUIResourceList registers all four with the GUI manager.
    /// </summary>
    private GUIResource attrGuiRes;
    private GUIResource skillLearnGuiRes;
    private GUIResource composeGuiRes;
    private GUIResource equipmentGuiRes;
    #endregion
    #region 洗炼提示是否已经进行提示
    /// <summary>
    /// Set after the first reset confirmation, so later presses skip that dialog. Being instance
    /// fields, they start false again once Free has cleared the singleton and a new object is
    /// built.
    /// </summary>
    private bool hadTipResetApti;
    private bool hadTipResetSkill;
    /// <summary>
    /// Help text assembled in Init and shown by GUIEvent(18).
    /// </summary>
    private string strTips;
    #endregion
    #region 存储技能学习说明
    /// <summary>
    /// Explanation texts for the skill tab, built once in Init.
    /// </summary>
    private string strPassivitySkillDes;
    private string strActiveSkillDes;
    #endregion
    #region pet precompose info
    /// <summary>
    /// Compose preview texts. The aptitude and growth fields are "min-max" ranges from
    /// ComputeComposeAptitude, and strLife is the larger life value of the two pets; SetComposePet
    /// fills all of them.
    /// </summary>
    public string strPhysiqueAptitude;//体力资质范围
    public string strPowerAptitude;//攻击资质范围
    public string strDefenseAptitude;//防御资质范围
    public string strAgilityAptitude;//敏捷资质范围
    public string strSavvy;
    public string strLife;
    /// <summary>
    /// Each side's skill list as it could end up after composing: that side's own skills plus the
    /// other side's isNormal skills it lacks. SetComposePet builds them, and DrawSynthesisPreview
    /// draws them with these two slides.
    /// </summary>
    public Slide leftMaxSkillsSlide;//左侧最多技能
    public Slide rightMaxSkillsSlide;//右侧最多技能
    public List<PetSkill> leftMaxSkills;
    public List<PetSkill> rightMaxSkills;
    #endregion
    /// <summary>
    /// Private, so the window can only be obtained through Instance.
    /// </summary>
    private PetGUI()
    {
        
    }
	/// <summary>
	/// Adds all four layout resources to the manager's list. They are null until Init has run, so
	/// this must come after Init.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(attrGuiRes);
		Control.guiManager.guiResources.Add(skillLearnGuiRes);
		Control.guiManager.guiResources.Add(composeGuiRes);
		Control.guiManager.guiResources.Add(equipmentGuiRes);
	}
    //单例引用
    private static PetGUI petGUI;

    /// <summary>
    /// Returns the single window object, creating it on the first call or after Free has cleared
    /// it. Every call overwrites the static tab and item request and re-registers the object with
    /// the pet manager, so a following Init and LoadPetResource read the latest request.
    /// </summary>
    public static PetGUI Instance( int clicktag=0, int iSelectPropsID=0)
    {
        if (petGUI == null)
        {
            petGUI = new PetGUI();
        }

        iSelectedMainTab = clicktag;
        iWantoSelectPetPropsID = iSelectPropsID;
        PlayerManager.petManager.petGUI = petGUI;
        return petGUI;
    }
    /// <summary>
    /// Must run before any drawing, since every draw method reads the rects, slides and styles
    /// created here. attrGuiRes is loaded first because the window position and size are copied
    /// from its origin and dimensions.
    /// </summary>
    public void Init()
    {
        //初始化界面布局
        attrGuiRes = new GUIResource("PetAttributeGUI", true);
        skillLearnGuiRes = new GUIResource("PetLearnSkillGUI", true);
        composeGuiRes = new GUIResource("PetComposeGUI", true);
        equipmentGuiRes = new GUIResource("PetEquipmentGUI", true);

        guiData = new GuiData();
        guiData.isShow = false;
		guiData.id = GUIDef.GUI_PetGUI;
		//通用窗口属性初始化
        guiData.x = (int)attrGuiRes.ox;
		guiData.y = (int)attrGuiRes.oy;
		guiData.width = (int)attrGuiRes.width;
		guiData.height = (int)attrGuiRes.height;
		guiData.isSingleUI = true;
		// Layout rects are window-relative because Draw wraps everything in a group at the window
		// origin. The model rect is shifted by that origin because ModelView receives its own rect
		// and is not created inside the group.
		skillBgTex = skillLearnGuiRes.images[15];
		Rect modelRt = attrGuiRes.rects[61];
		modelRt.x += guiData.x;
		modelRt.y += guiData.y;
		modelView = new ModelView(modelRt, null, 0.5f, ViewMode.RenderBufferMode, 0.7f, 512, 512);
        lightUpStyle = new GUIStyle();
        lightUpStyle.normal.background = attrGuiRes.images[101];
        lightUpStyle.active.background = attrGuiRes.images[98];

        // With two names, a requested tab index of 2 or 3 is reset to 0 here, e.g. Instance(3)
        // followed by Init opens the attribute tab.
        ShowNames = new string[]{S._("属性"), S._("技能") };
        if (iSelectedMainTab >= ShowNames.Length)
        {
            iSelectedMainTab = 0;
        }
        tipRects = new Rect[ShowNames.Length];
        showTip = new bool[ShowNames.Length];
        for (int i = 0; i < ShowNames.Length; i++)
        {
            // Badge i uses rect 72 moved down by i tab-row heights, taken from rect 39. For
            // example, the second tab's badge sits one row height below the first tab's badge.
            tipRects[i] = attrGuiRes.rects[72];
            tipRects[i].y += i * attrGuiRes.rects[39].height;
            showTip[i] = false;
        }
        //宠物选择区域等分
        

        float xMargin = attrGuiRes.rects[40].x - attrGuiRes.rects[11].x;
        // Slot spacing is the x distance from rect 11 to rect 40. Slot i sits at the base x plus i
        // times that spacing, so slot 3 is three spacings right of slot 0, and all four per-slot
        // rects move together.
        petRects = new Rect[SKILL_COUNT_PET_LINE*2];
        petAddRects = new Rect[SKILL_COUNT_PET_LINE * 2];
        petLightRects = new Rect[SKILL_COUNT_PET_LINE * 2];
        petFlagRects = new Rect[SKILL_COUNT_PET_LINE * 2];
        for (int i = 0; i < SKILL_COUNT_PET_LINE * 2; i++)
        {
            petRects[i] = attrGuiRes.rects[11];
            petRects[i].x = attrGuiRes.rects[11].x + i * xMargin;
            petAddRects[i] = attrGuiRes.rects[32];
            petAddRects[i].x = attrGuiRes.rects[32].x + i * xMargin;
            petLightRects[i] = attrGuiRes.rects[98];
            petLightRects[i].x = attrGuiRes.rects[98].x + i * xMargin;
            petFlagRects[i] = attrGuiRes.rects[62];
            petFlagRects[i].x = attrGuiRes.rects[62].x + i * xMargin;
        }

        // xMargin is reused here as the horizontal spacing of the material grid built below.
        xMargin = equipmentGuiRes.rects[24].x - equipmentGuiRes.rects[23].x;
        // Six slot rects are picked one by one from the layout. Their order here is the index
        // order matched against PetManager.petEquipment in DrawEquipmentTab.
        equipmentRects = new Rect[6];
        equipmentRects[0] = equipmentGuiRes.rects[17];
        equipmentRects[1] = equipmentGuiRes.rects[12];
        equipmentRects[2] = equipmentGuiRes.rects[10];
        equipmentRects[3] = equipmentGuiRes.rects[25];
        equipmentRects[4] = equipmentGuiRes.rects[9];
        equipmentRects[5] = equipmentGuiRes.rects[18];

        equipmentNeedPropRects = new Rect[4];
        equipmentNeedPropCountRects = new Rect[4];
        equipmentLevelUpRects = new Rect[equipmentRects.Length];

        float offx = equipmentGuiRes.rects[72].x - equipmentGuiRes.rects[17].x;
        float offy = equipmentGuiRes.rects[72].y - equipmentGuiRes.rects[17].y;
        // Every equipment slot gets a level-up badge rect. The badge is placed at the
        // same offset from each slot that rects[72] has from rects[17].
        for (int i = 0; i < equipmentRects.Length; i++)
        {
            equipmentLevelUpRects[i] = equipmentGuiRes.rects[72];
            equipmentLevelUpRects[i].x = equipmentRects[i].x + offx;
            equipmentLevelUpRects[i].y = equipmentRects[i].y + offy;
        }

        float yMargin = equipmentGuiRes.rects[16].y - equipmentGuiRes.rects[2].y;
        // Material cell i goes to column i % 2 and row i / 2. For example, cell 3 is shifted by
        // one xMargin and one yMargin from cell 0, and its count label moves by the same amounts.
        for (int i = 0; i < 4; i++)
        {
            equipmentNeedPropRects[i] = equipmentGuiRes.rects[2];
            equipmentNeedPropRects[i].x += (i % 2) * xMargin;
            equipmentNeedPropRects[i].y += (i / 2) * yMargin;
            equipmentNeedPropCountRects[i] = equipmentGuiRes.rects[60];
            equipmentNeedPropCountRects[i].x += (i % 2) * xMargin;
            equipmentNeedPropCountRects[i].y += (i / 2) * yMargin;
        }

        // Slides get rects offset by the window origin because they are built with the input
        // manager outside the window group, while drawing uses the same areas window-relative. All
        // seven slides get the same mode and trailing arguments.
        aptitudeSkillSlide = new Slide(OffsetRect(attrGuiRes.rects[3], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);
        learnPassivitySkillSlide = new Slide(OffsetRect(skillLearnGuiRes.rects[4], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);
        composeLeftSkillSlide = new Slide(OffsetRect(composeGuiRes.rects[68], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);
        composeRightSkillSlide = new Slide(OffsetRect(composeGuiRes.rects[58], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);
        leftMaxSkillsSlide = new Slide(OffsetRect(composeGuiRes.rects[49], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);
        rightMaxSkillsSlide = new Slide(OffsetRect(composeGuiRes.rects[84], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);
        propSlide = new Slide(OffsetRect(attrGuiRes.rects[111], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);

        // strTips starts as null, and += on a null string concatenates as if it were empty, so
        // these lines build the whole help text.
        strTips += S._("1.洗炼后将重置宠物的资质和技能，并重置资质石的使用次数.\n");
        strTips += S._("2.成长值决定生命、攻击属性.\n");
        strTips += S._("3.攻击资质决定攻击、暴击属性.\n");
        strTips += S._("4.防御资质决定防御、破防属性.\n");
        strTips += S._("5.敏捷资质决定命中、闪避属性.\n");
        strTips += S._("6.体力资质决定生命、韧性属性.\n");
        strTips += S._("7.经验获得来源：副本出战，野外掉落经验丹.\n");
        strTips += S._("8.宠物评分从低到高可分为F、C、B、A、AA、S、SS、SSS共8个等级，评分越高，宠物价值越高.");

        // Passive-skill notes are appended the same way; the active-skill note is assigned in one
        // statement.
        strPassivitySkillDes += S._("1.当宠物被动技能不足4个时，学习技能必定增加技能；\n");
        strPassivitySkillDes += S._("2.当宠物被动技能达到4个或以上时，学习技能较大概率顶替已有技能，较小概率额外增加技能；\n");
        strPassivitySkillDes += S._("3.技能上限为8个，且不能重复，达到8个后学习技能只会进行替换。\n");
        strActiveSkillDes = S._("说明：宠物第一个技能必定为普攻，一般宠物只拥一个普攻和一个主动。");

        // When pet data has not been fetched yet, a fetch request is sent and LoadPetResource is
        // not called here. Otherwise resources load at once.
        if (!PetManager.isHadGetInfo)
        {
            PlayerManager.petManager.HandleGetAllPet(true);
        }
        else
        {
            LoadPetResource();
        }

    }
    
    /// <summary>
    /// Loads icons and models, refreshes item counts and real attributes, then chooses the first
    /// pet, item and equipment from PetManager's static lists. With an empty pet list no pet is
    /// selected here.
    /// </summary>
    public void LoadPetResource()
    {
        PlayerManager.petManager.LoadIcons();
        PlayerManager.petManager.LoadPetModels();
        PlayerManager.petManager.ModifyAllPropCount();
        PlayerManager.petManager.ModifyPetRealAttr();
        if (PetManager.allPets != null && PetManager.allPets.Count > 0)
        {
            bool bHadFind = false;
            int idx = 0;
            foreach (Pet pet in PetManager.allPets)
            {
                if (pet == null)
                {
                    continue;
                }

                // Life bar fraction. A max life of zero gives 0 instead of dividing by zero; 30 of
                // 120 gives 0.25.
                if (pet.iMaxLife == 0)
                {
                    pet.fLifeRatio = 0;
                }
                else
                {
                    pet.fLifeRatio = pet.iLife / (float)pet.iMaxLife;
                }
                // Owned count of each pet's aptitude reset item, read from the package, so the
                // attribute tab shows current have/need numbers.
                pet.resetAptitudeGoods.HaveCount = Control.packageManager.GetPropsMoneyCountByID(pet.resetAptitudeGoods.iGoods, 1);
                // Every pet in battle state is made current in turn, so the last such pet in the
                // list ends up selected.
                if (pet.isBattleState)
                {
                    SetCurrPetInfo(pet, idx);
                    bHadFind = true;
                }
                idx++;
            }

            // When no pet is in battle, the first list entry is shown.
            if (!bHadFind)
            {
                petGUI.SetCurrPetInfo(PetManager.allPets[0], 0);
            }
        }

        if (PetManager.petProps != null && PetManager.petProps.Length > 0)
        {
            bool bHadFind = false;
            // Picks the item whose goods id matches the one passed to Instance. If several match,
            // the last one wins; with no match, the first item is chosen.
            for (int i = 0; i < PetManager.petProps.Length; i++)
            {
                if (PetManager.petProps[i].iGoods == iWantoSelectPetPropsID)
                {
                    iSelectedPropIndex = i;
                    selectedProp = PetManager.petProps[i];
                    bHadFind = true;
                }
            }

            if (!bHadFind)
            {
                iSelectedPropIndex = 0;
                selectedProp = PetManager.petProps[0];
            }
        }


        if (PetManager.petEquipment != null && PetManager.petEquipment.Length > 0)
        {
            // The equipment selection restarts at index 0 on every load.
            iSelectedEquipmentIndex = 0;
            selectedEquipment = PetManager.petEquipment[iSelectedEquipmentIndex];
        }
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect stays unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    /// <summary>
    /// Releases the model view, layout resources, skill book icon and the manager's icons and
    /// models. It then detaches from the manager and clears the singleton, so the next Instance
    /// call builds a new object that needs Init again.
    /// </summary>
    public void Free()
    {
        modelView.Free();
        attrGuiRes.Free();
        skillLearnGuiRes.Free();
        composeGuiRes.Free();
        attrGuiRes = null;
        skillLearnGuiRes = null;

        if (selectedSkill != null && selectedSkill.texPicture != null)
        {
            Resource.FreeIcon(selectedSkill.strPictureName);
        }
        PlayerManager.petManager.FreeIcons();
        PlayerManager.petManager.FreePetModels();
        PlayerManager.petManager.petGUI = null;
        petGUI = null;
    }

    public void Open()
    {

        guiData.isShow = true;
    }

    /// <summary>
    /// Item counts are refreshed before the window is hidden and its resources are freed.
    /// </summary>
    public void Close()
    {
        //更新经验丹使用次数.
        PlayerManager.petManager.ModifyAllPropCount();
        guiData.isShow = false;
        Free();
    }

    public void Draw()
    {
        // Draws nothing until Open has set isShow. The group makes all layout rects relative to
        // the window origin.
        if (guiData == null || !guiData.isShow)
        {
            return;
        }
        GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
        ShowWindow(guiData.id);
        GUI.EndGroup();
    }
    #region 按钮事件响应处理
    //属性
    private void ShowWindow(int iWindowID)
    {
        // Draws the parts common to every tab: the title, the tab grid with its badges, the
        // buttons for events 3, 2 and 0, the current tab body, and the model and pet row.
        GUI.Label(attrGuiRes.rects[49], S._("宠物"), CommonText.str30leftStyles[0]); 
        //IfValueChanged
        Rect tabRect = new Rect(attrGuiRes.rects[39].x, attrGuiRes.rects[39].y, attrGuiRes.rects[39].width, attrGuiRes.rects[39].height * ShowNames.Length);
        // SelectionGrid returns the clicked tab or the current one. A difference raises
        // GUIEvent(1), and only that call copies the new value into iSelectedMainTab.
        iClickMainTab = MyGUI.SelectionGrid(tabRect, iSelectedMainTab, ShowNames, 1, CommonStyle.buttonStyle3, default(Color));

        for (int i = 0; i < showTip.Length; i++)
        {
            if (showTip[i])
            {
                GUI.DrawTexture(tipRects[i], attrGuiRes.images[72]);
            }
        }
        if (iClickMainTab != iSelectedMainTab)
        {
            GUIEvent(1);
        }

		//宠物图鉴
		GUI.DrawTexture(attrGuiRes.rects[83], attrGuiRes.images[83]);
		if(GUI.Button(attrGuiRes.rects[83], string.Empty, CommonStyle.circleEmptyButtonStyle))
		{
			GUIEvent(3);
		}

        if (GUI.Button(attrGuiRes.rects[84], string.Empty, lightUpStyle))
        {
            GUIEvent(2);
        }
        GUI.DrawTexture(attrGuiRes.rects[97], attrGuiRes.images[97]);
        //切换
        DrawTab();
        //show model and four values
        if (iClickMainTab != MAIN_TAB_DEMON)
        {
            // The model frame, model texture, power and score block and pet row are skipped while
            // the grid reports the compose tab.
            GUI.DrawTexture(attrGuiRes.rects[2], attrGuiRes.images[2]);
            modelView.Show();
            // Show renders the model, and the texture is drawn only once the render target exists.
            if (modelView.RenderTarget)
            {
                GUI.DrawTexture(attrGuiRes.rects[61], modelView.RenderTarget);
            }

            if (selectedPet != null)
            {
				GUI.Label(attrGuiRes.rects[1], S._("战斗力："), CommonText.str24rightStyles[12]);
				GUI.Label(attrGuiRes.rects[22], selectedPet.iPetZhanLi.ToString(), CommonText.str24leftStyles[0]);
				GUI.Label(attrGuiRes.rects[10], S._("宠物评分："), CommonText.str24rightStyles[12]);
                GUI.DrawTexture(attrGuiRes.rects[46], selectedPet.texScoreIcon);
            }
            DrawAllPets(PetManager.allPets);
        }

        if (GUI.Button(attrGuiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(0);
        }

    }
    //不管何种状态都显示
    private void DrawAllPets(List<Pet> pets)
    {
        // Draws eight pet slots with icon, selection frame, battle flag and light-up toggle, an
        // add button in the first free slot, and the action buttons for the selected pet. The
        // action buttons are greyed labels when no pet is selected.
        GUI.DrawTexture(attrGuiRes.rects[14], attrGuiRes.images[14]);
        GUI.DrawTexture(attrGuiRes.rects[5], attrGuiRes.images[5]);
        // Ends as the pet count. With 3 pets the add button goes in slot 3, and with none it goes
        // in slot 0. With eight or more pets no add button is drawn, and pets past the eighth get
        // no slot.
        int maxLineUsePets = 0;
        if (pets == null || pets.Count <= 0)
        {
            for (int i = 0; i < petRects.Length; i++)
            {
                GUI.DrawTexture(petRects[i], attrGuiRes.images[11]);
            }
        }
        else if (pets != null && pets.Count > 0)
        {
            maxLineUsePets = pets.Count;
            for (int i = 0; i < petRects.Length; i++)
            {
                GUI.DrawTexture(petRects[i], attrGuiRes.images[11]);
                if (pets.Count <= i)
                {
                    continue;
                }
                if (pets[i].icon != null)
                {
                    GUI.DrawTexture(petRects[i], pets[i].icon);
                }
                if (iSelectedPetIndex == i)
                {
                    GUI.DrawTexture(petRects[i], CommonTexture2.SelectFrameCircle);
                }
                if (pets[i].isBattleState)
                {
                    GUI.DrawTexture(petFlagRects[i], attrGuiRes.images[62]);
                }
                
                // Clicking an icon selects that pet through GUIEvent(12). Clicking its light
                // toggle raises GUIEvent(20), which both toggles the light-up state and selects
                // the pet.
                if (GUI.Button(petRects[i], string.Empty, GUIStyle.none))
                {
                    iClickPetIndex = i;
                    GUIEvent(12);
                }
                if (pets[i].isLightUp)
                {
                    GUI.DrawTexture(petLightRects[i], attrGuiRes.images[101]);
                }
                else
                {
                    GUI.DrawTexture(petLightRects[i], attrGuiRes.images[98]);
                }
                if (GUI.Button(petLightRects[i], string.Empty, GUIStyle.none))
                {
                    iClickPetIndex = i;
                    GUIEvent(20);
                }
                
            }
        }

        if (maxLineUsePets >= 0 && maxLineUsePets < petRects.Length)
        {
            GUI.DrawTexture(petAddRects[maxLineUsePets], attrGuiRes.images[32]);
            if (GUI.Button(petRects[maxLineUsePets], string.Empty, CommonStyle.circleEmptyButtonStyle))
            {
                GUIEvent(10);
            }
        }

        if (selectedPet != null)
        {
            MyGUI.Label(attrGuiRes.rects[23], string.Format("Lv.{0}", selectedPet.iLevel), CommonText.str30middleStyles[4]);
            // The marker image is drawn for pets whose isNormalPet is false.
            if (!selectedPet.isNormalPet)
            {
                GUI.DrawTexture(attrGuiRes.rects[59], attrGuiRes.images[59]);
            }
            GUI.Label(attrGuiRes.rects[52], selectedPet.strName, CommonText.str26middleStyles[10]);
            if (GUI.Button(attrGuiRes.rects[19], string.Empty, CommonStyle.modifyNameStyle))
            {
                GUIEvent(11);
            }
            if (MyGUI.Button(attrGuiRes.rects[27], S._("放生"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(13);
            }
            // Only one of rest or join battle is offered, depending on the current state.
            // GUIEvent(14) and GUIEvent(15) send state 0 and state 1.
            if (selectedPet.isBattleState)
            {
                if (MyGUI.Button(attrGuiRes.rects[26], S._("休息"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent(14);
                }
            }
            else
            {
                if (MyGUI.Button(attrGuiRes.rects[26], S._("参战"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                {
                    GUIEvent(15);
                }
            }

            if (MyGUI.Button(attrGuiRes.rects[77], S._("展示"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(19);
            }
        }
        else
        {
            // With no selected pet, the three action buttons are drawn as grey backgrounds with
            // labels, so they cannot be clicked.
            Graphics.DrawGrayTexture(attrGuiRes.rects[27], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(attrGuiRes.rects[27], S._("放生"), CommonText.str24middleStyles[10]);

            Graphics.DrawGrayTexture(attrGuiRes.rects[26],CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(attrGuiRes.rects[26], S._("休息"), CommonText.str24middleStyles[10]);

            Graphics.DrawGrayTexture(attrGuiRes.rects[77], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(attrGuiRes.rects[77], S._("展示"), CommonText.str24middleStyles[10]);
        }
    }
    //切换
    private void DrawTab()
    {
        // Chooses the tab body from the committed index, so a click appears here only after
        // GUIEvent(1) has copied it.
        switch (iSelectedMainTab)
        {
            //主标签--属性
            case MAIN_TAB_ATTRIBUTE:
                DrawAttributeTab();
                break;
            //主标签--合成
            case MAIN_TAB_DEMON:
                DrawComposeTab();
                break;
            //主标签--装备
            case MAIN_TAB_EQUIPMENT:
                DrawEquipmentTab(PetManager.petEquipment);
                break;
            //主标签--技能
            case MAIN_TAB_LEARN_SKILL:
                DrawLearnSkillTab();
                break;
        }
    }
    //主标签--属性
    private void DrawAttributeTab()
    {
        // Draws stat names and values, the experience, growth, life and four aptitude bars, the
        // reset-item controls, the item grid and the chosen item's buttons. With no selected pet,
        // every value reads 0 and the method returns before the bars and the grid.
        Graphics.DrawTextureWithPixBorder(attrGuiRes.rects[12], attrGuiRes.images[12], 60);

        GUI.DrawTexture(attrGuiRes.rects[41], attrGuiRes.images[41]);
        // Attribute names come from a shared table, looked up by index.
        GUI.Label(attrGuiRes.rects[30], EnumManager.strEnumAttrName[4], CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[33], EnumManager.strEnumAttrName[5], CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[34], EnumManager.strEnumAttrName[7], CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[35], EnumManager.strEnumAttrName[9], CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[36], EnumManager.strEnumAttrName[11], CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[43], EnumManager.strEnumAttrName[6], CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[44], EnumManager.strEnumAttrName[8], CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[45], EnumManager.strEnumAttrName[10], CommonText.str16leftStyles[0]);

        GUI.Label(attrGuiRes.rects[81], S._("攻击资质:"), CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[85], S._("防御资质:"), CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[86], S._("成  长  值:"), CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[108], S._("寿  命  值:"), CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[87], S._("体力资质:"), CommonText.str16leftStyles[0]);
        GUI.Label(attrGuiRes.rects[88], S._("敏捷资质:"), CommonText.str16leftStyles[0]);

        GUI.DrawTexture(attrGuiRes.rects[8], attrGuiRes.images[68]);
        GUI.DrawTexture(attrGuiRes.rects[68], attrGuiRes.images[68]);
        GUI.DrawTexture(attrGuiRes.rects[89], attrGuiRes.images[68]);
        GUI.DrawTexture(attrGuiRes.rects[18], attrGuiRes.images[68]);
        GUI.DrawTexture(attrGuiRes.rects[28], attrGuiRes.images[68]);
        GUI.DrawTexture(attrGuiRes.rects[94], attrGuiRes.images[68]);
        GUI.DrawTexture(attrGuiRes.rects[99], attrGuiRes.images[99]);


        GUI.DrawTexture(attrGuiRes.rects[6], attrGuiRes.images[6]);
        GUI.DrawTexture(attrGuiRes.rects[7], attrGuiRes.images[7]);

        // Opens the help text through GUIEvent(18).
        if (GUI.Button(attrGuiRes.rects[71], string.Empty, CommonStyle.buttonStyle61))
        {
            GUIEvent(18);
        }
        
        if (selectedPet == null)
        {
            GUI.Label(attrGuiRes.rects[50], "0", CommonText.str16leftStyles[0]);
            GUI.Label(attrGuiRes.rects[47], "0", CommonText.str16leftStyles[0]);
            GUI.Label(attrGuiRes.rects[106], "0", CommonText.str16leftStyles[0]);
            GUI.Label(attrGuiRes.rects[48], "0", CommonText.str16leftStyles[0]);
            GUI.Label(attrGuiRes.rects[51], "0", CommonText.str16leftStyles[0]);
            GUI.Label(attrGuiRes.rects[53], "0", CommonText.str16leftStyles[0]);
            GUI.Label(attrGuiRes.rects[54], "0", CommonText.str16leftStyles[0]);
            GUI.Label(attrGuiRes.rects[55], "0", CommonText.str16leftStyles[0]);

            GUI.Label(attrGuiRes.rects[91], "0", CommonText.str16middleStyles[0]);
            GUI.Label(attrGuiRes.rects[21], "0", CommonText.str16middleStyles[0]);
            GUI.Label(attrGuiRes.rects[92], "0", CommonText.str16middleStyles[0]);
            GUI.Label(attrGuiRes.rects[96], "0", CommonText.str16middleStyles[0]);
            GUI.Label(attrGuiRes.rects[93], "0", CommonText.str16middleStyles[0]);
            GUI.Label(attrGuiRes.rects[109], "0", CommonText.str16middleStyles[0]);
            GUI.Label(attrGuiRes.rects[17], "0/0", CommonText.str16middleStyles[0]);
            Graphics.DrawGrayTexture(attrGuiRes.rects[102], CommonStyle.buttonStyle.normal.background);
            // The reset button is shown greyed here because no pet is selected.
            MyGUI.Label(attrGuiRes.rects[102], S._("洗炼"), CommonText.str24middleStyles[10]);
            return;
        }

        // The group is the bar rect with its width scaled by the ratio, so the full-width texture
        // drawn inside it is clipped. For example, a 200-pixel bar at 0.25 shows its left 50
        // pixels.
        GUI.BeginGroup(RatioWidthRect(attrGuiRes.rects[24], fCurrExpRatio));

        Rect expRatioRect = new Rect(0, 0, attrGuiRes.rects[24].width, attrGuiRes.rects[24].height);
        GUI.DrawTexture(expRatioRect, attrGuiRes.images[24]);
        // Highlights the bar that the selected item affects: EExp for experience, ELife for life,
        // and EAptitude with affectAptitudeType 0, 1, 2, 3 or 4 for power, defense, physique,
        // agility or growth.
        if (selectedProp != null && selectedProp.AffectType == EPetAttribute.EExp)
        {
            
            Graphics.DrawHighLightTexture(expRatioRect, attrGuiRes.images[24]);
        }
        GUI.EndGroup();
        // A zero iUpdateExpe shows the max-level text instead of the current/needed counter.
        if (selectedPet.iUpdateExpe > 0)
        {
            MyGUI.Label(attrGuiRes.rects[17], string.Format("{0}/{1}", selectedPet.iCurExpe, selectedPet.iUpdateExpe), CommonText.str16middleStyles[0]);
        }
        else
        {
            MyGUI.Label(attrGuiRes.rects[17], S._("已满级"), CommonText.str16middleStyles[7]);
        }
        MyGUI.Label(attrGuiRes.rects[106], selectedPet.iRealMaxHP.ToString(), CommonText.str16leftStyles[0]);
        MyGUI.Label(attrGuiRes.rects[50], selectedPet.iRealAttack.ToString(), CommonText.str16leftStyles[0]);
        MyGUI.Label(attrGuiRes.rects[47], selectedPet.iRealPoFang.ToString(), CommonText.str16leftStyles[0]);
        MyGUI.Label(attrGuiRes.rects[48], selectedPet.iRealTenacity.ToString(), CommonText.str16leftStyles[0]);
        MyGUI.Label(attrGuiRes.rects[51], selectedPet.iRealDodge.ToString(), CommonText.str16leftStyles[0]);
        MyGUI.Label(attrGuiRes.rects[53], selectedPet.iRealDefense.ToString(), CommonText.str16leftStyles[0]);
        MyGUI.Label(attrGuiRes.rects[54], selectedPet.iRealCrit.ToString(), CommonText.str16leftStyles[0]);
        MyGUI.Label(attrGuiRes.rects[55], selectedPet.iRealHit.ToString(), CommonText.str16leftStyles[0]);
        // Reset item block: icon, owned/needed count coloured by iCountColor, and name coloured by
        // iQuality.
        if (selectedPet != null && selectedPet.resetAptitudeGoods != null)
        {
            GUI.DrawTexture(attrGuiRes.rects[7], selectedPet.resetAptitudeGoods.icon);
            MyGUI.Label(attrGuiRes.rects[103], string.Format("{0}/{1}", selectedPet.resetAptitudeGoods.HaveCount, selectedPet.resetAptitudeGoods.iNeedCount), CommonText.str18middleStyles[selectedPet.resetAptitudeGoods.iCountColor]);
            MyGUI.Label(attrGuiRes.rects[104], selectedPet.resetAptitudeGoods.strName, CommonText.str16rightStyles[selectedPet.resetAptitudeGoods.iQuality]);

            if (GUI.Button(attrGuiRes.rects[7], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
            }
        }

        GUI.BeginGroup(RatioWidthRect(attrGuiRes.rects[70], selectedPet.fSavvyAptitudeRatio));

        Rect savyAptitudeRect = new Rect(0, 0, attrGuiRes.rects[70].width, attrGuiRes.rects[70].height);
        GUI.DrawTexture(savyAptitudeRect, attrGuiRes.images[70]);
        if (selectedProp != null && selectedProp.AffectType == EPetAttribute.EAptitude && selectedProp.affectAptitudeType == 4)
        {
            
            Graphics.DrawHighLightTexture(savyAptitudeRect, attrGuiRes.images[65]);
        }


        GUI.EndGroup();
        GUI.BeginGroup(RatioWidthRect(attrGuiRes.rects[9], selectedPet.fLifeRatio));

        Rect lifeRatioRect = new Rect(0, 0, attrGuiRes.rects[9].width, attrGuiRes.rects[9].height);
        GUI.DrawTexture(lifeRatioRect, attrGuiRes.images[70]);
        if (selectedProp != null && selectedProp.AffectType == EPetAttribute.ELife)
        {
            
            Graphics.DrawHighLightTexture(lifeRatioRect, attrGuiRes.images[65]);
        }

        GUI.EndGroup();
        GUI.BeginGroup(RatioWidthRect(attrGuiRes.rects[90], selectedPet.fPowerAptitudeRatio));

        Rect powerAptitudeRatioRect = new Rect(0, 0, attrGuiRes.rects[90].width, attrGuiRes.rects[90].height);
        GUI.DrawTexture(powerAptitudeRatioRect, attrGuiRes.images[70]);
        if (selectedProp != null && selectedProp.AffectType == EPetAttribute.EAptitude && selectedProp.affectAptitudeType == 0)
        {
            
            Graphics.DrawHighLightTexture(powerAptitudeRatioRect, attrGuiRes.images[65]);
        }


        GUI.EndGroup();

        GUI.BeginGroup(RatioWidthRect(attrGuiRes.rects[20], selectedPet.fPhysiqueAptitudeRatio));

        Rect physiqueAptitudeRatioRect = new Rect(0, 0, attrGuiRes.rects[20].width, attrGuiRes.rects[20].height);
        GUI.DrawTexture(physiqueAptitudeRatioRect, attrGuiRes.images[70]);
        if (selectedProp != null && selectedProp.AffectType == EPetAttribute.EAptitude && selectedProp.affectAptitudeType == 2)
        {
            
            Graphics.DrawHighLightTexture(physiqueAptitudeRatioRect, attrGuiRes.images[65]);
        }


        GUI.EndGroup();

        GUI.BeginGroup(RatioWidthRect(attrGuiRes.rects[29], selectedPet.fDefenseAptitudeRatio));

        Rect defenseAptitudeRatioRect = new Rect(0, 0, attrGuiRes.rects[29].width, attrGuiRes.rects[29].height);
        GUI.DrawTexture(defenseAptitudeRatioRect, attrGuiRes.images[70]);
        if (selectedProp != null && selectedProp.AffectType == EPetAttribute.EAptitude && selectedProp.affectAptitudeType == 1)
        {
            
            Graphics.DrawHighLightTexture(defenseAptitudeRatioRect, attrGuiRes.images[65]);
        }


        GUI.EndGroup();
        GUI.BeginGroup(RatioWidthRect(attrGuiRes.rects[95], selectedPet.fAgilityAptitudeRatio));

        Rect agilityAptitudeRatioRect = new Rect(0, 0, attrGuiRes.rects[95].width, attrGuiRes.rects[95].height);
        GUI.DrawTexture(agilityAptitudeRatioRect, attrGuiRes.images[70]);
        if (selectedProp != null && selectedProp.AffectType == EPetAttribute.EAptitude && selectedProp.affectAptitudeType == 3)
        {
            
            Graphics.DrawHighLightTexture(agilityAptitudeRatioRect, attrGuiRes.images[65]);
        }
        GUI.EndGroup();
        // Current/maximum text for life, growth and the four aptitudes.
        MyGUI.Label(attrGuiRes.rects[109], selectedPet.iLife + "/" + selectedPet.iMaxLife, CommonText.str14middleStyles[0]);
        MyGUI.Label(attrGuiRes.rects[93], selectedPet.iSavvyAptitude + "/" + selectedPet.iMaxSavvyAptitude, CommonText.str14middleStyles[0]);
        MyGUI.Label(attrGuiRes.rects[91], selectedPet.iPowerAptitude + "/" + selectedPet.iMaxPowerAptitude, CommonText.str14middleStyles[0]);
        MyGUI.Label(attrGuiRes.rects[92], selectedPet.iDefenseAptitude + "/" + selectedPet.iMaxDefenseAptitude, CommonText.str14middleStyles[0]);
        MyGUI.Label(attrGuiRes.rects[21], selectedPet.iPhysiqueAptitude + "/" + selectedPet.iMaxPhysiqueAptitude, CommonText.str14middleStyles[0]);
        MyGUI.Label(attrGuiRes.rects[96], selectedPet.iAgilityAptitude + "/" + selectedPet.iMaxAgilityAptitude, CommonText.str14middleStyles[0]);

        // buttonStyle25 is shared. Its font size is raised here and restored at the end of the
        // method, so the item buttons below, which use the same style, also draw at Size20.
        GUIStyle style = CommonStyle.buttonStyle25;
        int iLastFontSize = style.fontSize;
        style.fontSize = (int)CommonFont.Size20;
        if (MyGUI.Button(attrGuiRes.rects[102], S._("洗炼"), style, CommonText.outLineColors[3]))
        {
            GUIEvent(17);
        }
        Graphics.DrawTextureWithPixBorder(attrGuiRes.rects[3], attrGuiRes.images[3], 30);
        // Item grid, drawn only when PetManager.petProps has entries.
        if (PetManager.petProps != null && PetManager.petProps.Length > 0)
        {
            GUI.BeginGroup(attrGuiRes.rects[111]);
            Rect skillRt = new Rect(attrGuiRes.rects[4]);
            Rect fontRt = new Rect(attrGuiRes.rects[80]);
            Rect maskRt = new Rect(attrGuiRes.rects[79]);
            float fontXMargin = attrGuiRes.rects[80].x - attrGuiRes.rects[4].x;
            float fontYMargin = attrGuiRes.rects[80].y - attrGuiRes.rects[4].y;
            float maskXmargin = attrGuiRes.rects[79].x - attrGuiRes.rects[4].x;
            float maskYmargin = attrGuiRes.rects[79].y - attrGuiRes.rects[4].y;
            int idx = 0;
            foreach (PetProp prop in PetManager.petProps)
            {
                // Cell idx goes in column idx % 4 and row idx / 4, shifted by the scroll position;
                // idx 5 is column 1, row 1. Subtracting rect 111's x makes the position relative
                // to the group.
                skillRt.x = (idx % 4) * attrGuiRes.rects[110].width + attrGuiRes.rects[4].x - attrGuiRes.rects[111].x;
                skillRt.y = (idx / 4) * attrGuiRes.rects[110].height + propSlide.CurrSlidePos;
                fontRt.x = skillRt.x + fontXMargin;
                fontRt.y = skillRt.y + fontYMargin;
                maskRt.x = skillRt.x + maskXmargin;
                maskRt.y = skillRt.y + maskYmargin;
                GUI.DrawTexture(skillRt, skillBgTex);
                // Items with none owned are drawn grey but can still be selected.
                if (prop.HaveCount > 0)
                {
                    GUI.DrawTexture(skillRt, prop.icon);
                }
                else
                {
                    Graphics.DrawGrayTexture(skillRt, prop.icon);
                }
                
                
                GUI.DrawTexture(maskRt, attrGuiRes.images[79]);
				MyGUI.Label(fontRt, prop.HaveCount.ToString(), CommonText.str16middleStyles[prop.iCountColor]);
                if (iSelectedPropIndex == idx)
                {
                    GUI.DrawTexture(skillRt, CommonTexture2.SelectFrameSquare);
                }
                // Because && short-circuits, GUI.Button is not called at all without focus. A
                // click also needs propSlide.IsClick to be true.
                if (guiData.isFocus && GUI.Button(skillRt, string.Empty, CommonStyle.rectEmptyButtonStyle) && propSlide.IsClick)
                {
                    iClickPropIndex = idx;
                    GUIEvent(33);
                }
                idx++;
            }
            // Scroll length is the row count rounded up, times the row height. For example, 9
            // items give 2 + 1 = 3 rows.
            propSlide.MaxLength = (idx / 4 + ((idx % 4) > 0 ? 1 : 0)) * attrGuiRes.rects[110].height;
            GUI.EndGroup();
        }
        if (selectedProp != null)
        {
            GUI.Label(attrGuiRes.rects[113], selectedProp.strName, CommonText.str16middleStyles[4]);
            // ELife and EAptitude offer a single use. EExp and any other type share the default
            // branch, which adds a multi-use button when more than one item is owned. With none
            // owned, every branch shows a button that opens drop info.
            switch (selectedProp.AffectType)
            {
                case EPetAttribute.ELife:
                    GUI.Label(attrGuiRes.rects[60], string.Format(S._("每次提升：{0}"), selectedProp.iAffectValue.ToString()), CommonText.str18leftStyles[0]);
                    if (selectedProp.HaveCount > 0)
                    {
                        if (MyGUI.Button(attrGuiRes.rects[112], S._("使用"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
                        {
                            GUIEvent(31);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(attrGuiRes.rects[112], S._("获取途径"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
                        {
                            GUIEvent(30);
                        }
                    }
                    break;
                case EPetAttribute.EExp:
                default:
                    GUI.Label(attrGuiRes.rects[60], string.Format(S._("每次提升：{0}"), selectedProp.iAffectValue.ToString()), CommonText.str18leftStyles[10]);
                    if (selectedProp.HaveCount > 0)
                    {
                        if (MyGUI.Button(attrGuiRes.rects[112], S._("使用1次"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
                        {
                            GUIEvent(31);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(attrGuiRes.rects[112],  S._("获取途径"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
                        {
                            GUIEvent(30);
                        }
                    }

                    if (selectedProp.HaveCount > 1)
                    {
                        if (MyGUI.Button(attrGuiRes.rects[117], S._("使用多次"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
                        {
                            GUIEvent(32);
                        }
                    }
                    break;
                case EPetAttribute.EAptitude:
                    GUI.Label(attrGuiRes.rects[60], string.Format(S._("每次提升：{0}"), selectedProp.iAffectValue.ToString()), CommonText.str18leftStyles[0]);
                    // Aptitude items also show iSurUseTime, which ModifyUseTime refreshes for the
                    // current pet.
                    GUI.Label(attrGuiRes.rects[114], string.Format(S._("剩余次数:{0}"), selectedProp.iSurUseTime.ToString()), CommonText.str18leftStyles[0]);
                    if (selectedProp.HaveCount > 0)
                    {
                        if (MyGUI.Button(attrGuiRes.rects[112], S._("使用"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
                        {
                            GUIEvent(31);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(attrGuiRes.rects[112], S._("获取途径"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
                        {
                            GUIEvent(30);
                        }
                    }

                    break;
            }
        }
        // Restores the shared style's size, so other windows that use buttonStyle25 keep their own
        // size.
        style.fontSize = iLastFontSize;
    }

    /// <summary>
    /// Keeps position and height and scales the width by ratio. The result serves both as a
    /// clipping group on the attribute tab and as a direct draw rect on the compose tab.
    /// </summary>
    private Rect RatioWidthRect(Rect rect, float ratio)
    {
        return new Rect(rect.x, rect.y, rect.width * ratio, rect.height);
    }
    
    //主标签--习得技能
    private void DrawLearnSkillTab()
    {

        // Draws the active skills with their reset offer, then the passive skill grid and the
        // skill-book slot with its learn button.
        Graphics.DrawTextureWithPixBorder(skillLearnGuiRes.rects[12], skillLearnGuiRes.images[12], 60);
        GUI.DrawTexture(skillLearnGuiRes.rects[17], skillLearnGuiRes.images[18]);

        //主动技能
        GUI.Label(skillLearnGuiRes.rects[20], S._("主动技能"), CommonText.str20middleStyles[5]);
        GUI.Label(skillLearnGuiRes.rects[1], strActiveSkillDes, CommonText.str14leftStyles[0]);
        Graphics.DrawTextureWithPixBorder(skillLearnGuiRes.rects[21], skillLearnGuiRes.images[3], 20);
        int maxLineUseSkillBooks = 0;
        if (selectedPet != null && selectedPet.activeSkills != null && selectedPet.activeSkills.Count > 0)
        {
            maxLineUseSkillBooks = selectedPet.activeSkills.Count;
            // At least four active cells are drawn, and extra active skills extend the row past
            // four. Nothing is drawn here when the pet has no active skills, so
            // maxLineUseSkillBooks stays 0.
            int lineCount = selectedPet.activeSkills.Count > SKILL_COUNT_PET_LINE ? selectedPet.activeSkills.Count : SKILL_COUNT_PET_LINE;
            //第一个要一直都显示
            for (int i = 0; i < lineCount; i++)
            {
                float offx = i * skillLearnGuiRes.rects[24].width;
                Rect itemRt = new Rect(skillLearnGuiRes.rects[22].x + offx, skillLearnGuiRes.rects[22].y, skillLearnGuiRes.rects[22].width, skillLearnGuiRes.rects[22].height);
                if (i < selectedPet.activeSkills.Count)
                {
                    GUI.DrawTexture(itemRt, CommonTexture2.PropsColorBGSquare[(int)selectedPet.activeSkills[i].Quality]);
                    if (selectedPet.activeSkills[i].icon)
                    {
                        GUI.DrawTexture(itemRt, selectedPet.activeSkills[i].icon);
                    }
                    if (GUI.Button(itemRt, string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        clickSkill = selectedPet.activeSkills[i];
                        GUIEvent(27);
                    }
                }
                else
                {
                    GUI.DrawTexture(itemRt, skillLearnGuiRes.images[15]);
                }
            }
        }

        GUIStyle style = CommonStyle.buttonStyle25;
        int iLastFontSize = style.fontSize;
        style.fontSize = (int)CommonFont.Size20;
        if (selectedPet != null && selectedPet.resetSkillGoods != null)
        {
            // The reset offer appears only while the pet has fewer active skills than
            // iMaxActiveSkillsCount; otherwise a full notice replaces it. Without a selected pet
            // or a reset item, neither appears.
            if (maxLineUseSkillBooks < selectedPet.iMaxActiveSkillsCount)
            {
                GUI.DrawTexture(skillLearnGuiRes.rects[28], CommonTexture2.PropsColorBGSquare[selectedPet.resetSkillGoods.iQuality]);
                GUI.DrawTexture(skillLearnGuiRes.rects[28], selectedPet.resetSkillGoods.icon);
                MyGUI.Label(skillLearnGuiRes.rects[103], string.Format("{0}/{1}", selectedPet.resetSkillGoods.HaveCount, selectedPet.resetSkillGoods.iNeedCount), CommonText.str18middleStyles[selectedPet.resetSkillGoods.iCountColor]);
                MyGUI.Label(skillLearnGuiRes.rects[29], selectedPet.resetSkillGoods.strName, CommonText.str14middleStyles[selectedPet.resetSkillGoods.iQuality]);
                if (MyGUI.Button(skillLearnGuiRes.rects[30], S._("洗炼"), style, CommonText.outLineColors[3]))
                {
                    GUIEvent(16);
                }
            }
            else
            {
				MyGUI.Label(skillLearnGuiRes.rects[35], S._("技能已满！"), CommonText.str20middleStyles[7]);
            }
        }

        //被动技能
        GUI.DrawTexture(skillLearnGuiRes.rects[16], skillLearnGuiRes.images[16]);
        GUI.DrawTexture(skillLearnGuiRes.rects[18], skillLearnGuiRes.images[18]);
        GUI.Label(skillLearnGuiRes.rects[19], S._("被动技能"), CommonText.str20middleStyles[5]);
        GUI.Label(skillLearnGuiRes.rects[2], strPassivitySkillDes, CommonText.str14upperleftStyles[0]);

        Graphics.DrawTextureWithPixBorder(skillLearnGuiRes.rects[3], skillLearnGuiRes.images[3], 20);
        if (selectedPet != null)
        {
            // Passive skills go through DrawSkills, which pads to eight cells.
            DrawSkills(selectedPet.passivitySkills, skillLearnGuiRes.rects[4], skillLearnGuiRes.rects[15], skillLearnGuiRes.rects[5], ref learnPassivitySkillSlide);
        }

        GUI.DrawTexture(skillLearnGuiRes.rects[11], skillLearnGuiRes.images[11]);
        // Without a book, the slot shows a plus and a greyed learn button. With one, its picture
        // and name are drawn and learning goes through GUIEvent(21). Clicking the slot in either
        // state opens the picker through GUIEvent(22).
        if (selectedSkill == null)
        {
            GUI.DrawTexture(skillLearnGuiRes.rects[32], skillLearnGuiRes.images[32]);
            if (GUI.Button(skillLearnGuiRes.rects[11], string.Empty, CommonStyle.circleEmptyButtonStyle))
            {
                GUIEvent(22);
            }
            GUI.Label(skillLearnGuiRes.rects[52], S._("点击＋号放入被动技能书"), CommonText.str14rightStyles[0]);
            Graphics.DrawGrayTexture(skillLearnGuiRes.rects[102], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(skillLearnGuiRes.rects[102], S._("学习"), CommonText.str24middleStyles[10]);
        }
        else
        {
            GUI.DrawTexture(skillLearnGuiRes.rects[11], selectedSkill.texPicture);
            FadeInOut.DrawAlpha(skillLearnGuiRes.rects[52]);
            GUI.Label(skillLearnGuiRes.rects[52], selectedSkill.strName, CommonText.str16rightStyles[selectedSkill.iQuality]);
            if (GUI.Button(skillLearnGuiRes.rects[11], string.Empty, GUIStyle.none))
            {
                GUIEvent(22);
            }

            if (MyGUI.Button(skillLearnGuiRes.rects[102], S._("学习"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
            {
                GUIEvent(21);
            }
        }
        style.fontSize = iLastFontSize;
    }

    /// <summary>
    /// Draws both compose inputs with name, aptitude bars and values, skills, and a click area that
    /// opens the pet picker for that side; an empty side shows a placeholder. The preview and the
    /// live compose button appear only when both sides are filled; otherwise a greyed button is
    /// drawn.
    /// </summary>
    private void DrawComposeTab()
    {
        Graphics.DrawTextureWithPixBorder(composeGuiRes.rects[12], composeGuiRes.images[12], 60);
        GUI.DrawTexture(composeGuiRes.rects[8], composeGuiRes.images[8]);
        GUI.DrawTexture(composeGuiRes.rects[13], composeGuiRes.images[13]);
        GUI.DrawTexture(composeGuiRes.rects[1], composeGuiRes.images[13]);
        GUI.DrawTexture(composeGuiRes.rects[5], composeGuiRes.images[5]);
        GUI.DrawTexture(composeGuiRes.rects[3], composeGuiRes.images[5]);

        GUI.Label(composeGuiRes.rects[2], S._("攻击资质:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[17], S._("防御资质:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[18], S._("成  长 值:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[76], S._("寿  命 值:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[19], S._("体力资质:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[20], S._("敏捷资质:"), CommonText.str16leftStyles[10]);

        GUI.Label(composeGuiRes.rects[81], S._("攻击资质:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[85], S._("防御资质:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[86], S._("成  长 值:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[78], S._("寿  命 值:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[87], S._("体力资质:"), CommonText.str16leftStyles[10]);
        GUI.Label(composeGuiRes.rects[88], S._("敏捷资质:"), CommonText.str16leftStyles[10]);


        GUI.DrawTexture(composeGuiRes.rects[21], composeGuiRes.images[89]);
        GUI.DrawTexture(composeGuiRes.rects[31], composeGuiRes.images[89]);
        GUI.DrawTexture(composeGuiRes.rects[34], composeGuiRes.images[89]);
        GUI.DrawTexture(composeGuiRes.rects[43], composeGuiRes.images[89]);
        GUI.DrawTexture(composeGuiRes.rects[94], composeGuiRes.images[89]);

        GUI.DrawTexture(composeGuiRes.rects[74], composeGuiRes.images[89]);
        GUI.DrawTexture(composeGuiRes.rects[71], composeGuiRes.images[89]);
        GUI.DrawTexture(composeGuiRes.rects[89], composeGuiRes.images[89]);

        // Cleared by whichever side is empty, so it stays true only when both pets are set.
        bool bFind = true;
        if (leftSelectedPet != null)
        {
            GUI.Label(composeGuiRes.rects[62], leftSelectedPet.strName,CommonText.str24leftStyles[4]);
            // Here the bar texture is drawn straight into the scaled rect, so it is squeezed to
            // fit rather than clipped as on the attribute tab.
            GUI.DrawTexture(RatioWidthRect(composeGuiRes.rects[26], leftSelectedPet.fPowerAptitudeRatio), composeGuiRes.images[90]);
            GUI.DrawTexture(RatioWidthRect(composeGuiRes.rects[32], leftSelectedPet.fPhysiqueAptitudeRatio), composeGuiRes.images[90]);
            GUI.DrawTexture(RatioWidthRect(composeGuiRes.rects[35], leftSelectedPet.fDefenseAptitudeRatio), composeGuiRes.images[90]);
            GUI.DrawTexture(RatioWidthRect(composeGuiRes.rects[44], leftSelectedPet.fAgilityAptitudeRatio), composeGuiRes.images[90]);

            GUI.Label(composeGuiRes.rects[28], leftSelectedPet.iPowerAptitude.ToString(), CommonText.str16middleStyles[0]);
            GUI.Label(composeGuiRes.rects[36], leftSelectedPet.iDefenseAptitude.ToString(), CommonText.str16middleStyles[0]);
            GUI.Label(composeGuiRes.rects[29], leftSelectedPet.iSavvyAptitude.ToString(), CommonText.str16leftStyles[2]);
            GUI.Label(composeGuiRes.rects[77], leftSelectedPet.iLife.ToString(), CommonText.str16leftStyles[2]);
            GUI.Label(composeGuiRes.rects[33], leftSelectedPet.iPhysiqueAptitude.ToString(), CommonText.str16middleStyles[0]);
            GUI.Label(composeGuiRes.rects[45], leftSelectedPet.iAgilityAptitude.ToString(), CommonText.str16middleStyles[0]);

            GUI.DrawTexture(composeGuiRes.rects[5], leftSelectedPet.icon);
            Graphics.DrawFlashLable(composeGuiRes.rects[5], S._("\n\n点击更换"), CommonText.str16middleStyles[0]);
            DrawSkills(leftSelectedPet.skills, composeGuiRes.rects[68], composeGuiRes.rects[4], composeGuiRes.rects[69], ref composeLeftSkillSlide);

            // Records the left side before GUIEvent(26) opens the picker, so the picked pet
            // returns to this side through SetComposePet.
            if (GUI.Button(composeGuiRes.rects[5], string.Empty, GUIStyle.none))
            {
                iClickComposPos = LEFT_COMPOS_PET;
                GUIEvent(26);
            }
            if (!leftSelectedPet.isNormalPet)
            {
                GUI.DrawTexture(composeGuiRes.rects[59], composeGuiRes.images[59]);
            }
        }
        else
        {
            // An empty side still gets a click area, so a pet can be picked for it.
            GUI.DrawTexture(composeGuiRes.rects[9], composeGuiRes.images[61]);
            if (GUI.Button(composeGuiRes.rects[5], string.Empty, GUIStyle.none))
            {
                iClickComposPos = LEFT_COMPOS_PET;
                GUIEvent(26);
            }
            bFind = false;
        }

        if (rightSelectedPet != null)
        {
            GUI.Label(composeGuiRes.rects[63], rightSelectedPet.strName, CommonText.str24leftStyles[4]);
            GUI.DrawTexture(RatioWidthRect(composeGuiRes.rects[90], rightSelectedPet.fPowerAptitudeRatio), composeGuiRes.images[90]);
            GUI.DrawTexture(RatioWidthRect(composeGuiRes.rects[72], rightSelectedPet.fPhysiqueAptitudeRatio), composeGuiRes.images[90]);
            GUI.DrawTexture(RatioWidthRect(composeGuiRes.rects[75], rightSelectedPet.fDefenseAptitudeRatio), composeGuiRes.images[90]);
            GUI.DrawTexture(RatioWidthRect(composeGuiRes.rects[95], rightSelectedPet.fAgilityAptitudeRatio), composeGuiRes.images[90]);

            GUI.Label(composeGuiRes.rects[91], rightSelectedPet.iPowerAptitude.ToString(), CommonText.str16middleStyles[0]);
            GUI.Label(composeGuiRes.rects[93], rightSelectedPet.iSavvyAptitude.ToString(), CommonText.str16leftStyles[2]);
            GUI.Label(composeGuiRes.rects[79], rightSelectedPet.iLife.ToString(), CommonText.str16leftStyles[2]);
            GUI.Label(composeGuiRes.rects[73], rightSelectedPet.iPhysiqueAptitude.ToString(), CommonText.str16middleStyles[0]);
            GUI.Label(composeGuiRes.rects[96], rightSelectedPet.iAgilityAptitude.ToString(), CommonText.str16middleStyles[0]);
            GUI.Label(composeGuiRes.rects[92], rightSelectedPet.iDefenseAptitude.ToString(), CommonText.str16middleStyles[0]);

            GUI.DrawTexture(composeGuiRes.rects[3], rightSelectedPet.icon);
            Graphics.DrawFlashLable(composeGuiRes.rects[3], S._("\n\n点击更换"), CommonText.str16middleStyles[0]);
            DrawSkills(rightSelectedPet.skills, composeGuiRes.rects[58], composeGuiRes.rects[11], composeGuiRes.rects[70], ref composeRightSkillSlide);
            if (GUI.Button(composeGuiRes.rects[3], string.Empty, GUIStyle.none))
            {
                iClickComposPos = RIGHT_COMPOS_PET;
                GUIEvent(26);
            }
            if (!rightSelectedPet.isNormalPet)
            {
                GUI.DrawTexture(composeGuiRes.rects[10], composeGuiRes.images[59]);
            }
        }
        else
        {
            GUI.DrawTexture(composeGuiRes.rects[61], composeGuiRes.images[61]);
            if (GUI.Button(composeGuiRes.rects[3], string.Empty, GUIStyle.none))
            {
                iClickComposPos = RIGHT_COMPOS_PET;
                GUIEvent(26);
            }
            bFind = false;
        }

        if (!bFind)
        {
            Graphics.DrawGrayTexture(composeGuiRes.rects[27], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(composeGuiRes.rects[27], S._("合成"), CommonText.str24middleStyles[10]);
        }
        else
        {
            DrawSynthesisPreview();
        }
    }

    /// <summary>
    /// 绘制合成预览
    /// </summary>
    private void DrawSynthesisPreview()
    {
        // Called only when both compose pets are set, so leftSelectedPet and rightSelectedPet are
        // not null here.
        GUI.DrawTexture(composeGuiRes.rects[14], composeGuiRes.images[12]);
        GUI.DrawTexture(composeGuiRes.rects[15], composeGuiRes.images[15]);
        GUI.Label(composeGuiRes.rects[16], S._("合成预览"), CommonText.str24middleStyles[4]);
        GUI.Label(composeGuiRes.rects[40], S._("资质范围:"), CommonText.str20leftStyles[0]);
        GUI.Label(composeGuiRes.rects[22], string.Format(S._("攻击资质:{0}"), strPowerAptitude), CommonText.str16leftStyles[0]);
        GUI.Label(composeGuiRes.rects[23], string.Format(S._("防御资质:{0}"), strDefenseAptitude), CommonText.str16leftStyles[0]);
        GUI.Label(composeGuiRes.rects[25], string.Format(S._("体力资质:{0}"), strPhysiqueAptitude), CommonText.str16leftStyles[0]);
        GUI.Label(composeGuiRes.rects[30], string.Format(S._("敏捷资质:{0}"), strAgilityAptitude), CommonText.str16leftStyles[0]);
        GUI.Label(composeGuiRes.rects[24], string.Format(S._("成长值:{0}"), strSavvy), CommonText.str16leftStyles[0]);
        GUI.Label(composeGuiRes.rects[41], string.Format(S._("寿命:{0}"), strLife), CommonText.str16leftStyles[0]);

        GUI.DrawTexture(composeGuiRes.rects[39], composeGuiRes.images[39]);

        GUI.Label(composeGuiRes.rects[42], S._("宠物概率"), CommonText.str20middleStyles[4]);
        GUI.Label(composeGuiRes.rects[46], S._("最多技能情况"), CommonText.str20middleStyles[4]);

        GUI.DrawTexture(composeGuiRes.rects[54], composeGuiRes.images[54]);
        GUI.DrawTexture(composeGuiRes.rects[53], composeGuiRes.images[4]);
        GUI.DrawTexture(composeGuiRes.rects[53], leftSelectedPet.icon);
        if (!leftSelectedPet.isNormalPet)
        {
            GUI.DrawTexture(composeGuiRes.rects[66], composeGuiRes.images[59]);
        }

        GUI.DrawTexture(composeGuiRes.rects[47], composeGuiRes.images[13]);
        GUI.DrawTexture(composeGuiRes.rects[80], composeGuiRes.images[13]);

        GUI.DrawTexture(composeGuiRes.rects[51], composeGuiRes.images[51]);

        GUI.DrawTexture(composeGuiRes.rects[52], composeGuiRes.images[54]);
        GUI.DrawTexture(composeGuiRes.rects[60], composeGuiRes.images[4]);
        GUI.DrawTexture(composeGuiRes.rects[60], rightSelectedPet.icon);
        if (!rightSelectedPet.isNormalPet)
        {
            GUI.DrawTexture(composeGuiRes.rects[99], composeGuiRes.images[59]);
        }
        // Clicking a pet's preview frame toggles the lock on that side through GUIEvent(23) or
        // GUIEvent(24).
        if (GUI.Button(composeGuiRes.rects[54], string.Empty, GUIStyle.none))
        {
            GUIEvent(23);
        }
        if (GUI.Button(composeGuiRes.rects[52], string.Empty, GUIStyle.none))
        {
            GUIEvent(24);
        }

        // Draws the preview skill lists built by SetComposePet, each with its own slide.
        DrawSkills(leftMaxSkills, composeGuiRes.rects[49], composeGuiRes.rects[48], composeGuiRes.rects[50], ref leftMaxSkillsSlide);
        DrawSkills(rightMaxSkills, composeGuiRes.rects[84], composeGuiRes.rects[82], composeGuiRes.rects[83], ref rightMaxSkillsSlide);

        // Unlocked, each side shows 50% and compose is enabled. Locked, the locked side shows 100%
        // and gets a marker. If a lock item is defined, compose is enabled only when its owned
        // count reaches iNeedCount; with no lock item, compose stays enabled.
        if (lockPetIndex == -1)
        {
            GUI.Label(composeGuiRes.rects[56], "50%", CommonText.str20middleStyles[4]);
            GUI.Label(composeGuiRes.rects[65], "50%", CommonText.str20middleStyles[4]);
            if (MyGUI.Button(composeGuiRes.rects[27], S._("合成"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(25);
            }
        }
        else
        {
            if (lockPetIndex == 0)
            {
                GUI.Label(composeGuiRes.rects[56], "100%", CommonText.str20middleStyles[4]);
                GUI.Label(composeGuiRes.rects[65], "0%", CommonText.str20middleStyles[4]);
                GUI.DrawTexture(composeGuiRes.rects[55], composeGuiRes.images[55]);
            }
            else
            {
                GUI.Label(composeGuiRes.rects[56], "0%", CommonText.str20middleStyles[4]);
                GUI.Label(composeGuiRes.rects[65], "100%", CommonText.str20middleStyles[4]);
                GUI.DrawTexture(composeGuiRes.rects[57], composeGuiRes.images[55]);
            }

            if (PetManager.lockPetGoods != null)
            {
                GUI.DrawTexture(composeGuiRes.rects[64], CommonTexture2.PropsColorBGSquare[PetManager.lockPetGoods.iQuality]);
                GUI.DrawTexture(composeGuiRes.rects[64], PetManager.lockPetGoods.icon);
                if (GUI.Button(composeGuiRes.rects[64], string.Empty, GUIStyle.none))
                {
                    GUIEvent(28);
                }
                MyGUI.Label(composeGuiRes.rects[98], string.Format("{0}/{1}", PetManager.lockPetGoods.HaveCount, PetManager.lockPetGoods.iNeedCount), CommonText.str18middleStyles[PetManager.lockPetGoods.iCountColor]);
                if (PetManager.lockPetGoods.HaveCount >= PetManager.lockPetGoods.iNeedCount)
                {
                    if (MyGUI.Button(composeGuiRes.rects[27], S._("合成"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GUIEvent(25);
                    }
                }
                else
                {
                    Graphics.DrawGrayTexture(composeGuiRes.rects[27], CommonStyle.buttonStyle.normal.background);
                    MyGUI.Label(composeGuiRes.rects[27], S._("合成"), CommonText.str24middleStyles[10]);
                }
            }
            else
            {
                if (MyGUI.Button(composeGuiRes.rects[27], S._("合成"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent(25);
                }
            }
        }

        MyGUI.Label(composeGuiRes.rects[97], S._("温馨提示：使用道具可以指定合成后的宠物，保留该宠物的主动技能。"), CommonText.str20leftStyles[0]);
    }
    /// <summary>
    /// 合成计算资质
    /// </summary>
    /// <param name="info"></param>
    /// <param name="Acur">A方资质</param>
    /// <param name="Bcur">B方资质</param>
    /// <param name="Amin">A方资质最小值</param>
    /// <param name="Amax">A方资质最大值</param>
    /// <param name="Bmin">B方资质最小值</param>
    /// <param name="Bmax">B方资质最大值</param>
    private void ComputeComposeAptitude(ref string info, int Acur, int Bcur, int Amin, int Amax, int Bmin, int Bmax)
    {
        // Averages the current, minimum and maximum values, then widens from the average toward
        // the averaged bounds by PetManager's ratios. The result never drops below the lower
        // minimum or rises above the higher maximum. Example: current 100 and 60, minimums 50 and
        // 30, maximums 150 and 110 give 80, 40 and 130; with both ratios 0.5 the range is max(60,
        // 30) to min(105, 150), i.e. "60-105".
        int iAim = (int)((Acur + Bcur) * 0.5f);
        int iMin = (int)((Amin + Bmin) * 0.5f);
        int iMax = (int)((Amax + Bmax) * 0.5f);
        // The (int) cast truncates, so a bound of 60.9 becomes 60.
        int lastMin = (int)Mathf.Max(iAim - (iAim - iMin) * PetManager.fMinAptitudeRatio, Mathf.Min(Amin, Bmin));
        int lastMax = (int)Mathf.Min(iAim + (iMax - iAim) * PetManager.fMaxAptitudeRatio, Mathf.Max(Amax, Bmax));
        info = string.Format("{0}-{1}", lastMin, lastMax);
    }

    /// <summary>
    /// 绘制装备标签
    /// </summary>
    /// <param name="equipments"></param>
    private void DrawEquipmentTab(PetEquipment[] equipments)
    {
        // Draws six equipment slots with selection frame and level-up badges, then the selected
        // item's level, current and next effect, up to four materials, the required player level,
        // and an upgrade button.
        Graphics.DrawTextureWithPixBorder(equipmentGuiRes.rects[15], equipmentGuiRes.images[15], 60);
        GUI.DrawTexture(equipmentGuiRes.rects[20], equipmentGuiRes.images[20]);

        for (int i = 0; i < equipmentNeedPropRects.Length; i++)
        {
            GUI.DrawTexture(equipmentNeedPropRects[i], equipmentGuiRes.images[23]);
        }
        
        GUI.DrawTexture(equipmentGuiRes.rects[21], equipmentGuiRes.images[21]);
        GUI.DrawTexture(equipmentGuiRes.rects[25], equipmentGuiRes.images[23]);
        GUI.DrawTexture(equipmentGuiRes.rects[17], equipmentGuiRes.images[23]);
        GUI.DrawTexture(equipmentGuiRes.rects[11], equipmentGuiRes.images[23]);
        GUI.DrawTexture(equipmentGuiRes.rects[12], equipmentGuiRes.images[23]);
        GUI.DrawTexture(equipmentGuiRes.rects[18], equipmentGuiRes.images[23]);
        GUI.DrawTexture(equipmentGuiRes.rects[10], equipmentGuiRes.images[23]);

        Graphics.DrawTextureWithPixBorder(equipmentGuiRes.rects[1], equipmentGuiRes.images[1], 50);
        GUI.DrawTexture(equipmentGuiRes.rects[28], equipmentGuiRes.images[28]);
        GUI.Label(equipmentGuiRes.rects[26], S._("当前属性："), CommonText.str24middleStyles[9]);
        GUI.Label(equipmentGuiRes.rects[33], S._("下级属性："), CommonText.str24middleStyles[9]);

        if (equipments != null)
        {
            // Slots past the end of the equipment array show an empty image. With a null array,
            // only the background cells are drawn.
            for (int index = 0; index < equipmentRects.Length; index++)
            {
                if (index < equipments.Length)
                {
                    if (index == iSelectedEquipmentIndex)
                    {
                        GUI.DrawTexture(equipmentRects[index], CommonTexture2.SelectFrameSquare);
                    }
                    if (equipments[index].icon)
                    {
                        GUI.DrawTexture(equipmentRects[index], equipments[index].icon);
                    }
                    if (GUI.Button(equipmentRects[index], string.Empty, GUIStyle.none))
                    {
                        iClickEquipmentIndex = index;
                        GUIEvent(41);
                    }
                    if (equipments[index].canLevelUp)
                    {
                        GUI.DrawTexture(equipmentLevelUpRects[index], equipmentGuiRes.images[72]);
                    }
                }
                else
                {
                    GUI.DrawTexture(equipmentRects[index], equipmentGuiRes.images[9]);
                }
            }
        }
        if (selectedEquipment != null)
        {
            GUI.DrawTexture(equipmentGuiRes.rects[3], equipmentGuiRes.images[23]);
            GUI.DrawTexture(equipmentGuiRes.rects[3], selectedEquipment.icon);
            MyGUI.Label(equipmentGuiRes.rects[22], string.Format(S._("{0}级 {1}"), selectedEquipment.iLevel, selectedEquipment.strName), CommonText.str22middleStyles[10]);
            GUI.Label(equipmentGuiRes.rects[46], selectedEquipment.strCurrAffect, CommonText.str22leftStyles[10]);
            GUI.Label(equipmentGuiRes.rects[34], selectedEquipment.strNextAffect, CommonText.str22leftStyles[5]);
            if (selectedEquipment.upProps != null)
            {
                for (int index = 0; index < equipmentNeedPropRects.Length; index++)
                {
                    // Material cells past the end of upProps, or holding null, show the empty
                    // image.
                    if (index >= selectedEquipment.upProps.Length || selectedEquipment.upProps[index] == null)
                    {
                        GUI.DrawTexture(equipmentNeedPropRects[index], equipmentGuiRes.images[9]);
                    }
                    else
                    {
                        GUI.DrawTexture(equipmentNeedPropRects[index], selectedEquipment.upProps[index].icon);
                        GUI.DrawTexture(equipmentNeedPropRects[index], equipmentGuiRes.images[2]);
                        // With iCountColor 1, only the needed count is shown; other colours show
                        // owned/needed in the smaller style. Clicking a material opens its item
                        // view through GUIEvent(43).
                        if (selectedEquipment.upProps[index].iCountColor == 1)
                        {
                            GUI.Label(equipmentNeedPropCountRects[index], selectedEquipment.upProps[index].iNeedCount.ToString(), CommonText.str16middleStyles[selectedEquipment.upProps[index].iCountColor]);
                        }
                        else
                        {
                            GUI.Label(equipmentNeedPropCountRects[index], string.Format("{0}/{1}", selectedEquipment.upProps[index].HaveCount, selectedEquipment.upProps[index].iNeedCount), CommonText.str14middleStyles[selectedEquipment.upProps[index].iCountColor]);
                        }
                        if (GUI.Button(equipmentNeedPropRects[index], string.Empty, GUIStyle.none))
                        {
                            clickEquipmentUpProp = selectedEquipment.upProps[index];
                            GUIEvent(43);
                        }
                    }
                }
            }
            GUI.Label(equipmentGuiRes.rects[4], string.Format(S._("<color={0}>角色等级:</color><color={1}>{2}</color>"), CommonText.strTextColors[10], selectedEquipment.needPlayerLevelColor, selectedEquipment.needPlayerLevel), CommonText.str18middleStyles[0]);

            // Upgrading goes through GUIEvent(42) only when canLevelUp is set; otherwise a grey
            // label is shown.
            if (selectedEquipment.canLevelUp)
            {
                if (MyGUI.Button(equipmentGuiRes.rects[27], S._("升级"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent(42);
                }
            }
            else
            {
                Graphics.DrawGrayTexture(equipmentGuiRes.rects[27], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(equipmentGuiRes.rects[27], S._("升级"), CommonText.str24middleStyles[10]);
            }
        }
        else
        {
            GUI.Label(equipmentGuiRes.rects[46], string.Empty, CommonText.str22leftStyles[2]);
            GUI.Label(equipmentGuiRes.rects[34], string.Empty, CommonText.str22leftStyles[2]);
            Graphics.DrawGrayTexture(equipmentGuiRes.rects[27], CommonStyle.buttonStyle.normal.background);
        }
        
    }
    /// <summary>
    /// 绘制技能书UI界面
    /// </summary>
    /// <param name="skills"></param>
    /// <param name="area"></param>
    /// <param name="start"></param>
    /// <param name="duration"></param>
    /// <param name="slide"></param>
    private void DrawSkills(List<PetSkill> skills, Rect area, Rect start, Rect duration, ref Slide slide)
    {
        // Draws a skill grid inside area, using start's size for each cell and stepping by
        // duration's width and height. Fewer than eight skills still give eight cells and a
        // two-row scroll length. Eight or more show every skill and set the length to the row
        // count rounded up, e.g. 9 skills give 3 rows.
        if (skills == null || skills.Count <= 0)
        {
            GUI.BeginGroup(area);
            Rect skillIcon = new Rect(start);
            for (int i = 0; i < MIN_SKILL_COUNT; i++)
            {
                skillIcon.x = (i % SKILL_COUNT_PET_LINE) * duration.width;
                // Rows move with the slide's scroll position, and the group clips rows outside
                // area.
                skillIcon.y = (i / SKILL_COUNT_PET_LINE) * duration.height + slide.CurrSlidePos;
                GUI.DrawTexture(skillIcon, skillBgTex);
            }
            slide.MaxLength = duration.height * 2;
            GUI.EndGroup();
        }
        else
        {
            GUI.BeginGroup(area);
            Rect skillIcon = new Rect(start);
            if (skills.Count < MIN_SKILL_COUNT)
            {
                for (int i = 0; i < MIN_SKILL_COUNT; i++)
                {
                    skillIcon.x = (i % SKILL_COUNT_PET_LINE) * duration.width;
                    skillIcon.y = (i / SKILL_COUNT_PET_LINE) * duration.height + slide.CurrSlidePos;
                    if (i < skills.Count)
                    {
                        GUI.DrawTexture(skillIcon, CommonTexture2.PropsColorBGSquare[(int)skills[i].Quality]);
                        if (skills[i].icon)
                        {
                            GUI.DrawTexture(skillIcon, skills[i].icon);
                        }
                        // A skill click needs focus and slide.IsClick, like the item grid, and
                        // then opens the description through GUIEvent(27).
                        if (guiData.isFocus && GUI.Button(skillIcon, string.Empty, CommonStyle.rectEmptyButtonStyle) &&
                            slide.IsClick)
                        {
                            clickSkill = skills[i];
                            GUIEvent(27);
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(skillIcon, skillLearnGuiRes.images[15]);
                    }
                }
                slide.MaxLength = duration.height *2;
            }
            else
            {
                int idx = 0;
                foreach (PetSkill skill in skills)
                {
                    skillIcon.x = (idx % SKILL_COUNT_PET_LINE) * duration.width;
                    skillIcon.y = (idx / SKILL_COUNT_PET_LINE) * duration.height + slide.CurrSlidePos;
                    GUI.DrawTexture(skillIcon, CommonTexture2.PropsColorBGSquare[(int)skill.Quality]);
                    if (skill.icon)
                    {
                        GUI.DrawTexture(skillIcon, skill.icon);
                    }
                    if (guiData.isFocus && GUI.Button(skillIcon, string.Empty, CommonStyle.rectEmptyButtonStyle) &&
                        slide.IsClick)
                    {
                        clickSkill = skill;
                        GUIEvent(27);
                    }
                    idx++;
                }
                slide.MaxLength = (idx / SKILL_COUNT_PET_LINE + (((idx % SKILL_COUNT_PET_LINE) > 0) ? 1 : 0)) * duration.height;
            }
            GUI.EndGroup();
        }
        
         
    }
    #endregion

    /// <summary>
    /// 合成设置宠物数据
    /// </summary>
    /// <param name="pos">１左侧宠物; ２右侧宠物</param>
    public void SetComposePet(int pos, Pet pet)
    {
        // Stores the pet on the given side. Preview ranges, life, lock and skill lists are
        // recomputed only once both sides are set, so the first pick alone leaves them unchanged.
        if (pos == LEFT_COMPOS_PET)
        {
            leftSelectedPet = pet;
        }
        else
        {
            rightSelectedPet = pet;
        }
        if (leftSelectedPet != null && rightSelectedPet != null)
        {
            ComputeComposeAptitude(ref strPhysiqueAptitude, leftSelectedPet.iPhysiqueAptitude, rightSelectedPet.iPhysiqueAptitude, leftSelectedPet.iMinPhysiqueAptitude, leftSelectedPet.iMaxPhysiqueAptitude, rightSelectedPet.iMinPhysiqueAptitude, rightSelectedPet.iMaxPhysiqueAptitude);
            ComputeComposeAptitude(ref strDefenseAptitude, leftSelectedPet.iDefenseAptitude, rightSelectedPet.iDefenseAptitude, leftSelectedPet.iMinDefenseAptitude, leftSelectedPet.iMaxDefenseAptitude, rightSelectedPet.iMinDefenseAptitude, rightSelectedPet.iMaxDefenseAptitude);
            ComputeComposeAptitude(ref strPowerAptitude, leftSelectedPet.iPowerAptitude, rightSelectedPet.iPowerAptitude, leftSelectedPet.iMinPowerAptitude, leftSelectedPet.iMaxPowerAptitude, rightSelectedPet.iMinPowerAptitude, rightSelectedPet.iMaxPowerAptitude);
            ComputeComposeAptitude(ref strAgilityAptitude, leftSelectedPet.iAgilityAptitude, rightSelectedPet.iAgilityAptitude, leftSelectedPet.iMinAgilityAptitude, leftSelectedPet.iMaxAgilityAptitude, rightSelectedPet.iMinAgilityAptitude, rightSelectedPet.iMaxAgilityAptitude);
            ComputeComposeAptitude(ref strSavvy, leftSelectedPet.iSavvyAptitude, rightSelectedPet.iSavvyAptitude, leftSelectedPet.iMinSavvyAptitude, leftSelectedPet.iMaxSavvyAptitude, rightSelectedPet.iMinSavvyAptitude, rightSelectedPet.iMaxSavvyAptitude);
            // Preview life is the larger of the two values, e.g. 80 and 120 give "120".
            strLife = Mathf.Max(leftSelectedPet.iLife, rightSelectedPet.iLife).ToString();

            // Each newly completed pair starts unlocked.
            lockPetIndex = -1;
            leftMaxSkills = new List<PetSkill>();
            rightMaxSkills = new List<PetSkill>();
            for (int i = 0; i < leftSelectedPet.skills.Count; i++)
            {
                leftMaxSkills.Add(leftSelectedPet.skills[i]);
            }
            for (int i = 0; i < rightSelectedPet.skills.Count; i++)
            {
                rightMaxSkills.Add(rightSelectedPet.skills[i]);
            }
            // Adds each isNormal skill of the right pet to the left list unless one with the same
            // iSkillId is already there. The check runs against the growing list, so a repeat
            // within the right list is added once. All of the left pet's own skills are kept. The
            // next loop mirrors this for the right list.
            bool bHadExact = false;
            for (int i = 0; i < rightSelectedPet.skills.Count; i++)
            {
                if (!rightSelectedPet.skills[i].isNormal)
                {
                    continue;
                }
                bHadExact = false;
                foreach (PetSkill skill in leftMaxSkills)
                {
                    if (skill.iSkillId == rightSelectedPet.skills[i].iSkillId)
                    {
                        bHadExact = true;
                        break;
                    }
                }
                if (!bHadExact)
                {
                    leftMaxSkills.Add(rightSelectedPet.skills[i]);
                }
            }
            for (int i = 0; i < leftSelectedPet.skills.Count; i++)
            {
                if (!leftSelectedPet.skills[i].isNormal)
                {
                    continue;
                }
                bHadExact = false;
                foreach (PetSkill skill in rightMaxSkills)
                {
                    if (skill.iSkillId == leftSelectedPet.skills[i].iSkillId)
                    {
                        bHadExact = true;
                        break;
                    }
                }
                if (!bHadExact)
                {
                    rightMaxSkills.Add(leftSelectedPet.skills[i]);
                }
            }

            // Scroll length is ceil(count / 4) rows times rect 50's height for both sides, e.g. 5
            // skills give 2 rows.
            leftMaxSkillsSlide.MaxLength = (leftMaxSkills.Count / 4 + ((leftMaxSkills.Count % 4) > 0 ? 1 : 0)) * composeGuiRes.rects[50].height;
            rightMaxSkillsSlide.MaxLength = (rightMaxSkills.Count / 4 + ((rightMaxSkills.Count % 4) > 0 ? 1 : 0)) * composeGuiRes.rects[50].height;
        }
    }

    /// <summary>
    /// Puts a skill book into the learn slot, or clears it with null. The old icon is freed only
    /// when the old book differs from the new one and its icon was loaded, so selecting the same
    /// book again keeps its texture; the new book's icon is then loaded into texPicture.
    /// </summary>
    public void SetSelectSkill(PetSkillBook prop)
    {
        if (selectedSkill != null && selectedSkill != prop && selectedSkill.texPicture != null)
            Resource.FreeIcon(selectedSkill.strPictureName);

        selectedSkill = prop;
        if (selectedSkill != null)
            selectedSkill.texPicture = Resource.GetIcon(selectedSkill.strPictureName);
    }

    /// <summary>
    /// Refreshes the current pet's experience fraction: 300 of 1200 gives 0.25, a zero in either
    /// value gives 0, and the result is clamped to 0..1. Then it lets the selected item refresh its
    /// use count for that pet.
    /// </summary>
    public void ModifyCurrPetInfo()
    {
        if (selectedPet == null)
        {
            return;
        }
        if (selectedPet.iCurExpe == 0 || selectedPet.iUpdateExpe == 0)
        {
            fCurrExpRatio = 0;
        }
        else
        {
            fCurrExpRatio = selectedPet.iCurExpe / (float)selectedPet.iUpdateExpe;
        }
        fCurrExpRatio = Mathf.Clamp(fCurrExpRatio, 0f, 1f);
        if (selectedProp != null)
        {
            selectedProp.ModifyUseTime(selectedPet);
        }
    }

    /// <summary>
    /// 设置标签提示的显示
    /// </summary>
    /// <param name="name">标签的名字</param>
    /// <param name="ok">是否显示提示.</param>
    public void SetShowTips(string name, bool ok)
    {
        // Compares against the localized names in ShowNames, so callers must pass the same
        // translated string. Every matching tab is updated.
        for (int i = 0; i < ShowNames.Length; i++)
        {
            if (ShowNames[i] == name)
            {
                showTip[i] = ok;
            }
        }
    }

    /// <summary>
    /// Makes a pet current. Null clears the index, model and selection. Otherwise it loads the
    /// model with its stored position and rotation, sets the slot index and experience fraction as
    /// ModifyCurrPetInfo does, and refreshes the selected item's use count.
    /// </summary>
    public void SetCurrPetInfo(Pet pet, int index)
    {
        if (pet == null)
        {
            iSelectedPetIndex = -1;
            modelView.SetModel((GameObject)null);
            selectedPet = null;
            return;
        }
        modelView.SetModel(pet.modelShow, pet.fPosZ, pet.fPosY, pet.fRotY);
        iSelectedPetIndex = index;
        if (pet.iCurExpe == 0 || pet.iUpdateExpe == 0)
        {
            fCurrExpRatio = 0;
        }
        else
        {
            fCurrExpRatio = pet.iCurExpe / (float)pet.iUpdateExpe;
        }
        fCurrExpRatio = Mathf.Clamp(fCurrExpRatio, 0f, 1f);
        selectedPet = pet;
        if (selectedProp != null)
        {
            selectedProp.ModifyUseTime(selectedPet);
        }
    }

    /// <summary>
    /// Swaps in a model only when index is the pet on display, so a model that arrives for another
    /// pet is ignored. z is passed before y, the same order SetCurrPetInfo uses.
    /// </summary>
    public void SetModel(int index, GameObject model, float y, float z, float rotY)
    {
        if (index == iSelectedPetIndex)
        {
            modelView.SetModel(model, z, y, rotY);
        }
    }

    /// <summary>
    /// 释放宠物
    /// </summary>
    /// <param name="realid"></param>
    public void ReleasePet(int realid)
    {
        // Acts only when the released id belongs to the displayed pet. It then shows the first pet
        // in the list, or clears the view when the list is empty.
        if (selectedPet == null || selectedPet.iRealId != realid)
        {
            return;
        }
        if (PetManager.allPets != null && PetManager.allPets.Count > 0)
        {
            SetCurrPetInfo(PetManager.allPets[0], 0);
        }
        else
        {
            SetCurrPetInfo(null, 0);
            iSelectedPetIndex = -1;
            modelView.SetModel((GameObject)null);
        }
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    /// <summary>
    /// Callback of the input box opened by GUIEvent(11). An unchanged name is rejected with a tip,
    /// a non-empty message from Utils.CheckPetName is shown as a tip, and otherwise the rename
    /// request for the displayed pet is sent.
    /// </summary>
    public void OnChangePetName(string newName)
    {
        if (selectedPet == null)
        {
            return;
        }
        if (newName == selectedPet.strName)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("昵称与原来相同!!!"), false));
            return;
        }
        string sTips = Utils.CheckPetName(newName);
        if (sTips != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, sTips, false));
            
        }
        else
        {
            PlayerManager.petManager.HandleChangeName(true, selectedPet.iRealId, newName);
        }
    }

    /// <summary>
    /// Handles every button by event number. When filterEvent is set, only that event passes. The
    /// number is stored on the manager before the guide check, so even a blocked event is recorded
    /// there, and the window must also have focus. The switch then updates selection fields, sends
    /// requests or opens dialogs.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
        {
            return;
        }
        Control.guiManager.currentGUIEventType = eventType;
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }
        if (!guiData.isFocus)
        {
            return;
        }
        switch (eventType)
        {
            //关闭
            case 0:
                Control.guiManager.CloseGUI(guiData.id);
                break;
            //标签切换
            case 1:
                // Leaving the compose tab drops the skill book, freeing its icon, and clears both
                // compose pets before the new tab is committed.
                if (iClickMainTab != iSelectedMainTab)
                {
                    switch (iSelectedMainTab)
                    {
                        case MAIN_TAB_DEMON:
                            if (selectedSkill != null && selectedSkill.texPicture != null)
                                Resource.FreeIcon(selectedSkill.strPictureName);
                            selectedSkill = null;
                            leftSelectedPet = null;
                            rightSelectedPet = null;
                            break;
                    }
                    iSelectedMainTab = iClickMainTab;
                }
                break;
            //宠物灵性
            case 2:
                Control.guiManager.OpenGUI(PetLightAttrGUI.Instance());
                break;
            //宠物图鉴
            case 3:
                Control.guiManager.OpenGUI(PetIllustratedGUI.Instance());
                break;

            case 10:
                // Add-pet slot. The isInScene flag decides whether the go-to-wild question or a
                // tip is shown.
                if (PlayerManager.isInScene)
                {
                    QuestionGUI question = new QuestionGUI(S._("野外挂机杀怪时会引出宠物宝宝，是否立即前往野外捕捉?"), new EnterWildQuestion(), S._("现在就去"), S._("稍后再说"), false, -1, true);
                    Control.guiManager.OpenGUI(question);
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请先回到主城，再进行追踪"), false));
                }
                break;
            //修改名字
            case 11:
                if (selectedPet != null)
                {
                    Control.guiManager.OpenGUI(new InputBoxGUI(OnChangePetName, 12, S._("请输入宠物名字名称"), string.Empty));
                }
                break;
            //切换宠物
            case 12:
                
                // Only a different slot changes the selection. The index comes from DrawAllPets,
                // which draws pet buttons only for existing pets.
                if (iClickPetIndex != iSelectedPetIndex)
                {
                    SetCurrPetInfo(PetManager.allPets[iClickPetIndex], iClickPetIndex);
                }
                break;
            //放生
            case 13:
                if (selectedPet != null)
                {
                    // Pets in battle or lit up cannot be released. The release itself runs only
                    // after the question dialog is accepted.
                    if (selectedPet.isBattleState)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("无法放生出战状态宠物!"), false));
                        return;
                    }
                    if (selectedPet.isLightUp)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("无法放生已经点亮的宠物!"), false));
                        return;
                    }
                    string sTips = string.Empty;
                    // A score level of 4 or more adds a warning line in front of the confirmation
                    // text.
                    if (selectedPet.iScoreLevel >= 4)
                    {
                        sTips = S._("当前宠物评分大于A级！\n");
                    }
                    PetActionQuestion q = new PetActionQuestion(selectedPet.iRealId, PetAction.ERelease, true);
                    string sTip = string.Format(S._("{0}放生将永远失去<color=red>{1}</color> ,是否继续?"), sTips, selectedPet.strName);
                    Control.guiManager.OpenGUI(new QuestionGUI(sTip, q, false, -1, true));
                }
                break;
            //休息
            case 14:
                if (selectedPet != null)
                {
                    // Sends state 0 for rest, as case 15 sends 1 for battle. In scene, or with no
                    // current pet object, the request goes out at once; otherwise a question
                    // warning of the life cost must be accepted first.
                    if (PlayerManager.isInScene)
                    {
                        PlayerManager.petManager.HandleSetState(true, selectedPet.iRealId, 0);
                    }
                    else if (PetManager.CurrPetState == null || PetManager.CurrPetState.BaseGameObject == null)
                    {
                        PlayerManager.petManager.HandleSetState(true, selectedPet.iRealId, 0);
                    }
                    else
                    {
                        SetPetStateQuestion q = new SetPetStateQuestion();
                        q.SetData(selectedPet.iRealId, 0);
                        QuestionGUI gui = new QuestionGUI(S._("非主城场景强行让宠物休息会扣除10点寿命\n是否继续？"), q, false, -1, true);
                        Control.guiManager.OpenGUI(gui);
                    }
                }
                break;
            //参战
            case 15:
                if (selectedPet != null)
                {
                    if (PlayerManager.isInScene)
                    {
                        PlayerManager.petManager.HandleSetState(true, selectedPet.iRealId, 1);
                    }
                    else if (PetManager.CurrPetState == null || PetManager.CurrPetState.BaseGameObject == null)
                    {
                        PlayerManager.petManager.HandleSetState(true, selectedPet.iRealId, 1);
                    }
                    else
                    {
                        SetPetStateQuestion q = new SetPetStateQuestion();
                        q.SetData(selectedPet.iRealId, 1);
                        QuestionGUI gui = new QuestionGUI(S._("非主城场景强行更换宠物会扣除10点寿命\n是否继续？"), q, false, -1, true);
                        Control.guiManager.OpenGUI(gui);
                    }
                }
                break;
            //洗炼技能
            case 16:
                // Both reset cases refuse outside scene, and offer the shop when the owned count
                // read from the package is below iNeedCount. Before the first reset they show a
                // one-time confirmation and return; later presses send the request directly.
                if (!PlayerManager.isInScene)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("只有在主城才可进行该操作!"), false));
                    return;
                }
                if (selectedPet != null && selectedPet.resetSkillGoods != null)
                {
                    int iCount = Control.packageManager.GetPropsMoneyCountByID(selectedPet.resetSkillGoods.iGoods, 1);
                    if (iCount < selectedPet.resetSkillGoods.iNeedCount)
                    {
                        PetActionQuestion q1 = new PetActionQuestion(0, PetAction.EGotoShop, true, selectedPet.resetSkillGoods.iGoods);
                        string strTips = string.Format(S._("洗炼所需【{0}x{1}】数量不足\n是否前往购买?"), selectedPet.resetSkillGoods.strName, selectedPet.resetSkillGoods.iNeedCount);
                        Control.guiManager.OpenGUI(new QuestionGUI(strTips, q1, false, -1, true));
                    }
                    else
                    {
                        if (!hadTipResetSkill)
                        {
                            PetActionQuestion q2 = new PetActionQuestion(selectedPet.iRealId, PetAction.EResetSkill, true);
                            string strTips = string.Format(S._("洗炼将重置【{0}】的主动技能\n是否继续该操作？\n（该操作只询问一次!）"), selectedPet.strName);
                            Control.guiManager.OpenGUI(new QuestionGUI(strTips, q2, false, -1, true));
                            hadTipResetSkill = true;
                            return;
                        }

                        PlayerManager.petManager.HandleResetSkill(true, selectedPet.iRealId);
                    }
                }
                break;
            //洗炼资质
            case 17:
                if (!PlayerManager.isInScene)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("只有在主城才可进行该操作!"), false));
                    return;
                }
                if (selectedPet != null && selectedPet.resetAptitudeGoods != null)
                {
                    int iCount = Control.packageManager.GetPropsMoneyCountByID(selectedPet.resetAptitudeGoods.iGoods, 1);
                    if (iCount < selectedPet.resetAptitudeGoods.iNeedCount)
                    {
                        PetActionQuestion q1 = new PetActionQuestion(0, PetAction.EGotoShop, true, selectedPet.resetAptitudeGoods.iGoods);
                        string strTips = string.Format(S._("洗炼所需【{0}x{1}】数量不足\n是否前往购买?"), selectedPet.resetAptitudeGoods.strName, selectedPet.resetAptitudeGoods.iNeedCount);
                        Control.guiManager.OpenGUI(new QuestionGUI(strTips, q1, false, -1, true));
                    }
                    else
                    {
                        if (!hadTipResetApti)
                        {
                            PetActionQuestion q2 = new PetActionQuestion(selectedPet.iRealId, PetAction.EResetAttribute, true);
                            string strTips = string.Format(S._("洗炼将重置【{0}】的资质\n是否继续该操作？\n（该操作只询问一次!）"), selectedPet.strName);
                            Control.guiManager.OpenGUI(new QuestionGUI(strTips, q2, false, -1, true));
                            hadTipResetApti = true;
                            return;
                        }
                        // From the second press on, a pet with score level 4 or more still gets a
                        // confirmation on every aptitude reset.
                        if (selectedPet.iScoreLevel >= 4)
                        {
                            PetActionQuestion q2 = new PetActionQuestion(selectedPet.iRealId, PetAction.EResetAttribute, true);
                            string strTips = S._("当前宠物评分大于A级，是否仍继续洗炼？");
                            Control.guiManager.OpenGUI(new QuestionGUI(strTips, q2, false, -1, true));
                            hadTipResetApti = true;
                            return;
                        }
                        PlayerManager.petManager.HandleResetAptitude(true, selectedPet.iRealId);
                    }
                }
                break;
            //说明
            case 18:
                Control.guiManager.OpenGUI(new ExplainGUI(strTips, S._("说明"), 1.0f));
                break;
            //展示
            case 19:
                if (selectedPet != null)
                {
                    // Switches chat to the world channel, fills the input with a link registered
                    // for this pet (0 for normal pets, 4 otherwise) and opens the chat window.
                    ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_WORLD);
                    ChatMainGUI.Instance.InputContent = string.Format(S._("宠物展示:{0}"), ChatSystemGUI.RegistPetInfo(selectedPet.strName, (int)PlayerManager.player.id, selectedPet.iRealId, selectedPet.isNormalPet ? 0 : 4));
                    Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                }
                break;
            case 20:
                // A lit pet gets a request with 0. An unlit pet gets 1 unless iCurrLightUp has
                // reached iMaxLightUp; in that case a tip is shown and break leaves the switch
                // before the selection step.
                if (iClickPetIndex >= 0 && iClickPetIndex < PetManager.allPets.Count)
                {
                    Pet pet = PetManager.allPets[iClickPetIndex];
                    if (pet.isLightUp)
                    {
                        PlayerManager.petManager.HandleLightUp(true, pet.iRealId, 0);
                    }
                    else
                    {
                        if (PetManager.iCurrLightUp >= PetManager.iMaxLightUp)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("当前点亮宠物总数量已达最大值!"), false));
                            break;
                        }
                        PlayerManager.petManager.HandleLightUp(true, pet.iRealId, 1);
                    }
                }
                if (iClickPetIndex != iSelectedPetIndex)
                {
                    SetCurrPetInfo(PetManager.allPets[iClickPetIndex], iClickPetIndex);
                }
                break;
            //学习技能
            case 21:
                if (!PlayerManager.isInScene)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("只有在主城才可进行该操作!"), false));
                    return;
                }
                if (selectedSkill != null && selectedPet != null)
                {
                    if (selectedPet.skills != null)
                    {
                        // The book is refused when any current skill has an iBookID equal to the
                        // book's iPropsId.
                        for (int i = 0; i < selectedPet.skills.Count; i++)
                        {
                            if (selectedPet.skills[i].iBookID == selectedSkill.iPropsId)
                            {
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("宠物已经拥有这个技能了"), false));
                                return;
                            }
                        }
                    }

                    PlayerManager.petManager.HandleLearnSkill(true, selectedPet.iRealId, selectedSkill.iPropsId);
                }
                break;
            //选择技能
            case 22:
                if (selectedPet != null)
                {
                    // Clearing the slot first frees the previous book's icon before the picker
                    // opens.
                    SetSelectSkill(null);
                    Control.guiManager.OpenGUI(SelectPetSkillGUI.Instance(selectedPet.skills));
                }
                break;
            //选择左侧宠物保持住
            case 23:
                // Clicking the locked side again unlocks it; clicking the other side moves the
                // lock there.
                if (lockPetIndex == 0)
                {
                    lockPetIndex = -1;
                }
                else
                {
                    lockPetIndex = 0;
                }
                break;
            //选择右侧宠物保持住
            case 24:
                if (lockPetIndex == 1)
                {
                    lockPetIndex = -1;
                }
                else
                {
                    lockPetIndex = 1;
                }
                break;
            //合成
            case 25:
                if (leftSelectedPet != null && rightSelectedPet != null)
                {
                    // The last argument names the pet to keep: 0 when unlocked, otherwise the
                    // locked side's id.
                    if (lockPetIndex == -1)
                    {
                        PlayerManager.petManager.HandleComposePet(true, leftSelectedPet.iRealId, rightSelectedPet.iRealId, 0);
                    }
                    else if (lockPetIndex == 0)
                    {
                        PlayerManager.petManager.HandleComposePet(true, leftSelectedPet.iRealId, rightSelectedPet.iRealId, leftSelectedPet.iRealId);
                    }
                    else if (lockPetIndex == 1)
                    {
                        PlayerManager.petManager.HandleComposePet(true, leftSelectedPet.iRealId, rightSelectedPet.iRealId, rightSelectedPet.iRealId);
                    }
                }
                break;
            //选择合成材料
            case 26:
                // Passes the clicked side and both current pets to the picker.
                Control.guiManager.OpenGUI(SelectPetGUI.Instance(iClickComposPos, leftSelectedPet, rightSelectedPet));
                break;
            //查看技能书属性
            case 27:
                if (clickSkill != null)
                {
                    Control.guiManager.OpenGUI(new ShowSkillDesGUI(clickSkill.strName, clickSkill.strDes, 1, clickSkill.icon, clickSkill.Quality));
                }
                break;
            //查看锁定材料的属性
            case 28:
                if (PetManager.lockPetGoods != null)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, PetManager.lockPetGoods.iGoods);
                }
                break;
            //掉落信息
            case 30:
                if (selectedProp != null)
                {
                    Control.guiManager.OpenGUI(new PropsDropInfoGUI(selectedProp.iGoods));
                }
                break;
            //使用1个经验丹
            case 31:
                // Using an item needs a selected pet, otherwise a tip is shown. Case 32 opens a
                // number pad seeded with the pet id, item id and owned count.
                if (selectedPet != null)
                {
                    if (selectedProp != null)
                    {
                        PlayerManager.petManager.HandleUseProp(true, selectedPet.iRealId, selectedProp.iGoods, 1);
                    }
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("当前没有选中宠物，无法使用道具"), false));
                }
                break;
            //使用多个经验丹
            case 32:
                if (selectedPet != null)
                {
                    if (selectedProp != null)
                    {
                        Control.guiManager.OpenGUI(new NumberPadGUI(new InputPetPropNum(selectedPet.iRealId, selectedProp.iGoods, selectedProp.HaveCount), S._("请输入使用次数.")));
                    }
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("当前没有选中宠物，无法使用道具"), false));
                }
                break;
            //改变道具
            case 33:
                // Changing the item also refreshes its use count for the current pet.
                if (iClickPropIndex != iSelectedPropIndex)
                {
                    selectedProp = PetManager.petProps[iClickPropIndex];
                    iSelectedPropIndex = iClickPropIndex;
                    if (selectedPet != null)
                    {
                        selectedProp.ModifyUseTime(selectedPet);
                    }
                }
                break;
            //点击装备
            case 41:
                if (iClickEquipmentIndex != iSelectedEquipmentIndex)
                {
                    selectedEquipment = PetManager.petEquipment[iClickEquipmentIndex];
                    iSelectedEquipmentIndex = iClickEquipmentIndex;
                }
                break;
            //升级
            case 42:
                if (selectedEquipment != null)
                {
                    // Sends the equipment type narrowed to a byte.
                    PlayerManager.petManager.HandleLevelUpEquipment(true, (byte)selectedEquipment.iType);
                }
                break;
            case 43:
                if (clickEquipmentUpProp != null)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, clickEquipmentUpProp.iProp);
                }
                break;
                
        }
    }

    public void ChangeCurrMainTab(int tab)
    {
        // Sets both the clicked and the committed tab, so the next frame sees no difference and
        // does not raise GUIEvent(1). Unlike Init, no range check is applied, so all four tabs can
        // be reached here.
        iClickMainTab = tab;
        iSelectedMainTab = tab;
    }

    public void SetFoucs(bool ok)
    {
        // Turns focus and all seven slides on or off together. GUIEvent and the grid click checks
        // read guiData.isFocus.
        aptitudeSkillSlide.Enable = ok;
        propSlide.Enable = ok;
        learnPassivitySkillSlide.Enable = ok;
        composeLeftSkillSlide.Enable = ok;
        composeRightSkillSlide.Enable = ok;
        guiData.isFocus = ok;
        leftMaxSkillsSlide.Enable = ok;
        rightMaxSkillsSlide.Enable = ok;
    }

    public void Action()
    {
        // Per-frame update of the slides and the model view, skipped unless the window is shown
        // and focused.
        if (guiData == null || !guiData.isShow || !guiData.isFocus)
        {
            return;
        }
        aptitudeSkillSlide.Update();
        propSlide.Update();
        learnPassivitySkillSlide.Update();
        composeLeftSkillSlide.Update();
        composeRightSkillSlide.Update();
        leftMaxSkillsSlide.Update();
        rightMaxSkillsSlide.Update();
        if (modelView != null)
        {
            modelView.Update();
        }
    }
    //当前按钮被点击.
    public int CurrentClickButton()
	{ 
		
		// Returns -1 on every call.
		return -1; 
	}
    public void DrawHintBox(Rect targetposition, bool showme,HintType type)
    {
        
    }
}
