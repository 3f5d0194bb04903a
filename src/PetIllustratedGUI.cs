/*
 * A single pet-catalogue window for Unity's immediate-mode GUI. Init reads a skill table and a pet
 * table into a static list, loads icon textures, asks the asset manager for each pet's model and
 * selects the first pet. Each GUI frame, Draw renders the selected pet's aptitude ranges and skill
 * grid, a sideways-scrolling strip of pets and the model's render texture, while Action advances
 * the two slides and the model view. Clicks go through GUIEvent, which acts only when the window
 * has focus. Models arrive later through SetModel by pet id, and Close frees everything and clears
 * the instance, but the static list remains.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Built only through Instance(); the private constructor leaves every field empty, so Init must
/// run before Draw, Action or Free are used.
/// </summary>
public class PetIllustratedGUI : IGUI
{
    //model render to texture
    private ModelView modelView;

    /// <summary>
    /// Window position, size, visibility and focus. Draw and GUIEvent read it every frame, and the
    /// manager gets it through GetGUIData.
    /// </summary>
    private GuiData guiData;
    /// <summary>
    /// Layout rectangles and images, indexed by the ui.pi values cast to int; most rects are
    /// relative to the window group opened in Draw.
    /// </summary>
    private GUIResource guiRes;

    //滑动各种属性相关
    private Slide slide;//list 

    /// <summary>
    /// Its CurrSlidePos is added to every skill cell's y, and DrawSkills resets its MaxLength on
    /// each frame it draws.
    /// </summary>
    private Slide skillSlide;//skill
    
    /// <summary>
    /// Set by DrawAllPet when a pet tile is pressed. It is copied into iSelectIll only if GUIEvent
    /// accepts the event.
    /// </summary>
    private int iClickIll;//点击的宠物索引
    /// <summary>
    /// Index into allIllustrated of the pet shown in the detail panel; it also decides which tile
    /// gets the select frame.
    /// </summary>
    private int iSelectIll;//选中的宠物索引

    /// <summary>
    /// Handed from DrawSkills to GUIEvent in the same frame, because GUIEvent receives only an
    /// event number.
    /// </summary>
    private PetSkill clickSkill;
    
    /// <summary>
    /// With 7 cells per row this gives two full rows (14 / 7 = 2), drawn even when a pet has fewer
    /// skills.
    /// </summary>
    private int MIN_SKILL_COUNT = 14;//技能显示时,最少格子数
    private int SKILL_COUNT_PET_LINE = 7;//技能显示时,每行的数量

    //界面事件
    private const int EVENT_CLOSE = 0;
    private const int EVENT_SELECT_PET = 1;
    private const int EVENT_NORMAL_GET = 2;
    private const int EVENT_SKILL = 3;
    private const int EVENT_MODEL_GET = 4;

    /// <summary>
    /// Static, so it outlives each window instance. Free clears the textures and models held in it
    /// but not the list, and a later Init skips reading the tables.
    /// </summary>
    static List<Illustrated> allIllustrated;
    /// <summary>
    /// Null until SetCurrIll runs. Draw tests it before showing details, and GUIEvent tests it
    /// before opening a drop-info window.
    /// </summary>
    Illustrated selectedIllustrated;

    private static PetIllustratedGUI petIllGUI;

    private PetIllustratedGUI()
    {
    }

    /// <summary>
    /// Makes a new instance on the first call and again after Free has set the field back to null.
    /// </summary>
    public static PetIllustratedGUI Instance()
    {
        if (petIllGUI == null)
            petIllGUI = new PetIllustratedGUI();
        return petIllGUI;
    }
    
    //读取图标数据
    //初始化宠物信息
    //读属性资质信息和属性信息
    //加载宠物图标和模型
    public void Init()
    {
        // Order matters here: modelView must exist before InitPetData, because it calls
        // SetCurrIll, which passes the model to the view. The pet list must be filled before
        // LoadIcons, LoadModels and the slide length.
        guiRes = new GUIResource("PetIllustratedGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_PetIllustratedGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;
        //宠物列表的滑动条
        slide = new Slide(guiRes.rects[(int)ui.pi.slideVisible], Control.inputManager, -1, SlideType.LeftRight, 1000);
        //技能的滑动条
        skillSlide = new Slide(guiRes.rects[(int)ui.pi.skillsVisible], Control.inputManager, -1, SlideType.UpDown, 1000);
        // The group-relative rect is shifted by the window origin before it goes to ModelView.
        // Draw later uses the unshifted rect inside its BeginGroup to show the render target.
        Rect modelrect = guiRes.rects[(int)ui.pi.modelShow];
        modelrect.x += guiData.x;
        modelrect.y += guiData.y;
        modelView = new ModelView(modelrect, null);

        InitPetData();

        LoadIcons();

        LoadModels();
        // Scroll length grows with the pet count; for example 12 pets with 100-pixel tiles give
        // 1200.
        slide.MaxLength = (allIllustrated.Count) * (guiRes.rects[(int)ui.pi.slideItemBackgroundBrown].width);
    }

    //从表格中读取数据
    private void InitPetData()
    {
        // The tables are read only while the static list is missing or empty; later calls reuse
        // the parsed data and only reset the selection below.
        if (allIllustrated == null || allIllustrated.Count <= 0)
        {
            allIllustrated = new List<Illustrated>();
            //1.读取技能表格ti_chongwu_jineng.dat  
            Dictionary<int, PetSkill> allskill = new Dictionary<int, PetSkill>();
            // Each record must be read field by field in file order, skipped fields included, or
            // every later field would be read from the wrong offset.
            FileIO fileio = Resource.ReadTable("ti_chongwu_jineng.dat", true);
            if (fileio != null)
            {
                // A read error ends parsing of this table; skills added before the error stay in
                // the dictionary and the file is still closed below.
                try
                {
                    short cnt = fileio.GetShort();
                    for (int i = 0; i < cnt; i++)
                    {
                        PetSkill ps = new PetSkill();
                        ps.iSkillId = fileio.GetInt();
                        fileio.GetByte();//skillbigtype
                        fileio.GetInt();//usetime
                        fileio.GetInt();//cdtime
                        fileio.GetString();//multiskillname
                        ps.Quality = fileio.GetByte();//quality
                        ps.strName = fileio.GetString();
                        ps.strIcon = Resource.GetResourceName(fileio.GetInt());//icon
                        ps.strDes = fileio.GetString();
                        // When an id appears twice, the first record is kept and later ones are
                        // dropped.
                        if (!allskill.ContainsKey(ps.iSkillId))
                        {
                            allskill.Add(ps.iSkillId, ps);
                        }
                    }
                }
                catch (Exception)
                {
                }
                fileio.Close();
            }

            //2.读取宠物图鉴 ti_chongwu_tujian.dat
            //<id,宠物名称，宠物图标，宠物模型，缩放比例，位置偏移Y，位置偏移Z，模型旋转角度,[技能1,技能2,...],[属性类型,属性小，属性大|...],[属性类型,属性小，属性大],普通获取类型，任务ID，文字描述]
            fileio = Resource.ReadTable("ti_chongwu_tujian.dat", true);
            if (fileio != null)
            {
                try
                {
                    // Pet records follow the column order in the comment above. The skill column
                    // is matched against allskill, so the skill table has to be read first.
                    short cnt = fileio.GetShort();
                    for (int i = 0; i < cnt; i++)
                    {
                        Illustrated ill = new Illustrated();
                        ill.iReadId = fileio.GetInt();
                        ill.strName = fileio.GetString();
                        ill.strIcon = Resource.GetResourceName(fileio.GetInt());
                        ill.strModel = Resource.GetResourceName(fileio.GetInt());
                        ill.fScale = fileio.GetFloat();
                        ill.fPosY = fileio.GetFloat();
                        ill.fPosZ = fileio.GetFloat();
                        ill.fRotY = fileio.GetFloat();
                        // Skills are looked up by id, so pets that share a skill hold the same
                        // PetSkill object.
                        ill.InitSkillData(fileio.GetString(), allskill);
                        // The first aptitude string fills the normal fields and the second fills
                        // the variant fields; see InitAptitude.
                        ill.InitAptitude(fileio.GetString(), true);
                        ill.InitAptitude(fileio.GetString(), false);
                        ill.iNormalGetId = fileio.GetInt();
                        ill.iSpecialGetId = fileio.GetInt();
                        ill.strDes = fileio.GetString();
                        allIllustrated.Add(ill);
                    }
                }
                catch (Exception)
                {
                }
                fileio.Close();
            }
            // Only the lookup dictionary is emptied; the PetSkill objects live on through each
            // pet's skills array.
            allskill.Clear();
        }

        // Selects the first pet whether the tables were just read or reused. Its model may not be
        // loaded yet; SetModel calls SetCurrIll again when it arrives.
        if (allIllustrated.Count > 0)
        {
            iSelectIll = 0;
            SetCurrIll(allIllustrated[iSelectIll]);
        }
    }

    //加载图标
    void LoadIcons()
    {
        // Every pet icon and every skill icon is requested at 60 by 60. A skill shared by several
        // pets gets its icon requested once per pet.
        if (allIllustrated.Count <= 0)
            return;
        for (int i = 0; i < allIllustrated.Count; i++)
        {
            if (allIllustrated[i] == null)
                continue;
            allIllustrated[i].tex = Resource.GetIcon(allIllustrated[i].strIcon, 60, 60);
            if (allIllustrated[i].skills != null)
            {
                for (int j = 0; j < allIllustrated[i].skills.Length; j++)
                {
                    allIllustrated[i].skills[j].icon = Resource.GetIcon(allIllustrated[i].skills[j].strIcon, 60, 60);
                }
            }
        }
    }

    //加载模型

    void LoadModels()
    {
        if (allIllustrated.Count <= 0)
            return;
        for (int i = 0; i < allIllustrated.Count; i++)
        {
            if (allIllustrated[i] == null)
                continue;
            // One request per pet. Both ids are the pet's table id, which is the key SetModel
            // later uses to attach the loaded GameObject.
            ModelViewSync mvs = new ModelViewSync();
            mvs.id = allIllustrated[i].iReadId;
            mvs.iModelId = allIllustrated[i].iReadId;
            mvs.iInGUI = 758;
            mvs.smallType = guiData.id;
            mvs.strName = allIllustrated[i].strName;
            mvs.strModelName = allIllustrated[i].strModel;
            Control.assetManager.SetActorBornAsset(mvs);
        }
    }

    //释放模型
    void FreeAllResources()
    {
        // Destroys the loaded models and releases icons by name, so the next Init reloads icons
        // and asks for the models again. The list itself is kept.
        if (allIllustrated.Count <= 0)
            return;
        foreach (Illustrated di in allIllustrated)
        {
            if (di.modelShow != null)
            {
                GameObject.Destroy(di.modelShow);
                di.modelShow = null;
            }
            if (di.tex != null)
            {
                Resource.FreeIcon(di.strIcon);
                di.tex = null;
            }

            if (di.skills != null)
            {
                for (int i = 0; i < di.skills.Length; i++)
                {
                    Resource.FreeIcon(di.skills[i].strIcon);
                }
            }
        }
    }

    /// <summary>
    /// Clearing petIllGUI makes the next Instance() build a new window, which then needs Init
    /// again.
    /// </summary>
    public void Free()
    {
        modelView.Free();
        guiRes.Free();
        petIllGUI = null;
        FreeAllResources();
    }

    public void Open()
    {
        this.guiData.isShow = true;
    }

    /// <summary>
    /// Closing also frees, so a closed window is not reused; opening it again goes through
    /// Instance() and Init.
    /// </summary>
    public void Close()
    {
        this.guiData.isShow = false;
        this.Free();
    }

    public void Draw()
    {
        // Everything in ShowWindow is drawn inside this group, so guiRes rects are offsets from
        // the window's top-left corner.
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            this.ShowWindow(guiData.id);
            GUI.EndGroup();
        }
    }

    private void ShowWindow(int iWindowID)
    {
        // Returning right after the close event skips drawing the rest of the window for this
        // frame.
        if (GUI.Button(guiRes.rects[(int)ui.pi.btnClose], "", CommonStyle.returnButtonStyle))
        {
            this.GUIEvent(EVENT_CLOSE);
            return;
        }
        GUI.Label(guiRes.rects[(int)ui.pi.titleTxt], S._("宠物图鉴"), CommonText.str30leftStyles[(int)Quality.silver]);
        GUI.DrawTexture(guiRes.rects[(int)ui.pi.normalPropsIconBlack], guiRes.images[(int)ui.pi.normalPropsIconBlack]);
        GUI.DrawTexture(guiRes.rects[(int)ui.pi.modelBg], guiRes.images[(int)ui.pi.modelBg]);
        GUI.DrawTexture(guiRes.rects[(int)ui.pi.reviewNameBg], guiRes.images[(int)ui.pi.reviewNameBg]);
        GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
        GUI.DrawTexture(guiRes.rects[(int)ui.pi.nameTxtBlack], guiRes.images[(int)ui.pi.nameTxtBlack]);
        GUI.Label(guiRes.rects[(int)ui.pi.skillsTitleTxt], S._("专属技能"), CommonText.str24middleStyles[(int)Quality.oringe]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)ui.pi.skillBorder], guiRes.images[(int)ui.pi.skillBorder],30);
        //属性背景
        GUI.DrawTexture(guiRes.rects[(int)ui.pi.normalNameTxtBlack], guiRes.images[(int)ui.pi.nameTxtBlack]);
        GUI.Label(guiRes.rects[(int)ui.pi.normalTitleTxt], S._("普通"), CommonText.str24middleStyles[(int)Quality.silver]);
        GUI.DrawTexture(guiRes.rects[(int)ui.pi.reviewNameBg2], guiRes.images[(int)ui.pi.nameTxtBlack]);
        GUI.Label(guiRes.rects[(int)ui.pi.modelTitleTxt], S._("变异"), CommonText.str24middleStyles[(int)Quality.oringe]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)ui.pi.attributesBoard], guiRes.images[(int)ui.pi.skillBorder],30);
        //--------------普通属性-------------------
        //成长     
        GUI.Label(guiRes.rects[(int)ui.pi.normalNameTxt1], S._("成  长  值:"), CommonText.str16leftStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.normalNameTxt2], S._("攻击资质:"), CommonText.str16leftStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.normalNameTxt3], S._("防御资质:"), CommonText.str16leftStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.normalNameTxt4], S._("体力资质:"), CommonText.str16leftStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.normalNameTxt5], S._("敏捷资质:"), CommonText.str16leftStyles[(int)Quality.silver]);

        // Dash placed between the minimum and maximum value columns of each normal aptitude row.
        GUI.Label(guiRes.rects[(int)ui.pi.normalTxt1_1], "—", CommonText.str18middleStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.normalTxt2_1], "—", CommonText.str18middleStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.normalTxt3_1], "—", CommonText.str18middleStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.normalTxt4_1], "—", CommonText.str18middleStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.normalTxt5_1], "—", CommonText.str18middleStyles[(int)Quality.silver]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)ui.pi.attributesBoard2], guiRes.images[(int)ui.pi.skillBorder],30);
        //--------------变异属性-------------------
        //成长     
        GUI.Label(guiRes.rects[(int)ui.pi.modelTeatxt1], S._("成  长  值:"), CommonText.str16leftStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.modelTeatxt2], S._("攻击资质:"), CommonText.str16leftStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.modelTeatxt3], S._("防御资质:"), CommonText.str16leftStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.modelTeatxt4], S._("体力资质:"), CommonText.str16leftStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.modelTeatxt5], S._("敏捷资质:"), CommonText.str16leftStyles[(int)Quality.silver]);

        GUI.Label(guiRes.rects[(int)ui.pi.modelText1_2], "—", CommonText.str18middleStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.modelText2_2], "—", CommonText.str18middleStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.modelText3_2], "—", CommonText.str18middleStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.modelText4_2], "—", CommonText.str18middleStyles[(int)Quality.silver]);
        GUI.Label(guiRes.rects[(int)ui.pi.modelText5_2], "—", CommonText.str18middleStyles[(int)Quality.silver]);
        //-------------------------------------------------------------
        if (selectedIllustrated != null)
        {
            //名字，显示在宠物模型上的名字，在标题下方显示
            GUI.Label(guiRes.rects[(int)ui.pi.normalPropsIconBlack2], selectedIllustrated.strName, CommonText.str30middleStyles[(int)Quality.pink]);
            //技能图片

            DrawSkills(selectedIllustrated.skills);

            // Columns 1 to 5 show minimums and 6 to 10 maximums, in the same row order as the
            // labels: growth, attack, defence, stamina, agility. The values are the raw strings
            // from the table.
            GUI.Label(guiRes.rects[(int)ui.pi.normalText1], selectedIllustrated.iNormalMinSavvyAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.normalText2], selectedIllustrated.iNormalMinPowerAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.normalText3], selectedIllustrated.iNormalMinDefenseAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.normalText4], selectedIllustrated.iNormalMinPhysiqueAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.normalText5], selectedIllustrated.iNormalMinAgilityAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.normalText6], selectedIllustrated.iNormalMaxSavvyAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.normalText7], selectedIllustrated.iNormalMaxPowerAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.normalText8], selectedIllustrated.iNormalMaxDefenseAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.normalText9], selectedIllustrated.iNormalMaxPhysiqueAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.normalText10], selectedIllustrated.iNormalMaxAgilityAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            //------------------变异
            GUI.Label(guiRes.rects[(int)ui.pi.modelText1], selectedIllustrated.iMinSavvyAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.modelText2], selectedIllustrated.iMinPowerAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.modelText3], selectedIllustrated.iMinDefenseAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.modelText4], selectedIllustrated.iMinPhysiqueAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.modelText5], selectedIllustrated.iMinAgilityAptitude, CommonText.str18leftStyles[(int)Quality.silver]);

            GUI.Label(guiRes.rects[(int)ui.pi.modelText6], selectedIllustrated.iMaxSavvyAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.modelText7], selectedIllustrated.iMaxPowerAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.modelText8], selectedIllustrated.iMaxDefenseAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.modelText9], selectedIllustrated.iMaxPhysiqueAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            GUI.Label(guiRes.rects[(int)ui.pi.modelText10], selectedIllustrated.iMaxAgilityAptitude, CommonText.str18leftStyles[(int)Quality.silver]);
            // A get button is clickable only when its source id is above zero. Otherwise a greyed
            // background with a plain label is drawn in the same place.
            if (selectedIllustrated.iSpecialGetId > 0)
            {
                if (MyGUI.Button(guiRes.rects[(int)ui.pi.btnModelGetAway], S._("获取"), CommonStyle.buttonStyle,
                    CommonText.outLineColors[1]))
                {
                    this.GUIEvent(EVENT_MODEL_GET);
                }
            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[(int)ui.pi.btnModelGetAway], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[(int)ui.pi.btnModelGetAway], S._("获取"), CommonText.str24middleStyles[(int)Quality.pink]);
            }
            if (selectedIllustrated.iNormalGetId > 0)
            {
                if (MyGUI.Button(guiRes.rects[(int)ui.pi.btnNormalGetAway], S._("获取"), CommonStyle.buttonStyle,
                    CommonText.outLineColors[1]))
                {
                    this.GUIEvent(EVENT_NORMAL_GET);
                }
            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[(int)ui.pi.btnNormalGetAway], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[(int)ui.pi.btnNormalGetAway], S._("获取"), CommonText.str24middleStyles[(int)Quality.pink]);
            }
        }
        else
        {
            //变异
            Graphics.DrawGrayTexture(guiRes.rects[(int)ui.pi.btnModelGetAway], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[(int)ui.pi.btnModelGetAway], S._("获取"), CommonText.str24middleStyles[(int)Quality.pink]);
            //普通
            Graphics.DrawGrayTexture(guiRes.rects[(int)ui.pi.btnNormalGetAway], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[(int)ui.pi.btnNormalGetAway], S._("获取"), CommonText.str24middleStyles[(int)Quality.pink]);
        }
        // The strip and the model texture come last, so they draw over the panels drawn before
        // them.
        DrawAllPet();

        if (modelView.RenderTarget)
            GUI.DrawTexture(guiRes.rects[(int)ui.pi.modelShow], modelView.RenderTarget);
    }

    void DrawSkills(PetSkill[] skills)
    {
        // Three layouts: no skills gives 14 empty cells; fewer than 14 gives the skills followed
        // by empty cells up to 14; 14 or more gives one cell per skill.
        if (skills == null || skills.Length <= 0)
        {
            GUI.BeginGroup(guiRes.rects[(int)ui.pi.skillsVisible]);
            Rect itemrect = new Rect(guiRes.rects[(int)ui.pi.skillItemBlack]);
            for (int i = 0; i < MIN_SKILL_COUNT; i++)
            {
                // Row-major grid, 7 per row. For example i = 9 gives column 2 and row 1, so x = 2
                // × cell width and y = cell height + scroll offset.
                itemrect.x = (i % SKILL_COUNT_PET_LINE) * (guiRes.rects[(int)ui.pi.skillsItemBg]).width;
                itemrect.y = (i / SKILL_COUNT_PET_LINE) * (guiRes.rects[(int)ui.pi.skillsItemBg]).height + skillSlide.CurrSlidePos;
                GUI.DrawTexture(itemrect, guiRes.images[(int)ui.pi.skillItemBlack]);
            }
            //滑动条的最大值设定
            skillSlide.MaxLength = (guiRes.rects[(int)ui.pi.skillsItemBg].height) * 2;
            GUI.EndGroup();
        }
        else
        {

            GUI.BeginGroup(guiRes.rects[(int)ui.pi.skillsVisible]);
            Rect itemrect = new Rect(guiRes.rects[(int)ui.pi.skillItemBlack]);
            if (skills.Length < MIN_SKILL_COUNT)
            {
                for (int i = 0; i < MIN_SKILL_COUNT; i++)
                {
                    itemrect.x = (i % SKILL_COUNT_PET_LINE) * (guiRes.rects[(int)ui.pi.skillsItemBg]).width;
                    itemrect.y = (i / SKILL_COUNT_PET_LINE) * (guiRes.rects[(int)ui.pi.skillsItemBg]).height + skillSlide.CurrSlidePos;
                    if (i < skills.Length)
                    {
                        // The background square comes from the skill's Quality byte, which is used
                        // directly as an index into PropsColorBGSquare.
                        GUI.DrawTexture(itemrect, CommonTexture2.PropsColorBGSquare[(int)skills[i].Quality]);
                        if (skills[i].icon)
                            GUI.DrawTexture(itemrect, skills[i].icon);

                        // Cells respond only while the window has focus, and the event fires only
                        // when skillSlide.IsClick is true.
                        if (guiData.isFocus && GUI.Button(itemrect, string.Empty, GUIStyle.none))
                        {
                            if (skillSlide.IsClick)
                            {
                                clickSkill = skills[i];
                                this.GUIEvent(EVENT_SKILL);
                            }
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(itemrect, guiRes.images[(int)ui.pi.skillItemBlack]);
                    }
                }

                skillSlide.MaxLength = (guiRes.rects[(int)ui.pi.skillsItemBg].height) * 2;
            }
            else
            {
                int count = 0;
                foreach (PetSkill skill in skills)
                {
                    itemrect.x = (count % SKILL_COUNT_PET_LINE) * (guiRes.rects[(int)ui.pi.skillsItemBg]).width;
                    itemrect.y = (count / SKILL_COUNT_PET_LINE) * (guiRes.rects[(int)ui.pi.skillsItemBg]).height + skillSlide.CurrSlidePos;
                    GUI.DrawTexture(itemrect, CommonTexture2.PropsColorBGSquare[(int)skill.Quality]);
                    if (skill.icon)
                        GUI.DrawTexture(itemrect, skill.icon);

                    if (guiData.isFocus && GUI.Button(itemrect, string.Empty, GUIStyle.none))
                    {
                        if (skillSlide.IsClick)
                        {
                            clickSkill = skill;
                            this.GUIEvent(EVENT_SKILL);
                        }
                    }
                    count++;
                }

                // Row count is rounded up; for example 15 skills give 15 / 7 = 2 full rows plus 1
                // partial row, so 3 × cell height.
                skillSlide.MaxLength = (count / SKILL_COUNT_PET_LINE + ((count % SKILL_COUNT_PET_LINE) > 0 ? 1 : 0)) * (guiRes.rects[(int)ui.pi.skillsItemBg]).height;
            }
            GUI.EndGroup();
        }
    }

    void DrawAllPet()
    {
        if (allIllustrated == null || allIllustrated.Count <= 0)
            return;
        // Start offset for the tiles. Adding it to the blue rect gives a tile at blue.x − brown.x
        // + scroll on the first pass, and each later tile sits one brown-rect width further right.
        Vector2 pos = new Vector2(slide.CurrSlidePos - guiRes.rects[(int)ui.pi.slideItemBackgroundBrown].x, -guiRes.rects[(int)ui.pi.slideItemBackgroundBrown].y);
        GUI.BeginGroup(guiRes.rects[(int)ui.pi.slideVisible]);
        for (int i = 0; i < allIllustrated.Count; i++)
        {
            Rect petrect = OffsetRect(guiRes.rects[(int)ui.pi.slideItemBackgroundBlue], pos);

            GUI.DrawTexture(petrect, guiRes.images[(int)ui.pi.slideItemBackgroundBlue]);
            if (i == iSelectIll)
            {
                GUI.DrawTexture(petrect, guiRes.images[(int)ui.pi.selectFrame]);//select frame
            }
            GUI.DrawTexture(petrect, allIllustrated[i].tex);
            // Pressing a tile only records its index; focus and input state are checked later in
            // GUIEvent.
            if (GUI.Button(petrect, string.Empty, GUIStyle.none))
            {
                iClickIll = i;
                this.GUIEvent(EVENT_SELECT_PET);
            }

            pos.x += guiRes.rects[(int)ui.pi.slideItemBackgroundBrown].width;
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// 根据一个偏移位置，转换rect位置
    /// </summary>
    /// <param name="rect"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    Rect OffsetRect(Rect rect, Vector2 pos)
    {
        // Moves the rect by pos and keeps its size.
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    /// <summary>
    /// Called with the loaded model for a pet id. Only the first pet with that id gets it, and the
    /// model view is refreshed only if that pet is the one selected.
    /// </summary>
    public void SetModel(int id, GameObject gb)
    {
        //通过id设置到对应的宠物数据中
        //如果当前正在显示的宠物，就设置到render to texture中
        if (allIllustrated.Count <= 0)
            return;
        for (int i = 0; i < allIllustrated.Count; i++)
        {
            if (allIllustrated[i] == null)
                continue;
            if (allIllustrated[i].iReadId == id)
            {
                allIllustrated[i].modelShow = gb;
                if (i == iSelectIll)
                {
                    SetCurrIll(allIllustrated[i]);
                }
                return;
            }
        }
    }

    //设置当前选中的模型
    private void SetCurrIll(Illustrated ill)
    {
        // The view receives fPosZ before fPosY, then fRotY. modelShow may still be null when the
        // model has not arrived.
        this.selectedIllustrated = ill;
        modelView.SetModel(selectedIllustrated.modelShow, selectedIllustrated.fPosZ, selectedIllustrated.fPosY,
            selectedIllustrated.fRotY);
    }


    public GuiData GetGUIData()
    {
        return this.guiData;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded for the manager even when the focus or input check below
        // rejects it.
        Control.guiManager.currentEventType = eventType;
        if (guiData.isFocus && Control.inputManager.GetState())
        {
            switch (eventType)
            {
                case EVENT_CLOSE:
                    Control.guiManager.CloseGUI();
                    break;
                case EVENT_SELECT_PET:
                    //如果不是原有的打开--》重打开，其他不动
                    if (iClickIll != iSelectIll)
                    {
                        iSelectIll = iClickIll;
                        SetCurrIll(allIllustrated[iSelectIll]);
                    }
                    break;
                case EVENT_NORMAL_GET:
                    if (selectedIllustrated != null)
                        Control.guiManager.OpenGUI(new PropsDropInfoGUI(selectedIllustrated.iNormalGetId));
                    break;
                case EVENT_SKILL:
                    // clickSkill is set by DrawSkills just before this event is raised, in the
                    // same frame.
                    if (clickSkill != null)
                    {
                        Control.guiManager.OpenGUI(new ShowSkillDesGUI(clickSkill.strName, clickSkill.strDes, 1,
                            clickSkill.icon, clickSkill.Quality));
                    }
                    break;
                case EVENT_MODEL_GET:
                    if (selectedIllustrated != null)
                        Control.guiManager.OpenGUI(new PropsDropInfoGUI(selectedIllustrated.iSpecialGetId));
                    break;

            }
        }
    }

    /// <summary>
    /// Focus also switches both slides on or off, so scrolling stops while another window has
    /// focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        slide.Enable = ok;
        skillSlide.Enable = ok;
    }


    /// <summary>
    /// Model view and slide updates run only while the window is focused.
    /// </summary>
    public void Action()
    {
        if (guiData != null && guiData.isFocus)
        {
            if (modelView != null)
                modelView.Update();
            //滑动列表
            slide.Update();
            //技能提示滑动
            skillSlide.Update();
        }
    }


    /// <summary>
    /// Always -1; this window reports no button index.
    /// </summary>
    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public void SetGUIResourceList()
    {
    }


    /// <summary>
    /// One row of the pet table, plus the icon texture and model GameObject loaded for it later.
    /// Aptitude values stay as strings and are shown as they are.
    /// </summary>
    private class Illustrated
    {
        //-------读表数据-----
        public int iReadId;//宠物id
        public string strName;//名称
        public string strIcon;//图标
        public string strModel;//模型

        public Texture2D tex;

        //------资源加载后数据-------------
        public GameObject modelShow;//加载的模型
        //获取方式
        public int iNormalGetId;
        public int iSpecialGetId;
        public float fScale;//模型放大比例
        public string strDes;//描述

        public Color skinColor;//肤色

        //-------------属性信息-----

        public float fPosY;//模型位置y
        public float fPosZ;//模型位置z
        public float fRotY;//模型旋转角度

        //--------------属性资质信息----------------
        //普通属性
        public string iNormalMinPhysiqueAptitude;
        public string iNormalMinPowerAptitude;
        public string iNormalMinDefenseAptitude;
        public string iNormalMinAgilityAptitude;
        public string iNormalMaxPhysiqueAptitude;
        public string iNormalMaxPowerAptitude;
        public string iNormalMaxDefenseAptitude;
        public string iNormalMaxAgilityAptitude;
        public string iNormalMinSavvyAptitude;
        public string iNormalMaxSavvyAptitude;

        //变异属性
        public string iMinPhysiqueAptitude;
        public string iMinPowerAptitude;
        public string iMinDefenseAptitude;
        public string iMinAgilityAptitude;
        public string iMaxPhysiqueAptitude;
        public string iMaxPowerAptitude;
        public string iMaxDefenseAptitude;
        public string iMaxAgilityAptitude;
        public string iMinSavvyAptitude;
        public string iMaxSavvyAptitude;

        public PetSkill[] skills;

        /// <summary>
        /// Format is entries split by '|', each split by ',', and only the first part is used as a
        /// skill id. For example "101,a|202" gives skills 101 and 202 if both are known. Unknown or
        /// non-numeric ids are skipped, so an empty string gives an empty array; null leaves skills
        /// null.
        /// </summary>
        public void InitSkillData(String str_skill, Dictionary<int, PetSkill> petskills)
        {
            if (str_skill == null)
                return;
            string[] skillsstr = str_skill.Split('|');
            if (skillsstr == null || skillsstr.Length < 1)
                return;

            List<PetSkill> skillsl = new List<PetSkill>();
            foreach (string skillstr in skillsstr)
            {
                string[] skillinfo = skillstr.Split(',');
                if (skillinfo == null || skillinfo.Length < 1)
                    continue;
                try
                {
                    int skillid = Int32.Parse(skillinfo[0]);
                    if (petskills.ContainsKey(skillid))
                    {
                        skillsl.Add(petskills[skillid]);
                    }
                }
                catch (Exception)
                {
                }
            }
            skills = skillsl.ToArray();
        }

        /// <summary>
        /// Each entry is "type,min,max", and entries with fewer than three parts are skipped.
        /// Variant types get 10 added, so variant type 2 becomes 12. For example "0,10,20" in the
        /// normal string sets normal attack 10 to 20. A later entry of the same type overwrites an
        /// earlier one.
        /// </summary>
        public void InitAptitude(String str_aptitude, bool normal)
        {
            if (str_aptitude == null)
                return;
            string[] aptistr = str_aptitude.Split('|');
            if (aptistr == null || aptistr.Length < 1)
                return;
            foreach (string aptitudestr in aptistr)
            {
                string[] aptitudeinfo = aptitudestr.Split(',');
                if (aptitudeinfo == null || aptitudeinfo.Length < 3)
                    continue;
                try
                {
                    Byte type = Byte.Parse(aptitudeinfo[0]);
                    type += (byte)(normal ? 0 : 10);
                    SetAptitude(type, aptitudeinfo[1], aptitudeinfo[2]);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Types 0 to 4 fill the normal fields and 10 to 14 the variant fields; any other value is
        /// ignored. The Savvy fields are the ones drawn in the growth row.
        /// </summary>
        public void SetAptitude(Byte type, String min, String max)
        {
            switch (type)
            {
                //变异
                case 10://出力资质 
                    iMinPowerAptitude = min;
                    iMaxPowerAptitude = max;
                    break;
                case 11://防御资质
                    iMinDefenseAptitude = min;
                    iMaxDefenseAptitude = max;
                    break;
                case 12://体力资质
                    iMinPhysiqueAptitude = min;
                    iMaxPhysiqueAptitude = max;
                    break;
                case 13://敏捷资质
                    iMinAgilityAptitude = min;
                    iMaxAgilityAptitude
                       = max;
                    break;
                case 14://成长资质
                    iMinSavvyAptitude = min;
                    iMaxSavvyAptitude = max;
                    break;
                //普通
                case 0://出力资质 
                    iNormalMinPowerAptitude = min;
                    iNormalMaxPowerAptitude = max;
                    break;
                case 1://防御资质
                    iNormalMinDefenseAptitude = min;
                    iNormalMaxDefenseAptitude = max;
                    break;
                case 2://体力资质
                    iNormalMinPhysiqueAptitude = min;
                    iNormalMaxPhysiqueAptitude = max;
                    break;
                case 3://敏捷资质
                    iNormalMinAgilityAptitude = min;
                    iNormalMaxAgilityAptitude
                       = max;
                    break;
                case 4://成长资质
                    iNormalMinSavvyAptitude = min;
                    iNormalMaxSavvyAptitude = max;
                    break;
            }
        }
    }
}
