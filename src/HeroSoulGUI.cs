/*
 * Draws and drives a window with a skill page, a hero-soul slot page and a suit swallowing page,
 * reading its data from Control.heroSoulManager and PlayerManager.playerSkills. Init builds layout
 * rects from three GUIResource layouts. Action runs per-frame input for the committed page in
 * preTabSelectIndex, either press-and-hold dragging or list scrolling, and Draw renders through
 * Window inside a group at the window origin. Most clicks are raised as numbered events through
 * GUIEvent, which checks the event filter, focus and the guide manager before calling the
 * managers. Close frees the layouts, textures and suit icons and nulls gdata, after which Draw and
 * Action do nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The constructor loads suit icons before Init runs, and every other member is built in Init. Init
/// must therefore run before Draw, Action, SetFoucs or GUIEvent touch gdata or the layouts.
/// </summary>
public class HeroSoulGUI : IGUI
{
    /// <summary>
    /// Holds the window position, size, focus, visibility and event filter. Init creates it and
    /// Close sets it to null, and that null is what stops Draw and Action.
    /// </summary>
    private GuiData gdata;

    private GUIResource guiRes1;
    private GUIResource guiRes2;
    private GUIResource playerSkillRes;

    /// <summary>
    /// tabSelectIndex is what the tab grid returns this frame, and preTabSelectIndex is the
    /// committed page that Action, Window, CheckEndMove and SetFoucs branch on. GUIEvent(2) either
    /// copies the first into the second or rolls the first back, so the two differ only between a
    /// grid click and that event.
    /// </summary>
    private int tabSelectIndex = 0;
    private int preTabSelectIndex = 0;
    /// <summary>
    /// Labels for the one-column tab grid. With two labels the grid returns only 0 or 1, and Window
    /// sizes the grid by this length.
    /// </summary>
    private string[] tabString = new string[2] { S._("技能"), S._("吞噬") };

    /// <summary>
    /// selectedSlotId holds a key of slotDic and is -1 until a slot is picked. showType picks what
    /// the slot page detail area draws: 1 nothing, 2 an unlocked slot holding a skill, 3 an
    /// unlocked empty slot, and 4 a slot whose slotLock is not 1.
    /// </summary>
    private int selectedSlotId = -1;
    private int showType = 1;
    /// <summary>
    /// Parallel arrays filled in Init: slotRect[i] is the square of the i-th slot in slotDic.Values
    /// order and slotIds[i] is that slot's id. Their fixed size of six is the most slots they can
    /// hold.
    /// </summary>
    private Rect[] slotRect = new Rect[6];
    private int[] slotIds = new int[6];

    /// <summary>
    /// skillPos[0] is the icon square of the first skill row on the slot page and skillPos[1..3]
    /// are its three text boxes; lower rows reuse them shifted down by rects[100].height per row.
    /// skillIds keeps iRealSkill of the first four skills in skillDic, which are the only rows
    /// CheckStartMove can pick up.
    /// </summary>
    private Rect[] skillPos = new Rect[4];
    private int[] skillIds = new int[4];

    private Texture2D slotBg;
    private Texture2D lockTex;
    private string tempString = S._("敬请期待");
    private Texture2D twinkleTex;

    /// <summary>
    /// Snapshot of skillDic's keys taken in the constructor. Window draws one row per key in this
    /// order, so a key added to skillDic later gets no row.
    /// </summary>
    private List<int> keyList;
    private List<MySuits> suitList_fangyu, suitList_gongji; // the suits whose icons this window holds: HeroSoulManager.Reset drops its lists before a queued Close

    /// <summary>
    /// Seconds the pointer must be held before a press can become a drag; DragCheck compares
    /// moveDelay against it.
    /// </summary>
    private float moveStep = 0.15f;

    /// <summary>
    /// sliderControl and sliderControl2 scroll the defence and attack suit lists. Action stores
    /// their offsets in sliderY and sliderY2, which Window uses as the y of each inner group, and
    /// sideHeight and sideHeight2 are the full content heights they scroll over.
    /// </summary>
    private SliderControl sliderControl;
    private SliderControl sliderControl2;
    private float sliderY = 0;
    private float sliderY2 = 0;

    private float sideHeight = 0;
    private float sideHeight2 = 0;

    /// <summary>
    /// slotDesSlide scrolls selectedPS.strDes inside guiRes1.rects[111]. slotDesRect is that area
    /// moved to the origin, with its height set by SetHeight1 to the measured text height.
    /// </summary>
    private Slide slotDesSlide;
    private Rect slotDesRect;
    private PlayerSkill selectedPS;


    /// <summary>
    /// suitInfoRects and attackSuitInfoRects are row-zero layout rects relative to each list
    /// viewport. itemStep_1 and itemStep_2 are the horizontal gaps between equip icons, and step is
    /// the vertical gap between rows, shared by both lists. iCurSelectEquipID carries a clicked
    /// equip id into GUIEvent(3).
    /// </summary>
    private Rect[] suitInfoRects;
    private Rect[] attackSuitInfoRects;
    private float itemStep_1 = 0;
    private float itemStep_2 = 0;
    private float step = 0;
    private int iCurSelectEquipID = 0;

    /// <summary>
    /// Scratch values written just before a GUIEvent call and read inside it, because GUIEvent
    /// takes only the event number. Event 5 reads tempSlotId and tempType, event 9 reads
    /// tempSlotId, event 6 reads tempSuits and tempStr, and event 7 reads tempSuits.
    /// </summary>
    private byte tempSlotId;
    private byte tempType;
    private MySuits tempSuits;
    private string tempStr;

    /// <summary>
    /// Drag state kept by DragCheck. moveDelay counts held seconds, startMove means the press began
    /// over a draggable icon, moving means the drag is being shown, mouseposition is the last
    /// sampled pointer and dragSkill is the slot-page skill being dragged. Each of these is reset
    /// when the button is released.
    /// </summary>
    private bool startMove = false;
    private bool moving = false;
    private Vector2 mouseposition;
    private float moveDelay = 0;
    private PlayerSkill dragSkill;

    private GUIStyle questionStyle;
    /// <summary>
    /// Four matching icon, name and level slots of the skill page. Slot i shows entry i + 1 of the
    /// skill array or list, so entry 0 is never drawn here.
    /// </summary>
    private Rect[] skillIconRect;
    private Rect[] skillNameRect;
    private Rect[] skillLevelRect;
    /// <summary>
    /// selectSkill is the skill shown in the detail panel. dragPlayerSkill and the two drag indices
    /// describe a reorder in edit mode; the indices are positions in the playerSkills copy, and -1
    /// means unset.
    /// </summary>
    private PlayerSkill selectSkill;
    private PlayerSkill dragPlayerSkill;
    private int startDragPlayerSkillIndex = -1;
    private int endDragPlayerSkillIndex = -1;
    /// <summary>
    /// Both indices are positions in PlayerManager.playerSkills. iClickSkillIndex is the icon just
    /// clicked, and GUIEvent(100) copies it into iSelectedSkillIndex only when the two differ.
    /// </summary>
    private int iSelectedSkillIndex = -1;//选中技能头像
    private int iClickSkillIndex = -1;
    /// <summary>
    /// Scroll areas for the current and next-level descriptions of selectSkill. The rects are the
    /// layout areas moved to the origin, because DrawSelectSkill draws them inside groups placed at
    /// those areas.
    /// </summary>
    private Slide currDesSlide;
    private Slide nextDesSlide;
    private Rect currDesRect;
    private Rect nextDesRect;
    /// <summary>
    /// While isEditorSkillPos is true the skill page draws and reorders playerSkills, a list copy
    /// of PlayerManager.playerSkills, instead of the array itself. Edits change only the copy until
    /// GUIEvent(105) sends it.
    /// </summary>
    private bool isEditorSkillPos = false;
    private List<PlayerSkill> playerSkills;
    /// <summary>
    /// Pop animation for the selected icon. PlayUpdateSkillEfect sets fIconScale to 0.1 and
    /// isScaling to true, and DrawSkillData grows the scale each frame until it reaches 1.3.
    /// </summary>
    private bool isScaling = false;
    private float fIconScale = 0.1f;

    /// <summary>
    /// Icons and skill keys are taken at construction time, so both reflect heroSoulManager as it
    /// was when the window object was created, not when Init runs.
    /// </summary>
    public HeroSoulGUI()
    {
        LoadSuitEquipRes();
        this.keyList = new List<int>(Control.heroSoulManager.skillDic.Keys);
    }

    /// <summary>
    /// Reads the three layouts that Init creates, so it has something to register only when called
    /// after Init; before that the three fields are null.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes1);
        Control.guiManager.guiResources.Add(this.guiRes2);
        Control.guiManager.guiResources.Add(this.playerSkillRes);
    }

    /// <summary>
    /// Loads a 60 by 60 icon into equip.iconTex for each equip of every suit in both lists. The
    /// same assignment stores the two lists in fields, so FreeSuitEquipRes later walks exactly
    /// these lists.
    /// </summary>
    private void LoadSuitEquipRes()
    {
        foreach (MySuits suits in this.suitList_fangyu = Control.heroSoulManager.suitList_fangyu)
        {
            foreach (MyEquip equip in suits.equip)
            {
                equip.iconTex = Resource.GetIcon(equip.icon, 60, 60, false, false);
            }
        }
        foreach (MySuits suits2 in this.suitList_gongji = Control.heroSoulManager.suitList_gongji)
        {
            foreach (MyEquip equip in suits2.equip)
            {
                equip.iconTex = Resource.GetIcon(equip.icon, 60, 60, false, false);
            }
        }
    }

    /// <summary>
    /// Counterpart of LoadSuitEquipRes: frees each equip icon by name and clears iconTex, so any
    /// later draw of these equips would need the icons loaded again.
    /// </summary>
    private void FreeSuitEquipRes()
    {
        foreach (MySuits suits in this.suitList_fangyu)
        {
            foreach (MyEquip equip in suits.equip)
            {
                Resource.FreeIcon(equip.icon);
                equip.iconTex = null;
            }
        }
        foreach (MySuits suits2 in this.suitList_gongji)
        {
            foreach (MyEquip equip in suits2.equip)
            {
                Resource.FreeIcon(equip.icon);
                equip.iconTex = null;
            }
        }
    }

    public void Init()
    {
        // The window rectangle comes from guiRes1. Its origin ox, oy becomes the group origin in
        // Draw, so every layout rect used below is relative to the window.
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_HeroSoulGUI;

        guiRes1 = new GUIResource("HeroSoulGUI_1", true, -1, -1);
        gdata.x = (int)guiRes1.ox;
        gdata.y = (int)guiRes1.oy;
        gdata.width = guiRes1.width;
        gdata.height = guiRes1.height;

        guiRes2 = new GUIResource("HeroSoulGUI_2", true, -1, -1);

        playerSkillRes = new GUIResource("PlayerSkillGUI", true, -1, -1);

        // The three arrays are listed in matching order, so index i in each belongs to the same
        // icon slot.
        this.skillIconRect = new Rect[] { playerSkillRes.rects[22], playerSkillRes.rects[21], playerSkillRes.rects[24], playerSkillRes.rects[25] };
        this.skillNameRect = new Rect[] { playerSkillRes.rects[66], playerSkillRes.rects[33], playerSkillRes.rects[34], playerSkillRes.rects[35] };
        this.skillLevelRect = new Rect[] { playerSkillRes.rects[20], playerSkillRes.rects[26], playerSkillRes.rects[27], playerSkillRes.rects[28] };

        // Each slide is built on the full layout area. The label rect is moved to (0, 0) because
        // DrawSelectSkill draws it inside a group at that area; its y is overwritten every frame
        // by the slide position, and its height is set by SetSelectSkill.
        this.currDesSlide = new Slide(playerSkillRes.rects[7], Control.inputManager, -1, SlideType.UpDown, 1000f);
        this.nextDesSlide = new Slide(playerSkillRes.rects[43], Control.inputManager, -1, SlideType.UpDown, 1000f);
        this.currDesRect = playerSkillRes.rects[7];
        this.currDesRect.y = 0;
        this.currDesRect.x = 0;
        this.nextDesRect = playerSkillRes.rects[43];
        this.nextDesRect.y = 0;
        this.nextDesRect.x = 0;
        // With no skill list yet, the selection stays -1 and selectSkill stays null, so the detail
        // panel draws its placeholder while the list is requested from playerManager.
        if (PlayerManager.playerSkills != null)
        {
            InitPlayerSkillData();
        }
        else
        {
            this.iSelectedSkillIndex = -1;
            Control.playerManager.HandleGetSkillList(true, null);
        }

        this.slotDesSlide = new Slide(guiRes1.rects[111], Control.inputManager, -1, SlideType.UpDown, 1000f);
        this.slotDesRect = guiRes1.rects[111];
        this.slotDesRect.y = 0;
        this.slotDesRect.x = 0;

        // Each slot square is centred on a layout point and sized by the width of rects[25]. A
        // point at (200, 300) with width 80 gives Rect(160, 260, 80, 80). Points 108 and 107 are
        // taken in that order for slots 3 and 4.
        slotRect[0] = new Rect(guiRes1.rects[104].x - guiRes1.rects[25].width / 2, guiRes1.rects[104].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[1] = new Rect(guiRes1.rects[105].x - guiRes1.rects[25].width / 2, guiRes1.rects[105].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[2] = new Rect(guiRes1.rects[106].x - guiRes1.rects[25].width / 2, guiRes1.rects[106].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[3] = new Rect(guiRes1.rects[108].x - guiRes1.rects[25].width / 2, guiRes1.rects[108].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[4] = new Rect(guiRes1.rects[107].x - guiRes1.rects[25].width / 2, guiRes1.rects[107].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);
        slotRect[5] = new Rect(guiRes1.rects[102].x - guiRes1.rects[25].width / 2, guiRes1.rects[102].y - guiRes1.rects[25].width / 2, guiRes1.rects[25].width, guiRes1.rects[25].width);

        // slotIds follows slotDic.Values order, the same order the slot loop in Window uses, which
        // keeps slotIds[i] and slotRect[i] on the same slot. A seventh slot would overflow the
        // six-element arrays.
        int index = 0;
        foreach (MySlot s in Control.heroSoulManager.slotDic.Values)
        {
            slotIds[index] = s.id;
            index++;
        }

        twinkleTex = Resource.LoadUI("ui_guangxiao11", typeof(Texture2D));
        slotBg = Resource.LoadUI("ui_jineng_up", typeof(Texture2D));
        lockTex = Resource.LoadUI("ui_suo", typeof(Texture2D));

        // Only the icon square is centred the way the slots are; the three text boxes are used as
        // laid out.
        skillPos[0] = new Rect(guiRes1.rects[44].x - guiRes1.rects[30].width / 2, guiRes1.rects[44].y - guiRes1.rects[30].width / 2, guiRes1.rects[30].width, guiRes1.rects[30].width);
        skillPos[1] = guiRes1.rects[77];
        skillPos[2] = guiRes1.rects[78];
        skillPos[3] = guiRes1.rects[79];

        // skillIds takes iRealSkill from the first four values of skillDic. With fewer than four
        // skills, the remaining entries keep their default of 0.
        index = 0;

        foreach (PlayerSkill ps in Control.heroSoulManager.skillDic.Values)
        {
            skillIds[index] = ps.iRealSkill;
            index++;
            if (index == 4)
                break;
        }

        questionStyle = new GUIStyle();
        questionStyle.font = CommonFont.commonFont;
        questionStyle.fontSize = CommonFont.Size26;
        questionStyle.alignment = TextAnchor.MiddleCenter;
        questionStyle.wordWrap = true;
        questionStyle.normal.textColor = Color.white;
        questionStyle.richText = true;

        // The slider areas are shifted by the window origin, unlike the draw rects, which Window
        // uses inside the window group.
        sliderControl = new SliderControl(new Rect(guiRes2.rects[14].x + gdata.x,
                                                   guiRes2.rects[14].y + gdata.y,
                                                   guiRes2.rects[14].width,
                                                   guiRes2.rects[14].height),
                                          Control.inputManager, gdata, 1.0f, 0);
        // The content height is rows times row height: 6 defence suits with a row height of 110
        // give 660 to scroll over.
        sideHeight = Control.heroSoulManager.suitList_fangyu.Count * guiRes2.rects[13].height;

        sliderControl2 = new SliderControl(new Rect(guiRes2.rects[15].x + gdata.x,
                                                    guiRes2.rects[15].y + gdata.y,
                                                    guiRes2.rects[15].width,
                                                    guiRes2.rects[15].height),
                                          Control.inputManager, gdata, 1.0f, 0);
        // The attack list height uses the height of rects[30], while rows in both lists are spaced
        // by step, which is the height of rects[13].
        sideHeight2 = Control.heroSoulManager.suitList_gongji.Count * guiRes2.rects[30].height;

        // Row-zero rects are converted to coordinates relative to the defence viewport rects[14],
        // since Window draws the rows inside a group at that viewport. A rect at (320, 410) with
        // the viewport at (300, 400) becomes (20, 10). Window uses entries 0 to 8 as name, raise
        // level, state, unlock level, action button, first equip, equip badge, row background and
        // icon.
        this.suitInfoRects = new Rect[]
        {
            new Rect(guiRes2.rects[6].x - guiRes2.rects[14].x,guiRes2.rects[6].y - guiRes2.rects[14].y,guiRes2.rects[6].width,guiRes2.rects[6].height),
            new Rect(guiRes2.rects[5].x - guiRes2.rects[14].x,guiRes2.rects[5].y - guiRes2.rects[14].y,guiRes2.rects[5].width,guiRes2.rects[5].height),
            new Rect(guiRes2.rects[9].x - guiRes2.rects[14].x,guiRes2.rects[9].y - guiRes2.rects[14].y,guiRes2.rects[9].width,guiRes2.rects[9].height),
            new Rect(guiRes2.rects[8].x - guiRes2.rects[14].x,guiRes2.rects[8].y - guiRes2.rects[14].y,guiRes2.rects[8].width,guiRes2.rects[8].height),
            new Rect(guiRes2.rects[45].x - guiRes2.rects[14].x,guiRes2.rects[45].y - guiRes2.rects[14].y,guiRes2.rects[45].width,guiRes2.rects[45].height),
            new Rect(guiRes2.rects[33].x - guiRes2.rects[14].x,guiRes2.rects[33].y - guiRes2.rects[14].y,guiRes2.rects[33].width,guiRes2.rects[33].height),
            new Rect(guiRes2.rects[90].x - guiRes2.rects[14].x,guiRes2.rects[90].y - guiRes2.rects[14].y,guiRes2.rects[90].width,guiRes2.rects[90].height),
            new Rect(guiRes2.rects[13].x - guiRes2.rects[14].x,guiRes2.rects[13].y - guiRes2.rects[14].y,guiRes2.rects[13].width,guiRes2.rects[13].height),
            new Rect(guiRes2.rects[67].x - guiRes2.rects[14].x,guiRes2.rects[67].y - guiRes2.rects[14].y,guiRes2.rects[67].width,guiRes2.rects[67].height),

        };
        // Same conversion for the attack list, relative to rects[15], with each entry in the same
        // role as in suitInfoRects.
        this.attackSuitInfoRects = new Rect[]
        {
            new Rect(guiRes2.rects[50].x - guiRes2.rects[15].x,guiRes2.rects[50].y - guiRes2.rects[15].y,guiRes2.rects[50].width,guiRes2.rects[50].height),
            new Rect(guiRes2.rects[47].x - guiRes2.rects[15].x,guiRes2.rects[47].y - guiRes2.rects[15].y,guiRes2.rects[47].width,guiRes2.rects[47].height),
            new Rect(guiRes2.rects[52].x - guiRes2.rects[15].x,guiRes2.rects[52].y - guiRes2.rects[15].y,guiRes2.rects[52].width,guiRes2.rects[52].height),
            new Rect(guiRes2.rects[51].x - guiRes2.rects[15].x,guiRes2.rects[51].y - guiRes2.rects[15].y,guiRes2.rects[51].width,guiRes2.rects[51].height),
            new Rect(guiRes2.rects[10].x - guiRes2.rects[15].x,guiRes2.rects[10].y - guiRes2.rects[15].y,guiRes2.rects[10].width,guiRes2.rects[10].height),
            new Rect(guiRes2.rects[35].x - guiRes2.rects[15].x,guiRes2.rects[35].y - guiRes2.rects[15].y,guiRes2.rects[35].width,guiRes2.rects[35].height),
            new Rect(guiRes2.rects[57].x - guiRes2.rects[15].x,guiRes2.rects[57].y - guiRes2.rects[15].y,guiRes2.rects[57].width,guiRes2.rects[57].height),
            new Rect(guiRes2.rects[30].x - guiRes2.rects[15].x,guiRes2.rects[30].y - guiRes2.rects[15].y,guiRes2.rects[30].width,guiRes2.rects[30].height),
            new Rect(guiRes2.rects[46].x - guiRes2.rects[15].x,guiRes2.rects[46].y - guiRes2.rects[15].y,guiRes2.rects[46].width,guiRes2.rects[46].height),
        };
        // Equip i of row r is placed at x + i * itemStep and y + r * step. With itemStep_1 = 70,
        // the third equip (i = 2) starts 140 to the right of the first.
        itemStep_1 = guiRes2.rects[42].width;
        itemStep_2 = guiRes2.rects[43].width;
        step = guiRes2.rects[13].height;
    }

    /// <summary>
    /// Picks the initial selection. Entry 0 is never drawn as an icon, so the default is 1. A
    /// pending HeroSoulManager.iDefaultSelectSkillID is matched against iBaseSkill and then cleared
    /// whether or not it matched, so it applies once. With one skill or none, nothing is selected.
    /// </summary>
    public void InitPlayerSkillData()
    {
        Control.playerManager.CheckSkillCondition();
        if (PlayerManager.playerSkills.Length > 1)
        {
            this.iSelectedSkillIndex = 1;
            if (HeroSoulManager.iDefaultSelectSkillID != 0)
            {//複位滿段技能選擇
                for (int i = 0; i < PlayerManager.playerSkills.Length; i++)
                {
                    if (PlayerManager.playerSkills[i].iBaseSkill == HeroSoulManager.iDefaultSelectSkillID)
                    {
                        this.iSelectedSkillIndex = i;
                        break;
                    }
                }
                HeroSoulManager.iDefaultSelectSkillID = 0;
            }
            // A match at index 0 would select an entry that has no icon, so it is raised to 1.
            if (iSelectedSkillIndex < 1)
                iSelectedSkillIndex = 1;
            SetSelectSkill(iSelectedSkillIndex);
        }
    }

    /// <summary>
    /// Copies PlayerManager.playerSkills into playerSkills so that reordering in edit mode does not
    /// touch the live array. With finishEdit it also leaves edit mode and resets the selection to
    /// 1, or to 0 when there is only one skill, refreshing the detail panel.
    /// </summary>
    public void InitEditorSkillList(bool finishEdit = false)
    {
        playerSkills = new List<PlayerSkill>();
        for (int i = 0; i < PlayerManager.playerSkills.Length; i++)
        {
            playerSkills.Add(PlayerManager.playerSkills[i]);
        }
        if (finishEdit)
        {
            isEditorSkillPos = false;
            iSelectedSkillIndex = 0;
            if (PlayerManager.playerSkills.Length > 1)
            {
                iSelectedSkillIndex = 1;
            }
            SetSelectSkill(iSelectedSkillIndex);
        }
    }

    /// <summary>
    /// Sets the detail skill and sizes both description rects to their wrapped text height, which
    /// also becomes each slide's scroll limit. selectSkill is assigned before the null test, so a
    /// null entry leaves it null and the placeholder is drawn.
    /// </summary>
    private void SetSelectSkill(int index)
    {
        this.selectSkill = PlayerManager.playerSkills[index];
        if (this.selectSkill == null)
            return;

        currDesRect.height = CommonText.str24uppercenterStyles[10].CalcHeight(new GUIContent(this.selectSkill.strDes), currDesRect.width);
        nextDesRect.height = CommonText.str24uppercenterStyles[10].CalcHeight(new GUIContent(this.selectSkill.strNextDes), nextDesRect.width);
        currDesSlide.MaxLength = currDesRect.height;
        nextDesSlide.MaxLength = nextDesRect.height;
    }

    /// <summary>
    /// Same sizing for the slot page description. It reads selectedPS.strDes, so selectedPS must be
    /// set first.
    /// </summary>
    private void SetHeight1()
    {
        slotDesRect.height = CommonText.str24uppercenterStyles[10].CalcHeight(new GUIContent(this.selectedPS.strDes), slotDesRect.width);
        slotDesSlide.MaxLength = slotDesRect.height;
    }


    /// <summary>
    /// Only marks the window visible; Init must already have created gdata.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// Runs the two manager checks first, then sets gdata to null so that later Draw and Action
    /// calls stop at their null checks. It then releases the layouts, the three loaded textures and
    /// the suit icons.
    /// </summary>
    public void Close()
    {
        Control.playerManager.CheckSkillCondition();
        Control.heroSoulManager.CheckSwallowNumber();
        this.gdata = null;
        if (this.guiRes1 != null) { guiRes1.Free(); guiRes1 = null; }
        if (this.guiRes2 != null) { guiRes2.Free(); guiRes2 = null; }
        if (this.playerSkillRes != null) { playerSkillRes.Free(); playerSkillRes = null; }

        tabString = null;

        Resources.UnloadAsset(twinkleTex);
        twinkleTex = null;
        Resources.UnloadAsset(slotBg);
        slotBg = null;
        Resources.UnloadAsset(lockTex);
        lockTex = null;

        FreeSuitEquipRes();

        this.sliderControl = null;
        this.sliderControl2 = null;

        questionStyle = null;
    }

    /// <summary>
    /// Handles per-frame input for the committed page, and only while focused. Pages 0 and 2 run
    /// drag detection, page 2 also scrolls the slot description, and page 1 turns slider input into
    /// the scroll offsets that Window reads. The two skill description slides update on every page.
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isFocus)
        {
            if (preTabSelectIndex == 0 || preTabSelectIndex == 2)
            {
                DragCheck();
                if (preTabSelectIndex == 2)
                    slotDesSlide.Update();
            }
            else if (preTabSelectIndex == 1)
            {
                sliderY = sliderControl.SliderUpDown(sideHeight, 0, false);
                sliderY2 = sliderControl2.SliderUpDown(sideHeight2, 0, false);
            }
            currDesSlide.Update();
            nextDesSlide.Update();
        }
    }

    /// <summary>
    /// Linear search of PlayerManager.playerSkills for the first skill whose iBaseSkill equals
    /// psid; it returns null when none matches. Slot skill ids are resolved this way, against base
    /// ids.
    /// </summary>
    private PlayerSkill SelectPlayerSkill(int psid)
    {
        PlayerSkill ps = null;
        foreach (PlayerSkill temp in PlayerManager.playerSkills)
        {
            if (temp.iBaseSkill == psid)
            {
                ps = temp;
                break;
            }
        }
        return ps;
    }

    /// <summary>
    /// Opens a group at the window rectangle so that the layout rects in Window are relative to the
    /// window. Nothing is drawn once gdata is null or hidden.
    /// </summary>
    public void Draw()
    {
        if (this.gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws the page chosen by preTabSelectIndex, then the return button and tab grid common to
    /// all pages. It also handles clicks in the same pass, as immediate-mode GUI calls do, so most
    /// actions are raised as GUIEvent numbers from inside drawing.
    /// </summary>
    private void Window(int windowID)
    {
        GUI.DrawTexture(playerSkillRes.rects[4], playerSkillRes.images[4]);
        if (preTabSelectIndex == 0)//技能
        {
            DrawPlayerSkill();
        }
        else if (preTabSelectIndex == 2)
        {
            // Slot page: header, frames and soul value, then the six slots, the skill rows and the
            // detail area chosen by showType.
            GUI.DrawTexture(guiRes1.rects[17], this.guiRes1.images[17]);
            GUI.DrawTexture(guiRes1.rects[48], this.guiRes1.images[17]);
            GUI.DrawTexture(guiRes1.rects[49], this.guiRes1.images[17]);
            GUI.DrawTexture(guiRes1.rects[1], this.guiRes1.images[1]);
            GUI.DrawTexture(guiRes1.rects[6], this.guiRes1.images[1]);
            MyGUI.Label(guiRes1.rects[19], S._("武魂"), CommonText.str30leftStyles[0]);

            GUI.DrawTexture(guiRes1.rects[7], this.guiRes1.images[7]);
            GUI.DrawTexture(guiRes1.rects[5], this.guiRes1.images[5]);

            GUI.DrawTexture(guiRes1.rects[25], this.guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[13], this.guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[20], this.guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[21], this.guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[22], this.guiRes1.images[25]);
            GUI.DrawTexture(guiRes1.rects[24], this.guiRes1.images[25]);

            GUI.DrawTexture(guiRes1.rects[26], this.guiRes1.images[26]);
            GUI.DrawTexture(guiRes1.rects[27], this.guiRes1.images[1]);
            GUI.Label(guiRes1.rects[39], String.Format(S._("武魂点:{0}"), Control.heroSoulManager.soul_value.ToString()), CommonText.str22leftStyles[4]);

            GUI.Label(guiRes1.rects[31], S._("职业技能"), CommonText.str22middleStyles[4]);
            GUI.Label(guiRes1.rects[38], S._("技能效果"), CommonText.str22middleStyles[4]);
            GUI.Label(guiRes1.rects[36], S._("加成效果"), CommonText.str22middleStyles[4]);

            // The selection ring is drawn before the slot content. slotLock 1 draws the slot as
            // open and any other value draws lockTex. Each click branch sets selectedSlotId and
            // showType by the same rules as SelectSkill.
            int index = 0;
            foreach (MySlot ms in Control.heroSoulManager.slotDic.Values)
            {
                if (this.selectedSlotId == ms.id)
                {
                    GUI.DrawTexture(slotRect[index], CommonTexture2.SelectFrameCircle);
                }
                if (ms.slotLock == 1)
                {
                    if (ms.skill_id != -1)
                    {
                        GUI.DrawTexture(slotRect[index], Control.heroSoulManager.skillDic[ms.skill_id].texPicture);
                        if (GUI.Button(slotRect[index], string.Empty, CommonStyle.circleEmptyButtonStyle))
                        {
                            selectedSlotId = ms.id;
                            showType = 2;
                            selectedPS = SelectPlayerSkill(ms.skill_id);
                            SetHeight1();
                        }
                    }
                    else
                    {
                        if (GUI.Button(slotRect[index], string.Empty, CommonStyle.circleEmptyButtonStyle))
                        {
                            selectedSlotId = ms.id;
                            showType = 3;
                        }
                    }
                }
                else
                {
                    GUI.DrawTexture(slotRect[index], lockTex);
                    if (GUI.Button(slotRect[index], string.Empty, CommonStyle.circleEmptyButtonStyle))
                    {
                        selectedSlotId = ms.id;
                        showType = 4;
                    }
                }
                index++;
            }
            // One row per key in keyList, each row rects[100].height below the last: with a height
            // of 90, row 2 is drawn 180 below row 0. During a drag, the row whose iRealSkill
            // matches dragSkill gets the highlight texture.
            for (int i = 0; i < keyList.Count; i++)
            {
                PlayerSkill ps = Control.heroSoulManager.skillDic[keyList[i]];
                GUI.DrawTexture(new Rect(skillPos[0].x, skillPos[0].y + this.guiRes1.rects[100].height * i, skillPos[0].width, skillPos[0].height), guiRes1.images[25]);
                GUI.DrawTexture(new Rect(skillPos[0].x, skillPos[0].y + this.guiRes1.rects[100].height * i, skillPos[0].width, skillPos[0].height), ps.texPicture);
                if (moving)
                {
                    if (dragSkill != null && dragSkill.iRealSkill == ps.iRealSkill)
                    {
                        GUI.DrawTexture(new Rect(skillPos[0].x, skillPos[0].y + this.guiRes1.rects[100].height * i, skillPos[0].width, skillPos[0].height), twinkleTex);
                    }
                }
                GUI.Label(new Rect(skillPos[1].x, skillPos[1].y + this.guiRes1.rects[100].height * i, skillPos[1].width, skillPos[1].height), ps.strName, CommonText.str16leftStyles[0]);
                GUI.Label(new Rect(skillPos[2].x, skillPos[2].y + this.guiRes1.rects[100].height * i, skillPos[2].width, skillPos[2].height), "Lv." + ps.iBaseLevel, CommonText.str16leftStyles[0]);
                GUI.Label(new Rect(skillPos[3].x, skillPos[3].y + this.guiRes1.rects[100].height * i, skillPos[3].width, skillPos[3].height), Control.heroSoulManager.skillEffectDesc[ps.iRealSkill], CommonText.str16leftStyles[4]);
            }
            GUI.Label(guiRes1.rects[46], S._("提示：不同武魂槽对技能的加成效果不同，将职业技能拖放到合适的武魂槽让它变得更强吧！"), CommonText.str16leftStyles[10]);
            // showType 1 leaves the detail area empty. Type 2 shows the skill text (scrollable) or
            // the slot's own description, and types 3 and 4 show fixed text.
            if (showType == 1)
            {
            }
            else if (showType == 2)
            {
                if (this.selectedPS != null)
                {
                    GUI.BeginGroup(guiRes1.rects[111]);
                    this.slotDesRect.y = this.slotDesSlide.CurrSlidePos;
                    GUI.Label(this.slotDesRect, selectedPS.strDes, CommonText.str18upperleftStyles[10]);
                    GUI.EndGroup();
                }
                else
                {
                    GUI.Label(guiRes1.rects[111], Control.heroSoulManager.slotDic[selectedSlotId].desc, CommonText.str20middleStyles[0]);
                }
                GUI.Label(guiRes1.rects[34], Control.heroSoulManager.slotDic[selectedSlotId].effect_desc, CommonText.str20middleStyles[0]);
                GUI.DrawTexture(guiRes1.rects[33], this.guiRes1.images[33]);

                // The level bar is a group whose width is the full bar width scaled by level /
                // max_level. The full-width texture is drawn inside it, so the bar is clipped
                // rather than squeezed: level 3 of 10 on a 200-wide bar shows the left 60.
                GUI.BeginGroup(new Rect(guiRes1.rects[32].x, guiRes1.rects[32].y,
                                        guiRes1.rects[32].width * ((float)Control.heroSoulManager.slotDic[selectedSlotId].level / (float)Control.heroSoulManager.slotDic[selectedSlotId].max_level), guiRes1.rects[32].height));
                GUI.DrawTexture(new Rect(0, 0, guiRes1.rects[32].width, guiRes1.rects[32].height), this.guiRes1.images[32]);
                GUI.EndGroup();
                GUI.Label(guiRes1.rects[43],
                          string.Format("{0}/{1}",
                                        Control.heroSoulManager.slotDic[selectedSlotId].level,
                                        Control.heroSoulManager.slotDic[selectedSlotId].max_level),
                          CommonText.str16middleStyles[0]);
                GUI.Label(guiRes1.rects[63], string.Format(S._("可用武魂点：{0}"), Control.heroSoulManager.soul_value), CommonText.str16middleStyles[0]);

                // Both level buttons send event 5 for the same slot with a direction in tempType:
                // 1 for this button and 0 for the one at rects[35].
                if (GUI.Button(guiRes1.rects[37], string.Empty, CommonStyle.reduceButtonRectStyle))
                {
                    tempSlotId = (byte)this.selectedSlotId;
                    tempType = 1;
                    this.GUIEvent(5);
                }
                // Event 8 calls DRAG_SKILL with skill -1 for selectedSlotId.
                if (MyGUI.Button(guiRes1.rects[42], S._("卸载"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    this.GUIEvent(8);
                }

                if (GUI.Button(guiRes1.rects[35], string.Empty, CommonStyle.addButtonRectStyle))
                {
                    tempSlotId = (byte)this.selectedSlotId;
                    tempType = 0;
                    this.GUIEvent(5);
                }
            }
            else if (showType == 3)
            {
                GUI.Label(guiRes1.rects[111], S._("该武魂槽还未放入技能"), CommonText.str26middleStyles[10]);
                GUI.Label(guiRes1.rects[34], Control.heroSoulManager.slotDic[selectedSlotId].effect_desc, CommonText.str20middleStyles[0]);
                GUI.DrawTexture(guiRes1.rects[33], this.guiRes1.images[33]);

                GUI.BeginGroup(new Rect(guiRes1.rects[32].x, guiRes1.rects[32].y,
                                        guiRes1.rects[32].width * ((float)Control.heroSoulManager.slotDic[selectedSlotId].level / (float)Control.heroSoulManager.slotDic[selectedSlotId].max_level), guiRes1.rects[32].height));
                GUI.DrawTexture(new Rect(0, 0, guiRes1.rects[32].width, guiRes1.rects[28].height), this.guiRes1.images[32]);
                GUI.EndGroup();
                GUI.Label(guiRes1.rects[43],
                          string.Format("{0}/{1}",
                                        Control.heroSoulManager.slotDic[selectedSlotId].level,
                                        Control.heroSoulManager.slotDic[selectedSlotId].max_level),
                          CommonText.str16middleStyles[0]);
                GUI.Label(guiRes1.rects[63], string.Format(S._("可用武魂点：{0}"), Control.heroSoulManager.soul_value), CommonText.str16middleStyles[0]);

                if (GUI.Button(guiRes1.rects[37], string.Empty, CommonStyle.reduceButtonRectStyle))
                {
                    tempSlotId = (byte)this.selectedSlotId;
                    tempType = 1;
                    this.GUIEvent(5);
                }
                // An empty slot has nothing to unload, so this button is drawn grey as a label and
                // has no click handling.
                Graphics.DrawGrayTexture(guiRes1.rects[42], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes1.rects[42], S._("卸载"), CommonText.str24middleStyles[10]);

                if (GUI.Button(guiRes1.rects[35], string.Empty, CommonStyle.addButtonRectStyle))
                {
                    tempSlotId = (byte)this.selectedSlotId;
                    tempType = 0;
                    this.GUIEvent(5);
                }
            }
            else if (showType == 4)
            {
                // Slot that is not open: only descriptions and the unlock level are shown, with no
                // level buttons.
                GUI.Label(guiRes1.rects[111], S._("该武魂槽还未放入技能"), CommonText.str26middleStyles[10]);
                GUI.Label(guiRes1.rects[34], Control.heroSoulManager.slotDic[selectedSlotId].effect_desc, CommonText.str20middleStyles[10]);
                GUI.Label(guiRes1.rects[114], String.Format(S._("武魂等级达到{0}级解锁"), Control.heroSoulManager.slotDic[selectedSlotId].unlock_level), CommonText.str26middleStyles[10]);
            }

            // While dragging, every slot with slotLock 1 glows as a drop target, and the dragged
            // skill's icon follows the pointer, centred on it. The loop looks up slotDic through
            // all six slotIds, so it expects six slots to have been filled in Init.
            if (moving)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (Control.heroSoulManager.slotDic[slotIds[i]].slotLock == 1)
                    {
                        GUI.DrawTexture(slotRect[i], twinkleTex);
                    }
                }
                GUI.DrawTexture(new Rect(mouseposition.x - skillPos[0].width / 2, mouseposition.y - skillPos[0].width / 2, skillPos[0].width, skillPos[0].width), dragSkill.texPicture);
            }
        }
        else
        {
            // Swallow page: totals for defence and attack with their next values, then two
            // scrolling suit lists that share one row layout.
            Graphics.DrawTextureWithPixBorder(this.guiRes2.rects[48], this.guiRes2.images[48], 30);
            Graphics.DrawTextureWithPixBorder(this.guiRes2.rects[75], this.guiRes2.images[48], 30);
            Graphics.DrawTextureWithPixBorder(this.guiRes2.rects[7], this.guiRes2.images[48], 30);
            Graphics.DrawTextureWithPixBorder(this.guiRes2.rects[79], this.guiRes2.images[48], 30);
            MyGUI.Label(this.guiRes2.rects[19], S._("吞噬"), CommonText.str30leftStyles[0]);
            GUI.DrawTexture(guiRes2.rects[1], this.guiRes2.images[1]);
            GUI.DrawTexture(guiRes2.rects[76], this.guiRes2.images[1]);
            MyGUI.Label(guiRes2.rects[34], S._("防御"), CommonText.str26middleStyles[5]);
            MyGUI.Label(guiRes2.rects[11], S._("攻击"), CommonText.str26middleStyles[5]);

            GUI.DrawTexture(guiRes2.rects[23], this.guiRes2.images[23]);
            GUI.Label(guiRes2.rects[24], String.Format("Lv.{0}", Control.heroSoulManager.fangyu_level), CommonText.str24rightStyles[4]);
            GUI.Label(guiRes2.rects[25], String.Format(S._("防御：{0}"), Control.heroSoulManager.fangyu), CommonText.str24rightStyles[0]);
            GUI.DrawTexture(guiRes2.rects[26], this.guiRes2.images[26]);
            // A next value of -1 replaces the number with fixed text; the attack total below
            // follows the same rule.
            if (Control.heroSoulManager.next_fangyu == -1)
            {
                GUI.Label(guiRes2.rects[27], S._("已升至满级"), CommonText.str24leftStyles[5]);
            }
            else
            {
                GUI.Label(guiRes2.rects[27], (Control.heroSoulManager.next_fangyu).ToString(), CommonText.str24leftStyles[5]);
            }

            GUI.DrawTexture(guiRes2.rects[22], this.guiRes2.images[22]);
            GUI.Label(guiRes2.rects[28], String.Format("Lv.{0}", Control.heroSoulManager.gongji_level), CommonText.str24rightStyles[4]);
            GUI.Label(guiRes2.rects[29], String.Format(S._("攻击：{0}"), Control.heroSoulManager.gongji), CommonText.str24rightStyles[0]);
            GUI.DrawTexture(guiRes2.rects[31], this.guiRes2.images[26]);
            if (Control.heroSoulManager.next_gongji == -1)
            {
                GUI.Label(guiRes2.rects[32], S._("已升至满级"), CommonText.str24leftStyles[5]);
            }
            else
            {
                GUI.Label(guiRes2.rects[32], (Control.heroSoulManager.next_gongji).ToString(), CommonText.str24leftStyles[5]);
            }

            // The outer group clips to the viewport. The inner group is shifted by sliderY and is
            // as tall as sideHeight, so rows drawn at index * step scroll together.
            GUI.BeginGroup(guiRes2.rects[14]);
            GUI.BeginGroup(new Rect(0, sliderY, guiRes2.rects[14].width, sideHeight));
            for (int index = 0; index < Control.heroSoulManager.suitList_fangyu.Count; index++)
            {
                // role_level only chooses between a normal and a grey background here; the buttons
                // below are drawn either way.
                if (Control.heroSoulManager.suitList_fangyu[index].role_level <= PlayerManager.player.iLevel)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(suitInfoRects[7].x, suitInfoRects[7].y + index * step, suitInfoRects[7].width, suitInfoRects[7].height), guiRes2.images[12], 15);
                }
                else
                {
                    Graphics.DrawGrayTexture(new Rect(suitInfoRects[7].x, suitInfoRects[7].y + index * step, suitInfoRects[7].width, suitInfoRects[7].height), guiRes2.images[12]);
                }
                GUI.Label(new Rect(suitInfoRects[0].x, suitInfoRects[0].y + index * step, suitInfoRects[0].width, suitInfoRects[0].height), Control.heroSoulManager.suitList_fangyu[index].name, CommonText.str16leftStyles[0]);
                GUI.DrawTexture(new Rect(suitInfoRects[8].x, suitInfoRects[8].y + index * step, suitInfoRects[8].width, suitInfoRects[8].height), this.guiRes2.images[23]);
                GUI.Label(new Rect(suitInfoRects[1].x, suitInfoRects[1].y + index * step, suitInfoRects[1].width, suitInfoRects[1].height), String.Format(S._("+{0}级"), Control.heroSoulManager.suitList_fangyu[index].raise_level.ToString()), CommonText.str16leftStyles[0]);
                // Action button for a suit that is not yet activated. Once all_activated_count
                // reaches the equip count, it offers activation (event 6, with the list label for
                // the question text). Otherwise swallowing (event 7) is offered while
                // hasEquipActive is set, and a grey label is drawn when it is not. Either live
                // button gets the animated frame.
                if (Control.heroSoulManager.suitList_fangyu[index].activated == 0)
                {
                    GUI.Label(new Rect(suitInfoRects[2].x, suitInfoRects[2].y + index * step, suitInfoRects[2].width, suitInfoRects[2].height), S._("(未激活)"), CommonText.str16middleStyles[7]);
                    Rect tempr = new Rect(suitInfoRects[4].x, suitInfoRects[4].y + index * step, suitInfoRects[4].width, suitInfoRects[4].height);
                    if (Control.heroSoulManager.suitList_fangyu[index].all_activated_count >= Control.heroSoulManager.suitList_fangyu[index].equip.Count)
                    {
                        if (GUI.Button(tempr, S._("激活"), CommonStyle.buttonStyle34))
                        {
                            tempSuits = Control.heroSoulManager.suitList_fangyu[index];
                            tempStr = S._("防御");
                            this.GUIEvent(6);
                        }
                        Graphics.DrawFrameTexture(tempr, CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
                    }
                    else
                    {
                        // hasEquipActive is tested here but set in the equip loop below, so a
                        // suit's button becomes live on the frame after one of its equips is
                        // found. This file only ever sets the flag to true.
                        if (Control.heroSoulManager.suitList_fangyu[index].hasEquipActive)
                        {
                            if (GUI.Button(tempr, S._("吞噬"), CommonStyle.buttonStyle34))
                            {
                                tempSuits = Control.heroSoulManager.suitList_fangyu[index];
                                this.GUIEvent(7);
                            }
                            Graphics.DrawFrameTexture(tempr, CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(tempr, this.guiRes2.images[10]);
                            GUI.Label(tempr, S._("吞噬"), CommonText.str18middleStyles[10]);
                        }
                    }
                }
                else
                {
                    GUI.Label(new Rect(suitInfoRects[2].x, suitInfoRects[2].y + index * step, suitInfoRects[2].width, suitInfoRects[2].height), S._("(已激活)"), CommonText.str16middleStyles[1]);
                }
                String unlockLvStr = String.Format(S._("{0}级解锁"), Control.heroSoulManager.suitList_fangyu[index].role_level);
                GUI.Label(new Rect(suitInfoRects[3].x, suitInfoRects[3].y + index * step, suitInfoRects[3].width, suitInfoRects[3].height), unlockLvStr, CommonText.str16leftStyles[0]);
                for (int i = 0; i < Control.heroSoulManager.suitList_fangyu[index].equip.Count; i++)
                {
                    Rect temprect = new Rect(suitInfoRects[5].x + i * itemStep_1, suitInfoRects[5].y + index * step, suitInfoRects[5].width, suitInfoRects[5].height);
                    // An equip that is not activated and has a positive equip_count is drawn in
                    // colour with a badge and marks its suit as having something to swallow; with
                    // a count of 0 it is greyed. Activated equips are drawn in colour without the
                    // badge. equip_count is indexed like equip, so it must be at least as long.
                    if (Control.heroSoulManager.suitList_fangyu[index].equip[i].activated == 0)
                    {
                        if (Control.heroSoulManager.suitList_fangyu[index].equip_count[i] > 0)
                        {
                            GUI.DrawTexture(temprect, CommonTexture2.PropsColorBGSquare[4]);
                            GUI.DrawTexture(temprect, Control.heroSoulManager.suitList_fangyu[index].equip[i].iconTex);
                            GUI.DrawTexture(new Rect(suitInfoRects[6].x + i * itemStep_1, suitInfoRects[6].y + index * step, suitInfoRects[6].width, suitInfoRects[6].height), this.guiRes2.images[57]);
                            Control.heroSoulManager.suitList_fangyu[index].hasEquipActive = true;
                        }
                        else
                        {
                            GUI.DrawTexture(temprect, CommonTexture2.PropsColorBGSquare[0]);
                            Graphics.DrawGrayTexture(temprect, Control.heroSoulManager.suitList_fangyu[index].equip[i].iconTex);
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(temprect, CommonTexture2.PropsColorBGSquare[4]);
                        GUI.DrawTexture(temprect, Control.heroSoulManager.suitList_fangyu[index].equip[i].iconTex);
                    }
                    // The invisible button covers the icon, but the item view (event 3) opens only
                    // when sliderControl.IsClick is also true.
                    if (GUI.Button(temprect, string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        if (sliderControl.IsClick)
                        {
                            iCurSelectEquipID = Control.heroSoulManager.suitList_fangyu[index].equip[i].id;
                            this.GUIEvent(3);
                        }
                    }
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
            // The shades are drawn after both groups close, in window coordinates, whenever the
            // slider's two flags ask for them.
            if (sliderControl.isNeedDrawTopShade)
            {
                Graphics.DrawTextureWithPixBorder(this.guiRes2.rects[121], this.guiRes2.images[121], 30);
            }
            if (sliderControl.isNeedDrawEndShade)
            {
                Graphics.DrawTextureWithPixBorder(this.guiRes2.rects[17], this.guiRes2.images[17], 30);
            }
            GUI.BeginGroup(guiRes2.rects[15]);
            GUI.BeginGroup(new Rect(0, sliderY2, guiRes2.rects[15].width, sideHeight2));

            // Attack list: the same row logic as the defence list, using attackSuitInfoRects,
            // itemStep_2, sliderY2 and sliderControl2, with rows still spaced by step.
            for (int index = 0; index < Control.heroSoulManager.suitList_gongji.Count; index++)
            {
                if (Control.heroSoulManager.suitList_gongji[index].role_level <= PlayerManager.player.iLevel)
                {
                    Graphics.DrawTextureWithPixBorder(new Rect(attackSuitInfoRects[7].x, attackSuitInfoRects[7].y + index * step, attackSuitInfoRects[7].width, attackSuitInfoRects[7].height), guiRes2.images[12], 15);
                }
                else
                {
                    Graphics.DrawGrayTexture(new Rect(attackSuitInfoRects[7].x, attackSuitInfoRects[7].y + index * step, attackSuitInfoRects[7].width, attackSuitInfoRects[7].height), guiRes2.images[12]);
                }
                GUI.Label(new Rect(attackSuitInfoRects[0].x, attackSuitInfoRects[0].y + index * step, attackSuitInfoRects[0].width, attackSuitInfoRects[0].height), Control.heroSoulManager.suitList_gongji[index].name, CommonText.str16leftStyles[0]);
                GUI.DrawTexture(new Rect(attackSuitInfoRects[8].x, attackSuitInfoRects[8].y + index * step, attackSuitInfoRects[8].width, attackSuitInfoRects[8].height), guiRes2.images[22]);
                GUI.Label(new Rect(attackSuitInfoRects[1].x, attackSuitInfoRects[1].y + index * step, attackSuitInfoRects[1].width, attackSuitInfoRects[1].height), string.Format(S._("+{0}级"), Control.heroSoulManager.suitList_gongji[index].raise_level.ToString()), CommonText.str16leftStyles[0]);
                if (Control.heroSoulManager.suitList_gongji[index].activated == 0)
                {
                    GUI.Label(new Rect(attackSuitInfoRects[2].x, attackSuitInfoRects[2].y + index * step, attackSuitInfoRects[2].width, attackSuitInfoRects[2].height), S._("(未激活)"), CommonText.str16middleStyles[7]);
                    Rect tempr = new Rect(attackSuitInfoRects[4].x, attackSuitInfoRects[4].y + index * step, attackSuitInfoRects[4].width, attackSuitInfoRects[4].height);
                    if (Control.heroSoulManager.suitList_gongji[index].all_activated_count >= Control.heroSoulManager.suitList_gongji[index].equip.Count)
                    {
                        if (GUI.Button(tempr, S._("激活"), CommonStyle.buttonStyle34))
                        {
                            tempSuits = Control.heroSoulManager.suitList_gongji[index];
                            tempStr = S._("攻击");
                            this.GUIEvent(6);
                        }
                        Graphics.DrawFrameTexture(tempr, CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
                    }
                    else
                    {
                        if (Control.heroSoulManager.suitList_gongji[index].hasEquipActive)
                        {

                            if (GUI.Button(tempr, S._("吞噬"), CommonStyle.buttonStyle34))
                            {
                                tempSuits = Control.heroSoulManager.suitList_gongji[index];
                                this.GUIEvent(7);
                            }
                            Graphics.DrawFrameTexture(tempr, CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(tempr, this.guiRes2.images[10]);
                            GUI.Label(tempr, S._("吞噬"), CommonText.str18middleStyles[10]);
                        }
                    }
                }
                else
                {
                    GUI.Label(new Rect(attackSuitInfoRects[2].x, attackSuitInfoRects[2].y + index * step, attackSuitInfoRects[2].width, attackSuitInfoRects[2].height), S._("(已激活)"), CommonText.str16middleStyles[1]);
                }
                String unlockLvStr = String.Format(S._("{0}级解锁"), Control.heroSoulManager.suitList_gongji[index].role_level);
                GUI.Label(new Rect(attackSuitInfoRects[3].x, attackSuitInfoRects[3].y + index * step, attackSuitInfoRects[3].width, attackSuitInfoRects[3].height), unlockLvStr, CommonText.str16leftStyles[0]);
                for (int i = 0; i < Control.heroSoulManager.suitList_gongji[index].equip.Count; i++)
                {
                    Rect temprect = new Rect(attackSuitInfoRects[5].x + i * itemStep_2, attackSuitInfoRects[5].y + index * step, attackSuitInfoRects[5].width, attackSuitInfoRects[5].height);
                    if (Control.heroSoulManager.suitList_gongji[index].equip[i].activated == 0)
                    {
                        if (Control.heroSoulManager.suitList_gongji[index].equip_count[i] > 0)
                        {
                            GUI.DrawTexture(temprect, CommonTexture2.PropsColorBGSquare[4]);
                            GUI.DrawTexture(temprect, Control.heroSoulManager.suitList_gongji[index].equip[i].iconTex);
                            GUI.DrawTexture(new Rect(attackSuitInfoRects[6].x + i * itemStep_2, attackSuitInfoRects[6].y + index * step, attackSuitInfoRects[6].width, attackSuitInfoRects[6].height), this.guiRes2.images[57]);
                            Control.heroSoulManager.suitList_gongji[index].hasEquipActive = true;
                        }
                        else
                        {
                            GUI.DrawTexture(temprect, CommonTexture2.PropsColorBGSquare[0]);
                            Graphics.DrawGrayTexture(temprect, Control.heroSoulManager.suitList_gongji[index].equip[i].iconTex);
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(temprect, CommonTexture2.PropsColorBGSquare[4]);
                        GUI.DrawTexture(temprect, Control.heroSoulManager.suitList_gongji[index].equip[i].iconTex);
                    }
                    if (GUI.Button(temprect, string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        if (sliderControl2.IsClick)
                        {
                            iCurSelectEquipID = Control.heroSoulManager.suitList_gongji[index].equip[i].id;
                            this.GUIEvent(3);
                        }
                    }
                }
            }
            GUI.EndGroup();

            GUI.EndGroup();
            if (sliderControl2.isNeedDrawTopShade)
            {
                Graphics.DrawTextureWithPixBorder(this.guiRes2.rects[16], this.guiRes2.images[121], 30);
            }
            if (sliderControl2.isNeedDrawEndShade)
            {
                Graphics.DrawTextureWithPixBorder(this.guiRes2.rects[20], this.guiRes2.images[17], 30);
            }
        }
        // The tab grid and badges are skipped in the frame the return button fires, since
        // GUIEvent(1) closes the window.
        if (GUI.Button(playerSkillRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(1);
        }
        else
        {
            // The grid has one column, and its height is one row height per label: two labels with
            // a 60-high row give 120.
            Rect p = new Rect(playerSkillRes.rects[18].x, playerSkillRes.rects[18].y, playerSkillRes.rects[18].width, playerSkillRes.rects[18].height * this.tabString.Length);
            this.tabSelectIndex = MyGUI.SelectionGrid(p, this.tabSelectIndex, this.tabString, 1, CommonStyle.buttonStyle3);
            // A changed grid index is not applied here; GUIEvent(2) decides whether
            // preTabSelectIndex follows it or tabSelectIndex is rolled back.
            if (this.tabSelectIndex != this.preTabSelectIndex)
            {
                this.GUIEvent(2);
            }
            Rect tempRect = playerSkillRes.rects[42];
            // The first badge marks the first tab when any skill can level up. The second sits one
            // row lower, beside the second tab, when either swallow count is above 0.
            if (Control.playerManager.iSkillCanLevelUpCount > 0)
            {
                GUI.DrawTexture(tempRect, playerSkillRes.images[3]);
            }
            if (Control.heroSoulManager.gongji_swallow_num > 0 || Control.heroSoulManager.fangyu_swallow_num > 0)
            {
                GUI.DrawTexture(new Rect(tempRect.x, tempRect.y + playerSkillRes.rects[18].height, tempRect.width, tempRect.height), playerSkillRes.images[3]);
            }
        }
    }

    /// <summary>
    /// Selects a slot without a click, using the same showType rules as the slot buttons in Window.
    /// Type 2 is an open slot holding a skill and also sizes its description; type 3 is an open
    /// empty slot; type 4 is any other slot.
    /// </summary>
    public void SelectSkill(MySlot ms)
    {
        selectedSlotId = ms.id;
        if (ms.slotLock == 1)
        {
            if (ms.skill_id != -1)
            {
                showType = 2;
                selectedPS = SelectPlayerSkill(ms.skill_id);
                SetHeight1();
            }
            else
            {
                showType = 3;
            }
        }
        else
        {
            showType = 4;
        }
    }

    /// <summary>
    /// Skill page: static frames, then either the editable copy or the live skill array, then the
    /// detail panel, and finally the dragged icon on top so nothing covers it. selectSkill.Check
    /// runs first each frame, before any of its fields are read.
    /// </summary>
    private void DrawPlayerSkill()
    {
        if (selectSkill != null)
            selectSkill.Check();
        MyGUI.Label(playerSkillRes.rects[19], S._("技能"), CommonText.str30leftStyles[0], 1f);
        Graphics.DrawTextureWithPixBorder(playerSkillRes.rects[17], playerSkillRes.images[17], 10);
        Graphics.DrawTextureWithPixBorder(playerSkillRes.rects[48], playerSkillRes.images[17], 10);
        Graphics.DrawTextureWithPixBorder(playerSkillRes.rects[49], playerSkillRes.images[17], 10);

        GUI.DrawTexture(playerSkillRes.rects[1], playerSkillRes.images[1]);
        GUI.DrawTexture(playerSkillRes.rects[6], playerSkillRes.images[1]);

        GUI.DrawTexture(playerSkillRes.rects[21], playerSkillRes.images[21]);
        GUI.DrawTexture(playerSkillRes.rects[22], playerSkillRes.images[21]);
        GUI.DrawTexture(playerSkillRes.rects[24], playerSkillRes.images[21]);
        GUI.DrawTexture(playerSkillRes.rects[25], playerSkillRes.images[21]);
        GUI.DrawTexture(playerSkillRes.rects[38], playerSkillRes.images[38]);
        MyGUI.Label(playerSkillRes.rects[64], S._("当前效果"), CommonText.str30middleStyles[12]);

        MyGUI.Label(playerSkillRes.rects[36], S._("下一级效果"), CommonText.str30middleStyles[12]);
        if (isEditorSkillPos)
        {//技能位置编辑
            GUI.DrawTexture(playerSkillRes.rects[50], playerSkillRes.images[50]);
            GUI.DrawTexture(playerSkillRes.rects[51], playerSkillRes.images[50]);
            GUI.DrawTexture(playerSkillRes.rects[52], playerSkillRes.images[50]);

            DrawEditorSkill(playerSkills);
        }
        else
        {
            DrawSkillData(PlayerManager.playerSkills);
        }
        DrawSelectSkill();

        if (moving)
        {
            if (dragPlayerSkill != null)
            {
                GUI.DrawTexture(new Rect(mouseposition.x - skillIconRect[0].width / 2, mouseposition.y - skillIconRect[0].width / 2, skillIconRect[0].width, skillIconRect[0].width), dragPlayerSkill.texPicture);
            }
        }
    }

    /// <summary>
    /// Edit-mode icons: slot i shows items[i + 1], so with three skills the first two slots show
    /// items 1 and 2 and the last two show the empty overlay. The icons take no clicks here;
    /// reordering happens through CheckStartMove and CheckEndMove. Cancel and save raise 104 and
    /// 105, and the one-key button is grey.
    /// </summary>
    private void DrawEditorSkill(List<PlayerSkill> items)
    {
        int j = 1;
        for (int i = 0; i < skillIconRect.Length; i++)
        {
            if (j < items.Count)
            {
                GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[23]);
                if (items[j].texPicture)
                    GUI.DrawTexture(skillIconRect[i], items[j].texPicture);
                GUI.Label(skillNameRect[i], items[j].strName, CommonText.str20middleStyles[4]);
                GUI.Label(skillLevelRect[i], string.Format("Lv.{0}", items[j].iBaseLevel), CommonText.str20middleStyles[4]);
                if (items[j].iCurrState == 1)
                    GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
            }
            else
            {
                GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
            }
            j++;
        }

        if (MyGUI.Button(playerSkillRes.rects[31], S._("取消"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(104);
        }
        Graphics.DrawGrayTexture(playerSkillRes.rects[44], CommonStyle.buttonStyle.normal.background);
        MyGUI.Label(playerSkillRes.rects[44], S._("一键升级"), CommonText.str24middleStyles[10]);
        if (MyGUI.Button(playerSkillRes.rects[30], S._("保存"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(105);
        }
    }

    /// <summary>
    /// Normal-mode icons with the same i + 1 offset. A null array draws every slot empty and all
    /// buttons grey, and returns before the edit button is drawn.
    /// </summary>
    private void DrawSkillData(PlayerSkill[] items)
    {
        if (items == null)
        {
            for (int i = 0; i < skillIconRect.Length; i++)
            {
                GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
            }
            Graphics.DrawGrayTexture(playerSkillRes.rects[30], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(playerSkillRes.rects[30], S._("编辑"), CommonText.str24middleStyles[10]);
            GUI.Label(playerSkillRes.rects[47], S._("需求角色：--"), CommonText.str20middleStyles[9]);
            GUI.Label(playerSkillRes.rects[82], "0", CommonText.str20leftStyles[4]);
            Graphics.DrawGrayTexture(playerSkillRes.rects[31], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(playerSkillRes.rects[31], S._("升级"), CommonText.str24middleStyles[10]);
            return;
        }
        int j = 1;
        for (int i = 0; i < skillIconRect.Length; i++)
        {
            if (j < items.Length)
            {
                if (items[j].texPicture)
                    GUI.DrawTexture(skillIconRect[i], items[j].texPicture);
                // The selected icon gets the frame and, while isScaling, a scaled copy that grows
                // by 1.5 per second. Starting from 0.1 it reaches 1.3 after about 0.8 seconds,
                // then stops.
                if (j == iSelectedSkillIndex)
                {
                    GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[23]);
                    if (isScaling)
                    {
                        fIconScale += Time.deltaTime * 1.5f;
                        if (fIconScale >= 1.3f)
                            isScaling = false;
                        Graphics.DrawScaleTexture(skillIconRect[i], new Vector2(fIconScale, fIconScale), items[j].texPicture);
                    }
                }

                // Arrow for skills that can level up, placed at the icon's right edge and at the
                // fixed height of rects[3]. Time.time % 0.6 switches it between two heights every
                // 0.3 seconds, the lower one half its height down.
                if (items[j].canLevelUp)
                {
                    Rect upImage = new Rect(skillIconRect[i].x + skillIconRect[i].width - playerSkillRes.rects[3].width, playerSkillRes.rects[3].y, playerSkillRes.rects[3].width, playerSkillRes.rects[3].height);
                    Rect upImage2 = new Rect(upImage.x, upImage.y + upImage.height * 0.5f, upImage.width, upImage.height);
                    if (Time.time % 0.6f <= 0.3f)
                    {
                        GUI.DrawTexture(upImage, playerSkillRes.images[3]);
                    }
                    else
                    {
                        GUI.DrawTexture(upImage2, playerSkillRes.images[3]);
                    }
                }
                GUI.Label(skillNameRect[i], items[j].strName, CommonText.str20middleStyles[4]);
                GUI.Label(skillLevelRect[i], string.Format("Lv.{0}", items[j].iBaseLevel), CommonText.str16middleStyles[4]);
                // State 1 covers the icon with the overlay. DrawSelectSkill offers learning (event
                // 103) for the same state.
                if (items[j].iCurrState == 1)
                    GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
            }
            else
            {
                GUI.DrawTexture(skillIconRect[i], playerSkillRes.images[29]);
            }
            // An empty icon is still a button, but a click on it is ignored, so event 100 is only
            // reached with an index that exists.
            if (GUI.Button(skillIconRect[i], string.Empty, GUIStyle.none) && j < items.Length)
            {
                this.iClickSkillIndex = j;
                GUIEvent(100);
            }
            j++;
        }
        // Edit mode is entered only through event 101, which takes the list copy.
        if (MyGUI.Button(playerSkillRes.rects[30], S._("编辑"), CommonStyle.buttonStyle21, CommonText.outLineColors[2]))
        {
            GUIEvent(101);
        }

    }

    /// <summary>
    /// Detail panel for selectSkill: two scrollable descriptions, requirement and cost, then
    /// buttons chosen by canLevelUp, iNextRealSkill and iCurrState. No buttons are drawn in edit
    /// mode.
    /// </summary>
    private void DrawSelectSkill()
    {
        if (selectSkill != null)
        {
            GUI.BeginGroup(playerSkillRes.rects[7]);
            currDesRect.y = currDesSlide.CurrSlidePos;
            GUI.Label(currDesRect, selectSkill.strDes, CommonText.str22upperleftStyles[10]);
            GUI.EndGroup();

            GUI.BeginGroup(playerSkillRes.rects[43]);
            nextDesRect.y = nextDesSlide.CurrSlidePos;
            GUI.Label(nextDesRect, selectSkill.strNextDes, CommonText.str22upperleftStyles[0]);
            GUI.EndGroup();

            // The need-level text is drawn only when iUpNeedLevel is above 0, with a colour index
            // that comes from the skill.
            if (selectSkill.iUpNeedLevel > 0)
            {
                GUI.Label(playerSkillRes.rects[47], string.Format(S._("需求等级：{0}"), selectSkill.iUpNeedLevel), CommonText.str20leftStyles[selectSkill.NeedLevelColor]);
            }
            // The cost icon falls back to the layout image when the skill has none.
            if (selectSkill.firUpNeedTex != null)
            {
                GUI.DrawTexture(playerSkillRes.rects[37], selectSkill.firUpNeedTex);
            }
            else
            {
                GUI.DrawTexture(playerSkillRes.rects[37], playerSkillRes.images[37]);
            }
            GUI.Label(playerSkillRes.rects[82], selectSkill.firUpNeedValue.ToString(), CommonText.str20leftStyles[selectSkill.firUpNeedColor]);
            if (!isEditorSkillPos)
            {
                // When the skill cannot level up, iNextRealSkill -1 and state 1 each show a grey
                // label only. Otherwise the grey upgrade and one-key buttons still react through
                // invisible buttons, so events 102 and 107 reach CheckUpdataSkill, which reports
                // why the upgrade fails.
                if (!selectSkill.canLevelUp)
                {
                    //满级处理
                    if (selectSkill.iNextRealSkill == -1)
                    {
                        Graphics.DrawGrayTexture(playerSkillRes.rects[31], CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(playerSkillRes.rects[31], S._("已满级"), CommonText.str22middleStyles[10]);
                    }
                    else
                    {
                        if (selectSkill.iCurrState == 1)
                        {
                            Graphics.DrawGrayTexture(playerSkillRes.rects[31], CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(playerSkillRes.rects[31], S._("开启"), CommonText.str22middleStyles[10]);
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(playerSkillRes.rects[31], CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(playerSkillRes.rects[31], S._("升级"), CommonText.str22middleStyles[10]);
                            if (MyGUI.Button(playerSkillRes.rects[31], string.Empty, GUIStyle.none))
                            {
                                GUIEvent(102);
                            }
                        }

                        Graphics.DrawGrayTexture(playerSkillRes.rects[44], CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(playerSkillRes.rects[44], S._("一键升级"), CommonText.str22middleStyles[10]);
                        if (MyGUI.Button(playerSkillRes.rects[44], string.Empty, GUIStyle.none))
                        {
                            GUIEvent(107);
                        }
                    }
                }
                else
                {
                    // With canLevelUp, state 1 offers learning (103), and any other state offers
                    // upgrade (102) and one-key upgrade (107). Those two differ only in the 0 or 1
                    // passed to HandleUpgradeSkill.
                    if (selectSkill.iCurrState == 1)
                    {
                        if (MyGUI.Button(playerSkillRes.rects[31], S._("学习"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                        {
                            GUIEvent(103);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(playerSkillRes.rects[31], S._("升级"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                        {
                            GUIEvent(102);
                        }
                        if (MyGUI.Button(playerSkillRes.rects[44], S._("一键升级"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                        {
                            GUIEvent(107);
                        }
                    }
                }
            }
        }
        else
        {
            // Without a selected skill, placeholder values fill the same slots, and the buttons
            // are grey outside edit mode.
            GUI.DrawTexture(playerSkillRes.rects[37], playerSkillRes.images[37]);
            GUI.Label(playerSkillRes.rects[47], S._("需求角色：--"), CommonText.str20leftStyles[9]);
            GUI.Label(playerSkillRes.rects[82], "0", CommonText.str20leftStyles[4]);
            if (!isEditorSkillPos)
            {
                Graphics.DrawGrayTexture(playerSkillRes.rects[31], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(playerSkillRes.rects[31], S._("升级"), CommonText.str22middleStyles[10]);
                Graphics.DrawGrayTexture(playerSkillRes.rects[44], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(playerSkillRes.rects[44], S._("一键升级"), CommonText.str22middleStyles[10]);
            }
        }
    }

    /// <summary>
    /// Press-and-hold drag detection. While the button is held and moveStep has not passed,
    /// moveDelay grows; once it passes moveStep - 0.01 the pointer is sampled and CheckStartMove
    /// decides whether the press began on a draggable icon. With a deltaTime of 0.04 it goes 0.04,
    /// 0.08, 0.12, then 0.16 on the fourth frame, which samples the pointer, and the block below
    /// sets moving in that same frame.
    /// </summary>
    private void DragCheck()
    {
        if (moveDelay < moveStep && Control.inputManager.GetMouseButton(0) && !this.moving)
        {
            moveDelay += Time.deltaTime;
            if (moveDelay > moveStep - 0.01)
            {
                this.mouseposition = Control.inputManager.ScaledUIMousePosition;
                if (!this.startMove && CheckStartMove(mouseposition))
                {
                    this.startMove = true;
                }
            }
        }
        // After the delay, moving follows startMove, and the pointer is tracked every frame while
        // the button stays down.
        if (moveDelay > moveStep && Control.inputManager.GetMouseButton(0))
        {
            if (this.startMove)
            {
                this.moving = true;
            }
            this.mouseposition = Control.inputManager.ScaledUIMousePosition;
        }

        // On release, CheckEndMove runs before the reset because it reads startMove and, through
        // event 9, dragSkill. A release before the delay still calls it, with startMove false.
        // dragPlayerSkill is left as it is; event 106 relies on startDragPlayerSkillIndex, which
        // it resets to -1.
        if (Control.inputManager.GetMouseButtonUp(0))
        {
            this.mouseposition = Control.inputManager.ScaledUIMousePosition;
            CheckEndMove(mouseposition);
            this.moveDelay = 0;
            this.startMove = false;
            this.moving = false;
            if (dragSkill != null)
                dragSkill = null;
        }
    }

    /// <summary>
    /// Tests the sampled pointer against the first four skill-row icons of the slot page, taking
    /// the skill from skillDic through skillIds. In edit mode it also tests the skill page icons,
    /// where icon i maps to playerSkills[i + 1] and only existing entries count. Both tests run, so
    /// a point inside both areas sets both drag sources.
    /// </summary>
    private bool CheckStartMove(Vector2 position)
    {
        bool result = false;
        for (int i = 0; i < 4; i++)
        {
            if (new Rect(skillPos[0].x, skillPos[0].y + i * guiRes1.rects[100].height, skillPos[0].width, skillPos[0].height).Contains(position))
            {
                result = true;
                dragSkill = Control.heroSoulManager.skillDic[skillIds[i]];
                break;
            }
        }
        if (this.isEditorSkillPos)
        {
            for (int i = 0; i < skillIconRect.Length; i++)
            {
                if (skillIconRect[i].Contains(position) && i + 1 < playerSkills.Count)
                {
                    startDragPlayerSkillIndex = i + 1;
                    result = true;
                    dragPlayerSkill = playerSkills[startDragPlayerSkillIndex];
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Drop handling, chosen by the committed page. With index 1, a release over a slot square
    /// raises event 9 for a slot with slotLock 1 (only if a drag started) or opens the unlock-level
    /// tip otherwise, stopping at the first square hit. On page 0 in edit mode, a release over an
    /// icon records its list position i + 1 and raises event 106.
    /// </summary>
    private void CheckEndMove(Vector2 position)
    {
        if (preTabSelectIndex == 1)
        {
            for (int i = 0; i < 6; i++)
            {
                if (slotRect[i].Contains(position))
                {
                    int id = slotIds[i];
                    if (Control.heroSoulManager.slotDic[id].slotLock == 1)
                    {
                        if (this.startMove)
                        {
                            tempSlotId = (byte)id;
                            this.GUIEvent(9);
                        }
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("武魂等级达到{0}级解锁"), Control.heroSoulManager.slotDic[id].unlock_level), Color.red, false));
                    }
                    break;
                }
            }
        }
        else if (preTabSelectIndex == 0 && isEditorSkillPos && dragPlayerSkill != null)
        {
            for (int i = 0; i < skillIconRect.Length; i++)
            {
                if (skillIconRect[i].Contains(position))
                {
                    endDragPlayerSkillIndex = i + 1;
                    this.GUIEvent(106);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 regardless of state.
    /// </summary>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    /// <summary>
    /// Single entry point for actions. When gdata.filterEvent is not -1, only that event passes.
    /// currentGUIEventType is recorded before the focus and guide checks, so it changes even for
    /// events that are then dropped.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (this.gdata.filterEvent != -1 && this.gdata.filterEvent != eventType)
        {
            return;
        }

        Control.guiManager.currentGUIEventType = eventType;


        if (!this.gdata.isFocus)
            return;


        if (!Control.myGuideManager.CanTriggerUiEvent())
            return;


        // Events 1 and 2 skip the click sound; event 2 plays its own tab sound instead.
        if (eventType != 1 && eventType != 2)
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);

        switch (eventType)
        {
            case 1://返回键
                Control.guiManager.CloseGUI();
                break;
            case 2://切换
                Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
                // Index 2 is refused with a tip and the grid is rolled back, before the input
                // state is checked.
                if (this.tabSelectIndex == 2)
                {
                    this.tabSelectIndex = this.preTabSelectIndex;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("系统暂未开放，敬请期待！"), false));
                    return;
                }
                // A false input state also rolls the grid back; otherwise the new page is
                // committed. Switching to page 1 refreshes both equip counts and resets sliderY,
                // while sliderY2 keeps its value.
                if (!this.gdata.isFocus || !Control.inputManager.GetState())
                {
                    this.tabSelectIndex = this.preTabSelectIndex;
                }
                else
                {
                    this.preTabSelectIndex = this.tabSelectIndex;
                    if (this.tabSelectIndex == 2)
                    {
                        this.SelectSkill(new List<MySlot>(Control.heroSoulManager.slotDic.Values)[0]);
                    }
                    else if (this.tabSelectIndex == 1)
                    {
                        Control.heroSoulManager.UpdateFangyuEquipCount();
                        Control.heroSoulManager.UpdateGongjiEquipCount();
                        sliderY = 0;
                    }
                }
                break;
            case 3:
                // Opens the item view for the equip last clicked in either suit list.
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, iCurSelectEquipID);
                break;
            case 5:
                Control.heroSoulManager.CHANGE_VALUE(true, tempSlotId, tempType);
                break;
            case 6:
                // The question text shows the suit cost and the list label from tempStr, and the
                // answer object carries the suit id.
                string content = string.Format(S._("消耗<color={0}>[{1}金币]</color>可提升{2}等级\n是否进行激活？"), CommonText.strTextColors[4], tempSuits.cost, tempStr);
                Control.guiManager.OpenGUI(new QuestionGUI(content, new HeroSoulActivateQuestion(tempSuits.id), S._("激活"), S._("取消"), false));
                break;
            case 7://直接吞噬
                Control.heroSoulManager.CheckSwallow(0, tempSuits);
                break;
            case 8://卸载
                // Skill id -1 with the selected slot clears that slot.
                Control.heroSoulManager.DRAG_SKILL(true, -1, (byte)this.selectedSlotId);
                break;
            case 9://镶嵌技能
                // Uses dragSkill, which DragCheck clears only after CheckEndMove returns.
                Control.heroSoulManager.DRAG_SKILL(true, dragSkill.iRealSkill, tempSlotId);
                break;
            case 100://设置技能选择
                if (iClickSkillIndex != iSelectedSkillIndex)
                {
                    iSelectedSkillIndex = iClickSkillIndex;
                    SetSelectSkill(iSelectedSkillIndex);
                }
                break;
            case 101://编辑技能位置
                isEditorSkillPos = true;
                // Entering edit mode takes a fresh copy, so changes from an earlier cancelled edit
                // are dropped.
                InitEditorSkillList();
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("拖动技能图标，可以调整技能顺序"), CommonText.textColors[11], false));
                break;
            case 102://升级技能
                if (selectSkill != null)
                {
                    if (CheckUpdataSkill())
                        Control.playerManager.HandleUpgradeSkill(true, selectSkill.iBaseSkill, 0, null);
                }
                break;
            case 103://学习技能
                if (selectSkill != null)
                {
                    Control.playerManager.HandleLearnSkill(true, selectSkill.iBaseSkill, null);
                }
                break;
            case 104://技能位置编辑取消
                // Cancel only leaves edit mode; the copy is replaced when the next edit starts.
                isEditorSkillPos = false;
                break;
            case 105://技能位置编辑确定
                // Save sends the reordered copy and leaves edit mode on; InitEditorSkillList(true)
                // is the member that turns it off.
                Control.playerManager.HandleEquipSkill(true, playerSkills, null);
                break;
            case 106://调整编辑技能位置
                // Swaps the dragged entry with the one at the drop position: dragging from icon 0
                // (list index 1) onto icon 2 (index 3) exchanges entries 1 and 3. A drop at the
                // same position, with no drag start, or beyond the list leaves the list unchanged,
                // and both indices are reset either way.
                if (startDragPlayerSkillIndex != -1 && dragPlayerSkill != null && startDragPlayerSkillIndex != endDragPlayerSkillIndex && playerSkills.Count > endDragPlayerSkillIndex)
                {
                    PlayerSkill temp = playerSkills[endDragPlayerSkillIndex];
                    playerSkills[endDragPlayerSkillIndex] = dragPlayerSkill;
                    playerSkills[startDragPlayerSkillIndex] = temp;
                }
                startDragPlayerSkillIndex = -1;
                endDragPlayerSkillIndex = -1;
                break;
            case 107:
                if (selectSkill != null)
                {
                    if (CheckUpdataSkill())
                        Control.playerManager.HandleUpgradeSkill(true, selectSkill.iBaseSkill, 1, null);
                }
                break;
        }
    }

    /// <summary>
    /// Stores focus and, only when page 1 is committed, passes it to both sliders.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
        if (this.preTabSelectIndex == 1)
        {
            this.sliderControl.SetFoucs(ok);
            this.sliderControl2.SetFoucs(ok);
        }
    }

    /// <summary>
    /// Restarts the icon pop that DrawSkillData plays on the selected icon.
    /// </summary>
    public void PlayUpdateSkillEfect()
    {
        fIconScale = 0.1f;
        isScaling = true;
    }

    /// <summary>
    /// Checks in order: that a next level exists (failing silently), the player level (with a tip),
    /// then currency. CheckEnoughEconomicValue fills type with the lacking currency and the
    /// matching add-currency handler is called; other types only return false. It reads
    /// selectSkill, which both callers check for null first.
    /// </summary>
    public bool CheckUpdataSkill()
    {
        //满级处理
        if (!selectSkill.CheckNextLevel())
        {
            return false;
        }
        if (!selectSkill.CheckEnoughPlayerLevel())
        {//人物等级处理
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("技能等级不能超过角色等级。"), CommonText.textColors[7], false));
            return false;
        }
        EnumManager.EnumEconomicValue type = EnumManager.EnumEconomicValue.JinBi;
        if (!selectSkill.CheckEnoughEconomicValue(ref type))
        {//不足处理
            switch (type)
            {
                case EnumManager.EnumEconomicValue.JinBi:
                    Control.playerManager.HandleAddJinBi();
                    break;
                case EnumManager.EnumEconomicValue.YinBi:
                    Control.playerManager.HandleAddYinBi();
                    break;
                default:
                    break;
            }
            return false;
        }
        return true;
    }
}
