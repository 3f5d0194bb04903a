/*
 * Lets the player pick one pet for a slot in the pet GUI: up to eight eligible pets appear in a 4
 * by 2 grid, the chosen one's aptitudes and a scrolling skill grid are shown, and on confirm the
 * pet is handed back. Instance must be called first; it sets the static slot position and the real
 * IDs of the pets already in the left and right slots, which Init then leaves out along with pets
 * in battle or lit up. Clicks go through GUIEvent, which stores the selection, opens skill tips or
 * closes the window. Free drops the shared instance, so the next Instance call builds a fresh one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SelectPetGUI : IGUI
{
    #region 选择宠物
    /// <summary>
    /// Slot index set by a pet button in DrawAllPets just before SELECTPET_COMPOSE_2 is raised.
    /// </summary>
    private int iClickPetIndex;//点击的宠物索引
    /// <summary>
    /// Index into canSelectPets of the highlighted pet; -1, set by Init, means none.
    /// </summary>
    private int iSelectedPetIndex;//当前选中的宠物
    private Pet selectedPet;//当前选中的宠物
    private PetSkill clickSkill;//点击的宠物技能
    /// <summary>
    /// Eight slots laid out by Init in a 4 by 2 grid; petLevelRects, petFlagRects and
    /// petNormalTagRects use the same grid steps.
    /// </summary>
    private Rect[] petRects;
    private Rect[] petFlagRects;
    private Rect[] petLevelRects;
    private Rect[] petNormalTagRects;

    /// <summary>
    /// Static so Instance can set them before Init reads them; -1 when that side has no pet.
    /// </summary>
    private static int iLeftSelectedPet;//左边选中的宠物实际ID
    private static int iRightSelectedPet;//右边选中的宠物实际ID

    /// <summary>
    /// Filled once by Init; index i here is drawn in slot petRects[i].
    /// </summary>
    private List<Pet> canSelectPets;//可选择的宠物

    private Slide skillSlide;

    private GuiData guiData;
    private GUIResource guiRes;

    /// <summary>
    /// Slot position handed to SetComposePet when the choice is confirmed.
    /// </summary>
    private static int iOutPetPos;
    #endregion

	#region Constructor
    /// <summary>
    /// Shared instance; the constructor is private, so Instance is the only way to get one.
    /// </summary>
    private static SelectPetGUI selectPetGUI;
    private SelectPetGUI() { }
	#endregion

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }
    /// <summary>
    /// Returns the shared instance, creating it if needed, and records pos and the two pet IDs to
    /// leave out; Init reads these, so this must run first.
    /// </summary>
    public static SelectPetGUI Instance(int pos, Pet left, Pet right)
    {
        if (selectPetGUI == null)
            selectPetGUI = new SelectPetGUI();

        iOutPetPos = pos;

        iLeftSelectedPet = -1;
        iRightSelectedPet = -1;

        if (left != null)
            iLeftSelectedPet = left.iRealId;

        if (right != null)
            iRightSelectedPet = right.iRealId;

        return selectPetGUI;
    }


    //function resource init
    public void Init()
    {
        //resource init here
        guiRes = new GUIResource("SelectPetGUI", true, -1, -1);

        // The window's x and y are used both for the draw group and to place skillSlide.
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIType.SELECTPET;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;

        //初始化选宠物相关的矩形坐标
        float xOffset = (guiRes.rects[86].x - guiRes.rects[73].x);
        // xOffset is the step between neighbouring slots in a row (rects[86] minus rects[73]) and
        // yOffset the step to the next row (rects[89] minus rects[73]).
        float yOffset = (guiRes.rects[89].y - guiRes.rects[73].y);

        petRects = new Rect[8];
        petLevelRects = new Rect[8];
        petFlagRects = new Rect[8];
        petNormalTagRects = new Rect[8];
        for (int i = 0; i < 8; ++i)
        {

            // Rect is a struct, so each entry is a copy of the template that can be moved alone.
            // Slot i goes to column i % 4 and row i / 4; for i = 5 that is column 1, row 1, one
            // xOffset right and one yOffset down.
            petRects[i] = guiRes.rects[73];
            petRects[i].x += (i % 4) * xOffset;
            petRects[i].y += (i / 4) * yOffset;

            petLevelRects[i] = guiRes.rects[106];
            petLevelRects[i].x += (i % 4) * xOffset;
            petLevelRects[i].y += (i / 4) * yOffset;

            petFlagRects[i] = guiRes.rects[107];
            petFlagRects[i].x += (i % 4) * xOffset;
            petFlagRects[i].y += (i / 4) * yOffset;

            petNormalTagRects[i] = guiRes.rects[6];
            petNormalTagRects[i].x += (i % 4) * xOffset;
            petNormalTagRects[i].y += (i / 4) * yOffset;
        }

        canSelectPets = new List<Pet>();
        // A pet is left out when its real ID matches either slot's pet, or when it is in battle or
        // lit up.
        if (PetManager.allPets != null && PetManager.allPets.Count > 0)
        {
            foreach (Pet pet in PetManager.allPets)
            {
                if ((pet.iRealId == iLeftSelectedPet) || (pet.iRealId == iRightSelectedPet))
                    continue;

                if (pet.isBattleState || pet.isLightUp)
                    continue;

                canSelectPets.Add(pet);
            }
        }

        // No pet starts highlighted, so the select button starts greyed.
        iSelectedPetIndex = -1;

        // The slide gets rects[104] moved by the window position, whereas ShowWindow draws
        // rects[104] inside the window group without that offset.
        skillSlide = new Slide(OffsetRect(guiRes.rects[104], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
    }

    Rect OffsetRect(Rect src, float x, float y)
    {
        // src is the caller's Rect passed by value, so only the returned value carries the offset.
        src.x += x;
        src.y += y;
        return src;
    }

    public void Free()
    {
        // Clearing selectPetGUI makes the next Instance call construct a new object with default
        // fields.
        guiRes.Free();
        guiRes = null;
        selectPetGUI = null;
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

    //function to draw
    public void Draw()
    {
        if (guiData != null && guiData.isShow == true)
        {
            // The group sits at the window position, so every rects entry below is drawn in window
            // coordinates.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            ShowWindow(guiData.id);
            GUI.EndGroup();
        }
    }

    void ShowWindow(int iWindowID)
    {        
        Graphics.DrawTextureWithPixBorder(guiRes.rects[68], guiRes.images[68], 60);
        GUI.DrawTexture(guiRes.rects[69], guiRes.images[69]);
        
        //属性背景图片
        Graphics.DrawTextureWithPixBorder(guiRes.rects[74], guiRes.images[74], 50);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[72], guiRes.images[74], 50);
        GUI.Label(guiRes.rects[90], S._("攻击资质:"), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
        GUI.Label(guiRes.rects[91], S._("防御资质:"), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
        GUI.Label(guiRes.rects[92], S._("成  长 值:"), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
        GUI.Label(guiRes.rects[1], S._("寿  命 值:"), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
        GUI.Label(guiRes.rects[93], S._("体力资质:"), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
        GUI.Label(guiRes.rects[94], S._("敏捷资质:"), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);

        DrawAllPets(canSelectPets);

        // With a pet selected, its stats, skills and an active select button are shown; otherwise
        // a greyed button, an empty skill grid and a prompt.
        if (selectedPet != null)
        {
            GUI.Label(guiRes.rects[95], selectedPet.iPowerAptitude.ToString(), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
            GUI.Label(guiRes.rects[96], selectedPet.iDefenseAptitude.ToString(), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
            GUI.Label(guiRes.rects[97], selectedPet.iSavvyAptitude.ToString(), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
            GUI.Label(guiRes.rects[2], selectedPet.iLife.ToString(), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
            GUI.Label(guiRes.rects[98], selectedPet.iPhysiqueAptitude.ToString(), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);
            GUI.Label(guiRes.rects[99], selectedPet.iAgilityAptitude.ToString(), CommonText.str16leftStyles[(int)StyleF16C11Left.TextAnchorMiddleLeft]);

            GUI.Label(guiRes.rects[71], selectedPet.strName, CommonText.str26middleStyles[(int)StyleF26S20C7.TextAnchorMiddleCenter]);

            GUI.BeginGroup(guiRes.rects[104]);
            if (selectedPet.skills != null && selectedPet.skills.Count > 0)
            {
                // Copying rects[75] keeps its width and height; x and y are set per slot relative
                // to the rects[104] group.
                Rect skillRect = new Rect(guiRes.rects[75]);
                // With fewer than eight skills, all eight slots are drawn, the unused ones with a
                // placeholder image, and the scroll length is fixed at two rows.
                if (selectedPet.skills.Count < 8)
                {
                    for (int i = 0; i < 8; ++i)
                    {
                        skillRect.x = (i % 4) * guiRes.rects[108].width;
                        // CurrSlidePos is added to every row's y, so the slide moves the grid
                        // vertically.
                        skillRect.y = (i / 4) * guiRes.rects[108].height + skillSlide.CurrSlidePos;
                        if (i < selectedPet.skills.Count)
                        {
                            GUI.DrawTexture(skillRect, CommonTexture2.PropsColorBGSquare[(int)selectedPet.skills[i].Quality]);

                            if (selectedPet.skills[i].icon)
                                GUI.DrawTexture(skillRect, selectedPet.skills[i].icon);

                            // Skill buttons respond only while focused, and act only when
                            // skillSlide.IsClick is true.
                            if (guiData.isFocus && GUI.Button(skillRect, string.Empty, GUIStyle.none))
                            {
                                if (skillSlide.IsClick)
                                {
                                    // Stored before the event because the SELECTPET_SHOW_SKILL_DES
                                    // branch reads clickSkill.
                                    clickSkill = selectedPet.skills[i];
                                    GUIEvent((int)GUIEventType.SELECTPET_SHOW_SKILL_DES);
                                }
                            }
                        }
                        else
                        {
                            GUI.DrawTexture(skillRect, guiRes.images[75]);
                        }
                    }
                    skillSlide.MaxLength = 2f * guiRes.rects[108].height;
                }
                else
                {
                    int i = 0;
                    foreach (PetSkill skill in selectedPet.skills)
                    {
                        skillRect.x = (i % 4) * guiRes.rects[108].width;
                        skillRect.y = (i / 4) * guiRes.rects[108].height + skillSlide.CurrSlidePos;
                        GUI.DrawTexture(skillRect, CommonTexture2.PropsColorBGSquare[(int)skill.Quality]);
                        if (skill.icon)
                            GUI.DrawTexture(skillRect, skill.icon);

                        if (guiData.isFocus && GUI.Button(skillRect, string.Empty, GUIStyle.none))
                        {
                            if (skillSlide.IsClick)
                            {
                                clickSkill = skill;
                                GUIEvent((int)GUIEventType.SELECTPET_SHOW_SKILL_DES);
                            }
                        }
                        ++i;
                    }
                    // The scroll length is the row count rounded up times the row height: 10
                    // skills give 10 / 4 = 2 plus 1 for the remainder, so 3 rows.
                    skillSlide.MaxLength = ((i / 4) + ((i % 4) > 0 ? 1 : 0)) * guiRes.rects[108].height;
                }
            }
            else
            {
                // A pet with no skills shows eight placeholder slots without the scroll offset.
                Rect skillRect = new Rect(guiRes.rects[75]);

                for (int i = 0; i < 8; ++i)
                {
                    skillRect.x = (i % 4) * guiRes.rects[108].width;
                    skillRect.y = (i / 4) * guiRes.rects[108].height;
                    GUI.DrawTexture(skillRect, guiRes.images[75]);
                }
            }
            GUI.EndGroup();

            //确定选择
            if (MyGUI.Button(guiRes.rects[105], S._("选择"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent((int)GUIEventType.SELECTPET_BUTTON_OK);
            }
        }
        else
        {
            // The select button is drawn grey as a label, so SELECTPET_BUTTON_OK cannot be raised
            // while nothing is chosen.
            Graphics.DrawGrayTexture(guiRes.rects[105], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[105], S._("选择"), CommonText.str24middleStyles[(int)StyleF24S20C11.TextAnchorMiddleCenter], 1.0f, default(Color));
            GUI.BeginGroup(guiRes.rects[104]);
            Rect skillRect = new Rect(guiRes.rects[75]);
            for (int i = 0; i < 8; ++i)
            {
                skillRect.x = (i % 4) * guiRes.rects[108].width;
                skillRect.y = (i / 4) * guiRes.rects[108].height;
                GUI.DrawTexture(skillRect, guiRes.images[75]);
            }
            GUI.EndGroup();

            GUI.Label(guiRes.rects[71], S._("请选择宠物"), CommonText.str22middleStyles[(int)StyleF22S17C7.TextAnchorMiddleCenter]);
        }
        //取消
        if (MyGUI.Button(guiRes.rects[103], S._("取消"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent((int)GUIEventType.SELECTPET_BUTTON_CANCEL);
        }
        MyGUI.Label(guiRes.rects[8], S._("温馨提示：已剔除掉出战宠物和点灯宠物。"), CommonText.str18leftStyles[(int)StyleF18S12C11.TextAnchorMiddleLeft], 1.0f, default(Color));
    }

    void DrawAllPets(List<Pet> pets)
    {
        // Background frames for the eight slots, drawn whether or not there are pets.
        GUI.DrawTexture(guiRes.rects[73], guiRes.images[73]);

        GUI.DrawTexture(guiRes.rects[86], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[87], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[88], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[89], guiRes.images[73]);

        GUI.DrawTexture(guiRes.rects[100], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[101], guiRes.images[73]);
        GUI.DrawTexture(guiRes.rects[102], guiRes.images[73]);

        if (pets != null && pets.Count > 0)
        {
            // At most eight pets are drawn; the loop stops at the first index past the end of
            // pets.
            for (int i = 0; i < petRects.Length; ++i)
            {
                if (pets.Count <= i)
                    break;

                if (iSelectedPetIndex == i)
                {
                    // The selection frame is drawn before the icon, so the icon sits on top of it.
                    GUI.DrawTexture(petRects[i], CommonTexture2.SelectFrameCircle);
                }

                if (pets[i].icon != null)
                    GUI.DrawTexture(petRects[i], pets[i].icon);

                if (pets[i].isBattleState == true)
                {
                    GUI.DrawTexture(petFlagRects[i], guiRes.images[107]);
                }

                if (pets[i].isNormalPet == false)
                {
                    GUI.DrawTexture(petNormalTagRects[i], guiRes.images[6]);
                }

                MyGUI.Label(petLevelRects[i], ("Lv." + pets[i].iLevel.ToString()), CommonText.str18rightStyles[(int)StyleF17S10C11Right.TextAnchorMiddleRight], 1.0f, default(Color));

                // The button covers the whole slot; the index is stored first because GUIEvent
                // reads iClickPetIndex.
                if (GUI.Button(petRects[i], string.Empty, GUIStyle.none))
                {
                    iClickPetIndex = i;
                    GUIEvent((int)GUIEventType.SELECTPET_COMPOSE_2);
                }
            }
        }
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        // A filter other than -1 drops every other event before it is recorded or handled.
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
            return;

        Control.guiManager.currentGUIEventType = eventType;
        // The event type is recorded even when the window lacks focus, but nothing is handled
        // then.
        if (guiData.isFocus == false)
            return;

        switch (eventType)
        {
            case (int)GUIEventType.SELECTPET_BUTTON_CANCEL:
                Control.guiManager.CloseGUI(guiData.id);
                break;
            case (int)GUIEventType.SELECTPET_BUTTON_OK:
                {
                    if (selectedPet != null)
                    {
                        // Battle and lit-up states are checked again on confirm; either one shows
                        // a 2-second tip and keeps the window open.
                        if (selectedPet.isBattleState)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("无法选择出战状态宠物!"), false));
                            return;
                        }
                        if (selectedPet.isLightUp)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("无法选择已经点亮的宠物!"), false));
                            return;
                        }

                        // The choice is passed on only if the pet GUI exists; the window closes
                        // either way once these checks pass.
                        if (PlayerManager.petManager.petGUI != null)
                            PlayerManager.petManager.petGUI.SetComposePet(iOutPetPos, selectedPet);

                        Control.guiManager.CloseGUI(guiData.id);
                    }
                }
                break;
            case (int)GUIEventType.SELECTPET_COMPOSE_2:
                {
                    // Clicking the already selected slot changes nothing; iClickPetIndex comes
                    // from a drawn slot, so it is within canSelectPets.
                    if (iClickPetIndex != iSelectedPetIndex)
                    {
                        selectedPet = canSelectPets[iClickPetIndex];
                        iSelectedPetIndex = iClickPetIndex;
                    }
                }
                break;
            case (int)GUIEventType.SELECTPET_SHOW_SKILL_DES:
                {
                    if (clickSkill != null)
                    {
                        Control.guiManager.OpenGUI(new ShowSkillDesGUI(clickSkill.strName, clickSkill.strDes, 1, clickSkill.icon,clickSkill.Quality));
                    }
                }
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        // The chained assignment sets focus and enables or disables the skill slide together.
        skillSlide.Enable = guiData.isFocus = ok;
    }

    public void Action()
    {
        // Only focus is checked here, not isShow.
        if (guiData == null || guiData.isFocus == false) return;

        skillSlide.Update();
    }

    public int CurrentClickButton()
    {
        // Always -1; no button index is reported through this method.
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    { }
}
