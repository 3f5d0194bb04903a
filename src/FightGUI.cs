/*
 * Holds the state of the in-fight overlay: screen anchor points built from design-pixel offsets
 * scaled by Utils.fightGUIScale and measured from a screen edge or centre, the ButtonList groups
 * placed at those anchors, and the textures, styles, timers and counters the drawing code uses.
 * Unity's Awake hands off to Init, so the instance fields are all set before Init runs. The
 * ButtonList helpers apply one operation across the lists, so a new list must be added to each
 * helper that should touch it. The anchors are static and are computed once from the screen size
 * of that moment, so a later change of resolution does not move them.
 */
using System.Collections.Generic;
using UnityEngine;

using ComponentEngine;

public partial class FightGUI : MonoBehaviour
{
    // SwitchModule event numbers of the feature screens.
    public enum Modules { Pet = 2, Mount = 3 }
    // HideAllUI and DisableAttack are counters; NONE is the cleared value.
    public enum HIDEUIFLAG { NONE = 0 }
    public enum DISABLEATTACKTYPE { NONE = 0 }

    private GuiData gdata;

    #region UI fix

    internal Dictionary<int, Kaifang> kfs = new Dictionary<int, Kaifang>();

    //用于历史遗留功能没有走ui解锁规则的按钮
    internal Dictionary<BtnFunc, BtnItem> allBtns = new Dictionary<BtnFunc, BtnItem>();
    public Dictionary<int, Switcher> switchers = new Dictionary<int, Switcher>();

    public bool isShowTaskBlock = true;

