/*
 * Hosts the welfare activity window: a scrollable list of activity buttons on the left and one
 * child panel for the selected activity type. Opening a type builds its child panel on first use,
 * and Action and Draw then route each frame to that one child through switches keyed by
 * currentAct. Every type without its own case goes to RankActivityGUI, built from the matching
 * entry in RankManager.AllRankAcitivies. Button clicks flow through GUIEvent, which either calls
 * OpenSonGUI directly or hands types 1 to 13 to rechargeAwardsManager.Init. Init must run before
 * Action or Draw, because it creates the slider and the cached row offsets.
 */
using System;
using UnityEngine;

public class PayActivityMainGUI : IGUI
{
	/// <summary>
	/// Layout source; rects and images are addressed by fixed indexes, with rects[8] the visible
	/// list viewport, rects[5] one list row and rects[2] the row button.
	/// </summary>
	private GUIResource guiRes;

	private GuiData gdata;

	/// <summary>
	/// Created in Init from rects[8] in screen coordinates; Free sets it to null, and every use
	/// checks for null.
	/// </summary>
	private SliderControl sliderControl;

	/// <summary>
	/// Vertical offset of the scrolled list content, written by the slider in Action and applied in
	/// MainWindow; it is zero or negative when scrolled.
	/// </summary>
	private float sliderY;

	/// <summary>
	/// Total height of the scrollable list content, computed once in Init from the button count.
	/// </summary>
	private float sideHeight;

	/// <summary>
	/// Row index into strTitles and actBtnList of the highlighted button. This is not an activity
	/// type code.
	/// </summary>
	public int selectType;

	/// <summary>
	/// Row index of the last clicked button; GUIEvent copies it into selectType once the switch is
	/// handled.
	/// </summary>
	public int tempSelectType;

	/// <summary>
	/// Positive scroll distance worked out by OpenSonGUI for the selected row; it is only read in
	/// Init, which applies it as a negative slide value.
	/// </summary>
	public float tempSliderY;

	/// <summary>
	/// Child panels, one per activity type given in each trailing comment; OpenSonGUI builds each
	/// one lazily, and FreeSonGUI closes it and sets it back to null.
	/// </summary>
	public FirstPayGUI firstPayGUI;//1

	public SinglePayGUI singlePayGUI;  //2

	public DailyFirstPayGUI dailyFirstPayGUI;  //4

	public MultiDayPayGUI multiDayPayGUI;   //6

	public DailyAccumulatedPayGUI dailyAccumulatedPayGUI;   //5

	public AccumulatedPayGUI accumulatedPayGUI;    //3

	public ConsumedGiftGUI consumedGiftGUI;   //7

	public ConsumedRankingGUI consumedRankingGUI;   //8

	public DigTreasureGUI relicDiggerGUI;   //30

	public RechargeRankingGUI rechargeRankingGUI;   //9

	public MysteryShopGUI mysteryShopGUI;   //38

	public PrerogativeFuBenGUI prerogativeFuBenGUI;   //31

	public WulinPartyGUI wulinPartyGUI;   //34

	public KillMonstersGUI killMonstersGUI;  //32

	public CollectionActivityGUI collectionActivityGUI;   //33

	public MonthCardGUI monthCardGUI;   //35

	public InvestAtivityGUI investAtivityGUI;   //36

	/// <summary>
	/// Panel for any type without a dedicated field; only one exists at a time, and it is rebuilt
	/// whenever OpenSonGUI reaches the default branch.
	/// </summary>
	public RankActivityGUI rankActivityGUI;

	public ConsumedRebateGUI consumedRebateGUI;   // 11

	public RechargeRebateGUI rechargeRebateGUI;     // 10

	public HolidayGiftGUI holidayGiftGUI;     //12

	public WeeklySaleGUI weeklySaleGUI;    //13

	public SpiritBlessGUI spiritBlessGUI;   // 37

	public int tempInt;   //临时存放type的值，防止更换咒符活动后会有一帧错位的现象

	/// <summary>
	/// Activity type code of the shown child panel; it stays 0 until OpenSonGUI runs, so an early
	/// Open goes to the rank activity lookup with type 0.
	/// </summary>
	public int currentAct;

	private Texture2D btnIndicator;

	private Texture2D[] texNew;
	
	/// <summary>
	/// Offsets of rects 2, 9, 10, 11 and 13 relative to the list viewport rects[8], since list rows
	/// are drawn inside a GUI group whose origin is that viewport.
	/// </summary>
	private float X_1;
	private float X_2;
	private float X_3;
	private float X_4;
	private float X_5;

	private float Y_1;
	private float Y_2;
	private float Y_3;
	private float Y_4;
	private float Y_5;

