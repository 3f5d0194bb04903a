/*
 * Keeps the client's copy of rank boards, rank rows and rank activities in static collections
 * shared by all callers, and exchanges each with the server. Every public method has two halves:
 * with isReq true it builds and sends a request, and with isReq false it parses the server's reply
 * from msg in the exact field order the server writes. Each reply checks a result code first; -1
 * and -2 show a red tip and stop, while codes the switch does not list fall through and are parsed
 * like 0. Reset empties all three caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RankManager
{
	#region 私有字段
	private static List<RankBoard> all_rankboards = new List<RankBoard> ();
	/// <summary>
	/// Keyed by the board id sent in GetRankData; a key being present means that id was already
	/// requested, even if its rows have not arrived yet.
	/// </summary>
	private static Dictionary<int, List<RankData>> all_rankdatas = new Dictionary<int, List<RankData>> ();
	private static List<RankActivity> all_rankactivities = new List<RankActivity> ();
	#endregion
	#region 公有属性
	public static List<RankBoard> AllRankBoards {
		get {
			return all_rankboards;
		}
	}
	
	public static Dictionary<int, List<RankData>> AllRankDatas {
		get {
			return all_rankdatas;
		}
	}
	
	public static List<RankActivity> AllRankAcitivies {
		get {
			return all_rankactivities;
		}
	}
	#endregion
	
	/// <summary>
	/// Clearing all_rankdatas also lets GetRankData request every id again.
	/// </summary>
	public static void Reset()
	{
		all_rankactivities.Clear ();
		all_rankboards.Clear ();
		all_rankdatas.Clear ();
	}
	
	public static void InitRankBoards (bool isReq, Message msg = null)
	{
		if (isReq) {
			msg = new Message ((short)2600);
			msg.Send ();
		} else {
			short result = msg.GetShort ();
			
			switch (result) {
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "初始化排行榜失败(错误码:-1)", Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "初始化排行榜失败,服务器错误(错误码:-2)", Color.red));
				return;
			}
			
			// Cleared only after a success code, so a failed reply keeps the boards already
			// loaded.
			all_rankboards.Clear ();
			
			short cnt = msg.GetShort ();
			
			for (int i=0; i<cnt; ++i) {
				RankBoard rb = new RankBoard ();
				rb.rtype = msg.GetByte ();
				rb.name = msg.GetString ();
				
				
				short sub_cnt = msg.GetShort ();
				
				for (int j=0; j<sub_cnt; ++j) {
					SubRankBoard srb = new SubRankBoard ();
					
					srb.id = msg.GetInt ();
					srb.name = msg.GetString ();
					srb.desc = msg.GetString ();
					
					string col_names = msg.GetString ();
					
					// The column names arrive as one '|'-joined string, so "A|B|C" gives three
					// names, and an empty string gives one empty name.
					srb.col_names = new List<string> (col_names.Split ('|'));
					
					rb.sub_rank_boards.Add (srb);
				}
				
				all_rankboards.Add (rb);
			}
		}
	}
	
	
	public static void GetRankData (bool isReq, int id, Message msg = null)
	{
		if (isReq) {
			// An id is requested once until Reset: the empty list added after sending makes later
			// calls return here.
			if (all_rankdatas.ContainsKey (id)) {
				return;
			}
			
			msg = new Message ((short)2601);
			msg.PutInt (id);
			msg.Send ();
			
			all_rankdatas.Add (id, new List<RankData> ());
		} else {
			short result = msg.GetShort ();
			
			switch (result) {
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "获取榜单数据失败(错误码:-1)", Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "获取榜单数据失败,服务器错误(错误码:-2)", Color.red));
				return;
			}
			
			// Rows are stored under the id echoed by the server, not the caller's id, and are
			// appended to whatever that list already holds.
			id = msg.GetInt ();
			List<RankData> rds = null;
			
			if (all_rankdatas.ContainsKey (id)) {
				rds = all_rankdatas [id];
			} else {
				rds = new List<RankData> ();
				all_rankdatas.Add (id, rds);
			}
			
			short cnt = msg.GetShort ();
			
			for (int i=0; i<cnt; ++i) {
				RankData rd = new RankData ();
				
				rd.role_id = msg.GetInt ();
				rd.role_name = msg.GetString ();
				rd.role_camp = msg.GetByte ();
				rd.role_profession = msg.GetByte ();
				rd.value = msg.GetInt ();
				rd.attach_value = msg.GetInt ();
				rd.attach_str = msg.GetString ();
				
				rds.Add (rd);
			}
		}
	}
	
	public static void InitRankActivity (bool isReq, Message msg = null)
	{
		if (isReq) {
			msg = new Message ((short)2602);
			msg.Send ();
		} else {
			short result = msg.GetShort ();
			
			switch (result) {
			case 0:
				break;
			case -1:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "获取排行活动失败(错误码:-1)", Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "获取排行活动失败,服务器错误(错误码:-2)", Color.red));
				return;
			}
			
			all_rankactivities.Clear ();
			
			short cnt = msg.GetShort ();
			
			for (int i=0; i<cnt; ++i) {
				RankActivity ra = new RankActivity ();
				
				ra.id = msg.GetInt ();
				ra.type = msg.GetShort ();
				ra.name = msg.GetString ();
				ra.desc = msg.GetString ();
				ra.rule = msg.GetString ();
				ra.time = msg.GetString ();
				ra.collectTime = msg.GetString ();
				short reward_length = msg.GetShort ();
				
				for (int k=0; k<reward_length; ++k) {
					RankReward rr = new RankReward ();
					
					rr.min_rank = msg.GetShort ();
					rr.max_rank = msg.GetShort ();
					
					// maxRankDecide ends as the largest max_rank over all tiers; tiers 1-3 and
					// 4-10 leave it at 10.
					if (ra.maxRankDecide < rr.max_rank) {
						ra.maxRankDecide = rr.max_rank;
					}
					
					short reward_cnt = msg.GetShort ();
		
					for (int j = 0; j < reward_cnt; j++) {
						Reward reward = new Reward ();
						reward.iType = msg.GetByte ();
						reward.id = msg.GetInt ();
						reward.iNum = msg.GetInt ();
						reward.strName = msg.GetString ();
						reward.strIcon = msg.GetString ();
						reward.iQuality = msg.GetByte ();
						reward.iPlayerLevel = msg.GetShort ();
						reward.strDes = msg.GetString ();
						rr.rewards.Add (reward);
					}
					
					ra.reward.Add (rr);
				}
				
				// The player's rank and collected flag follow the reward tiers, so reading them
				// earlier would misalign every later field.
				ra.player_rank = msg.GetInt ();
				ra.collected_reward = msg.GetByte ();
				all_rankactivities.Add (ra);
			}
		}
	}
	
	public static void CollectActivityReward (bool isReq, int acitvity_id, Message msg = null)
	{
		if (isReq) {
			msg = new Message ((short)2603);
			msg.PutInt (acitvity_id);
			msg.Send ();
		} else {
			short result = msg.GetShort ();
			
			switch (result) {
			case 0:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "领取成功"));
				break;
			case -1:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "领取奖励失败(错误码:-1)", Color.red));
				return;
			case -2:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "领取奖励失败,服务器错误(错误码:-2)", Color.red));
				return;
			case -3:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "领取奖励失败,背包已满", Color.red));
				return;
			case -4:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "领取奖励失败,该奖励已领取", Color.red));
				return;
			case -5:
				Control.guiManager.OpenGUI (new TipsInfoGUI (2f, "领取奖励失败,奖励为空", Color.red));
				return;
			}
			
			int id = msg.GetInt ();
			short cnt = msg.GetShort ();
			
			// The reply carries (type, int) pairs; each type is cast to an economic value kind,
			// and its int is passed as the second argument of AddOrReduceEconomicValue.
			for (int i=0; i<cnt; ++i) {
				byte type = msg.GetByte ();
				int item_id = msg.GetInt ();
				
				PlayerManager.player.AddOrReduceEconomicValue ((EnumManager.EnumEconomicValue)type, item_id, 3, "领取排行活动奖励");
			}
			
			RankActivity ra_tmp = all_rankactivities.Find (delegate(RankActivity item) {
				return item.id == id;
			});
			
			// If the activity is missing locally, only a log is written and the badge is not
			// updated.
			if (ra_tmp == null) {
				Debuger.Log (string.Format ("客户端未找到ID为{0}的排行活动数据", id));
				return;
			}
			
			// Marking it collected and then lowering the activity-center badge for its type keeps
			// local state in line without another request.
			ra_tmp.collected_reward = 1;
			
			Control.rechargeAwardsManager.UpdateRankNotify (ra_tmp.type);
		}
	}
}
