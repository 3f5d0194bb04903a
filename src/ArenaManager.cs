/*
 * Runs the client side of the LeiTai messages: sign-up, join, battle results, exit and Tishen item
 * use. Each Handle method works in both directions. With isReq true it builds a Message for the
 * matching request OpCode and sends it. With isReq false it reads a reply whose first field is a
 * short result code, then opens tips, question dialogs or local chat lines based on that code.
 * Fields must be read in the exact order the server writes them. The allowAi, timeOut and isSighUp
 * fields keep state taken from replies. MakeInitLogDes turns a BattleLog into tagged rich text.
 */
using ComponentEngine;
public class ArenaManager
{
	/// <summary>
	/// Byte taken from a result-0 join notification and only logged here; Reset puts it back to 0.
	/// </summary>
	public int allowAi;
	/// <summary>
	/// Read from a byte, so 0 to 255, and passed as the countdown of the join question dialog.
	/// </summary>
	public float timeOut;
	/// <summary>
	/// Set true only by a result of 0 in HandleSignupLeiTai, and cleared by Reset.
	/// </summary>
	public bool isSighUp;
	public bool isShowWait = false;
	/// <summary>
	/// Static, so every instance shares it; MakeInitLogDes rebuilds it on each call and Reset
	/// clears it.
	/// </summary>
	private static string colorGrey ;
	public int redayTime ;
	public int fightTime;
	public ArenaManager ()
	{

	}
	
	/// <summary>
	/// Reset data
	/// </summary>
	public void Reset()
	{
		allowAi = 0;
		isSighUp = false;
		colorGrey = null;
	}