	/// <summary>
	/// Starts hidden; position and size come from the GUIResource layout, with x and y truncated to
	/// int.
	/// </summary>
	public PayActivityMainGUI()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_PayActivityMainGUI;
		this.guiRes = new GUIResource("PayActivityMainGUI", true, -1, -1);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
	}

	/// <summary>
	/// Registers the layout with the GUI manager's resource list.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	/// <summary>
	/// Shows the child panel for an activity type and syncs the list highlight to it. A case only
	/// builds, initialises, opens and focuses its panel when its field is null, so calling again
	/// with an open type only updates currentAct and the highlight. Panels for other types are left
	/// as they are.
	/// </summary>
	public void OpenSonGUI(int index )
	{
		currentAct = index;
		switch (index)
		{
		case 1:
			if (this.firstPayGUI == null)
			{
				this.firstPayGUI = new FirstPayGUI(this);
				this.firstPayGUI.Init();
				this.firstPayGUI.Open();
				this.firstPayGUI.SetFoucs(true);
			}
			break;
		case 2:
			if (this.singlePayGUI == null)
			{
				this.singlePayGUI = new SinglePayGUI(this);
				this.singlePayGUI.Init();
				this.singlePayGUI.Open();
				this.singlePayGUI.SetFoucs(true);
			}
			break;
		case 3:
			if (this.accumulatedPayGUI == null)
			{
				this.accumulatedPayGUI = new AccumulatedPayGUI(this);
				this.accumulatedPayGUI.Init();
				this.accumulatedPayGUI.Open();
				this.accumulatedPayGUI.SetFoucs(true);
			}
			break;
		case 4:
			if (this.dailyFirstPayGUI == null)
			{
				this.dailyFirstPayGUI = new DailyFirstPayGUI(this);
				this.dailyFirstPayGUI.Init();
				this.dailyFirstPayGUI.Open();
				this.dailyFirstPayGUI.SetFoucs(true);
			}
			break;
		case 5:
			if (this.dailyAccumulatedPayGUI == null)
			{
				this.dailyAccumulatedPayGUI = new DailyAccumulatedPayGUI(this);
				this.dailyAccumulatedPayGUI.Init();
				this.dailyAccumulatedPayGUI.Open();
				this.dailyAccumulatedPayGUI.SetFoucs(true);
			}
			break;
		case 6:
			if (this.multiDayPayGUI == null)
			{
				this.multiDayPayGUI = new MultiDayPayGUI(this);
				this.multiDayPayGUI.Init();
				this.multiDayPayGUI.Open();
				this.multiDayPayGUI.SetFoucs(true);
			}
			break;
		case 7:
			if (this.consumedGiftGUI == null)
			{
				this.consumedGiftGUI = new ConsumedGiftGUI(this);
				this.consumedGiftGUI.Init();
				this.consumedGiftGUI.Open();
				this.consumedGiftGUI.SetFoucs(true);
			}
			break;
		case 8:
			if (this.consumedRankingGUI == null)
			{
				this.consumedRankingGUI = new ConsumedRankingGUI(this);
				this.consumedRankingGUI.Init();
				this.consumedRankingGUI.Open();
				this.consumedRankingGUI.SetFoucs(true);
			}
			break;
		case 30:
			if (this.relicDiggerGUI == null)
			{
				this.relicDiggerGUI = new DigTreasureGUI(this);
				this.relicDiggerGUI.Init();
				this.relicDiggerGUI.Open();
				this.relicDiggerGUI.SetFoucs(true);
			}
			break;
		case 9:
			if (this.rechargeRankingGUI == null)
			{
				this.rechargeRankingGUI = new RechargeRankingGUI(this);
				this.rechargeRankingGUI.Init();
				this.rechargeRankingGUI.Open();
				this.rechargeRankingGUI.SetFoucs(true);
			}
			break;
		case 38:
			if (this.mysteryShopGUI == null)
			{
				// This type gets its panel from MysteryShopGUI.Instance instead of a constructor.
				mysteryShopGUI = MysteryShopGUI.Instance(this);
				this.mysteryShopGUI.Init();
				this.mysteryShopGUI.Open();
				this.mysteryShopGUI.SetFoucs(true);
			}
			break;
		case 31:
			if (this.prerogativeFuBenGUI == null)
			{
				this.prerogativeFuBenGUI = new PrerogativeFuBenGUI(this);
				this.prerogativeFuBenGUI.Init();
				this.prerogativeFuBenGUI.Open();
				this.prerogativeFuBenGUI.SetFoucs(true);
			}
			break;
		case 34:
			if (this.wulinPartyGUI == null)
			{
				this.wulinPartyGUI = new WulinPartyGUI(this);
				this.wulinPartyGUI.Init();
				this.wulinPartyGUI.Open();
				this.wulinPartyGUI.SetFoucs(true);
			}
			break;
		case 32:
			if (this.killMonstersGUI == null)
			{
				this.killMonstersGUI = new KillMonstersGUI(this);
				this.killMonstersGUI.Init();
				this.killMonstersGUI.Open();
				this.killMonstersGUI.SetFoucs(true);
			}
			break;
		case 33:
			if (this.collectionActivityGUI == null)
			{
				this.collectionActivityGUI = new CollectionActivityGUI(this);
				this.collectionActivityGUI.Init();
				this.collectionActivityGUI.Open();
				this.collectionActivityGUI.SetFoucs(true);
			}
			break;
		case 35:
			if (this.monthCardGUI == null)
			{
				this.monthCardGUI = new MonthCardGUI(this);
				this.monthCardGUI.Init();
				this.monthCardGUI.Open();
				this.monthCardGUI.SetFoucs(true);
			}
			break;
		case 36:
			if (this.investAtivityGUI == null)
			{
				this.investAtivityGUI = new InvestAtivityGUI(this);
				this.investAtivityGUI.Init();
				this.investAtivityGUI.Open();
				this.investAtivityGUI.SetFoucs(true);
			}
			break;
		case 11:
			if (this.consumedRebateGUI == null)
			{
				this.consumedRebateGUI = new ConsumedRebateGUI(this);
				this.consumedRebateGUI.Init();
				this.consumedRebateGUI.Open();
				this.consumedRebateGUI.SetFoucs(true);
			}
			break;
		case 10:
			if (this.rechargeRebateGUI == null)
			{
				this.rechargeRebateGUI = new RechargeRebateGUI(this);
				this.rechargeRebateGUI.Init();
				this.rechargeRebateGUI.Open();
				this.rechargeRebateGUI.SetFoucs(true);
			}
			break;
		case 12:
			if (this.holidayGiftGUI == null)
			{
				this.holidayGiftGUI = new HolidayGiftGUI(this);
				this.holidayGiftGUI.Init();
				this.holidayGiftGUI.Open();
				this.holidayGiftGUI.SetFoucs(true);
			}
			break;
		case 13:
			if (this.weeklySaleGUI == null)
			{
				this.weeklySaleGUI = new WeeklySaleGUI(this);
				this.weeklySaleGUI.Init();
				this.weeklySaleGUI.Open();
				this.weeklySaleGUI.SetFoucs(true);
			}
			break;
		case 37:
			if (this.spiritBlessGUI == null)
			{
				this.spiritBlessGUI = new SpiritBlessGUI(this);
				this.spiritBlessGUI.Init();
				this.spiritBlessGUI.Open();
				this.spiritBlessGUI.SetFoucs(true);
			}
			break;
		default:
			// The single rank activity slot is closed first, so switching between two rank types
			// replaces the panel instead of keeping the old one.
			if (this.rankActivityGUI != null)
			{
				this.rankActivityGUI.Close();
				this.rankActivityGUI = null;
			}
			RankActivity rankActivity = RankManager.AllRankAcitivies.Find((RankActivity item) =>
			{
				return item.type == index;
			});
			// If no rank activity has this type, rankActivityGUI stays null and the Action and
			// Draw dispatchers draw no child.
			if(rankActivity != null)
			{
				this.rankActivityGUI = new RankActivityGUI(rankActivity, this);
				// InitRankActivityStr runs before Init, unlike the other children.
				this.rankActivityGUI.InitRankActivityStr();
				this.rankActivityGUI.Init();
				this.rankActivityGUI.Open();
				this.rankActivityGUI.SetFoucs(true);
			}
			break;
		}
		
		// Finds the row whose act_type equals the opened type; the loop bound is strTitles.Length
		// while actBtnList is indexed, so actBtnList must hold at least that many entries. If no
		// row matches, selectType keeps its old value.
		for( int i = 0; i < Control.rechargeAwardsManager.strTitles.Length; i++ )
		{
			if( Control.rechargeAwardsManager.actBtnList[i].act_type == index )
			{
				selectType = i;
				//当滑块拉到底的时候更换界面操作不会联动
				if( (i + 1) * guiRes.rects[5].height > guiRes.rects[8].height)
				{
					// Example with row height 50, viewport 200 and 10 rows: i = 5 gives a row
					// bottom of 300, which is past 200, and 4 rows after it take 200, which is not
					// under 200, so tempSliderY = 250. i = 8 leaves 50 under 200, so tempSliderY =
					// (10 - 8) * 50 = 100. A row whose bottom fits in the first page leaves
					// tempSliderY unchanged.
					if( (Control.rechargeAwardsManager.strTitles.Length - (i + 1)) * guiRes.rects[5].height < guiRes.rects[8].height)
					{
						tempSliderY = (Control.rechargeAwardsManager.strTitles.Length - i) * guiRes.rects[5].height;
					}
					else
					{
						tempSliderY = i * guiRes.rects[5].height;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Closes every child that exists and sets each field to null, so a later OpenSonGUI rebuilds
	/// from scratch.
	/// </summary>
	public void FreeSonGUI()
	{
		if (this.firstPayGUI != null )
		{
			this.firstPayGUI.Close();
			this.firstPayGUI = null;
		}
		if (this.singlePayGUI != null)
		{
			this.singlePayGUI.Close();
			this.singlePayGUI = null;
		}
		if (this.accumulatedPayGUI != null)
		{
			this.accumulatedPayGUI.Close();
			this.accumulatedPayGUI = null;
		}
		if (this.dailyFirstPayGUI != null)
		{
			this.dailyFirstPayGUI.Close();
			this.dailyFirstPayGUI = null;
		}
		if (this.dailyAccumulatedPayGUI != null)
		{
			this.dailyAccumulatedPayGUI.Close();
			this.dailyAccumulatedPayGUI = null;
		}
		if (this.multiDayPayGUI != null)
		{
			this.multiDayPayGUI.Close();
			this.multiDayPayGUI = null;
		}
		if (this.consumedGiftGUI != null)
		{
			this.consumedGiftGUI.Close();
			this.consumedGiftGUI = null;
		}
		if (this.consumedRankingGUI != null)
		{
			this.consumedRankingGUI.Close();
			this.consumedRankingGUI = null;
		}
		if (this.relicDiggerGUI != null)
		{
			this.relicDiggerGUI.Close();
			this.relicDiggerGUI = null;
			// Leaving the dig panel also tells digTreasureManager to exit digging.
			Control.digTreasureManager.HandleExitDig(true, null);
		}
		if (this.rechargeRankingGUI != null)
		{
			this.rechargeRankingGUI.Close();
			this.rechargeRankingGUI = null;
		}
		if (this.mysteryShopGUI != null)
		{
			this.mysteryShopGUI.Close();
			this.mysteryShopGUI = null;
		}
		if (this.prerogativeFuBenGUI != null)
		{
			this.prerogativeFuBenGUI.Close();
			this.prerogativeFuBenGUI = null;
		}
		if (this.wulinPartyGUI != null)
		{
			this.wulinPartyGUI.Close();
			this.wulinPartyGUI = null;
		}
		if(this.killMonstersGUI != null)
		{
			this.killMonstersGUI.Close();
			this.killMonstersGUI = null;
		}
		if(this.collectionActivityGUI != null)
		{
			this.collectionActivityGUI.Close();
			this.collectionActivityGUI = null;
		}
		if(this.monthCardGUI != null)
		{
			this.monthCardGUI.Close();
			this.monthCardGUI = null;
		}
		if(this.investAtivityGUI != null)
		{
			this.investAtivityGUI.Close();
			this.investAtivityGUI = null;
		}
		if (this.consumedRebateGUI != null)
		{
			this.consumedRebateGUI.Close();
			this.consumedRebateGUI = null;
		}
		if (this.rechargeRebateGUI != null)
		{
			this.rechargeRebateGUI.Close();
			this.rechargeRebateGUI = null;
		}
		if (this.holidayGiftGUI != null)
		{
			this.holidayGiftGUI.Close();
			this.holidayGiftGUI = null;
		}
		if (this.weeklySaleGUI != null)
		{
			this.weeklySaleGUI.Close();
			this.weeklySaleGUI = null;
		}
		if (this.spiritBlessGUI != null)
		{
			this.spiritBlessGUI.Close();
			this.spiritBlessGUI = null;
		}
		if (this.rankActivityGUI != null)
		{
			this.rankActivityGUI.Close();
			this.rankActivityGUI = null;
		}
	}

	/// <summary>
	/// Forwards input handling to the child for the given type, using the same type-to-field
	/// mapping as OpenSonGUI; unknown types go to rankActivityGUI, and a null child is skipped.
	/// </summary>
	private void ActionSonGUI( int index )
	{
		switch (index)
		{
		case 1:
			if (this.firstPayGUI != null)
			{
				this.firstPayGUI.Action();
			}
			break;
		case 2:
			if (this.singlePayGUI != null)
			{
				this.singlePayGUI.Action();
			}
			break;
		case 3:
			if (this.accumulatedPayGUI != null)
			{
				this.accumulatedPayGUI.Action();
			}
			break;
		case 4:
			if (this.dailyFirstPayGUI != null)
			{
				this.dailyFirstPayGUI.Action();
			}
			break;
		case 5:
			if (this.dailyAccumulatedPayGUI != null)
			{
				this.dailyAccumulatedPayGUI.Action();
			}
			break;
		case 6:
			if (this.multiDayPayGUI != null)
			{
				this.multiDayPayGUI.Action();
			}
			break;
		case 7:
			if (this.consumedGiftGUI != null)
			{
				this.consumedGiftGUI.Action();
			}
			break;
		case 8:
			if (this.consumedRankingGUI != null)
			{
				this.consumedRankingGUI.Action();
			}
			break;
		case 30:
			if (this.relicDiggerGUI != null)
			{
				this.relicDiggerGUI.Action();
			}
			break;
		case 9:
			if (this.rechargeRankingGUI != null)
			{
				this.rechargeRankingGUI.Action();
			}
			break;
		case 38:
			if (this.mysteryShopGUI != null)
			{
				this.mysteryShopGUI.Action();
			}
			break;
		case 31:
			if (this.prerogativeFuBenGUI != null)
			{
				this.prerogativeFuBenGUI.Action();
			}
			break;
		case 34:
			if (this.wulinPartyGUI != null)
			{
				this.wulinPartyGUI.Action();
			}
			break;
		case 32:
			if (this.killMonstersGUI != null)
			{
				this.killMonstersGUI.Action();
			}
			break;
		case 33:
			if (this.collectionActivityGUI != null)
			{
				this.collectionActivityGUI.Action();
			}
			break;
		case 35:
			if(this.monthCardGUI != null)
			{
				this.monthCardGUI.Action();
			}
			break;
		case 36:
			if (this.investAtivityGUI != null)
			{
				this.investAtivityGUI.Action();
			}
			break;
		case 11:
			if (this.consumedRebateGUI != null)
			{
				this.consumedRebateGUI.Action();
			}
			break;
		case 10:
			if (this.rechargeRebateGUI != null)
			{
				this.rechargeRebateGUI.Action();
			}
			break;
		case 12:
			if (this.holidayGiftGUI != null)
			{
				this.holidayGiftGUI.Action();
			}
			break;
		case 13:
			if (this.weeklySaleGUI != null)
			{
				this.weeklySaleGUI.Action();
			}
			break;
		case 37:
			if (this.spiritBlessGUI != null)
			{
				this.spiritBlessGUI.Action();
			}
			break;
		default:
			if(this.rankActivityGUI != null)
			{
				this.rankActivityGUI.Action();
			}
			break;
		}
	}

	/// <summary>
	/// Draws the child for the given type, with the same mapping and null handling as ActionSonGUI.
	/// </summary>
	private void DrawSonGUI( int index )
	{
		switch (index)
		{
		case 1:
			if (this.firstPayGUI != null)
			{
				this.firstPayGUI.Draw();
			}
			break;
		case 2:
			if (this.singlePayGUI != null)
			{
				this.singlePayGUI.Draw();
			}
			break;
		case 3:
			if (this.accumulatedPayGUI != null)
			{
				this.accumulatedPayGUI.Draw();
			}
			break;
		case 4:
			if (this.dailyFirstPayGUI != null)
			{
				this.dailyFirstPayGUI.Draw();
			}
			break;
		case 5:
			if (this.dailyAccumulatedPayGUI != null)
			{
				this.dailyAccumulatedPayGUI.Draw();
			}
			break;
		case 6:
			if (this.multiDayPayGUI != null)
			{
				this.multiDayPayGUI.Draw();
			}
			break;
		case 7:
			if (this.consumedGiftGUI != null)
			{
				this.consumedGiftGUI.Draw();
			}
			break;
		case 8:
			if (this.consumedRankingGUI != null)
			{
				this.consumedRankingGUI.Draw();
			}
			break;
		case 30:
			if (this.relicDiggerGUI != null)
			{
				this.relicDiggerGUI.Draw();
			}
			break;
		case 9:
			if (this.rechargeRankingGUI != null)
			{
				this.rechargeRankingGUI.Draw();
			}
			break;
		case 38:
			if (this.mysteryShopGUI != null)
			{
				this.mysteryShopGUI.Draw();
			}
			break;
		case 31:
			if (this.prerogativeFuBenGUI != null)
			{
				this.prerogativeFuBenGUI.Draw();
			}
			break;
		case 34:
			if (this.wulinPartyGUI != null)
			{
				this.wulinPartyGUI.Draw();
			}
			break;
		case 32:
			if (this.killMonstersGUI != null)
			{
				this.killMonstersGUI.Draw();
			}
			break;
		case 33:
			if (this.collectionActivityGUI != null)
			{
				this.collectionActivityGUI.Draw();
			}
			break;
		case 35:
			if (this.monthCardGUI != null)
			{
				this.monthCardGUI.Draw();
			}
			break;
		case 36:
			if (this.investAtivityGUI != null)
			{
				this.investAtivityGUI.Draw();
			}
			break;
		case 11:
			if (this.consumedRebateGUI != null)
			{
				this.consumedRebateGUI.Draw();
			}
			break;
		case 10:
			if (this.rechargeRebateGUI != null)
			{
				this.rechargeRebateGUI.Draw();
			}
			break;
		case 12:
			if (this.holidayGiftGUI != null)
			{
				this.holidayGiftGUI.Draw();
			}
			break;
		case 13:
			if (this.weeklySaleGUI != null)
			{
				this.weeklySaleGUI.Draw();
			}
			break;
		case 37:
			if (this.spiritBlessGUI != null)
			{
				this.spiritBlessGUI.Draw();
			}
			break;
		default:
			if(this.rankActivityGUI != null)
			{
				this.rankActivityGUI.Draw();
			}
			break;
		}
	}
	
	/// <summary>
	/// Passes focus to every existing child, not only the one for currentAct.
	/// </summary>
	private void SetSonGUIFoucs( bool ok )
	{
		if (this.firstPayGUI != null)
		{
			this.firstPayGUI.SetFoucs(ok);
		}
		if (this.singlePayGUI != null)
		{
			this.singlePayGUI.SetFoucs(ok);
		}
		if (this.accumulatedPayGUI != null)
		{
			this.accumulatedPayGUI.SetFoucs(ok);
		}
		if (this.dailyFirstPayGUI != null)
		{
			this.dailyFirstPayGUI.SetFoucs(ok);
		}
		if (this.dailyAccumulatedPayGUI != null)
		{
			this.dailyAccumulatedPayGUI.SetFoucs(ok);
		}
		if (this.multiDayPayGUI != null)
		{
			this.multiDayPayGUI.SetFoucs(ok);
		}
		if (this.consumedGiftGUI != null)
		{
			this.consumedGiftGUI.SetFoucs(ok);
		}
		if (this.consumedRankingGUI != null)
		{
			this.consumedRankingGUI.SetFoucs(ok);
		}
		if (this.relicDiggerGUI != null)
		{
			this.relicDiggerGUI.SetFoucs(ok);
		}
		if (this.rechargeRankingGUI != null)
		{
			this.rechargeRankingGUI.SetFoucs(ok);
		}
		if (this.mysteryShopGUI != null)
		{
			this.mysteryShopGUI.SetFoucs(ok);
		}
		if (this.prerogativeFuBenGUI != null)
		{
			this.prerogativeFuBenGUI.SetFoucs(ok);
		}
		if (this.wulinPartyGUI != null)
		{
			this.wulinPartyGUI.SetFoucs(ok);
		}
		if(this.killMonstersGUI != null)
		{
			this.killMonstersGUI.SetFoucs(ok);
		}
		if(this.collectionActivityGUI != null)
		{
			this.collectionActivityGUI.SetFoucs(ok);
		}
		if(this.monthCardGUI != null)
		{
			this.monthCardGUI.SetFoucs(ok);
		}
		if(this.investAtivityGUI != null)
		{
			this.investAtivityGUI.SetFoucs(ok);
		}
		if (this.consumedRebateGUI != null)
		{
			this.consumedRebateGUI.SetFoucs(ok);
		}
		if (this.rechargeRebateGUI != null)
		{
			this.rechargeRebateGUI.SetFoucs(ok);
		}
		if (this.holidayGiftGUI != null)
		{
			this.holidayGiftGUI.SetFoucs(ok);
		}
		if (this.weeklySaleGUI != null)
		{
			this.weeklySaleGUI.SetFoucs(ok);
		}
		if (this.spiritBlessGUI != null)
		{
			this.spiritBlessGUI.SetFoucs(ok);
		}
		if(this.rankActivityGUI != null)
		{
			this.rankActivityGUI.SetFoucs(ok);
		}
	}

    /// <summary>
    /// Child area from rects[6]; this class never reads it, so it is only used by callers.
    /// </summary>
    public Rect SonGUIRect
    {
        get { return guiRes.rects[6]; }
    }

	/// <summary>
	/// Loads textures, caches row offsets relative to the viewport, and builds the slider. The
	/// order matters: tempSliderY must already be set by an earlier OpenSonGUI for the saved scroll
	/// to be applied here.
	/// </summary>
	public void Init()
	{
		btnIndicator = Resource.LoadUI("ui_biankuangxiaoguo1", typeof(Texture2D));
		X_1 = guiRes.rects[2].x - guiRes.rects[8].x;
		Y_1 = guiRes.rects[2].y - guiRes.rects[8].y;
		X_2 = guiRes.rects[9].x - guiRes.rects[8].x;
		Y_2 = guiRes.rects[9].y - guiRes.rects[8].y;
		X_3 = guiRes.rects[10].x - guiRes.rects[8].x;
		Y_3 = guiRes.rects[10].y - guiRes.rects[8].y;
		X_4 = guiRes.rects[11].x - guiRes.rects[8].x;
		Y_4 = guiRes.rects[11].y - guiRes.rects[8].y;
		X_5 = guiRes.rects[13].x - guiRes.rects[8].x;
		Y_5 = guiRes.rects[13].y - guiRes.rects[8].y;
		// The slider gets rects[8] shifted by the window origin, because it works in screen
		// coordinates while drawing happens inside the window group.
		sliderControl = new SliderControl(new Rect(this.guiRes.rects[8].x + this.gdata.x, this.guiRes.rects[8].y + this.gdata.y, this.guiRes.rects[8].width, this.guiRes.rects[8].height), Control.inputManager, this.gdata, 0f, 0);
		// Example: 6 buttons, a row height of 60, and rects[5] sitting 10 below the viewport top
		// gives 6 * 60 + 10 = 370. This uses actBtnList.Count, while MainWindow draws
		// strTitles.Length rows.
		sideHeight = Control.rechargeAwardsManager.actBtnList.Count * guiRes.rects[5].height + (guiRes.rects[5].y - guiRes.rects[8].y);
		sliderY = 0.0f;
		if(tempSliderY > 0f)
			sliderControl.SetSlideValue = -tempSliderY;
		texNew = new Texture2D[2]; 
		texNew[0] = Resource.LoadUI("ui_new_001",typeof(Texture2D));
		texNew[1] = Resource.LoadUI("ui_new_002",typeof(Texture2D));
	}
	
	/// <summary>
	/// Releases the layout, the textures and the slider, then closes all children. gdata becomes
	/// null, which turns Action and Draw into no-ops after Close.
	/// </summary>
	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		Resources.UnloadAsset(btnIndicator);
		btnIndicator = null;
		if(texNew != null)
		{
			for(int i = 0;i<texNew.Length;i++)
			{
				Resources.UnloadAsset(texNew[i]);
				texNew[i] = null;
			}
			texNew = null;
		}
		this.sliderControl = null;
		FreeSonGUI();
	}

	/// <summary>
	/// Reopens the panel for the remembered currentAct.
	/// </summary>
	public void Open()
	{
		this.gdata.isShow = true;
		OpenSonGUI(currentAct);
	}
	
	public void Close()
	{
		Free();
	}

	/// <summary>
	/// Runs only while focused: the child handles input first, then the slider updates sliderY from
	/// the content height sideHeight.
	/// </summary>
	public void Action()
	{
		if (this.gdata != null && this.gdata.isFocus)
		{
			ActionSonGUI(currentAct);
		}
		if (this.sliderControl != null && this.gdata != null && this.gdata.isFocus)
		{
			this.sliderY = this.sliderControl.SliderUpDown(sideHeight, 0.0f, false);
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			// Everything in MainWindow is positioned relative to this window group.
			GUI.BeginGroup(new Rect((float)this.gdata.x, (float)this.gdata.y, (float)this.gdata.width, (float)this.gdata.height));
			MainWindow(this.gdata.id);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Draws the frame, the return button, the active child, the title and the activity list, then
	/// the recharge and VIP buttons and the scroll bar. Any button that fires an event returns at
	/// once, so nothing more is drawn in that frame after a close or switch request.
	/// </summary>
	private void MainWindow(int windowID)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects [17], this.guiRes.images [17], 80);
		//返回按钮
		if (GUI.Button (this.guiRes.rects [38], string.Empty, CommonStyle.returnButtonStyle)) {
			GUIEvent (0);
			return;
		} else {
			DrawSonGUI (currentAct);
			MyGUI.Label (this.guiRes.rects [65], S._("福利"), CommonText.str30leftStyles [0], 1f, default(Color));
			Graphics.DrawTextureWithPixBorder(this.guiRes.rects [4], this.guiRes.images [4], 50);
			Graphics.DrawTextureWithPixBorder(this.guiRes.rects [1], this.guiRes.images [4], 50);
			// The outer group clips rows to the viewport, and the inner group shifts them by
			// sliderY across the full content height, so rows use the cached viewport-relative
			// offsets plus i times the row height.
			GUI.BeginGroup (this.guiRes.rects [8]);
			GUI.BeginGroup (new Rect (0f, this.sliderY, this.guiRes.rects [8].width, this.sideHeight));
			for (int i = 0; i < Control.rechargeAwardsManager.strTitles.Length; i++) {
			
				// The selected row is drawn in the reversed style and its click is ignored.
				if (this.selectType == i) {
					GUI.Button (new Rect ( X_1  , Y_1 + i * this.guiRes.rects [5].height, this.guiRes.rects [2].width, this.guiRes.rects [2].height), string.Empty, CommonStyle.buttonStyle62Reverse);
				} else {
					// A click only counts when sliderControl.IsClick is also true.
					if (GUI.Button (new Rect ( X_1 , Y_1 + i * this.guiRes.rects [5].height, this.guiRes.rects [2].width, this.guiRes.rects [2].height), string.Empty, CommonStyle.buttonStyle62) 
					    && this.sliderControl.IsClick)
					{
						tempSelectType = i;
						if (this.tempSelectType != this.selectType) {
							// The type is kept in tempInt for GUIEvent instead of being read back
							// from the list later.
							tempInt = Control.rechargeAwardsManager.actBtnList[i].act_type;
							GUIEvent (3);
						}
					}
				}
				if(Control.rechargeAwardsManager.actBtnList[i].act_icon_text != null)
				{
					// The icon is cast with as, so an icon object that is not a Texture2D is
					// passed on as null.
					GUI.DrawTexture(new Rect(X_5, Y_5 + i * this.guiRes.rects[5].height, this.guiRes.rects[13].width, this.guiRes.rects[13].height), Control.rechargeAwardsManager.actBtnList[i].act_icon_text as Texture2D);
				}
				// GUIStyle is a reference type, so this changes the shared style object; wrapping
				// is turned off for the one-line title and set back to true afterwards for other
				// users.
				GUIStyle style = CommonText.str18leftStyles[0];
				style.wordWrap = false;
				MyGUI.Label (new Rect (X_4   , Y_4 + i * this.guiRes.rects [5].height, this.guiRes.rects [11].width, this.guiRes.rects [11].height), Control.rechargeAwardsManager.strTitles[i], style, 1f, default(Color));

				style.wordWrap = true;
				int im;
				im = Control.rechargeAwardsManager.actBtnList[i].times;
				// A badge with the count is only drawn for positive times values.
				if (im > 0) {
					GUI.DrawTexture (new Rect(X_2 , Y_2 + i * this.guiRes.rects [5].height, this.guiRes.rects [9].width, this.guiRes.rects [9].height), this.guiRes.images [9]);
					GUI.Label (new Rect(X_2 , Y_2 + i * this.guiRes.rects [5].height, this.guiRes.rects [9].width, this.guiRes.rects [9].height), im.ToString (), CommonText.str18middleStyles [0]);
				}
				if(Control.rechargeAwardsManager.actBtnList[i].isNeedShowNewer)
				{
					// Blinks on a half-second cycle: for example, at t = 1.1 the remainder is 0.1,
					// so frame 0 shows, and at t = 1.3 the remainder is 0.3, so frame 1 shows.
					if(Time.time % 0.5f < 0.25f)
					{
						GUI.DrawTexture (new Rect( X_3, Y_3+ i * this.guiRes.rects [5].height,this.guiRes.rects[10].width,this.guiRes.rects[10].height),texNew[0]);
					}
					else
					{
						GUI.DrawTexture (new Rect( X_3, Y_3+ i * this.guiRes.rects [5].height,this.guiRes.rects[10].width,this.guiRes.rects[10].height),texNew[1]);	
					}
				}
			}
			GUI.EndGroup ();
			GUI.EndGroup ();
			//充值
			if (GUI.Button (this.guiRes.rects [12], string.Empty, CommonStyle.rechargeBtnStyle)) {
				GUIEvent (4);
				return;
			}

			//VIP
			if(FightGUI.isNeedShowVIP && GUI.Button(this.guiRes.rects[27], string.Empty, CommonStyle.vipBtnStyle))
			{
				GUIEvent(5);
				return;
			}
		}
		// The scroll bar is drawn after the list groups close, in window coordinates taken from
		// the slider.
		if (this.sliderControl != null && this.sliderControl.IsNeedDrawBar) {
			GUI.Label (this.sliderControl.SliderBarRect (), "", CommonStyle.sliderBarStyle);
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
	/// Handles window events: 0 closes this window, 3 switches activity, 4 opens recharge, and 5
	/// opens the VIP description. The event type is recorded on the manager even when the event is
	/// then ignored because the window lacks focus or the input manager reports false.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		Control.guiManager.CloseGUI(GUIDef.GUI_TipsInfoGUI);
		if (eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_PayActivityMainGUI);
			return;
		}
		else if (eventType == 3)//打开新界面
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
			// Types 1 to 13 are switched through rechargeAwardsManager.Init; all other types call
			// OpenSonGUI here directly. In both paths the highlight moves to the clicked row.
			if (tempInt > 0 && tempInt <= 13) {
				Control.rechargeAwardsManager.Init (true, tempInt, 0, null);
				this.selectType = tempSelectType;
			} else {
				OpenSonGUI (tempInt);
				this.selectType = tempSelectType;
			}
		}
		else if (eventType == 4)
		{
			// All GUIs are closed before the recharge handler runs, including this one.
			Control.guiManager.CloseAllGUI();
			Control.playerManager.HandleRecharge();
		}
		else if (eventType == 5)
		{
			Control.guiManager.CloseAllGUI();
			Control.guiManager.OpenGUI(new VIPDesGUI(0));
		}
	}

	/// <summary>
	/// Sets focus on the window, then the slider, then every existing child.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.sliderControl != null)
		{
			this.sliderControl.SetFoucs(ok);
		}
		SetSonGUIFoucs(ok);
	}
}
