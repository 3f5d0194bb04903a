/*
 * Defines data holders for packs, suits, activity buttons and recharge items, plus
 * RechargeManager, which runs three server exchanges: the recharge list, a recharge order and a
 * diamond sync. Each RechargeManager method has two modes: with the request flag set it sends a
 * message and enables a sending status, and otherwise it parses the server's reply from msg. The
 * list reply replaces rechargeItems. The order and sync replies then look items up in that list by
 * id, so both work best after a list has arrived.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class Pack
{
	public int id;
	public int act_type;
	public string name;
	public string pic;
	public string des;

	public string start_time;
	public string end_time;
	public int times;// 礼包可购买次数
	public string pack_value;//礼包价值
	public int min_zuanshi;
	public int max_zuanshi;
	public int chixu_jiangli;
	public int chixu_tianshu;
	
	/// <summary>
	/// Created with the instance, so suits can be added to a new Pack without a null check.
	/// </summary>
	public List<Suit> suits=new List<Suit>();
}

public class Suit
{
	public int pack_id;
	public int id;
	public Reward[] pas;
}

/// <summary>
/// Ordering uses act_sequ alone, ascending; for example sequ 3 sorts before sequ 5, and equal
/// values compare as 0, so List.Sort may leave them in any order.
/// </summary>
public class ActBtn : IComparer<ActBtn>, IComparable<ActBtn>
{
	public int act_type;
	public string act_name;
	public int act_sequ;
	public string act_icon;

	public Texture2D act_icon_text;
	public int times;
	public bool isNeedShowNewer;

	public int Compare(ActBtn a1, ActBtn a2)
	{
		if (a1.act_sequ > a2.act_sequ) 
		{
			return 1;
		}
		if (a1.act_sequ < a2.act_sequ) 
		{
			return -1;
		}
		return 0;
	}
	public int CompareTo(ActBtn a)
	{
		return Compare(this, a);
	}
}

public class ValueReward
{
	public int actType;
	public int times;//激活次数
}

public class RechargeManager
{
	/// <summary>
	/// Filled only by a successful list reply. GetRechargeOrder and SyncDiamond search it by id.
	/// </summary>
	public List<RechargeItem> rechargeItems;
	/// <summary>
	/// Cleared at the start of every GetRechargeOrder call, request or reply. It is set true only
	/// after a successful SyncDiamond reply, so it shows whether a sync arrived since the last
	/// order call.
	/// </summary>
	public bool isReviceMsg;//是否又接受到返回服务器的数据
	
	public RechargeManager()
	{
		rechargeItems = new List<RechargeItem>();
	}
	/// <summary>
	/// Frees each item's icon through Resource and drops its texture before clearing, so icons
	/// loaded while parsing a list are released when the list is replaced.
	/// </summary>
	public void Reset()
	{
		for (int i=0; i<rechargeItems.Count; i++) 
		{
			Resource.FreeIcon(rechargeItems[i].icon);
			rechargeItems[i].iconTex=null;
		}
		rechargeItems.Clear();
	}
	
	public void GetRechargeList(bool isReq,string area,Message msg = null)
	{
		if (isReq) 
		{
			Message req = new Message((short)1009);
			req.PutString(area);
			req.Send();
			req = null;
			MessageHandler.EnableSendingStatus((short)11009);
		}
		else
		{
			// Status 0 is success, and -1 and -2 show red tips. Any other status is ignored.
			short status = msg.GetShort();
			if (status == 0)
			{
                // Cleared only on success, so a failed reply keeps the previous list.
                Reset();
				
				// With a count of 0 or less the loop is skipped and the list stays empty, but the
				// recharge GUI still opens.
				short num = msg.GetShort();
				for (int i = 0; i < num; i++)
				{
					RechargeItem rechargeItem = new RechargeItem();
					// Fields must be read in exactly this order; moving one read shifts every
					// later value.
					rechargeItem.id = msg.GetInt();
					rechargeItem.name =msg.GetString();
					rechargeItem.icon= msg.GetString();
					rechargeItem.iconTex = Resource.GetIcon(rechargeItem.icon, 1, 1);
					rechargeItem.desc = msg.GetString();
					rechargeItem.tishi = msg.GetString();
					rechargeItem.flag =msg.GetByte();
					rechargeItem.type =msg.GetByte();
					rechargeItem.state =msg.GetByte();
					rechargeItem.currencyName = msg.GetString();
					rechargeItem.amount = msg.GetFloat();
					
	                rechargeItems.Add(rechargeItem);
				}
				// Opens the window only if it is not already open, so a later re-request, such as
				// the one after a sync, does not stack a second window.
				if (Control.guiManager.FindGUI((short)EnumGUI.RechargeGUI)==null) 
				{
					Control.guiManager.OpenGUI(new RechargeGUI());
				}
			}
			else if (status == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取充值列表请求失败！（错误码：-1）"),Color.red));
			}
			else if (status == -2) 
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取充值列表服务器错误！（错误码：-2）"),Color.red));
			}
		}
	}
	
	public void GetRechargeOrder(bool isreq,int id,string area,Message msg)
	{
		isReviceMsg=false;
		if (isreq) 
		{
			Message req = new Message((short)1010);
			req.PutInt(id);
			req.PutString(area);
			// The request carries a JSON string holding the channel id, an empty amount, and the
			// platform enum's numeric value written as text.
			Dictionary<string, object> dicData = new Dictionary<string, object>();
			dicData.Add("channel",Config.CHANNEL_ID);
			dicData.Add("amount",string.Empty);
			dicData.Add("platform", ((int)Application.platform).ToString());
			string data = JsonMapper.ToJson(dicData);
			req.PutString(data);
			req.Send();
			req = null;
			MessageHandler.EnableSendingStatus((short)11010);
		}
		else
		{
			int status = msg.GetShort();
			if (status == 0)
			{
				int productId=msg.GetInt();
				float productNum=msg.GetFloat();
				string orderNo=msg.GetString();
				string productName=msg.GetString();
				// With login disabled the reply is consumed but no payment starts.
				if (!Config.enableLogin)
				{
					return;
				}
				if (Config.enableAnySDK)
				{
					Dictionary<string, string> payInfo = new Dictionary<string, string>();
					payInfo["Product_Price"] = "0.1";
					payInfo["Product_Id"] = string.Empty;
					payInfo["Product_Name"] = S._("钻石");
					payInfo["Server_Id"] = "1";
					payInfo["Product_Count"] = ((int)productNum * 10).ToString();
					payInfo["Role_Id"] = NetManager.userid.ToString();
					payInfo["Role_Name"] = PlayerManager.player.strName;
					payInfo["Role_Grade"] = PlayerManager.player.iLevel.ToString();
					payInfo["Role_Balance"] = "1";
					payInfo["EXT"] = orderNo;
				}
				else
				{
					// Stays "USD" when no item matches productId, for example when no list has
					// been received yet.
					string currency = "USD";
					for (int i = 0; i < rechargeItems.Count; i++) 
					{
						if (rechargeItems[i].id==productId)
						{
							currency=rechargeItems[i].currencyName;
							break;
						}
					}
					// productNum.ToString() follows the current culture, so the decimal separator
					// can differ between devices.
					DeviceInterface.Pay(productNum.ToString(),orderNo,productName, currency,Config.language,string.Empty);
				}
			}
			else if (status == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请求充值订单请求失败！(错误码：-1)"),Color.red));
			}
			else if (status == -2) 
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请求充值订单服务器错误！(错误码：-2)"),Color.red));
			}
			else if (status == -3) 
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("没有此充值项！(错误码：-3)"),Color.red));
			}
		}
	}
	
	public void SyncDiamond(bool isReq,Message msg)
	{
		if (isReq) 
		{
			Message req = new Message((short)1011);
			req.Send();
			req = null;
			MessageHandler.EnableSendingStatus((short)11011);
		}
		else
		{
			short status = msg.GetShort();
			if (status == 0)
			{
				// A flag of 1 takes the recharge path. Any other value credits the diamonds as
				// non-recharge income.
				byte syncFlag=msg.GetByte();
				int diamondNum = msg.GetInt();
				int productId = msg.GetInt();
				if (syncFlag == 1) 
				{
					PlayerManager.player.RechargeDiamond(diamondNum);
					//Statistics
					//"钻石数目|钻石|1|充值总额|当前钻石"
					Statistics.GetGameCoin(string.Format("{0}|{1}|{2}|{3}|{4}",diamondNum,"钻石",1,"充值总额",PlayerManager.player.iDiamond));
					// The first-recharge event is logged when iRechargedIngot reads zero at this
					// point, after RechargeDiamond has already run.
					if (VIPManager.iRechargedIngot == 0) 
					{
						DeviceInterface.EventCount("FirstIAP",string.Empty);
						Statistics.GetGameCoin(string.Format("{0}|{1}|{2}|{3}|{4}",diamondNum,"钻石",1,"首充",PlayerManager.player.iDiamond));
					}
					// The new list arrives in a later reply, so the loop below still searches the
					// current rechargeItems.
					Control.rechargeManager.GetRechargeList(true,DeviceInterface.GetCountry(),null);
					Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("充值成功！恭喜您获得 {0} 钻石！"),diamondNum),null));
					// Only the first item matching productId gets the per-item statistics. If no
					// item matches, only the totals logged above are recorded.
					for (int i = 0; i < rechargeItems.Count; i++) 
					{
						if (rechargeItems[i].id==productId) 
						{
							if (Config.CHANNEL_ID==41)
							{
								//siyou|title_name|price|capital|iapId
								Statistics.Pay(string.Format("{0}|{1}|{2}|{3}|{4}",Guid.NewGuid().ToString("N"),rechargeItems[i].tishi ,rechargeItems[i].amount,diamondNum,string.Empty));
							}
							//"钻石数目|钻石|1|充值|当前钻石"
							Statistics.GetGameCoin(string.Format("{0}|{1}|{2}|{3}|{4}",diamondNum,"钻石",1,"充值",PlayerManager.player.iDiamond));
							// Month and forever cards both turn off the month-card reminder. An
							// investment card is only logged.
							if (rechargeItems[i].type==(int)EnumRechargeType.MonthCard) 
							{
								//"钻石数目|钻石|1|月卡|当前钻石"
								Statistics.GetGameCoin(string.Format("{0}|{1}|{2}|{3}|{4}",diamondNum,"钻石",1,"月卡",PlayerManager.player.iDiamond));
								Control.dailyLoginManager.isNeedRemindBuyMonthCard=false;
							}
							else if (rechargeItems[i].type==(int)EnumRechargeType.ForeverCard) 
							{
								//"钻石数目|钻石|1|无限卡|当前钻石"
								Statistics.GetGameCoin(string.Format("{0}|{1}|{2}|{3}|{4}",diamondNum,"钻石",1,"无限卡",PlayerManager.player.iDiamond));
								Control.dailyLoginManager.isNeedRemindBuyMonthCard=false;
							}
							else if (rechargeItems[i].type==(int)EnumRechargeType.InvestmentCard) 
							{
								//"钻石数目|钻石|1|投资卡|当前钻石"
								Statistics.GetGameCoin(string.Format("{0}|{1}|{2}|{3}|{4}",diamondNum,"钻石",1,"投资卡",PlayerManager.player.iDiamond));
							}
							break;
						}
						//1 月卡
						//2 投资卡
					}
				}
				else
				{
					// The source code passed is 1 when the pay activity window is open with its
					// spiritBlessGUI, and 3 otherwise.
					IGUI iGUI=Control.guiManager.FindGUI((short)EnumGUI.PayActivityMainGUI);
					if (iGUI!=null && ((PayActivityMainGUI)iGUI).spiritBlessGUI!=null) 
					{
						PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond,diamondNum,1,"非充值获得钻石");
					}
					else
					{
						PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond,diamondNum,3,"非充值获得钻石");
					}
				}
				// Reached on every successful reply, whichever branch credited the diamonds.
				isReviceMsg=true;
				
				// Runs after each successful sync, whatever syncFlag was.
				Control.rechargeAwardsManager.Notify(true);
			}
			else if (status == -1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("钻石同步失败！（错误码：-1）"),Color.red));
			}
			else if (status == -2) 
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("钻石同步服务器错误！（错误码：-2）"),Color.red));
			}
			else if (status == -3) 
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("钻石同步，没有此充值项！（错误码：-3）"),Color.red));
			}
		}
	}
}

/// <summary>
/// Filled field by field from the list reply. type is compared with EnumRechargeType during sync,
/// currencyName is passed to payment, and tishi and amount go into payment statistics.
/// </summary>
public class RechargeItem
{
	public int id;
	public string name;
	public string icon;
	public Texture2D iconTex;
	public string desc;
	public string tishi;
	public byte flag;
	public byte type;
	public byte state;
	public string currencyName;
	public float amount;
}