    /// <summary>
    /// Unity calls Awake once, on the main thread, when AddComponent creates the overlay; Init reads
    /// the screen and loads textures, which a MonoBehaviour constructor may not do.
    /// </summary>
    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Unscaled base widths, kept apart from the scaled ones below because the bottomRight_3 to
    /// bottomRight_7 formulas need the raw 90 inside their offset arithmetic before scaling.
    /// </summary>
    static float originIconWidth_1 = 90;
    static float originIconWidth_2 = 100;
    /// <summary>
    /// Static initializers run in textual order, so originIconWidth_1 and _2 must stay declared
    /// above these; moved below, they would still read 0 here and both icon widths would be 0. With
    /// a scale of 1.5, iconWidth_1 is 135 and iconWidth_2 is 150.
    /// </summary>
    public static float iconWidth_1 = Utils.fightGUIScale * originIconWidth_1;//90;
    public static float iconWidth_2 = Utils.fightGUIScale * originIconWidth_2;//100;
    /// <summary>
    /// Anchors measured from the top-left corner: each design-pixel offset is multiplied by the
    /// scale, and the trailing comment gives the unscaled pair, so at scale 2 topLeft_1 is (18,
    /// 24).
    /// </summary>
    static Vector2 topLeft_1 = new Vector2(Utils.fightGUIScale * 9, Utils.fightGUIScale * 12);//9, 12
    static Vector2 topLeft_1_1 = new Vector2(Utils.fightGUIScale * -10, Utils.fightGUIScale * -3);
    static Vector2 topLeft_2 = new Vector2(Utils.fightGUIScale * 117, Utils.fightGUIScale * 59);//117, 59
    static Vector2 topLeft_3 = new Vector2(Utils.fightGUIScale * 119, Utils.fightGUIScale * 64);//119, 64
    static Vector2 topLeft_4 = new Vector2(Utils.fightGUIScale * 129, Utils.fightGUIScale * 64);//129, 64
    static Vector2 topLeft_5 = new Vector2(Utils.fightGUIScale * 259, Utils.fightGUIScale * 59);//259, 59
    static Vector2 topLeft_5_1 = new Vector2(Utils.fightGUIScale * 121, Utils.fightGUIScale * 64);//121, 64
    static Vector2 topLeft_5_2 = new Vector2(Utils.fightGUIScale * 102, Utils.fightGUIScale * 86);//102, 86
    static Vector2 topLeft_5_3 = new Vector2(Utils.fightGUIScale * 107, Utils.fightGUIScale * 88);//107, 88
    static Vector2 topLeft_6 = new Vector2(Utils.fightGUIScale * 107, Utils.fightGUIScale * 34);//107, 34
    static Vector2 topLeft_7 = new Vector2(Utils.fightGUIScale * 126, Utils.fightGUIScale * 37);//126, 37
    static Vector2 topLeft_8 = new Vector2(Utils.fightGUIScale * 170, Utils.fightGUIScale * 41);//170, 41
    static Vector2 topLeft_9 = new Vector2(Utils.fightGUIScale * 18, Utils.fightGUIScale * 91);//18, 91
    static Vector2 topLeft_10 = new Vector2(Utils.fightGUIScale * 133, Utils.fightGUIScale * 108);//133, 108
    static Vector2 topLeft_11 = new Vector2(Utils.fightGUIScale * 188, Utils.fightGUIScale * 108);//188, 108
    static Vector2 topLeft_12 = new Vector2(Utils.fightGUIScale * 216, Utils.fightGUIScale * 132);//216, 132
    static Vector2 topLeft_13 = new Vector2(Utils.fightGUIScale * 234, Utils.fightGUIScale * 138);//234, 138
    static Vector2 topLeft_14 = new Vector2(Utils.fightGUIScale * 234, Utils.fightGUIScale * 147);//234, 147
    static Vector2 topLeft_14_1 = new Vector2(Utils.fightGUIScale * 237, Utils.fightGUIScale * 117);//237, 117
    static Vector2 topLeft_15 = new Vector2(Utils.fightGUIScale * 4, Utils.fightGUIScale * 247);//4, 247
    static Vector2 topLeft_16 = new Vector2(Utils.fightGUIScale * 2, Utils.fightGUIScale * 247);//2, 247
    static Vector2 topLeft_17 = new Vector2(Utils.fightGUIScale * 294, Utils.fightGUIScale * 247);//294, 247
    static Vector2 topLeft_18 = new Vector2(Utils.fightGUIScale * 294, Utils.fightGUIScale * 247);//294, 247
    static Vector2 topLeft_19 = new Vector2(Utils.fightGUIScale * -4, Utils.fightGUIScale * 171);//-4, 171
    static Vector2 topLeft_20 = new Vector2(Utils.fightGUIScale * 4, Utils.fightGUIScale * 176);//4, 176
    static Vector2 topLeft_21 = new Vector2(Utils.fightGUIScale * 148, Utils.fightGUIScale * 176);//148, 176
    static Vector2 topLeft_22 = new Vector2(Utils.fightGUIScale * 15, Utils.fightGUIScale * 181);//15, 181
    static Vector2 topLeft_22_1 = new Vector2(Utils.fightGUIScale * 36, Utils.fightGUIScale * 185);//36, 185
    static Vector2 topLeft_23 = new Vector2(Utils.fightGUIScale * 162, Utils.fightGUIScale * 182);//162, 182
    static Vector2 topLeft_23_1 = new Vector2(Utils.fightGUIScale * 182, Utils.fightGUIScale * 185);//182, 185
    static Vector2 topLeft_24 = new Vector2(Utils.fightGUIScale * 3, Utils.fightGUIScale * 225);//3, 225
    /// <summary>
    /// This block stores offsets relative to topLeft_24 rather than screen positions, by
    /// subtracting its scaled value, so topLeft_24 must stay declared above it. topLeft_26 is scale
    /// × (13 − 3, 234 − 225) = scale × (10, 9); topLeft_25, _29 and _31 come out as (0, 0), the
    /// anchor itself.
    /// </summary>
    static Vector2 topLeft_25 = new Vector2(Utils.fightGUIScale * 3 - topLeft_24.x, Utils.fightGUIScale * 225 - topLeft_24.y);//3, 225
    static Vector2 topLeft_26 = new Vector2(Utils.fightGUIScale * 13 - topLeft_24.x, Utils.fightGUIScale * 234 - topLeft_24.y);//13, 234
    static Vector2 topLeft_27 = new Vector2(Utils.fightGUIScale * 13 - topLeft_24.x, Utils.fightGUIScale * 258 - topLeft_24.y);//13, 258
    static Vector2 topLeft_28 = new Vector2(Utils.fightGUIScale * 214 - topLeft_24.x, Utils.fightGUIScale * 258 - topLeft_24.y);//214, 258
    static Vector2 topLeft_29 = new Vector2(Utils.fightGUIScale * 3 - topLeft_24.x, Utils.fightGUIScale * 225 - topLeft_24.y);//3, 225
    static Vector2 topLeft_30 = new Vector2(Utils.fightGUIScale * 3 - topLeft_24.x, Utils.fightGUIScale * 219 - topLeft_24.y);//3, 219
    static Vector2 topLeft_31 = new Vector2(Utils.fightGUIScale * 3 - topLeft_24.x, Utils.fightGUIScale * 225 - topLeft_24.y);//3, 225
    static Vector2 topLeft_32 = new Vector2(Utils.fightGUIScale * 70 - topLeft_24.x, Utils.fightGUIScale * 251 - topLeft_24.y);//70, 251
    static Vector2 topLeft_33 = new Vector2(Utils.fightGUIScale * 60 - topLeft_24.x, Utils.fightGUIScale * 267 - topLeft_24.y);//60, 267
    static Vector2 topLeft_34 = new Vector2(Utils.fightGUIScale * 70 - topLeft_24.x, Utils.fightGUIScale * 231 - topLeft_24.y);//70, 231
    static Vector2 topLeft_35 = new Vector2(Utils.fightGUIScale * 240 - topLeft_24.x, Utils.fightGUIScale * 232 - topLeft_24.y);//240, 232
    static Vector2 topLeft_36 = new Vector2(Utils.fightGUIScale * 225 - topLeft_24.x, Utils.fightGUIScale * 263 - topLeft_24.y);//225, 263
    static Vector2 topLeft_36_1 = new Vector2(Utils.fightGUIScale * 58 - topLeft_24.x, Utils.fightGUIScale * 242 - topLeft_24.y);
    static Vector2 topLeft_36_2 = new Vector2(Utils.fightGUIScale * 81 - topLeft_24.x, Utils.fightGUIScale * 242 - topLeft_24.y);
    static Vector2 topLeft_37 = new Vector2(Utils.fightGUIScale * 46, Utils.fightGUIScale * 177);
    static Vector2 topLeft_38 = new Vector2(Utils.fightGUIScale * 15, Utils.fightGUIScale * 174);
    static Vector2 topLeft_39 = new Vector2(Utils.fightGUIScale * 2, Utils.fightGUIScale * 165);
    static Vector2 topLeft_40 = new Vector2(Utils.fightGUIScale * 69, Utils.fightGUIScale * 197);
    static Vector2 topLeft_41 = new Vector2(Utils.fightGUIScale * 59, Utils.fightGUIScale * 213);
    static Vector2 topLeft_42 = new Vector2(Utils.fightGUIScale * 72, Utils.fightGUIScale * 177);
    static Vector2 topLeft_43 = new Vector2(Utils.fightGUIScale * 15, Utils.fightGUIScale * 174);
    static Vector2 topLeft_44 = new Vector2(Utils.fightGUIScale * -6, Utils.fightGUIScale * 166);
    static Vector2 topLeft_45 = new Vector2(Utils.fightGUIScale * 5, Utils.fightGUIScale * 193);
    static Vector2 topLeft_46 = new Vector2(Utils.fightGUIScale * 11, Utils.fightGUIScale * 171);
    static Vector2 topLeft_47 = new Vector2(Utils.fightGUIScale * 5, Utils.fightGUIScale * 193);
    static Vector2 topLeft_48 = new Vector2(Utils.fightGUIScale * 120, Utils.fightGUIScale * 165);
    static Vector2 topLeft_49 = new Vector2(Utils.fightGUIScale * 3, Utils.fightGUIScale * 225);
    /// <summary>
    /// The y offset is 225 + 115 = 340 design pixels, so this point sits 115 scaled pixels below
    /// topLeft_49.
    /// </summary>
    static Vector2 topLeft_50 = new Vector2(Utils.fightGUIScale * 3, Utils.fightGUIScale * (225 + 115));
    static Vector2 topLeft_51 = new Vector2(Utils.fightGUIScale * 148, Utils.fightGUIScale * 65);
    static Vector2 topLeft_52 = new Vector2(Utils.fightGUIScale * 342, Utils.fightGUIScale * (183 - 20));
    static Vector2 topLeft_53 = new Vector2(Utils.fightGUIScale * (349), Utils.fightGUIScale * 173);
    /// <summary>
    /// Like the topLeft_24 block, topLeft_54 to topLeft_58 are offsets from topLeft_53, which must
    /// stay declared first. topLeft_55 is scale × (356 − 349, 201 − 173) = scale × (7, 28).
    /// </summary>
    static Vector2 topLeft_54 = new Vector2(Utils.fightGUIScale * 372 - topLeft_53.x, Utils.fightGUIScale * 175 - topLeft_53.y);
    static Vector2 topLeft_55 = new Vector2(Utils.fightGUIScale * 356 - topLeft_53.x, Utils.fightGUIScale * 201 - topLeft_53.y);
    static Vector2 topLeft_56 = new Vector2(Utils.fightGUIScale * 477 - topLeft_53.x, Utils.fightGUIScale * 201 - topLeft_53.y);
    static Vector2 topLeft_57 = new Vector2(Utils.fightGUIScale * 368 - topLeft_53.x, Utils.fightGUIScale * 392 - topLeft_53.y);
    static Vector2 topLeft_58 = new Vector2(Utils.fightGUIScale * 469 - topLeft_53.x, Utils.fightGUIScale * 392 - topLeft_53.y);
    static Vector2 topLeft_59 = new Vector2(Utils.fightGUIScale * 121, Utils.fightGUIScale * 6);//121, 6

