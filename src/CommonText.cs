/*
 * Builds the shared text look of the UI: a fixed palette of text colors, their string forms,
 * outline colors, per-kind name colors and a GUIStyle for every pairing of font size, alignment
 * and palette color. Load fills every static field in one pass, and InitGUIStyleList and
 * InitGUIStyle make the style arrays from the palette it has just built. Callers pick a style by
 * array name and a palette index, such as str18leftStyles[(int)str18left.RED1]. Nothing is usable
 * until Load has run, and CommonFont must already hold its font, since every style takes
 * CommonFont.commonFont when it is made.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonText
{
    /// <summary>
    /// Keys of nameColors, one entry per value; the values themselves carry no color.
    /// </summary>
    public enum NameType
    {
        Player,
        OtherPlayer,
        TongZYPlayer,
        TongZYPet,
        DiDuiZYPlayer,
        DiDuiZYPet,
        PuTongGuaiWu,
        JingYingGuaiWu,
        BOSS,
        GongHui,
        ZhenYingZhiWei,
        ChengHao,
        NPC,
        BianYiPetTitle,
        PuTongPetTitle
    }

    // Indexes into textColors and the strNNxxxStyles arrays.
    public enum TipsInfoColor { Green = 1, Red = 7 }
    public enum StrColors { WHITE = 0, BLUE = 2, RED = 7, GRAY = 9, BROWN = 16 }
    public enum str18left { GREEN1 = 1, BLUE1 = 2, RED1 = 7, HUANG2 = 12 }
    public enum str24middle { YELLOW = 5, BTN_DISABLE = 9 }
    public enum str30middle { WHITE = 0 }
    public enum str24upperleft { WHITE = 0 }
    public enum strsub22middle { YELLOW = 5 }
    // Indexes into outLineColors: red and yellow buttons take the orange outline.
    public enum OutLinerColors { RED = 2, YELLOW = 2 }

    /// <summary>
    /// Twenty palette colors; every style array and strTextColors is index-aligned with this one.
    /// </summary>
    public static Color[] textColors;
    /// <summary>
    /// Holds Utils.ColorToHex of each textColors entry at the same index, for text that needs a
    /// color as a string.
    /// </summary>
    public static string[] strTextColors;
    /// <summary>
    /// Four outline colors, picked by OutLinerColors values.
    /// </summary>
    public static Color[] outLineColors;
    /// <summary>
    /// Replaced with a new dictionary on each Load; a kind without an entry would make the indexer
    /// throw KeyNotFoundException.
    /// </summary>
    public static Dictionary<NameType, Color> nameColors;

    /// <summary>
    /// Each array is named size then alignment: the number is the font size and the suffix names
    /// the TextAnchor. It has one style per palette color, so each array holds 20 entries after
    /// Load.
    /// </summary>
    public static GUIStyle[] str14leftStyles, str14middleStyles, str14rightStyles, str14lowerrightStyles, str14upperleftStyles, str14uppercenterStyles;
    public static GUIStyle[] str16leftStyles, str16middleStyles, str16rightStyles, str16lowerrightStyles, str16upperleftStyles, str16uppercenterStyles;
    public static GUIStyle[] str18leftStyles, str18middleStyles, str18rightStyles, str18lowerrightStyles, str18upperleftStyles, str18uppercenterStyles;
    public static GUIStyle[] str20leftStyles, str20middleStyles, str20rightStyles, str20lowerrightStyles, str20upperleftStyles, str20uppercenterStyles;
    public static GUIStyle[] str22leftStyles, str22middleStyles, str22rightStyles, str22lowerrightStyles, str22upperleftStyles, str22uppercenterStyles;
    public static GUIStyle[] str24leftStyles, str24middleStyles, str24rightStyles, str24lowerrightStyles, str24upperleftStyles, str24uppercenterStyles;
    public static GUIStyle[] str26leftStyles, str26middleStyles, str26rightStyles, str26lowerrightStyles, str26upperleftStyles, str26uppercenterStyles;
    public static GUIStyle[] str28leftStyles, str28middleStyles, str28rightStyles, str28lowerrightStyles, str28upperleftStyles, str28uppercenterStyles;
    public static GUIStyle[] str30leftStyles, str30middleStyles, str30rightStyles, str30lowerrightStyles, str30upperleftStyles, str30uppercenterStyles;

    /// <summary>
    /// Rebuilds everything on each call, replacing the earlier arrays, dictionary and styles rather
    /// than changing them. The order matters: strTextColors and the style arrays both read
    /// textColors, so the palette must be filled first.
    /// </summary>
    public static void Load(bool isLoad = true)
    {
        //文字颜色
        textColors = new Color[20];
        // Unity colors use 0 to 1 per channel, so each 0 to 255 byte value is scaled; for example
        // 226 * mul is about 0.886. The three-argument Color constructor leaves alpha at 1.
        float mul = 1 / 255f;
        textColors[0] = new Color(244 * mul, 244 * mul, 244 * mul);
        textColors[1] = new Color(63 * mul, 174 * mul, 76 * mul);
        textColors[2] = new Color(103 * mul, 118 * mul, 229 * mul);
        textColors[3] = new Color(141 * mul, 50 * mul, 171 * mul);
        textColors[4] = new Color(245 * mul, 128 * mul, 3 * mul);
        textColors[5] = new Color(219 * mul, 212 * mul, 7 * mul);
        textColors[6] = new Color(255 * mul, 99 * mul, 169 * mul);
        textColors[7] = new Color(226 * mul, 0 * mul, 0 * mul);
        textColors[8] = new Color(45 * mul, 45 * mul, 45 * mul);
        textColors[9] = new Color(138 * mul, 138 * mul, 138 * mul);
        textColors[10] = new Color(191 * mul, 191 * mul, 191 * mul);
        textColors[11] = new Color(131 * mul, 208 * mul, 69 * mul);
        textColors[12] = new Color(228 * mul, 201 * mul, 127 * mul);
        textColors[13] = new Color(140 * mul, 250 * mul, 207 * mul);
        textColors[14] = new Color(199 * mul, 160 * mul, 139 * mul);
        textColors[15] = new Color(114 * mul, 51 * mul, 42 * mul);
        textColors[16] = new Color(86 * mul, 56 * mul, 30 * mul);
        textColors[17] = new Color(255 * mul, 213 * mul, 16 * mul);
        textColors[18] = new Color(236 * mul, 213 * mul, 105 * mul);
        textColors[19] = new Color(249 * mul, 224 * mul, 185 * mul);

        // Sized from textColors.Length, so growing the palette grows this array too.
        strTextColors = new string[textColors.Length];
        for (int i = 0; i < textColors.Length; i++)
        {
            strTextColors[i] = Utils.ColorToHex(textColors[i]);
        }

        //描边颜色
        outLineColors = new Color[4];
        // Brown here matches textColors[16], so brown text and its outline share one shade.
        outLineColors[0] = new Color(86 * mul, 56 * mul, 30 * mul);		//棕色
        outLineColors[1] = new Color(33 * mul, 96 * mul, 14 * mul);		//绿色
        outLineColors[2] = new Color(128 * mul, 57 * mul, 15 * mul);		//橙色
        outLineColors[3] = new Color(18 * mul, 98 * mul, 180 * mul);	//蓝色

        // Dictionary.Add throws on a duplicate key, so each kind may be added only once per Load.
        nameColors = new Dictionary<NameType, Color>();
        nameColors.Add(NameType.Player, new Color(244 * mul, 244 * mul, 244 * mul));            //我自己
        nameColors.Add(NameType.OtherPlayer, new Color(191 * mul, 191 * mul, 191 * mul));       //普通玩家
        nameColors.Add(NameType.TongZYPlayer, new Color(35 * mul, 159 * mul, 255 * mul));       //同阵营玩家
        nameColors.Add(NameType.TongZYPet, new Color(9 * mul, 97 * mul, 217 * mul));            //同阵营宠物
        nameColors.Add(NameType.DiDuiZYPlayer, new Color(236 * mul, 30 * mul, 30 * mul));       //敌对玩家
        nameColors.Add(NameType.DiDuiZYPet, new Color(182 * mul, 17 * mul, 17 * mul));          //敌对宠物
        nameColors.Add(NameType.PuTongGuaiWu, new Color(160 * mul, 160 * mul, 160 * mul));      //普通怪
        nameColors.Add(NameType.JingYingGuaiWu, new Color(174 * mul, 46 * mul, 145 * mul));      //精英怪
        nameColors.Add(NameType.BOSS, new Color(235 * mul, 144 * mul, 37 * mul));               //BOSS
        nameColors.Add(NameType.GongHui, new Color(145 * mul, 255 * mul, 19 * mul));            //公会
        nameColors.Add(NameType.ZhenYingZhiWei, new Color(219 * mul, 212 * mul, 7 * mul));      //阵营职位
        nameColors.Add(NameType.ChengHao, new Color(244 * mul, 244 * mul, 244 * mul));          //称号
        nameColors.Add(NameType.NPC, new Color(255 * mul, 213 * mul, 16 * mul));                //NPC
        nameColors.Add(NameType.BianYiPetTitle, new Color(235 * mul, 144 * mul, 37 * mul));     //变异宠物
        nameColors.Add(NameType.PuTongPetTitle, new Color(191 * mul, 191 * mul, 191 * mul));    //普通宠物
        
        // The list comes back in a fixed order (0 left, 1 middle, 2 right, 3 lower right, 4 upper
        // left, 5 upper center), and each block below copies it out by that order. With 20 colors
        // this makes 120 styles per size, and 1080 over the nine sizes.
        List<GUIStyle[]> templist = InitGUIStyleList(textColors.Length, CommonFont.Size14);
        str14leftStyles = templist[0];
        str14middleStyles = templist[1];
        str14rightStyles = templist[2];
        str14lowerrightStyles = templist[3];
        str14upperleftStyles = templist[4];
        str14uppercenterStyles = templist[5];

        templist = InitGUIStyleList(textColors.Length, CommonFont.Size16);
        str16leftStyles = templist[0];
        str16middleStyles = templist[1];
        str16rightStyles = templist[2];
        str16lowerrightStyles = templist[3];
        str16upperleftStyles = templist[4];
        str16uppercenterStyles = templist[5];

        templist = InitGUIStyleList(textColors.Length, CommonFont.Size18);
        str18leftStyles = templist[0];
        str18middleStyles = templist[1];
        str18rightStyles = templist[2];
        str18lowerrightStyles = templist[3];
        str18upperleftStyles = templist[4];
        str18uppercenterStyles = templist[5];

        templist = InitGUIStyleList(textColors.Length, CommonFont.Size20);
        str20leftStyles = templist[0];
        str20middleStyles = templist[1];
        str20rightStyles = templist[2];
        str20lowerrightStyles = templist[3];
        str20upperleftStyles = templist[4];
        str20uppercenterStyles = templist[5];

        templist = InitGUIStyleList(textColors.Length, CommonFont.Size22);
        str22leftStyles = templist[0];
        str22middleStyles = templist[1];
        str22rightStyles = templist[2];
        str22lowerrightStyles = templist[3];
        str22upperleftStyles = templist[4];
        str22uppercenterStyles = templist[5];

        templist = InitGUIStyleList(textColors.Length, CommonFont.Size24);
        str24leftStyles = templist[0];
        str24middleStyles = templist[1];
        str24rightStyles = templist[2];
        str24lowerrightStyles = templist[3];
        str24upperleftStyles = templist[4];
        str24uppercenterStyles = templist[5];

        templist = InitGUIStyleList(textColors.Length, CommonFont.Size26);
        str26leftStyles = templist[0];
        str26middleStyles = templist[1];
        str26rightStyles = templist[2];
        str26lowerrightStyles = templist[3];
        str26upperleftStyles = templist[4];
        str26uppercenterStyles = templist[5];

        templist = InitGUIStyleList(textColors.Length, CommonFont.Size28);
        str28leftStyles = templist[0];
        str28middleStyles = templist[1];
        str28rightStyles = templist[2];
        str28lowerrightStyles = templist[3];
        str28upperleftStyles = templist[4];
        str28uppercenterStyles = templist[5];

        templist = InitGUIStyleList(textColors.Length, CommonFont.Size30);
        str30leftStyles = templist[0];
        str30middleStyles = templist[1];
        str30rightStyles = templist[2];
        str30lowerrightStyles = templist[3];
        str30upperleftStyles = templist[4];
        str30uppercenterStyles = templist[5];
    }

    /// <summary>
    /// Builds a style that wraps words and uses the shared font. Only the normal state gets a text
    /// color; the other states keep GUIStyle defaults.
    /// </summary>
    static GUIStyle InitGUIStyle(int fontSize, TextAnchor alignment, Color textColor)
    {
        return new GUIStyle
        {
            font = CommonFont.commonFont,
            fontSize = fontSize,
            alignment = alignment,
            wordWrap = true,
            normal =
            {
                textColor = textColor
            }
        };
    }

    /// <summary>
    /// Returns six arrays of the given length, one per alignment. It reads textColors directly, so
    /// length must not exceed textColors.Length.
    /// </summary>
    static List<GUIStyle[]> InitGUIStyleList(int length, int fontSize)
    {
        List<GUIStyle[]> temp = new List<GUIStyle[]>();
        // Allocates all six arrays first so the loop below can fill the same index in each one.
        for (int i = 0; i < 6; i++)
        {
            temp.Add(new GUIStyle[length]);
        }

        // Slot i in every array uses textColors[i], which keeps palette indexes the same across
        // sizes and alignments.
        for (int i = 0; i < length; i++)
        {
            temp[0][i] = InitGUIStyle(fontSize, TextAnchor.MiddleLeft, textColors[i]);
            temp[1][i] = InitGUIStyle(fontSize, TextAnchor.MiddleCenter, textColors[i]);
            temp[2][i] = InitGUIStyle(fontSize, TextAnchor.MiddleRight, textColors[i]);
            temp[3][i] = InitGUIStyle(fontSize, TextAnchor.LowerRight, textColors[i]);
            temp[4][i] = InitGUIStyle(fontSize, TextAnchor.UpperLeft, textColors[i]);
            temp[5][i] = InitGUIStyle(fontSize, TextAnchor.UpperCenter, textColors[i]);
        }
        return temp;
    }
}
