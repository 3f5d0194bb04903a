// Layout rect/image ids the windows index guiRes.rects/images with. They only need to be
// distinct within their window's layout.

// AuctionMainGUI 布局
public enum E_Sale
{
	/// <summary>
	/// Ids run from 0 to 50 with no gaps. A window reads its layout entry by this number, so
	/// renumbering a member makes it read another entry.
	/// </summary>
	E_CLOSE_LEVELWINDOW = 0,
	E_AUCTION_LIST_SHOW_HOT = 1,
	E_AUCTION_LIST_LABEL = 2,
	E_TWO_LEVEL_BUTTON_POS = 3,
	E_TWO_LEVEL_BUTTON_DESIGN_SIZE = 4,
	E_BG1 = 5,
	E_TITEL = 6,
	E_RETURN = 7,
	E_DIAMOND_BG = 8,
	E_XUANXIANKA = 9,
	E_XINGBI_BG = 10,
	E_INPUT_BG = 11,
	E_XINGBI = 12,
	E_XINGBI_ICON = 13,
	E_DIAMOND_ICON = 14,
	E_DIAMOND = 15,
	E_ADDBUTTON = 16,
	E_PINJI_BG = 17,
	E_AUCTION_LIST_BILI_ICON = 18,
	E_DENGJI_BG = 19,
	E_DENGJI = 20,
	E_DENGJI_XIALA = 21,
	E_DENGJI_BUTTON = 22,
	E_DENGJI_LEVEL_BIAO_BG = 23,
	E_BG2 = 24,
	E_BG3 = 25,
	E_MY_AUCTION_TIPS = 26,
	E_INPUT = 27,
	E_SERCH = 28,
	E_CLOSE = 29,
	E_AUCTION_LIST_BG = 30,
	E_AUCTION_LIST_PROPS = 31,
	E_AUCTION_LIST_SHIYONGDENGJI = 32,
	E_AUCTION_LIST_JIAGE = 33,
	E_AUCTION_LIST_SHENGYUSHIJIAN = 34,
	E_AUCTION_LIST_SHOW_ONE = 35,
	E_AUCTION_LIST_TU_BG = 36,
	E_AUCTION_LIST_ICON = 37,
	E_AUCTION_LIST_NAME = 38,
	E_AUCTION_LIST_SELLER = 39,
	E_AUCTION_LIST_SHIYONGDENGJI2 = 40,
	E_AUCTION_LIST_JIAGE2 = 41,
	E_AUCTION_LIST_SHENGYUSHIJIAN2 = 42,
	E_AUCTION_LIST_SHENGYUSHIJIAN3 = 43,
	E_AUCTION_LIST_GUANLI = 44,
	E_AUCTION_LIST_YAOHE = 45,
	E_AUCTION_LIST_BUY = 46,
	E_BAR1 = 47,
	E_BAR2 = 48,
	E_NUMBER_BG = 49,
	E_NUMBER = 50,
}

// PutOnTheShelfGUI 布局 (13,16,17,22 are used literally)
public enum E_PutOnShelf
{
	/// <summary>
	/// Values jump from 12 to 14, 15 to 18 and 21 to 23. A new member must not take 13, 16, 17 or
	/// 22.
	/// </summary>
	E_LIST = 0,
	E_PACKAGE_BG = 1,
	E_LIST_BG = 2,
	E_ADD_BUYER = 3,
	E_BUYER_BG = 4,
	E_PROPS_BG = 5,
	E_PROPS_ICON = 6,
	E_PROPS_NAME = 7,
	E_SHUION_ICON = 8,
	E_SHURU_BG = 9,
	E_CHENGGONG_BG = 10,
	E_CHENGGONG = 11,
	E_CHENGGONG_DIAMOND_BG = 12,
	E_CHENGGONG_DIAMOND_ICON = 14,
	E_CHENGGONG_YUAN = 15,
	E_CHENGGONG_DIAMOND_BG1 = 18,
	E_CHENGGONG_XINGBI_ICON1 = 19,
	E_CHENGGONG_YUAN1 = 20,
	E_CHENGGONG_YUAN2 = 21,
	E_SHANGJIA_BG = 23,
	E_MIDLLE_TIPS = 24,
	E_LIST_ONE = 25,
	E_LIST_FRAME = 26,
	E_LIST_ICON = 27,
	E_LIST_NAME = 28,
	E_LIST_LEVEL = 29,
	E_MASK = 30,
	E_TOPSHADE = 31,
	E_BLAKWSHADE = 32,
}