    /// <summary>
    /// Top-right anchors: x counts back from Screen.width, y counts down from the top. Screen.width
    /// is read once, when the static fields initialize; with a width of 1920 and a scale of 1,
    /// topRight_1 lands at x = 1743.
    /// </summary>
    static Vector2 topRight_1 = new Vector2((float)Screen.width - Utils.fightGUIScale * 177, Utils.fightGUIScale * 8);//177, 8
    static Vector2 topRight_2 = new Vector2((float)Screen.width - Utils.fightGUIScale * 130, Utils.fightGUIScale * 10);//130, 10
    static Vector2 topRight_3 = new Vector2((float)Screen.width - Utils.fightGUIScale * 61, Utils.fightGUIScale * -1);//61, -1
    static Vector2 topRight_4 = new Vector2((float)Screen.width - Utils.fightGUIScale * 199, Utils.fightGUIScale * 32);//199, 32
    static Vector2 topRight_5 = new Vector2((float)Screen.width - Utils.fightGUIScale * 180, Utils.fightGUIScale * 41);//180, 41
    static Vector2 topRight_6 = new Vector2((float)Screen.width - Utils.fightGUIScale * 171, Utils.fightGUIScale * 152);//171, 152
    static Vector2 topRight_7 = new Vector2((float)Screen.width - Utils.fightGUIScale * 214, Utils.fightGUIScale * 180);//214, 180
    static Vector2 topRight_8 = new Vector2((float)Screen.width - Utils.fightGUIScale * 277, Utils.fightGUIScale * 4);//277, 4
    static Vector2 topRight_9 = new Vector2((float)Screen.width - Utils.fightGUIScale * 359, Utils.fightGUIScale * 5);//359, 5
    static Vector2 topRight_9_1 = new Vector2((float)Screen.width - Utils.fightGUIScale * 441, Utils.fightGUIScale * 5);
    static Vector2 topRight_10 = new Vector2((float)Screen.width - Utils.fightGUIScale * 66, Utils.fightGUIScale * 63);//66, 63
    static Vector2 topRight_11 = new Vector2((float)Screen.width - Utils.fightGUIScale * 79, Utils.fightGUIScale * 54);//79, 54
    static Vector2 topRight_12 = new Vector2((float)Screen.width - Utils.fightGUIScale * 215, Utils.fightGUIScale * 66);//215, 66
    static Vector2 topRight_13 = new Vector2((float)Screen.width - Utils.fightGUIScale * 209, Utils.fightGUIScale * 86);//209, 86
    static Vector2 topRight_14 = new Vector2((float)Screen.width - Utils.fightGUIScale * 208, Utils.fightGUIScale * 102);//208, 102
    static Vector2 topRight_15 = new Vector2((float)Screen.width - Utils.fightGUIScale * 208, Utils.fightGUIScale * 65);//208, 65
    static Vector2 topRight_16 = new Vector2((float)Screen.width - Utils.fightGUIScale * 265, Utils.fightGUIScale * 83);//265, 83
    static Vector2 topRight_17 = new Vector2((float)Screen.width - Utils.fightGUIScale * 256, Utils.fightGUIScale * 110);//256, 110
    static Vector2 topRight_18 = new Vector2((float)Screen.width - Utils.fightGUIScale * 248, Utils.fightGUIScale * 88);//248, 88
    static Vector2 topRight_19 = new Vector2((float)Screen.width - Utils.fightGUIScale * 141, Utils.fightGUIScale * 235);//141, 235
    static Vector2 topRight_20 = new Vector2((float)Screen.width - Utils.fightGUIScale * 129, Utils.fightGUIScale * 240);//129, 240
    static Vector2 topRight_21 = new Vector2((float)Screen.width - Utils.fightGUIScale * 129, Utils.fightGUIScale * 266);//129, 266
    static Vector2 topRight_22 = new Vector2((float)Screen.width - Utils.fightGUIScale * 222, Utils.fightGUIScale * 5);
    static Vector2 topRight_23 = new Vector2((float)Screen.width - Utils.fightGUIScale * 230, Utils.fightGUIScale * 1);
    static Vector2 topRight_24 = new Vector2((float)Screen.width - Utils.fightGUIScale * 220, Utils.fightGUIScale * 15);