	/// <summary>
	/// 处理获取擂台信息协议
	/// </summary>
	public void HandleGetLeiTaiInfo(bool isReq, Message reMsg)
	{
		if(isReq)	
		{
			Message msg = new Message((short)OpCode.ArenaGetLeiTaiInfo_Req);
			msg.Send();
			msg = null;
			Debuger.Log("获取擂台信息");
            // Only this request registers its response opcode with
            // MessageHandler.EnableSendingStatus.
            MessageHandler.EnableSendingStatus((ushort)OpCode.ArenaGetLeiTaiInfo_Respone);
		}
		else
		{
			// Runs before the null check, so even a missing reply clears allowAi, isSighUp and
			// colorGrey.
			Reset();
			if(reMsg == null)
			{
				return;
			}
				
			int result = reMsg.GetShort();
			Debuger.Log("获取擂台信息 result = " + result);
			if(result == 0)
			{
				Debuger.Log("获取擂台信息成功");
				// On success the rest of the message belongs to ArenaGUI.InitArenaData; if that
				// window isn't open, the payload is left unread.
				ArenaGUI arenaGUI = (ArenaGUI)Control.guiManager.FindGUI((int)GUIZorder.ID_GUI_ARENA);
				if(arenaGUI!=null)
				{
					arenaGUI.InitArenaData(reMsg);
				}
			}
			else if(result == -1)
			{
				// Codes other than 0, -1 and -2 produce no feedback.
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("获取擂台信息失败!(错误码：-1)"),CommonText.textColors[7],false));
			}
			else if(result == -2)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("获取擂台信息服务器错误!(错误码：-2)"),CommonText.textColors[7],false));
			}
		}
	}

    
	/// <summary>
	/// 处理通知报名擂台协议
	/// </summary>
	public void HandleNotifySignupLeiTai(bool isReq, Message reMsg)
	{
		if(isReq)	
		{
			Message msg = new Message((short)OpCode.ArenaNotifySignupLeiTai_Req);
			msg.Send();
			msg = null;
			Debuger.Log("通知报名擂台");
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.Log("通知报名擂台  result =  " + result);
			// Only result 0 is acted on: it asks whether to sign up, with a timeout of 30, and
			// passes the answer to SignUpLeiTaiQuestion.
			switch(result)
			{
			case 0:
				string msg = S._("擂台争霸即将开始，参与有机会获得丰厚奖励，是否报名参加？");
				Control.guiManager.OpenGUI(new QuestionGUI(msg, new SignUpLeiTaiQuestion(), S._("报名"), S._("放弃"), false, 30f, false));
				break;
			}
		}
	}

	/// <summary>
	/// 处理向擂台报名协议
	/// </summary>
	public void HandleSignupLeiTai(bool isReq, Message reMsg)
	{
		if(isReq)	
		{
			Message msg = new Message((short)OpCode.ArenaSignupLeiTai_Req);
			msg.Send();
			msg = null;
			Debuger.Log("报名擂台");
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.Log("报名擂台  result =  " + result);
			// An empty string means no tip, which covers success and any unlisted code; the check
			// below compares against string.Empty.
			string msg = string.Empty;
			switch(result)
			{
			case 0:
				isSighUp = true;
				break;
			case -1:			
				msg = S._("报名擂台失败(错误码：-1)");
				break;
			case -2:
				msg = S._("报名擂台服务器错误(错误码：-2)");
				break;
			case -3:
				msg = S._("非报名时间");
				break;
			case -4:
				msg = S._("已报名");
				break;
			case -5:
				msg = S._("角色等级不足");
				break;
			}
			if(msg != string.Empty)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f,msg ,CommonText.textColors[7],false));
			}
		}
	}

	/// <summary>
	/// 处理通知角色加入擂台协议
	/// </summary>
	public void HandleNotifyJoinLeiTai(bool isReq, Message reMsg)
	{
		if(isReq)	
		{
			Message msg = new Message((short)OpCode.ArenaNotifyJoinLeiTai_Req);
			msg.Send();
			msg = null;
			Debuger.Log("通知角色加入擂台");
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.Log("通知角色加入擂台  result =  " + result);
			switch(result)
			{
			// -1 means the player got no opponent this round; it is shown as a tip and also as a
			// system chat line.
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您在本次擂台匹配中轮空，请等待！"),false));
				ChatSystemManager.HandleLoaclMessage(S._("您在本次擂台匹配中轮空，请等待！"),ChatMessageChannel.MSG_CHAT_SYSTEM,false);

				break;
			case 0:
				// Order matters: allowAi is the byte right after the result, then timeOut.
				allowAi = reMsg.GetByte();
				timeOut = reMsg.GetByte();
				Debuger.LogError("allowAi: " + allowAi);
				string msg = S._("擂台匹配成功，请进入擂台！");
				// Only when iTiShenLeftDay is positive and ArenaGUI.isAIReplace is set do the
				// buttons change and the last argument become true; every other case shows the
				// same two-button dialog.
				if(PlayerManager.player.iTiShenLeftDay > 0)
				{
					if(ArenaGUI.isAIReplace)
					{
						Control.guiManager.OpenGUI(new QuestionGUI(msg, new NotifyJoinLeitai(), S._("亲自参战"), S._("替身代战"), false, timeOut, true));
					}
					else
					{
						Control.guiManager.OpenGUI(new QuestionGUI(msg, new NotifyJoinLeitai(), S._("参战"), S._("放弃"), false, timeOut, false));
					}
				}
				else
				{
					Control.guiManager.OpenGUI(new QuestionGUI(msg, new NotifyJoinLeitai(), S._("参战"), S._("放弃"), false, timeOut, false));
				}
				break;
			}
		}
	}

	/// <summary>
	/// 处理向擂台加入协议
	/// </summary>
	public void HandleJoinLeiTai(bool isReq, byte requestFlag, Message reMsg)
	{
		if(isReq)	
		{
			Message msg = new Message((short)OpCode.ArenaJoinLeiTai_Req);
			// requestFlag is the only payload after the opcode.
			msg.PutByte(requestFlag);
			msg.Send();
			msg = null;
			Debuger.Log("加入擂台");
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.Log("加入擂台  result =  " + result);
			switch(result)
			{
			case 0:
				int flagInfo = reMsg.GetByte();
				int timeOut = reMsg.GetByte();
				Debuger.LogError("加入擂台flag =  " + flagInfo);
				if(flagInfo == 0)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你已拒绝进入擂台！"),false));
				}
				else if(flagInfo == 1)
				{
					if(timeOut > 0)
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(timeOut, S._("战斗即将开始！"), true));
					}

				}
				else if(flagInfo == 2)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("已使用替身进入战斗！"),false));
				}
				break;
			// Each negative code maps to one fixed tip in text colour 7; unlisted codes show
			// nothing.
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("加入擂台失败(错误码：-1)"),CommonText.textColors[7],false));
				break;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误(错误码：-2)"),CommonText.textColors[7],false));
				break;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("战斗未开始"),CommonText.textColors[7],false));
				break;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("角色已淘汰"),CommonText.textColors[7],false));
				break;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("本局结束，等待下一局"),CommonText.textColors[7],false));
				break;
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("正在战斗中"),CommonText.textColors[7],false));
				break;
			}
		}
	}


	/// <summary>
	/// 处理擂台战报同步协议
	/// </summary>
	public void HandleLeiTaiFightResult(bool isReq, Message reMsg)
	{
		if(isReq)	
		{
			Message msg = new Message((short)OpCode.ArenaLeiTaiFightResult_Req);
			msg.Send();
			msg = null;
			Debuger.Log("擂台战报同步");
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.Log("擂台战报同步  result =  " + result);
			switch(result)
			{
			// Results 0 and 1 share one path; off the arena scene, 1 only changes which win
			// message a player who fought in person sees.
			case 0:
			case 1:
				byte curRound = 0;
				ArenaGUI arenaGUI = (ArenaGUI)Control.guiManager.FindGUI((int)GUIZorder.ID_GUI_ARENA);
				if(arenaGUI!=null)
				{
					// When the arena window is open, it parses the rest of the message, and any
					// DOME_WATCH window is closed.
					arenaGUI.AddBattleLog(reMsg);
					//如果在观战界面时 关闭history界面
					if(Control.guiManager.FindGUI((int)GUIZorder.ID_GUI_DOME_WATCH)!= null)
					{
						Control.guiManager.CloseGUI((int)GUIZorder.ID_GUI_DOME_WATCH);
					}
				}
				else
				{
					// Layout read here: winner int id, string name, byte flag, short win count,
					// short award count followed by that many (byte type, int count) pairs; then
					// loser int id, string name, byte flag, short win count; then a byte round.
					if(reMsg == null)
					{
						return;
					}	
					// This BattleLog only feeds the messages below and is not stored.
					BattleLog battleLog = new BattleLog();
					byte localFlag = 0;

					battleLog.winRoleID = reMsg.GetInt();
					Debuger.LogError("胜利角色id: " + battleLog.winRoleID);
					battleLog.winRoleName = reMsg.GetString();		
					// Both sides' flags go into the same field, so localFlag keeps the one that
					// belongs to the local player and stays 0 if the player is neither side.
					battleLog.flag = reMsg.GetByte();
					if(battleLog.winRoleID == PlayerManager.player.id)
						localFlag = battleLog.flag;
					battleLog.winWinCount = reMsg.GetShort();

					int winAwardsCount = reMsg.GetShort();
					// A count of zero or less reads no pairs and leaves winAwards unset.
					if(winAwardsCount > 0)
					{
						Awards[] awards = new Awards[winAwardsCount];
						for(int i = 0; i < winAwardsCount; i ++)
						{
							Awards awardItem = new Awards();
							awardItem.type = reMsg.GetByte();
							awardItem.count = reMsg.GetInt();
							awards[i] = awardItem;
						}
						battleLog.winAwards = awards;
					}

					battleLog.loseRoleID = reMsg.GetInt();
					Debuger.LogError("失败角色id " + battleLog.loseRoleID);
					battleLog.loseRoleName = reMsg.GetString();
					battleLog.flag = reMsg.GetByte();
					if(battleLog.loseRoleID == PlayerManager.player.id)
						localFlag = battleLog.flag;
					battleLog.loseWinCount = reMsg.GetShort();
					// curRound drives the loser text, where 1 adds the eliminated wording, and the
					// wait-for-next-round line when it is 0.
					curRound = reMsg.GetByte();

					// Inside the arena scene, the static ArenaCalcGUI.isWiner must be set before
					// the result window opens.
					if(SceneManager.sceneCore.eSceneType == ESceneType.EArena)
					{
						if(battleLog.winRoleID == PlayerManager.player.id)
						{
							ArenaCalcGUI.isWiner = true;
							Control.guiManager.OpenGUI(new ArenaCalcGUI());
							ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中取得一场胜利！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
						}
						else if(battleLog.loseRoleID == PlayerManager.player.id)
						{
							ArenaCalcGUI.isWiner = false;
							Control.guiManager.OpenGUI(new ArenaCalcGUI());
							if(curRound == 1)
							{
								ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中落败！你已被淘汰！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
							}
							else
							{
								ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中落败！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
							}
						}
					}
					else
					{
						if(battleLog.winRoleID == PlayerManager.player.id)
						{
							if(localFlag == 1)
							{
								if(result == 0)
								{
									Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你在擂台比赛中取得一场胜利！"),false));
									ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中取得一场胜利！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
								}
								else
								{
									Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("由于对手未敢应战，您获得一场胜利！"),false));
									ChatSystemManager.HandleLoaclMessage(S._("因对手未敢应战，您获得一场胜利！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
								}
								
							}
							else if(localFlag == 2)
							{
								Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你的替身在擂台比赛中为你取得一场胜利！"),false));
								ChatSystemManager.HandleLoaclMessage(S._("你的替身在擂台比赛中为你取得一场胜利！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
								
							}
						}
						else if(battleLog.loseRoleID == PlayerManager.player.id)
						{
							if(localFlag == 1)
							{
								if(curRound == 1)
								{
									// Elimination uses ShowInfoGUI, which stays open, instead of a
									// two-second tip.
									Control.guiManager.OpenGUI(new ShowInfoGUI(S._("你在擂台比赛中落败！你已被淘汰！"), null));
									ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中落败！你已被淘汰！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
								}
								else
								{
									Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你在擂台比赛中落败！"),false));
									ChatSystemManager.HandleLoaclMessage(S._("你在擂台比赛中落败！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
								}
							}
							else if(localFlag == 2)
							{
								if(curRound == 1)
								{
									Control.guiManager.OpenGUI(new ShowInfoGUI(S._("你的替身在擂台比赛中落败！你已被淘汰！"), null));
									ChatSystemManager.HandleLoaclMessage(S._("你的替身在擂台比赛中落败！你已被淘汰！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
								}
								else
								{
									Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你的替身在擂台比赛中落败！"),false));
									ChatSystemManager.HandleLoaclMessage(S._("你的替身在擂台比赛中落败！"),ChatMessageChannel.MSG_CHAT_SYSTEM,(byte)LocalMessageFlag.CopyTypeFight);
								}
							}
						}
						// This line is added whenever curRound is 0 outside the arena scene,
						// whether the player won, lost or wasn't in the fight.
						if(curRound == 0)
						{
							ChatSystemManager.HandleLoaclMessage(S._("请等待下轮匹配！"),ChatMessageChannel.MSG_CHAT_SYSTEM,false);
						}
					}
				}
				break;
			}
		}
	}
	

	/// <summary>
	/// 处理退出擂台
	/// </summary>
	public void HandleExitLeiTai(bool isReq, Message reMsg)
	{
		if(isReq)	
		{
			Message msg = new Message((short)OpCode.ArenaExitLeiTai_Req);
			msg.Send();
			msg = null;
			Debuger.Log("离开擂台界面");
		}
		else
		{
			int result = reMsg.GetShort();
			Debuger.Log("离开擂台界面  result =  " + result);
			// The exit reply is read and logged, but no code triggers any action.
			switch(result)
			{
			case 0:
				break;
			}
		}
	}

	/// <summary>
	/// 使用替身道具
	/// </summary>
	public void HandleUseTishen(bool isReq, long guid, short count, Message reMsg)
	{
		if(isReq)	
		{
			Message msg = new Message((short)OpCode.ArenaUseTishen_Req);
			// Payload order is item guid as a long, then count as a short.
			msg.PutLong(guid);
			msg.PutShort(count);
			msg.Send();
			msg = null;
			Debuger.Log("使用替身道具");
		}
		else
		{
			string str = null;
			int result = reMsg.GetShort();
			switch(result)
			{
			case 0:
				// A positive balance is increased and anything else is replaced: 3 left plus
				// totalCount 7 gives 10, while -1 left with totalCount 7 gives 7.
				int totalCount = reMsg.GetShort();
				if(PlayerManager.player.iTiShenLeftDay > 0)
				{
					PlayerManager.player.iTiShenLeftDay = PlayerManager.player.iTiShenLeftDay + totalCount;
				}
				else
				{
					if(PlayerManager.player.iTiShenLeftDay <=0)
					{
						PlayerManager.player.iTiShenLeftDay = totalCount;
					}
				}
				break;
			case -1:			
				str = S._("使用替身道具失败(错误码：-1)");
				break;
			case -2:
				str = S._("使用替身道具服务器错误(错误码：-2)");
				break;
			case -3:           
				str = S._("物品不存在!");
				break;
			case -4:
				str = S._("物品数量不足!");
				break;
			case -5:
				str = S._("角色等级不足!");
				break;
			}
			// null means success or an unlisted code, so no tip is shown.
			if(str != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str,CommonText.textColors[7],false));
			}
		}
	}
	
	/// <summary>
	/// Make the log's string description.
	/// </summary>
	/// <param name="log">Battle log.</param>
	public void MakeInitLogDes(BattleLog log)
	{
		colorGrey = Utils.ColorToHex(CommonText.textColors[4]);
		// Drops the first character of the ColorToHex result before it goes into the Attr colour
		// tag.
		colorGrey = colorGrey.Substring(1, colorGrey.Length - 1);
		// By default both names carry an e{id} tag: the winner uses colorGrey and the loser uses
		// W. If the local player won, the winner name becomes the localized word for "you" with no
		// id. If the local player lost, the loser name gets that word with an R tag.
		string winRoleName = string.Format("<Attr e{0}C{1}>[{2}]</Attr>",log.winRoleID,colorGrey,log.winRoleName);
		string loseRoleName = string.Format("<Attr e{0}CW>[{1}]</Attr>",log.loseRoleID,log.loseRoleName);
		if(log.winRoleID == PlayerManager.player.id)
		{
			log.winRoleName = S._("你");
			winRoleName = string.Format("<Attr C{0}>[{1}]</Attr>",colorGrey,log.winRoleName);
		}
		else if(log.loseRoleID == PlayerManager.player.id)
		{
			log.loseRoleName = S._("你");
		 	loseRoleName = string.Format("<Attr CR>[{0}]</Attr>",log.loseRoleName);
		}
		log.strDes = winRoleName;
		// The template depends on streaks. Winner under 2 and loser under 2 gives a plain win.
		// Winner under 2 and loser at 2 or more means the loser's streak was ended, and the
		// winner's count is still shown. Winner at 2 or more gives the streak text. For example,
		// winWinCount 1 with loseWinCount 3 takes the middle template with {2} = 1.
		if(log.winWinCount < 2)
		{
			if(log.loseWinCount < 2)
			{
				log.strDes = string.Format(S._("{0}技高一筹,在擂台对战中战胜了{1}"), winRoleName, loseRoleName);
			}
			else if(log.loseWinCount >= 2)
			{
				log.strDes = string.Format(S._("{0}神威大发,在擂台战中终结了{1}获得{2}连胜！"), winRoleName, loseRoleName, log.winWinCount);
			}
		}
		else if(log.winWinCount >= 2)
		{
			log.strDes = string.Format(S._("{0}勇不可挡,在擂台中战胜了{1}获得{2}连胜！"), winRoleName, loseRoleName, log.winWinCount);
		}
		// Text colour 10, width fWidth, 2.0f and font size 20 are fixed for every log line.
		log.textView = new MyTextView(log.strDes, CommonText.textColors[10], fWidth, 2.0f, CommonFont.Size20);
	}
	private static float fWidth = 800;    
	private static float fHeight = 22;	

}

/// <summary>
/// Plain holder for win and loss counters and award data; nothing in this class fills it.
/// </summary>
public class FightData
{
	public int totalWin;
	public int totalLose;
	public int currentWin;
	public int maxWin;
	public Awards[] shuZhiAwards;
	public FightData()
	{
	}
}
