/*
 * Runs an activity-entrance window: a scrollable grid of feature entries built from
 * Control.fightGUI.kfs rows, a detail pane for the selected entry, and a horizontally scrolled
 * reward strip. Init lays out the window and three slider controls, builds and sorts the entry
 * list, loads boss and horse rows from two binary tables, then picks an initial selection. Picking
 * an entry either reuses a cached reward array or asks
 * Control.dailyLoginManager.GetRewardsShowInfo for one, and SetRewards stores an incoming array on
 * the matching entry and sizes the strip. Action reads the slider offsets each frame and Draw
 * renders from that shared state. Clicks funnel into GUIEvent, and Close frees the layout, icons
 * and table rows, after which Action and Draw do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

public class PlayEntranceGUI : IGUI
{
	/// <summary>
	/// One grid entry. Its ordering is by iNeedLevel alone, with -1 pushed after every other level,
	/// so required levels 30, -1 and 10 sort to 10, 30, -1.
	/// </summary>
	private class PlayEntrance : IComparer<PlayEntranceGUI.PlayEntrance>, IComparable<PlayEntranceGUI.PlayEntrance>
	{
		public int id;
		public string strName;
		public string strIcon;
		/// <summary>
		/// Loaded from strIcon when the entry is built and released again in FreeIcons. When it is
		/// null, the grid cell shows no picture but stays clickable.
		/// </summary>
		public Texture2D texIcon;
		/// <summary>
		/// A value of -1 marks the entry as not yet open. The grid greys it out, and activating it
		/// shows a tip instead of entering.
		/// </summary>
		public int iNeedLevel;
		public string strDes;
		/// <summary>
		/// InitSelectFuncReward reads this with int.Parse and passes the result as the reward id in
		/// its request, so it must hold a plain integer for every entry type other than boss and
		/// horse.
		/// </summary>
		public string rewardDes;
		/// <summary>
		/// Null until InitSelectFuncReward or SetRewards fills it. For boss and horse entries it
		/// mirrors the aReward of whichever row is selected.
		/// </summary>
		public Reward[] aRewards;
		/// <summary>
		/// Compared, cast to int, with selectFuncId for preselection, and passed to SwitchModule on
		/// activation.
		/// </summary>
		public BtnFunc func;
		/// <summary>
		/// Supplies notifyCount, which draws the badge on the grid cell.
		/// </summary>
		public BtnItem btnItem;

		/// <summary>
		/// The -1 checks run before the numeric comparison, so an entry whose level is -1 always
		/// compares as greater, whatever its real position would be. Entries with equal levels
		/// return 0.
		/// </summary>
		public int Compare(PlayEntranceGUI.PlayEntrance p1, PlayEntranceGUI.PlayEntrance p2)
		{
			if (p1.iNeedLevel == -1)
			{
				return 1;
			}
			if (p2.iNeedLevel == -1)
			{
				return -1;
			}
			if (p1.iNeedLevel > p2.iNeedLevel)
			{
				return 1;
			}
			if (p1.iNeedLevel < p2.iNeedLevel)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Delegates to Compare, so the parameterless List.Sort in Init uses this level order.
		/// </summary>
		public int CompareTo(PlayEntranceGUI.PlayEntrance p)
		{
			return this.Compare(this, p);
		}
	}

	/// <summary>
	/// One row of either the boss table or the horse table. The detail pane shows the row's icon,
	/// place and time. Tracking uses iFuBenID and x, y, z, and reward requests use iRewardID.
	/// </summary>
	private class BossHorse
	{
		public string strIcon;

		public Texture2D texIcon;

		public string strPosName;

		public int iFuBenID;

		public float x;

		public float y;

		public float z;

		/// <summary>
		/// Boss rows take this text verbatim from the table. Horse rows build it from the time
		/// fields in InitBossAndHorseData.
		/// </summary>
		public string strTime;

		public int iRewardID;

		/// <summary>
		/// Caches this row's rewards once they are known, so that selecting the row again does not
		/// issue another request.
		/// </summary>
		public Reward[] aReward;
	}

	/// <summary>
	/// The layout: rects and images are looked up by index everywhere in this class, and positions
	/// are relative to the window origin.
	/// </summary>
	private GUIResource guiRes;

	private GuiData gdata;

	/// <summary>
	/// Covers the whole window, so a mouse press anywhere outside it closes the window in Action.
	/// </summary>
	private Rect rectCloseWindow;

	/// <summary>
	/// Scrolls the entry grid vertically; Action stores its offset in fSliderY, using fTotalHeight
	/// as the content height.
	/// </summary>
	private SliderControl sliderControl;

	/// <summary>
	/// Scrolls the boss or horse row strip horizontally; Action writes its offset to sliderW, with
	/// sideWidth as the content width.
	/// </summary>
	private SliderControl sliderControl2;

	/// <summary>
	/// Scrolls the reward strip horizontally; Action writes its offset to sliderW3, with sideWidth3
	/// as the content width.
	/// </summary>
	private SliderControl sliderControl3;

	private float fSliderY;

	private float sliderW;

	private float sliderW3;

	private float fTotalHeight;

	private float sideWidth;

	private float sideWidth3;

	private Reward curSelectReward;

	private List<PlayEntranceGUI.PlayEntrance> listPlayEntrance;

	/// <summary>
	/// Number of grid columns. Cell placement in ShowWindow and the row count in InitPlayEntrance
	/// both depend on it.
	/// </summary>
	private int iPerLine = 3;

	/// <summary>
	/// Index of the entry shown in the detail pane, or -1 when nothing is selected. While it is -1
	/// the detail pane is not drawn.
	/// </summary>
	private int iCurSelectIndex = -1;

	/// <summary>
	/// Index of the grid cell clicked last. GUIEvent(4) compares it with iCurSelectIndex: a
	/// differing value means select, and an equal one means activate.
	/// </summary>
	private int iWanToSelectIndex = -1;

	private PlayEntranceGUI.PlayEntrance curSelectEntrance;

	/// <summary>
	/// Set only by the one-argument constructor. CheckSelect then looks for the entry whose func
	/// equals selectFuncId instead of taking the first entry.
	/// </summary>
	private bool selected;

	private int selectFuncId;

	/// <summary>
	/// Points at listBossData or listHorseData itself, not at a copy, depending on which of the two
	/// entries is selected.
	/// </summary>
	private List<PlayEntranceGUI.BossHorse> showList;

	/// <summary>
	/// Index into showList of the selected row. It is reset to 0 whenever showList is switched.
	/// </summary>
	private int selectBossHorse;

	private List<PlayEntranceGUI.BossHorse> listBossData;

	private List<PlayEntranceGUI.BossHorse> listHorseData;

	public PlayEntranceGUI()
	{
	}

	/// <summary>
	/// Preselects the entry whose func, cast to int, equals funcId. The match is made in
	/// CheckSelect during Init.
	/// </summary>
	public PlayEntranceGUI(int funcId)
	{
		this.selectFuncId = funcId;
		this.selected = true;
	}

	/// <summary>
	/// Must run after Init, because guiRes is created there.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	/// <summary>
	/// If no entry's func matches selectFuncId when preselecting, nothing is selected and
	/// iCurSelectIndex stays -1. Without preselection, index 0 is chosen, which after sorting is
	/// the entry with the lowest required level.
	/// </summary>
	private void CheckSelect()
	{
		if (this.listPlayEntrance == null || this.listPlayEntrance.Count <= 0)
		{
			return;
		}
		if (this.selected)
		{
			for (int i = 0; i < this.listPlayEntrance.Count; i++)
			{
				if ((int)this.listPlayEntrance[i].func == this.selectFuncId)
				{
					this.iWanToSelectIndex = i;
					this.iCurSelectIndex = i;
					this.curSelectEntrance = this.listPlayEntrance[i];
					// ResetBossHorseShowList must come first, because InitSelectFuncReward reads
					// showList and selectBossHorse for boss and horse entries.
					this.ResetBossHorseShowList();
					this.InitSelectFuncReward();
					break;
				}
			}
		}
		else
		{
			this.iWanToSelectIndex = 0;
			this.iCurSelectIndex = 0;
			this.curSelectEntrance = this.listPlayEntrance[this.iCurSelectIndex];
			this.ResetBossHorseShowList();
			this.InitSelectFuncReward();
		}
	}

	/// <summary>
	/// The order is fixed. InitPlayEntrance needs guiRes rects to compute fTotalHeight. The sort
	/// must happen before CheckSelect so that index 0 is the lowest level. The boss and horse
	/// tables must load before CheckSelect, because selecting one of those entries assigns showList
	/// from them.
	/// </summary>
	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_PlayEntranceGUI;
		this.guiRes = new GUIResource("PlayEntranceGUI", true, -1, -1);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.gdata.isShowBlack = true;
		this.rectCloseWindow = new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height);
		// The slider areas are offset by the window origin into screen space, while drawing uses
		// the group-relative rects, because Draw already starts a group at that origin.
		Rect position = new Rect(this.gdata.x + this.guiRes.rects[25].x, this.gdata.y + this.guiRes.rects[25].y, this.guiRes.rects[25].width, this.guiRes.rects[25].height);
		this.sliderControl = new SliderControl(position, Control.inputManager, this.gdata);
		this.sliderControl2 = new SliderControl(new Rect(this.guiRes.rects[13].x + this.gdata.x, this.guiRes.rects[13].y + this.gdata.y, this.guiRes.rects[13].width, this.guiRes.rects[13].height), Control.inputManager, this.gdata);
		this.sliderW = 0f;
		this.sliderControl3 = new SliderControl(new Rect(this.guiRes.rects[22].x + this.gdata.x, this.guiRes.rects[22].y + this.gdata.y, this.guiRes.rects[22].width, this.guiRes.rects[22].height), Control.inputManager, this.gdata);
		this.sliderW3 = 0f;
		this.InitPlayEntrance();
		this.listPlayEntrance.Sort();
		this.InitBossAndHorseData(true);
		this.CheckSelect();
	}

	private void InitBossAndHorseData(bool isInit)
	{
		if (isInit)
		{
			// Boss rows are read field by field in a fixed order after a short row count. Fields
			// that are not needed are still read and discarded, so that the next row starts at the
			// right offset.
			FileIO bossTable = Resource.ReadTable("ti_yewai.dat", true);
			if (bossTable != null)
			{
				int bossCount = bossTable.GetShort();
				Debuger.Log("InitBossAndHorseData【野外配置-BOSS表】 = " + bossCount);
				if (bossCount > 0)
				{
					this.listBossData = new List<PlayEntranceGUI.BossHorse>();
					for (int i = 0; i < bossCount; i++)
					{
						PlayEntranceGUI.BossHorse boss = new PlayEntranceGUI.BossHorse();
						bossTable.GetInt();
						boss.iFuBenID = bossTable.GetInt();
						boss.strPosName = bossTable.GetString();
						boss.strTime = bossTable.GetString();
						bossTable.GetInt();
						// The position is a comma-separated text of three integers. For example,
						// "120,0,-35" gives x=120, y=0, z=-35. Any other number of parts leaves
						// the position at 0,0,0, and a non-integer part makes int.Parse throw.
						string posText = bossTable.GetString();
						string[] posParts = posText.Split(new char[]
						{
							','
						});
						if (posParts.Length == 3)
						{
							boss.x = int.Parse(posParts[0]);
							boss.y = int.Parse(posParts[1]);
							boss.z = int.Parse(posParts[2]);
						}
						bossTable.GetInt();
						boss.strIcon = bossTable.GetString();
						// Every boss row gets its icon loaded here, unlike horse rows, which are
						// filtered by type.
						boss.texIcon = Resource.GetIcon(boss.strIcon, 1, 1, false, false);
						boss.iRewardID = bossTable.GetInt();
						bossTable.GetInt();
						bossTable.GetInt();
						bossTable.GetString();
						this.listBossData.Add(boss);
					}
				}
				// A bossCount of zero or less leaves listBossData null, and the table is still
				// closed.
				bossTable.Close();
			}
			FileIO horseTable = Resource.ReadTable("ti_yewai_jingying.dat", true);
			if (horseTable != null)
			{
				int horseCount = horseTable.GetShort();
				Debuger.Log("InitBossAndHorseData【野外精英-坐骑】 = " + horseCount);
				if (horseCount > 0)
				{
					this.listHorseData = new List<PlayEntranceGUI.BossHorse>();
					for (int j = 0; j < horseCount; j++)
					{
						PlayEntranceGUI.BossHorse horse = new PlayEntranceGUI.BossHorse();
						// The horse layout differs from the boss layout: the id is the first int,
						// and the position is three floats, not a text.
						horse.iFuBenID = horseTable.GetInt();
						horseTable.GetInt();
						horse.strPosName = horseTable.GetString();
						// rowType is the row type. Only rows with type 3 are kept and get an icon
						// loaded. All other rows are read only so the reader stays aligned.
						int rowType = horseTable.GetByte();
						horseTable.GetInt();
						horseTable.GetString();
						horse.strIcon = horseTable.GetString();
						horse.iRewardID = horseTable.GetInt();
						horse.x = horseTable.GetFloat();
						horse.y = horseTable.GetFloat();
						horse.z = horseTable.GetFloat();
						horseTable.GetFloat();
						horseTable.GetFloat();
						horseTable.GetFloat();
						horseTable.GetInt();
						// dayPart selects a time-of-day label: 0 all day, 1 day, 2 dusk, 3 night. hourRule
						// selects the hour rule: 0 every full hour, 1 odd hours, 2 even hours, -1
						// none. Other values add no text.
						byte dayPart = horseTable.GetByte();
						short hourRule = horseTable.GetShort();
						// Used only when dayPart is 0 and hourRule is -1, in which case it
						// replaces the generated time text.
						string freeTimeText = horseTable.GetString();
						string timeText = string.Empty;
						if (dayPart == 1)
						{
							timeText = S._("白天", null);
						}
						else if (dayPart == 2)
						{
							timeText = S._("黄昏", null);
						}
						else if (dayPart == 3)
						{
							timeText = S._("夜晚", null);
						}
						else if (dayPart == 0)
						{
							timeText = S._("全天", null);
						}
						// For dayPart=1 and hourRule=1 the text reads "day" + "and" + "odd hours". "And" is
						// added only when an hour rule follows. With dayPart=0 the "all day" label
						// stands alone, and hourRule is ignored.
						if (dayPart != 0)
						{
							// When dayPart is outside 0 to 3, timeText stays empty, so no joining
							// word is added and only the hour text remains. For example, dayPart=5
							// and hourRule=2 yields just the even-hours label.
							if (!(timeText == string.Empty) && hourRule != -1)
							{
								timeText = string.Format(S._("{0}且", null), timeText);
							}
							if (hourRule == 0)
							{
								timeText = string.Format(S._("{0}每个整点", null), timeText);
							}
							else if (hourRule == 1)
							{
								timeText = string.Format(S._("{0}单整点", null), timeText);
							}
							else if (hourRule == 2)
							{
								timeText = string.Format(S._("{0}双整点", null), timeText);
							}
						}
						horse.strTime = timeText;
						// For example, dayPart=0 and hourRule=-1 gives the table's free text,
						// while dayPart=0 and hourRule=1 keeps only the all-day label.
						if (dayPart == 0 && hourRule == -1)
						{
							horse.strTime = freeTimeText;
						}
						if (rowType == 3)
						{
							horse.texIcon = Resource.GetIcon(horse.strIcon, 1, 1, false, false);
							this.listHorseData.Add(horse);
						}
					}
				}
				horseTable.Close();
			}
		}
		else
		{
			// Release path, run from Free: it frees icons only for rows that loaded one and then
			// drops both lists. showList is not cleared here.
			if (this.listBossData != null)
			{
				for (int k = 0; k < this.listBossData.Count; k++)
				{
					if (this.listBossData[k] == null || this.listBossData[k].texIcon == null)
					{
						continue;
					}
					Resource.FreeIcon(this.listBossData[k].strIcon);
				}
				this.listBossData = null;
			}
			if (this.listHorseData != null)
			{
				for (int l = 0; l < this.listHorseData.Count; l++)
				{
					if (this.listHorseData[l] == null || this.listHorseData[l].texIcon == null)
					{
						continue;
					}
					Resource.FreeIcon(this.listHorseData[l].strIcon);
				}
				this.listHorseData = null;
			}
		}
	}

	/// <summary>
	/// Builds 14 entries, each from one kfs row and one BtnFunc, with the same set of fields. The
	/// order of the Add calls matters only before Init sorts the list, and List.Sort does not keep
	/// the order of entries with equal levels.
	/// </summary>
	private void InitPlayEntrance()
	{
		this.listPlayEntrance = new List<PlayEntranceGUI.PlayEntrance>();
		PlayEntranceGUI.PlayEntrance zuduifubenEntrance = new PlayEntranceGUI.PlayEntrance();
		zuduifubenEntrance.id = Control.fightGUI.kfs[101].xu_hao;
		zuduifubenEntrance.strName = Control.fightGUI.kfs[101].str_xitong_mingcheng;
		zuduifubenEntrance.strIcon = Control.fightGUI.kfs[101].str_picture;
		zuduifubenEntrance.texIcon = Resource.GetIcon(zuduifubenEntrance.strIcon, 1, 1, false, false);
		zuduifubenEntrance.iNeedLevel = Control.fightGUI.kfs[101].kaifang_dengji;
		zuduifubenEntrance.func = BtnFunc.zuduifuben;
		zuduifubenEntrance.btnItem = Control.fightGUI.allBtns[zuduifubenEntrance.func];
		zuduifubenEntrance.strDes = Control.fightGUI.kfs[101].str_des;
		zuduifubenEntrance.rewardDes = Control.fightGUI.kfs[101].str_jiangli_des;
		// Rewards are fetched lazily on selection, not here.
		zuduifubenEntrance.aRewards = null;
		this.listPlayEntrance.Add(zuduifubenEntrance);
		PlayEntranceGUI.PlayEntrance quanminleitaiEntrance = new PlayEntranceGUI.PlayEntrance();
		quanminleitaiEntrance.id = Control.fightGUI.kfs[105].xu_hao;
		quanminleitaiEntrance.strName = Control.fightGUI.kfs[105].str_xitong_mingcheng;
		quanminleitaiEntrance.strIcon = Control.fightGUI.kfs[105].str_picture;
		quanminleitaiEntrance.texIcon = Resource.GetIcon(quanminleitaiEntrance.strIcon, 1, 1, false, false);
		quanminleitaiEntrance.iNeedLevel = Control.fightGUI.kfs[105].kaifang_dengji;
		quanminleitaiEntrance.func = BtnFunc.quanminleitai;
		quanminleitaiEntrance.btnItem = Control.fightGUI.allBtns[quanminleitaiEntrance.func];
		quanminleitaiEntrance.strDes = Control.fightGUI.kfs[105].str_des;
		quanminleitaiEntrance.rewardDes = Control.fightGUI.kfs[105].str_jiangli_des;
		quanminleitaiEntrance.aRewards = null;
		this.listPlayEntrance.Add(quanminleitaiEntrance);
		PlayEntranceGUI.PlayEntrance jiqingtafangEntrance = new PlayEntranceGUI.PlayEntrance();
		jiqingtafangEntrance.id = Control.fightGUI.kfs[103].xu_hao;
		jiqingtafangEntrance.strName = Control.fightGUI.kfs[103].str_xitong_mingcheng;
		jiqingtafangEntrance.strIcon = Control.fightGUI.kfs[103].str_picture;
		jiqingtafangEntrance.texIcon = Resource.GetIcon(jiqingtafangEntrance.strIcon, 1, 1, false, false);
		jiqingtafangEntrance.iNeedLevel = Control.fightGUI.kfs[103].kaifang_dengji;
		jiqingtafangEntrance.func = BtnFunc.jiqingtafang;
		jiqingtafangEntrance.btnItem = Control.fightGUI.allBtns[jiqingtafangEntrance.func];
		jiqingtafangEntrance.strDes = Control.fightGUI.kfs[103].str_des;
		jiqingtafangEntrance.rewardDes = Control.fightGUI.kfs[103].str_jiangli_des;
		jiqingtafangEntrance.aRewards = null;
		this.listPlayEntrance.Add(jiqingtafangEntrance);
		PlayEntranceGUI.PlayEntrance baguazhenfaEntrance = new PlayEntranceGUI.PlayEntrance();
		baguazhenfaEntrance.id = Control.fightGUI.kfs[104].xu_hao;
		baguazhenfaEntrance.strName = Control.fightGUI.kfs[104].str_xitong_mingcheng;
		baguazhenfaEntrance.strIcon = Control.fightGUI.kfs[104].str_picture;
		baguazhenfaEntrance.texIcon = Resource.GetIcon(baguazhenfaEntrance.strIcon, 1, 1, false, false);
		baguazhenfaEntrance.iNeedLevel = Control.fightGUI.kfs[104].kaifang_dengji;
		baguazhenfaEntrance.func = BtnFunc.baguazhenfa;
		baguazhenfaEntrance.btnItem = Control.fightGUI.allBtns[baguazhenfaEntrance.func];
		baguazhenfaEntrance.strDes = Control.fightGUI.kfs[104].str_des;
		baguazhenfaEntrance.rewardDes = Control.fightGUI.kfs[104].str_jiangli_des;
		baguazhenfaEntrance.aRewards = null;
		this.listPlayEntrance.Add(baguazhenfaEntrance);
		PlayEntranceGUI.PlayEntrance zhanduijingjiEntrance = new PlayEntranceGUI.PlayEntrance();
		zhanduijingjiEntrance.id = Control.fightGUI.kfs[106].xu_hao;
		zhanduijingjiEntrance.strName = Control.fightGUI.kfs[106].str_xitong_mingcheng;
		zhanduijingjiEntrance.strIcon = Control.fightGUI.kfs[106].str_picture;
		zhanduijingjiEntrance.texIcon = Resource.GetIcon(zhanduijingjiEntrance.strIcon, 1, 1, false, false);
		zhanduijingjiEntrance.iNeedLevel = Control.fightGUI.kfs[106].kaifang_dengji;
		zhanduijingjiEntrance.func = BtnFunc.zhanduijingji;
		zhanduijingjiEntrance.btnItem = Control.fightGUI.allBtns[zhanduijingjiEntrance.func];
		zhanduijingjiEntrance.strDes = Control.fightGUI.kfs[106].str_des;
		zhanduijingjiEntrance.rewardDes = Control.fightGUI.kfs[106].str_jiangli_des;
		zhanduijingjiEntrance.aRewards = null;
		this.listPlayEntrance.Add(zhanduijingjiEntrance);
		PlayEntranceGUI.PlayEntrance yongzheshilianEntrance = new PlayEntranceGUI.PlayEntrance();
		yongzheshilianEntrance.id = Control.fightGUI.kfs[102].xu_hao;
		yongzheshilianEntrance.strName = Control.fightGUI.kfs[102].str_xitong_mingcheng;
		yongzheshilianEntrance.strIcon = Control.fightGUI.kfs[102].str_picture;
		yongzheshilianEntrance.texIcon = Resource.GetIcon(yongzheshilianEntrance.strIcon, 1, 1, false, false);
		yongzheshilianEntrance.iNeedLevel = Control.fightGUI.kfs[102].kaifang_dengji;
		yongzheshilianEntrance.func = BtnFunc.yongzheshilian;
		yongzheshilianEntrance.btnItem = Control.fightGUI.allBtns[yongzheshilianEntrance.func];
		yongzheshilianEntrance.strDes = Control.fightGUI.kfs[102].str_des;
		yongzheshilianEntrance.rewardDes = Control.fightGUI.kfs[102].str_jiangli_des;
		yongzheshilianEntrance.aRewards = null;
		this.listPlayEntrance.Add(yongzheshilianEntrance);
		PlayEntranceGUI.PlayEntrance wuziyayunEntrance = new PlayEntranceGUI.PlayEntrance();
		wuziyayunEntrance.id = Control.fightGUI.kfs[107].xu_hao;
		wuziyayunEntrance.strName = Control.fightGUI.kfs[107].str_xitong_mingcheng;
		wuziyayunEntrance.strIcon = Control.fightGUI.kfs[107].str_picture;
		wuziyayunEntrance.texIcon = Resource.GetIcon(wuziyayunEntrance.strIcon, 1, 1, false, false);
		wuziyayunEntrance.iNeedLevel = Control.fightGUI.kfs[107].kaifang_dengji;
		wuziyayunEntrance.func = BtnFunc.wuziyayun;
		wuziyayunEntrance.btnItem = Control.fightGUI.allBtns[wuziyayunEntrance.func];
		wuziyayunEntrance.strDes = Control.fightGUI.kfs[107].str_des;
		wuziyayunEntrance.rewardDes = Control.fightGUI.kfs[107].str_jiangli_des;
		wuziyayunEntrance.aRewards = null;
		this.listPlayEntrance.Add(wuziyayunEntrance);
		PlayEntranceGUI.PlayEntrance shijiebossEntrance = new PlayEntranceGUI.PlayEntrance();
		shijiebossEntrance.id = Control.fightGUI.kfs[108].xu_hao;
		shijiebossEntrance.strName = Control.fightGUI.kfs[108].str_xitong_mingcheng;
		shijiebossEntrance.strIcon = Control.fightGUI.kfs[108].str_picture;
		shijiebossEntrance.texIcon = Resource.GetIcon(shijiebossEntrance.strIcon, 1, 1, false, false);
		shijiebossEntrance.iNeedLevel = Control.fightGUI.kfs[108].kaifang_dengji;
		shijiebossEntrance.func = BtnFunc.shijieboss;
		shijiebossEntrance.btnItem = Control.fightGUI.allBtns[shijiebossEntrance.func];
		shijiebossEntrance.strDes = Control.fightGUI.kfs[108].str_des;
		shijiebossEntrance.rewardDes = Control.fightGUI.kfs[108].str_jiangli_des;
		shijiebossEntrance.aRewards = null;
		this.listPlayEntrance.Add(shijiebossEntrance);
		PlayEntranceGUI.PlayEntrance jiejiuzuoqiEntrance = new PlayEntranceGUI.PlayEntrance();
		jiejiuzuoqiEntrance.id = Control.fightGUI.kfs[109].xu_hao;
		jiejiuzuoqiEntrance.strName = Control.fightGUI.kfs[109].str_xitong_mingcheng;
		jiejiuzuoqiEntrance.strIcon = Control.fightGUI.kfs[109].str_picture;
		jiejiuzuoqiEntrance.texIcon = Resource.GetIcon(jiejiuzuoqiEntrance.strIcon, 1, 1, false, false);
		jiejiuzuoqiEntrance.iNeedLevel = Control.fightGUI.kfs[109].kaifang_dengji;
		jiejiuzuoqiEntrance.func = BtnFunc.jiejiuzuoqi;
		jiejiuzuoqiEntrance.btnItem = Control.fightGUI.allBtns[jiejiuzuoqiEntrance.func];
		jiejiuzuoqiEntrance.strDes = Control.fightGUI.kfs[109].str_des;
		jiejiuzuoqiEntrance.rewardDes = Control.fightGUI.kfs[109].str_jiangli_des;
		jiejiuzuoqiEntrance.aRewards = null;
		this.listPlayEntrance.Add(jiejiuzuoqiEntrance);
		PlayEntranceGUI.PlayEntrance diaoyudasaiEntrance = new PlayEntranceGUI.PlayEntrance();
		diaoyudasaiEntrance.id = Control.fightGUI.kfs[110].xu_hao;
		diaoyudasaiEntrance.strName = Control.fightGUI.kfs[110].str_xitong_mingcheng;
		diaoyudasaiEntrance.strIcon = Control.fightGUI.kfs[110].str_picture;
		diaoyudasaiEntrance.texIcon = Resource.GetIcon(diaoyudasaiEntrance.strIcon, 1, 1, false, false);
		diaoyudasaiEntrance.iNeedLevel = Control.fightGUI.kfs[110].kaifang_dengji;
		diaoyudasaiEntrance.func = BtnFunc.diaoyudasai;
		diaoyudasaiEntrance.btnItem = Control.fightGUI.allBtns[diaoyudasaiEntrance.func];
		diaoyudasaiEntrance.strDes = Control.fightGUI.kfs[110].str_des;
		diaoyudasaiEntrance.rewardDes = Control.fightGUI.kfs[110].str_jiangli_des;
		diaoyudasaiEntrance.aRewards = null;
		this.listPlayEntrance.Add(diaoyudasaiEntrance);
		PlayEntranceGUI.PlayEntrance cangbaotuEntrance = new PlayEntranceGUI.PlayEntrance();
		cangbaotuEntrance.id = Control.fightGUI.kfs[111].xu_hao;
		cangbaotuEntrance.strName = Control.fightGUI.kfs[111].str_xitong_mingcheng;
		cangbaotuEntrance.strIcon = Control.fightGUI.kfs[111].str_picture;
		cangbaotuEntrance.texIcon = Resource.GetIcon(cangbaotuEntrance.strIcon, 1, 1, false, false);
		cangbaotuEntrance.iNeedLevel = Control.fightGUI.kfs[111].kaifang_dengji;
		cangbaotuEntrance.func = BtnFunc.cangbaotu;
		cangbaotuEntrance.btnItem = Control.fightGUI.allBtns[cangbaotuEntrance.func];
		cangbaotuEntrance.strDes = Control.fightGUI.kfs[111].str_des;
		cangbaotuEntrance.rewardDes = Control.fightGUI.kfs[111].str_jiangli_des;
		cangbaotuEntrance.aRewards = null;
		this.listPlayEntrance.Add(cangbaotuEntrance);
		PlayEntranceGUI.PlayEntrance gonghuihuodongEntrance = new PlayEntranceGUI.PlayEntrance();
		gonghuihuodongEntrance.id = Control.fightGUI.kfs[112].xu_hao;
		gonghuihuodongEntrance.strName = Control.fightGUI.kfs[112].str_xitong_mingcheng;
		gonghuihuodongEntrance.strIcon = Control.fightGUI.kfs[112].str_picture;
		gonghuihuodongEntrance.texIcon = Resource.GetIcon(gonghuihuodongEntrance.strIcon, 1, 1, false, false);
		gonghuihuodongEntrance.iNeedLevel = Control.fightGUI.kfs[112].kaifang_dengji;
		gonghuihuodongEntrance.func = BtnFunc.gonghuihuodong;
		gonghuihuodongEntrance.btnItem = Control.fightGUI.allBtns[gonghuihuodongEntrance.func];
		gonghuihuodongEntrance.strDes = Control.fightGUI.kfs[112].str_des;
		gonghuihuodongEntrance.rewardDes = Control.fightGUI.kfs[112].str_jiangli_des;
		gonghuihuodongEntrance.aRewards = null;
		this.listPlayEntrance.Add(gonghuihuodongEntrance);
		PlayEntranceGUI.PlayEntrance zhenyinghuodongEntrance = new PlayEntranceGUI.PlayEntrance();
		zhenyinghuodongEntrance.id = Control.fightGUI.kfs[113].xu_hao;
		zhenyinghuodongEntrance.strName = Control.fightGUI.kfs[113].str_xitong_mingcheng;
		zhenyinghuodongEntrance.strIcon = Control.fightGUI.kfs[113].str_picture;
		zhenyinghuodongEntrance.texIcon = Resource.GetIcon(zhenyinghuodongEntrance.strIcon, 1, 1, false, false);
		zhenyinghuodongEntrance.iNeedLevel = Control.fightGUI.kfs[113].kaifang_dengji;
		zhenyinghuodongEntrance.func = BtnFunc.zhenyinghuodong;
		zhenyinghuodongEntrance.btnItem = Control.fightGUI.allBtns[zhenyinghuodongEntrance.func];
		zhenyinghuodongEntrance.strDes = Control.fightGUI.kfs[113].str_des;
		zhenyinghuodongEntrance.rewardDes = Control.fightGUI.kfs[113].str_jiangli_des;
		zhenyinghuodongEntrance.aRewards = null;
		this.listPlayEntrance.Add(zhenyinghuodongEntrance);
		PlayEntranceGUI.PlayEntrance fulifubenEntrance = new PlayEntranceGUI.PlayEntrance();
		fulifubenEntrance.id = Control.fightGUI.kfs[114].xu_hao;
		fulifubenEntrance.strName = Control.fightGUI.kfs[114].str_xitong_mingcheng;
		fulifubenEntrance.strIcon = Control.fightGUI.kfs[114].str_picture;
		fulifubenEntrance.texIcon = Resource.GetIcon(fulifubenEntrance.strIcon, 1, 1, false, false);
		fulifubenEntrance.iNeedLevel = Control.fightGUI.kfs[114].kaifang_dengji;
		fulifubenEntrance.func = BtnFunc.fulifuben;
		fulifubenEntrance.btnItem = Control.fightGUI.allBtns[fulifubenEntrance.func];
		fulifubenEntrance.strDes = Control.fightGUI.kfs[114].str_des;
		fulifubenEntrance.rewardDes = Control.fightGUI.kfs[114].str_jiangli_des;
		fulifubenEntrance.aRewards = null;
		this.listPlayEntrance.Add(fulifubenEntrance);
		// Rows needed for the grid, plus one. With 14 entries and 3 per line this is ceil(14/3)+1
		// = 6. The height is then 6 cell heights plus the gap from the scroll area's top to the
		// first cell.
		int rowCount = (int)Mathf.Ceil((float)this.listPlayEntrance.Count / (float)this.iPerLine) + 1;
		this.fTotalHeight = rowCount * this.guiRes.rects[11].height + (this.guiRes.rects[11].y - this.guiRes.rects[25].y);
	}

	/// <summary>
	/// The strip is one rects[18] width per row, so for example 7 rows at width 100 give 700.
	/// showList must be non-null.
	/// </summary>
	private void SetSideWidth()
	{
		this.sideWidth = this.guiRes.rects[18].width * this.showList.Count;
	}

	/// <summary>
	/// Maps the reward kind to the matching BtnFunc. Any kind not listed falls back to zuduifuben
	/// through the initial value.
	/// </summary>
	public void SetRewards(DailyLoginManager.EnumRewardShow showType, int rewardID, Reward[] aRewards)
	{
		BtnFunc btnFunc = BtnFunc.zuduifuben;
		if (showType == DailyLoginManager.EnumRewardShow.zuduifuben)
		{
			btnFunc = BtnFunc.zuduifuben;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.yongzheshilian)
		{
			btnFunc = BtnFunc.yongzheshilian;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.jiqingtafang)
		{
			btnFunc = BtnFunc.jiqingtafang;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.baguazhenfa)
		{
			btnFunc = BtnFunc.baguazhenfa;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.quanminleitai)
		{
			btnFunc = BtnFunc.quanminleitai;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.zhanduijingji)
		{
			btnFunc = BtnFunc.zhanduijingji;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.wuziyayun)
		{
			btnFunc = BtnFunc.wuziyayun;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.shijieboss)
		{
			btnFunc = BtnFunc.shijieboss;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.jiejiuzuoqi)
		{
			btnFunc = BtnFunc.jiejiuzuoqi;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.diaoyudasai)
		{
			btnFunc = BtnFunc.diaoyudasai;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.cangbaotu)
		{
			btnFunc = BtnFunc.cangbaotu;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.gonghuihuodong)
		{
			btnFunc = BtnFunc.gonghuihuodong;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.zhenyinghuodong)
		{
			btnFunc = BtnFunc.zhenyinghuodong;
		}
		else if (showType == DailyLoginManager.EnumRewardShow.fulifuben)
		{
			btnFunc = BtnFunc.fulifuben;
		}
		for (int i = 0; i < this.listPlayEntrance.Count; i++)
		{
			if (this.listPlayEntrance[i].func == btnFunc)
			{
				// For boss and horse, the array is stored on the row selected at the moment this
				// runs and mirrored to the entry, so switching rows later can reuse it from the
				// cache.
				if (btnFunc == BtnFunc.shijieboss || btnFunc == BtnFunc.jiejiuzuoqi)
				{
					this.showList[this.selectBossHorse].aReward = aRewards;
					// The strip width is the reward count times the step in rects[57]. For
					// example, 5 rewards at width 80 give 400.
					this.sideWidth3 = this.showList[this.selectBossHorse].aReward.Length * this.guiRes.rects[57].width;
					this.listPlayEntrance[i].aRewards = this.showList[this.selectBossHorse].aReward;
				}
				else
				{
					this.listPlayEntrance[i].aRewards = aRewards;
					this.sideWidth3 = this.listPlayEntrance[i].aRewards.Length * this.guiRes.rects[57].width;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Nulling gdata turns Action and Draw into no-ops. FreeIcons releases entry and reward icons,
	/// and InitBossAndHorseData(false) releases the row icons and drops both tables.
	/// </summary>
	private void Free()
	{
		this.gdata = null;
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.sliderControl = null;
		this.sliderControl2 = null;
		this.sliderControl3 = null;
		this.FreeIcons();
		this.InitBossAndHorseData(false);
	}

	/// <summary>
	/// Only shows the window and plays a sound. Init must have run, since gdata is dereferenced.
	/// </summary>
	public void Open()
	{
		this.gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou2", 0f, 0f);
	}

	public void Close()
	{
		this.Free();
	}

	/// <summary>
	/// Input is ignored unless the window is shown and focused.
	/// </summary>
	public void Action()
	{
		if (this.gdata == null || !this.gdata.isFocus || !this.gdata.isShow)
		{
			return;
		}
		Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
		// A press outside the window closes it and skips the slider updates for that frame.
		if (Control.inputManager.GetMouseButtonDown(0) && !this.rectCloseWindow.Contains(scaledScreenMousePosition))
		{
			this.GUIEvent(0);
			return;
		}
		if (this.sliderControl != null)
		{
			// Each slider returns its current offset, clamped against the content size given.
			// ShowWindow applies these offsets when it positions its groups.
			this.fSliderY = this.sliderControl.SliderUpDown(this.fTotalHeight, 0f, false);
		}
		if (this.sliderControl2 != null)
		{
			this.sliderW = this.sliderControl2.SliderLeftRight(this.sideWidth, 0f, false);
		}
		if (this.sliderControl3 != null)
		{
			this.sliderW3 = this.sliderControl3.SliderLeftRight(this.sideWidth3, 0f, false);
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			// Opening the group at the window origin lets ShowWindow use the window-relative rects
			// from guiRes directly.
			GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
			this.ShowWindow(this.gdata.id);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Draws the frame and title, then the entry grid, then, if an entry is selected, the detail
	/// pane with its row strip or description, its rewards and the action button.
	/// </summary>
	private void ShowWindow(int iWindowID)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[1], this.guiRes.images[1], 60);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 50);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[5], this.guiRes.images[3], 50);
		GUI.DrawTexture(this.guiRes.rects[4], this.guiRes.images[4]);
		MyGUI.Label(this.guiRes.rects[21], S._("活动", null), CommonText.str30middleStyles[0], 1f, default(Color));
		if (this.listPlayEntrance == null)
		{
			return;
		}
		// The outer group clips to the scroll area. The inner group is shifted by fSliderY and is
		// fTotalHeight tall, so the grid scrolls inside the clip.
		GUI.BeginGroup(this.guiRes.rects[25]);
		GUI.BeginGroup(new Rect(0f, this.fSliderY, this.guiRes.rects[25].width, this.fTotalHeight));
		for (int i = 0; i < this.listPlayEntrance.Count; i++)
		{
			if (this.listPlayEntrance[i] != null)
			{
				// For example, i=7 gives column 7%3=1 and row (7-1)/3=2. The subtraction of the
				// rects[25] origin turns window-relative layout coordinates into coordinates
				// relative to the clip group.
				float x = -this.guiRes.rects[25].x + (i % this.iPerLine) * this.guiRes.rects[11].width;
				float y = -this.guiRes.rects[25].y + ((i - i % this.iPerLine) / this.iPerLine) * this.guiRes.rects[11].height;
				Rect rect = new Rect(this.guiRes.rects[2].x + x, this.guiRes.rects[2].y + y, this.guiRes.rects[2].width, this.guiRes.rects[2].height);
				if (this.listPlayEntrance[i].texIcon != null)
				{
					// Drawn in full color only when the entry is open (level 0 or above) and the
					// player has reached its level. Otherwise the icon is drawn grey.
					if (this.listPlayEntrance[i].iNeedLevel >= 0 && this.listPlayEntrance[i].iNeedLevel <= PlayerManager.player.iLevel)
					{
						GUI.DrawTexture(rect, this.listPlayEntrance[i].texIcon);
					}
					else
					{
						Graphics.DrawGrayTexture(rect, this.listPlayEntrance[i].texIcon);
					}
				}
				// A click counts only when the grid slider reports IsClick. It records the cell,
				// and GUIEvent(4) then decides whether to select the entry or activate it.
				if (GUI.Button(rect, string.Empty, GUIStyle.none) && this.sliderControl.IsClick)
				{
					this.iWanToSelectIndex = i;
					this.GUIEvent(4);
				}
				if (this.listPlayEntrance[i].iNeedLevel > PlayerManager.player.iLevel)
				{
					GUI.Label(new Rect(this.guiRes.rects[20].x + x, this.guiRes.rects[20].y + y, this.guiRes.rects[20].width, this.guiRes.rects[20].height), string.Format(S._("角色<color={0}>{1}级</color>开启", null), CommonText.strTextColors[7], this.listPlayEntrance[i].iNeedLevel), CommonText.str18middleStyles[12]);
				}
				if (this.iCurSelectIndex == i)
				{
					GUI.DrawTexture(rect, this.guiRes.images[12]);
				}
				if (this.listPlayEntrance[i].iNeedLevel <= PlayerManager.player.iLevel)
				{
					if (this.listPlayEntrance[i].func == BtnFunc.diaoyudasai || this.listPlayEntrance[i].func == BtnFunc.cangbaotu || this.listPlayEntrance[i].func == BtnFunc.jiejiuzuoqi)
					{
						GUI.DrawTexture(new Rect(this.guiRes.rects[91].x + x, this.guiRes.rects[91].y + y, this.guiRes.rects[91].width, this.guiRes.rects[91].width), this.guiRes.images[24]);
					}
				}
				// The badge shows btnItem.notifyCount whenever it is positive, whatever the
				// entry's level.
				if (this.listPlayEntrance[i].btnItem.notifyCount > 0)
				{
					GUI.DrawTexture(new Rect(this.guiRes.rects[91].x + x, this.guiRes.rects[91].y + y, this.guiRes.rects[91].width, this.guiRes.rects[91].width), CommonTexture2.notifyBG);
					MyGUI.Label(new Rect(this.guiRes.rects[91].x + x, this.guiRes.rects[91].y + y, this.guiRes.rects[91].width, this.guiRes.rects[91].width), this.listPlayEntrance[i].btnItem.notifyCount.ToString(), CommonText.str16middleStyles[0], 1f, default(Color));
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		if (this.sliderControl != null)
		{
			this.sliderControl.DrawFlashingArrow(false);
		}
		// The detail pane is skipped entirely while nothing is selected (index -1).
		if (this.iCurSelectIndex != -1 && this.listPlayEntrance[this.iCurSelectIndex] != null)
		{
			GUI.DrawTexture(this.guiRes.rects[6], this.guiRes.images[6]);
			MyGUI.Label(this.guiRes.rects[17], this.listPlayEntrance[this.iCurSelectIndex].strName, CommonText.str26middleStyles[10], 1f, default(Color));
			// Boss and horse entries show a horizontal strip of rows instead of a description.
			// Rows are spaced by the rects[18] width and shifted by sliderW.
			if (this.curSelectEntrance.func == BtnFunc.shijieboss || this.curSelectEntrance.func == BtnFunc.jiejiuzuoqi)
			{
				GUI.BeginGroup(this.guiRes.rects[13]);
				GUI.BeginGroup(new Rect(this.sliderW, 0f, this.sideWidth + this.guiRes.rects[13].width, this.guiRes.rects[13].height));
				for (int j = 0; j < this.showList.Count; j++)
				{
					GUI.DrawTexture(new Rect(j * this.guiRes.rects[18].width, 0f, this.guiRes.rects[16].width, this.guiRes.rects[16].height), this.showList[j].texIcon);
					if (this.selectBossHorse == j)
					{
						Graphics.DrawTextureWithPixBorder(new Rect(j * this.guiRes.rects[18].width, 0f, this.guiRes.rects[16].width, this.guiRes.rects[16].height), CommonTexture2.SelectFrameWidth, 15);
					}
					// Only a click on a row other than the selected one acts. It scrolls the
					// reward strip back to its start and loads or requests that row's rewards.
					if (GUI.Button(new Rect(j * this.guiRes.rects[18].width, 0f, this.guiRes.rects[16].width, this.guiRes.rects[16].height), string.Empty, GUIStyle.none) && this.sliderControl2.IsClick && this.selectBossHorse != j)
					{
						this.selectBossHorse = j;
						this.sliderControl3.SlideToTop();
						this.InitSelectFuncReward();
					}
				}
				GUI.EndGroup();
				GUI.EndGroup();
				if (this.sliderControl2 != null)
				{
					this.sliderControl2.DrawFlashingArrow(true);
				}
				// The place and time labels read the selected row, so showList must hold at least
				// selectBossHorse+1 rows.
				GUI.Label(this.guiRes.rects[14], string.Format(S._("<color=lime>出现地点：</color>{0}", null), this.showList[this.selectBossHorse].strPosName), CommonText.str16upperleftStyles[10]);
				GUI.Label(this.guiRes.rects[15], string.Format(S._("<color=lime>刷新时间：</color>{0}", null), this.showList[this.selectBossHorse].strTime), CommonText.str16upperleftStyles[10]);
			}
			else
			{
				GUI.Label(this.guiRes.rects[23], this.listPlayEntrance[this.iCurSelectIndex].strDes, CommonText.str18upperleftStyles[10]);
			}
			GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
			// While aRewards is null or empty, the reward title and strip are not drawn at all.
			if (this.listPlayEntrance[this.iCurSelectIndex].aRewards != null && this.listPlayEntrance[this.iCurSelectIndex].aRewards.Length > 0)
			{
				GUI.Label(this.guiRes.rects[26], S._("可能获得奖励", null), CommonText.str22middleStyles[10]);
				GUI.BeginGroup(this.guiRes.rects[22]);
				GUI.BeginGroup(new Rect(this.sliderW3, 0f, this.sideWidth3 + this.guiRes.rects[22].width, this.guiRes.rects[22].height));
				for (int k = 0; k < this.listPlayEntrance[this.iCurSelectIndex].aRewards.Length; k++)
				{
					if (this.listPlayEntrance[this.iCurSelectIndex].aRewards[k] != null)
					{
						// Rewards are laid out with the same rects[57] step that sideWidth3 is
						// computed from, so the scroll range matches the content.
						float rewardX = k * this.guiRes.rects[57].width;
						Rect rewardRect = new Rect(rewardX, 0f, this.guiRes.rects[27].width, this.guiRes.rects[27].height);
						Graphics.DrawRewardInfo(rewardRect, this.listPlayEntrance[this.iCurSelectIndex].aRewards[k], false);
						// Stores the clicked reward for GUIEvent(5), which passes it to
						// ViewReward.
						if (GUI.Button(rewardRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl3.IsClick)
						{
							this.curSelectReward = this.listPlayEntrance[this.iCurSelectIndex].aRewards[k];
							this.GUIEvent(5);
						}
					}
				}
				GUI.EndGroup();
				GUI.EndGroup();
				if (this.sliderControl3 != null)
				{
					this.sliderControl3.DrawFlashingArrow(true);
				}
			}
			// Only the label differs between the two buttons; both raise GUIEvent(4). Because the
			// selected entry's index equals the pending index after selection, this activates
			// rather than reselects.
			if (this.curSelectEntrance.func == BtnFunc.shijieboss || this.curSelectEntrance.func == BtnFunc.jiejiuzuoqi || this.curSelectEntrance.func == BtnFunc.diaoyudasai)
			{
				if (MyGUI.Button(this.guiRes.rects[8], S._("追踪", null), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
				{
					this.GUIEvent(4);
				}
			}
			else if (MyGUI.Button(this.guiRes.rects[8], S._("进入", null), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				this.GUIEvent(4);
			}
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
	/// Only boss and horse entries change showList. Selecting any other entry leaves showList as it
	/// was.
	/// </summary>
	private void ResetBossHorseShowList()
	{
		if (this.curSelectEntrance.func == BtnFunc.shijieboss)
		{
			this.showList = this.listBossData;
			this.selectBossHorse = 0;
			this.sliderW = 0f;
		}
		else if (this.curSelectEntrance.func == BtnFunc.jiejiuzuoqi)
		{
			this.showList = this.listHorseData;
			this.selectBossHorse = 0;
			this.sliderW = 0f;
		}
	}

	/// <summary>
	/// Scrolls the reward strip back to its start; only the offset is reset.
	/// </summary>
	private void ResetRewardShowList()
	{
		this.sliderW3 = 0f;
	}

	/// <summary>
	/// The event type is recorded on the manager before the guards, so it is set even when the
	/// event is then ignored for lack of focus, input state or guide permission.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		if (!Control.myGuideManager.CanTriggerUiEvent())
		{
			return;
		}
		if (eventType != 0)
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		}
		// Event 0 closes the window without the click sound. Event 4 selects or activates an
		// entry. Event 5 shows curSelectReward.
		if (eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_PlayEntranceGUI);
		}
		else if (eventType == 4)
		{
			// A click on a different cell only selects it. This resets the row strip and reward
			// scroll and then loads or requests that entry's rewards. A second click on the same
			// cell reaches the branches below.
			if (this.iWanToSelectIndex != this.iCurSelectIndex)
			{
				this.iCurSelectIndex = this.iWanToSelectIndex;
				this.curSelectEntrance = this.listPlayEntrance[this.iCurSelectIndex];
				this.ResetBossHorseShowList();
				this.ResetRewardShowList();
				this.InitSelectFuncReward();
			}
			else if (this.curSelectEntrance.iNeedLevel < 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, this.curSelectEntrance.strName + S._("暂未开放，敬请期待！", null), CommonText.textColors[7], false));
			}
			else if (this.curSelectEntrance.iNeedLevel <= PlayerManager.player.iLevel)
			{
				if (this.curSelectEntrance.func == BtnFunc.shijieboss || this.curSelectEntrance.func == BtnFunc.jiejiuzuoqi)
				{
					// Tracks to the selected row's iFuBenID at its stored x, y, z position.
					TransmitManager.TrackWildWorld(this.showList[this.selectBossHorse].iFuBenID, new Vector3(this.showList[this.selectBossHorse].x, this.showList[this.selectBossHorse].y, this.showList[this.selectBossHorse].z), null, -1);
				}
				else if (this.curSelectEntrance.func == BtnFunc.diaoyudasai)
				{
					Control.packageManager.TrackFishingNPC();
				}
				else
				{
					// Every other entry kind switches module using its BtnFunc value as the id.
					Control.fightGUI.SwitchModule((int)this.curSelectEntrance.func, true);
				}
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("角色达到{0}级开启", null), this.curSelectEntrance.iNeedLevel), CommonText.textColors[7], false));
			}
		}
		else if (eventType == 5)
		{
			Control.packageManager.ViewReward(this.curSelectReward);
		}
	}

	/// <summary>
	/// Uses a row's or entry's cached rewards when present and sets the strip width from them.
	/// Otherwise it issues GetRewardsShowInfo with a request kind fixed per BtnFunc: 7 for boss, 8
	/// for horse, and 0 to 6 or 9 to 13 for the rest.
	/// </summary>
	private void InitSelectFuncReward()
	{
		if (this.curSelectEntrance.func == BtnFunc.shijieboss)
		{
			// The row strip width is recomputed on every boss or horse selection, because showList
			// has just been switched or its row changed.
			this.SetSideWidth();
			if (this.showList[this.selectBossHorse].aReward == null)
			{
				Control.dailyLoginManager.GetRewardsShowInfo(true, 7, this.showList[this.selectBossHorse].iRewardID, null);
			}
			else
			{
				this.sideWidth3 = this.showList[this.selectBossHorse].aReward.Length * this.guiRes.rects[57].width;
				this.curSelectEntrance.aRewards = this.showList[this.selectBossHorse].aReward;
			}
		}
		else if (this.curSelectEntrance.func == BtnFunc.jiejiuzuoqi)
		{
			this.SetSideWidth();
			if (this.showList[this.selectBossHorse].aReward == null)
			{
				Control.dailyLoginManager.GetRewardsShowInfo(true, 8, this.showList[this.selectBossHorse].iRewardID, null);
			}
			else
			{
				this.sideWidth3 = this.showList[this.selectBossHorse].aReward.Length * this.guiRes.rects[57].width;
				this.curSelectEntrance.aRewards = this.showList[this.selectBossHorse].aReward;
			}
		}
		else
		{
			// For non-boss entries the reward id comes from rewardDes through int.Parse. A
			// non-numeric rewardDes throws here.
			bool flag = false;
			if (this.curSelectEntrance.aRewards != null)
			{
				this.sideWidth3 = this.curSelectEntrance.aRewards.Length * this.guiRes.rects[57].width;
			}
			else
			{
				flag = true;
			}
			if (this.curSelectEntrance.aRewards == null && flag)
			{
				if (this.curSelectEntrance.func == BtnFunc.zuduifuben)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 0, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.yongzheshilian)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 1, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.jiqingtafang)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 2, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.baguazhenfa)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 3, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.quanminleitai)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 4, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.zhanduijingji)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 5, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.wuziyayun)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 6, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.diaoyudasai)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 9, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.cangbaotu)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 10, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.gonghuihuodong)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 11, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.zhenyinghuodong)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 12, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
				else if (this.curSelectEntrance.func == BtnFunc.fulifuben)
				{
					Control.dailyLoginManager.GetRewardsShowInfo(true, 13, int.Parse(this.curSelectEntrance.rewardDes), null);
				}
			}
		}
	}

	/// <summary>
	/// Passes the focus state on to every existing slider, so they stop reacting together with the
	/// window.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.sliderControl != null)
		{
			this.sliderControl.SetFoucs(ok);
		}
		if (this.sliderControl2 != null)
		{
			this.sliderControl2.SetFoucs(ok);
		}
		if (this.sliderControl3 != null)
		{
			this.sliderControl3.SetFoucs(ok);
		}
	}

	/// <summary>
	/// Releases each entry's icon and the icons of its cached rewards. It then releases the reward
	/// icons of every row in the list that showList points at, then clears the texture references.
	/// </summary>
	private void FreeIcons()
	{
		if (this.listPlayEntrance == null)
		{
			return;
		}
		for (int i = 0; i < this.listPlayEntrance.Count; i++)
		{
			if (this.listPlayEntrance[i] != null)
			{
				Resource.FreeIcon(this.listPlayEntrance[i].strIcon);
				this.listPlayEntrance[i].texIcon = null;
				if (this.listPlayEntrance[i].aRewards != null)
				{
					for (int j = 0; j < this.listPlayEntrance[i].aRewards.Length; j++)
					{
						if (this.listPlayEntrance[i].aRewards[j].texIcon != null)
						{
							Resource.FreeIcon(this.listPlayEntrance[i].aRewards[j].strIcon);
							this.listPlayEntrance[i].aRewards[j].texIcon = null;
						}
					}
				}
			}
		}
		if (this.showList != null)
		{
			for (int k = 0; k < this.showList.Count; k++)
			{
				if (this.showList[k].aReward != null)
				{
					for (int l = 0; l < this.showList[k].aReward.Length; l++)
					{
						Resource.FreeIcon(this.showList[k].aReward[l].strIcon);
						this.showList[k].aReward[l].texIcon = null;
					}
				}
			}
		}
	}
}