    /// <summary>
    /// Bottom-right anchors count back on both axes, from Screen.width and Screen.height.
    /// </summary>
    static Vector2 bottomRight_1 = new Vector2((float)Screen.width - Utils.fightGUIScale * 114, (float)Screen.height - Utils.fightGUIScale * 124);//114, 124
    static Vector2 bottomRight_2 = new Vector2((float)Screen.width - Utils.fightGUIScale * 114, (float)Screen.height - Utils.fightGUIScale * 124);//114, 124
    /// <summary>
    /// The x offset is half the 102 − 90 = 12 gap, so 6, plus 18, giving 24 design pixels; at a
    /// width of 1280 and a scale of 1 that is x = 1256. bottomRight_3 and bottomRight_4 are
    /// identical, so bottomRightArea_1 and _2 start from one point.
    /// </summary>
    static Vector2 bottomRight_3 = new Vector2((float)Screen.width - (Utils.fightGUIScale * (102 - originIconWidth_1) * 0.5f + Utils.fightGUIScale * 18), (float)Screen.height - Utils.fightGUIScale * 124);
    static Vector2 bottomRight_4 = new Vector2((float)Screen.width - (Utils.fightGUIScale * (102 - originIconWidth_1) * 0.5f + Utils.fightGUIScale * 18), (float)Screen.height - Utils.fightGUIScale * 124);
    /// <summary>
    /// bottomRight_5 to _7 share x = width − 124 × scale and stack one original icon width apart.
    /// Their distances from the bottom are 6 + 90 + 22 = 118, 6 + 180 + 22 = 208 and 6 + 22 = 28,
    /// so _7 is the lowest row and _6 the highest. They anchor bottomArea_1 to bottomArea_3.
    /// </summary>
    static Vector2 bottomRight_5 = new Vector2((float)Screen.width - Utils.fightGUIScale * 124, (float)Screen.height - (Utils.fightGUIScale * (102 - originIconWidth_1) * 0.5f + Utils.fightGUIScale * (originIconWidth_1 + 22)));
    static Vector2 bottomRight_6 = new Vector2((float)Screen.width - Utils.fightGUIScale * 124, (float)Screen.height - (Utils.fightGUIScale * (102 - originIconWidth_1) * 0.5f + Utils.fightGUIScale * (2 * originIconWidth_1 + 22)));
    static Vector2 bottomRight_7 = new Vector2((float)Screen.width - Utils.fightGUIScale * 124, (float)Screen.height - (Utils.fightGUIScale * (102 - originIconWidth_1) * 0.5f + Utils.fightGUIScale * 22));
    static Vector2 bottomRight_8 = new Vector2((float)Screen.width - Utils.fightGUIScale * 200, (float)Screen.height - Utils.fightGUIScale * 165);//200, 165
    static Vector2 bottomRight_9 = new Vector2((float)Screen.width - Utils.fightGUIScale * 115, (float)Screen.height - Utils.fightGUIScale * 260);//115, 260
    static Vector2 bottomRight_10 = new Vector2((float)Screen.width - Utils.fightGUIScale * 223, (float)Screen.height - Utils.fightGUIScale * 268);//223, 268
    static Vector2 bottomRight_11 = new Vector2((float)Screen.width - Utils.fightGUIScale * 312, (float)Screen.height - Utils.fightGUIScale * 209);//312, 209
    static Vector2 bottomRight_12 = new Vector2((float)Screen.width - Utils.fightGUIScale * 312, (float)Screen.height - Utils.fightGUIScale * 109);//312, 109
    /// <summary>
    /// Zero offsets make this exactly the bottom-right corner, (Screen.width, Screen.height).
    /// </summary>
    static Vector2 bottomRight_13 = new Vector2((float)Screen.width - Utils.fightGUIScale * 0, (float)Screen.height - Utils.fightGUIScale * 0);
    static Vector2 bottomRight_14 = new Vector2((float)Screen.width - Utils.fightGUIScale * 399, (float)Screen.height - Utils.fightGUIScale * 100);//399, 100
    static Vector2 bottomRight_15 = new Vector2((float)Screen.width - Utils.fightGUIScale * 109, (float)Screen.height - Utils.fightGUIScale * 364);//109, 364
    static Vector2 bottomRight_16 = new Vector2((float)Screen.width - Utils.fightGUIScale * 53, (float)Screen.height - Utils.fightGUIScale * 315);//53, 315
    static Vector2 bottomRight_17 = new Vector2((float)Screen.width - Utils.fightGUIScale * 530, (float)Screen.height - Utils.fightGUIScale * 94);//530, 94
    static Vector2 bottomRight_18 = new Vector2((float)Screen.width - Utils.fightGUIScale * 49, (float)Screen.height - Utils.fightGUIScale * 130);//49, 130

