// Indexes into CommonText.textColors / strTextColors and the CommonText.str*Styles arrays (one
// style per text colour, 0-19), or into CommonText.outLineColors (0-3), under the names the windows use.

public enum EnumColor
{
	/// <summary>
	/// Only the indexes the windows use are named; any other index in range can still be cast to
	/// these enum types.
	/// </summary>
	Green = 1,
	Blue = 2,
	Orange = 4,
	/// <summary>
	/// Red is 7 here and in TextColorMode, enumtxtColor, CsColor and ColorType; TextColorEnum calls
	/// the same index RedDeep.
	/// </summary>
	Red = 7,
	Cyan = 13,
	DarkRed = 15,
}

public enum TextColorMode
{
	white = 0,
	green = 1,
	orange = 4,
	yellow = 5,
	red = 7,
	gray = 9,
	lightGray = 10,
}

public enum TextColorEnum
{
	Green = 1,
	RedDeep = 7,
}

public enum enumtxtColor
{
	WHITE = 0,
	YELLOW = 5,
	RED = 7,
}

// 品质颜色, 也是 EquipExtractConfigGUI.strQualityNames 的下标
public enum EnumQuality
{
	Green = 1,
	Blue = 2,
	Purple = 3,
	Orange = 4,
}

public enum EnumTextColor
{
	Green = 1,
	Purple = 3,
	Orange = 4,
	/// <summary>
	/// Gold is index 5, the same index that the yellow members of TextColorMode, enumtxtColor,
	/// CsColor, CTColor and TEXT22LEFT name.
	/// </summary>
	Gold = 5,
	Pink = 6,
}

public enum CsColor
{
	WhiteWhite = 0,
	Yellow = 5,
	Red = 7,
	BlackWhite = 8,
	White = 10,
	BlackYellow = 16,
}

public enum ColorType
{
	Red = 7,
}

public enum TextColor
{
	GREEN = 1,
	DEEP_YELLOW = 12,
}

public enum CTColor
{
	CTColor_Yellow = 5,
}

public enum EnumButtonState
{
	Normal = 0,
}

public enum TEXT18LEFT
{
	NORMAL = 0,
}

public enum TEXT22LEFT
{
	WHITE = 0,
	YELLOW = 5,
}

public enum TEXT24MIDDLE
{
	WHITE = 0,
	/// <summary>
	/// 19 is the last index of the 0-19 text colour range.
	/// </summary>
	WHITER = 19,
}

public enum SERVER_TEXT
{
	FONT_BLUE_ID = 2,
}

// 样式名: 字号F, 颜色C
public enum StyleF16C11Left
{
	/// <summary>
	/// The value of each of these style enums equals the C number in its type name (C11 gives 11,
	/// C3 gives 3, C7 gives 7), whatever the member is called.
	/// </summary>
	TextAnchorMiddleLeft = 11,
}

public enum StyleF18S12C11
{
	TextAnchorMiddleLeft = 11,
}

public enum StyleF17S10C11Right
{
	TextAnchorMiddleRight = 11,
}

public enum StyleF24S20C11
{
	TextAnchorMiddleCenter = 11,
}

public enum StyleF18S13C3
{
	TextAnchorMiddleCenter = 3,
}

public enum StyleF26S20C7
{
	TextAnchorMiddleCenter = 7,
}

public enum StyleF22S17C7
{
	TextAnchorMiddleCenter = 7,
}

public enum CTS16R
{
	CTS16R_0 = 0,
}

public enum CTS20L
{
	CTS20L_9 = 9,
	CTS20L_14 = 14,
}

public enum CTS24M
{
	CTS24M_10 = 10,
}

public enum CTS30M
{
	CTS30M_0 = 0,
}

public enum CTS30L
{
	CTS30L_0 = 0,
}

// CommonText.outLineColors: 0 棕, 1 绿, 2 橙, 3 蓝
public enum COLOR
{
	COLOR_DARKBROWN = 0,
	/// <summary>
	/// Index 2 is the orange outline, the same index COMMON_BUTTON_OUTLINE.OUTLINE_YELLOW uses.
	/// </summary>
	COLOR_YELLOW_DARK = 2,
}

public enum COMMON_BUTTON_OUTLINE
{
	OUTLINE_YELLOW = 2,
}