// XingBiGUI 布局 (1 is used literally)
public enum E_Exchange
{
	/// <summary>
	/// Starts at 0 and goes on at 2, so a new member must not take 1.
	/// </summary>
	E_EXCHANGE_LIST = 0,
	E_EXCHANGE_ORDER_LIST = 2,
	E_EXCHANGE_LIST_FRAME = 3,
	E_ORDER_FRAME = 4,
	E_EXCHANGE_LIST_ONE = 5,
	E_EXCHANGE_PICTURE = 6,
	E_ICON_BG = 7,
	E_ICON = 8,
	E_EXCHANGE_LIST_TWO = 9,
	E_TOPSHADE = 10,
	E_BLAKWSHADE = 11,
	E_ORDER_TIPS = 12,
	E_ORDER_TIPS_HINT = 13,
	E_ORDER_LIST_ONE = 14,
	E_ORDER_LIST_INFO = 15,
	E_CANCLE_BUTTON = 16,
	E_EXCHANGE_INFO = 17,
	E_EXCHANGE_ICON_BG = 18,
	TIPS = 19,
	E_PHONE_LABEL = 20,
	E_PHONE_BG = 21,
	E_PHONE_RIGHT = 22,
	E_ACOUNT_LABLE = 23,
	E_ACOUNT_BG = 24,
	E_ACOUNT_RIGHT = 25,
	E_NAME_LABLE = 26,
	E_NAME_BG = 27,
	E_COMMIT_ORDER = 28,
}

// RewardOnLineGUI / RewardSevenDayGUI 布局
public enum RectName
{
	/// <summary>
	/// RectName takes 0 to 29 and ImageName goes on from 30 to 37 for the same windows. A new rect
	/// id of 30 would clash with Rich_DL_Img_OLR_Flag2.
	/// </summary>
	Rich_DL_Rect_OLeveryX = 0,
	Rich_DL_Rect_OLScroll = 1,
	Rich_DL_Rect_OLbg = 2,
	Rich_DL_OnLineFlag = 3,
	Rich_DL_Rect_OLTime = 4,
	Rich_DL_Rect_OFFeveryX = 5,
	Rich_DL_Rect_OFFScroll = 6,
	Rich_DL_Rect_OFFbg = 7,
	Rich_DL_OffRwdFlag = 8,
	Rich_DL_Rect_OFFTime = 9,
	Rich_DL_Rect_OLbg2 = 10,
	Rich_DL_Rect_OLBugle = 11,
	Rich_DL_Rect_OLTitle = 12,
	Rich_DL_Rect_OFFbg2 = 13,
	Rich_DL_Rect_OFFBugle = 14,
	Rich_DL_Rect_OFFTitle = 15,
	Rich_DL_Rect_OLBtn = 16,
	Rich_DL_Rect_OFFBtn = 17,
	Rich_DL_Rect_SDScroll = 18,
	Rich_DL_Rect_SDEveryY = 19,
	Rich_DL_Rect_SDDays = 20,
	Rich_DL_Rect_SDTitle = 21,
	Rich_DL_Rect_SDbg = 22,
	Rich_DL_RECT_SDIcon = 23,
	Rich_DL_Rect_SDNum = 24,
	Rich_DL_Rect_SDBtn = 25,
	Rich_DL_Rect_SDDes = 26,
	Rich_DL_WinMR = 27,
	Rich_DL_Rect_SDeveryX = 28,
	Rich_DL_Rect_SDTitleBugle = 29,
}

// RewardOnLineGUI / RewardSevenDayGUI 图片
public enum ImageName
{
	/// <summary>
	/// Goes on from RectName's numbering at 30 rather than starting again at 0.
	/// </summary>
	Rich_DL_Img_OLR_Flag2 = 30,
	Rich_DL_Img_OLR_Flag = 31,
	Rich_DL_Img_OLR_Flag3 = 32,
	Common_Img_Boder4 = 33,
	Rich_DL_Img_OaiLeft = 34,
	Common_Img_Boder = 35,
	Rich_DL_Img_SDDay = 36,
	Rich_DL_Img_SDSwallow = 37,
}