    /// <summary>
    /// bottom_3 and bottom_4 are measured from the bottom edge. Later entries centre an item of the
    /// scaled width w with x = (Screen.width − scale × w) / 2: at a width of 1280 and a scale of 1,
    /// bottom_5 gets x = (1280 − 598) / 2 = 341, while its y is still measured from the top.
    /// </summary>
    static Vector2 bottom_3 = new Vector2(Utils.fightGUIScale * -1, (float)Screen.height - Utils.fightGUIScale * 20);
    static Vector2 bottom_4 = new Vector2(Utils.fightGUIScale * 43, (float)Screen.height - Utils.fightGUIScale * 10);
    static Vector2 bottom_5 = new Vector2((Screen.width - Utils.fightGUIScale * 598f) / 2, Utils.fightGUIScale * 93);
    static Vector2 bottom_6 = new Vector2((Screen.width - Utils.fightGUIScale * 584f) / 2, Utils.fightGUIScale * 103);
    static Vector2 bottom_7 = new Vector2((Screen.width - Utils.fightGUIScale * 339f) / 2, Utils.fightGUIScale * 70);
    /// <summary>
    /// The y value centres an item 98 design pixels tall vertically: (height − 98 × scale) / 2.
    /// bottom_9 does the same for 141.
    /// </summary>
    static Vector2 bottom_8 = new Vector2((float)Screen.width - Utils.fightGUIScale * 318 + Utils.fightGUIScale * 37, ((float)Screen.height - Utils.fightGUIScale * 49 * 2) / 2);
    static Vector2 bottom_9 = new Vector2((float)Screen.width - Utils.fightGUIScale * 399, ((float)Screen.height - Utils.fightGUIScale * 141) / 2);
    /// <summary>
    /// Screen.height * 0 is always 0, so y is only the scaled 12 measured from the top; x centres a
    /// 240-wide item.
    /// </summary>
    static Vector2 bottom_10 = new Vector2((Screen.width - Utils.fightGUIScale*240)/2, Screen.height*0 + Utils.fightGUIScale*12);
    static Vector2 bottom_11 = new Vector2((Screen.width - Utils.fightGUIScale*808)/2, Screen.height*0 + Utils.fightGUIScale*116);
    static Vector2 bottom_12 = new Vector2((Screen.width - Utils.fightGUIScale*74)/2, Screen.height*0 + Utils.fightGUIScale*92);
    #endregion

