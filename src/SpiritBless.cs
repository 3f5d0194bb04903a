/*
 * Runs the request and reply pair for a spirit blessing activity. Init and Get each send a request
 * message when isReq is true, or parse the server's reply from reMsg when it is false. A
 * successful Init reply fills the settings, the notices and the spiritDiamons list, then refreshes
 * the activity panel if it is open. Get sends back the dangCi from that reply, deducts costDiamond
 * and sets rollNum to the spiritDiamons index that matches the reward. A nonzero status shows a
 * red tip instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpiritBlessManager {
	public List<Notice> notices = new List<Notice>();
	/// <summary>
	/// Kept in server order, because Get reports its result as an index into this list through
	/// rollNum.
	/// </summary>
	public List<int> spiritDiamons = new List<int>();
	/// <summary>
	/// Starts at -1 and keeps its previous value when no entry matches a reward.
	/// </summary>
	public int rollNum = -1;
	/// <summary>
	/// Read from the Init reply and sent back in the Get request, so it stays 0 until an Init reply
	/// has arrived.
	/// </summary>
	private int dangCi;
	public int costDiamond;
	public int limitVip;
	public string startTime;
	public string endTime;
	public string desc;
	/// <summary>
	/// Only ever raised by the Init loop, so it holds the largest value seen across all replies.
	/// </summary>
	public int maxDiamond;
	public bool isReturn;
	public SpiritBlessManager(){
	}

	public void Init(bool isReq, Message reMsg){
		if (isReq) {
			Message m = new Message (4800);
			m.Send ();
			m = null;
			MessageHandler.EnableSendingStatus(14800);
		} else {
			// The reply starts with a status short, and the other fields follow only when it is 0.
			int stateRe = reMsg.GetShort ();
			switch (stateRe) {
			case 0:
				dangCi = reMsg.GetInt ();
				costDiamond = reMsg.GetInt ();
				limitVip = reMsg.GetInt ();
				startTime = reMsg.GetString ();
				endTime = reMsg.GetString ();
				desc = reMsg.GetString ();
				// Each count is a short followed by that many entries, so this read order must
				// match the server's layout.
				int noticeCount = reMsg.GetShort ();
				notices.Clear ();
				for (int i = 0; i < noticeCount; i++) {
					Notice notice = new Notice ();
					notice.name = reMsg.GetString ();
					notice.diamond = reMsg.GetInt ();
					notices.Add (notice);
				}
				int diamonCount = reMsg.GetShort ();
				spiritDiamons.Clear ();
				for (int i = 0; i < diamonCount; i++) {
					int diamond = reMsg.GetInt();
					// For example, entries 50, 200 and 100 leave maxDiamond at 200 if it started
					// lower.
					if(diamond > maxDiamond){
						maxDiamond = diamond;
					}
					spiritDiamons.Add (diamond);
				}

				PayActivityMainGUI dgui = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
				// The panel is refreshed only when both the activity window and its blessing panel
				// exist.
				if(dgui != null && dgui.spiritBlessGUI != null){
					dgui.spiritBlessGUI.UpdateData();
				}
				break;
			case -1:
				Control.guiManager.OpenGUI (new TipsInfoGUI (1f, S._("精灵祝福初始化失败（错误码：-1）"), Color.red, false));
				break;
			case -2:
				Control.guiManager.OpenGUI (new TipsInfoGUI (1f, S._("精灵祝福初始化，服务器错误（错误码：-2）"), Color.red, false));
				break;
			case -3:
				Control.guiManager.OpenGUI (new TipsInfoGUI (1f, S._("精灵祝福，未开放（错误码：-3）"), Color.red, false));
				break;
			}
		}
	}

	public void Reset(){
	}

	public void Get(bool isReq, Message reMsg){
		if (isReq) {
			Message m = new Message (4801);
			m.PutInt (dangCi);
			m.Send ();
			m = null;
		} else {
			int stateRe = reMsg.GetShort ();
			switch (stateRe) {
			case 0:
				// This int must be read so the reader stays aligned for the item count that
				// follows.
				int ret = reMsg.GetInt();
					// The cost comes from the last Init reply and is deducted locally once the
					// server reports success.
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -costDiamond, 1, "精灵祝福消耗");
					// 后台返回是物品类型与数量 这里拿到去比对获取索引
					int count = reMsg.GetShort();
					for(int i = 0; i < count; i++){
						MyShuzhi data = new MyShuzhi();
						data.type = reMsg.GetByte();
						data.count = reMsg.GetInt();
						// Only type 11 entries set the roll. The first index whose value equals
						// the amount wins, so amounts [50,100,100] with a reward of 100 give
						// rollNum 1.
						if(data.type == 11){
							for(int k = 0; k < spiritDiamons.Count; k++){
								if(spiritDiamons[k] == data.count){
									rollNum = k;
									break;
								}
							}
						}
					}
					isReturn = true;

					break;
				case -1:
					Control.guiManager.OpenGUI (new TipsInfoGUI (1f, S._("精灵祝福领取，请求失败（错误码：-1）"), Color.red, false));
					break;
				case -2:
					Control.guiManager.OpenGUI (new TipsInfoGUI (1f, S._("精灵祝福领取，服务器错误（错误码：-2）"), Color.red, false));
					break;
				case -3:
					Control.guiManager.OpenGUI (new TipsInfoGUI (1f, S._("精灵祝福领取，角色VIP等级不足（错误码：-3）"), Color.red, false));
					break;
				case -4:
					Control.guiManager.OpenGUI (new TipsInfoGUI (1f, S._("精灵祝福领取，背包空间不足（错误码：-4）"), Color.red, false));
					break;
			}
		}
	}
}
/// <summary>
/// One name and diamond pair read from the Init reply.
/// </summary>
public class Notice{
	public string name;
	public int diamond;
}
/// <summary>
/// One item type and count read from a Get reply.
/// </summary>
public class MyShuzhi{
	public byte type;
	public int count;
}