// ArenaInspireGUI 布局
public enum EnumOther
{
	/// <summary>
	/// Member names don't follow their values: img_7 is 2, img_3 is 10, and img_15 to img_18 come
	/// last at 51 to 54. Use the member, never a number read from its name.
	/// </summary>
	bg = 0,
	logo = 1,
	img_7 = 2,
	img_8 = 3,
	img_9 = 4,
	img_10 = 5,
	img_11 = 6,
	img_12 = 7,
	img_13 = 8,
	img_14 = 9,
	img_3 = 10,
	img_4 = 11,
	img_5 = 12,
	img_6 = 13,
	img_19 = 14,
	img_20 = 15,
	img_21 = 16,
	img_22 = 17,
	img_23 = 18,
	img_24 = 19,
	img_25 = 20,
	img_26 = 21,
	img_27 = 22,
	img_29 = 23,
	img_31 = 24,
	img_32 = 25,
	img_30 = 26,
	img_33 = 27,
	img_34 = 28,
	img_35 = 29,
	img_36 = 30,
	img_37 = 31,
	img_38 = 32,
	img_39 = 33,
	img_40 = 34,
	img_41 = 35,
	img_42 = 36,
	img_43 = 37,
	img_44 = 38,
	img_45 = 39,
	img_46 = 40,
	img_47 = 41,
	img_48 = 42,
	img_49 = 43,
	img_50 = 44,
	img_51 = 45,
	img_52 = 46,
	img_53 = 47,
	img_54 = 48,
	img_55 = 49,
	img_56 = 50,
	img_15 = 51,
	img_16 = 52,
	img_17 = 53,
	img_18 = 54,
	close = 55,
}

// UserLoginGUI 布局与按钮事件
public enum UserLoginGUIDefine
{
	/// <summary>
	/// Lowercase and capitalised names are separate ids: btn_SHOWLIST is 8 while Btn_SHOWLIST is 0,
	/// and btn_REGISTER 15 sits next to Btn_REGISTER 16.
	/// </summary>
	Btn_SHOWLIST = 0,
	lbl_USERNAME = 1,
	lbl_PASSWORD = 2,
	lbl_USERTTITLE = 3,
	tf_USERNAME = 4,
	lbl_PASSWORDBG = 5,
	lbl_PASSWORDTITLE = 6,
	tf_PASSWORD = 7,
	btn_SHOWLIST = 8,
	CHOSE_BOX = 9,
	CHOSE_CIRCLE = 10,
	CHOSE_CIRCLE_SELECT = 11,
	lbl_CHOSE_TITLE = 12,
	btn_CHOSE_EVENT = 13,
	Btn_CHOSE_EVENT = 14,
	btn_REGISTER = 15,
	Btn_REGISTER = 16,
	btn_LOGIN = 17,
	Btn_LOGIN = 18,
	btn_QUICK = 19,
	Btn_QUICK = 20,
	btn_SETTING = 21,
	Btn_SETTING = 22,
	MOVE_BAR_POS = 23,
	BTN_LOGINACCOUNT_DI = 24,
	ACCOUNT_LABEL = 25,
	ACCOUNT_DELETE = 26,
	MOVE_BAR_UNPOS = 27,
}

// UserRegisterGUI 布局与按钮事件
public enum UserRegisterGUIDefine
{
	/// <summary>
	/// Runs from 0 to 23 with no gaps. btn_ok 22 and Btn_OK 23 are two separate entries.
	/// </summary>
	addCloseGUIBtn = 0,
	secondBG = 1,
	titleImg = 2,
	lbl_TITLE = 3,
	lbl_USERNAMETITLE = 4,
	lbl_USER = 5,
	lbl_USERNAME = 6,
	tf_USERNAME = 7,
	usernameFile = 8,
	chooseImgTrue = 9,
	wrongPWDImg = 10,
	lbl_PASSWORD = 11,
	lbl_PASSWORD1 = 12,
	tf_PASSWORD1 = 13,
	password1File = 14,
	lbl_PASSWORD2TITLE = 15,
	lbl_PASSWORD2 = 16,
	tf_PASSWORD2 = 17,
	password2File = 18,
	registLabel = 19,
	protocalLabel = 20,
	btn_PROTOCAL = 21,
	btn_ok = 22,
	Btn_OK = 23,
}

