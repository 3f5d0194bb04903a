/*
 * Keeps the client's copy of the player's bag and warehouse and talks to the server about them.
 * Slot arrays and several flags are static and shared, and each request method takes isReq to
 * either send a numbered message or parse its reply. Full contents arrive through InitPackageData
 * and ReadPropsArrayFromMsg. Single-slot updates go through PackageChange and PackageChangeWrite,
 * which diff old and new slots into merged gain and loss lists; PackageChangeBroadCast then
 * refreshes open windows and tasks. Two binary tables supply item acquisition routes and expansion
 * costs, and an HP potion shortcut is recomputed after bag changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

//======================背包，仓库管理================

// 功能(1)请求背包数据（服务器推送）、扩容（Gui-request包裹数据或扩容）；

//=================================================== 

public class PackageManager
{
	
	/// <summary>
	/// Every GUI, NPC, timer, task, audio and manager call in this class goes through the Control
	/// property backed by this field. The parameterless constructor leaves it null, so those
	/// methods need an instance built with the Control-taking constructor or given one through the
	/// property.
	/// </summary>
	private Control control;
	/// <summary>
	/// Cleared when a successful 1300 reply for the bag is parsed in InitPackageData. Set back to
	/// true when that reply reports -1 or -2, or when a PackageChange message for the bag reports
	/// -1 or -2.
	/// </summary>
	public static bool isNeedUpdatePackage = false;			// 请求背包数据的标志位（默认没请求过，第一次需要获取）;
	public static bool isNeedUpdateWareHouse = false;		// 请求仓库数据的标志位（默认没请求过，第一次需要获取）;
	
	/// <summary>
	/// Rebuilt together with listExtOrSellProps by InitExtOrSellData, so index i of both lists
	/// refers to the same bag item. PropsExtract sends this guid list for a batch extraction when
	/// no single guid is given.
	/// </summary>
	public static List<long> listExtOrSellGuid = null;		// 用于批量提炼、出售的guid;
	public static List<Props> listExtOrSellProps = null;	// 用于批量提炼、出售的物品列表;
	
	/// <summary>
	/// Length equals the bag's slot count, and element i holds the item at 1-based slot i + 1.
	/// Empty slots hold placeholder Props whose id is -1 rather than null. ReadPropsArrayFromMsg
	/// replaces the whole array, the expand replies grow it, and PackageChangeWrite,
	/// DeleteOnePropsByGuid and SplitProps patch single slots in place.
	/// </summary>
	public static Props[] PackageProps = null;				// 包裹物品位置数据	
	public static Props[] WarehouseProps = null;			// 仓库物品位置数据	

	/// <summary>
	/// Filled in InitPackageData from the short that precedes the array block of a successful 1300
	/// reply. The expand handlers resize the slot arrays without touching these two values.
	/// </summary>
	public static int PackageMaxSize = 0;					// 包裹原始最大容量
	public static int WarehouseMaxSize = 0;					// 仓库原始最大容量
	
	/// <summary>
	/// Keyed by the 1-based slot number being unlocked, so each entry is the price of one extra
	/// slot. HandleExpandPackage adds up the entries between the current size and the target. Both
	/// dictionaries are loaded by InitExpandCostData(true) and released by
	/// InitExpandCostData(false).
	/// </summary>
	private Dictionary<byte, ExpandCost> expandPackageCost = null;		// <包裹需要扩充至的那个格子, 消耗情况>
	private Dictionary<byte, ExpandCost> expandWarehouseCost = null;	// <仓库需要扩充至的那个格子, 消耗情况>
	
	/// <summary>
	/// MoveProps sets this when it sends a move. The next PackageChangeWrite then skips the gained
	/// and lost chat lines and the gain popup, and clears the flag when it finishes. A failed move
	/// reply clears it straight away.
	/// </summary>
	public static bool isNextPackChangeNotPost = false;			// 下次包裹变动不显示获取提示;
	/// <summary>
	/// While set, PackageChangeBroadCast does not pass removed items to the task manager's consume
	/// event. MoveProps sets it for moves with iStackType 1, and PackageChangeWrite clears it at
	/// the end of every change.
	/// </summary>
	public static bool isNextDeletePropNotBroadcastMission = false;// 下次包裹变动道具减少时不发送任务广播;
	
	/// <summary>
	/// The item whose details InitSelectProps asks for. ReadSelectPropsFromMsg fills it in place
	/// when the reply's guid matches, or replaces it otherwise.
	/// </summary>
	private Props selectProps = null;						// 选择的物品	
	/// <summary>
	/// Replaced with a fresh object on every successful detail reply. It is only filled with
	/// strengthening, star, fengling and stone data when that reply flags develop data.
	/// </summary>
	public static EquipmentManager.EquipDevelop SelectEquipDevelop = null;			// 选择物品的养成属性
	
	/// <summary>
	/// Set by UseStones before any of its checks run, and read back through CurSelectStone.
	/// </summary>
	private Props selectStone = null;				// 选中的宝石;
	
	// ====================【玩家HP药品使用】==================
	public static VIPPermission HP_Permission = null;
	/// <summary>
	/// Rebuilt by CheckMedicineBtnUpdate from the HP potions in the bag. It is null when no usable
	/// potion is found; otherwise it holds the summed stack, level and icon of the highest level
	/// present.
	/// </summary>
	public static PropsBuffer HP_BUFF = null;			// 玩家使用血药时产生的buffer;
	/// <summary>
	/// Cleared when a 2203 potion request is sent and set again when any reply to it is parsed.
	/// While false, UseHpMedicine returns before sending, so repeated taps cannot queue several
	/// requests.
	/// </summary>
	public static bool isCanUseMedicine = true;				// 是否可以使用药品;
	/// <summary>
	/// The bag's HP potion slot objects found by the last CheckMedicineBtnUpdate. UseHpMedicine
	/// searches it for a guid by level when the caller passes none.
	/// </summary>
	private List<Props> MedicineList = null;				// 暂存找到的药品数组;
	/// <summary>
	/// A new two-unit timer is created and registered with the event timer manager each time a
	/// potion request is sent.
	/// </summary>
	private UseMedicineTimeEvent useMedicineTimeEvent = null;	// 使用药品时的计时器;

	
	public const int C_WARE_HOUSE = 2;		// 仓库 (EnumManager.iEnumPackage[2])
	public enum SelfRemainSpace { EQUIP = 3 }	// 进副本前背包至少要空出的格子数
	public enum EnumPackage { Item = 2 }		// Reward.iType of an item

	// ==================【物品dropInfo】
	public static Dictionary<int , List<DropInfo> >dicPropsDropInfo=null;// <物品id ,dropinfo>
	/// <summary>
	/// Business is set equal to Store, so both are 0 and the members after it count on from there:
	/// NPC is 1, JiShou 2, and so on up to Other at 11.
	/// </summary>
	public enum DropType
	{
		Store,			// 商城
		Business = Store,
		NPC,			// npc
		JiShou,			// 系统寄售
		FuBen,			// 副本
		YeWai,			// 野外
		WanFa,			// 玩法
		KuaFu,			// 跨服
		YunYingHuoDong,	// 运营活动
		GongHui, 		// 公会推图
		ZhenYing,		// 阵营日
		VIPDes,			// VIP
		Other,			// 文本说明
	}
	/// <summary>
	/// One acquisition route for one item, built by LoadPropsDropInfo. Which fields are filled
	/// depends on enumDropType: targetVector2 only for YeWai, strSerchName only for JiShou, and
	/// Other entries carry only the button text.
	/// </summary>
	public class DropInfo
	{
		public int iPropsID;					// 物品Id
		public DropType enumDropType;			// 获取方式
		public string strBtnName;				// 按钮名称
		public int iTargetID;					// npc或副本id(普通活动副本活动以及金币副本枚举类型)或玩法系统描述表id或vip等级或商城子类型
		public Vector2 targetVector2;			// 野外位置
		public string strSerchName;				// 寄售筛选名称
	};
	
	public Control Control
	{
		get
		{
			return control;
		}
		set
		{
			control = value;
		}
	}
	
	/// <summary>
	/// 跟踪钓鱼NPC
	/// </summary>
	public void TrackFishingNPC()
	{
		// Tracking is refused unless the current scene type is EScene or EWild; in any other scene
		// a tip is shown and nothing is tracked.
		if(SceneManager.sceneCore.eSceneType != ComponentEngine.ESceneType.EScene
			&& SceneManager.sceneCore.eSceneType != ComponentEngine.ESceneType.EWild)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请先回到主城，再进行追踪！")));
			return;
		}
		
		// The player's camp value picks which NPC id to track. Only camps 1 and 2 are handled, and
		// any other value shows a tip instead.
		if(PlayerManager.player.bCamp == 1)
		{
			Control.npcManager.TrackNPC(1630800123, true);
		}else if(PlayerManager.player.bCamp == 2)
		{
			Control.npcManager.TrackNPC(1630800122, true);
		}else
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("你尚未加入阵营，无法自动追踪"), CommonText.textColors[7]));
		}
	}

	/// <summary>
	/// 加载物品获取途径表
	/// </summary>
	public void LoadPropsDropInfo(bool isLoad)
	{
		// Passing false releases the route dictionary so the table can be reloaded later; nothing
		// is read from disk in that case.
		if (!isLoad)
		{
			if (dicPropsDropInfo != null)
			{
				dicPropsDropInfo.Clear();
				dicPropsDropInfo=null;
			}
			return;
		}
		
		// An already loaded, non-empty dictionary makes repeated loads do nothing. A null or empty
		// one causes the table to be read again.
		if ((dicPropsDropInfo != null) && (dicPropsDropInfo.Count > 0))
		{
			return;
		}
		
		// When the table cannot be opened the reader is null, and the dictionary keeps whatever it
		// held before, which can be null.
		FileIO reader = Resource.ReadTable("ti_huoqu_tujing.dat", 
		true);
		if (reader != null)
		{
			dicPropsDropInfo=new Dictionary<int, List<DropInfo>>();
			
			//物品总数量
			short num = reader.GetShort();
			// Each record holds an int item id followed by route fields in a fixed order: shop
			// short, NPC string, consignment string, dungeon string, wild string, play string,
			// cross-server string, event short, guild short, camp short, VIP short and a free-text
			// string. Every field is read even when it is unused, otherwise the next record would
			// start at the wrong place.
			for (int i = 0; i < num; i++)
			{
				List<DropInfo>listDropInfo=new List<DropInfo>();	//	一条物品记录可以对应多个获取方式
				int iPropsID= reader.GetInt();

				//商店id
				short iShopId = reader.GetShort();
				// For the short fields, -1 marks "no route of this kind"; the string fields use
				// the text "-1" for the same purpose.
				if (-1 != iShopId)
				{
					DropInfo propsDropInfo=new DropInfo();	
					propsDropInfo.iPropsID=iPropsID;
					propsDropInfo.enumDropType=DropType.Store;
					propsDropInfo.strBtnName=S._("点击前往");
					propsDropInfo.iTargetID=iShopId;
					listDropInfo.Add(propsDropInfo);
				}

				//npc
				string strNpcIDs = reader.GetString();
				if (strNpcIDs != "-1")
				{
					// The NPC field lists "label,id" pairs separated by '|'. For example
					// "Shop,1001|Smith,1002" yields two NPC routes labelled Shop and Smith with
					// iTargetID 1001 and 1002. A pair without exactly two parts is logged and
					// skipped, and int.Parse throws on an id that is not a number.
					string[] strSplitNpc = strNpcIDs.Split('|');
					if (strSplitNpc.Length >= 1)
					{
						for (int j = 0; j < strSplitNpc.Length; j++)
						{
							DropInfo propsDropInfo=new DropInfo();
							string[] strNpcParam = strSplitNpc[j].Split(',');
							if (strNpcParam.Length != 2)
							{
								Debuger.LogError(string.Format("道具ID={0}的NPC商店获取途径填写有误!",iPropsID));
								continue;
							}
							
							int iTargetID = int.Parse(strNpcParam[1]);
							string strBtnName = strNpcParam[0];
							propsDropInfo.iPropsID=iPropsID;
							propsDropInfo.enumDropType=DropType.NPC;
							propsDropInfo.strBtnName=strBtnName;
							propsDropInfo.iTargetID=iTargetID;
							listDropInfo.Add(propsDropInfo);
						}
					}
				}

				//寄售筛选名称
				string strSerch = reader.GetString();
				// A consignment route carries only the search name and a fixed button label;
				// iTargetID stays 0.
				if (strSerch != "-1")
				{
					DropInfo propsDropInfo=new DropInfo();
					propsDropInfo.iPropsID=iPropsID;
					propsDropInfo.enumDropType=DropType.JiShou;
					propsDropInfo.strBtnName=S._("点击前往");
					propsDropInfo.strSerchName=strSerch;
					listDropInfo.Add(propsDropInfo);
				}

				//副本执行的协议
				string strFuBenType = reader.GetString();
				if (strFuBenType != "-1")
				{
					// Dungeon routes use the same "label,id|label,id" layout as the NPC field.
					string[] strSplitFuBen = strFuBenType.Split('|');
					if (strSplitFuBen.Length >= 1)
					{
						for (int j = 0; j < strSplitFuBen.Length; j++)
						{
							DropInfo propsDropInfo=new DropInfo();
							string[] strFuBenParam = strSplitFuBen[j].Split(',');
							if (strFuBenParam.Length != 2)
							{
								Debuger.LogError(string.Format("道具ID={0}的副本获取途径填写有误!",iPropsID));
								continue;
							}
							
							int iTargetID = int.Parse(strFuBenParam[1]);
							string strBtnName = strFuBenParam[0];
							propsDropInfo.iPropsID=iPropsID;
							propsDropInfo.enumDropType=DropType.FuBen;
							propsDropInfo.strBtnName=strBtnName;
							propsDropInfo.iTargetID=iTargetID;
							listDropInfo.Add(propsDropInfo);
						}
					}
				}
				
				//野外
				string strSceneId = reader.GetString();
				if (strSceneId != "-1")
				{
					// Each wild entry needs four comma-separated parts: label, scene id, x and y.
					// For example "Field,20,35,60" gives iTargetID 20 and targetVector2 (35, 60).
					// Entries with any other part count are logged and skipped.
					string[] strSplitSceneId = strSceneId.Split('|');
					if (strSplitSceneId.Length >= 1)
					{
						for (int j = 0; j < strSplitSceneId.Length; j++)
						{
							DropInfo propsDropInfo=new DropInfo();
							string[] strSceneParam = strSplitSceneId[j].Split(',');
							if (strSceneParam.Length != 4)
							{
								Debuger.LogError(string.Format("道具ID={0}的野外获取途径填写有误!",iPropsID));
								continue;
							}
							
							int iTargetID = int.Parse(strSceneParam[1]);
							string strBtnName = strSceneParam[0];
							int iUX = int.Parse(strSceneParam[2]);
							int iUY = int.Parse(strSceneParam[3]);
							propsDropInfo.iPropsID=iPropsID;
							propsDropInfo.enumDropType=DropType.YeWai;
							propsDropInfo.strBtnName=strBtnName;
							propsDropInfo.iTargetID=iTargetID;
							propsDropInfo.targetVector2=new Vector2(iUX,iUY);
							listDropInfo.Add(propsDropInfo);
						}
					}
				}

				//玩法
				string strWanFa = reader.GetString();
				if (strWanFa != "-1")
				{
					// Play entries are bare integers separated by '|'. The button label comes from
					// Control.fightGUI.kfs when that id is a key, otherwise the default text is
					// used, so Control and fightGUI must already exist when the table is loaded.
					string[] strSplitFa = strWanFa.Split('|');
					if (strSplitFa.Length >= 1)
					{
						for (int j = 0; j < strSplitFa.Length; j++)
						{
							DropInfo propsDropInfo=new DropInfo();
							int iType = int.Parse(strSplitFa[j]); 
							
							propsDropInfo.iPropsID=iPropsID;
							propsDropInfo.enumDropType=DropType.WanFa;
							//玩法获取途径
							if (Control.fightGUI.kfs.ContainsKey(iType))
							{
								propsDropInfo.strBtnName=Control.fightGUI.kfs[iType].str_xitong_mingcheng;
							}
							else
							{
								propsDropInfo.strBtnName=S._("点击前往");
							}
							propsDropInfo.iTargetID=iType;
							listDropInfo.Add(propsDropInfo);
						}
					}
				}
				
				//跨服
				string strKuafu = reader.GetString();
				// Cross-server entries are parsed exactly like play entries, including the kfs
				// label lookup, but tagged KuaFu.
				if (strKuafu != "-1")
				{
					string[] strSplitKua = strKuafu.Split('|');
					if (strSplitKua.Length >= 1)
					{
						for (int j = 0; j < strSplitKua.Length; j++)
						{
							DropInfo propsDropInfo=new DropInfo();
							int iType = int.Parse(strSplitKua[j]); 
							
							propsDropInfo.iPropsID=iPropsID;
							propsDropInfo.enumDropType=DropType.KuaFu;
							//玩法获取途径
							if (Control.fightGUI.kfs.ContainsKey(iType))
							{
								propsDropInfo.strBtnName=Control.fightGUI.kfs[iType].str_xitong_mingcheng;
							}
							else
							{
								propsDropInfo.strBtnName=S._("点击前往");
							}
							propsDropInfo.iTargetID=iType;
							listDropInfo.Add(propsDropInfo);
						}
					}
				}

				//运营活动
				short iActiveId = reader.GetShort();
				// Any value other than -1 becomes an event route whose iTargetID is that value.
				if (-1 != iActiveId)
				{
					DropInfo propsDropInfo=new DropInfo();	
					propsDropInfo.iPropsID=iPropsID;
					propsDropInfo.enumDropType=DropType.YunYingHuoDong;
					propsDropInfo.strBtnName=S._("点击前往");
					propsDropInfo.iTargetID=iActiveId;
					listDropInfo.Add(propsDropInfo);
				}
				
				//公会
				short iGuildValue = reader.GetShort();
				if (-1 != iGuildValue)
				{
					DropInfo propsDropInfo=new DropInfo();
					propsDropInfo.iPropsID=iPropsID;
					propsDropInfo.enumDropType=DropType.GongHui;
					//玩法获取途径
					string strDesName = S._("点击前往");
					// The guild value picks the label: 100, 200 and 300 each have their own text.
					// Any other value keeps the default label but is still stored as iTargetID.
					switch (iGuildValue)
					{
					case 100:
						strDesName = S._("公会宝库");
						break;
					case 200:
						strDesName = S._("公会商店");
						break;
					case 300:
						strDesName = S._("公会活动");
						break;
					}
					propsDropInfo.strBtnName=strDesName;
					propsDropInfo.iTargetID=iGuildValue;
					listDropInfo.Add(propsDropInfo);
				}

				//阵营日
				short iCampValue = reader.GetShort();
				if (-1 != iCampValue)
				{
					DropInfo propsDropInfo=new DropInfo();
					propsDropInfo.iPropsID=iPropsID;
					propsDropInfo.enumDropType=DropType.ZhenYing;
					//玩法获取途径
					string strDesName = S._("点击前往");
					// Camp values use the same 100, 200 and 300 label mapping as the guild field.
					switch (iCampValue)
					{
					case 100:
						strDesName = S._("阵营宝库");
						break;
					case 200:
						strDesName = S._("阵营商店");
						break;
					case 300:
						strDesName = S._("阵营活动");
						break;
					}
					propsDropInfo.strBtnName=strDesName;
					propsDropInfo.iTargetID=iCampValue;
					listDropInfo.Add(propsDropInfo);
				}

				//VIP得到
				short iVip = reader.GetShort();
				// Only a positive VIP value makes a route, so both 0 and -1 mean none here. The
				// route is kept only when FightGUI.isNeedShowVIP is true at load time.
				if (iVip > 0)
				{
					DropInfo propsDropInfo=new DropInfo();	
					propsDropInfo.iPropsID=iPropsID;
					propsDropInfo.enumDropType=DropType.VIPDes;
					propsDropInfo.strBtnName=S._("VIP奖励");
					propsDropInfo.iTargetID=iVip;
					if(FightGUI.isNeedShowVIP)
					{
						listDropInfo.Add(propsDropInfo);
					}
				}

				//文本说明
				string strOther = reader.GetString();
				// Unlike the other string fields, this one is tested for being non-empty rather
				// than compared with "-1"; its text becomes the button label.
				if (null != strOther && strOther.Length > 0)
				{
					DropInfo propsDropInfo=new DropInfo();
					propsDropInfo.iPropsID=iPropsID;
					propsDropInfo.enumDropType=DropType.Other;
					propsDropInfo.strBtnName=strOther;
					listDropInfo.Add(propsDropInfo);
				}

				//添加到字典
				if ((!dicPropsDropInfo.ContainsKey(iPropsID))&&listDropInfo.Count>0)
				{
					dicPropsDropInfo.Add(iPropsID,listDropInfo);
				}
			}
			
			reader.Close();
		}
	}

	/// <summary>
	/// Price of unlocking a single slot, paid either in diamonds or in iCostPropNum of item
	/// iCostPropID.
	/// </summary>
	private class ExpandCost
	{
		public int iCostDimond = 0;				// 所需钻石;
		public int iCostPropID = 0;				// 所需道具ID;
		public int iCostPropNum = 0;			// 所需道具数量;
		public string strCostPropIcon = null;	// 所需道具图标;
	}
	
	/// <summary>
	/// 加载或释放扩容消耗表
	/// </summary>
	public void InitExpandCostData(bool isInit)
	{
		if (isInit)
		{
			// The early return checks only the bag dictionary, so a table with no bag rows is read
			// again on each call.
			if (expandPackageCost != null && expandPackageCost.Count > 0)
			{
				return;
			}
			
			FileIO reader = Resource.ReadTable("ti_kuorong.dat", true);
			if (reader != null)
			{
				expandPackageCost = new Dictionary<byte, ExpandCost>();
				expandWarehouseCost = new Dictionary<byte, ExpandCost>();
				
				// Each row is: byte package, byte slot, short diamonds, int item id, short item
				// count and string icon. A duplicate package and slot pair would make
				// Dictionary.Add throw.
				int num = reader.GetShort();
				for (int i = 0; i < num; i++)
				{
					byte bPackage = reader.GetByte();
					byte bWeiZhi = reader.GetByte();
					
					ExpandCost cost = new ExpandCost();
					cost.iCostDimond = reader.GetShort();
					cost.iCostPropID = reader.GetInt();
					cost.iCostPropNum = reader.GetShort();
					cost.strCostPropIcon = reader.GetString();
					
					// Rows whose package byte matches neither iEnumPackage[1] nor iEnumPackage[2]
					// are still read, to keep the stream aligned, and then discarded.
					if (bPackage == EnumManager.iEnumPackage[1])
					{
						expandPackageCost.Add(bWeiZhi, cost);
					}
					else if (bPackage == EnumManager.iEnumPackage[2])
					{
						expandWarehouseCost.Add(bWeiZhi, cost);
					}
				}
				
				reader.Close();
			}
		}
		else
		{
			// Releasing both dictionaries means the next HandleExpandPackage reloads the table
			// from disk.
			if (expandPackageCost != null)
			{
				expandPackageCost.Clear();
				expandPackageCost = null;
			}
			
			if (expandWarehouseCost != null)
			{
				expandWarehouseCost.Clear();
				expandWarehouseCost = null;
			}
		}
	}
	
	/// <summary>
	/// 计算扩容至指定格子的消耗，并打开扩容选择界面
	/// </summary>
	/// <param name="iPackage">1包裹  2仓库</param>
	/// <param name="iTWeiZhi">扩容至的格子</param>
	public void HandleExpandPackage(int iPackage, int iTWeiZhi)
	{
		// The table is loaded through Control.packageManager, while the lookups below read this
		// instance's two dictionaries.
		Control.packageManager.InitExpandCostData(true);
		
		int iCostDiamond = 0;
		int iCostPropID = 0;
		int iCostPropNum = 0;
		string strCostPropIcon = string.Empty;
		
		// An iPackage value other than iEnumPackage[1] or [2] skips both branches and still opens
		// the dialog with zero costs.
		if (iPackage == EnumManager.iEnumPackage[1])
		{
			if (expandPackageCost == null || PackageProps == null)
			{
				return;
			}
			
			// Costs are summed slot by slot from the current length + 1 up to the target. For
			// example, a 40-slot bag expanded to 43 sums slots 41, 42 and 43. Diamonds and item
			// counts add up, while item id and icon come from the last slot found. A target at or
			// below the current size gives zero costs.
			for (int i = 0; i < iTWeiZhi - PackageProps.Length; i++)
			{
				// The slot number is cast to byte to match the dictionary keys, so numbers above
				// 255 wrap.
				byte bWeiZhi = (byte)(1 + i + PackageProps.Length);
				if (expandPackageCost.ContainsKey(bWeiZhi))
				{
					iCostDiamond += expandPackageCost[bWeiZhi].iCostDimond;
					iCostPropNum += expandPackageCost[bWeiZhi].iCostPropNum;
					iCostPropID = expandPackageCost[bWeiZhi].iCostPropID;
					strCostPropIcon = expandPackageCost[bWeiZhi].strCostPropIcon;
				}
			}
		}
		else if (iPackage == EnumManager.iEnumPackage[2])
		{
			if (expandWarehouseCost == null || WarehouseProps == null)
			{
				return;
			}
			
			for (int i = 0; i < iTWeiZhi - WarehouseProps.Length; i++)
			{
				byte bWeiZhi = (byte)(1 + i + WarehouseProps.Length);
				if (expandWarehouseCost.ContainsKey(bWeiZhi))
				{
					iCostDiamond += expandWarehouseCost[bWeiZhi].iCostDimond;
					iCostPropNum += expandWarehouseCost[bWeiZhi].iCostPropNum;
					iCostPropID = expandWarehouseCost[bWeiZhi].iCostPropID;
					strCostPropIcon = expandWarehouseCost[bWeiZhi].strCostPropIcon;
				}
			}
		}
		
		// The dialog receives the summed costs, and the player picks between diamonds and
		// materials there.
		string strTips = string.Format(S._("您可以选择消耗钻石或者材料扩容至第{0}格"), iTWeiZhi);
		ExpandSelectGUI expandGUI = new ExpandSelectGUI(iPackage, iTWeiZhi, strTips, iCostDiamond, iCostPropID, iCostPropNum, strCostPropIcon);
		Control.guiManager.OpenGUI(expandGUI);
	}
	
	/// <summary>
	/// 扩容包裹or仓库
	/// </summary>
	/// <param name="iPackage">1包裹  2仓库</param>
	/// <param name="iWeiZhi">扩容至的格子</param>
	/// <param name="iType">消耗类型</param>
	public void ExpandPackage(bool isReq, int iPackage, int iWeiZhi, int iType, Message reMsg = null)
	{
		if (isReq)
		{
			// Message 1301 carries a byte package, an int target slot and a byte cost type. As in
			// the other request methods, EnableSendingStatus gets the message id plus 10000.
			Message sendMsg = new Message(1301);
			sendMsg.PutByte((byte)iPackage);
			sendMsg.PutInt(iWeiZhi);
			sendMsg.PutByte((byte)iType);
			sendMsg.Send();
			
			Debuger.Log(this + ":ExpandPackage::请求扩充包" + iPackage + "至" + iWeiZhi + "格.....消耗类型：" + iType);
			MessageHandler.EnableSendingStatus(11301);
		}
		else if (reMsg != null)
		{
			String msg = null;
			// The result and package byte are always present; the new size and diamonds spent
			// follow only on success.
			short result = reMsg.GetShort();
			byte iWhichPackage = reMsg.GetByte();
			
			switch (result)
			{
			case 0:
				int iNewSize = reMsg.GetInt();
				int iCostDiamond = reMsg.GetInt();
				
				string strReason = string.Empty;
				if (iWhichPackage == EnumManager.iEnumPackage[1])
				{
					strReason = S._("背包扩容消耗");
				}
				else
				{
					strReason = S._("仓库扩容消耗");
				}
				// Diamonds are deducted locally by passing the negated cost reported by the
				// server.
				PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -iCostDiamond, 1, strReason);
				
				FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(EnumGUI.FullscreenGUI);
				
				if (iWhichPackage == EnumManager.iEnumPackage[1])
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("背包扩容成功！")));
					
					// A new array of iNewSize placeholders numbered i + 1 is built, then the old
					// slot objects are copied into its front. For example, growing from 40 to 45
					// keeps slots 1 to 40 and leaves 41 to 45 empty.
					int iOldSize = PackageProps.Length;
					Props[] oldProps = PackageProps;
					PackageProps = new Props[iNewSize];
					for (int i = 0; i < iNewSize; i++)
					{
						PackageProps[i] = new Props();
						PackageProps[i].iWeiZhi = i + 1;
					}
					for (int i = 0; i < iOldSize; i++)
					{
						PackageProps[i] = oldProps[i];
					}
					
					if (fullScreenGUI != null && fullScreenGUI.GetPackageGUI() != null)
					{
						fullScreenGUI.GetPackageGUI().UpdatePackageShow(true);
					}
				}
				else if (iWhichPackage == EnumManager.iEnumPackage[2])
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("仓库扩容成功！")));
					
					// With no warehouse loaded there is nothing to resize; the success tip has
					// already been shown.
					if (WarehouseProps == null)
					{
						return;
					}
					
					int iOldSize = WarehouseProps.Length;
					Props[] oldProps = WarehouseProps;
					WarehouseProps = new Props[iNewSize];
					for (int i = 0; i < iNewSize; i++)
					{
						WarehouseProps[i] = new Props();
						WarehouseProps[i].iWeiZhi = i + 1;
					}
					for (int i = 0; i < iOldSize; i++)
					{
						WarehouseProps[i] = oldProps[i];
					}
					
					if (fullScreenGUI != null && fullScreenGUI.GetWareHouseGUI() != null)
					{
						fullScreenGUI.GetWareHouseGUI().InitToShow();
					}
				}
				break;
			// Each error code maps to a tip. For -4 the player manager's diamond shortage handling
			// runs instead of a tip, and unknown codes show nothing.
			case -1:
				msg = S._("扩容操作失败！（错误码：-1）");
				break;
			case -2:
				msg = S._("扩容服务器出错！（错误码：-2）");
				break;
			case -3:
				if (iWhichPackage == EnumManager.iEnumPackage[1])
				{
					msg = S._("背包格子数已达上限！");
				}
				else if (iWhichPackage == EnumManager.iEnumPackage[2])
				{
					msg = S._("仓库格子数已达上限！");
				}
				break;
			case -4:
				Control.playerManager.HandleDiamondNotEnough();
				break;
			case -5:
				msg = S._("材料不足！");
				break;
			}
			
			if (msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	
	/// <summary>
	/// 使用扩容道具
	/// </summary>
	public void UseExpandProps(bool isReq, long guid, Message reMsg)
	{
		if (isReq)
		{
			// Message 1307 carries only the guid of the expansion item being used.
			Message sendMsg = new Message(1307);
			sendMsg.PutLong(guid);
			sendMsg.Send();
			
			Debuger.Log(this + ":UseExpandProps::使用扩容道具：" + guid);
			MessageHandler.EnableSendingStatus(11307);
		}
		else if (reMsg != null)
		{
			String msg = null;
			// All four fields are read before the switch, so the reply carries guid, package and
			// size even when it reports failure.
			short result = reMsg.GetShort();
			long lReGuid = reMsg.GetLong();
			byte iWhichPackage = reMsg.GetByte();
			int iNewSize = reMsg.GetInt();
			
			switch (result)
			{
			case 0:
				// One unit of the used expansion item is removed from the bag before the target
				// array is resized.
				DeleteOnePropsByGuid(lReGuid, 1, 1);
				
				FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(EnumGUI.FullscreenGUI);
				
				if (iWhichPackage == EnumManager.iEnumPackage[1])
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("背包扩容成功！")));
					
					// The rebuild matches ExpandPackage: new placeholders numbered i + 1, with the
					// old slot objects copied into the front.
					int iOldSize = PackageProps.Length;
					Props[] oldProps = PackageProps;
					PackageProps = new Props[iNewSize];
					for (int i = 0; i < iNewSize; i++)
					{
						PackageProps[i] = new Props();
						PackageProps[i].iWeiZhi = i + 1;
					}
					for (int i = 0; i < iOldSize; i++)
					{
						PackageProps[i] = oldProps[i];
					}
					
					if (fullScreenGUI != null && fullScreenGUI.GetPackageGUI() != null)
					{
						fullScreenGUI.GetPackageGUI().UpdatePackageShow(true);
					}
				}
				else if (iWhichPackage == EnumManager.iEnumPackage[2])
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("仓库扩容成功！")));
					
					if (WarehouseProps == null)
					{
						return;
					}
					
					int iOldSize = WarehouseProps.Length;
					Props[] oldProps = WarehouseProps;
					WarehouseProps = new Props[iNewSize];
					for (int i = 0; i < iNewSize; i++)
					{
						WarehouseProps[i] = new Props();
						WarehouseProps[i].iWeiZhi = i + 1;
					}
					for (int i = 0; i < iOldSize; i++)
					{
						WarehouseProps[i] = oldProps[i];
					}
					
					if (fullScreenGUI != null && fullScreenGUI.GetWareHouseGUI() != null)
					{
						fullScreenGUI.GetWareHouseGUI().InitToShow();
					}
				}
				break;
			case -1:
				msg = S._("扩容操作失败！（错误码：-1）");
				break;
			case -2:
				msg = S._("扩容服务器出错！（错误码：-2）");
				break;
			// Only codes -1 to -3 have tips here. Diamond and material shortages do not apply to
			// this path.
			case -3:
				if (iWhichPackage == EnumManager.iEnumPackage[1])
				{
					msg = S._("背包格子数已达上限！");
				}
				else if (iWhichPackage == EnumManager.iEnumPackage[2])
				{
					msg = S._("仓库格子数已达上限！");
				}
				break;
			}
			
			if (msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	
	// 嵌入宝石: 当前选中的物品（宝石）;
	public Props CurSelectStone
	{
		get
		{
			return this.selectStone;
		}
	}
	
	// 【宝石】：嵌入宝石
	public void UseStones(Props targetProps)
	{
		this.selectStone = targetProps;
		
		int iHasEquip = -1;
		// Any worn item with an id above 0 is enough. The first such index in DressEquip is passed
		// on as the equip to open on the stone tab.
		if (EquipmentManager.DressEquip != null && EquipmentManager.DressEquip.Length > 0)
		{
			for (int i = 0; i < EquipmentManager.DressEquip.Length; i++)
			{
				if (EquipmentManager.DressEquip[i] != null && EquipmentManager.DressEquip[i].id > 0)
				{
					iHasEquip = i;	//只要有装备即可;
					break;
				}
			}
		}
		
		// With no worn equipment a tip is shown; selectStone has already been set by this point.
		if (iHasEquip == -1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("需要穿上装备，才可以使用宝石")));
			return;
		}
		
		FullScreenGUI playerFullGui = (FullScreenGUI)Control.guiManager.FindGUI(EnumGUI.FullscreenGUI);
		if (playerFullGui == null)
		{
			return;
		}

		//如果左页面不是装备镶嵌页面，打开装备镶嵌页面,然后再请求;
		PlayerEquipGUI equipGUI = (PlayerEquipGUI)playerFullGui.GetGUIByID(EnumGUI.Player_EquipGUI);
		// If the equip page is already open, the stone tab is selected on it directly. Otherwise a
		// new page is set as the left page and then fetched back from the full-screen GUI before
		// selecting.
		if (equipGUI != null)
		{
			equipGUI.SelectOnEuquip(iHasEquip, true, EquipStrengthenGUI.EnumEquipStrengGrid.BaoShi);
		}
		else
		{
			PlayerEquipGUI	openEquipGui = new PlayerEquipGUI(0, 0);
			playerFullGui.SetLeftIGUI(openEquipGui);
			
			PlayerEquipGUI	reEquipGui = (PlayerEquipGUI)playerFullGui.GetGUIByID(EnumGUI.Player_EquipGUI);
			if (reEquipGui != null)
			{
				reEquipGui.SelectOnEuquip(iHasEquip, true, EquipStrengthenGUI.EnumEquipStrengGrid.BaoShi);
			}
		}
	}
	
	// 铜钱、铜锭、金锭数量	
	public int GetPropsMoneyCountByID(int iPropsID, int type = 1)	
	{
		// NOTICE（1）先判断金钱类型
		int iCount = 0;
		
		// Ids 1 up to the count of iEnumEconomicValue are currencies read from the player. For
		// example, with ten currency entries, id 3 returns the player's third economic value and
		// ignores type.
		if (iPropsID > 0 && iPropsID <= EnumManager.iEnumEconomicValue.Count)
		{
			iCount = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iPropsID);
			return iCount;
		}

		// NOTICE（2）剩下的就是道具
		// 包裹
		if (type == 1 || type == 3)
		{
			// For item ids, type 1 sums the bag, 2 the warehouse and 3 both. Every matching stack
			// is added, so two stacks of 20 and 5 return 25. Any other type returns 0.
			if (PackageProps != null)
			{
				for (int i = 0; i < PackageProps.Length; i++)
				{
					if (PackageProps[i] == null)
					{
						continue;
					}
					
					if (PackageProps[i].iPropsId != -1 && PackageProps[i].iPropsId == iPropsID)
					{
						iCount += PackageProps[i].iCurStack;
					}
				}
			}
		}
		
		// 仓库
		if (type == 2 || type == 3)
		{
			if (WarehouseProps != null)
			{
				for (int i = 0; i < WarehouseProps.Length; i++)
				{
					if (WarehouseProps[i] == null)
					{
						continue;
					}
					
					if (WarehouseProps[i].iPropsId != -1 && WarehouseProps[i].iPropsId == iPropsID)
					{
						iCount += WarehouseProps[i].iCurStack;
					}
				}
			}
		}
		
		return iCount;
	}
	
	// 包裹中相应道具
	public Props GetPropsByID(int iPropsID)
	{
		// Only the bag is searched, and the first slot with this template id is returned even when
		// more stacks exist.
		if (PackageProps != null)
		{
			for (int i = 0; i < PackageProps.Length; i++)
			{
				if (PackageProps[i] == null)
				{
					continue;
				}
				
				if (PackageProps[i].iPropsId != -1 && PackageProps[i].iPropsId == iPropsID)
				{
					return PackageProps[i];
				}
			}
		}
		return null;
	}

	// 根据guid，获取包裹或仓库中的物品，作为模型（不能使用该物品）;
	public Props GetPropsByGuid(long guid, int iPackage)	// iPackage=0:找包裹或仓库，=1只找包裹，=2只找仓库
	{
		// A guid of 0 or less returns null at once, so the placeholder id -1 of empty slots can
		// never match.
		if (guid <= 0)
		{
			return null;
		}
		
		// iEnumPackage[0] searches both arrays with the bag first, [1] only the bag and [2] only
		// the warehouse.
		if (iPackage == EnumManager.iEnumPackage[0] || iPackage == EnumManager.iEnumPackage[1])
		{
			if (PackageProps != null)
			{
				for (int i = 0; i < PackageProps.Length; i++)
				{
					if (PackageProps[i].id == guid)
					{
						return PackageProps[i];
					}
				}
			}
		}
		
		if (iPackage == EnumManager.iEnumPackage[0] || iPackage == EnumManager.iEnumPackage[2])
		{
			if (WarehouseProps != null)
			{
				for (int i = 0; i < WarehouseProps.Length; i++)
				{
					if (WarehouseProps[i].id == guid)
					{
						return WarehouseProps[i];
					}
				}
			}
		}
		
		return null;
	}
	
	// 升级：检查包裹中道具（以供玩家在futurer界面的快捷定制）;
	public void LevelUpChecking(int iPlayerLevel)
	{		
		List<Props> reLists = new List<Props>();
		
		if (PackageProps != null)
		{
			for (int i = 0; i < PackageProps.Length; i++)
			{
				// Usability is recomputed for every bag slot, and empty slots come out false.
				// Clones of usable items whose big type is iEnumPropsBigType[1] are handed to the
				// novice guide rather than the slot objects themselves.
				PackageProps[i].isCanBeUse = Control.packageManager.CheckPropsCanBeUse(PackageProps[i]);
				
				if (PackageProps[i].isCanBeUse && PackageProps[i].iBigType == EnumManager.iEnumPropsBigType[1])
				{
					Props tempProps = PackageProps[i].CloneSelf();
					reLists.Add(tempProps);	
				}
			}
		}
		
		Control.noviceGuideManager.SetGuidProps(reLists);			
	}
	/// <summary>
	/// 检查职业适合性，等级限制;
	/// </summary>
	/// <param name="p">P.</param>
	public bool CheckPropsCanBeUse(Props p)
	{
		// A Props whose id and iPropsId are both -1 is an empty placeholder and never usable.
		if (p == null || (p.id == -1 && p.iPropsId == -1))
		{
			return false;
		}
		
		// 不能小于最低等级
		if(p.iPlayerLevel > PlayerManager.player.iLevel)
		{
			return false;
		}
		
		// After the level check passes, usability depends only on the profession check.
		return CheckFitProfessor(p);
	}
	
	/// <summary>
	/// 检查装备是否适合该职业;
	/// </summary>
	/// <param name="p"></param>
	public bool CheckFitProfessor(Props p)
	{
		if (p == null || (p.id == -1 && p.iPropsId == -1))
		{
			return false;
		}
		
		//先检查装备是否适合该职业;
		if (p.aProfessionTypes != null)
		{
			bool isFit = false;
			for (int i = 0; i < p.aProfessionTypes.Length; i++)
			{
				//是否是通职业;
				if (p.aProfessionTypes[i] == 0 || p.aProfessionTypes[i] == PlayerManager.player.iProfessionID)
				{
					isFit = true;
					break;
				}
			}
			if (!isFit)
			{
				return false;
			}
		}
		
		return true;
	}
	public Props CurSelectProps
	{
		get
		{
			return this.selectProps;
		}
		set
		{
			this.selectProps = value;
		}
	}
	
	/// <summary>
	/// 解析包裹or仓库的全部物品数据
	/// </summary>
	/// <param name="iPackage">1包裹  2仓库</param>
	private void ReadPropsArrayFromMsg(Message msg, int iPackage)
	{
		// The block is a short slot count, a short item count, and then one record per item in
		// ReadPropsFromMsg layout. All slots start as numbered placeholders, so slots not listed
		// stay empty.
		int iMaxSize = msg.GetShort();
		int iPropsNum = msg.GetShort();
		
		Props[] newProps = new Props[iMaxSize];
		for (int i = 0; i < iMaxSize; i++)
		{
			newProps[i] = new Props();
			newProps[i].iWeiZhi = i + 1;
		}
		
		for (int i = 0; i < iPropsNum; i++)
		{
			Props p = ReadPropsFromMsg(msg);
			p.iFromWhere = (EnumManager.EnumFromWhere)iPackage;
			p.isHaveDevelopData = false;
			// Records carry 1-based positions. For example, with 50 slots and items at positions 3
			// and 7, indices 2 and 6 are filled and the other 48 stay placeholders.
			newProps[p.iWeiZhi - 1] = p;
		}
		
		// Before the old array is replaced, its icons are freed and its expiry timers removed from
		// the timer manager. New items already registered their own timers while being parsed. A
		// package value matching neither array discards newProps.
		if (iPackage == EnumManager.iEnumPackage[1])
		{
			//释放旧数据的图标和计时器;
			if (PackageProps != null)
			{
				for (int i = 0; i < PackageProps.Length; i++)
				{
					if (PackageProps[i].texPicture != null)
					{
						Resource.FreeIcon(PackageProps[i].strPictureName);
						PackageProps[i].texPicture = null;
					}
					
					if (PackageProps[i].limitTimeEvent != null)
					{
						Control.eventTimerManager.Del(PackageProps[i].limitTimeEvent);
					}
				}
			}
			
			PackageProps = newProps;
		}
		else if (iPackage == EnumManager.iEnumPackage[2])
		{
			if (WarehouseProps != null)
			{
				for (int i = 0; i < WarehouseProps.Length; i++)
				{
					if (WarehouseProps[i].texPicture != null)
					{
						Resource.FreeIcon(WarehouseProps[i].strPictureName);
						WarehouseProps[i].texPicture = null;
					}
					
					if (WarehouseProps[i].limitTimeEvent != null)
					{
						Control.eventTimerManager.Del(WarehouseProps[i].limitTimeEvent);
					}
				}
			}
			
			WarehouseProps = newProps;
		}
	}
	
	/// <summary>
	/// 从协议中读取一个物品的数据
	/// </summary>
	public Props ReadPropsFromMsg(Message ms)
	{
		// Fields are read in the order the item record lays them out, so any reordering here would
		// shift every following field and record.
		Props p = new Props();
		
		p.iWeiZhi = ms.GetShort();
		p.id = ms.GetLong();
		p.iPropsId = ms.GetInt();
		p.strName = ms.GetString();
		p.iQuality = ms.GetByte();
		p.strPictureName = ms.GetString();
		p.strModel = ms.GetString();
		p.strDes = ms.GetString();
		
		p.iBigType = ms.GetShort();
		p.iSecondType = ms.GetShort();
		p.iThirdType = ms.GetShort();
		
		p.iPosition = ms.GetShort();
		p.iPropsLevel = ms.GetShort();
		
		p.iCurExp = ms.GetInt();
		p.iUpdateExp = ms.GetInt();
		
		// A zero or negative upgrade threshold is replaced by the current experience. For example,
		// current 120 with threshold 0 becomes 120/120.
		if (p.iUpdateExp <= 0)
		{
			p.iUpdateExp = p.iCurExp;
		}
		
		p.iCurNaiJiu = ms.GetShort();
		p.iMaxNaiJiu = ms.GetShort();
		
		p.iPlayerLevel = ms.GetShort();
		
		//职业需求
		short iProfessionTypeCount = ms.GetShort();
		// Each profession id is also used as an index into strEnumProfessor to build a
		// space-separated name list. For example, ids [1, 2] give "name1 name2 " with a trailing
		// space.
		if (iProfessionTypeCount > 0)
		{
			p.aProfessionTypes = new int[iProfessionTypeCount];
			p.strProfessionNames = string.Empty;
			for (int i = 0; i < iProfessionTypeCount; i++)
			{
				int iProfessionType = ms.GetInt();
				p.aProfessionTypes[i] = iProfessionType;
				p.strProfessionNames += EnumManager.strEnumProfessor[iProfessionType] + " ";
			}
		}
		
		//服务器随机属性套装ID
		p.iSuitID = ms.GetInt();
		
		int iBinDing = ms.GetByte();
		p.iBinDing = (EnumManager.EnumBinDing)iBinDing;
		
		p.iCurStack = ms.GetShort();		// 物品当前叠加数
		p.iMaxStack = ms.GetShort();		// 物品最大叠加数
		
		p.iYinBi = ms.GetInt();
		p.iJinBi = ms.GetInt();
		
		//装备属性;
		int iBaseAttrNum = ms.GetShort();
		// Base attributes arrive as byte key and int value pairs. The equip score is calculated
		// only after all of them are set.
		for (int i = 0; i < iBaseAttrNum; i++)
		{
			int iKey = ms.GetByte();
			int iValue = ms.GetInt();
			
			p.SetBaseAttr(iKey, iValue);
		}
		
		p.CalCulateEquipScore();
		
		//===========【计时器时间】===========
		p.iLimitTime = ms.GetInt();
		
		// A positive limit time registers a countdown tied to this guid. Whoever later drops this
		// Props is responsible for removing its timer, as ReadPropsArrayFromMsg does for full
		// reloads.
		if (p.iLimitTime > 0)
		{
			p.limitTimeEvent = new PropsLimitTimeEvent(p.iLimitTime, true);
			p.limitTimeEvent.SetPropsGuid(p.id);
			
			Control.eventTimerManager.Add(p.limitTimeEvent);
		}
		
		//判断是否可用;
		p.isCanBeUse = CheckPropsCanBeUse(p);
		p.isFitProfessor = CheckFitProfessor(p);
		
		return p;
	}
	
	/// <summary>
	/// 已读取的选中的物品初始化属性，要保留原有的携带枚举属性
	/// </summary>
	/// <param name="reMsg"></param>
	private void ReadSelectPropsFromMsg(Message reMsg)
	{
		// The detail record starts at the guid: it has no slot position and no current stack.
		// Those two values survive only when the existing selection is updated in place.
		if (CurSelectProps == null)
		{
			Debuger.Log("#########【选中物品未预先保存，重置SelectProps】##########");
			CurSelectProps = new Props();
		}
		
		// Saved before any reset so a rebuilt selection keeps its business data and source
		// container.
		Props.BusinessAttr prepreBusinessAttr = CurSelectProps.businessAttr;			// 商圈属性要保留
		EnumManager.EnumFromWhere preFromWhere = CurSelectProps.iFromWhere;		// 所属仓库物品属性要保留
		
		long lNewGuid = reMsg.GetLong();
		int iNewPropsId = reMsg.GetInt();
		
		Debuger.Log("#########【lNewGuid】 = "+lNewGuid+"【iNewPropsId】 = "+iNewPropsId+" ##########");

		// long型的guid 和 int型的 物品id 进来都小于0了，也不能重置(因为某些特殊物品比如套装，初始没有guid和物品id);
		if (lNewGuid == -1 || lNewGuid != CurSelectProps.id)
		{
			Debuger.Log("#########【返回物品与保存物品不一致，重置SelectProps】##########");
			CurSelectProps = null;
			CurSelectProps = new Props();
			
			//这些属性都需要保存;
			CurSelectProps.businessAttr = prepreBusinessAttr;
			CurSelectProps.iFromWhere = preFromWhere;
		}
		
		CurSelectProps.id = lNewGuid;
		CurSelectProps.iPropsId = iNewPropsId;
		CurSelectProps.strName = reMsg.GetString();
		CurSelectProps.iQuality = reMsg.GetByte();
		CurSelectProps.strPictureName = reMsg.GetString();

		//弹出详细信息的图标使用大图;
		CurSelectProps.texPicture = Resource.GetIcon(CurSelectProps.strPictureName);
		CurSelectProps.strModel = reMsg.GetString();
		CurSelectProps.strDes = reMsg.GetString();

		CurSelectProps.iBigType = reMsg.GetShort();
		CurSelectProps.iSecondType = reMsg.GetShort();
		CurSelectProps.iThirdType = reMsg.GetShort();

		Debuger.Log("选中物品大类型："+CurSelectProps.iBigType+" 子类一："+CurSelectProps.iSecondType+",子类二："+CurSelectProps.iThirdType);

		int iNewPosition = reMsg.GetShort();
		
		Debuger.Log("【iPosition】 = 服务器给的： "+iNewPosition+"本地存的："+CurSelectProps.iPosition);
		
		//如果协议传的物品位置有错，本地数据没有，才改变 ;
		if (CurSelectProps.iPosition <= 0)
		{
			CurSelectProps.iPosition = iNewPosition;
		}
		
		CurSelectProps.iPropsLevel = reMsg.GetShort();

		CurSelectProps.iCurExp = reMsg.GetInt();
		CurSelectProps.iUpdateExp = reMsg.GetInt();
		
		if (CurSelectProps.iUpdateExp <= 0)
		{
			CurSelectProps.iUpdateExp = CurSelectProps.iCurExp;
		}
		
		Debuger.Log("【选中物品经验】："+CurSelectProps.iCurExp+"/"+CurSelectProps.iUpdateExp);
		
		CurSelectProps.iCurNaiJiu = reMsg.GetShort();
		CurSelectProps.iMaxNaiJiu = reMsg.GetShort();

		CurSelectProps.iPlayerLevel = reMsg.GetShort();

		//职业需求
		short iProfessionTypeCount = reMsg.GetShort();
		// The profession list is cleared first so an old list does not survive. strProfessionNames
		// is rebuilt only when the count is positive, so otherwise the previous names remain.
		CurSelectProps.aProfessionTypes = null;
		if (iProfessionTypeCount > 0)
		{
			CurSelectProps.aProfessionTypes = new int[iProfessionTypeCount];
			CurSelectProps.strProfessionNames = string.Empty;
			for (int i = 0; i < iProfessionTypeCount; i++)
			{
				int iProfessionType = reMsg.GetInt();
				CurSelectProps.aProfessionTypes[i] = iProfessionType;
				CurSelectProps.strProfessionNames += EnumManager.strEnumProfessor[iProfessionType] + " ";
			}
		}

		//服务器随机属性套装ID
		CurSelectProps.iSuitID = reMsg.GetInt();
		
		int iBinDing = reMsg.GetByte();
		CurSelectProps.iBinDing = (EnumManager.EnumBinDing)iBinDing;
		
		CurSelectProps.iMaxStack = reMsg.GetShort();		// 物品最大叠加数

		CurSelectProps.iYinBi = reMsg.GetInt();		// 兑换成铜为单位的……
		CurSelectProps.iJinBi = reMsg.GetInt();		// 兑换成铜为单位金为金币数量的……

		//装备属性;
		short iBaseAttrNum = reMsg.GetShort();
		for (int i = 0; i < iBaseAttrNum; i++)
		{
			int iKey = reMsg.GetByte();
			int iValue = reMsg.GetInt();
			
			CurSelectProps.SetBaseAttr(iKey, iValue);
		}
		
		//===========【计时器时间】===========
		CurSelectProps.iLimitTime = reMsg.GetInt();

		//计算有效期的倒计时
		if (CurSelectProps.limitTimeEvent != null)
		{
			Control.eventTimerManager.Del(CurSelectProps.limitTimeEvent);
			CurSelectProps.limitTimeEvent = null;
			Debuger.Log("【清空旧物品计时器......】");
		}
		
		if (CurSelectProps.iLimitTime > 0)
		{
			CurSelectProps.limitTimeEvent = new PropsLimitTimeEvent(CurSelectProps.iLimitTime, true);
			CurSelectProps.limitTimeEvent.SetPropsGuid(CurSelectProps.id);
			
			Control.eventTimerManager.Add(CurSelectProps.limitTimeEvent);
			Debuger.Log("【新建物品计时器......】");
		}
		//===========【养成属性】=============
		byte bIsDevelop = reMsg.GetByte();
		// Only a byte of exactly 1 counts as having develop data.
		CurSelectProps.isHaveDevelopData =  bIsDevelop == 1 ? true : false;
		
		// The develop data is always replaced; without develop data it stays a default object with
		// no stones or fengling entries.
		SelectEquipDevelop = new EquipmentManager.EquipDevelop();
		
		// 如果是带有养成属性的道具（装备等),第二波逻辑:从reMsg中读取养成属性
		if (CurSelectProps.isHaveDevelopData)
		{
			Debuger.Log("------存在养成属性---------");
			
			SelectEquipDevelop.guid = CurSelectProps.id;
			
			SelectEquipDevelop.iCurStreng = reMsg.GetShort();
			SelectEquipDevelop.iCurStarLevel = reMsg.GetShort();
			
			//-----------装备属性：风灵：（4孔+1稀有孔）----------------
			short fenglingCount = reMsg.GetShort();
			
			// Each fengling record is byte hole, short type, int value, byte quality and short
			// level.
			if (fenglingCount > 0)
			{
				SelectEquipDevelop.aFengLingAttr = new Props.FengLingAttr[fenglingCount];
				
				for (int i = 0; i < fenglingCount; i++)
				{
					SelectEquipDevelop.aFengLingAttr[i] = new Props.FengLingAttr();
					
					SelectEquipDevelop.aFengLingAttr[i].iHole = reMsg.GetByte();
					SelectEquipDevelop.aFengLingAttr[i].iType = reMsg.GetShort();
					SelectEquipDevelop.aFengLingAttr[i].iValue = reMsg.GetInt();
					SelectEquipDevelop.aFengLingAttr[i].iQuality = reMsg.GetByte();
					SelectEquipDevelop.aFengLingAttr[i].iLevel = reMsg.GetShort();
				}
			}
			
			//-----------装备属性：宝石养成：（5孔）------------------
			short baoshiCount = reMsg.GetShort();
			
			// The array starts at the record count and is grown whenever a hole number exceeds its
			// length. For example, count 2 with holes 1 and 4 resizes it from 2 to 4 and fills
			// indices 0 and 3, leaving 1 and 2 null.
			if (baoshiCount > 0)
			{
				// 宝石容器:数组长度为5;
				SelectEquipDevelop.aStones = new Props.StonesAttr[baoshiCount];
				
				for (int i = 0; i < baoshiCount; i++)
				{
					// 孔位:从1开始;
					int iHole = reMsg.GetByte();
					
					if (iHole > SelectEquipDevelop.aStones.Length)
					{
						Array.Resize(ref SelectEquipDevelop.aStones, iHole);
					}
					
					// 孔位发生了变化
					SelectEquipDevelop.aStones[iHole - 1] = new Props.StonesAttr();
					
					SelectEquipDevelop.aStones[iHole - 1].iHole = iHole;
					SelectEquipDevelop.aStones[iHole - 1].iPropsId = reMsg.GetInt();
					SelectEquipDevelop.aStones[iHole - 1].strName = reMsg.GetString();
					
					// 属性:宝石属性
					int iBaoShiAttrCount = reMsg.GetShort();
					SelectEquipDevelop.aStones[iHole - 1].dicAttr = new Dictionary<int, int>();
					
					// Notice 进一步解释为什么使用数组和字典搭配使用的原因：确保数据结构最简化同时，拥有方便的key查询能力;
					for (int z = 0; z < iBaoShiAttrCount; z++)
					{
						int iAttrKey = reMsg.GetByte();
						int iAttrValue = reMsg.GetInt();
						
						SelectEquipDevelop.aStones[iHole - 1].dicAttr.Add(iAttrKey, iAttrValue);
					}
				}
			}
		}
		
		//判断是否可用;
		CurSelectProps.isCanBeUse = CheckPropsCanBeUse(CurSelectProps);
		CurSelectProps.isFitProfessor = CheckFitProfessor(CurSelectProps);
		
		Debuger.Log("【旧属性】iWeiZhi：【" + CurSelectProps.iWeiZhi + "】 iCurStack: 【" + CurSelectProps.iCurStack + "】 iMaxStack:【" + CurSelectProps.iMaxStack);
		Debuger.Log("】 isCanBeUse:【" + CurSelectProps.isCanBeUse + "】 iFromWhere:【" + CurSelectProps.iFromWhere + "】");
	}
	
	/// <summary>
	/// Only this constructor sets the Control hub that most methods depend on.
	/// </summary>
	public PackageManager(Control control)
    {
        this.control = control;
    }
	public PackageManager()
	{
		
	}
	public Props[] GetPropsWithBigType(List<int> lBigTypes)
	{
		// Returns null when there is no bag, no type list, or no matching item; it never returns
		// an empty array.
		if (PackageProps == null || PackageProps.Length <= 0)
		{
			return null;
		}
		
		if (lBigTypes == null || lBigTypes.Count <= 0)
		{
			return null;
		}
		
		List<Props> pSelectProps = new List<Props>();
		
		for (int i = 0; i < lBigTypes.Count; i++)
		{
			//0为全部类型;
			if (lBigTypes[i] == 0)
			{
				continue;
			}

			// Matches are grouped in the order of lBigTypes, so [1, 5] gives all type-1 items and
			// then all type-5 items. A type repeated in the list adds its items twice, and the
			// slot objects themselves are returned.
			foreach (Props eachPack in PackageProps)
			{
				if (eachPack.id <= 0)
				{
					continue;
				}
				
				if (eachPack.iBigType == lBigTypes[i])
				{
					pSelectProps.Add(eachPack);	
				}
			}
		}
		
		if (pSelectProps.Count <= 0)
		{
			return null;
		}
		
		Props[] pReGetProps = new Props[pSelectProps.Count];
		for (int i = 0; i < pReGetProps.Length; i++)
		{
			pReGetProps[i] = pSelectProps[i];
		}
		
		return pReGetProps;
	}
	/// <summary>
	/// 根据类型，在包裹中获取对应的属性
	/// </summary>
	/// <param name="iBigType"></param>
	/// <param name="iSecondType"></param>
	public Props[] GetPoppsWithType(int iBigType, int iSecondType, int iThridType)
	{
		if (PackageProps == null || PackageProps.Length <= 0)
		{
			return null;
		}
		
		// A big type of 0 returns the live bag array itself, empty placeholders included, not a
		// filtered copy.
		if (iBigType == 0)
		{
			return PackageProps;
		}
		
		List<Props>	pSelectProps = new List<Props>();
		
		for (int i = 0; i < PackageProps.Length; i++)
		{
			if (PackageProps[i] == null || PackageProps[i].id <= 0)
			{
				continue;
			}
			
			if (PackageProps[i].iBigType != iBigType)
			{
				continue;
			}
			
			// A second or third type of 0 acts as a wildcard. For example, (1, 2, 0) selects every
			// occupied slot with big type 1 and second type 2.
			if (iSecondType == 0)
			{
				pSelectProps.Add(PackageProps[i]);
			}
			else if (PackageProps[i].iSecondType != iSecondType)
			{
				continue;
			}
			else
			{
				if (iThridType == 0)
				{
					pSelectProps.Add(PackageProps[i]);
				}
				else if (PackageProps[i].iThirdType == iThridType)
				{
					pSelectProps.Add(PackageProps[i]);
				}
			}
		}

		if (pSelectProps.Count <= 0)
		{
			return null;
		}
		
		Props[] pReGetProps = new Props[pSelectProps.Count];
		for (int i = 0; i < pReGetProps.Length; i++)
		{
			pReGetProps[i] = pSelectProps[i];
		}
		
		return pReGetProps;
	}
	
	public bool IsExistTypeProps( int iBigType, int iSecondType, int iThridType)
	{
		if (PackageProps == null || PackageProps.Length <= 0)
		{
			return false;
		}
		
		// As with GetPoppsWithType, a big type of 0 answers true whenever the bag has any slot,
		// even if every slot is empty.
		if (iBigType == 0)
		{
			return true;
		}
		
		for (int i =0; i < PackageProps.Length; i++)
		{
			if (PackageProps[i] == null || PackageProps[i].id <= 0)
			{
				continue;
			}

			// Zero second and third types are wildcards here too, so the first occupied slot
			// matching the given levels answers true.
			if (PackageProps[i].iBigType == iBigType)
			{
				if (iSecondType == 0)
				{
					return true;
				}
				else if (PackageProps[i].iSecondType == iSecondType)
				{
					if (iThridType == 0)
					{
						return true;
					}
					else if (PackageProps[i].iThirdType == iThridType)
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	public void DeleteOnePropsByGuid(long guid, int num = 0, int iPackage = 1)
	{
		if (guid <= 0)
		{
			return;
		}
		
		Props[] arrs = null;
		// iPackage selects the bag or warehouse; any other value, or an unloaded array, makes the
		// call do nothing.
		if (iPackage == EnumManager.iEnumPackage[1] && PackageProps != null)
		{				
			arrs = PackageProps;
		}
		else if (iPackage == EnumManager.iEnumPackage[2] && WarehouseProps != null)
		{				
			arrs = WarehouseProps;
		}
		if (arrs == null)
		{
			return;
		}
		
		bool isHitPotion = false;
		List<Props> pBeChangedProps = new List<Props>();
		
		for (int i = 0; i < arrs.Length; i++)
		{
			// Only the first slot holding this guid is changed, because the loop breaks after it.
			if (arrs[i] != null && arrs[i].id == guid)
			{
				// 是否是血药;
				if (arrs[i].iBigType == EnumManager.iEnumPropsBigType [5] &&
				    arrs[i].iSecondType == EnumManager.iEnumXiaoHaoSecondType [2] &&
				    arrs[i].iThirdType == EnumManager.iEnumMedicineThirdType [1])
				{
					isHitPotion = true;
				}

				// num 0, or num at or above the stack, clears the slot. Otherwise the stack
				// shrinks: for example, 10 minus 3 leaves 7 in place, and the change list gets a
				// clone whose stack is 3.
				if (num == 0 || num >= arrs[i].iCurStack)
				{
					//从图词典中释放图标;
					if (arrs[i].texPicture != null)
					{					
						Resource.FreeIcon(arrs[i].strPictureName);
						arrs[i].texPicture = null;
					}

					// On full removal the original object goes into the change list, and the slot
					// gets a fresh placeholder with the same 1-based position, source set to
					// Package and no develop data.
					pBeChangedProps.Add(arrs[i]);

					arrs[i] = new Props();
					arrs[i].iWeiZhi = i + 1;
					arrs[i].iFromWhere = EnumManager.EnumFromWhere.Package;
					arrs[i].isHaveDevelopData = false;
				}
				else
				{
					arrs[i].iCurStack -= num;
					
					Props tempProps = arrs[i].CloneSelf();
					tempProps.iCurStack = num;
					pBeChangedProps.Add(tempProps);
				}
				
				break;
			}
		}
		
		// Removing an HP potion changes the shortcut's stack, so the potion buffer is rebuilt
		// without the type filter.
		if (isHitPotion)
		{
			//背包血药数量可能发生变化;
			CheckMedicineBtnUpdate(false);
		}
		
		//只针对包裹广播;
		if (iPackage == EnumManager.iEnumPackage[1])
		{
			PackageChangeBroadCast(null, pBeChangedProps);
		}
	}
	
	
	///<summary>
	///	返回指定背包的空格数
	///</summary>
	public int PackageEmptyCount(int itype)
	{
		int iEmptyCount = 0;

		// Empty slots are recognised by the placeholder id -1. An itype other than iEnumPackage[1]
		// or [2] returns 0.
		if (itype == EnumManager.iEnumPackage[1]
			&& PackageProps != null)
		{
			foreach (Props p in PackageProps)
			{
				if (p.id == -1)
				{
					iEmptyCount++;
				}
			}
		}
		
		if (itype == EnumManager.iEnumPackage[2]
			&& WarehouseProps != null)
		{
			foreach (Props p in WarehouseProps)
			{
				if (p.id == -1)
				{
					iEmptyCount++;
				}
			}
		}

		return iEmptyCount;
	}



	/// <summary>
	/// NPC商店卖出物品：获取包裹中可出售物品列表;
	/// </summary>
	public List<Props> GetSellToNPCPropsList()
	{
		if (PackageProps == null)
		{
			return null;
		}
		
		List<Props> reLists = new List<Props>();
		foreach (Props eachProps in PackageProps)
		{
			//必须是已有的物品,而且不是绑定的,可以出售;
			if (eachProps.id <= 0)
			{
				continue;
			}
			
			// Every occupied item is sellable unless its binding is BuKeJiaoYi. The live slot's
			// businessAttr is overwritten with the price iYinBi times the stack: for example,
			// iYinBi 25 with a stack of 4 gives 100 for 4.
			if (eachProps.iBinDing != EnumManager.EnumBinDing.BuKeJiaoYi)
			{
				eachProps.businessAttr = new Props.BusinessAttr();
				eachProps.businessAttr.iMoneyType = EnumManager.iEnumEconomicValue[13];		// 出售成铜钱;
				eachProps.businessAttr.iBuyPrice = eachProps.iYinBi * eachProps.iCurStack;
				eachProps.businessAttr.iPerNum = eachProps.iCurStack;
				
				reLists.Add(eachProps);
			}
		}
		
		if (reLists.Count > 0)
		{
			return reLists;
		}
		
		return null;
	}
	/// <summary>
	/// 拍卖行：可出售的物品,装备武器书籍;
	/// </summary>
	public List<Props> GetSellAuctionPropsList()
	{
		if (PackageProps == null)
		{
			return null;
		}
		
		List<Props> reLists = new List<Props>();
		foreach (Props eachProps in PackageProps)
		{
			//必须是已有的物品,而且不是绑定的,可以出售;
			if (eachProps.id <= 0)
			{
				continue;
			}
			
			// Notice:现在拍卖行能上架的只有：装备的武器书籍，所以为了防止后续对于等级的修改，影响客户端该处表现，
			// 目前还是采用枚举类型;
			if (eachProps.iBinDing == EnumManager.EnumBinDing.BuBangDing || eachProps.iBinDing == EnumManager.EnumBinDing.ZhuangBeiBangDing )
			{
				reLists.Add(eachProps);
			}
		}
		
		if (reLists.Count > 0)
		{
			return reLists;
		}
		
		return null;
	}
	/// <summary>
	/// 获取需要提炼/出售的物品guid
	/// </summary>
	public void InitExtOrSellData(bool isExtract)
	{
		// Returning here leaves both lists as the previous call left them.
		if (PackageProps == null || PackageProps.Length <= 0)
		{
			return;
		}
		
		listExtOrSellGuid = new List<long>();
		listExtOrSellProps = new List<Props>();
		
		// Both configs return an array whose index 0 is a profession mode and index 1 a maximum
		// quality.
		int[] tConfig;
		int iProfessionType = 0, iQualityType = 0;
		if (isExtract)
		{
			tConfig = Config.GetExtractConfig();
			iProfessionType = tConfig[0];
			iQualityType = tConfig[1];			
		}
		else
		{
			tConfig = Config.GetSellConfig();
			iProfessionType = tConfig[0];
			iQualityType = tConfig[1];
		}
		
		foreach (Props eachProps in PackageProps)
		{
			if (eachProps.id <= 0)
			{
				continue;
			}
			
			//是金币类型(物品大类5并且子类型3)或装备(物品大类1）能被提炼;
			if (isExtract)
			{
				// Extraction needs an iJinBi above 0 and either big type iEnumPropsBigType[1], or
				// big type [5] with second type iEnumXiaoHaoSecondType[5]. Selling accepts only
				// big type [1].
				if (eachProps.iJinBi <= 0)
				{
					continue;
				}
				
				//不是金币类型,不是装备
				if (eachProps.iBigType != EnumManager.iEnumPropsBigType[1] && eachProps.iBigType != EnumManager.iEnumPropsBigType[5])
				{
					continue;
				}
				
				if (eachProps.iBigType == EnumManager.iEnumPropsBigType[5] && eachProps.iSecondType != EnumManager.iEnumXiaoHaoSecondType[5])
				{
					continue;
				}
			}
			else
			{
				if (eachProps.iBigType != EnumManager.iEnumPropsBigType[1])		// 出售不是装备
				{
					continue;
				}
			}
			
			//小于等于可接受的品质
			if (eachProps.iQuality > iQualityType)
			{
				continue;
			}
			
			//职业1:所有职业;
			if (iProfessionType == 1 && eachProps.isFitProfessor)
			{
				continue;
			}
			
			//职业2:仅适合自己职业;
			if (iProfessionType == 2 && !eachProps.isFitProfessor)
			{
				continue;
			}
			
			listExtOrSellGuid.Add(eachProps.id);
			listExtOrSellProps.Add(eachProps);
		}
	}
	
	/// <summary>
	/// 出售给NPC时弹框确认;
	/// </summary>
	public void HandleSoldToNPC()
	{
		SoldToNPCQuestion question = new SoldToNPCQuestion();
		
		// CurSelectProps must be set before this is called. The item name is wrapped in the colour
		// whose index is its quality and followed by its stack count.
		int quality = Control.packageManager.CurSelectProps.iQuality;
		string str = "<color="+Utils.ColorToHex(CommonText.textColors[quality])+"> 【"+Control.packageManager.CurSelectProps.strName+"】</color> x " + Control.packageManager.CurSelectProps.iCurStack;
		
		QuestionGUI questionGUI = new QuestionGUI(string.Format(S._("确定售出{0}?"), str), question, true);
		
		Control.guiManager.OpenGUI(questionGUI);
	}
	
	/// <summary>
	/// 提炼一件物品时弹框确认;
	/// </summary>
	public void HandleExtractOne()
	{
		ExtractQuestion question = new ExtractQuestion();
		
		// The same label as the sell prompt is built, but the dialog gets false as its third
		// argument and an extraction question object.
		int quality = Control.packageManager.CurSelectProps.iQuality;
		string str = "<color="+Utils.ColorToHex(CommonText.textColors[quality])+"> 【"+Control.packageManager.CurSelectProps.strName+"】</color> x " + Control.packageManager.CurSelectProps.iCurStack;
		
		QuestionGUI questionGUI = new QuestionGUI(string.Format(S._("确定提炼{0}?"),  str), question, false);
		
		Control.guiManager.OpenGUI(questionGUI);
	}

	// 包裹装备快捷操作:1宝石；2强化;3合成;	
	public void HanlePropsQuickPut(Props targetProps, int type)
	{
		if (targetProps == null)
		{			
			return;
		}
		FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(EnumGUI.FullscreenGUI);
		List<int> listGui = new List<int>();

		// 宝石
		if (fullScreenGUI != null)
		{
			PackageGUI package = fullScreenGUI.GetPackageGUI();
			
			// Types 1 and 100 both show the stone compose page, which is reused when it is already
			// the left page. Type 1 passes true as the second SetStones argument and 100 passes
			// false. Types 2 and 3 do nothing, and nothing happens at all when the full-screen GUI
			// is closed.
			switch (type)
			{
			case 1:
			case 100:
				if (fullScreenGUI.GetLeftGUIID() != EnumGUI.StonesComposeGUI)
				{
					StonesComposeGUI stonePage1 = new StonesComposeGUI();
					if(type==1)
						stonePage1.SetStones(targetProps, true, false);
					else
						stonePage1.SetStones(targetProps, false, false);
					fullScreenGUI.SetLeftIGUI(stonePage1);
				}
				else
				{
					StonesComposeGUI stonePage2 = (StonesComposeGUI)fullScreenGUI.GetLeftGUI();
					if(type==1)
						stonePage2.SetStones(targetProps, true, false);
					else
						stonePage2.SetStones(targetProps, false, false);
				}
				
				break;
			case 2:	//强化	
				break;
			case 3: // 合成
				break;
			}
		}
		
		listGui = null;
	}
	
	/// <summary>
	/// 每次升级或进入游戏场景时初始化玩家血药快捷按钮数据;
	/// </summary>
	/// <param name="isNeedCheck"></param>
	/// <param name="p"></param>
	private void CheckMedicineBtnUpdate(bool isNeedCheck = false, Props p = null)
	{
		//是否是药品改变了（批量变动只有扣除时检测）
		if (isNeedCheck && p != null)
		{
			if (p.iBigType != EnumManager.iEnumPropsBigType[5])
			{
				return;
			}
			
			if (p.iSecondType != EnumManager.iEnumXiaoHaoSecondType[2])
			{
				return;
			}
			
			if (p.iThirdType != EnumManager.iEnumMedicineThirdType[1])// 只有在补充血药这里才调用
			{
				return;
			}
		}
		
		Debuger.Log("【包裹有变动】更新药品快捷按钮.........");
		
		if (MedicineList != null)
		{
			MedicineList.Clear();
			MedicineList = null;
		}
		
		MedicineList = new List<Props>();
		// A fresh buffer is created, so stacks from earlier calls are never carried over.
		HP_BUFF = new PropsBuffer();					// 清空buffer
		
		for (int i = 0; i < PackageProps.Length; i++)
		{
			
			// Empty slots and items whose iLimitTime is 0 are skipped, so a potion marked expired
			// no longer counts.
			if (PackageProps[i].id < 0 || PackageProps[i].iLimitTime == 0)
			{
				continue;
			}
			
			if (PackageProps[i].iBigType != EnumManager.iEnumPropsBigType[5])
			{
				continue;
			}
			
			if (PackageProps[i].iSecondType != EnumManager.iEnumXiaoHaoSecondType[2])
			{
				continue;
			}
			if (PackageProps[i].iThirdType != EnumManager.iEnumMedicineThirdType[1])
			{
				continue;
			}
			
			Debuger.Log("找到一个血药【"+PackageProps[i].strName+"】【id="+PackageProps[i].id+"】【类型："+PackageProps[i].iSecondType+"】【等级"+PackageProps[i].iThirdType+"】【数量："+PackageProps[i].iCurStack+"】");
			MedicineList.Add(PackageProps[i]);
		}
		
		//下面统一计算（背包中没有药时及时清空HPBuffer）
		//==========【血药计算】==========
		if (MedicineList.Count == 0)
		{
			HP_BUFF = null;
			return;
		}
		
		// Levels are scanned from 5 down to 1, and the first level with any potions wins. For
		// example, stacks of 5 and 2 at level 3 plus 10 at level 1 give level 3 with 7. The icon
		// comes from the last matching stack, and potions outside levels 1 to 5 never count.
		int iMaxLevel = 5;
		for (int level = iMaxLevel; level > 0; level--)
		{
			if (HP_BUFF.iMaxStack > 0)
			{
				break;
			}
			
			for (int i = 0; i < MedicineList.Count; i++)
			{
				if (MedicineList[i].iPropsLevel == level)
				{
					HP_BUFF.strIcon = MedicineList[i].strPictureName;
					HP_BUFF.iMaxStack += MedicineList[i].iCurStack;
					HP_BUFF.iBufferLevel = level;
					
					Debuger.Log("增加【HP】数量" + MedicineList[i].iCurStack + "【" + HP_BUFF.strIcon + ",等级【" + level + "】");
				}
			}
		}
		
		//进行赋值;
		if (HP_BUFF.iMaxStack > 0)
		{					
			//该图标在快捷栏打开时需要释放，这里计算;
			HP_BUFF.texIcon = Resource.GetIcon(HP_BUFF.strIcon);
			
			Debuger.Log("最终数量【HP】【" + HP_BUFF.iMaxStack + "】等级【" + HP_BUFF.iBufferLevel + "】" + HP_BUFF.strIcon);
		}
		else
		{
			HP_BUFF = null;
		}
	}
	
	/// <summary>
	/// 血药补给：使用血药;
	/// </summary>
	public void UseHpMedicine(bool isReq, int level, Message reMsg = null, long lGuid = -1)
	{
		if (isReq)
		{
			// Notice 仅副本血药生效;
			if (!Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.UseHPMP))
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("...该场景无法使用药品..."), CommonText.textColors[7]));
				return;
			}
			
			// 死亡状态
			if (PlayerManager.playerState != null && PlayerManager.playerState.IsDead)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("...你已死亡..."), CommonText.textColors[7]));
				return;
			}
			

			// 剩余次数
			if(HP_Permission != null)
			{
				if (HP_Permission.iLeftCount == 0)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("该副本血药使用次数已用完，大侠，保重啊!"), CommonText.textColors[7]));
					return;
				}
			}
			
			// 是否正在冷却;
			if (Control.fightGUI.coldHPMarks != null && Control.fightGUI.coldHPMarks.ColdDown)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("药品冷却中!"), CommonText.textColors[7]));
				return;
			}
			
			// 是否HP满了
			if (PlayerManager.playerFightAttr.iCurrHp == PlayerManager.playerFightAttr.iMaxHp)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("生命值已满!")));
				return;
			}
			
			// 多层按钮点击，必须预留段时间间隔
			if (isCanUseMedicine)
			{
				// Without a guid, the first potion in MedicineList at the requested level is used.
				// When none matches, nothing is sent and an error is logged.
				if (lGuid == -1)
				{
					foreach (Props eachProps in MedicineList)
					{
						if (eachProps.iPropsLevel == level)
						{
							lGuid = eachProps.id;
							break;
						}
					}
				}
			}
			else
			{
				return;
			}
			
			// 发送();
			if (lGuid != -1)
			{
				// Message 2203 carries a byte level and a long potion guid. The flag below blocks
				// further requests until a reply is parsed.
				Message msg = new Message(2203);
				msg.PutByte((byte)level);
				msg.PutLong(lGuid);
				msg.Send();
				
				Debuger.Log("请求进行血药补给:品级【" + level + "】，药品guid：" + lGuid);
				
				useMedicineTimeEvent = new UseMedicineTimeEvent(2, true);
				Control.eventTimerManager.Add(useMedicineTimeEvent);
				
				isCanUseMedicine = false;
			}
			else
			{
				Debuger.LogError("没找到等级为：" + level + "，的药品。。。。");
			}
		}
		else if (reMsg != null)
		{
			string msgStr = null;
			// The reply is a short result followed by the guid of the potion it refers to.
			short result = reMsg.GetShort();
			long lReGuid = reMsg.GetLong();
			
			Debuger.Log("UseHpMpMedicine:result:" + result + ",药品guid：" + lReGuid);
			
			switch (result)
			{
			case 0:
				//CD时间到，可以使用
				if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.HPMPCD))
				{
					Control.fightGUI.ColdMedicine(HP_Permission.fCD);
				}
				
				// One potion is removed and the remaining-use count drops by one, never below 0.
				DeleteOnePropsByGuid(lReGuid, 1);
				
				//HP适用
				if (HP_Permission != null)
				{
					if (HP_Permission.iLeftCount > 0)
					{
						HP_Permission.iLeftCount--;
					}
				}
				
				break;
			case -1:
				//未知或者CD时间未到;
				msgStr = null;
				
				Debuger.Log("【未知或者CD时间未到】");
				break;
			case -2:
				msgStr = S._("使用药品，服务器错误！");
				
				//药品没成功，必须更新;
				CheckMedicineBtnUpdate();
				break;
			// -100 removes the potion's whole stack, while -101 marks it expired by setting
			// iLimitTime to 0. Both then rebuild the shortcut so the item no longer counts.
			case -100:
				DeleteOnePropsByGuid(lReGuid, 0);
				CheckMedicineBtnUpdate();
				break;
			case -101:
				Props p = GetPropsByGuid(lReGuid, EnumManager.iEnumPackage[1]);
				if (p != null)
				{
					p.iLimitTime = 0;
				}
				p = null;

				CheckMedicineBtnUpdate();
				
				break;
			// -102 zeroes the remaining uses, so later requests stop at the local check without
			// sending.
			case -102:
				msgStr = S._("该副本血药使用次数已用完，大侠，保重啊!");
				if (HP_Permission != null)
				{
					HP_Permission.iLeftCount = 0;
				}
				break;
			case -103:
				msgStr = S._("...你已死亡...");
				break;
			}
			
			if (msgStr != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msgStr, CommonText.textColors[9]));
			}
			
			// Results of -2 and below, except -5, request a bag rearrange (1304) so the server
			// resends the bag. For example, -100 triggers it while -1 and success do not.
			if (result <= -2 && result != -5)		// 去掉仓库满的情况;
			{
				//同步数据;
				//=========【整理包裹】======
				Control.packageManager.ArrangePackage(true, 1, null);
			}

			// Re-enabled after every parsed reply, whatever the result.
			isCanUseMedicine = true;
		}
	}
	
	/// <summary>
	/// 请求初始化包裹or仓库数据
	/// </summary>
	/// <param name="iPackage">1包裹  2仓库</param>
	public void InitPackageData(bool isReq, int iPackage, Message reMsg = null)
	{
		if (isReq)
		{
			// Message 1300 carries only the package byte. The reply starts with a short result and
			// a byte type, and on success continues with a short size and the array block.
			Message sendMsg = new Message(1300);
			sendMsg.PutByte((byte)(iPackage));
			sendMsg.Send();
			
			Debuger.Log("请求初始化背包：" + iPackage);
		}
		else if (reMsg != null)
		{
			String msg = null;
			short result = reMsg.GetShort();
			
			byte iPackageType = reMsg.GetByte();
			
			Debuger.Log(string.Format("初始化背包===result={0},包裹类型{1}===", result, iPackageType));
			
			switch (result)
			{
			case 0:
				FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(EnumGUI.FullscreenGUI);
				
				// This size is read here, before ReadPropsArrayFromMsg reads its own counts, so it
				// must be consumed first.
				int iMaxSize = reMsg.GetShort();

				Debuger.Log("iPackageType = "+iPackageType+", iMaxSize = "+iMaxSize);
				
				//是包裹
				if (iPackageType == EnumManager.iEnumPackage[1])
				{					
					isNeedUpdatePackage = false;
					//包裹格子数
					PackageMaxSize = iMaxSize;
				}
				//仓库
				else if (iPackageType == EnumManager.iEnumPackage[2])
				{					
					isNeedUpdateWareHouse = false;
					//仓库格子数
					WarehouseMaxSize = iMaxSize;
				}
				
				//解析包裹or仓库来更新数据;
				ReadPropsArrayFromMsg(reMsg, iPackageType);
				
				// After a bag reload, the open bag and stone pages are refreshed and the potion
				// shortcut is rebuilt.
				if (iPackageType == EnumManager.iEnumPackage[1])
				{
					// 如果包裹打开了，则更新包裹显示
					if (fullScreenGUI != null)
					{
						if (fullScreenGUI.GetPackageGUI() != null)
						{
							fullScreenGUI.GetPackageGUI().UpdatePackageShow();
						}
						
						//强化合成界面打开，会从包裹界面请求数据，重新计算再更新界面;
						if(fullScreenGUI.GetGUIByID(EnumGUI.StonesComposeGUI) != null)
						{
							((StonesComposeGUI)fullScreenGUI.GetGUIByID(EnumGUI.StonesComposeGUI)).Free3stones ();
						}
					}
					
					//每次包裹变动，重新计算快捷按钮;
					CheckMedicineBtnUpdate();
					
					// Every occupied slot whose limit time is already 0 is reported to the server
					// with a 1207 timeout request, and PropsTimeOut handles the replies.
					for (int m = 0; m < PackageProps.Length; m++)
					{
						if (PackageProps[m] == null || PackageProps[m].id <= 0)
						{
							continue;
						}
						
						if (PackageProps[m].iLimitTime == 0)
						{
							PropsTimeOut(true, PackageProps[m].id, null);
						}
					}
				}
				else if (iPackageType == EnumManager.iEnumPackage[2])
				{
					// 如果仓库打开了
					if (fullScreenGUI != null)
					{
						if (fullScreenGUI.GetWareHouseGUI() != null)
						{
							fullScreenGUI.GetWareHouseGUI().InitToShow();
						}
					}
					
					for (int m = 0; m < WarehouseProps.Length; m++)
					{
						if (WarehouseProps[m] == null || WarehouseProps[m].id <= 0)
						{
							continue;
						}
						
						if (WarehouseProps[m].iLimitTime == 0)
						{
							PropsTimeOut(true, WarehouseProps[m].id, null);
						}
					}
				}
				
				break;
			// On failure the matching update flag is set back to true and a tip names the failing
			// container.
			case -1:
				
				if (iPackageType == EnumManager.iEnumPackage[1])
				{
					msg = S._("获取包裹数据，操作失败！（错误码：-1）");
					isNeedUpdatePackage = true;
				}
				else if (iPackageType == EnumManager.iEnumPackage[2])
				{
					msg = S._("获取仓库数据，操作失败！（错误码：-1）");
					isNeedUpdateWareHouse = true;
				}

				break;
			case -2:
				if (iPackageType == EnumManager.iEnumPackage[1])
				{
					msg = S._("获取包裹数据，服务器错误！（错误码：-2）");
					isNeedUpdatePackage = true;
				}
				else if (iPackageType == EnumManager.iEnumPackage[2])
				{
					msg = S._("获取仓库数据，服务器错误！（错误码：-2）");
					isNeedUpdateWareHouse = true;
				}

				break;
			}
			
			if (msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	//增量传输，只传输变动的物品，每次接到后更新本地物品属性;
	public void PackageChange(Message reMsg)
	{
		if (reMsg != null)
		{
			short result = reMsg.GetShort();
			
			// The reply is a short result and a byte package. On success a short count follows,
			// then that many item records, each carrying its own 1-based slot position.
			int iPackage = reMsg.GetByte();

			Debuger.Log(string.Format("收到包裹变动协议========result={0},背包类型{1}", result, iPackage));
			
			switch (result)
			{
			case 0:
				
				short iPropsNum = reMsg.GetShort();

				Debuger.Log("变动格子总数："+iPropsNum);
				
				if (iPropsNum <= 0)
				{
					break;
				}
				
				Props[] ps = new Props[iPropsNum];
				for (int i = 0; i < ps.Length; i++)
				{
					// Each record is fully parsed, which registers any expiry timer, before
					// PackageChangeWrite compares it with the stored slot.
					ps[i] = ReadPropsFromMsg(reMsg);
					ps[i].iFromWhere = (EnumManager.EnumFromWhere)iPackage;
					ps[i].isHaveDevelopData = false;
				}
				
				PackageChangeWrite(ps, iPackage);
				
				break;
			// An empty case label falls through, so -2 is handled exactly like -1.
			case -2:

			case -1:				
				if (iPackage == EnumManager.iEnumPackage[1])
				{
					isNeedUpdatePackage = true;
				}
				else if (iPackage == EnumManager.iEnumPackage[2])
				{
					isNeedUpdateWareHouse = true;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// 包裹or仓库的变动，增量传输【前端处理变动，其中包裹负责列出描述】
	/// </summary>
	private void PackageChangeWrite(Props[] writeProps, int bPackage)
	{
		//每次包裹的变动放在一起，可以合并并显示在包裹推送	
		listAdd = new List<Props>();
		listDel = new List<Props>();
		
		Props[] bagProps = null;
		if (bPackage == EnumManager.iEnumPackage[1])
		{
			bagProps = PackageProps;
		}
		else if (bPackage == EnumManager.iEnumPackage[2])
		{
			bagProps = WarehouseProps;
		}
		
		if (bagProps == null)
		{
			return;
		}

		//遍历变动的物品
		for (int i = 0; i < writeProps.Length; i++)
		{
			//逐个物品比对，假如1原先没有物品，2删除物品，3物品变化
			int iLocation = writeProps[i].iWeiZhi - 1;
			
			if (bagProps[iLocation].id <= 0 && writeProps[i].id > 0)
			{
				Props targetProps = writeProps[i].CloneSelf();
				PackageChangeCombinTheSame(true, targetProps);
			}
			
			if (bagProps[iLocation].id > 0 && writeProps[i].id <= 0)
			{			
				Props targetProps = bagProps[iLocation].CloneSelf();
				PackageChangeCombinTheSame(false, targetProps);
			}
			
			//更换物品
			if (bagProps[iLocation].id > 0 && writeProps[i].id > 0 && (writeProps[i].id != bagProps[iLocation].id))
			{
				Props targetProps = bagProps[iLocation].CloneSelf();
				PackageChangeCombinTheSame(false, targetProps);
				
				Props addProps = writeProps[i].CloneSelf();
				PackageChangeCombinTheSame(true, addProps);
			}
			
			//叠加数量变化
			if (bagProps[iLocation].id > 0 && writeProps[i].id > 0 && writeProps[i].id == bagProps[iLocation].id)
			{
				//增加的数量
				if (writeProps[i].iCurStack > bagProps[iLocation].iCurStack)
				{
					Props targetProps = bagProps[iLocation].CloneSelf();
					targetProps.iCurStack = writeProps[i].iCurStack - bagProps[iLocation].iCurStack;
					PackageChangeCombinTheSame(true, targetProps);
				}
				//减少的数量
				else if (writeProps[i].iCurStack < bagProps[iLocation].iCurStack)
				{
					Props targetProps = bagProps[iLocation].CloneSelf();
					targetProps.iCurStack = bagProps[iLocation].iCurStack - writeProps[i].iCurStack;
					PackageChangeCombinTheSame(false, targetProps);
				}
			}
			
			//修改本地数据，这里只管包裹物品即可
			bagProps[iLocation] = null;
			// The stored slot becomes the record object itself, after the clones above have
			// captured the before and after state.
			bagProps[iLocation] = writeProps[i];
		}
		
		//包裹变动时，推送获得物品
		if (bPackage == EnumManager.iEnumPackage[1])
		{
			for (int i = 0; i < listDel.Count; i++)
			{
				if (listDel[i] != null)
				{
					//失去物品推送显示
					if (!isNextPackChangeNotPost)
					{
						string strFailGet = string.Format(S._("失去：{0}x{1}"), ChatMessage.PropString(listDel[i].id, listDel[i].strName, listDel[i].iPropsId, listDel[i].iQuality), listDel[i].iCurStack);
						ChatSystemManager.HandleLoaclMessage(strFailGet, ChatMessageChannel.Tip);
					}

					//扣除血药需要实时刷新血药快捷按钮
					CheckMedicineBtnUpdate(true, listDel[i]);
				}
			}
			//得到物品推送显示
			if (listAdd.Count > 0)
			{
				for (int i = 0; i < listAdd.Count; i++)
				{
					if (listAdd[i] != null)
					{
						//增加物品推送显示
						if (!isNextPackChangeNotPost)
						{
							string strAddGet = string.Format(S._("获得：{0}x{1}"), ChatMessage.PropString(listAdd[i].id, listAdd[i].strName, listAdd[i].iPropsId, listAdd[i].iQuality), listAdd[i].iCurStack);
							ChatSystemManager.HandleLoaclMessage(strAddGet, ChatMessageChannel.Tip);
						}

						CheckMedicineBtnUpdate(true, listAdd[i]);
					}
				}
				
				//显示获取道具列表;
				if (PackageProps != null && this.PackageEmptyCount(EnumManager.iEnumPackage[1]) <= 1)
				{
					//背包空间不足;
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("您的背包空间即将不足，请及时清理!"), CommonText.textColors[7]));
				}
				
				GuildTreasuryGUI guTreasGUI = (GuildTreasuryGUI)Control.guiManager.FindGUI(EnumGUI.GuildTreasGUI);
				HordeTreasureGUI guTreasGUI2 = (HordeTreasureGUI)Control.guiManager.FindGUI(EnumGUI.HordeTreasGUI);
				// The gain popup is skipped in EWild scenes and when suppressed. If either
				// treasury window is open, only the first gained entry is shown in the special
				// money GUI.
				if(!isNextPackChangeNotPost && SceneManager.sceneCore.eSceneType != ComponentEngine.ESceneType.EWild)
				{
					//随便优先判断一种协议(公会和部落的货币获得协议都是这个协议)
					if(guTreasGUI != null || guTreasGUI2 != null)
					{
						Control.guiManager.OpenGUI (new GetPropMoneySpecialGUI (listAdd [0]));
					}
					else
					{
						GetPropsTipsGUI.Instance.SetShowProps(listAdd);
					}
				}
				
				Control.noviceGuideManager.SetGuidProps(listAdd);

				//钓鱼时获得特殊鱼类，需要修改指针状态
				Control.noviceGuideManager.CheckGetSpecialFish (listAdd);
			}

			// The broadcast runs for every bag change, even when no gains or losses were found.
			PackageChangeBroadCast(listAdd, listDel);
		}
		
		// Both one-shot flags are cleared here whether the change was for the bag or the
		// warehouse.
		if (isNextPackChangeNotPost)
		{
			isNextPackChangeNotPost = false;
		}

		if (isNextDeletePropNotBroadcastMission)
		{
			isNextDeletePropNotBroadcastMission = false;
		}
	}
	
	/// <summary>
	/// Per-change accumulators filled by PackageChangeCombinTheSame. The parameters of
	/// PackageChangeBroadCast share these names and hide them inside that method.
	/// </summary>
	List<Props> listAdd = null;
	List<Props> listDel = null;
	
	/// <summary>
	/// 包裹变动时，广播变动物品列表listAdd / listDel
	/// </summary>
	public void PackageChangeBroadCast(List<Props>listAdd, List<Props>listDel)
	{
		//包裹界面及装备、时装、宝石养成界面刷新
		FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(EnumGUI.FullscreenGUI);
		// Each window or manager is refreshed only when its GUI is currently found open; the task
		// tracker update runs unconditionally.
		if (fullScreenGUI != null)
		{
			EquipStrengthenGUI equipStrengthenGUI = (EquipStrengthenGUI)fullScreenGUI.GetGUIByID(EnumGUI.Player_EquipStrengGUI);
			StonesComposeGUI stonesComposeGUI = (StonesComposeGUI)fullScreenGUI.GetGUIByID(EnumGUI.StonesComposeGUI);
			
			if (fullScreenGUI.GetPackageGUI() != null)
			{
				fullScreenGUI.GetPackageGUI().UpdatePackageShow(false);
			}
			
			FashionStrengthenGUI fashionStrengthenGUI = (FashionStrengthenGUI)fullScreenGUI.GetGUIByID(EnumGUI.FashionStrengthenGUI);
			if (fashionStrengthenGUI != null)
			{
				Control.fashionManager.CheckWhichFashionCanDevelop();
				Control.fashionManager.CalculateIdentifNewHave();
			}
			
			if (equipStrengthenGUI != null)
			{
				equipStrengthenGUI.InitStonesFromPackage();
				equipStrengthenGUI.UpdateHitStarsCostPorpsNum();
				Control.equipmentManager.CheckWitchCanDevelop();
				Control.equipmentManager.CalculateComposePropsCount();
			}
			
			if (stonesComposeGUI != null)
			{
				stonesComposeGUI.Free3stones();
			}
		}
		
		//NPC商店/寄售出售类型的物品列表FullGUI
		NPCBusinessGUI npcBusinessGui = (NPCBusinessGUI)Control.guiManager.FindGUI(EnumGUI.NPC_Business);
		if (npcBusinessGui != null)
		{
			npcBusinessGui.UpdatePlayerSellList(true);
		}
		
		//拍卖出售类型的GUI
		AuctionMainGUI auctionMainGui = (AuctionMainGUI)Control.guiManager.FindGUI(EnumGUI.Auction);
		if (auctionMainGui != null)
		{
			auctionMainGui.InitPlayerSellList(true);
		}

		//任务跟踪界面刷新
		Control.taskManager.UpdateTasksStates(false);
		
		// 包裹变动更新：需要广播消耗类型道具；（Notice 只有从包裹中消耗时才会有用）;
		if (listDel != null && listDel.Count > 0 && !isNextDeletePropNotBroadcastMission)
		{
			Control.taskManager.UpdateConsumePropsTaskEvent(listDel);
		}

		MagicWeaponGUI  magicWeaponGUI = (MagicWeaponGUI)Control.guiManager.FindGUI (EnumGUI.MagicWeaponGUI);
		if (magicWeaponGUI != null) 
		{
			MagicWeaponManager.CheckPackageChange();//神兵
		}

		PetGUI petGUI = (PetGUI)Control.guiManager.FindGUI (EnumGUI.PetGUI);
		if (petGUI != null) 
		{
			PlayerManager.petManager.ModifyAllPropCount();
		}

		MountGUI mountGUI = (MountGUI)Control.guiManager.FindGUI (EnumGUI.PowerGUI);
		if(mountGUI != null)
		{
			PlayerManager.mountManager.ModifyAllPropCount();
		}

		//复活界面道具数量改变
		ReliveGUI mReliveGUI = (ReliveGUI)Control.guiManager.FindGUI (EnumGUI.Relive);
		if (mReliveGUI != null){
			mReliveGUI.CalculatePropsCount ();
		}
	}

	/// <summary>
	/// 相同类型(包裹和装备的换装)、相加相减组合后处理
	/// </summary>
	/// <param name="isAdd"></param>
	/// <param name="p"></param>
	private void PackageChangeCombinTheSame(bool isAdd, Props p)
	{
		// Entries are merged by template id, not guid. For example, two slots each gaining one of
		// item 500 end up as a single entry with stack 2. The stored entry's stack is changed
		// directly, which is why callers pass clones.
		if (isAdd)
		{
			bool isHitSame = false;
			for (int i = 0; i < listAdd.Count; i++)
			{
				if (listAdd[i].iPropsId == p.iPropsId)
				{
					listAdd[i].iCurStack += p.iCurStack;
					isHitSame = true;
				}
			}
			
			if (!isHitSame)
			{
				listAdd.Add(p);
			}
		}
		else
		{
			bool isHitSame = false;
			for (int i = 0; i < listDel.Count; i++)
			{
				if (listDel[i].iPropsId == p.iPropsId)
				{
					listDel[i].iCurStack += p.iCurStack;
					isHitSame = true;
				}
			}
			
			if (!isHitSame)
			{
				listDel.Add(p);
			}
		}
	}
	
	/// <summary>
	/// 设置需求显示的上级界面 
	/// </summary>
	/// <param name="enumMenuBtn">需要添加的功能按钮</param>
	public void SetInitPropsType(EnumInitPropsType initType, EnumMenu [] enumBtns)
	{
		// Stores the view type and menu buttons that the next successful detail reply will use.
		InitPorpsType = initType;
		InitPropsMenuBtns = enumBtns;
	}
	
	// 起初打算显示不同的内容而重复请求的，为了实现功能，统一放在前一个地方显示即可;
	public enum EnumInitPropsType
	{
		ViewProps = 0,						
		HitStarCost = 1,						
	}
	
	EnumInitPropsType InitPorpsType;
	EnumMenu[] InitPropsMenuBtns = null;

	
	/// <summary>
	/// 请求初始化选中物品信息, isReq使用枚举参数
	/// </summary>
	public void InitSelectProps(EnumInitPropsType initType,bool isReq, long guid, int id, int juese = -1, Message reMsg = null, params EnumMenu[] enumBtns)
	{
		if (isReq)
		{
			// A guid or id other than -1 that differs from the held selection drops it, so the
			// reply builds a fresh Props instead of updating a different item.
			if (CurSelectProps != null && guid != -1 && guid != CurSelectProps.id)
			{
				CurSelectProps = null;
			}
			
			if (CurSelectProps != null && id != -1 && id != CurSelectProps.iPropsId)
			{
				CurSelectProps = null;
			}
			
			InitPorpsType = initType;
			InitPropsMenuBtns = enumBtns;
			
			// Message 1200 carries a long guid, an int item id and an int role id, with -1 for
			// fields not given. The view type and buttons are stored so the reply can read them.
			Message sendMsg = new Message(1200);

			sendMsg.PutLong(guid);
			sendMsg.PutInt(id);
			sendMsg.PutInt(juese);

			sendMsg.Send();
			
			Debuger.Log(string.Format("请求查询物品详细属性：类型{0}， 物品guid={1}，id = {2}，角色id ={3}。。。", initType, guid, id, juese));
			MessageHandler.EnableSendingStatus(11200);
		}
		else if (reMsg != null)
		{
			string msg = null;
			short result = reMsg.GetShort();

			Debuger.Log("result = "+result);
			
			switch (result)
			{
			case 0:

				ReadSelectPropsFromMsg(reMsg);

				// A view type of 0 is ViewProps and opens the info window with the stored buttons.
				// HitStarCost instead hands the item to the strengthen page when it is open.
				if (InitPorpsType == 0)
				{
					PropsInfoGUI pisGUI = new PropsInfoGUI(CurSelectProps);

					if (InitPropsMenuBtns != null && InitPropsMenuBtns.Length > 0)
					{
						foreach (EnumMenu eachMenu in InitPropsMenuBtns)
						{
							pisGUI.SetMenuBtn(eachMenu);
						}
				    }
					
					Control.guiManager.OpenGUI(pisGUI);
				}
				else if (InitPorpsType == EnumInitPropsType.HitStarCost)
				{
					FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(EnumGUI.FullscreenGUI);
					if (fullScreenGUI != null)
					{
						EquipStrengthenGUI equipGUI = (EquipStrengthenGUI)fullScreenGUI.GetGUIByID(EnumGUI.Player_EquipStrengGUI);
						if (equipGUI != null)
						{
							equipGUI.SetHitStarPorps(CurSelectProps);
						}
					}
				}
				
				break;
			case -1:
				msg = S._("获取物品详细属性，操作失败！（错误码：-1）");
				break;
			case -2:
				msg = S._("获取物品详细属性，服务器错误！（错误码：-2）");
				break;
			case -3:
				msg = S._("物品不存在！");
				break;
			}

			if (msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	
	/// <summary>
	/// 拆分物品: 仓库暂且依赖拆分协议而没有用移动协议(后台移动物品无法判断是在包裹还是仓库)
	/// </summary>
	/// <param name="isPackage">是否包裹</param>
	/// <param name="iWeiZhi">物品位置</param>
	/// <param name="iNum">拆成的数量</param>
	public void SplitProps(bool isReq, int iPackage, int iWeiZhi, int iNum, Message reMsg)
	{
		if (isReq)
		{
			// Message 1302 carries a byte package, a short slot and a short amount. The successful
			// reply returns package, old slot, amount moved, the new guid and the new slot.
			Message sendMsg = new Message(1302);
			sendMsg.PutByte((byte)iPackage);
			sendMsg.PutShort((short)iWeiZhi);
			sendMsg.PutShort((short)(iNum));
			sendMsg.Send();
			MessageHandler.EnableSendingStatus(11302);
			
			Debuger.Log(string.Format("请求拆分=====包裹{0}位置{1}数量{2}", iPackage, iWeiZhi, iNum));
			
		}
		else if (reMsg != null)
		{
			String msg = null;
			short result = reMsg.GetShort();
			
			switch (result)
			{
			case 0:
				
				byte iWhichPackage = reMsg.GetByte();
				int iOldWeiZhi = reMsg.GetShort();
				int iDelNum = reMsg.GetShort();
				long newGuid = reMsg.GetLong();
				int iNewWeiZhi = reMsg.GetShort();

				Debuger.Log(string.Format("拆分成功==包裹{0}位置{1}数量{2}，新物品guid为{3}，放入位置{4}；", iWhichPackage, iOldWeiZhi, iDelNum, newGuid, iNewWeiZhi));
				
				if (iWhichPackage == EnumManager.iEnumPackage[1])
				{
					// The source stack is reduced first and then cloned into the target slot,
					// which receives the new guid, slot and amount. For example, splitting 4 from
					// a stack of 10 into slot 12 leaves 6 at the source and 4 in slot 12.
					PackageProps[iOldWeiZhi - 1].iCurStack -= iDelNum;
					
					//复制拆分出来的剩余包裹;
					PackageProps[iNewWeiZhi-1] = PackageProps[iOldWeiZhi - 1].CloneSelf();
					
					PackageProps[iNewWeiZhi - 1].id = newGuid;
					PackageProps[iNewWeiZhi - 1].iWeiZhi = iNewWeiZhi;
					
					PackageProps[iNewWeiZhi - 1].iCurStack = iDelNum;
					
					FullScreenGUI fullPackageGUI = (FullScreenGUI)Control.guiManager.FindGUI(EnumGUI.FullscreenGUI);
					if (fullPackageGUI != null)
					{
						if (fullPackageGUI.GetPackageGUI() != null)
						{
							fullPackageGUI.GetPackageGUI().UpdatePackageShow(false);
						}
					}
					
					AuctionMainGUI auctionMainGui = (AuctionMainGUI)Control.guiManager.FindGUI(EnumGUI.Auction);
					if (auctionMainGui != null)
					{
						auctionMainGui.InitPlayerSellList(true);
					}
						
					//包裹物品拆分完成时，刷新快捷按钮;
					CheckMedicineBtnUpdate(true, PackageProps[iOldWeiZhi - 1]);
				}
				else if (iWhichPackage == EnumManager.iEnumPackage[2])
				{
					WarehouseProps[iOldWeiZhi - 1].iCurStack -= iDelNum;
					
					//复制拆分出来的剩余包裹;
					WarehouseProps[iNewWeiZhi-1] = WarehouseProps[iOldWeiZhi - 1].CloneSelf();
					
					WarehouseProps[iNewWeiZhi - 1].id = newGuid;
					WarehouseProps[iNewWeiZhi - 1].iWeiZhi = iNewWeiZhi;
					
					WarehouseProps[iNewWeiZhi - 1].iCurStack = iDelNum;
				}

				break;
			case -1:
				msg = S._("拆分物品，操作失败！（错误码：-1）");
				break;
			case -2:
				msg = S._("拆分物品，服务器错误！（错误码：-2）");
				break;
			case -3:
				msg = S._("空间不足，无法进行拆分！");
				break;
			}

			if (msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	
	/// <summary>
	/// 移动物品
	/// </summary>
	/// <param name="iStackType">物品类型，0包裹，1仓库</param>
	/// <param name="iSWeiZhi">物品所在位置</param>
	public void MoveProps(bool isReq, int iStackType, int iSWeiZhi, Message reMsg)
	{
		if (isReq)
		{
			//发送请求;
			Message sendMsg = new Message(1303);
			// Message 1303 carries a byte container type and a short source slot. The change
			// itself arrives later as a PackageChange message, which is why the suppression flags
			// are set now.
			sendMsg.PutByte((byte)iStackType);
			sendMsg.PutShort((short)iSWeiZhi);
			sendMsg.Send();
			
			Debuger.Log(string.Format("请求移动物品=====类型{0},源位置{1}", iStackType, iSWeiZhi));
			MessageHandler.EnableSendingStatus(11303);
			
			//本次物品移动，取得物品时提示取消.
			isNextPackChangeNotPost = true;
			
			//拍卖行和批量寄售中物品需要预先删除仓库中的道具时，会广播任务，这里只有背包中才可能需要移动物品目标为拍卖行批量寄售
			if (iStackType == 1)
			{
				isNextDeletePropNotBroadcastMission = true;
			}
		}
		else if (reMsg != null)
		{
			String msg = null;
			short result = reMsg.GetShort();
			byte bPackage = reMsg.GetByte();
			int iWeiZhi = reMsg.GetShort();
			
			switch (result)
			{
			// Success changes nothing locally; the moved items arrive through PackageChange, which
			// also clears the flags.
			case 0:

				Debuger.Log("移动物品成功=====等待仓库、背包变动====");
				
				break;
			case -1:
				msg = S._("移动物品，操作失败！（错误码：-1）");
				break;
			case -2:
				msg = S._("移动物品，服务器出错！（错误码：-2）");
				break;
			case -3:
				msg = S._("空间不足，无法放入！");
				break;
			}
			
			if (msg != null)
			{
				//取消本次物品移动，取得物品时提示
				isNextPackChangeNotPost = false;
				
				//拍卖行和批量寄售中物品需要预先删除仓库中的道具时，会广播任务，这里只有背包中才可能需要移动物品目标为拍卖行批量寄售
				if (bPackage == 1)
				{
					isNextDeletePropNotBroadcastMission = false;
				}
				
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	
	/// <summary>
	/// 一键整理
	/// </summary>
	/// <param name="iArrangeType">整理类型，1包裹，2仓库</param>
	public void ArrangePackage(bool isReq, int iArrangeType, Message reMsg = null)
	{
		if (isReq)
		{
			//先发送请求
			Message sendMsg = new Message(1304);
			// Message 1304 carries the container type. On success only a sound plays here, and the
			// package byte is read only in that case.
			sendMsg.PutByte((byte)(iArrangeType));
			sendMsg.Send();
			
			Debuger.Log(string.Format("请求整理包裹==============={0}", iArrangeType));
			MessageHandler.EnableSendingStatus(11304);
			
		}
		else if (reMsg != null)
		{
			String msg = null;
			short result = reMsg.GetShort();
			
			switch (result)
			{
			case 0:
				
				Control.audioManager.PlaySound("yx_ui_beibaozl", 0f, 0f);
				
				byte bPackage = reMsg.GetByte();
				
				Debuger.Log(string.Format("整理包裹{0}操作成功，等待初始化协议----",bPackage));
				
				break;
			case -1:
				msg = S._("自动整理，操作失败！（错误码：-1）");
				break;
			case -2:
				msg = S._("自动整理，服务器出错！（错误码：-2）");
				break;
			}
			
			if (msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	
	/// <summary>
	/// 丢弃物品:（1）如果是普通物品直接删除;（2）如果是任务物品进询问;
	/// </summary>
	/// <param name="iPackage">丢弃的物品包裹1包袱，2仓库</param>
	/// <param name="iWeiZhi">丢弃物品位置</param>
	public void ThrowProps(bool isReq, int iPackage, int iWeiZhi, Message reMsg)
	{
		if (isReq)
		{
			// Notice:客户端统一的标准都是请求协议成功后才改变自己的数据和显示。
			Message sendMsg = new Message(1201);
			sendMsg.PutByte((byte)iPackage);
			sendMsg.PutInt(iWeiZhi);
			sendMsg.Send();
			
			Debuger.Log(string.Format("请求丢弃物品===包{0}，位置{1}=========",iPackage,iWeiZhi));
			MessageHandler.EnableSendingStatus(11201);
			
		}
		else if (reMsg != null)
		{
			String msg = null;
			
			short result = reMsg.GetShort();
			
			switch (result)
			{
			case 0:
				byte iEmptyPackageType = reMsg.GetByte();
				int iEmptyWeiZhi = reMsg.GetInt();
				
				// The reply's slot is used to look up the guid currently stored there, and that
				// whole stack is removed through DeleteOnePropsByGuid.
				if (iEmptyPackageType == EnumManager.iEnumPackage[1])
				{
					DeleteOnePropsByGuid(PackageProps[iEmptyWeiZhi - 1].id, 0, iEmptyPackageType);
				}
				else if (iEmptyPackageType == EnumManager.iEnumPackage[2])
				{
					DeleteOnePropsByGuid(WarehouseProps[iEmptyWeiZhi - 1].id, 0, iEmptyPackageType);
				}

				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("销毁成功")));
				
				Debuger.Log(string.Format("丢弃物品成功===包{0}，位置{1}",iEmptyPackageType,iEmptyWeiZhi));
				
				break;
			case -1:
				msg = S._("销毁物品，操作失败！（错误码：-1）");
				break;
			case -2:
				msg = S._("销毁物品，服务器出错！（错误码：-2）");
				break;
			}

			if (msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	
	/// <summary>
	/// 询问背包内可提炼的装备
	/// </summary>
	public void PropsExtract(bool isReq, long guid, List<long>listRemove = null, Message reMsg = null)
	{
		if (isReq)
		{
			//单件提炼
			if (guid > 0)
			{
				Message sendMsg1 = new Message(1306);
				sendMsg1.PutShort((short)(1));
				sendMsg1.PutLong(guid);
				sendMsg1.Send();
				MessageHandler.EnableSendingStatus(11306);
				
				Debuger.Log(string.Format("请求单件提炼金币：guid={0}", guid));
			}
			else if(listExtOrSellGuid != null && listExtOrSellGuid.Count > 0)
			{
				//批量提炼数组
				List<long> list = new List<long>();
				for (int i = 0; i < listExtOrSellGuid.Count; i++)
				{
					long eachGuid = listExtOrSellGuid[i];
					if (listRemove != null && listRemove.Contains(eachGuid))
					{
						continue;
					}
					
					list.Add(eachGuid);
				}
				
				if (list.Count > 0)
				{
					Message sendMsg2 = new Message(1306);
					sendMsg2.PutShort((short)(list.Count));
					for (int i = 0; i < list.Count; i++)
					{
						sendMsg2.PutLong(list[i]);
					}
					sendMsg2.Send();
					MessageHandler.EnableSendingStatus(11306);
				}
			}
		}
		else if (reMsg != null)
		{
			String msg = null;
			short result = reMsg.GetShort();

			Debuger.Log(string.Format("提炼金币====result={0}；", result));

			switch (result)
			{
			case 0:
				
				Control.audioManager.PlaySound("yx_ui_wupincl", 0f, 0f);
				
				// On success the gold reported by the server is added to the player's JinBi value.
				int iJinBi = reMsg.GetInt();
				
				//【提炼收入】- 金币
				PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JinBi, iJinBi, 1, "提炼装备获得");
				
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format(S._("提炼成功，获得金币{0}；"), iJinBi)));

				break;
			case -1:
				msg = S._("提炼装备，操作失败！（错误码：-1）");
				break;
			case -2:
				msg = S._("提炼装备，服务器出错！（错误码：-2）");
				break;
			case -3:
				msg = S._("未提炼任何物品！");
				break;
			case -4:
				msg = S._("金币携带数量已达上限！");
				break;
			}

			if (msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	
	/// <summary>
	/// 使用礼包:
	/// </summary>
	/// <param name="guid">不需要物品品质判断，点击任何礼包，道具GUID均传过去，检查礼包道具是否存在于背包</param>
	/// <param name="num">礼包使用数量,没有选则，默认为1</param>
	public void UseTreasureBox(bool isReq, long guid, int num, Message reMsg)
	{
		if (isReq)
		{
			// Message 1205 carries a long guid and a short count. The reply's result, name and
			// type byte are read before the switch, so they are present even on failure.
			Message sendMsg = new Message(1205);
			sendMsg.PutLong(guid);
			sendMsg.PutShort((short)(num));
			sendMsg.Send();
			
			Debuger.Log("请求使用物品......."+"guid:"+guid+" 数量："+num);	
			MessageHandler.EnableSendingStatus(11205);
		}
		else if (reMsg != null)
		{			
			String msg = null;
			
			short result = reMsg.GetShort();

			string strName = reMsg.GetString();

			byte btype = reMsg.GetByte();

			switch (result)
			{
			case 0:

				Control.audioManager.PlaySound("yx_ui_jianglilq", 0f, 0f);

				short iGetNum = reMsg.GetShort();

				// A success lists short count pairs of byte economic type and int amount, each
				// applied to the player.
				for (int p = 0; p < iGetNum; p++)
				{
					byte iEnumType = reMsg.GetByte();
					int iAddOrReduceNum = reMsg.GetInt();
					
					//【能历兑换】=====开启礼包,需要增加对应的能力 1铜钱、2铜锭、3金锭
					PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iEnumType, iAddOrReduceNum, 3, "打开宝箱礼包获得");
				}
				
				break;
			case -1:
				msg = S._("使用物品，操作失败！（错误码：-1）");
				break;
			case -2:
				msg = S._("使用物品，操作失败！（错误码：-2）");
				break;
			case -3:
				msg = S._("物品不存在！");
				break;
			case -4:
				msg = S._("物品数量不足！");
				break;
			case -5:
				msg = S._("需求角色等级不足！");
				break;
			case -6:
				msg = S._("职业不符，无法使用！");
				break;
			// -7 uses the name from the reply to offer a jump to the item store.
			case -7:
				
				string strTipsInfo = string.Format(S._("缺少开启道具[{0}]！\n是否前往购买？"), strName);
				
				JumpToStoreQuestion jumpQuestion = new JumpToStoreQuestion();
				jumpQuestion.SetJumpType(BusinessManager.EnumStoreType.DaoJu, 0);
				Control.guiManager.OpenGUI(new QuestionGUI(strTipsInfo, jumpQuestion, false));
				
				break;

			case -8:
				msg = S._("您今天使用次数已达到上限，请明日再使用！");
				break;

			case -9:
				msg = S._("背包剩余空间不足！");
				break;

			case -10:
				// -10 uses the reply's type byte as the index into strEnumEconomicValue for the
				// tip text.
				msg = string.Format(S._("[{0}]已达上限！"), EnumManager.strEnumEconomicValue[btype]);
				break;

			}

			if(msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}

	/// <summary>
	/// 道具过期：
	/// </summary>
	/// <param name="guid"></param>
	public void PropsTimeOut(bool isReq, long guid, Message reMsg = null)
	{
		if (isReq)
		{
			// Message 1207 carries the guid of an item whose countdown reached its end.
			Message sendMsg = new Message(1207);
			sendMsg.PutLong(guid);
			sendMsg.Send();
			
			Debuger.Log(this + ":PropsTimeOut:发送过期物品guid:【" + guid + "】");
		}
		else if (reMsg != null)
		{
			String msg = null;
			short result = reMsg.GetShort();
			// The reply is a short result, a long guid and an int remaining time. The item is
			// looked up in both containers unless the guid is -1.
			long fGuid = reMsg.GetLong();
			int iTime = reMsg.GetInt();

			Debuger.Log(this + ":PropsTimeOut:result:" + result + ",req_guid :" + fGuid + ",leftTime :" + iTime);
			
			Props p = null;
			if (fGuid != -1)
			{
				p = GetPropsByGuid(fGuid, 0);
			}
			
			switch (result)
			{
			// On 0 the expiry is announced, the limit time is set to 0, and a throw request is
			// sent for its slot in the container named by iFromWhere. The item leaves the slot
			// array only when that throw reply is handled.
			case 0:
				if (p != null)
				{		
					//有効期限为0则删除
					string strExpireGet = string.Format(S._("您的物品{0}x{1}因过期而消失."),  ChatMessage.PropString(p.id, p.strName, p.iPropsId, p.iQuality), p.iCurStack);
					ChatSystemManager.HandleLoaclMessage(strExpireGet, ChatMessageChannel.Tip);
					p.iLimitTime = 0;
					
					//后台删除;
					if (p.iFromWhere == EnumManager.EnumFromWhere.Package)
					{
						//包裹中物品过期
						Control.packageManager.ThrowProps(true, 1, p.iWeiZhi, null);
					}
					else if (p.iFromWhere == EnumManager.EnumFromWhere.WareHouse)
					{
						//仓库中物品过期
						Control.packageManager.ThrowProps(true, 2, p.iWeiZhi, null);
					}
				}
				break;
			// On 1 the server still reports positive time, so a new countdown with that time is
			// registered for the item.
			case 1:
				//更新有效期的倒计时
				if (p != null && iTime > 0)
				{
					p.iLimitTime = iTime;
					
					//更新为【客户端标识过期】的状态
					p.limitTimeEvent = new PropsLimitTimeEvent(iTime, true);
					p.limitTimeEvent.SetPropsGuid(fGuid);
					
					Control.eventTimerManager.Add(p.limitTimeEvent);
				}
				break;
			case -1:
				msg = S._("处理物品过期，操作失败!（错误码：-1）");
				break;
			case -2:
				msg = S._("处理物品过期，服务器错误!（错误码：-2）");
				break;
			}
			
			if (msg != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, msg, CommonText.textColors[7]));
			}
		}
	}
	
	//包裹数据reward
	public void ViewReward(Reward reward)
	{
		if (reward == null)
		{
			return;
		}
		
		//【打开箱子】:需要打开箱子内物品选择界面
		if (reward.iType == 1)
		{
			Control.guiManager.OpenGUI(new ViewRewardGUI(reward));
		}
		//【查看道具】:需要点击显示详细道具
		else if (reward.iType == 2)
		{
			if(reward.id > 0)
			{
				Control.packageManager.InitSelectProps(EnumInitPropsType.ViewProps, true, -1, reward.id, -1, null);
			}
		}
		//【查看称号】:需要打开称号奖励界面
		else if (reward.iType == 3)
		{
			Control.guiManager.OpenGUI(new ViewRewardGUI(reward));
		}
	}
	
	/// <summary>
	/// 复位数据
	/// </summary>
	public void Reset()
	{
		// Icons are freed and both slot arrays set to null. Flags, the selection and the potion
		// state are left as they are.
		if (PackageProps != null)
		{
			for (int i = 0; i < PackageProps.Length; i++)
			{
				if (PackageProps[i].texPicture != null)
				{
					Resource.FreeIcon(PackageProps[i].strPictureName);
					PackageProps[i].texPicture = null;				
				}
			}
			
			PackageProps = null;
		}
		
		if (WarehouseProps != null)
		{
			for (int i = 0; i < WarehouseProps.Length; i++)
			{
				if (WarehouseProps[i].texPicture != null)
				{
					Resource.FreeIcon(WarehouseProps[i].strPictureName);
					WarehouseProps[i].texPicture = null;
				}
			}
			
			WarehouseProps = null;
		}
	}
}