    #region new fightgui
    public int dynType = -1;
    public float fFubenCountDownTime = -1;
    public bool isFirstMsg = true;
    public float fFightLimitTime = -1;
    public float fReadyTime = -1;
    #endregion

    private bool isHideAll = false;
    private int iHideAllCount = 0;

    //update 
    private float fCheckNetwork = 0f;


    bool tipFlag = true;

    private GUIStyle taskStyle;
    private GUIStyle teamStyle;
    private GUIStyle taskStyle2;
    private GUIStyle teamStyle2;


    Rect collectBarTipsRect = new Rect();
    Rect collectBarRect = new Rect();

    private Texture2D collectBar;
    private Texture2D collectBarBG;

    #region button list
    //topRight
    private ButtonList topRightArea_1 = new ButtonList(0, 1, iconWidth_2, topRight_22.x, topRight_22.y);

    //bottom
    private ButtonList bottomArea_1 = new ButtonList(0, 1, iconWidth_1, bottomRight_5.x, bottomRight_5.y);
    /// <summary>
    /// bottomArea_1 to bottomArea_3 sit on the three stacked bottomRight_5 to _7 rows and use the
    /// 90-based icon width.
    /// </summary>
    private ButtonList bottomArea_2 = new ButtonList(0, 1, iconWidth_1, bottomRight_6.x, bottomRight_6.y);
    private ButtonList bottomArea_3 = new ButtonList(0, 3, iconWidth_1, bottomRight_7.x, bottomRight_7.y);