// FubenInfoGUI 布局
public enum FubenInfoRect
{
	/// <summary>
	/// Award1 and Award2 take 0 and 1, and the ids run to 29 with no gaps.
	/// </summary>
	FubenInfoRect_Award1 = 0,
	FubenInfoRect_Award2 = 1,
	FubenInfoRect_CompleteNeedName1 = 2,
	FubenInfoRect_CompleteNeedName2 = 3,
	FubenInfoRect_CompleteNeedName3 = 4,
	FubenInfoRect_CompleteNeedStar1 = 5,
	FubenInfoRect_CompleteNeedStar2 = 6,
	FubenInfoRect_CompleteNeedStar3 = 7,
	FubenInfoRect_BGWhite = 8,
	FubenInfoRect_BGInfo = 9,
	FubenInfoRect_Out = 10,
	FubenInfoRect_Award = 11,
	FubenInfoRect_Award1Bg = 12,
	FubenInfoRect_Award2Bg = 13,
	FubenInfoRect_AwardName = 14,
	FubenInfoRect_FirstAwardName = 15,
	FubenInfoRect_AwardLeft = 16,
	FubenInfoRect_AwardRight = 17,
	FubenInfoRect_TimesLab = 18,
	FubenInfoRect_IntoFuben = 19,
	FubenInfoRect_TeamFuben = 20,
	FubenInfoRect_ResultName = 21,
	FubenInfoRect_FightingLab = 22,
	FubenInfoRect_DifficultyLab = 23,
	FubenInfoRect_TimeLab = 24,
	FubenInfoRect_TongguanLab = 25,
	FubenInfoRect_HaoliLab = 26,
	FubenInfoRect_Target = 27,
	FubenInfoRect_FirstAward = 28,
	FubenInfoRect_Yilingqu = 29,
}

// WeeklySaleGUI 布局
public enum EnumWeeklySale
{
	/// <summary>
	/// Runs from 0 to 13 with no gaps.
	/// </summary>
	RewardBG = 0,
	SliderView = 1,
	RewardIcon = 2,
	RewardDesc = 3,
	RewardBtn = 4,
	RewardDia = 5,
	RewardBackGround = 6,
	Background = 7,
	TimeBG = 8,
	TimeIcon = 9,
	TimeDesc = 10,
	BuyBtn = 11,
	DescBoard = 12,
	ResetTime = 13,
}

// PropsDropInfoGUI 布局
public enum PropsDropIndex
{
	/// <summary>
	/// Runs from 0 to 20 with no gaps; the ICON_ members fill 7 to 19 one after another.
	/// </summary>
	SLIDER_AREA = 0,
	ITEM_AREA = 1,
	BG = 2,
	TITLE_BG = 3,
	TITLE_TEXT = 4,
	SLIDER_BG = 5,
	SELECT_BUTTON = 6,
	ICON = 7,
	ICON_FUBEN = 8,
	ICON_JISHOU = 9,
	ICON_NPC = 10,
	ICON_SHANGDIAN = 11,
	ICON_YEWAI = 12,
	ICON_YUNYINGHUODONG = 13,
	ICON_WANFA = 14,
	ICON_KUAFU = 15,
	ICON_GONGHUI = 16,
	ICON_ZHENYING = 17,
	ICON_VIPDes = 18,
	ICON_OTHER = 19,
	PROPS_NAME = 20,
}

// AthleticsCreateTeamGUI / AthleticsCalcGUI 布局
public enum ENUM_VIEWSPRITE
{
	/// <summary>
	/// These five enums share one run of ids: ENUM_VIEWSPRITE takes 0 to 11, then ENUM_LABEL,
	/// ENUM_BUTTON, ENUM_TEXTFEILD and ENUM_ARENA_PROP each start where the one before ends, up to
	/// 38. A member added to any of them needs a value above 38.
	/// </summary>
	left_title = 0,
	right_title = 1,
	background = 2,
	left_img = 3,
	right_img = 4,
	image_win = 5,
	image_lose = 6,
	bar_up = 7,
	tongqian = 8,
	bar_up2 = 9,
	bg = 10,
	bg4 = 11,
}

// AthleticsCreateTeamGUI / AthleticsCalcGUI 布局
public enum ENUM_LABEL
{
	/// <summary>
	/// Starts at 12, right after ENUM_VIEWSPRITE's 11. tongqian here is 24, a different id from
	/// ENUM_VIEWSPRITE.tongqian, which is 8.
	/// </summary>
	teamValue1 = 12,
	teamValue2 = 13,
	cellHeader1 = 14,
	cellTitle4 = 15,
	cellTitle5 = 16,
	cellHeader2 = 17,
	cellTitle7 = 18,
	cellTitle8 = 19,
	reward = 20,
	Name1 = 21,
	Value4 = 22,
	Value3 = 23,
	tongqian = 24,
	Name2 = 25,
	Value6 = 26,
	Value5 = 27,
	title = 28,
	cost = 29,
}

