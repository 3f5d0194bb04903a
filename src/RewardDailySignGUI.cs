/*
 * Draws a monthly sign-in calendar and two reward strips as an immediate-mode Unity GUI panel: one
 * strip for consecutive-login rewards and one for cumulative sign-in rewards. Init builds every
 * layout rectangle once from the GUIResource. Draw then renders each frame from the static state
 * on DailyLoginManager and turns clicks into numeric event codes passed to GUIEvent. GUIEvent maps
 * each code to a call on Control.dailyLoginManager or to a child window that lists rewards or
 * shows the rules text. Init must run before SetGUIResourceList, Open or Draw, and Close releases
 * the resource so that later draws do nothing.
 */
using System;
using UnityEngine;

public class RewardDailySignGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private GuiData mainGUIdata;

	private Texture2D texCanGet;

	private Texture2D texAlreadyGet;

	private Texture2D texCannotGet;

	private Texture2D texCanSign;

	private Texture2D texSelect;

	/// <summary>
	/// Rules text shown by the explanation window. Init picks one of two versions depending on
	/// FightGUI.isNeedShowVIP.
	/// </summary>
	private string strTips = string.Empty;

	/// <summary>
	/// One entry per cell of the 6×7 calendar grid, 42 cells in all; a day is placed at the cell
	/// numbered iFirstDayWeek plus its zero-based day index.
	/// </summary>
	private Rect[] rectAllDays;

	private Rect[] rectAllDayRewards;

	private Rect[] rectAllDayNames;

	private Rect[] rectMonthReward;

	private Rect[] rectMonthNum;

	private Rect[] rectMonthBG;

	private Rect[] rectDayReward;

	private Rect[] rectDayNum;

	private Rect[] rectDayBG;

	/// <summary>
	/// Day of the month currently highlighted, counted from 1. A value of 0 means nothing is chosen
	/// yet, and ShowArea then defaults it to the current day.
	/// </summary>
	private int iSelectSginDay;

	private int iSelectDayRewardDay;

	private int iSelectMonthRewardDay;

	/// <summary>
	/// Reward list of whatever was clicked last, whether a calendar day, a consecutive-login slot
	/// or a cumulative slot. GUIEvent reads it when opening the reward viewer, so each click
	/// overwrites the previous choice.
	/// </summary>
	private Reward[] aSelectRewards;

	private string strSelectRewardDes = string.Empty;

	/// <summary>
	/// A null main GuiData is replaced with an empty instance, so mainGUIdata is never null after
	/// construction.
	/// </summary>
	public RewardDailySignGUI(GuiData main)
	{
		this.mainGUIdata = main;
		if (this.mainGUIdata == null)
		{
			this.mainGUIdata = new GuiData();
		}
	}

	/// <summary>
	/// guiRes is created in Init, so this registers null if it is called before Init.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		// gdata starts hidden; Open only flips isShow, so Init must have built gdata first.
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_RewardDailySignGUI;
		this.guiRes = new GUIResource("RewardDailySignGUI");
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.texAlreadyGet = this.guiRes.images[32];
		this.texCanGet = this.guiRes.images[37];
		this.texCannotGet = this.guiRes.images[39];
		this.texCanSign = this.guiRes.images[27];
		this.texSelect = this.guiRes.images[24];
		if (FightGUI.isNeedShowVIP)
		{
			this.strTips = S._("1.点击具体日期即可对该日期进行签到或补签；\n2.签到总天数到达一定天数时，可领取丰厚奖励；\n3.在有奖励图标的日期签到，可以获得签到礼包；\n4.每月可免费补签1次，提升VIP等级可增加补签次数；\n5.当月签到只能当月领取，进入下一个月时，签到记录将清空；\n6.连续5天登陆，每天都能领取登陆奖励。");
		}
		else
		{
			this.strTips = S._("1.点击具体日期即可对该日期进行签到或补签；\n2.签到总天数到达一定天数时，可领取丰厚奖励；\n3.在有奖励图标的日期签到，可以获得签到礼包；\n4.每月可免费补签1次,补签次数计入当月累计签到次数；\n5.当月签到只能当月领取，进入下一个月时，签到记录将清空；\n6.连续5天登陆，每天都能领取登陆奖励。");
		}
		// The calendar grid has 42 cells, 6 rows of 7 columns, enough for a month starting late in
		// the week.
		this.rectAllDays = new Rect[42];
		this.rectAllDayNames = new Rect[42];
		this.rectAllDayRewards = new Rect[42];
		// Each cell is offset from a base rectangle by whole multiples of the size of rects[33].
		// Example: i = 9 gives column 9 % 7 = 2 and row (9 - 2) / 7 = 1, so the cell sits two
		// widths right and one height down.
		for (int i = 0; i < this.rectAllDays.Length; i++)
		{
			float cellX = (i % 7) * this.guiRes.rects[33].width;
			float cellY = ((i - i % 7) / 7) * this.guiRes.rects[33].height;
			this.rectAllDays[i] = new Rect(this.guiRes.rects[95].x + cellX, this.guiRes.rects[95].y + cellY, this.guiRes.rects[95].width, this.guiRes.rects[95].height);
			this.rectAllDayNames[i] = new Rect(this.guiRes.rects[36].x + cellX, this.guiRes.rects[36].y + cellY, this.guiRes.rects[36].width, this.guiRes.rects[36].height);
			this.rectAllDayRewards[i] = new Rect(this.guiRes.rects[40].x + cellX, this.guiRes.rects[40].y + cellY, this.guiRes.rects[40].width, this.guiRes.rects[40].height);
		}
		this.rectMonthReward = new Rect[5];
		this.rectMonthNum = new Rect[5];
		this.rectMonthBG = new Rect[5];
		// Five cumulative-reward slots laid out in one row, each shifted right by the width of
		// rects[162].
		for (int j = 0; j < this.rectMonthReward.Length; j++)
		{
			float slotX = j * this.guiRes.rects[162].width;
			this.rectMonthReward[j] = new Rect(this.guiRes.rects[38].x + slotX, this.guiRes.rects[38].y, this.guiRes.rects[38].width, this.guiRes.rects[38].height);
			this.rectMonthNum[j] = new Rect(this.guiRes.rects[35].x + slotX, this.guiRes.rects[35].y, this.guiRes.rects[35].width, this.guiRes.rects[35].height);
			this.rectMonthBG[j] = new Rect(this.guiRes.rects[1].x + slotX, this.guiRes.rects[1].y, this.guiRes.rects[1].width, this.guiRes.rects[1].height);
		}
		this.rectDayReward = new Rect[5];
		this.rectDayNum = new Rect[5];
		this.rectDayBG = new Rect[5];
		// Five consecutive-login slots, shifted right by the width of rects[163], mirroring the
		// cumulative row.
		for (int k = 0; k < this.rectDayReward.Length; k++)
		{
			float slotX = k * this.guiRes.rects[163].width;
			this.rectDayReward[k] = new Rect(this.guiRes.rects[37].x + slotX, this.guiRes.rects[37].y, this.guiRes.rects[37].width, this.guiRes.rects[37].height);
			this.rectDayNum[k] = new Rect(this.guiRes.rects[126].x + slotX, this.guiRes.rects[126].y, this.guiRes.rects[126].width, this.guiRes.rects[126].height);
			this.rectDayBG[k] = new Rect(this.guiRes.rects[8].x + slotX, this.guiRes.rects[8].y, this.guiRes.rects[8].width, this.guiRes.rects[8].height);
		}
		// Copies the make-up sign allowance granted by the VIP permission into the shared static
		// on DailyLoginManager; when no permission entry exists, the existing value is kept.
		VIPPermission permissonBuyEnum = Control.vipManager.GetPermissonBuyEnum(EnumPermission.BuQianTotalCount);
		if (permissonBuyEnum != null)
		{
			DailyLoginManager.iTotalBuQian = permissonBuyEnum.iTotalCount;
		}
	}

	/// <summary>
	/// Releases the resource and drops gdata; Draw checks gdata for null, so a closed panel simply
	/// stops drawing.
	/// </summary>
	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
	}

	public void Open()
	{
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.Free();
	}

	public void Action()
	{
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			this.ShowArea();
		}
	}

	/// <summary>
	/// Draws the whole panel in three parts: the calendar with its sign button, then the
	/// consecutive-login strip and its claim button, then the cumulative strip and its claim
	/// button. Each part reads DailyLoginManager statics directly, so the panel shows the latest
	/// state on every frame.
	/// </summary>
	private void ShowArea()
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[14], this.guiRes.images[14], 80);
		GUI.DrawTexture(this.guiRes.rects[10], this.guiRes.images[10]);
		// Weekday headers run Sunday through Saturday, so column 0 is Sunday and column 6 is
		// Saturday.
		GUI.Label(this.guiRes.rects[88], S._("日"), CommonText.str20middleStyles[12]);
		GUI.Label(this.guiRes.rects[89], S._("一"), CommonText.str20middleStyles[12]);
		GUI.Label(this.guiRes.rects[90], S._("二"), CommonText.str20middleStyles[12]);
		GUI.Label(this.guiRes.rects[91], S._("三"), CommonText.str20middleStyles[12]);
		GUI.Label(this.guiRes.rects[92], S._("四"), CommonText.str20middleStyles[12]);
		GUI.Label(this.guiRes.rects[93], S._("五"), CommonText.str20middleStyles[12]);
		GUI.Label(this.guiRes.rects[94], S._("六"), CommonText.str20middleStyles[12]);
		// On the first frame no day is chosen yet, so today becomes the highlighted day.
		if (this.iSelectSginDay == 0)
		{
			this.iSelectSginDay = DailyLoginManager.iCurDay;
		}
		if (DailyLoginManager.aLoginDays != null)
		{
			// Entry i holds day i + 1: the highlight compares against i + 1, and selection
			// indexing below uses iSelectSginDay - 1.
			for (int i = 0; i < DailyLoginManager.iMonthDayCount; i++)
			{
				// Example: a month whose first day falls in column 3 (Wednesday) puts day 1 in
				// cell 3 and day 31 in cell 33. iFirstDayWeek plus iMonthDayCount must stay at or
				// below 42.
				int cellIndex = DailyLoginManager.iFirstDayWeek + i;
				if (DailyLoginManager.aLoginDays[i].iDay == DailyLoginManager.iCurDay)
				{
					GUI.DrawTexture(this.rectAllDays[cellIndex], this.texCanSign);
				}
				string dayText = string.Empty + (i + 1);
				// Cells in the first and last columns, Sunday and Saturday, use a different text
				// style from weekdays.
				if (cellIndex % 7 == 0 || cellIndex % 7 == 6)
				{
					MyGUI.Label(this.rectAllDays[cellIndex], dayText, CommonText.str20middleStyles[7]);
				}
				else
				{
					MyGUI.Label(this.rectAllDays[cellIndex], dayText, CommonText.str20middleStyles[10]);
				}
				if (this.iSelectSginDay == i + 1)
				{
					GUI.DrawTexture(this.rectAllDays[cellIndex], this.texSelect);
				}
				// The transparent button covers the whole cell. Clicking any day selects it;
				// clicking a special day also opens its reward list through event 3.
				if (GUI.Button(this.rectAllDays[cellIndex], string.Empty, CommonStyle.rectEmptyButtonStyle))
				{
					this.iSelectSginDay = DailyLoginManager.aLoginDays[i].iDay;
					this.aSelectRewards = DailyLoginManager.aLoginDays[i].aRewards;
					this.strSelectRewardDes = DailyLoginManager.aLoginDays[i].strSpecialDay;
					if (DailyLoginManager.aLoginDays[i].isSpecialDay)
					{
						this.GUIEvent(3);
					}
				}
				string specialDayName = string.Empty;
				if (DailyLoginManager.aLoginDays[i].isSpecialDay)
				{
					// The icon comes from the last reward in the day's list. Without one, the
					// generic texCanGet image is used instead.
					bool hasIcon = false;
					Texture2D icon = null;
					if (DailyLoginManager.aLoginDays[i].aRewards != null && DailyLoginManager.aLoginDays[i].aRewards.Length > 0)
					{
						int lastIndex = DailyLoginManager.aLoginDays[i].aRewards.Length - 1;
						if (DailyLoginManager.aLoginDays[i].aRewards[lastIndex] != null && icon == null && !hasIcon)
						{
							icon = Resource.GetIcon(DailyLoginManager.aLoginDays[i].aRewards[lastIndex].strIcon);
							hasIcon = true;
						}
					}
					// Unsigned special days are drawn through DrawShockTexture and signed ones
					// with plain DrawTexture, so only the rewards still open stand out.
					if (!hasIcon)
					{
						if (DailyLoginManager.aLoginDays[i].isSign)
						{
							GUI.DrawTexture(this.rectAllDayRewards[cellIndex], this.texCanGet);
						}
						else
						{
							Graphics.DrawShockTexture(this.rectAllDayRewards[cellIndex], this.texCanGet, 1.5f, 10f);
						}
					}
					else if (DailyLoginManager.aLoginDays[i].isSign)
					{
						GUI.DrawTexture(this.rectAllDayRewards[cellIndex], icon);
					}
					else
					{
						Graphics.DrawShockTexture(this.rectAllDayRewards[cellIndex], icon, 1.5f, 10f);
					}
					if (DailyLoginManager.aLoginDays[i].isSign)
					{
						GUI.DrawTexture(this.rectAllDays[cellIndex], this.guiRes.images[25]);
					}
					specialDayName = DailyLoginManager.aLoginDays[i].strSpecialDay;
					// Long names are cut to four characters plus a dot. Example: a six-character
					// name becomes its first four characters followed by ".".
					if (specialDayName.Length > 4)
					{
						specialDayName = specialDayName.Substring(0, 4);
						specialDayName += ".";
					}
					MyGUI.Label(this.rectAllDayNames[cellIndex], specialDayName, CommonText.str14middleStyles[0]);
				}
				else if (DailyLoginManager.aLoginDays[i].isSign)
				{
					GUI.DrawTexture(this.rectAllDays[cellIndex], this.guiRes.images[25]);
				}
			}
			// Remaining make-up signs are clamped at zero. Example: a total of 1 with 2 already
			// used gives -1, which is shown and treated as 0.
			int remainingBuQian = DailyLoginManager.iTotalBuQian - DailyLoginManager.iAlreadyBuQian;
			if (remainingBuQian < 0)
			{
				remainingBuQian = 0;
			}
			GUI.Label(this.guiRes.rects[148], string.Format(S._("本月累计签到<color={0}>{1}</color>天，剩余补签<color={2}>{3}</color>次，签到天数越多奖励越丰厚哦！"), CommonText.strTextColors[1], DailyLoginManager.iTotalSignDays, CommonText.strTextColors[7], remainingBuQian), CommonText.str16leftStyles[0]);
			// The button under the calendar depends on the selected day. For today it shows either
			// a plain sign button or a greyed "signed" label. For an earlier day it can offer a
			// make-up sign. For a later day it always stays greyed.
			if (this.iSelectSginDay == DailyLoginManager.iCurDay)
			{
				if (DailyLoginManager.aLoginDays[this.iSelectSginDay - 1].isSign)
				{
					Graphics.DrawGrayTexture(this.guiRes.rects[12], CommonStyle.buttonStyle.normal.background);
					MyGUI.Label(this.guiRes.rects[12], S._("已签到"), CommonText.str24middleStyles[10]);
				}
				else if (MyGUI.Button(this.guiRes.rects[12], S._("签到"), CommonStyle.buttonStyle))
				{
					this.GUIEvent(2);
				}
			}
			else if (this.iSelectSginDay < DailyLoginManager.iCurDay)
			{
				// An earlier day that is unsigned and has isCanBuQian false gets no button at all.
				if (DailyLoginManager.aLoginDays[this.iSelectSginDay - 1].isSign)
				{
					Graphics.DrawGrayTexture(this.guiRes.rects[12], CommonStyle.buttonStyle.normal.background);
					MyGUI.Label(this.guiRes.rects[12], S._("已签到"), CommonText.str24middleStyles[10]);
				}
				else if (DailyLoginManager.aLoginDays[this.iSelectSginDay - 1].isCanBuQian)
				{
					// With no make-up signs left, the button is drawn greyed, but an invisible
					// button over it still catches clicks so it can show a message. That message
					// mentions VIP only when FightGUI.isNeedShowVIP is set.
					if (remainingBuQian == 0)
					{
						Graphics.DrawGrayTexture(this.guiRes.rects[12], CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(this.guiRes.rects[12], S._("补签"), CommonText.str24middleStyles[10]);
						if (MyGUI.Button(this.guiRes.rects[12], string.Empty, GUIStyle.none))
						{
							if (FightGUI.isNeedShowVIP)
							{
								Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("本月补签次数已用完，提升VIP可以增加补签次数！"), CommonText.textColors[7]));
							}
							else
							{
								Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("本月补签次数已用完！"), CommonText.textColors[7]));
							}
						}
					}
					else if (MyGUI.Button(this.guiRes.rects[12], S._("补签"), CommonStyle.buttonStyle))
					{
						this.GUIEvent(1);
					}
				}
			}
			else
			{
				Graphics.DrawGrayTexture(this.guiRes.rects[12], CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(this.guiRes.rects[12], S._("签到"), CommonText.str24middleStyles[10]);
			}
		}
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[15], this.guiRes.images[14], 50);
		GUI.DrawTexture(this.guiRes.rects[63], this.guiRes.images[63]);
		GUI.DrawTexture(this.guiRes.rects[21], this.guiRes.images[21]);
		// Set when any shown consecutive-login slot has iFlag 1; it decides whether the claim
		// button below is live or greyed.
		bool hasClaimableDaily = false;
		if (DailyLoginManager.aDailyLoginRewards != null)
		{
			// At most five entries are shown. Entries past the fifth are never drawn, and slots
			// beyond the array length stay empty.
			for (int j = 0; j < this.rectDayReward.Length; j++)
			{
				if (j <= DailyLoginManager.aDailyLoginRewards.Length - 1)
				{
					GUI.DrawTexture(this.rectDayBG[j], this.guiRes.images[8]);
					int iLoginDays = DailyLoginManager.aDailyLoginRewards[j].iLoginDays;
					bool hasIcon = false;
					int iconQuality = 1;
					Texture2D icon = null;
					if (DailyLoginManager.aDailyLoginRewards[j].aRewards != null && DailyLoginManager.aDailyLoginRewards[j].aRewards.Length > 0)
					{
						int lastIndex = DailyLoginManager.aDailyLoginRewards[j].aRewards.Length - 1;
						if (DailyLoginManager.aDailyLoginRewards[j].aRewards[lastIndex] != null && icon == null && !hasIcon)
						{
							icon = Resource.GetIcon(DailyLoginManager.aDailyLoginRewards[j].aRewards[lastIndex].strIcon);
							iconQuality = DailyLoginManager.aDailyLoginRewards[j].aRewards[lastIndex].iQuality;
							hasIcon = true;
						}
					}
					// iFlag 0 draws the slot as already received, with an overlay and the normal
					// label. iFlag 1 draws it as claimable through DrawShockTexture. iFlag 2 draws
					// it as not yet reachable, with label style 9. Any other value draws only the
					// background and the click area.
					if (DailyLoginManager.aDailyLoginRewards[j].iFlag == 0)
					{
						if (!hasIcon)
						{
							GUI.DrawTexture(this.rectDayReward[j], this.texAlreadyGet);
						}
						else if (icon != null)
						{
							GUI.DrawTexture(this.rectDayBG[j], CommonTexture2.PropsColorBGSquare[iconQuality]);
							GUI.DrawTexture(this.rectDayBG[j], icon);
						}
						GUI.DrawTexture(this.rectDayBG[j], this.guiRes.images[3]);
						GUI.Label(this.rectDayNum[j], string.Format(S._("{0}天"), iLoginDays), CommonText.str22middleStyles[12]);
					}
					else if (DailyLoginManager.aDailyLoginRewards[j].iFlag == 1)
					{
						hasClaimableDaily = true;
						if (!hasIcon)
						{
							Graphics.DrawShockTexture(this.rectDayReward[j], this.texCanGet, 1.5f, 10f);
						}
						else if (icon != null)
						{
							GUI.DrawTexture(this.rectDayBG[j], CommonTexture2.PropsColorBGSquare[iconQuality]);
							Graphics.DrawShockTexture(this.rectDayBG[j], icon, 1.5f, 10f);
						}
						GUI.Label(this.rectDayNum[j], string.Format(S._("{0}天"), iLoginDays), CommonText.str22middleStyles[12]);
					}
					else if (DailyLoginManager.aDailyLoginRewards[j].iFlag == 2)
					{
						if (!hasIcon)
						{
							GUI.DrawTexture(this.rectDayReward[j], this.texCannotGet);
						}
						else if (icon != null)
						{
							GUI.DrawTexture(this.rectDayBG[j], CommonTexture2.PropsColorBGSquare[iconQuality]);
							GUI.DrawTexture(this.rectDayBG[j], icon);
						}
						GUI.Label(this.rectDayNum[j], string.Format(S._("{0}天"), iLoginDays), CommonText.str22middleStyles[9]);
					}
					// Clicking a slot stores its day count and rewards so that event 5 can title
					// and show them.
					if (GUI.Button(this.rectDayBG[j], string.Empty, CommonStyle.rectEmptyButtonStyle))
					{
						this.iSelectDayRewardDay = iLoginDays;
						this.aSelectRewards = DailyLoginManager.aDailyLoginRewards[j].aRewards;
						this.GUIEvent(5);
					}
				}
			}
		}
		if (hasClaimableDaily)
		{
			if (MyGUI.Button(this.guiRes.rects[9], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				this.GUIEvent(6);
			}
		}
		else
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[9], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(this.guiRes.rects[9], S._("领取"), CommonText.str24middleStyles[10]);
		}
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[17], this.guiRes.images[14], 50);
		GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[63]);
		GUI.DrawTexture(this.guiRes.rects[22], this.guiRes.images[22]);
		// Same rules as the consecutive-login strip, applied to the cumulative rewards. Here an
		// icon found for the slot is drawn without a further null check.
		bool hasClaimableMonthly = false;
		if (DailyLoginManager.aMonthLoginRewards != null)
		{
			for (int k = 0; k < this.rectMonthReward.Length; k++)
			{
				if (k <= DailyLoginManager.aMonthLoginRewards.Length - 1)
				{
					GUI.DrawTexture(this.rectMonthBG[k], this.guiRes.images[8]);
					int iLoginDays = DailyLoginManager.aMonthLoginRewards[k].iLoginDays;
					bool hasIcon = false;
					int iconQuality = 1;
					Texture2D icon = null;
					if (DailyLoginManager.aMonthLoginRewards[k].aRewards != null && DailyLoginManager.aMonthLoginRewards[k].aRewards.Length > 0)
					{
						int lastIndex = DailyLoginManager.aMonthLoginRewards[k].aRewards.Length - 1;
						if (DailyLoginManager.aMonthLoginRewards[k].aRewards[lastIndex] != null && icon == null && !hasIcon)
						{
							icon = Resource.GetIcon(DailyLoginManager.aMonthLoginRewards[k].aRewards[lastIndex].strIcon);
							hasIcon = true;
							iconQuality = DailyLoginManager.aMonthLoginRewards[k].aRewards[lastIndex].iQuality;
						}
					}
					if (DailyLoginManager.aMonthLoginRewards[k].iFlag == 0)
					{
						if (!hasIcon)
						{
							GUI.DrawTexture(this.rectMonthReward[k], this.texAlreadyGet);
						}
						else
						{
							GUI.DrawTexture(this.rectMonthBG[k], CommonTexture2.PropsColorBGSquare[iconQuality]);
							GUI.DrawTexture(this.rectMonthBG[k], icon);
						}
						GUI.DrawTexture(this.rectMonthBG[k], this.guiRes.images[3]);
						GUI.Label(this.rectMonthNum[k], string.Format(S._("{0}天"), iLoginDays), CommonText.str22middleStyles[12]);
					}
					else if (DailyLoginManager.aMonthLoginRewards[k].iFlag == 1)
					{
						hasClaimableMonthly = true;
						if (!hasIcon)
						{
							Graphics.DrawShockTexture(this.rectMonthReward[k], this.texCanGet, 1.5f, 10f);
						}
						else
						{
							GUI.DrawTexture(this.rectMonthBG[k], CommonTexture2.PropsColorBGSquare[iconQuality]);
							Graphics.DrawShockTexture(this.rectMonthBG[k], icon, 1.5f, 10f);
						}
						GUI.Label(this.rectMonthNum[k], string.Format(S._("{0}天"), iLoginDays), CommonText.str22middleStyles[12]);
					}
					else if (DailyLoginManager.aMonthLoginRewards[k].iFlag == 2)
					{
						if (!hasIcon)
						{
							GUI.DrawTexture(this.rectMonthReward[k], this.texCannotGet);
						}
						else
						{
							GUI.DrawTexture(this.rectMonthBG[k], CommonTexture2.PropsColorBGSquare[iconQuality]);
							GUI.DrawTexture(this.rectMonthBG[k], icon);
						}
						GUI.Label(this.rectMonthNum[k], string.Format(S._("{0}天"), iLoginDays), CommonText.str22middleStyles[9]);
					}
					// Stores the slot's day count and rewards for event 7 to display.
					if (GUI.Button(this.rectMonthBG[k], string.Empty, CommonStyle.rectEmptyButtonStyle))
					{
						this.iSelectMonthRewardDay = iLoginDays;
						this.aSelectRewards = DailyLoginManager.aMonthLoginRewards[k].aRewards;
						this.GUIEvent(7);
					}
				}
			}
		}
		if (hasClaimableMonthly)
		{
			if (MyGUI.Button(this.guiRes.rects[138], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				this.GUIEvent(8);
			}
		}
		else
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[138], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(this.guiRes.rects[138], S._("领取"), CommonText.str24middleStyles[10]);
		}
		// Opens the rules text through event 4.
		if (GUI.Button(this.guiRes.rects[29], string.Empty, CommonStyle.buttonStyle61))
		{
			this.GUIEvent(4);
		}
	}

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
	/// The event type is recorded on the GUI manager before any check. The action itself runs only
	/// when this panel has focus and Control.inputManager.GetState() returns true, and a click
	/// sound plays first. Codes 1 and 2 sign the selected past day or today. Codes 3, 5 and 7 show
	/// reward lists. Code 4 shows the rules. Codes 6 and 8 claim rewards.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (this.gdata.isFocus && Control.inputManager.GetState())
		{
			Control.audioManager.PlaySound("yx_ui_dianji");
			if (eventType == 1)
			{
				// The selected day is passed as the make-up sign target. ShowArea offers this only
				// for an unsigned earlier day with make-up signs left.
				Control.dailyLoginManager.CheckRepairSign(this.iSelectSginDay);
			}
			else if (eventType == 2)
			{
				Control.dailyLoginManager.HandleSign(true);
			}
			else if (eventType == 3)
			{
				Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(this.aSelectRewards, string.Format(S._("{0}奖励"), this.strSelectRewardDes)));
			}
			else if (eventType == 4)
			{
				Control.guiManager.OpenGUI(new ExplainGUI(this.strTips, S._("说明")));
			}
			else if (eventType == 5)
			{
				this.strSelectRewardDes = string.Format(S._("连续登陆{0}天奖励"), this.iSelectDayRewardDay);
				Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(this.aSelectRewards, this.strSelectRewardDes));
			}
			else if (eventType == 6)
			{
				// Only the first entry with iFlag 1 is claimed, identified by its day count. A day
				// count of 0 works as "none found", and because the count is cast to byte, a count
				// of 256 also becomes 0 and is skipped.
				if (DailyLoginManager.aDailyLoginRewards != null)
				{
					byte claimDays = 0;
					for (int i = 0; i < DailyLoginManager.aDailyLoginRewards.Length; i++)
					{
						if (DailyLoginManager.aDailyLoginRewards[i].iFlag == 1)
						{
							claimDays = (byte)DailyLoginManager.aDailyLoginRewards[i].iLoginDays;
							break;
						}
					}
					if (claimDays != 0)
					{
						Control.dailyLoginManager.GetDailyLoginReward(true, claimDays);
					}
				}
			}
			else if (eventType == 7)
			{
				this.strSelectRewardDes = string.Format(S._("累计签到{0}天奖励"), this.iSelectMonthRewardDay);
				Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(this.aSelectRewards, this.strSelectRewardDes));
			}
			else if (eventType == 8)
			{
				// Same single-claim rule as code 6, applied to the cumulative rewards.
				if (DailyLoginManager.aMonthLoginRewards != null)
				{
					byte claimDays = 0;
					for (int j = 0; j < DailyLoginManager.aMonthLoginRewards.Length; j++)
					{
						if (DailyLoginManager.aMonthLoginRewards[j].iFlag == 1)
						{
							claimDays = (byte)DailyLoginManager.aMonthLoginRewards[j].iLoginDays;
							break;
						}
					}
					if (claimDays != 0)
					{
						Control.dailyLoginManager.GetMonthLoginReward(true, claimDays);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets the focus flag that GUIEvent requires before it acts.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
	}

	/// <summary>
	/// Returns false and opens one confirmation question at the first open item found. The checks
	/// run in this order: an unclaimed cumulative reward, then an unclaimed consecutive-login
	/// reward, then today not yet signed. The close is allowed only when none of these applies.
	/// </summary>
	public bool CanCloseThisUI()
	{
		if (DailyLoginManager.aMonthLoginRewards != null)
		{
			for (int i = 0; i < DailyLoginManager.aMonthLoginRewards.Length; i++)
			{
				if (DailyLoginManager.aMonthLoginRewards[i].iFlag == 1)
				{
					CloseRewardGUIQuestion question = new CloseRewardGUIQuestion();
					QuestionGUI questionGUI = new QuestionGUI(S._("您还有月签到奖励尚未领取，稍后再来领取吗？"), question);
					Control.guiManager.OpenGUI(questionGUI);
					return false;
				}
			}
		}
		if (DailyLoginManager.aDailyLoginRewards != null)
		{
			for (int j = 0; j < DailyLoginManager.aDailyLoginRewards.Length; j++)
			{
				if (DailyLoginManager.aDailyLoginRewards[j].iFlag == 1)
				{
					CloseRewardGUIQuestion question = new CloseRewardGUIQuestion();
					QuestionGUI questionGUI = new QuestionGUI(S._("您还有连续登录奖励尚未领取，稍后再来领取吗？"), question);
					Control.guiManager.OpenGUI(questionGUI);
					return false;
				}
			}
		}
		// Today's entry is looked up at iCurDay - 1, using the same day-to-index rule as the
		// calendar.
		if (DailyLoginManager.aLoginDays != null && !DailyLoginManager.aLoginDays[DailyLoginManager.iCurDay - 1].isSign)
		{
			CloseRewardGUIQuestion question = new CloseRewardGUIQuestion();
			QuestionGUI questionGUI = new QuestionGUI(S._("您今日还未进行签到，稍后再来签到吗？"), question);
			Control.guiManager.OpenGUI(questionGUI);
			return false;
		}
		return true;
	}
}
