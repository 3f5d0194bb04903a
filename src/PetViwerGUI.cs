/*
 * Displays a single-instance viewer for one pet: a model rendered into a texture, the pet's
 * attribute and aptitude figures, and a scrollable grid of skill icons. The static Instance(pet)
 * selects the pet. When the window is already set up, Instance swaps the skill icons and, if the
 * model name changed, destroys the old model and requests a new one. Init builds the layout, model
 * view and skill slide, requests the model and loads the icons. SetModel hands a model object to
 * the ModelView. Close runs Free, which releases the icons and model and clears the static
 * selection.
 */
using System;
using UnityEngine;

public class PetViwerGUI : IGUI
{
    private enum EventType
    {
        BUTTON0 = 0,
        BUTTON1 = 1,
    }

    private ModelView modelView;			//模型
    private GuiData guiData;
    private GUIResource guiRes;
    private static PetViwerGUI petViwerGUI = null;   //单例
    /// <summary>
    /// The selected pet is static, so it stays chosen across Instance calls until Free clears it.
    /// </summary>
    private static Pet selectedPet = null;		//待设置的宠物
    private Slide skillSlide;
    private PetSkill clickSkill;				//点击的技能
    private static GameObject petModel;
    /// <summary>
    /// The grid has six slots per row and at least twelve slots, giving two full rows even when the
    /// pet has fewer skills.
    /// </summary>
    private int MIN_SKILL_COUNT = 12;
    private int SKILL_COUNT_PET_LINE = 6;
    private PetViwerGUI()
    {
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public static PetViwerGUI Instance(Pet pet)
    {

        // When a pet was already selected, its icons are freed while selectedPet still points to
        // it, and the new pet's icons are loaded only after the switch. The order matters because
        // LoadSkillIcon works on whatever selectedPet holds at the time it runs.
        if (selectedPet != null)		//向前销毁之前的模型
        {
            // isOpen is true once Init has created guiData on the existing instance.
            bool isOpen = petViwerGUI != null && petViwerGUI.guiData != null;
            if (isOpen) petViwerGUI.LoadSkillIcon(true);
            // The model is rebuilt only when the model name differs and an old model object
            // exists. Switching between pets that share a model name keeps the current object.
            if (selectedPet.strModel != pet.strModel && petModel != null)
            {
                GameObject.Destroy(petModel);
                //Create View Model
                ModelViewSync m = new ModelViewSync();
                m.iInGUI = 756;
                m.id = pet.iRealId;
                m.strName = pet.strName;
                m.strModelName = pet.strModel;					//宠物的模型
                m.fSize = pet.fScale;
                m.skinColor = pet.skinColor;
                Control.assetManager.SetActorBornAsset(m);
            }

            selectedPet = pet;
            if (isOpen) petViwerGUI.LoadSkillIcon(false);
        }
        else
        {
            selectedPet = pet;
        }
        // Combat power is recomputed on every Instance call, before ShowWindow shows iPetZhanLi.
        selectedPet.CalculateZhanLi();

        if (petViwerGUI == null)
        {
            petViwerGUI = new PetViwerGUI();
        }

        return petViwerGUI;
    }

    public void Init()
    {
        guiRes = new GUIResource("PetViwerGUI", true, -1, -1);

        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_PetViwerGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;

        // The render rect is moved to screen space for the ModelView. ShowWindow still draws the
        // render target at the unshifted rects[61], because it draws inside the window group.
        Rect renderRect = guiRes.rects[61];
        renderRect.x += guiData.x;
        renderRect.y += guiData.y;
        modelView = new ModelView(renderRect, null, 0.5f, ViewMode.RenderBufferMode, 0.7f);

        skillSlide = new Slide(OffsetRect(guiRes.rects[3], guiData.x, guiData.y), Control.inputManager,
                 -1, SlideType.UpDown, 1000f);

        // The model request is made only if Instance has already set a pet. LoadSkillIcon below
        // also returns early when there is none.
        if (selectedPet != null)
        {
            //Create View Model
            ModelViewSync m = new ModelViewSync();
            m.iInGUI = 756;
            m.id = selectedPet.iRealId;
            m.strName = selectedPet.strName;
            m.strModelName = selectedPet.strModel;					//宠物的模型
            m.fSize = selectedPet.fScale;
            m.skinColor = selectedPet.skinColor;
            Control.assetManager.SetActorBornAsset(m);
        }

        LoadSkillIcon(false);

    }

    //释放自己的内存使用
    public void Free()
    {
        // Icons are freed before selectedPet is cleared, since LoadSkillIcon does nothing once the
        // pet is null.
        modelView.Free();

        LoadSkillIcon(true);                //释放技能图标
        petViwerGUI = null;
        selectedPet = null;

        if (petModel != null)
        {
            GameObject.DestroyImmediate(petModel);
        }
    }
    /// <summary>
    /// 加载技能图标
    /// </summary>
    /// <param name="isFree">为true时，释放，为false时加载</param>
    private void LoadSkillIcon(bool isFree)
    {
        // With no pet there are no icons to load or free.
        if (selectedPet == null) return;
        if (isFree)
        {
            foreach (PetSkill skill in selectedPet.skills)
            {
                // Only skills with a loaded icon release it and set it to null, so a second free
                // pass does nothing.
                if (skill.icon != null)
                {
                    Resource.FreeIcon(skill.strIcon);
                    skill.icon = null;
                }
            }
        }
        else
        {
            foreach (PetSkill skill in selectedPet.skills)
            {
                // Skills with a null or empty icon name keep no icon and later draw only their
                // quality background.
                if (skill.strIcon != null && skill.strIcon != string.Empty)
                {
                    skill.icon = Resource.GetIcon(skill.strIcon, 60, 60);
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
        Free();
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            ShowWindow(guiData.id);
            GUI.EndGroup();
        }
    }

    private void ShowWindow(int iWindowID)
    {

        Graphics.DrawTextureWithPixBorder(guiRes.rects[12], guiRes.images[12], 60);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 10);
        GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 20);

        GUI.Label(guiRes.rects[30], EnumManager.strEnumAttrName[4], CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[33], EnumManager.strEnumAttrName[5], CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[34], EnumManager.strEnumAttrName[7], CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[35], EnumManager.strEnumAttrName[9], CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[36], EnumManager.strEnumAttrName[11], CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[43], EnumManager.strEnumAttrName[6], CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[44], EnumManager.strEnumAttrName[8], CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[45], EnumManager.strEnumAttrName[10], CommonText.str16leftStyles[0]);

        GUI.Label(guiRes.rects[81], S._("攻击资质:"), CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[85], S._("防御资质:"), CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[86], S._("成  长  值:"), CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[108], S._("寿  命  值:"), CommonText.str16leftStyles[0]);

        GUI.Label(guiRes.rects[87], S._("体力资质:"), CommonText.str16leftStyles[0]);
        GUI.Label(guiRes.rects[88], S._("敏捷资质:"), CommonText.str16leftStyles[0]);


        //长条背景
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[68]);
        GUI.DrawTexture(guiRes.rects[68], guiRes.images[68]);
        GUI.DrawTexture(guiRes.rects[89], guiRes.images[68]);
        GUI.DrawTexture(guiRes.rects[18], guiRes.images[68]);
        GUI.DrawTexture(guiRes.rects[28], guiRes.images[68]);
        GUI.DrawTexture(guiRes.rects[94], guiRes.images[68]);
        GUI.DrawTexture(guiRes.rects[99], guiRes.images[99]);


        // The return button closes the window through GUIEvent and skips the rest of this frame's
        // drawing.
        if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)EventType.BUTTON0);
            return;
        }

        modelView.Show();

        if (modelView.RenderTarget)
        {
            GUI.DrawTexture(guiRes.rects[61], modelView.RenderTarget);
        }

        // Without a pet, every numeric field shows 0 and drawing stops before the level, name and
        // skill grid.
        if (selectedPet == null)
        {//没有选中宠物时
            GUI.Label(guiRes.rects[50], "0", CommonText.str16leftStyles[0]);
            GUI.Label(guiRes.rects[47], "0", CommonText.str16leftStyles[0]);
            GUI.Label(guiRes.rects[106], "0", CommonText.str16leftStyles[0]);
            GUI.Label(guiRes.rects[48], "0", CommonText.str16leftStyles[0]);
            GUI.Label(guiRes.rects[51], "0", CommonText.str16leftStyles[0]);
            GUI.Label(guiRes.rects[53], "0", CommonText.str16leftStyles[0]);
            GUI.Label(guiRes.rects[54], "0", CommonText.str16leftStyles[0]);
            GUI.Label(guiRes.rects[55], "0", CommonText.str16leftStyles[0]);

            GUI.Label(guiRes.rects[91], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[21], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[92], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[96], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[93], "0", CommonText.str16middleStyles[0]);
            GUI.Label(guiRes.rects[109], "0", CommonText.str16middleStyles[0]);
            return;
        }

        MyGUI.Label(guiRes.rects[23], string.Format("Lv.{0}", selectedPet.iLevel), CommonText.str30middleStyles[4], 1);//选中宠物时
        if (!selectedPet.isNormalPet) GUI.DrawTexture(guiRes.rects[59], guiRes.images[59]);

        // ----------------------宠物等级、头像、名字、战力、评分  start -------------------------------
        GUI.Label(guiRes.rects[52], selectedPet.strName, CommonText.str26middleStyles[10]);
        GUI.Label(guiRes.rects[6], S._("战斗力："), CommonText.str24rightStyles[12]);
        GUI.Label(guiRes.rects[22], selectedPet.iPetZhanLi.ToString(), CommonText.str24leftStyles[0]);
        GUI.Label(guiRes.rects[7], S._("宠物评分："), CommonText.str24rightStyles[12]);
        GUI.DrawTexture(guiRes.rects[46], selectedPet.texScoreIcon);
        // ----------------------宠物等级、头像、名字、战力、评分  end -------------------------------

        // ----------------------宠物属性值 start -------------------------------
        //体力
        GUI.Label(guiRes.rects[106], selectedPet.iMaxHP.ToString(), CommonText.str16leftStyles[0]);
        //攻击
        GUI.Label(guiRes.rects[50], selectedPet.iAttack.ToString(), CommonText.str16leftStyles[0]);
        //破防
        GUI.Label(guiRes.rects[47], selectedPet.iPoFang.ToString(), CommonText.str16leftStyles[0]);
        //韧性
        GUI.Label(guiRes.rects[48], selectedPet.iTenacity.ToString(), CommonText.str16leftStyles[0]);
        //闪避
        GUI.Label(guiRes.rects[51], selectedPet.iDodge.ToString(), CommonText.str16leftStyles[0]);
        //防御
        GUI.Label(guiRes.rects[53], selectedPet.iDefense.ToString(), CommonText.str16leftStyles[0]);
        //暴击
        GUI.Label(guiRes.rects[54], selectedPet.iCrit.ToString(), CommonText.str16leftStyles[0]);
        //命中
        GUI.Label(guiRes.rects[55], selectedPet.iHit.ToString(), CommonText.str16leftStyles[0]);

        // ----------------------宠物属性值 end -------------------------------

        // ----------------------宠物资质值 start -------------------------------
        //悟性
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[70], selectedPet.fSavvyAptitudeRatio), guiRes.images[70]);
        // Each aptitude bar's width is scaled by its ratio through RatioWidthRect, so a 200-wide
        // bar with a ratio of 0.35 draws 70 wide.
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[9], selectedPet.fLifeRatio), guiRes.images[70]);    //寿命
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[90], selectedPet.fPowerAptitudeRatio), guiRes.images[70]);
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[20], selectedPet.fPhysiqueAptitudeRatio), guiRes.images[70]);
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[29], selectedPet.fDefenseAptitudeRatio), guiRes.images[70]);
        GUI.DrawTexture(RatioWidthRect(guiRes.rects[95], selectedPet.fAgilityAptitudeRatio), guiRes.images[70]);

        MyGUI.Label(guiRes.rects[109], selectedPet.iLife + "/" + selectedPet.iMaxLife, CommonText.str14middleStyles[0], 1);//寿命值
        MyGUI.Label(guiRes.rects[93], selectedPet.iSavvyAptitude + "/" + selectedPet.iMaxSavvyAptitude, CommonText.str14middleStyles[0], 1);//悟性资质
        MyGUI.Label(guiRes.rects[91], selectedPet.iPowerAptitude + "/" + selectedPet.iMaxPowerAptitude, CommonText.str14middleStyles[0], 1);//攻击资质
        MyGUI.Label(guiRes.rects[92], selectedPet.iDefenseAptitude + "/" + selectedPet.iMaxDefenseAptitude, CommonText.str14middleStyles[0], 1);//防御资质
        MyGUI.Label(guiRes.rects[21], selectedPet.iPhysiqueAptitude + "/" + selectedPet.iMaxPhysiqueAptitude, CommonText.str14middleStyles[0], 1);//体力资质
        MyGUI.Label(guiRes.rects[96], selectedPet.iAgilityAptitude + "/" + selectedPet.iMaxAgilityAptitude, CommonText.str14middleStyles[0], 1);//敏捷资质
        // ----------------------宠物资质值 end -------------------------------

        if (selectedPet.skills == null || selectedPet.skills.Count <= 0)
        {//没有技能时
            GUI.BeginGroup(guiRes.rects[3]);
            Rect skillRect = new Rect(guiRes.rects[15]);
            for (int i = 0; i < MIN_SKILL_COUNT; i++)
            {
                // The slot position comes from the index: column is i % 6 and row is i / 6. For
                // example, i = 7 lands in column 1, row 1, offset by the slide position.
                skillRect.x = (i % SKILL_COUNT_PET_LINE) * guiRes.rects[4].width;
                skillRect.y = (i / SKILL_COUNT_PET_LINE) * guiRes.rects[4].height + skillSlide.CurrSlidePos;
                GUI.DrawTexture(skillRect, guiRes.images[15]);
            }
            GUI.EndGroup();
            return;
        }

        GUI.BeginGroup(guiRes.rects[3]);
        Rect rect = new Rect(guiRes.rects[15]);
        // With fewer than twelve skills, the first slots hold the skills and the rest show the
        // empty frame. The scroll length is fixed at two rows.
        if (selectedPet.skills.Count < MIN_SKILL_COUNT)
        {
            for (int i = 0; i < MIN_SKILL_COUNT; i++)
            {
                rect.x = (i % SKILL_COUNT_PET_LINE) * guiRes.rects[4].width;
                rect.y = (i / SKILL_COUNT_PET_LINE) * guiRes.rects[4].height + skillSlide.CurrSlidePos;
                if (i < selectedPet.skills.Count)
                {//有技能时
                    GUI.DrawTexture(rect, CommonTexture2.PropsColorBGSquare[(int)selectedPet.skills[i].Quality]);//技能品质背景
                    if (selectedPet.skills[i].icon)
                    {
                        GUI.DrawTexture(rect, selectedPet.skills[i].icon);//技能图标
                    }
                    if (guiData.isFocus)
                    {
                        // A slot press counts only while this window has focus and
                        // skillSlide.IsClick also holds. The skill is stored before GUIEvent reads
                        // clickSkill.
                        if (GUI.Button(rect, string.Empty, GUIStyle.none) && skillSlide.IsClick)
                        {
                            clickSkill = selectedPet.skills[i];   //点击的宠物技能
                            GUIEvent((int)EventType.BUTTON1);
                        }
                    }
                }
                else
                {//没有技能时
                    GUI.DrawTexture(rect, guiRes.images[15]);
                }
            }
            skillSlide.MaxLength = 2 * guiRes.rects[4].height;
        }
        else
        {
            int index = 0;
            foreach (PetSkill s in selectedPet.skills)
            {
                rect.x = (index % SKILL_COUNT_PET_LINE) * guiRes.rects[4].width;
                rect.y = (index / SKILL_COUNT_PET_LINE) * guiRes.rects[4].height + skillSlide.CurrSlidePos;
                GUI.DrawTexture(rect, CommonTexture2.PropsColorBGSquare[(int)s.Quality]);//技能品质背景
                if (s.icon)
                {
                    GUI.DrawTexture(rect, s.icon);									//技能图标
                }
                if (guiData.isFocus)
                {
                    if (GUI.Button(rect, string.Empty, GUIStyle.none) && skillSlide.IsClick)
                    {
                        clickSkill = s;    //点击的宠物技能
                        GUIEvent((int)EventType.BUTTON1);
                    }
                }
                ++index;
            }
            // The row count rounds up partial rows. For example, 14 skills give 14 / 6 = 2 full
            // rows plus 1 for the 2 leftover skills, so the scroll length is 3 row heights.
            skillSlide.MaxLength = ((index / SKILL_COUNT_PET_LINE) + ((index % SKILL_COUNT_PET_LINE) > 0 ? 1 : 0)) * guiRes.rects[4].height;
        }
        GUI.EndGroup();
    }
    /// <summary>
    /// 按照给定的比例缩放指定宽度
    /// </summary>
    /// <param name="rect"></param>
    /// <param name="ratio"></param>
    /// <returns></returns>
    private Rect RatioWidthRect(Rect rect, float ratio)
    {
        // Only the width is scaled: a 100-wide rect with a ratio of 0.5 becomes 50 wide at the
        // same position and height.
        return new Rect(rect.x, rect.y, rect.width * ratio, rect.height);
    }

    /// <summary>
    /// 偏移src矩形
    /// </summary>
    /// <param name="src">原始矩形</param>
    /// <param name="x">右移堕不酸</param>
    /// <param name="y">下移堕不酸</param>
    /// <returns></returns>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;

        return src;
    }

    private void DrawActionTab()
    {
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded first. The event is acted on only when the window has focus
        // and inputManager.GetState() is true.
        Control.guiManager.currentGUIEventType = eventType;
        if (!guiData.isFocus || !Control.inputManager.GetState()) return;
        switch (eventType)
        {
            case (int)EventType.BUTTON0:
                Control.guiManager.CloseGUI(guiData.id);
                break;
            case (int)EventType.BUTTON1:
                if (clickSkill != null)
                {
                    // Opens the description window with the stored skill's name, description, icon
                    // and quality.
                    Control.guiManager.OpenGUI(new ShowSkillDesGUI(clickSkill.strName, clickSkill.strDes, 1, clickSkill.icon, clickSkill.Quality));
                }
                break;
            default:
                break;
        }
    }
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        // Scrolling follows focus, so the skill grid only scrolls while this window has focus.
        skillSlide.Enable = ok;
    }

    public void Action()
    {
        // The model view and the skill slide update only while the window is shown and has focus.
        if (guiData == null || !guiData.isShow || !guiData.isFocus) return;
        if (modelView != null)
        {
            modelView.Update();
        }
        if (skillSlide != null)
        {
            skillSlide.Update();
        }
    }
    public int CurrentClickButton()
    {
        return -1;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public void SetModel(GameObject model)
    {
        petModel = model;
        // Places the model using the selected pet's Z and Y positions and Y rotation, so a pet
        // must still be selected when this runs.
        modelView.SetModel(model, selectedPet.fPosZ, selectedPet.fPosY, selectedPet.fRotY);
    }
}