// AthleticsCreateTeamGUI / AthleticsCalcGUI 布局
public enum ENUM_BUTTON
{
	/// <summary>
	/// Values don't follow the names: bt_6 is 30, bt_1 is 31 and bt_2 is 32.
	/// </summary>
	bt_6 = 30,
	bt_1 = 31,
	bt_2 = 32,
}

// AthleticsCreateTeamGUI / AthleticsCalcGUI 布局
public enum ENUM_TEXTFEILD
{
	inputBox = 33,
}

// AthleticsCreateTeamGUI / AthleticsCalcGUI 布局
public enum ENUM_ARENA_PROP
{
	/// <summary>
	/// Ends the shared run at 38.
	/// </summary>
	TD_HEIGHT = 34,
	left_group = 35,
	right_group = 36,
	icon1 = 37,
	icon2 = 38,
}

// WareHouseGUI 布局
public enum EnumWareHouseGUI
{
	/// <summary>
	/// Runs from 0 to 9 with no gaps.
	/// </summary>
	Slider = 0,
	FrameHighlight = 1,
	FirstFrame = 2,
	FirstNum = 3,
	ScrollViewSlider = 4,
	SmallTitle = 5,
	Decoration = 6,
	TopShadow = 7,
	EndShadow = 8,
	Arrange = 9,
}

// FirstChargeGUI 布局 (3,4,5,6,11,17,23 are used literally)
public enum NormalWindow
{
	/// <summary>
	/// Skips 3 to 6, so TITLE_LABEL is 7 and BTN_OK is 8. The literal 11, 17 and 23 also lie
	/// outside these members.
	/// </summary>
	CLOSE = 0,
	BG2 = 1,
	TITLE = 2,
	TITLE_LABEL = 7,
	BTN_OK = 8,
}

// TiLiMainGUI / TowerFightingPromptGUI 布局 (TiLiMainGUI's literal ids skipped)
public enum EnumGUITextureType
{
	/// <summary>
	/// Only nine values are named here: 0, 6 to 8 and 21 to 25. Everything between them has no
	/// member.
	/// </summary>
	Baoji = 0,
	Baoji5 = 6,
	Baoji10 = 7,
	BackgroundLine = 8,
	TopLine = 21,
	BottomLine = 22,
	Title = 23,
	InfoLabel = 24,
	InfoLabelSingle = 25,
}

// GetPropMoneySpecialGUI 布局
public enum ImageType
{
	/// <summary>
	/// ImageType takes 0 to 3 and WidgetKind goes on at 4, so the two enums together cover 0 to 4
	/// with no overlap.
	/// </summary>
	GetPropMoneySpecialGUI_bg_light = 0,
	GetPropMoneySpecialGUI_prop_bg = 1,
	GetPropMoneySpecialGUI_tips_bg = 2,
	GetPropMoneySpecialGUI_prop = 3,
}

// GetPropMoneySpecialGUI 布局
public enum WidgetKind
{
	GetPropMoneySpecialGUI_prop_name = 4,
}

// GuideGUI 布局 (MoveUIGuideStep); the literal ids of GuideGUI skipped
public enum UI_GUIDE_IMG
{
	/// <summary>
	/// UI_GUIDE_IMG holds 0, 1 and 8, and UI_GUIDE_RECT holds 9 and 11. Neither enum uses 10.
	/// </summary>
	IMG_RECT_BG = 0,
	IMG_RECT_TAG_BG = 1,
	IMG_HAND = 8,
}

// GuideGUI 布局 (MoveUIGuideStep)
public enum UI_GUIDE_RECT
{
	RECT_HAND = 9,
	RECT_BTN_CANCEL = 11,
}

// FullScreenGUI 布局 (its literal ids skipped)
public enum FullScreenRect
{
	/// <summary>
	/// Only 0 and 2 are named, so 1 is left free.
	/// </summary>
	FullScreenRect_Title = 0,
	FullScreenRect_Back = 2,
}

// FullScreenGUI 图片 (GUIManager)
public enum WindowImageType
{
	moneyback = 14,
}

// SelectPetSkillGUI 图片 (its literal ids skipped)
public enum PackageImageType
{
	PACKAGE_IMG_NO_EQUIPMENT = 0,
}

