/*
 * Keeps the player's worn equipment and per-slot development data in two static arrays of eight
 * slots, where position p sits at index p-1, and runs the server exchanges that change them. Each
 * network method has two paths: with isReq true it writes its fields into a numbered message and
 * sends it, and with isReq false it reads the reply in the server's field order, updates the
 * arrays, charges or credits currency through PlayerManager and refreshes any open equipment
 * screen. Most success branches then recompute the total equipment score and the count of slots
 * that can still be developed. InitDressEquipment must run before the other handlers, which index
 * both arrays directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ComponentEngine;



/// <summary>
/// 装备管理类，需要管理身着装备，还有部位装备数据（养成数据）
/// </summary>
public class EquipmentManager 
{
    /// <summary>
    /// Every manager and GUI used in this class is reached through this reference. The
    /// parameterless constructor leaves it null, so the Control setter must run before any handler
    /// is called.
    /// </summary>
    private Control control;
	
	//玩家身着装备数据，按部位放到数组中保存
    public static Props[] DressEquip;
	//可养成项
	public static int iCanDevelopCount;
	//部位养成数据，按部位放到数组中保存
	public static EquipDevelop[] DressEquipDevelop;

	//聚灵元神信息
	public static int iJuLingCiShu;
	/// <summary>
	/// Gold cost of the next gathering. Together with the gathering count above, it is first read
	/// from the login message and then overwritten by each successful gathering reply.
	/// </summary>
	public static int iJuLingJinBi;

	//装备属性分数系数数组
	public static Dictionary<int, float> dicEquipScoreFactor;

	//耐久修复相关数据
	public static List<FixEquipData> listFixEquipData;
	/// <summary>
	/// The repair entry currently selected. CalculateComposePropsCount refreshes its held count,
	/// and releasing the repair tables sets it back to null.
	/// </summary>
	public static FixEquipData curFixCostData;
	/// <summary>
	/// Compose recipes are loaded together with the repair table. A non-empty list here stops
	/// InitEquipFixLocalData from loading either table again.
	/// </summary>
	public static List<FixComposeData> listFixComposeData;

	
	
	
	/// <summary>
	/// Lookup tables used by CheckWitchCanDevelop and GetEquipColor. CheckWitchCanDevelop calls the
	/// strengthen, star, sealing and gem tables without null checks, so all four must be set before
	/// it runs.
	/// </summary>
	public static TableStrengthen tableStrengthen;
	public static TableHitStars tableHitStars;
	public static TableFengLing tableFengLing;
	public static TableRemoveStone tableRemoveStone;	
	public static TableEquipSuit tableEquipSuit;
	
	public static int iMaxStrengLevel;
	public static int iMaxStarLevel;
	
	//武器星等级
	public static int iWeaponStarLevel;
	//身体星等级
	public static int iBodyStarLevel;
	
	//================基础方法=========================================		
	
	public EquipmentManager(){}
	
	/// <summary>
	/// This is the constructor that sets the Control reference the handlers depend on.
	/// </summary>
	public EquipmentManager(Control control){
		this.control=control;
	}
    public Control Control
    {
        set { control = value; }
        get { return control; }
    }
	
	//=================网络协议相关=====================================
	
	//初始化装备部位栏，换装会用到部位装备数据
	public void InitDressEquipment(Message msg){
		//部位数（固定8个）
		int iArrCount = 8;
		//实际返回的身着装备数量
		int iFeildCount = msg.GetShort();
		
		// All eight slots are rebuilt as empty Props before reading. Any slot the message does not
		// mention therefore ends up empty, not holding data from an earlier login.
		DressEquip = new Props[iArrCount];
		for (int j=0;j<iArrCount;j++)
		{
			DressEquip[j] = new Props();
			DressEquip[j].iPosition = j+1;
		}
		// Each record is placed by the iPosition it carries, which is 1-based, so records may
		// arrive in any order. A record for position 3 lands at index 2 and replaces the empty
		// placeholder there.
		for (int i=0; i<iFeildCount; i++)
		{
			Props ps = ReadDressEquipFromMsg(msg);			
			DressEquip[ps.iPosition-1] = ps;
			// Worn items are marked as coming from the dressing area and as having development
			// data. Items moved back into the package lose the development flag.
			DressEquip[ps.iPosition-1].iFromWhere = EnumManager.EnumFromWhere.Dressing;	
			DressEquip[ps.iPosition-1].isHaveDevelopData = true;
		}
		
		//登录返回聚灵次数
		iJuLingCiShu = msg.GetShort();
		// These are read after the equipment records and before the development array. The login
		// message carries the count as a short, while the gathering reply sends it as an int.
		iJuLingJinBi = msg.GetInt();				
		Debuger.Log(string.Format("聚灵次数{0},聚灵需求金币{1}",iJuLingCiShu,iJuLingJinBi));
		
		//初始化部位养成数据
		DressEquipDevelop = new EquipDevelop[iArrCount];
		// Uses the same placeholder scheme as DressEquip, so every index holds an EquipDevelop
		// even when the server sends fewer records.
		for (int j=0;j<iArrCount;j++)
		{
			DressEquipDevelop[j] = new EquipDevelop();
			DressEquipDevelop[j].iPosition = j+1;
		}
		int iArrDevCount = msg.GetShort();
		Debuger.Log("部位养成数据数组长度："+iArrDevCount);
		for (int i=0; i<iArrDevCount; i++)
		{
			// Fields are read in a fixed wire order: position byte, current and max strengthen,
			// current and max star level, then the star success rate as a float.
			EquipDevelop equipDev = new EquipDevelop();
			equipDev.iPosition = msg.GetByte();
			equipDev.iCurStreng = msg.GetShort();
			equipDev.iMaxStreng = msg.GetShort();
			equipDev.iCurStarLevel = msg.GetShort();
			equipDev.iMaxStarLevel = msg.GetShort();
			equipDev.fHitStarsRate = msg.GetFloat();
			
			//封灵属性
			short iFengLingArrLen = msg.GetShort();
			if (iFengLingArrLen > 0)
			{
				// Sealing entries are indexed directly by the hole byte, which is 0-based here.
				// The array length is the entry count, so with n entries every hole byte has to
				// fall within 0..n-1.
				equipDev.aFengLingAttr = new Props.FengLingAttr[iFengLingArrLen];
				for (int f=0; f<iFengLingArrLen; f++)
				{
					int iHoleArrIndx = msg.GetByte();
					equipDev.aFengLingAttr[iHoleArrIndx] = new Props.FengLingAttr();
					equipDev.aFengLingAttr[iHoleArrIndx].iHole = iHoleArrIndx;
					equipDev.aFengLingAttr[iHoleArrIndx].iOpenHoleNeedLevel = msg.GetShort();
					equipDev.aFengLingAttr[iHoleArrIndx].iType = msg.GetShort();
					equipDev.aFengLingAttr[iHoleArrIndx].iValue = msg.GetInt();
					equipDev.aFengLingAttr[iHoleArrIndx].iQuality = msg.GetByte();
					equipDev.aFengLingAttr[iHoleArrIndx].iLevel = msg.GetShort();
					equipDev.aFengLingAttr[iHoleArrIndx].iMaxLevel = msg.GetShort();
				}
			}
			//打孔宝石
			short iStonesArrLen = msg.GetShort();
			if (iStonesArrLen > 0)
			{
				// Gem holes are 1-based. The array starts at the announced count and grows with
				// Array.Resize when a hole number exceeds its length. For example, length 2 and
				// hole 3 resize the array to 3 and store the gem at index 2.
				equipDev.aStones = new Props.StonesAttr[iStonesArrLen];
				for (int s=0; s<iStonesArrLen; s++)
				{
					int iHoleArrIndx = msg.GetByte();
					if (iHoleArrIndx > equipDev.aStones.Length)
					{
						Array.Resize(ref equipDev.aStones, iHoleArrIndx);
					}
					equipDev.aStones[iHoleArrIndx-1] = new Props.StonesAttr();
					equipDev.aStones[iHoleArrIndx-1].iHole = iHoleArrIndx;
					equipDev.aStones[iHoleArrIndx-1].iPropsId = msg.GetInt();
					equipDev.aStones[iHoleArrIndx-1].iPropsLevel = msg.GetShort();
					equipDev.aStones[iHoleArrIndx-1].strName = msg.GetString();
					equipDev.aStones[iHoleArrIndx-1].strIcon = msg.GetString();					
					equipDev.aStones[iHoleArrIndx-1].texIcon = Resource.GetIcon(equipDev.aStones[iHoleArrIndx-1].strIcon);
					equipDev.aStones[iHoleArrIndx-1].strDes = msg.GetString();
					
					short iStonesAttrArrLen = msg.GetShort();
					// Each gem carries its own map from attribute type byte to int value. A
					// repeated type within one gem makes Dictionary.Add throw.
					equipDev.aStones[iHoleArrIndx-1].dicAttr = new Dictionary<int, int>();
					for (int a=0; a<iStonesAttrArrLen; a++)
					{
						int iAttrType = msg.GetByte();
						int iAttrValue = msg.GetInt();
						equipDev.aStones[iHoleArrIndx-1].dicAttr.Add(iAttrType, iAttrValue);
					}
				}
			}
			
			// The finished record replaces the placeholder at its position minus one; position 8
			// goes to index 7.
			DressEquipDevelop[equipDev.iPosition-1] = equipDev;
		}
		// The score is computed first, then the development flags and the rim colours. The last
		// two read DressEquipDevelop, which is complete only at this point.
		this.CalCulateEquipTotalScore();
		
		//登录判断身着装备是否有可以的项
		this.CheckWitchCanDevelop();
		//第一次进入游戏将玩家身着装备颜色赋予自己，以后每次换装，打星的时候颜色都将第一时间发生改变
		UpdateSelfWeaponAndBodyColor();
	}
	
	/**
	 * 换装和卸装请求
	 * */
	public void ChangeEquipment(bool isReq, int pos, long guid, Message reMsg = null)
	{
		// The request path writes the slot position as a short and the equipment guid as a long.
		// The reply path is entered with isReq false and the server message.
		if (isReq)		
		{   
			Message msg = new Message((short)1100);
			msg.PutShort((short)pos);	
			msg.PutLong(guid);
			
			msg.Send();
            Debuger.Log(string.Format("请求换装====部位{0},换上guid{1}=====",pos,guid));
			
			MessageHandler.EnableSendingStatus(11100);
		}		
		else
		{			
			//返回返回		
			if (reMsg == null)return;//返回空,直接返回
			// errorStr stays null on success and for any result code not listed below, so only the
			// listed failures show a red tip.
			string errorStr = null;
			short result = reMsg.GetShort();

			switch(result)
			{
			case 0:
				
				// On success the reply carries the slot, the guid now worn (-1 when the slot was
				// emptied), the package slot that received the removed item, and the binding
				// state.
				int iResultPos = reMsg.GetShort();
				long equipGuid = reMsg.GetLong();
				int iDownPos = reMsg.GetShort();
				int iBangDing = reMsg.GetByte();
				// packPos is the 1-based package slot the new item came from. It stays -1 when the
				// guid is -1 or when no package item with that guid is found, and both cases take
				// the removal branch below.
				int packPos = -1;
                if (equipGuid == -1)
                {                    
                    packPos = -1;
                }
                else
                {
                    Props packProps = Control.packageManager.GetPropsByGuid(equipGuid, EnumManager.iEnumPackage[1]);
                    if (packProps != null)
                    {
                        packPos = packProps.iWeiZhi;
                    }
                }
				Debuger.LogError(string.Format("换装成功==guid={0}===部位{1},换上位置{2},换下位置{3},身着绑定={4}=======",equipGuid,iResultPos,packPos,iDownPos,iBangDing));
				
				// Removal clones the worn item into package slot iDownPos as a single stack
				// without development data. The worn slot then becomes an empty placeholder that
				// keeps its position.
				if (packPos ==-1)
				{
					//卸装
					Control.audioManager.PlaySound("yx_ui_equipdown",0,0);
					
					//装备后面移加入背包
					PackageManager.PackageProps[iDownPos-1] = DressEquip[iResultPos-1].CloneSelf();
					PackageManager.PackageProps[iDownPos-1].iWeiZhi = iDownPos;
					PackageManager.PackageProps[iDownPos-1].iFromWhere = EnumManager.EnumFromWhere.Package;
					PackageManager.PackageProps[iDownPos-1].iCurStack = 1;	
					//卸装后背包该项已经没有了，无法再计算可养成项了
					PackageManager.PackageProps[iDownPos-1].isHaveDevelopData = false;
					
					DressEquip[iResultPos-1] = new Props();//空
					DressEquip[iResultPos-1].iPosition = iResultPos;
					
				}
				else
				{
					//换装
					Control.audioManager.PlaySound("yx_ui_equipup",0,0);				
					
					//身着为空，直接换上去
					if (DressEquip[iResultPos-1].id == -1)
					{
						// For an empty worn slot, the package item is cloned in and takes the
						// binding state from the reply. Its package slot is then reset to an empty
						// Props at the same package position.
						DressEquip[iResultPos-1] = PackageManager.PackageProps[packPos-1].CloneSelf();
						DressEquip[iResultPos-1].iWeiZhi = -1;
						DressEquip[iResultPos-1].iFromWhere = EnumManager.EnumFromWhere.Dressing;
						DressEquip[iResultPos-1].isHaveDevelopData = true;
						//绑定设定
						DressEquip[iResultPos-1].iBinDing = (EnumManager.EnumBinDing)iBangDing;
						
						PackageManager.PackageProps[packPos-1] = new Props();
						PackageManager.PackageProps[packPos-1].iWeiZhi = packPos;
						PackageManager.PackageProps[packPos-1].iFromWhere = EnumManager.EnumFromWhere.Package;
						//换装后替换的项不再拥有该项养成数据
						PackageManager.PackageProps[packPos-1].isHaveDevelopData = false;
					}
					else
					{
						// A swap moves the package object itself, not a copy, into the worn slot,
						// and moves the previous worn object into the package slot. Both objects
						// keep their identity, and only their location, origin, stack and binding
						// fields change.
						Props tempPropsEquip = DressEquip[iResultPos-1];
						
						DressEquip[iResultPos-1] = new Props();
						DressEquip[iResultPos-1] = PackageManager.PackageProps[packPos-1];
						DressEquip[iResultPos-1].iWeiZhi = -1;
						DressEquip[iResultPos-1].iFromWhere = EnumManager.EnumFromWhere.Dressing;
						DressEquip[iResultPos-1].isHaveDevelopData = true;
						//绑定设定
						DressEquip[iResultPos-1].iBinDing = (EnumManager.EnumBinDing)iBangDing;
						
						
						PackageManager.PackageProps[packPos-1] = new Props();
						PackageManager.PackageProps[packPos-1] = tempPropsEquip;
						PackageManager.PackageProps[packPos-1].iWeiZhi = packPos;
						PackageManager.PackageProps[packPos-1].iFromWhere = EnumManager.EnumFromWhere.Package;
						PackageManager.PackageProps[packPos-1].iCurStack = 1;
						//包裹中的旧装备是无养成数据了
						PackageManager.PackageProps[packPos-1].isHaveDevelopData = false;
						
						//新手指引方法
						Control.noviceGuideManager.ChangeEquipTips();
					}
					
				}
				
				//刷新玩家装备界面
				FullScreenGUI paramFSG = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
				
				// After a removal, the right-hand panel is replaced with a fresh PackageGUI before
				// the package view is refreshed below.
				if (packPos == -1 && paramFSG != null)
				{
					paramFSG.SetRightGUI(new PackageGUI(true,0));
				}
				
				if (paramFSG != null && paramFSG.GetPackageGUI() != null)
				{
					paramFSG.GetPackageGUI().UpdatePackageShow(false);
				}
				
				//重新初始化身上装备的评分
				this.CalCulateEquipTotalScore();
			
				//检查新手指引装备条件
				Control.noviceGuideManager.CheckTheNexGuidProps();
				
				break;
			// Failure codes map to fixed tips. Codes -3 and -4 report the same level and
			// profession conditions that HandleChangeEquip checks locally.
			case -1:
				errorStr = S._("换装，操作失败！（错误码：-1）");
				break;
			case -2:
				errorStr = S._("换装，服务器错误！（错误码：-2）");	
				break;
			case -3:
				errorStr = S._("等级不足，无法装备！");	
				break;
			case -4:
				errorStr = S._("职业不符，无法装备！");	
				break;
			case -5:	
				errorStr = S._("背包已满，无法卸下！");
				break;
			}
		
		
			//操作失败提示错误信息
			if (errorStr != null)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
			}
		
	
		}
	}	
	
	//处理换装，职业(head)、等级(head)、绑定项(作为回调)
	public void HandleChangeEquip(Props targetProps){
					
		// This is the local gate before an equip request. It checks profession first, then the
		// required player level, then the bind-on-equip prompt. The request is sent directly only
		// when none of these stops it.
		if (targetProps == null)return;		
		
		//检查职业
		targetProps.isFitProfessor = Control.packageManager.CheckFitProfessor(targetProps);
		if (!targetProps.isFitProfessor)
		{
			//不适合不职业
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("职业不符，无法装备！"),CommonText.textColors[(int)EnumColor.Red],false));
			return;
		}
		else if (targetProps.iPlayerLevel > PlayerManager.player.iLevel)
		{
			//等级不够不让换装
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("等级不足，无法装备！"),CommonText.textColors[(int)EnumColor.Red],false));
			return;
		}
		else if (targetProps.iBinDing == EnumManager.EnumBinDing.ZhuangBeiBangDing && PlayerManager.player.iLevel > 10)
		{
			//装备绑定处理
			//询问框--装备后会绑定该装备，是否继续
			
			BindingQuestion bindQuestion = new BindingQuestion();
			//返回数据:装备部位，传装备的guid
			bindQuestion.SetData(targetProps.iPosition, targetProps.id);
			// The prompt carries a BindingQuestion holding the slot position and guid for the
			// follow-up request. Bind-on-equip items get this prompt only above player level 10;
			// at level 10 or below they fall through to the direct request.
			QuestionGUI gui = new QuestionGUI(S._("装备后将绑定该装备，是否继续？"), bindQuestion, false,-1,true);										
			Control.guiManager.OpenGUI(gui);	
			
		}	
		else
		{
			//装备上
			Control.equipmentManager.ChangeEquipment(true, targetProps.iPosition,targetProps.id,null);
		}
		
	}
	
	
	/**
	 * 装备强化请求
	 * */
	public void StrengthenEquipment(bool isReq, int position, Message reMsg = null)
	{
		if (isReq)
		{
			// The request carries only the slot position as a byte; the cost and the outcome come
			// back in the reply.
			Message msg = new Message((short)1101);
			msg.PutByte((byte)position);	
			msg.Send();
            Debuger.Log(string.Format("请求装备强化====部位={0}的装备", position));
			MessageHandler.EnableSendingStatus(11101);
			
			
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				short result = reMsg.GetShort();
                Debuger.Log("强化结果========result = " + result);

				switch(result)
				{				
				// The position, the new strengthen level and the silver cost are read only in the
				// success branch. Failure codes read nothing after the result.
				case 0:
					
					//播放强化效果音效
					Control.audioManager.PlaySound("yx_ui_chenggong_1",0,0);
					
					FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
					
					EquipStrengthenGUI gui = null;
					
					if (fullGUI != null)
					{
						gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);
					}
					
					//部位
					byte iPosition = reMsg.GetByte();
					//强化后部位装备强化等级
					int iLevel= reMsg.GetShort();
					//花费银币
					int iCostYinBi = reMsg.GetInt();
					
					//扣除强化费用
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi,
					                                              -iCostYinBi,1,"装备强化消耗");	
					
					
					// The strengthen screen is updated only if it is open inside the full-screen
					// GUI. Score and development flags are recomputed either way, because the new
					// level feeds the strengthen check.
					if (gui != null)
					{
						//强化成功修改对应部位数据
						gui.UpdateStrengthenData(iPosition,iLevel);
						
					}	
					
					//重新初始化身上装备的评分
					this.CalCulateEquipTotalScore();
					//强化出来的级别，会影响该身着装备是否可以再强化
					this.CheckWitchCanDevelop();
					
					break;
				case -1:
					errorStr = S._("强化装备，操作失败！（错误码：-1）");	
					break;
				case -2:		
					errorStr = S._("强化装备，服务器出错！（错误码：-2）");
					break;
				case -3:		
					errorStr = S._("提升角色等级，才能继续强化！");
					break;
				case -4:		
					errorStr = S._("已强化至满级！");
					break;
				// Besides the tip, insufficient silver hands off to the player manager's silver
				// top-up handler.
				case -5:		
					errorStr = S._("银币不足！");	
					Control.playerManager.HandleAddYinBi();
					break;
				case -6:		
					errorStr = S._("该部位未佩戴装备无法进行强化！");	
					break;
				}
			
			
				//操作失败提示错误信息
				if (errorStr != null)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
				}
				
			}
		}
	}
	
	/**
	 * 装备烙星请求
	 * */
	public void HitStars(bool isReq, int position, Message reMsg = null)
	{
		if (isReq)
		{
			// Sending also sets PackageManager.isNextPackChangeNotPost. The flag is cleared again
			// only when the reply produces an error tip, so results 0 and 1 leave it set.
			Message msg = new Message((short)1102);
			msg.PutByte((byte)position);	
			msg.Send();
            Debuger.Log(string.Format("请求装备打星====部位={0}", position));
			MessageHandler.EnableSendingStatus(11102);			
			
			//设置下次背包刷新项不再发送请求，当前打星结果不影响背包
			//预防弹出合成时导致请求过多而出错
			PackageManager.isNextPackChangeNotPost = true;
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
					
				// Unlike strengthening, every field is read before the switch, so the reply has
				// the same layout whatever the result code.
				short result = reMsg.GetShort();
				//部位
				byte iPosition = reMsg.GetByte();
					
				//最新等级
				int iLevel= reMsg.GetShort();
					
				//总成功率
				float fRate = reMsg.GetFloat();
			
				//花费金钱
				int iCost = reMsg.GetInt();
					
                             
				Debuger.Log(string.Format("打星结果===result{0},装备部位={1}，最新星等={2}，总成功率={3}，花费银币={4}；",result,iPosition,iLevel,fRate,iCost));
		
				FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
					
				EquipStrengthenGUI gui = null;
					
				if (fullGUI != null)
				{
					gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);
				}
                 
				switch(result)
				{
				// Result 0 is a successful star and result 1 a failed attempt; both charge the
				// silver cost. Only success recomputes the score and the rim colours.
				case 0:	
						
					//播放烙星成功效果音效
					Control.audioManager.PlaySound("yx_ui_chenggong_1",0,0);
							
					//扣除强化费用(无论烙星成功失败打星都会消耗)
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi,
						                                              -iCost,1,"装备打星消耗");				
					
					                         
					// Calling CheckAutoHitStar with true after a result lets auto-starring carry
					// on; error results call it with false instead.
					if (gui != null)
					{
						//烙星成功修改结果级别数据
						gui.UpdateHitStarsData(true,iPosition,iLevel,fRate);
						//执行选中和去掉自动操作
						gui.CheckAutoHitStar(true);
					}
					
					//重新初始化身上装备的评分
					this.CalCulateEquipTotalScore();
					//打星出来的级别，会影响该身着装备颜色
					this.UpdateSelfWeaponAndBodyColor();
					
					break;
				// A failed attempt updates the star screen with the returned level and rate but
				// leaves the score and colours as they were.
				case 1:
					//播放烙星失败效果音效
					Control.audioManager.PlaySound("yx_ui_shibai_1",0,0);
					
					//扣除强化费用(无论烙星成功失败打星都会消耗)
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi,
						                                              -iCost,1,"装备打星消耗");				
						
					
					
					if (gui != null)
					{
						//烙星失败修改失败结果
						gui.UpdateHitStarsData(false,iPosition,iLevel,fRate);	
						//执行选中和去掉自动操作
						gui.CheckAutoHitStar(true);
					}
					break;
					
					
				case -1:
					errorStr = S._("装备烙星，操作失败！（错误码：-1）");	
					break;
				case -2:		
					errorStr = S._("装备烙星，服务器出错！（错误码：-2）");
					break;
				case -3:		
					errorStr = S._("提升角色等级，才能继续烙星！");
					break;
				case -4:		
					errorStr = S._("已烙至满星！");
					break;
				// Code -5 offers a store jump for a fixed item id unless a guide is running. The
				// tip is shown in both cases.
				case -5:		
					errorStr = S._("需求道具不足！");	
					//非引导状态下询问是否前往商城购买
					if (!Control.myGuideManager.IsGuiding)
					{
						JumpToStoreQuestion jumpQuestion = new JumpToStoreQuestion();
						jumpQuestion.SetJumpType(BusinessManager.EnumStoreType.DaoJu, 30100010);
						QuestionGUI questionGUI = new QuestionGUI(S._("是否前往商城购买？"), jumpQuestion, false,-1,true);
						Control.guiManager.OpenGUI(questionGUI);
					}
					break;
				case -6:		
					errorStr = S._("银币不足！");	
					Control.playerManager.HandleAddYinBi();
					break;
				case -7:		
					errorStr = S._("该部位未佩戴装备无法进行烙星!");	
					break;
				}
				
						
				//操作失败提示错误信息
				if (errorStr != null)
				{
					// Any error clears the package-refresh suppression set by the request and
					// stops auto-starring on the open screen.
					PackageManager.isNextPackChangeNotPost = false;
					
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
					
					//执行选中和去掉自动操作
					if (gui != null)
					{
						gui.CheckAutoHitStar(false);
					}
				}
				
			}
		}
	}
	
	/**
	 * 插入宝石请求
	 * */	
	public void InsertStones(bool isReq, int iPosition, int iHole, long guid, Message reMsg = null)
	{
		if (isReq)
		{
			// The request carries the slot position and hole as bytes, followed by the gem's
			// package guid.
			Message msg = new Message((short)1103);
			msg.PutByte((byte)iPosition);	
			msg.PutByte((byte)iHole);
			msg.PutLong(guid);
			msg.Send();
            Debuger.Log(string.Format("请求镶嵌宝石===装备部位={0}，镶嵌孔={1}，宝石guid={2}；",iPosition,iHole,guid));
			MessageHandler.EnableSendingStatus(11103);			
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				// The position, hole and gem guid are echoed back for every result and read before
				// the switch.
				short result = reMsg.GetShort();
                int retPos = reMsg.GetByte();
                int retHole = reMsg.GetByte();
                long retGuid = reMsg.GetLong();
				
                Debuger.Log(string.Format("镶嵌宝石result={0},装备部位={1}，镶嵌孔={2}，宝石guid={3}；", result, retPos, retHole, retGuid));
				
				FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
				
				EquipStrengthenGUI gui = null;
				
				if (fullGUI != null)
				{
					gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);		
				}
				
				switch(result)
				{
				case 0:
					
					//播放镶嵌宝石效果音效
					Control.audioManager.PlaySound("yx_ui_baoshixq",0,0);
					
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("宝石镶嵌成功！"),false));					
					
					// UpdateStonesData is called with true here for an insert, while the removal
					// handler passes false. Both calls pass only the position, not the hole. The
					// inserted gem is then removed from the package by guid with a count of 1.
					if (gui != null)
					{
						//镶嵌宝石成功修改对应孔数据
						gui.UpdateStonesData(true,retPos);						
						
					}

					//消除镶嵌的宝石
					Control.packageManager.DeleteOnePropsByGuid(retGuid, 1, 1);
					
					//重新初始化身上装备的评分
					this.CalCulateEquipTotalScore();
					//检查宝石镶嵌后身上是否有其他装备可以镶嵌
					this.CheckWitchCanDevelop();
					
					break;
				case -1:
					errorStr = S._("镶嵌宝石，操作失败！（错误码：-1）");	
					break;
				case -2:		
					errorStr = S._("镶嵌宝石，服务器出错！（错误码：-2）");
					break;
				case -3:		
					errorStr = S._("该孔已镶嵌宝石！");
					break;
				case -4:		
					errorStr = S._("同种颜色的宝石只能镶嵌1颗！");
					break;
				case -5:		
					errorStr = S._("角色等级不足，无法镶嵌该宝石！");
					break;
				}
				
				
				//操作失败提示错误信息
				if (errorStr != null)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
				}
				
			}
		}
	}
	
	/**
	 * 摘除宝石
	 * */
	public void StonesRemoved(bool isReq, int iPosition, int iHole, Message reMsg = null){
		
		if (isReq)
		{
			// The request carries the slot position and the hole, each as a byte.
			Message msg = new Message((short)1104);
			msg.PutByte((byte)iPosition);	
			msg.PutByte((byte)iHole);
			msg.Send();
            Debuger.Log(string.Format("请求摘除宝石===装备部位={0}，摘除孔={1}；", iPosition, iHole));
			MessageHandler.EnableSendingStatus(11104);			
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				short result = reMsg.GetShort();
                int retPos = reMsg.GetByte();
                int retHole = reMsg.GetByte();
                // The currency type byte is cast to EnumEconomicValue for the deduction and used
                // as an index into strEnumEconomicValue for the -4 tip, so both name whichever
                // currency the server reported.
                int moneyType = reMsg.GetByte();
                int costCount = reMsg.GetInt();
                Debuger.Log(string.Format("摘除宝石====result={0},装备部位={1}，摘除孔={2}，花费货币类型{3}，数量{4}；", result, retPos, retHole, moneyType, costCount));
				
				FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
				
				EquipStrengthenGUI gui = null;
				
				if (fullGUI != null)
				{
					gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);		
				}
				
				switch(result)
				{
				case 0:
					
					//播放摘除宝石效果音效
					Control.audioManager.PlaySound("yx_ui_baoshicc",0,0);
					
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,S._("宝石摘除成功！"),false));
					
					if (gui != null)
					{
						//摘除宝石成功修改对应孔数据
						gui.UpdateStonesData(false,retPos);
					}
					
					//扣除拆除费用
					PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)moneyType,
				                                              -costCount,1,"宝石摘除消耗");
					
					//重新初始化身上装备的评分
					this.CalCulateEquipTotalScore();
					//检查宝石拆除后身上是否有其他装备可以镶嵌
					this.CheckWitchCanDevelop();
					
					break;
				case -1:
					errorStr = S._("拆除宝石，操作失败！（错误码：-1）");	
					break;
				case -2:		
					errorStr = S._("拆除宝石，服务器出错！（错误码：-2）");
					break;
				case -3:		
					errorStr = S._("背包已满，无法摘除！");	
					break;
				case -4:		
					errorStr = string.Format(S._("{0}不足！"),EnumManager.strEnumEconomicValue[moneyType]);
					break;
				}
				
				
				//操作失败提示错误信息
				if (errorStr != null)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
				}
				
			}
		}
	}
	
	/**
	 * 宝石升级
	 * */
	public void StonesCompose( bool isReq, 
				               byte position,
		                       byte hole,
		                       long guid1, 
		                       long guid2, 
		                       long guid3,
		                       Message reMsg)
	{
		if (isReq)
		{
			// The request carries slot and hole bytes, then three gem guids. It also suppresses
			// the next package-refresh post, and only a failure clears that again.
			Message msg = new Message((short)1105);
			msg.PutByte(position);	
			msg.PutByte(hole);
			msg.PutLong(guid1);	
			msg.PutLong(guid2);
			msg.PutLong(guid3);
			msg.Send();
			
			MessageHandler.EnableSendingStatus(11105);
            Debuger.Log(string.Format("请求宝石升级===部位：{0}，孔：{1}，宝石{2}，宝石{3}，宝石{4}==",position,hole,guid1,guid2,guid3));
			
			//设置下次背包刷新项不再发送请求，当前宝石升级结果不影响背包
			//预防弹出合成时导致请求过多而出错
			PackageManager.isNextPackChangeNotPost = true;
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				// Only the result code is read up front. The slot, hole, diamond cost and new gem
				// data come only with result 0.
				short result = reMsg.GetShort();
				
				FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
				
				EquipStrengthenGUI gui = null;
				StonesComposeGUI composeGUI = null;
				
				if (fullGUI != null)
				{
					gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);
					composeGUI = (StonesComposeGUI)fullGUI.GetGUIByID((int)GUIEnum.StonesComposeGUI);
				}
				
				switch(result)
				{
				case 0:
					
					//播放宝石合成效果音效
					Control.audioManager.PlaySound("yx_ui_chenggonghc",0,0);
					
					//宝石升级成功才会返回装备部位、孔、和新合成宝石数据
					
					//部位
					byte iPosition = reMsg.GetByte();
					//孔
					byte iHole = reMsg.GetByte();
					//花费钻石
					int iCostDiamond = reMsg.GetInt();
					
					//宝石新数据
					long  stonesGuid = reMsg.GetLong();
					int iPropsId = reMsg.GetInt();
					int iStonesLevel= reMsg.GetShort();
					string strStonesName = reMsg.GetString();
					string strStonesIcon = reMsg.GetString();					
					string strStonesDes = reMsg.GetString();
					
					//装备重组
					if (iPosition > 0 && iHole > 0)
					{
						// The new gem is written only when the slot and hole fall inside the
						// existing arrays. For example, position 2 and hole 3 need
						// DressEquipDevelop of length at least 2 and that slot's gem array of
						// length at least 3.
						if (DressEquipDevelop != null && 
						    iPosition <= DressEquipDevelop.Length && 
						       DressEquipDevelop[iPosition-1] != null && 
						           DressEquipDevelop[iPosition-1].aStones != null && 
						               iHole <= DressEquipDevelop[iPosition-1].aStones.Length)
						{
							// The hole entry is replaced wholesale. Its texture is resolved from
							// the new icon name, and it gets a fresh attribute map read from the
							// reply.
							DressEquipDevelop[iPosition-1].aStones[iHole-1] = new Props.StonesAttr();
							DressEquipDevelop[iPosition-1].aStones[iHole-1].iHole = iHole;
							DressEquipDevelop[iPosition-1].aStones[iHole-1].iPropsId = iPropsId;
							DressEquipDevelop[iPosition-1].aStones[iHole-1].iPropsLevel = iStonesLevel;
							DressEquipDevelop[iPosition-1].aStones[iHole-1].strName = strStonesName;
							DressEquipDevelop[iPosition-1].aStones[iHole-1].strIcon = strStonesIcon;					
							DressEquipDevelop[iPosition-1].aStones[iHole-1].texIcon = Resource.GetIcon(strStonesIcon);						
							DressEquipDevelop[iPosition-1].aStones[iHole-1].strDes = strStonesDes;

							short iStonesAttrArrLen = reMsg.GetShort();
							DressEquipDevelop[iPosition-1].aStones[iHole-1].dicAttr = 
									new Dictionary<int, int>();

							for (int a=0; a<iStonesAttrArrLen; a++)
							{
								int iAttrType = reMsg.GetByte();
								int iAttrValue = reMsg.GetInt();
								
								DressEquipDevelop[iPosition-1].aStones[iHole-1].dicAttr.Add(iAttrType, iAttrValue);
							}
						}
						
						//重新初始化身上装备的评分
						this.CalCulateEquipTotalScore();
						//检查宝石升级后身上是否有其他可以进行宝石升级的装备
						this.CheckWitchCanDevelop();
						//设置界面孔数据，底部的亮起
						if (gui != null)
						{
							gui.FoundRemoveStoneBase(iStonesLevel);
						}
						
					}
					
					//如果是从合成对话框合成的，则会通知对话框刷新数据
					if (composeGUI != null)
					{
						//新合成的道具(宝石)，通知对话框可以刷新了
						Props tempPS = new Props();
						// The compose dialog receives a temporary Props built from the reply, with
						// the gem guid as id and the icon name as picture name. The slot and hole
						// are passed along even when they are zero.
						tempPS.id = stonesGuid;
						tempPS.iPropsId = iPropsId;
						tempPS.iPropsLevel = iStonesLevel;
						tempPS.strName = strStonesName;
						tempPS.strPictureName = strStonesIcon;
						tempPS.strDes = strStonesDes;
						composeGUI.ComposeSuccess(tempPS,iPosition,iHole);
					}
					
					// Diamonds are charged only for a positive cost, so a zero-cost upgrade leaves
					// the balance untouched.
					if (iCostDiamond > 0)
					{
						//改变玩家钻石数量
						PlayerManager.player.AddOrReduceEconomicValue(
							EnumManager.EnumEconomicValue.Diamond,
						 -iCostDiamond, 1,"宝石升级消耗");
					}
					
					break;					
				case -1:
					errorStr = S._("宝石升级，操作失败！（错误码：-1）");	
					break;
				case -2:
					errorStr = S._("宝石升级，服务器出错！（错误码：-2）");
					break;
				case -3:
					errorStr = S._("同等级宝石才能进行升级！");
					break;
				case -4:
					errorStr = S._("背包已满，无法升级！");
					break;
				case -5:
					errorStr = S._("宝石已到最高等级！");
					break;
				case -6:
					errorStr = S._("角色等级不足，无法升级！");
					break;
				// Code -7 sets no tip text and hands over to the diamond-shortage handler instead.
				// The check below still treats it as a failure.
				case -7:
					Control.playerManager.HandleDiamondNotEnough();
					break;
				}
				
				
				// Failures, including -7, clear the package-refresh suppression and stop the
				// compose dialog's animation. The red tip appears only when there is text to show.
				if (errorStr != null || result == -7)
				{
					PackageManager.isNextPackChangeNotPost = false;
					
					//如果是合成失败则让合成对话框停止合成动画(让用户手动放开激活进度块)
					if (composeGUI != null)
					{
						composeGUI.ComposeFailed();
					}	
					
					if (errorStr != null)
					{
						//操作失败提示错误信息
						Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
					}
				
				}
				
			}
		}
	}
	

	//装备聚灵
	public void EquipJuLing(bool isReq, int position, Message reMsg = null)
	{
		if (isReq)
		{	//部位
			// The request carries only the slot position byte.
			Message msg = new Message((short)1108);
			msg.PutByte((byte)position);	
			msg.Send();
			MessageHandler.EnableSendingStatus(11108);
            Debuger.Log(string.Format("请求为身着装备部位{0}聚灵======", position));
			
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				short result = reMsg.GetShort();
                Debuger.Log(string.Format("装备聚灵====result={0}；", result));
				
				FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
				
				EquipStrengthenGUI gui = null;

				if (fullGUI != null)
				{
					gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);		
				}
				
				switch(result)
				{
				// The success reply order is: slot byte, gold cost int, attribute type byte,
				// quality byte, level short and value int, followed by the new gathering count and
				// the next gold cost as ints.
				case 0:
					//部位
					byte iPosition = reMsg.GetByte();
					//花费金币
					int iCostJinBi= reMsg.GetInt();	
					
					//属性类型
					int iEnableFengLingLockType = reMsg.GetByte();
					//属性品质
					int imarkQuality = reMsg.GetByte();
					//属性等级
					int imarkLevel = reMsg.GetShort();
					//属性值
					int imarkValue = reMsg.GetInt();	
					//聚灵次数
					iJuLingCiShu = reMsg.GetInt();
					// The gathering count and cost overwrite the statics set at login, so the next
					// request is shown with the server's latest numbers.
					iJuLingJinBi = reMsg.GetInt();
					
					//播放聚灵效果音效
					if (imarkQuality == EnumManager.iEnumQuality[5] )
					{
						// Qualities equal to iEnumQuality[5] and iEnumQuality[4] get their own
						// sounds; any other quality plays the common success sound.
						Control.audioManager.PlaySound("yx_ui_jingxi1",0,0);
					}
					else if (imarkQuality == EnumManager.iEnumQuality[4])
					{
						Control.audioManager.PlaySound("yx_ui_jingxi2",0,0);
					}
					else
					{
						Control.audioManager.PlaySound("yx_ui_chenggong_1",0,0);
					}
					
					
					//扣除金币
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JinBi,
					                                              -iCostJinBi,1,"聚灵消耗");	
					
					// Sealing slot 0 receives the freshly gathered attribute and is replaced with
					// a new FengLingAttr. Fields the reply does not carry, such as
					// iOpenHoleNeedLevel and iMaxLevel, are left as a new FengLingAttr holds them.
					// The position must be 1..8 for the index to be valid.
					if (DressEquipDevelop != null && DressEquipDevelop[iPosition-1] != null
					    && DressEquipDevelop[iPosition-1].aFengLingAttr != null)
					{	//数据更变，程序重组
						DressEquipDevelop[iPosition-1].aFengLingAttr[0] = new Props.FengLingAttr();
						DressEquipDevelop[iPosition-1].aFengLingAttr[0].iHole = 0;
						DressEquipDevelop[iPosition-1].aFengLingAttr[0].iType= iEnableFengLingLockType;
						DressEquipDevelop[iPosition-1].aFengLingAttr[0].iValue = imarkValue;
						DressEquipDevelop[iPosition-1].aFengLingAttr[0].iQuality= imarkQuality;
						DressEquipDevelop[iPosition-1].aFengLingAttr[0].iLevel = imarkLevel;	
					}
					
					
					if (gui != null)
					{
						//聚灵成功刷新界面
						//设置UI上装备灵气效果框
						//设置id
						gui.SetTargetEquip(DressEquip[iPosition-1],-1);
						// A first argument of 0 selects gathering, and the refining handler passes
						// 1. The third argument passes the rolled quality on success and 0 on
						// failure.
						gui.CheckAutoJuLing(0,true,imarkQuality);
					}
					
					//检查处理一次养成数据
					this.CheckWitchCanDevelop();

					
					break;					
				case -1:
					errorStr = S._("装备聚灵，操作失败！（错误码：-1）");	
					break;
				case -2:
					errorStr = S._("装备聚灵，服务器出错！（错误码：-2）");
					break;
				case -3:
					errorStr = S._("金币不足！");	
					Control.playerManager.HandleAddJinBi();
					break;
				// Code -4 is reported while a gathered attribute is still waiting to be refined.
				case -4:
					errorStr = S._("已存在一条属性，请先提炼！");
					break;
				case -5:
					errorStr = S._("今日聚灵次数已用完！");
					break;
					
					
				}
				
				
				if (errorStr != null)
				{
					//操作失败提示错误信息
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
					
					//操作失败设置对应checkbox不可用
					if (gui != null)
					{
						gui.CheckAutoJuLing(0,false,0);
					}
				}
				
			}
		}
	}
	
	//装备灵气提炼
	public void EquipLingQiTiLian(bool isReq, int position, Message reMsg = null)
	{
		if (isReq)
		{	//部位
			// The request carries the slot position byte; it refines the attribute held in sealing
			// slot 0 of that slot.
			Message msg = new Message((short)1109);
			msg.PutByte((byte)position);	
			msg.Send();
			MessageHandler.EnableSendingStatus(11109);
            Debuger.Log(string.Format("请求提炼装备部位{0}刚召唤出来的灵气======", position));
			
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				short result = reMsg.GetShort();
                Debuger.Log(string.Format("提炼灵气====result={0}；", result));
				
				FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
				
				EquipStrengthenGUI gui = null;

				if (fullGUI != null)
				{
					gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);		
				}
				                 
				switch(result)
				{
				// On success the returned spirit amount is credited as a positive value, and slot
				// 0 is emptied by replacing it with a new FengLingAttr whose hole is 0.
				case 0:
					//部位
					byte iPosition = reMsg.GetByte();
					//灵气
					int iLingQi= reMsg.GetInt();
					
					//增加玩家灵气
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.LingQi,
					                                              iLingQi,1,"提炼获得灵气");	
					
					if (DressEquipDevelop != null && DressEquipDevelop[iPosition-1] != null
					    && DressEquipDevelop[iPosition-1].aFengLingAttr != null)
					{	//数据更变，程序重组
						DressEquipDevelop[iPosition-1].aFengLingAttr[0] = new Props.FengLingAttr();
						DressEquipDevelop[iPosition-1].aFengLingAttr[0].iHole = 0;
					}
					
					if (gui != null)
					{
						//聚灵成功刷新界面
						gui.SetTargetEquip(DressEquip[iPosition-1],-1);					
						gui.CheckAutoJuLing(1,true,0);
						
					}
					
					//检查处理一次养成数据
					this.CheckWitchCanDevelop();
					
					break;					
				case -1:
					errorStr = S._("提炼灵气，操作失败！（错误码：-1）");	
					break;
				case -2:
					errorStr = S._("提炼灵气，服务器出错！（错误码：-2）");
					break;
				case -3:
					errorStr = S._("该装备无属性可被提炼成灵气！");
					break;
				case -4:
					errorStr = S._("您拥有的灵气值已达上限！");
					break;					
				}

				if (errorStr != null)
				{
					//操作失败提示错误信息
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
					
					//操作失败设置对应checkbox不可用
					if (gui != null)
					{
						gui.CheckAutoJuLing(1,false,0);
					}
				}
				
			}
		}
	}
	
	//装备封灵
	public void EquipFengLing(bool isReq, int position, int iHole, Message reMsg = null)
	{
		if (isReq)
		{	//部位
			// The request carries the slot position and the target sealing hole, both as bytes.
			Message msg = new Message((short)1110);
			msg.PutByte((byte)position);
			msg.PutByte((byte)iHole);
			msg.Send();
			MessageHandler.EnableSendingStatus(11110);
            Debuger.Log(string.Format("请求对装备部位{0}的孔{1}进行封灵===========", position, iHole));
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				short result = reMsg.GetShort();
                Debuger.Log(string.Format("装备封灵====result={0}；", result));
				
				FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
				
				EquipStrengthenGUI gui = null;

				if (fullGUI != null)
				{
					gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);		
				}
				
				switch(result)
				{
				// The success reply order is: slot, spirit amount, hole, level, type, value,
				// quality. The spirit amount is credited exactly as read.
				case 0:
					//播放封灵成功音效
					Control.audioManager.PlaySound("yx_ui_chenggong_1",0,0);
					
					//部位
					byte iPosition = reMsg.GetByte();
					//灵气
					int iLingQi= reMsg.GetInt();	
					//封灵孔
					byte iFengLingHole = reMsg.GetByte();
					//封灵等级
					int iFengLingLevel = reMsg.GetShort();
					//属性类型
					int iFengLingType = reMsg.GetByte();
					//属性值
					int iFengLingValue = reMsg.GetInt();
					//属性品质
					int iFengLingQuality = reMsg.GetByte();
					
					//更新灵气值
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.LingQi,
					                                              iLingQi,1,"封灵获得灵气");
					
					if (DressEquipDevelop != null && DressEquipDevelop[iPosition-1] != null
					    && DressEquipDevelop[iPosition-1].aFengLingAttr != null)
					{	//数据更变，程序重组
						// The target hole is indexed by the hole byte directly, 0-based as at
						// login, and updated field by field, so its open level and max level are
						// kept. Slot 0, which holds the gathered attribute, is then emptied.
						DressEquipDevelop[iPosition-1].aFengLingAttr[iFengLingHole].iLevel = iFengLingLevel;
						DressEquipDevelop[iPosition-1].aFengLingAttr[iFengLingHole].iType = iFengLingType;
						DressEquipDevelop[iPosition-1].aFengLingAttr[iFengLingHole].iValue = iFengLingValue;
						DressEquipDevelop[iPosition-1].aFengLingAttr[iFengLingHole].iQuality = iFengLingQuality;
						
						//释放掉中间的属性值
						DressEquipDevelop[iPosition-1].aFengLingAttr[0] = new Props.FengLingAttr();
						DressEquipDevelop[iPosition-1].aFengLingAttr[0].iHole = 0;
					}
					
					if (gui != null)
					{
						//封灵成功刷新界面
						gui.SetTargetEquip(DressEquip[iPosition-1],-1);
					}
					
					//重新初始化身上装备的评分
					this.CalCulateEquipTotalScore();
					//检查处理一次养成数据
					this.CheckWitchCanDevelop();
					
					break;					
				case -1:
					errorStr = S._("装备封灵，操作失败！（错误码：-1）");	
					break;
				case -2:
					errorStr = S._("装备封灵，服务器出错！（错误码：-2）");
					break;
				case -3:
					errorStr = S._("该孔不可封灵！");
					break;
				case -4:
					errorStr = S._("已存在相同属性！");
					break;					
				}
				
				if (errorStr != null)
				{
					//操作失败提示错误信息
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
				}
				
			}
		}
	}
	
	//提升装备灵性属性
	public void LevelUpLingXing(bool isReq, int position, int iHole, Message reMsg = null)
	{
		if (isReq)
		{	//部位
			// The request carries the slot position and the sealing hole, both as bytes.
			Message msg = new Message((short)1111);
			msg.PutByte((byte)position);
			msg.PutByte((byte)iHole);
			msg.Send();
			MessageHandler.EnableSendingStatus(11111);
            Debuger.Log(string.Format("请求提升装备部位{0}，孔{1}的灵性等级===========", position, iHole));
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				short result = reMsg.GetShort();
                Debuger.Log(string.Format("提升封灵属性等级====result={0}；", result));
				
				FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
				
				EquipStrengthenGUI gui = null;

				if (fullGUI != null)
				{
					gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);	
				}
				
				switch(result)
				{
				// The success reply order is: slot, hole, new level, new value, spirit cost. The
				// cost is deducted, and only the hole's value and level change.
				case 0:
					
					//部位
					byte iPosition = reMsg.GetByte();
					//封灵孔
					byte iFengLingHole = reMsg.GetByte();
					//封灵等级
					int iFengLingLevel = reMsg.GetShort();
					//属性值
					int iFengLingValue = reMsg.GetInt();
					
					//升级所需灵气
					int iLingQi = reMsg.GetInt();
					
					//更新灵气值
					PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.LingQi,
					                                              -iLingQi,1,"升级消耗灵气");
					
					if (DressEquipDevelop != null && DressEquipDevelop[iPosition-1] != null
					    && DressEquipDevelop[iPosition-1].aFengLingAttr != null)
					{	//数据更变，程序重组						
						DressEquipDevelop[iPosition-1].aFengLingAttr[iFengLingHole].iValue = iFengLingValue;					
						DressEquipDevelop[iPosition-1].aFengLingAttr[iFengLingHole].iLevel = iFengLingLevel;
						
					}
					
					if (gui != null)
					{
						//升级成功刷新界面
						gui.SetTargetEquip(DressEquip[iPosition-1],-1);
					}
					
					//重新初始化身上装备的评分
					this.CalCulateEquipTotalScore();
					//检查处理一次养成数据
					this.CheckWitchCanDevelop();
					
					break;					
				case -1:
					errorStr = S._("提升封灵属性等级，操作失败！（错误码：-1）");	
					break;
				case -2:
					errorStr = S._("提升封灵属性等级，服务器出错！（错误码：-2）");
					break;
				case -3:
					errorStr = S._("灵气不足！");
					break;
				case -4:
					errorStr = S._("角色等级不足，无法继续升级！");
					break;
				case -5:
					errorStr = S._("该条属性已升至满级！");
					break;					
				}
				
				
				if (errorStr != null)
				{
					//操作失败提示错误信息
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
				}
				
			}
		}
	}
	
	//修复道具合成	
	public void FixPropsCompose(bool isReq, int iBianHao, Message reMsg = null)
	{
		if (isReq)
		{	//合成编号
			// The request carries the recipe number from the compose table as an int.
			Message msg = new Message((short)1106);
			msg.PutInt(iBianHao);	
			msg.Send();
			MessageHandler.EnableSendingStatus(11106);
            Debuger.Log(string.Format("请求合成补天符，合成编号{0}===========", iBianHao));
			
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				// The recipe id, currency type and cost are read for every result. The cost is
				// charged only on success and only when positive, and the type names the currency
				// in the -4 tip.
				short result = reMsg.GetShort();
                int retID = reMsg.GetInt();
                byte moneyType = reMsg.GetByte();
                int costCount = reMsg.GetInt();
                Debuger.Log(string.Format("合成补天符==result={0},编号{1}，花费类型{2}，花费数量{3}；", result, retID, moneyType, costCount));
				
				switch(result)
				{
				case 0:
					
					//扣除货币
					if (costCount > 0)
					{
						PlayerManager.player.AddOrReduceEconomicValue(
							(EnumManager.EnumEconomicValue)moneyType,
					                                              -costCount, 1, "合成补天符消耗");	
					}
					
					break;					
				case -1:
					errorStr = S._("合成道具，操作失败！（错误码：-1）");	
					break;
				case -2:
					errorStr = S._("合成道具，服务器出错！（错误码：-2）");
					break;
				case -3:
					errorStr = S._("材料不足！");	
					break;
				case -4:
					errorStr = string.Format(S._("{0}不足！"),EnumManager.strEnumEconomicValue[moneyType]);
					break;
				case -5:
					errorStr = S._("合成配方不存在！");
					break;
					
				}
				
				
				if (errorStr != null)
				{               
					//操作失败提示错误信息
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
				}
				
			}
		}
	}
	
	
	/// <summary>
	/// 修复耐久请求
    /// </summary>
	/// <param name="isReq"></param>
	/// <param name="position"></param>
	/// <param name="fixCount"></param>
	/// <param name="reMsg"></param>
	public void FixEquip(bool isReq, int position, int fixCount, Message reMsg = null)
	{
		if (isReq)
		{
			// The request carries the slot position and the repair count as bytes. The casts keep
			// only the low eight bits, so a count of 256 would be sent as 0.
			Message msg = new Message((short)1112);
			msg.PutByte((byte)position);	
			msg.PutByte((byte)fixCount);
			msg.Send();
			MessageHandler.EnableSendingStatus(11112);
            Debuger.Log(string.Format("请求耐久度修复，修复部位：{0}，次数{1}=========", position, fixCount));
			
		}
		else
		{
			//返回返回
			if (reMsg != null)
			{
				string errorStr = null;
				
				short result = reMsg.GetShort();
                Debuger.Log(string.Format("装备修复====result={0}", result));
				
				switch(result)
				{
				// Only the durability of the repaired slot is set here. The score is then
				// recomputed, because slots with durability 0 or below add nothing to the total.
				case 0:
					byte iPosition = reMsg.GetByte();
					byte iFixCount = reMsg.GetByte();
					short iCurNaijiu = reMsg.GetShort();
                    Debuger.Log(string.Format("修复部位{0}，次数{1},新耐久{2}", iPosition, iFixCount, iCurNaijiu));
					//服务器会通过同步协议返回每个部位最新的耐久
					//这里不要判断和操作部位接的道具数量
					if (DressEquip != null && DressEquip[iPosition-1] != null)
					{  
						DressEquip[iPosition-1].iCurNaiJiu = iCurNaijiu;
					}
					//重新初始化身上装备的评分
					this.CalCulateEquipTotalScore();
					break;
				case -1:
					errorStr = S._("修复装备，操作失败！（错误码：-1）");	
					break;
				case -2:
					errorStr = S._("修复装备，服务器出错！（错误码：-2）");
					break;
				case -3:
					errorStr = S._("道具不足！");	
					break;
				case -4:
					errorStr = S._("该装备无需修复！");	
					break;
				case -5:
					errorStr = S._("该部位未穿装备！");	
					break;
				}
				
				
				if (errorStr != null)
				{
					//操作失败提示错误信息
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
				}
				
			}
		}
	}
	
	//耐久度改变后同步数据
	//包括身着装备减少的耐久度
	//成长区属性修复扣除的道具
	public void SyncNaiJiu(bool isReq, Message reMsg)
	{	
		// Handles a durability update pushed by the server. On success it reads a count followed
		// by that many pairs of slot byte and durability short.
		if (reMsg != null)
		{
			string errorStr = null;
			
			short result = reMsg.GetShort();	
            Debuger.Log(string.Format("收到耐久同步协议====result={0}；", result));
			
			switch(result)
			{
			case 0:
				short iCountArr = reMsg.GetShort();
				// The durability of each listed slot is overwritten in place, and unlisted slots
				// keep their value. The score is recomputed once after the loop, not per slot.
				for (int i=0; i<iCountArr; i++)
				{
					byte iPosition = reMsg.GetByte();
					short iCurNaijiu = reMsg.GetShort();
					
					//等于-1时不能修复。
					if (DressEquip != null && DressEquip[iPosition-1] != null)
					{
						DressEquip[iPosition-1].iCurNaiJiu = iCurNaijiu;						
					}
				}
				//重新初始化身上装备的评分
				this.CalCulateEquipTotalScore();
				break;
			case -1:
				errorStr = S._("装备耐久度同步，操作失败！（错误码：-1）");	
				break;
			case -2:
				errorStr = S._("装备耐久度同步，服务器出错！（错误码：-2）");
				break;
			}
			
			
			if (errorStr != null)
			{
				//操作失败提示错误信息
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f,errorStr,CommonText.textColors[(int)EnumColor.Red],false));
			}
			
		}
	}
	
	//==============本地文件表相关=====================================================
	//初始化耐久修复相关数据
	public void InitEquipFixLocalData(bool isInit)
	{
		// With isInit true, both tables are loaded once; if either list already has entries, the
		// method returns without reloading anything. With isInit false, their icons are freed and
		// both lists are dropped.
		if (isInit)
		{
			//如果道具合成和道具修复费用表已经赋值过，则不再操作，因为两个表同时读取
			if (listFixComposeData != null && listFixComposeData.Count > 0)
			{
				return;
			}
			
			if (listFixEquipData != null && listFixEquipData.Count > 0 )
			{
				return;
			}
			
			// Both lists are created before reading, so a missing file leaves an empty list and
			// the next call tries to load again.
			listFixEquipData = new List<FixEquipData>();
			listFixComposeData = new List<FixComposeData>();
			
			//道具合成信息表
			
			//size
			//编号
			//合成所需道具id1
			//合成所需道具数量1
			//
			//合成所需道具id2
			//合成所需道具数量2
			//
			//合成时货币类型
			//合成时货币数量
			//合成得到道具id
			//合成得到道具数量
			//
			//旧图标：道具id，显示道具数量如：金创药50
			//新图标：字段10为道具类型，字段11为道具个数
			//0x000A+280+（4+4+50+50+4+50+1+4+4+4+50）*50
			FileIO portfolioIO = Resource.ReadTable("ti_naijiu_hecheng.dat");
			
			if (portfolioIO != null)
			{
				int dataNumber = portfolioIO.GetShort();
				Debuger.Log("InitEquipFixLocalData【合成信息表】 = " + dataNumber);
				for (int i=0; i<dataNumber; i++)
				{
					
					// Each record is read in this order: recipe number, first item id, its need
					// and icon name, second item id, its need and icon name, currency type byte,
					// currency amount, result item id, result count and result icon name. Each
					// icon is resolved as soon as its name is read.
					FixComposeData fixCompData = new FixComposeData();			
					fixCompData.iBianHao = portfolioIO.GetInt();					
					fixCompData.iFirstPropsID = portfolioIO.GetInt();       //需求道具1.ID
					fixCompData.iFirstPropsNeed = portfolioIO.GetInt();     //需求道具1.count
					fixCompData.strFirstIcon = portfolioIO.GetString();     //需求道具1图标名
					fixCompData.texFirstIcon = Resource.GetIcon(fixCompData.strFirstIcon);//需求道具1.ID对应的ICON
					
					fixCompData.iSecondPropsID = portfolioIO.GetInt();      //需求道具2.ID
					fixCompData.iSecondPropsNeed = portfolioIO.GetInt();		//需求道具2.count
					fixCompData.strSecondIcon = portfolioIO.GetString();		
					fixCompData.texSecondIcon = Resource.GetIcon(fixCompData.strSecondIcon);							
					
					fixCompData.iCostMoneyType = portfolioIO.GetByte();   //货币类型
					fixCompData.iCostMoneyCount = portfolioIO.GetInt();	 //货币数量

			
					fixCompData.iComposePropsID = portfolioIO.GetInt();    //合成的道具ID
					fixCompData.iComposePropsCount = portfolioIO.GetInt(); //合成道具数量
					//0.5.4版本更新
					fixCompData.strComposeIcon = portfolioIO.GetString();     //合成道具图标名
					fixCompData.texComposeIcon = Resource.GetIcon(fixCompData.strComposeIcon);//合成道具.ID对应的ICON
					
					listFixComposeData.Add(fixCompData);
				}
				// The file is closed before the held-item count below, which needs only the now
				// complete compose list.
				portfolioIO.Close();
			}
			
			//首先计算持有道具数量
			this.CalculateComposePropsCount();
			
			//修理参数表
			
			//size
			//编号
			//所需道具
			//道具数量
			//消耗耐久度
			//修复成功率30
			//0x000A+280+（4+4+50+4+50+1+4+4）*50
			FileIO portfolioIO1 = Resource.ReadTable("ti_naijiu.dat");
			
			if (portfolioIO1 != null)
			{
				int dataNumber = portfolioIO1.GetShort();
				Debuger.Log("InitEquipFixLocalData【修理参数表】 = " + dataNumber);
				for (int i=0; i<dataNumber; i++)
				{
					
					// Each repair record is read in this order: number, quality byte, level short,
					// durability lost, repair item id, item count, icon name, success rate.
					// iHaveCount and iPerAddNaijiu are not read from the file.
					FixEquipData fixData = new FixEquipData();
					
					fixData.iBianHao = portfolioIO1.GetInt();
					
					fixData.iQuality = portfolioIO1.GetByte();
					fixData.iLevel = portfolioIO1.GetShort();
					
					fixData.iLoseNaiJiu = portfolioIO1.GetInt();
									
					fixData.iFixPropsID = portfolioIO1.GetInt();
					fixData.iNeedCount = portfolioIO1.GetInt();				
					fixData.strIcon = portfolioIO1.GetString();
					fixData.texIcon = Resource.GetIcon(fixData.strIcon);
					
					fixData.fFixRate = portfolioIO1.GetFloat();										
					
					listFixEquipData.Add(fixData);				
					
				}
				portfolioIO1.Close();
			}
			
				// If the strengthen screen is already open, it rebuilds its repair cost display
				// from the freshly loaded tables.
				FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIEnum.FullSrceenGUI);
			
				EquipStrengthenGUI gui = null;
			
				if (fullGUI != null)
				{
					gui = (EquipStrengthenGUI)fullGUI.GetGUIByID((int)GUIEnum.EquipStrengthenGUI);
					
					if (gui != null)
					{
						//界面数据更新
						gui.FoundFixEquipCostBase();
					}
					
				}
			
		}
		else
		{
			//释放文件资源
			if (listFixEquipData != null && listFixEquipData.Count > 0 )
			{
				// Repair entries without a loaded texture are skipped. Compose entries free all
				// three icons by name regardless of their texture state.
				for (int j=0; j<listFixEquipData.Count; j++)
				{
					if (listFixEquipData[j] == null || listFixEquipData[j].texIcon == null)
					{
						continue;
					}
					
					//图标资源，针对表场景已经释放存储游戏场景切换的图标资源
					//释放与表相关的icon
					Resource.FreeIcon(listFixEquipData[j].strIcon);
					//客户端手动释放插入ICON
					listFixEquipData[j].texIcon = null;
				}
				
				// The lists are cleared and set to null, so the next init call sees them empty and
				// reloads.
				listFixEquipData.Clear();
				listFixEquipData = null;
			}
			
			if (listFixComposeData != null && listFixComposeData.Count > 0 )
			{
				for (int j=0; j<listFixComposeData.Count; j++)
				{
					if (listFixComposeData[j] == null)
					{
						continue;
					}
					
					//图标资源，针对表场景已经释放存储游戏场景切换的图标资源
					Resource.FreeIcon(listFixComposeData[j].strFirstIcon);
					listFixComposeData[j].texFirstIcon = null;
					//客户端手动释放插入ICON
					Resource.FreeIcon(listFixComposeData[j].strSecondIcon);
					listFixComposeData[j].texSecondIcon = null;
					//0.5.4版本添加的合成出来的道具ICON
					Resource.FreeIcon(listFixComposeData[j].strComposeIcon);
					listFixComposeData[j].texComposeIcon = null;
				}
				
				listFixComposeData.Clear();
				listFixComposeData = null;
			}
			
			curFixCostData = null;
		}
	}
	
	//首先计算持有道具数量
	public void CalculateComposePropsCount()
	{
		// Refreshes the held counts for both inputs of every recipe, and for the selected repair
		// item, through GetPropsMoneyCountByID with a second argument of 1. An empty compose list
		// returns early, which also skips the selected repair item.
		if (listFixComposeData == null || listFixComposeData.Count <= 0)
		{
			return;
		}
		for (int k=0; k<listFixComposeData.Count; k++)
		{
			if (listFixComposeData[k] == null)
			{
				continue;
			}
			listFixComposeData[k].iFirstPropsHave = Control.packageManager.GetPropsMoneyCountByID(
				listFixComposeData[k].iFirstPropsID,1);
			listFixComposeData[k].iSecondPropsHave = Control.packageManager.GetPropsMoneyCountByID(
				listFixComposeData[k].iSecondPropsID,1);
		}
		
		//计算当前修复栏中玩家持有数
		if (curFixCostData != null && curFixCostData.iFixPropsID > 0)
		{
			curFixCostData.iHaveCount = Control.packageManager.GetPropsMoneyCountByID(
				curFixCostData.iFixPropsID,1);
		}
	}
	
	//==============逻辑方法=========================================================
	
	//解析部位装备数据
	private Props ReadDressEquipFromMsg(Message ms)
	{
		// Reads one worn-item record in fixed wire order and returns a new Props with package slot
		// -1 and a stack of 1. The caller places it by the iPosition read here.
		Props ps = new Props();
		ps.iWeiZhi = -1;
		ps.id = ms.GetLong();
		//guid,resid
		ps.iPropsId = ms.GetInt();
		ps.strName = ms.GetString();
		ps.iQuality = ms.GetByte();
		
		ps.strPictureName = ms.GetString();
		//装备模型
		ps.strModel = ms.GetString();
		ps.strDes = ms.GetString();
		ps.iBigType = ms.GetShort();
		ps.iSecondType = ms.GetShort();
		ps.iThirdType = ms.GetShort();
		ps.iPosition = ms.GetShort();
		ps.iPropsLevel = ms.GetShort();		
		
		ps.iCurExp = ms.GetInt();

		//如果是非法值则默认为最大值一样
		ps.iUpdateExp = ms.GetInt();
		// A non-positive upgrade experience is replaced by the current experience; current 40 with
		// upgrade 0 becomes 40/40.
		if (ps.iUpdateExp <= 0)
		{
			ps.iUpdateExp = ps.iCurExp;
		}	
		
		ps.iCurNaiJiu = ms.GetShort();
		ps.iMaxNaiJiu = ms.GetShort();
		ps.iPlayerLevel = ms.GetShort();

		short iProArrLen = ms.GetShort();
		// Profession names are joined, each followed by a space, so two types give "A B ". With a
		// count of 0 or less, the array and the names stay as a new Props has them.
		if (iProArrLen >0)
		{
			ps.aProfessionTypes = new int[iProArrLen];
			ps.strProfessionNames = string.Empty;
			for (int i=0; i<iProArrLen; i++)
			{
				int iTypeInt = ms.GetInt();
				ps.aProfessionTypes[i] = iTypeInt;
				
				ps.strProfessionNames = ps.strProfessionNames + 
					EnumManager.strEnumProfessor[iTypeInt] + " ";
			}
		}
		
		//套装id有可能不会是是-1
		ps.iSuitID = ms.GetInt();
		int iBingDingInt = ms.GetByte();
		ps.iBinDing = (EnumManager.EnumBinDing)iBingDingInt;
        
		ps.iCurStack = 1;
		ps.iMaxStack = 1;					
		ps.iYinBi = ms.GetInt();				
		ps.iJinBi = ms.GetInt();
		
		short iBaseArrLen = ms.GetShort();
		for (int i=0; i<iBaseArrLen; i++)
		{
			int iTypeInt = ms.GetByte();
			int iValInt = ms.GetInt();
			ps.SetBaseAttr(iTypeInt, iValInt);
		}	
		
		ps.iLimitTime = ms.GetInt();
		// A positive time limit registers a countdown event with the event timer, tagged with this
		// item's guid. Zero or a negative value registers nothing.
		if (ps.iLimitTime > 0)
		{
			ps.limitTimeEvent = new PropsLimitTimeEvent(ps.iLimitTime, true);
			ps.limitTimeEvent.SetPropsGuid(ps.id);
			Control.eventTimerManager.Add(ps.limitTimeEvent);
		}
		
		ps.isCanBeUse = true;
		
		return ps;
	}

	#region 装备评分相关方法
	//1、装备评分固定数据初始化
	public void InitEquipScoreFactor()
	{
		// The factor map is recreated on every call. Each record is a type byte, a factor float
		// and a description string that is read and discarded. A repeated type in the file makes
		// Dictionary.Add throw.
		dicEquipScoreFactor = new Dictionary<int, float>();
		
		//装备属性分数系数表
		
		//size
		//属性类型
		//属性系数
		//属性描述
		FileIO io = Resource.ReadTable("ti_shuxing_xishu.dat");
		
		if (io != null)
		{
			int dataNumber = io.GetShort();
			Debuger.Log("InitEquipScoreFactor【装备评分系数表】 = " + dataNumber);
			for (int i=0; i<dataNumber; i++)
			{
				//属性类型
				byte iType = io.GetByte();	
				float fFactor = io.GetFloat();
				string strMarkDesc = io.GetString();

				
				dicEquipScoreFactor.Add((int)iType,fFactor);
			}
			io.Close();
		}
	}
	
	//2、计算身着装备单个属性评分
	/// <summary>
	/// 计算身着装备单个属性评分
	/// </summary>
	/// <param name="iType">装备属性类型</param>
	/// <param name="iValue">装备属性当前值</param>
	/// <returns>返回属性评分</returns>
	public int CalCulateAttrScore(int iType, int iValue)
	{
		// Factors are loaded through the shared manager on first use. If the map is still empty
		// afterwards, every type fails the key check and scores 0.
		if (dicEquipScoreFactor == null || dicEquipScoreFactor.Count <= 0)
		{
			//如果属性分数系数没赋值先做初始化
			Control.equipmentManager.InitEquipScoreFactor();			
		}
		
		//属性类型异常，比如属性类型是封灵到29的一些类型但是屏蔽使用了
		if (!dicEquipScoreFactor.ContainsKey(iType))
		{
			return 0;
		}

		float fRate = dicEquipScoreFactor[iType];
		float fValue = (float)iValue;
		
		// The listed types score floor(value × factor): value 150 with factor 1.5 gives 225, and
		// value 7 with factor 0.3 gives 2. Types outside the switch, such as 1, 2 or 12, score 0
		// even when the map has a factor for them.
		switch(iType)
		{
			//基础装备属性(属性值向下取整)
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 13:
				return (int)(Mathf.Floor(fValue * fRate));
			
			
			//烙星增加属性《百分比的直接微调系数》(属性值向下取整)
			case 14:
			case 16:
				return (int)(Mathf.Floor(fValue * fRate));
			
			//灵气属性(属性值向下取整)
			case 15:
			case 17:
			case 18:
			case 19:
			case 20:
				return (int)(Mathf.Floor(fValue * fRate));
			
            case 31: //特殊属性
                return (int)(Mathf.Floor(fValue * fRate));
			default:
				return 0;
		}
	}
	
	//3、计算所有身着装备总评分并更新数据，用于UI刷新时求解
	///如果所有身着装备为某一套装可额外加该套装的套装评分
	public void CalCulateEquipTotalScore()
	{
		//重置各身着装备的各部位评分
		if (DressEquip == null || DressEquip.Length <= 0)
		{
			return;
		}
		// Every slot first recomputes its own attributes and score, empty placeholders included.
		for (int i=0; i<DressEquip.Length; i++)
		{			
			//计算对应部位的装备评分
			DressEquip[i].CalCulateTotalAttr(true);
		}
		
		//计算装备总评分(没有损坏的装备累加评分)
		int iResult = 0;
		// Only slots with durability above 0 add their score, so a broken item contributes
		// nothing.
		for (int j=0; j<DressEquip.Length; j++)
		{
			if (DressEquip[j] == null || DressEquip[j].iCurNaiJiu <= 0)
			{
				continue;
			}
			iResult += DressEquip[j].iEquipScore;
		}
		
		////套装评分加成//////
		//遍历身上所有套装把该类型套装所有部位的评分加起来。
		//比如套装1部位1:200分 部位2：400分 部位3：500分 则每存在一个属性等级对应的分数就减去
		//属性等级对应分数
		//把每一项分数加起来，如果大于0说明三个部位中部位属性等级不一样
		//20101125修改，只要检查身着装备中有套装则减去该套装其他部位分数如：武器属于套装12000，玉佩套装8000
		//身着装备武器是没有分数的，仍旧能吃到套装1分数
		Dictionary<int, int> dicSuitCount = new Dictionary<int, int>();
		// For each suit id, the first durable piece found adds 0 and each further durable piece
		// adds its iEquipSuitScore. Pieces of suit 5 with suit scores 200, 400 and 500, in slot
		// order, give 900 for that suit.
		for (int j=0; j<DressEquip.Length; j++)
		{
			if (DressEquip[j] != null && DressEquip[j].iSuitID > 0 && DressEquip[j].iCurNaiJiu > 0)
			{
				if (dicSuitCount.ContainsKey(DressEquip[j].iSuitID))
				{
					//加上里面同类型部位套装评分
					dicSuitCount[DressEquip[j].iSuitID] += DressEquip[j].iEquipSuitScore;
				}
				else
				{
					//新类型数据
					dicSuitCount.Add(DressEquip[j].iSuitID, 0);
				}
			}
		}
		
		////套装评分加成//////		
		//根据每一个类型套装去推算该类型所有装备各自部位分数总和后累加
		//比如某类型套装某部位身着属性等级为10级，则当前属性等级可提供的装备评分
		//是1000，检查所有身着装备该部位属性等级总共减去1000的累加分数，最后求和
		//累加1000的结果即是总套装分数
		int iTotalSuitScore = 0;
		// All suit sums are subtracted from the total. With equipment scores adding up to 3000 and
		// the 900 above, the player's score becomes 2100.
		foreach(KeyValuePair<int,int> ele in dicSuitCount)
		{
			iTotalSuitScore+= ele.Value;				
		}		
		
		//玩家身上总的装备分数 = 所有未损坏的装备评分累加 - 所有部位套装评分 
		PlayerManager.player.iEuqipScore = 
			iResult - iTotalSuitScore;		
		Debuger.Log("计算玩家装备总战力 = " + PlayerManager.player.iEuqipScore);
		
		//这里不调用fightGUI.CalculatePower()计算身着装备总战力更新技能图标，
		//因为这里只有在初始化身着装备是调用，那里的技能刷新必须等服务器传输协议玩家
		//信息之后才能计算，那里会最后一次计算身着装备评分更新技能图标
	}
	
	//检查指定部位是否该部位对应套装可以生效
	public bool CheckSuitAttrEnable(int iSuitID, int iNeedCount, int iPosition, bool isSelfExistNaiJiu)
	{
		// Counts the active pieces of a suit. The queried slot counts as 1 when isSelfExistNaiJiu
		// is true, and every other slot with id above 0, the same suit id and durability above 0
		// adds 1. Needing 3 with the own slot durable and two other durable pieces gives 3 and
		// returns true; with the own slot broken it gives 2 and returns false.
		if (iSuitID <= 0 || DressEquip == null || DressEquip.Length <= 0)
		{
			return false;
		}
		
		//由于数据放到全局变量中并不同步
		//如果判断的本来那位依然含有耐久，则要他所在耐久加一，
		//比如这个时候三波甲只有两件生效，但是当前部位是由耐久的，
		//所以如果当前部位的耐久存在同样要参与检测可以生效的个数
	    int iEnable = 1;
		if (!isSelfExistNaiJiu)
		{
			iEnable = 0;
		}
		
		////套装评分加成//////
		foreach(Props ps in DressEquip)
		{
			if (ps == null || ps.id <= 0)
			{
				continue;
			}
			
			//属于同套装且属性生效
			if (ps.iPosition != iPosition && ps.iSuitID == iSuitID && ps.iCurNaiJiu > 0)
			{
				iEnable += 1;
			}
		}
		
		if (iEnable >= iNeedCount)
		{
			return true;
		}
		
		return false;
		
	}
	
	///4、检查身着装备是否可以再进一步升级(强化、烙星、封灵可镶嵌)
	//界面要显示
	public void CheckWitchCanDevelop()
	{	
		//重置各身着装备的各部位评分
		if (DressEquipDevelop == null || DressEquipDevelop.Length <= 0
		    || DressEquip == null || DressEquip.Length <= 0)
		{
			return;
		}
		
		//每次计算前先进行可养成项的清零操作
		iCanDevelopCount = 0;
		//计算由于强化值改变引起的玩家装备强化
		for (int i=0; i<DressEquipDevelop.Length; i++)
		{
			// Slots with no development record, or with no worn item (id 0 or below), add nothing
			// and keep their previous flags.
			if (DressEquipDevelop[i] == null || DressEquip[i] == null || DressEquip[i].id <= 0)
			{
				//如果部位装备养成数据为空，或者该部位没装备直接跳出
				continue;
			}	
			
			//强化
			DressEquipDevelop[i].isCanStrengNow = 
					tableStrengthen.CheckCanStreng(DressEquipDevelop[i].iCurStreng);
			
			// Each slot adds one for every available action, up to four per slot. The strengthen
			// and star checks take the current level, while the sealing and gem checks take the
			// 0-based slot index. Two slots that can each be strengthened, one of which can also
			// take a gem, give a count of 3.
			if (DressEquipDevelop[i].isCanStrengNow)
			{
				iCanDevelopCount++;
			}
			
			//烙星
			DressEquipDevelop[i].isCanHitStarsNow = 
					tableHitStars.CheckCanHitStars(DressEquipDevelop[i].iCurStarLevel);
			
			if (DressEquipDevelop[i].isCanHitStarsNow)
			{
				iCanDevelopCount++;
			}
			
			//封灵
			DressEquipDevelop[i].isCanFengLingNow = 
					tableFengLing.CheckCanFengLing(i);
			
			if (DressEquipDevelop[i].isCanFengLingNow)
			{
				iCanDevelopCount++;
			}
			
			//宝石
			DressEquipDevelop[i].isCanInsertNow = 
					tableRemoveStone.CheckCanInsert(i);
			
			if (DressEquipDevelop[i].isCanInsertNow)
			{
				iCanDevelopCount++;
			}
		}
		
		//修改成左侧角色图标前景通知标志位提示
		Control.fightGUI.SetNotifyNum(
			BtnFunc.beibao,0,iCanDevelopCount);
		
	}
	
	
	///5、检查烙星后武器身体显示颜色是否发生改变
	///玩家一出生就要给自己武器和身体附上初始颜色0,0,0,0透明
	///确保只有自己才有身体和武器颜色效果
	public Color GetEquipColor(int iStarsLevel)
	{
		// Returns fully transparent black when the star table is missing or has no entry for the
		// level, or when equipment effects are off in Config. Otherwise it returns the colour
		// configured for that level.
		if (tableHitStars == null || tableHitStars.dicStarsLevel == null ||
		    tableHitStars.dicStarsLevel.Count <= 0 || !tableHitStars.dicStarsLevel.ContainsKey(
				iStarsLevel))
		{
			return new Color(0, 0, 0, 0);
		}
		
		//如果装备特效没有开启
		if (!Config.ShowEquipEffect)
		{
			return new Color(0, 0, 0, 0);
		}
		
		return tableHitStars.dicStarsLevel[iStarsLevel].equipColor;
	}
	
	
	///6根据身上装备烙星级别来更新玩家武器和身上颜色
	public void UpdateSelfWeaponAndBodyColor()
	{		
		// Needs a filled DressEquipDevelop with no null entries, which InitDressEquipment provides
		// before its first call here.
		int curLevel = 0;
		iWeaponStarLevel = 0;
		iBodyStarLevel = 0;
		
		//获得玩家武器和身体の烙星级别
		//去除烙星等级总和除平装备的数量(烙等级a+烙等级b+...烙等级x)/本身体有x件装备
		foreach(EquipDevelop eDevelop in DressEquipDevelop)
		{			
			// The weapon slot's star level is taken as it is; the levels of every other slot are
			// summed for the body.
			if (eDevelop.iPosition != EnumManager.iEnumEquipPosition[(int)EnumManager.EnumPosition.EquipWeapon])
			{
				curLevel += eDevelop.iCurStarLevel;				
			}
			else
			{
				iWeaponStarLevel = eDevelop.iCurStarLevel;
			}			
		}
		
		// The body level is the ceiling of the summed non-weapon levels divided by the position
		// count minus 2. If iEnumEquipPosition held 8 entries, levels summing to 13 would give
		// ceil(13/6) = 3.
		iBodyStarLevel = (int)Mathf.Ceil((float)curLevel/
			    (float)(EnumManager.iEnumEquipPosition.Count-2));
		
		
		//为玩家自己赋予武器、身体颜色值
		if (PlayerManager.playerGameObject != null)
		{			
			// The weapon level's colour is applied with tag "wq" and the body level's with "yf".
			// Nothing is applied while the player object does not exist.
			Utils.ChangeSkinRimColor(PlayerManager.playerGameObject,GetEquipColor(iWeaponStarLevel),"wq");
			Utils.ChangeSkinRimColor(PlayerManager.playerGameObject,GetEquipColor(iBodyStarLevel),"yf");
		}
		//这里用来更新人物动作的基础颜色值
		if (PlayerManager.playerState != null && PlayerManager.playerState.Action != null)
		{
			// The action state then resets its base rim colour, so the new colours carry into the
			// player's actions.
			PlayerManager.playerState.Action.ResetRimColor();
		}
	}
	
	public void Reset()
	{
		// Frees the picture icons of worn items that loaded one, then drops both slot arrays and
		// zeroes the counters. Tables, score factors and repair lists stay loaded, and a later
		// InitDressEquipment rebuilds the arrays.
		if (DressEquip != null)
		{
			//释放装备图标
			for (int i=0; i<DressEquip.Length; i++)
			{
				//客户端手动释放插入ICON
				if (DressEquip[i].texPicture != null)
				{
					Resource.FreeIcon(DressEquip[i].strPictureName);
					DressEquip[i].texPicture = null;
				}
			}
			DressEquip = null;
		}			

		
		DressEquipDevelop = null;
		iCanDevelopCount = 0;
		iWeaponStarLevel = 0;
		iBodyStarLevel = 0;
	}
	
	#endregion 装备评分相关方法	

	/// <summary>
	/// Development state of one worn slot, keyed by its 1-based iPosition. The isCan...Now flags
	/// are written by CheckWitchCanDevelop, and aFengLingAttr uses index 0 for the attribute
	/// produced by gathering.
	/// </summary>
	public class EquipDevelop
	{
		public long		guid;
		
		public int		iPosition;
		
		public int		iCurStreng;
		public int		iMaxStreng;
		public bool     isCanStrengNow;
			
		public int		iCurStarLevel;
		public int		iMaxStarLevel;
		public float    fHitStarsRate;
		public bool     isCanHitStarsNow;
			
		public Props.FengLingAttr[] aFengLingAttr;
		public bool 	isCanFengLingNow;
			
		public Props.StonesAttr[] aStones;
		public bool		isCanInsertNow;
		
		public EquipDevelop(){}
		
	} 
	//===========================

	#region 装备耐久修复相关
	
	//装备耐久修复
	//为了方便维护，修复表数据不走网络，本地化管理(修复道具的的数据本地)
	//修复道具可以有，修复道具换装，且修复道具绑定,是不占用背包的,要绑定，背包满可以用
	public class FixEquipData
	{		
		//*编号*装备品质*装备等级*损失装备耐久*修复道具*修复的道具数量*成功几率		
		public int		iBianHao; //编号
		
		//新为了修复追加条件
		public byte 	iQuality;//品质
		public short	iLevel;//等级
		
		public int      iLoseNaiJiu; //损失的耐久度
		public int      iFixPropsID; //修复的道具id
		public int      iNeedCount; //修复所需道具数量
		/// <summary>
		/// This count is not read from the repair file; CalculateComposePropsCount fills it in for
		/// the selected entry.
		/// </summary>
		public int      iHaveCount; //当前持有该道具数量
		
		public string   strIcon;//图标
		public Texture2D texIcon;//插入资源
		
		public float    fFixRate;//修复成功几率
		
		public int      iPerAddNaijiu;//每次加的耐久度
		
		public int      iCurSelectFixTime = 1;//默认选择修复1次
	}
	
	
	//装备道具合成
	public class FixComposeData
	{
		//*编号*需求道具1*需求道具2*合成所需货币类型(改为ConstData表)*合成所需货币数量*合成的道具id*合成的道具数量
		public int		iBianHao; //编号     		
		
		public int       iFirstPropsID; //需求道具1.ID
		public int       iFirstPropsNeed; //需求道具1.count
		/// <summary>
		/// Held counts are not stored in the table file; CalculateComposePropsCount refreshes both
		/// of them from the package.
		/// </summary>
		public int     iFirstPropsHave; //当前持有该道具数量
		public string strFirstIcon;
		public Texture2D texFirstIcon;//插入关联资源
		
		public int       iSecondPropsID; //需求道具2.ID
		public int       iSecondPropsNeed; //需求道具2.count
		public int     	 iSecondPropsHave; //当前持有该道具数量
		public string strSecondIcon;
		public Texture2D texSecondIcon;
		
		public byte       iCostMoneyType;  //货币类型
		public int       iCostMoneyCount;	 //货币数量	
		
		public int       iComposePropsID; //合成的道具ID
		public int       iComposePropsCount; //合成道具数量
		//0.5.4版本更新
		public string strComposeIcon;
		public Texture2D texComposeIcon;
		
	}
		
	#endregion 装备耐久修复相关
	
}
