/*
 * Keeps client state for the pay activity center and exchanges it with the server; each method
 * with an isReq flag sends a request when it is true and parses the reply from msg when it is
 * false. Notify builds the activity buttons and their badge counts, applying the rankNotifys that
 * RankNotify filled. Init loads one activity with its packs and suits into acts, acts_2, allPacks
 * and allSuits, then opens its window. GetAwards looks suits and packs up in those tables to grant
 * rewards and lower counts. Ranking matches ranking rows to the loaded activity's packs, and
 * Consume stores running totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

public class RechargeAwardsManager
{
	/// <summary>
	/// Both hold the same ActBtn objects: Notify adds a button to each only when its act_type is
	/// new, and actBtnList is sorted for display.
	/// </summary>
	public List<ActBtn> actBtnList = new List<ActBtn> ();
	public Dictionary<int, ActBtn> actBtnDic = new Dictionary<int, ActBtn> ();
	/// <summary>
	/// acts is keyed by activity type and acts_2 by activity id; Init fills both with the same
	/// activity after its Reset clears them, so each holds at most the one activity from the last
	/// successful Init reply.
	/// </summary>
	public Dictionary<int, Activity> acts = new Dictionary<int, Activity> ();
	public Dictionary<int, Activity> acts_2 = new Dictionary<int, Activity> ();
	/// <summary>
	/// Packs by pack id, and suits by the key built in Init, so GetAwards can find a suit from the
	/// pack and suit ids the server echoes.
	/// </summary>
	public Dictionary<int, Pack> allPacks = new Dictionary<int, Pack> ();
	public Dictionary<string, Suit> allSuits = new Dictionary<string, Suit> ();
	public List<ValueReward> rankNotifys = new List<ValueReward> ();	//排行通知
	public List<ConsumeRanking> xiaofei_ranking = new List<ConsumeRanking> ();
	public List<ConsumeRanking> chongzhi_ranking = new List<ConsumeRanking> ();
	/// <summary>
	/// Stays -1 until a ranking reply for that type arrives.
	/// </summary>
	public int xiaofei_position = -1;
	public int chongzhi_position = -1;
	public string[] strTitles;
	public int xiaofei_ingots = 0;
	public int chongzhi_ingots = 0;
	public int xiaofeiyouli_ingots = 0;
	public int xiaofeiyouli_next_award = 0;
	public int xiaofeifanli_ingots = 0;
	public int xiaofeifanli_next_award = 0;
	public int chongzhifanli_ingots = 0;
	public int chongzhifanli_next_award = 0;
	/// <summary>
	/// Remembers the flag of the last Init request, so the reply can open the first-charge window
	/// instead of the main one.
	/// </summary>
	private int tempFlag;

	/// <summary>
	/// Clears only activity, pack, suit and rank-notify data; buttons and rankings have their own
	/// resets.
	/// </summary>
	public void Reset(){
		IGUI temp = Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
		if(temp != null)
			(temp as PayActivityMainGUI).FreeSonGUI();

		acts.Clear();
		acts_2.Clear();
		allPacks.Clear();
		allSuits.Clear();
		rankNotifys.Clear();
	}

	public void ResetNotify(){}

	public void ResetActBtns(){
		actBtnList.Clear();
		actBtnDic.Clear();
	}

	public void ResetRanking(){
		xiaofei_ranking.Clear();
		chongzhi_ranking.Clear();
	}

	/// <summary>
	/// On request, flag 1 forces type 1; otherwise a negative act_type picks the first button's
	/// type. Example: act_type -1 with a first button of type 35 opens the main window for 35
	/// without a request, type 5 sends 4900 with 5, and having no buttons shows a tip.
	/// </summary>
	public void Init(bool isReq, int act_type, int flag = 0, Message msg = null){
		if(isReq){
			int tempActType = act_type;
			tempFlag = flag;

			if(flag == 1){
				tempActType = 1;
			}else{
				if(act_type < 0){
					if(actBtnList.Count > 0){
						tempActType = actBtnList[0].act_type;
						if(tempActType >= 30){
							OpenPayActivityMainGUI(tempActType);
							return;
						}
					}else{
						Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "暂时没有相关活动。", Color.red));
						return;
					}
				}
			}

			msg = new Message((short)4900);
			// The type goes out as one byte, so values above 255 wrap.
			msg.PutByte((byte)tempActType);
			msg.Send();
			msg = null;
			
			MessageHandler.EnableSendingStatus(14900);
		}else{
			// Reset runs before the result is checked, so even a failed reply wipes the loaded
			// activity.
			Reset();

			short result = msg.GetShort();
			if(result == 0){
				//act
				Activity act = new Activity();
				act.id = msg.GetInt();
				act.name = msg.GetString();
				act.type = msg.GetByte();
				act.des = msg.GetString();
				act.start_time = msg.GetString();
				act.end_time = msg.GetString();
				act.end_disp_time = msg.GetString();
				
				//packs
				short pack_cnt = msg.GetShort();
				
				// With no packs, act.packs stays null rather than an empty array.
				if(pack_cnt > 0){
					Pack[] packs = new Pack[pack_cnt];
					
					for(int i = 0; i < packs.Length; i++){
						Pack pack = new Pack();
						pack.id = msg.GetInt();
						pack.name = msg.GetString();
						pack.pic = msg.GetString();
						pack.des = msg.GetString();
						pack.start_time = msg.GetString();
						pack.end_time = msg.GetString();
						pack.times = msg.GetInt();
						pack.pack_value = msg.GetString();
						pack.min_zuanshi = msg.GetInt();
						pack.max_zuanshi = msg.GetInt();
						pack.chixu_jiangli = msg.GetInt();
						pack.chixu_tianshu = msg.GetInt();
						
						// Each pack copies its activity's type; GetAwards relies on it for the
						// type 13 and 36 cases and to find the badge.
						pack.act_type = act.type;
						
						packs[i] = pack;
						
						// A repeated pack id keeps the first pack in allPacks, though the array
						// still holds both.
						if(!allPacks.ContainsKey(pack.id))
							allPacks.Add(pack.id, pack);
					}
					
					act.packs = packs;
				}else{
					act.packs = null;
				}

				if(!acts.ContainsKey(act.type)){
					acts.Add(act.type, act);
					acts_2.Add(act.id, act);
				}
				
				//suits
				short suit_cnt = msg.GetShort();
				
				for(int i = 0; i < suit_cnt; i++){
					Suit suit = new Suit();
					
					suit.pack_id = msg.GetInt();
					suit.id = msg.GetInt();
					
					short reward_cnt = msg.GetShort();
					Reward[] rewards = null;
						
					// With zero rewards, rewards stays null and the suit carries no rewards.
					if(reward_cnt > 0){
						rewards = new Reward[reward_cnt];
						
						for(int j = 0; j < reward_cnt; j++){
							Reward reward = new Reward();
							reward.iType = msg.GetByte();
							reward.id = msg.GetInt();
							reward.iNum = msg.GetInt();
							reward.strName = msg.GetString();
							reward.strIcon = msg.GetString();
							reward.iQuality= msg.GetByte();
							reward.iPlayerLevel = msg.GetShort();
							reward.strDes = msg.GetString();
							reward.texIcon = Resource.GetIcon(reward.strIcon,60,60); 
							rewards[j] = reward;
						}
					}

					
					// Model strings are assigned by index to the first rewards, so this count must
					// not exceed reward_cnt.
					short reward_sexinfo_cnt = msg.GetShort();
					if(reward_sexinfo_cnt > 0){
						for(int j = 0; j < reward_sexinfo_cnt; j++){
							rewards[j].strModel = msg.GetString();
						}
					}
					suit.pas = rewards;

					Pack tempPk;
					// A suit whose pack is not in this reply is still read but then dropped; a
					// repeated pack/suit pair makes Dictionary.Add throw.
					if(allPacks.TryGetValue(suit.pack_id, out tempPk)){
						tempPk.suits.Add(suit);
						// The suit key is the pack id and suit id joined by '_', so pack 1 with
						// suit 23 ("1_23") and pack 12 with suit 3 ("12_3") stay apart.
						allSuits.Add(suit.pack_id.ToString()+"_"+suit.id.ToString(), suit);
					}
				}

				act.continue_days = msg.GetInt();

				//rank image
				string rank_1 = msg.GetString();
				string rank_2 = msg.GetString();
				string rank_3 = msg.GetString();
				
				// Each rank string holds either one name, used for all three images, or at least
				// three '|'-separated names: "a|b|c" gives a, b, c and "a" gives a, a, a, while
				// "a|b" makes index 2 throw.
				act.image_1_1 = rank_1.Split('|')[0];
				act.image_1_2 = rank_1.Contains("|") ? rank_1.Split('|')[1] : rank_1;
				act.image_1_3 = rank_1.Contains("|") ? rank_1.Split('|')[2] : rank_1;
				
				act.image_2_1 = rank_2.Split('|')[0];
				act.image_2_2 = rank_2.Contains("|") ? rank_2.Split('|')[1] : rank_2;
				act.image_2_3 = rank_2.Contains("|") ? rank_2.Split('|')[2] : rank_2;
				
				act.image_3_1 = rank_3.Split('|')[0];
				act.image_3_2 = rank_3.Contains("|") ? rank_3.Split('|')[1] : rank_3;
				act.image_3_3 = rank_3.Contains("|") ? rank_3.Split('|')[2] : rank_3;

				// Windows open only while the player is in a scene; otherwise the data is only
				// stored.
				if(PlayerManager.isInScene){
					if(tempFlag == 1){
						Control.guiManager.OpenGUI(new FirstChargeGUI());
					}
					else{
						IGUI temp = Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
						if(temp != null)
							(temp as PayActivityMainGUI).OpenSonGUI(act.type);
						else
							OpenPayActivityMainGUI(act.type);
					}
				}
			}else if(result == -1){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求失败。", Color.red));
			}else if(result == -2){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red));
			}else if(result == -3){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "活动已过期。", Color.red));
			}
		}
	}

	private void OpenPayActivityMainGUI(int index){
		PayActivityMainGUI payActivityMainGUI = new PayActivityMainGUI();
		payActivityMainGUI.currentAct = index; // its tab opens (and asks its data) when the window opens
		Control.guiManager.OpenGUI(payActivityMainGUI);
	}

	/// <summary>
	/// Passes the row count to the matching ranking subview of the open main window; nothing
	/// happens if either is closed.
	/// </summary>
	private void CalcRankSideHeight(ActEnum actEnum, int sh){
		IGUI temp = Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
		if(temp != null){
			if(actEnum == ActEnum.xiaofeipaixing)
			{
				if((temp as PayActivityMainGUI).consumedRankingGUI != null)
					(temp as PayActivityMainGUI).consumedRankingGUI.CalcSideHeight(sh);
			}
			else if(actEnum == ActEnum.chongzhipaixing)
			{
				if((temp as PayActivityMainGUI).rechargeRankingGUI != null)
					(temp as PayActivityMainGUI).rechargeRankingGUI.CalcSideHeight(sh);
			}
		}
	}

	/// <summary>
	/// On success, the reply's first int is looked up in acts_2, so it is matched as an activity
	/// id. Type 8 lowers its badge, grants economic rewards and lowers the pack's times. Other
	/// types also charge diamonds for type 13 packs and lower their badge after granting.
	/// </summary>
	public void GetAwards(bool isReq, int act_id, int pack_id, int set_id, Message msg = null){
		if(isReq){
			Message request = new Message((short)4901);
			request.PutInt(act_id);
			request.PutInt(pack_id);
			request.PutInt(set_id);
			request.Send();
			request = null;
			
			MessageHandler.EnableSendingStatus(14901);
		}else{
			short result = msg.GetShort();
			if(result == 0){
				int act_Type = msg.GetInt();
				int packId = msg.GetInt();
				int suitId = msg.GetInt();

				Activity tempA;
				if(acts_2.TryGetValue(act_Type, out tempA)){
					if(tempA.type == 8){
						ActBtn tempBtn;
						if(actBtnDic.TryGetValue(tempA.type, out tempBtn)){
							// Badges are clamped at zero: 2 becomes 1, and 0 stays 0.
							if(tempBtn.times > 0)
								tempBtn.times -= 1;
							else
								tempBtn.times = 0;

							Control.fightGUI.SetNotifyNum(BtnFunc.fuli, tempBtn.act_type, tempBtn.times);
						}


						Suit tempsuit;
						Pack tempPack;
						if(allSuits.TryGetValue(packId.ToString()+"_"+suitId.ToString(), out tempsuit)){
							if(allPacks.TryGetValue(tempsuit.pack_id, out tempPack)){
								if(tempsuit.pas != null){
									for(int i = 0; i < tempsuit.pas.Length; i++){
										// Only type 1 rewards change economic values here; other
										// rewards appear only in the tip text.
										if(tempsuit.pas[i].iType == 1){//经济型
											PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)tempsuit.pas[i].id, tempsuit.pas[i].iNum, 1, "领取消费排行奖励");
										}
									}
								}

								Control.guiManager.OpenGUI(new TipsInfoGUI(3f, GetRewardStr(tempsuit.pas), Color.green));
								if(tempPack != null)
									tempPack.times -= 1;
							}
						}
					}else{
						Suit tempsuit;
						Pack tempPack;
						if(allSuits.TryGetValue(packId.ToString()+"_"+suitId.ToString(), out tempsuit)){
							if(allPacks.TryGetValue(tempsuit.pack_id, out tempPack)){
								// Type 13 packs charge the player min_zuanshi diamonds, passed as
								// a negative amount.
								if(tempPack.act_type == 13){
									PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond,
									                                              -tempPack.min_zuanshi,
									                                              1,
									                                              "每周特惠购买花费");
								}
								
								if(tempsuit.pas != null){
									for(int i = 0; i < tempsuit.pas.Length; i++){
										if(tempsuit.pas[i].iType == 1){//经济型
											PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)tempsuit.pas[i].id, tempsuit.pas[i].iNum, 1, string.Format("领取运营活动{0}奖励", tempPack.act_type));
											// For pack type 36 and reward id 11, a '|'-joined
											// record with the amount and the player's iDiamond
											// value also goes to Statistics.
											if(tempPack.act_type == 36 && tempsuit.pas[i].id == 11){
												Statistics.GetGameCoin(string.Format("{0}|{1}|{2}|{3}|{4}", tempsuit.pas[i].iNum, "钻石", 1, "投资计划回报", PlayerManager.player.iDiamond));
											}
										}
									}
								}
								
								Control.guiManager.OpenGUI(new TipsInfoGUI(3f, GetRewardStr(tempsuit.pas), Color.green));
								if(tempPack != null){
									tempPack.times -= 1;

									ActBtn tempBtn;
									if(actBtnDic.TryGetValue(tempPack.act_type, out tempBtn)){
										if(tempBtn.times > 0)
											tempBtn.times -= 1;
										else
											tempBtn.times = 0;

										// A type 1 badge at zero hides the recharge button, and a
										// type 13 badge is always reset to zero after a claim.
										if(tempBtn.act_type == 1)
										{
											if(tempBtn.times <= 0)
												Control.fightGUI.isShowRechargeBtn = false;
										}

										if(tempBtn.act_type == 13){
											tempBtn.times = 0;
										}
										Control.fightGUI.SetNotifyNum(BtnFunc.fuli, tempBtn.act_type, tempBtn.times);
									}
								}
							}
						}
					}
				}
			}else if(result == -1){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求错误。", Color.red));
			}else if(result == -2){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red));
			}else if(result == -3){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "背包已满。", Color.red));
			}else if(result == -4){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "领取条件不满足。", Color.red));
			}else if(result == -5){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "活动已结束。", Color.red));
			}else if(result == -6){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "奖励已领取。", Color.red));
			}
		}
	}

	/// <summary>
	/// Lowers both the button's badge and the first matching rankNotifys entry. The entry matters
	/// because Notify copies rankNotifys counts onto the buttons, which would otherwise bring the
	/// old badge back. Nothing changes when no button has this type.
	/// </summary>
	public void UpdateRankNotify(int act_type){
		ActBtn tempBtn;
		if(actBtnDic.TryGetValue(act_type, out tempBtn)){
			if(tempBtn.times > 0)
				tempBtn.times -= 1;
			else
				tempBtn.times = 0;
			
			foreach(ValueReward vr in rankNotifys){
				if(vr.actType == act_type){
					if(vr.times > 0)
						vr.times -= 1;
					else
						vr.times = 0;
					
					break;
				}
			}
			
			Control.fightGUI.SetNotifyNum(BtnFunc.fuli, tempBtn.act_type, tempBtn.times);
		}
	}

	/// <summary>
	/// Builds one line per reward, joined by newlines: type 1 names come from the economic name
	/// table by id, type 2 names come from strName, and other types add an empty line. Two type 2
	/// rewards give two "获得：name xN" lines separated by one newline; null gives an empty string.
	/// </summary>
	private string GetRewardStr(Reward[] pas){
		string ss = string.Empty;
		if(pas != null){
			for(int i = 0; i < pas.Length; i++){
				if(pas[i].iType == 1){
					ss += string.Format("获得：{0} x{1}",EnumManager.strEnumEconomicValue[pas[i].id],pas[i].iNum);
				}else if(pas[i].iType == 2){
					ss += string.Format("获得：{0} x{1}",pas[i].strName,pas[i].iNum); 
				}

				if(i + 1 < pas.Length){
					ss += "\n";
				}
			}
		}

		return ss;
	}

	/// <summary>
	/// Rebuilds the buttons and their badges in reply order: buttons first, then (type, count)
	/// badge pairs, then rankNotifys overrides for rank types, and finally CheckShowNewer marks
	/// unseen types.
	/// </summary>
	public void Notify(bool isReq, Message msg = null){
		if(isReq){
			Message request = new Message((short)4902);
			request.Send();
			request = null;
		}else{
			short result = msg.GetShort();
			if(result == 0){
				ResetNotify();

				short actbtn_cnt = msg.GetShort();
				for(int i = 0; i < actbtn_cnt; i++){
					ActBtn btn = new ActBtn();
					btn.act_type = msg.GetByte();//0:不显示到活动中心，1:首充,≥2:对应活动类型
					btn.act_name = msg.GetString();
					btn.act_sequ = msg.GetByte();
					btn.act_icon = msg.GetString();
					
					// The icon texture is loaded only for a non-empty icon name.
					if(btn.act_icon != null && btn.act_icon != string.Empty)
						btn.act_icon_text = Resource.LoadUI(string.Empty + btn.act_icon, typeof(Texture2D)) as Texture2D;

					// A type already present keeps its old button, so later Notify replies never
					// replace its name, order or icon.
					if(!actBtnDic.ContainsKey(btn.act_type))
					{
						actBtnList.Add(btn);
						actBtnDic.Add(btn.act_type, btn);
					}
				}

				// strTitles is rebuilt from the sorted list only when this reply carried buttons.
				if(actbtn_cnt > 0){
					actBtnList.Sort();
					strTitles = new string[actBtnList.Count];
					for(int i = 0; i < actBtnList.Count; i++)
						strTitles[i] = actBtnList[i].act_name;
				}

				//notify
				short notify_cnt = msg.GetShort();
				for(int i = 0; i < notify_cnt; i++){
					int act_type = msg.GetShort();
					int times = msg.GetShort();
					
					// Type 13 badges are capped at 1, so a count of 3 shows as 1.
					if(act_type == 13 && times > 1)
						times = 1;

					ActBtn temp;
					// Counts for types without a button are dropped.
					if(actBtnDic.TryGetValue(act_type,out temp)){
						temp.times = times;//0:不显示活动按钮，>0:显示活动按钮	
						if(act_type == 1 && times > 0)
						{
							Control.fightGUI.isShowRechargeBtn = true;
						}
						Control.fightGUI.SetNotifyNum(BtnFunc.fuli, temp.act_type, temp.times);
					}
				}

				// rankNotifys applies here only if RankNotify's reply arrived before this one;
				// values that arrive later are applied by the next Notify.
				if(rankNotifys != null && rankNotifys.Count > 0){
					foreach(ValueReward vr in rankNotifys){
						ActBtn temp;
						if(actBtnDic.TryGetValue(vr.actType,out temp)){
							temp.times = vr.times;//0:不显示活动按钮，>0:显示活动按钮	
							Control.fightGUI.SetNotifyNum(BtnFunc.fuli, temp.act_type, temp.times);
						}
					}
				}
				
				CheckShowNewer();
			}else if(result == -1){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求错误。", Color.red));
			}else if(result == -2){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red));
			}
		}
	}

	public void Ranking(bool isReq, int act_type, Message msg){
		if(isReq){
			Message request = new Message((short)4903);
			request.PutByte((byte)act_type);
			request.Send();
			request = null;
		}else{
			short result = msg.GetShort();
			if(result == 0){
				// Types 8 and 9 are parsed the same way into separate lists; any other type reads
				// nothing more.
				int act_Type = msg.GetByte();

				if(act_Type == 8){
					xiaofei_ranking.Clear();
					xiaofei_ingots = msg.GetInt();
					xiaofei_position = msg.GetInt();
					short pack_cnt = msg.GetShort();
					for(int i = 0; i < pack_cnt; i++){
						ConsumeRanking rank = new ConsumeRanking();
						rank.num = msg.GetInt();
						rank.ingots = msg.GetInt();
						rank.name = msg.GetString();
						xiaofei_ranking.Add(rank);
					}

					// Each row gets the index of the last pack whose bounds it meets, where -1
					// means no bound: ingots at least min_zuanshi, and num between chixu_jiangli
					// and chixu_tianshu. With pack 0 for num 1-3 and pack 1 for num 4-10, a row
					// with num 5 gets 1, and a row meeting no pack keeps its default. Matching
					// runs only if this type is the activity loaded by the last Init.
					Activity tempA;
					if(Control.rechargeAwardsManager.acts.TryGetValue(8, out tempA)){
						for(int i = 0; i < tempA.packs.Length; i++){
							for(int j = 0; j < xiaofei_ranking.Count; j++){
								if(tempA.packs[i].min_zuanshi == -1 || xiaofei_ranking[j].ingots >= tempA.packs[i].min_zuanshi){
									if(tempA.packs[i].chixu_jiangli == -1 || xiaofei_ranking[j].num >= tempA.packs[i].chixu_jiangli){
										if(tempA.packs[i].chixu_tianshu == -1 || xiaofei_ranking[j].num <= tempA.packs[i].chixu_tianshu){
											xiaofei_ranking[j].packageIndex = i;
										}
									}
								}
							}
						}
					}

					CalcRankSideHeight(ActEnum.xiaofeipaixing, pack_cnt);
				}else if(act_Type == 9){
					chongzhi_ranking.Clear();
					chongzhi_ingots = msg.GetInt();
					chongzhi_position = msg.GetInt();
					short pack_cnt = msg.GetShort();
					for(int i = 0; i < pack_cnt; i++){
						ConsumeRanking rank = new ConsumeRanking();
						rank.num = msg.GetInt();
						rank.ingots = msg.GetInt();
						rank.name = msg.GetString();
						chongzhi_ranking.Add(rank);
					}

					// Same matching as for type 8, against the type 9 activity's packs.
					Activity tempA;
					if(Control.rechargeAwardsManager.acts.TryGetValue(9, out tempA)){
						for(int i = 0; i < tempA.packs.Length; i++){
							for(int j = 0; j < chongzhi_ranking.Count; j++){
								if(tempA.packs[i].min_zuanshi == -1 || chongzhi_ranking[j].ingots >= tempA.packs[i].min_zuanshi){
									if(tempA.packs[i].chixu_jiangli == -1 || chongzhi_ranking[j].num >= tempA.packs[i].chixu_jiangli){
										if(tempA.packs[i].chixu_tianshu == -1 || chongzhi_ranking[j].num <= tempA.packs[i].chixu_tianshu){
											chongzhi_ranking[j].packageIndex = i;
										}
									}
								}
							}
						}
					}

					CalcRankSideHeight(ActEnum.chongzhipaixing, pack_cnt);
				}
			}else if(result == -1){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求错误。", Color.red));
			}else if(result == -2){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red));
			}
		}
	}

	public void Consume(bool isReq, int act_type, Message msg = null){
		if(isReq){
			Message request = new Message((short)4905);
			request.PutByte((byte)act_type);
			request.Send();
			request = null;
		}else{
			short result = msg.GetShort();
			if(result == 0){
				// Types 7, 11 and 10 each store a total and the next award value; 11 and 10 also
				// move the slider of their open subview.
				int act_Type = msg.GetByte();

				if(act_Type == 7){
					xiaofeiyouli_ingots = msg.GetInt();
					xiaofeiyouli_next_award = msg.GetInt();
				}else if(act_Type == 11){
					xiaofeifanli_ingots = msg.GetInt();
					xiaofeifanli_next_award = msg.GetInt();

					IGUI temp = Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
					if(temp != null)
						if((temp as PayActivityMainGUI).consumedRebateGUI != null)
							(temp as PayActivityMainGUI).consumedRebateGUI.CalcSliderPos(xiaofeifanli_ingots);
				}else if(act_Type == 10){
					chongzhifanli_ingots = msg.GetInt();
					chongzhifanli_next_award = msg.GetInt();

					IGUI temp = Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
					if(temp != null)
						if((temp as PayActivityMainGUI).rechargeRebateGUI != null)
							(temp as PayActivityMainGUI).rechargeRebateGUI.CalcSliderPos(chongzhifanli_ingots);
				}
			}else if(result == -1){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求错误。", Color.red));
			}else if(result == -2){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red));
			}
		}
	}

	/// <summary>
	/// The PlayerPrefs key "shownewer" keeps the '|'-joined button types from the last check. Types
	/// not in it are flagged new, and then the key is overwritten with the current list, so a type
	/// that drops out counts as new if it returns. Stored "1|5" with buttons 1, 5 and 8 flags 8 and
	/// stores "1|5|8"; with no key, every button is flagged.
	/// </summary>
	public void CheckShowNewer(){
		if(PlayerPrefs.HasKey("shownewer")){
			string ss = PlayerPrefs.GetString("shownewer");
			string[] sss = ss.Split('|');
			if(sss != null){
				List<string> shows = new List<string>(sss);
				string temp = string.Empty;
				for(int i = 0; i < actBtnList.Count; i++){
					if(!shows.Contains(actBtnList[i].act_type.ToString())){
						actBtnList[i].isNeedShowNewer = true;
					}

					temp += actBtnList[i].act_type.ToString();
					if(i + 1 < actBtnList.Count)
						temp += "|";
				}

				PlayerPrefs.SetString("shownewer", temp);
			}
		}else{
			string temp = string.Empty;
			for(int i = 0; i < actBtnList.Count; i++){
				actBtnList[i].isNeedShowNewer = true;
				temp += actBtnList[i].act_type.ToString();
				if(i + 1 < actBtnList.Count)
					temp += "|";
			}

			PlayerPrefs.SetString("shownewer", temp);
		}
	}

	/// <summary>
	/// Replaces rankNotifys with the reply's (type, count) pairs; Notify then applies them to the
	/// buttons.
	/// </summary>
	public void RankNotify(bool isReq, Message msg){
		if(isReq){
			Message request = new Message((short)4906);
			request.Send();
			request = null;
		}else{
			short result = msg.GetShort();
			if(result == 0){
				rankNotifys.Clear();
				short vr_cnt = msg.GetShort();
				for(int i = 0; i < vr_cnt; i++){
					ValueReward vr = new ValueReward();
					vr.actType = msg.GetShort();
					vr.times = msg.GetShort();

					rankNotifys.Add(vr);
				}
			}else if(result == -1){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求错误。", Color.red));
			}else if(result == -2){
				Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red));
			}
		}
	}
}