// KuaFuEntranceGUI / LuckyLogGUI 布局 (10,11 are used literally)
public class RectID
{
	/// <summary>
	/// RectID takes 0 to 26 but skips 10 and 11, and ImageID goes on from 27 to 37. As const int
	/// fields they index guiRes.rects and images without a cast.
	/// </summary>
	public const int rectPlayEntrance = 0;
	public const int rectReturnButton = 1;
	public const int rectBannerBg = 2;
	public const int rectTopBg = 3;
	public const int rectWindowTitle = 4;
	public const int rectWindowTitleText = 5;
	public const int rectCurSelectInfoBG = 6;
	public const int rectInfoText = 7;
	public const int rectRewardText = 8;
	public const int rectRewardIcon = 9;
	public const int rectRewardIconBG = 12;
	public const int rectPlayEntranceBG = 13;
	public const int rectNoOpenTip = 14;
	public const int rectTextBg = 15;
	public const int rectTopShade = 16;
	public const int rectGoldLineBottom = 17;
	public const int rectBg = 18;
	public const int rectTitleBg = 19;
	public const int rectTitleText = 20;
	public const int rectAllAttrBg = 21;
	public const int rectList = 22;
	public const int rectOneItemBg = 23;
	public const int rectTime = 24;
	public const int rectInfo = 25;
	public const int rectFrame = 26;
}

// KuaFuEntranceGUI / LuckyLogGUI 图片
public class ImageID
{
	/// <summary>
	/// Begins at 27, one past rectFrame.
	/// </summary>
	public const int imageBannerBg = 27;
	public const int imageTopBg = 28;
	public const int imageWindowTitle = 29;
	public const int imageCurSelectInfoBG = 30;
	public const int imagePlayEntranceBG = 31;
	public const int imageTopShade = 32;
	public const int imageGoldLineBottom = 33;
	public const int imageBg = 34;
	public const int imageTitleBg = 35;
	public const int imageAllAttrBg = 36;
	public const int imageFrame = 37;
}

namespace ui
{
	// PetIllustratedGUI 布局 (14 is used literally)
	public enum pi
	{
		/// <summary>
		/// Runs from 0 to 65 and skips only 14, so reviewNameBg2 is 15.
		/// </summary>
		slideVisible = 0,
		skillsVisible = 1,
		modelShow = 2,
		slideItemBackgroundBrown = 3,
		btnClose = 4,
		titleTxt = 5,
		normalPropsIconBlack = 6,
		modelBg = 7,
		reviewNameBg = 8,
		nameTxtBlack = 9,
		skillsTitleTxt = 10,
		skillBorder = 11,
		normalNameTxtBlack = 12,
		normalTitleTxt = 13,
		reviewNameBg2 = 15,
		modelTitleTxt = 16,
		attributesBoard = 17,
		normalNameTxt1 = 18,
		normalNameTxt2 = 19,
		normalNameTxt3 = 20,
		normalNameTxt4 = 21,
		normalNameTxt5 = 22,
		normalTxt1_1 = 23,
		normalTxt2_1 = 24,
		normalTxt3_1 = 25,
		normalTxt4_1 = 26,
		normalTxt5_1 = 27,
		attributesBoard2 = 28,
		modelTeatxt1 = 29,
		modelTeatxt2 = 30,
		modelTeatxt3 = 31,
		modelTeatxt4 = 32,
		modelTeatxt5 = 33,
		modelText1_2 = 34,
		modelText2_2 = 35,
		modelText3_2 = 36,
		modelText4_2 = 37,
		modelText5_2 = 38,
		normalPropsIconBlack2 = 39,
		normalText1 = 40,
		normalText2 = 41,
		normalText3 = 42,
		normalText4 = 43,
		normalText5 = 44,
		normalText6 = 45,
		normalText7 = 46,
		normalText8 = 47,
		normalText9 = 48,
		normalText10 = 49,
		modelText1 = 50,
		modelText2 = 51,
		modelText3 = 52,
		modelText4 = 53,
		modelText5 = 54,
		modelText6 = 55,
		modelText7 = 56,
		modelText8 = 57,
		modelText9 = 58,
		modelText10 = 59,
		btnModelGetAway = 60,
		btnNormalGetAway = 61,
		skillItemBlack = 62,
		skillsItemBg = 63,
		slideItemBackgroundBlue = 64,
		selectFrame = 65,
	}
}