    //bottomRight
    private ButtonList bottomRightArea_1 = new ButtonList(1, 3, iconWidth_1, bottomRight_3.x, bottomRight_3.y);
    /// <summary>
    /// bottomRightArea_2 is built from the same anchor values as bottomRightArea_1, since
    /// bottomRight_3 and bottomRight_4 are equal.
    /// </summary>
    private ButtonList bottomRightArea_2 = new ButtonList(1, 3, iconWidth_1, bottomRight_4.x, bottomRight_4.y);

    bool updateBtnsFlag = false;
    /// <summary>
    /// speed_1 and speed_2 are the interpolation inputs that ButtonListUpdate_1 and _2 hand to
    /// Mathf.Lerp. Mathf.Lerp clamps t to the range 0 to 1, so values outside that range give the
    /// end angles.
    /// </summary>
    float speed_1 = 0f;
    float speed_2 = 0f;
    bool grow_1 = true;
    bool grow_2 = true;

    /// <summary>
    /// rotateAngle_1 runs between 0 and 45 degrees and rotateAngle_2 between 0 and 180; only
    /// ButtonListUpdate_1 and ButtonListUpdate_2 write them.
    /// </summary>
    float rotateAngle_1 = 0f;
    float rotateAngle_2 = 0f;
    bool isMenuShow_1 = false;
    bool isMenuStatus_1 = false;
    bool isMenuShow_2 = false;
    public bool isMenuStatus_2 = false;
    #endregion

    public float taskShiftH;

    /// <summary>
    /// Reaches all six lists. A list left out of this helper, CalculListLength or Clear would keep
    /// stale order, length or contents.
    /// </summary>
    private void ButtonListSortOrder()
    {
        topRightArea_1.SortOrder();
        bottomArea_1.SortOrder();
        bottomArea_2.SortOrder();
        bottomArea_3.SortOrder();
        bottomRightArea_1.SortOrder();
        bottomRightArea_2.SortOrder();
    }

    /// <summary>
    /// Only topRightArea_1 is passed true; the five bottom lists are passed false.
    /// </summary>
    private void ButtonListCalculListLength()
    {
        topRightArea_1.CalculListLength(true);
        bottomArea_1.CalculListLength(false);
        bottomArea_2.CalculListLength(false);
        bottomArea_3.CalculListLength(false);
        bottomRightArea_1.CalculListLength(false);
        bottomRightArea_2.CalculListLength(false);
    }

    /// <summary>
    /// Empties all six lists. Their anchors are fixed in their constructors, so the positions stay
    /// the same for whatever is added later.
    /// </summary>
    private void ButtonListClear()
    {
        topRightArea_1.Clear();
        bottomArea_1.Clear();
        bottomArea_2.Clear();
        bottomArea_3.Clear();
        bottomRightArea_1.Clear();
        bottomRightArea_2.Clear();
    }

    /// <summary>
    /// The angle branches on the field isMenuStatus_1, while the lists receive the isMenuStatus
    /// argument. With the field false, speed 0 gives 0 and speed 1 gives 45; with it true, the
    /// direction is reversed, so speed 0.5 yields 22.5 either way.
    /// </summary>
    private void ButtonListUpdate_1(float speed, bool isMenuStatus)
    {
        if(!isMenuStatus_1)
            rotateAngle_1 = Mathf.Lerp(0, 45, speed);
        else
            rotateAngle_1 = Mathf.Lerp(45, 0, speed);
        // Only the five bottom lists move; topRightArea_1 is left out of this update.
        bottomArea_1.UpdateRects(speed, isMenuStatus);
        bottomArea_2.UpdateRects(speed, isMenuStatus);
        bottomArea_3.UpdateRects(speed, isMenuStatus);
        bottomRightArea_1.UpdateRects(speed, isMenuStatus);
        bottomRightArea_2.UpdateRects(speed, isMenuStatus);
    }

    /// <summary>
    /// Rotation only, with no list rects: speed 0.25 gives 45 degrees when isMenuStatus_2 is false
    /// and 135 when it is true.
    /// </summary>
    private void ButtonListUpdate_2(float speed, bool isMenuStatus)
    {
        if (!isMenuStatus_2)
            rotateAngle_2 = Mathf.Lerp(0, 180, speed);
        else
            rotateAngle_2 = Mathf.Lerp(180, 0, speed);
    }

    /// <summary>
    /// Passing speed 1 with status false puts the same five lists that ButtonListUpdate_1 moves
    /// straight at the end of that animation, with no in-between frames. isMenuShow_2 is then set
    /// to true; the rotation angles are not touched here.
    /// </summary>
    private void InitButtonList()
    {
        bottomArea_1.UpdateRects(1f, false);
        bottomArea_2.UpdateRects(1f, false);
        bottomArea_3.UpdateRects(1f, false);
        bottomRightArea_1.UpdateRects(1f, false);
        bottomRightArea_2.UpdateRects(1f, false);
        isMenuShow_2 = true;
    }
    //end button list

    private SliderControl sliderControl;

    private bool isNeedShowCrossNotify = true;

    public bool isShowRechargeBtn = false;

    public float sliderY = 0f;

    public float sideHeight = 0f;
    #region task position

    public static bool isNeedShowVIP = false;
    #endregion

    #region 新版选中效果
    private Texture2D[] dynTexs = null;
    public Rect dynRect = new Rect();
    #endregion

    public bool hasYouhuika = false;
    public bool hasTouzika = false;
    public bool hasUsePropsGUI = false;

    public Texture2D[] leftTextures = null;
    public Texture2D[] rightTextures = null;
    public Texture2D[] otherTextures = null;
    public Rect[] leftRects = null;
    public Rect[] rightRects = null;
    public Rect[] otherRects = null;

    public bool isNeedShowReliveBtn = false;

    private Texture2D normalBtnUp;
    private Texture2D normalBtnDown;
    private Texture2D skillBtnUp;
    private Texture2D skillBtnDown;
    private Texture2D skillFabaoBtnUp;
    private Texture2D skillFabaoBtnDown;
    private Rect[] attackBtnRects;
    private MultipleButton[] attackBtn;

    private Texture2D medicineBtnTexUp;  
    private Texture2D medicineBtnTexDown;
    private Texture2D secAttackBtnTex;
    private MultipleButton medicineButton;

    private GUIStyle skillBtnStyle;
    private SkillMark[] skillMarks;
    private int[] skillId;
    private bool disableAttack = false;
    private int iDiableAttackCount = 0;
    private PlayerSkill clickPlayerSkill;
    private int clickSkillState;

    public SkillMark coldHPMarks;
    private Texture2D texSkillUnLock;

    public Dictionary<int, ZhuShou> zhuShous = new Dictionary<int, ZhuShou>();
    public Dictionary<int, ZhuShouType> zhuShouTypes = new Dictionary<int, ZhuShouType>();

    public float fLimitTime;
    public int timeCounterType = 0;
    public float normalCounter = 0;

    private int iBattleCount = 0;
    private float lastHitTime = 0;

    private BattleNumberMsg battleNumber;

    /// <summary>
    /// A field named name in a MonoBehaviour subclass hides the inherited UnityEngine.Object.name
    /// property. Through a FightGUI reference, name reads this string; through a Component or
    /// Object reference, it reads the object's name.
    /// </summary>
    public string name;

    private CollectBarEvent collect_bar_event;

    private Texture2D redDotTex;

    private Task clickTask = null;

    #region 好友切磋
    public bool isInviting = false;
    private int iSelectedFriend = 0;
    #endregion

    private Rect tipsRect = new Rect();
    private GUIStyle tipsStyle = null;

    private List<int> oldSysIdList = new List<int>();
    private List<int> sysIdList = new List<int>();
}
