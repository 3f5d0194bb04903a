/*
 * Builds, groups and counts the function buttons of FightGUI. All of them live in allBtns, keyed
 * by BtnFunc and filled from the cached kfs data. UpdateButtons loads kfs and creates every
 * BtnItem on first use, then GroupButtons sorts the buttons the player's level has reached into
 * per-area lists and rebuilds those lists. CheckSystemOpen keeps sysIdList, the set of buttons
 * open at the player's level, and sends a new-system notice through noviceGuideManager for each id
 * that joins the set. SetNotifyNum stores red-dot counts per button and submodule and forwards
 * totals to the huodong and shizianniu buttons; the getters read these counts and ResetAllBtn
 * clears them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using ComponentEngine;

// 需要取缓存数据和玩家角色数据
/// <summary>
/// 战斗及冒泡界面
/// 用于界面底部等显示	
/// </summary>
public partial class FightGUI : MonoBehaviour
{
	/// <summary>
	/// 检查系统是否开放
	/// </summary>
	/// <param name="flag">flag == 0，重置播报信息  flag == 1  更新播报信息</param>
	public void CheckSystemOpen (int flag) {
		// With flag 0, HandleTips runs only while tipFlag is set, and then the flag is cleared.
		// The first such call therefore records the systems already open as a baseline without
		// announcing any of them, and later calls with flag 0 do nothing.
		if(flag==0){
			if(tipFlag){
				HandleTips();
				tipFlag = false;
			}
		}
        if (flag == 1)
        {
			// The previous set must be copied before HandleTips rebuilds sysIdList, because the
			// loop treats any id in the new set but not in the old one as newly opened. If
			// sysIdList was never filled, every open system counts as new. Example: old {1,2}, the
			// player levels up and 6 opens, new {1,2,6}, so only 6 is announced.
			oldSysIdList.Clear();
			oldSysIdList.AddRange(sysIdList);
			HandleTips();
			foreach(int sysId in sysIdList){
				BtnItem btnItem;
				// The ids come from BtnFunc values, so casting back finds the matching button; ids
				// with no entry in allBtns are skipped.
				if(!oldSysIdList.Contains(sysId) && allBtns.TryGetValue((BtnFunc)sysId,out btnItem)){
					// The activity buttons created in InitButtons get no texture. For them the
					// notice icon is loaded from the kfs entry indexed by the BtnFunc value, while
					// other buttons reuse their current texture.
					if (btnItem.btnFunc == BtnFunc.zuduifuben
					   || btnItem.btnFunc == BtnFunc.quanminleitai
					   || btnItem.btnFunc == BtnFunc.jiqingtafang
					   || btnItem.btnFunc == BtnFunc.baguazhenfa
					   || btnItem.btnFunc == BtnFunc.zhanduijingji
					   || btnItem.btnFunc == BtnFunc.yongzheshilian
					   || btnItem.btnFunc == BtnFunc.wuziyayun
					   || btnItem.btnFunc == BtnFunc.shijieboss
					   || btnItem.btnFunc == BtnFunc.jiejiuzuoqi
					   || btnItem.btnFunc == BtnFunc.diaoyudasai
					   || btnItem.btnFunc == BtnFunc.cangbaotu
					   || btnItem.btnFunc == BtnFunc.gonghuihuodong
					   || btnItem.btnFunc == BtnFunc.zhenyinghuodong
					   || btnItem.btnFunc == BtnFunc.fulifuben){
						Control.noviceGuideManager.SetOpenSystemInfo(Resource.GetIcon(Control.fightGUI.kfs[(int)btnItem.btnFunc].str_picture, 1, 1, false, false), 
						                                             string.Format(S._("开启新系统 [{0}]"), btnItem.name), 
					                                             btnItem.btnFunc, 
						                                             0);
					}
					else {
	                    Control.noviceGuideManager.SetOpenSystemInfo(btnItem.texture, 
	                                                                 string.Format(S._("开启新系统 [{0}]"), btnItem.name), 
	                                                                 btnItem.btnFunc, 
	                                                                 0);
					}
				}
			}
        }
	}

	/// <summary>
	/// 处理播报信息
	/// </summary>
	private void HandleTips()
	{
		// Rebuilds sysIdList from scratch with every button in allBtns whose open_level is at or
		// below the player's level. This uses open_level, while GroupButtons uses level to decide
		// what is shown, so the two can differ.
		sysIdList.Clear();
		foreach(BtnItem btnItem in allBtns.Values){
			if(btnItem.open_level <= PlayerManager.player.iLevel){
				sysIdList.Add((int)btnItem.btnFunc);
			}
		}
	}

    /// <summary>
    /// Refreshes the buttons: it creates them on first use and then regroups them for the current
    /// player level.
    /// </summary>
    public void UpdateButtons()
    {
        LoadDataAndInit();
        GroupButtons();
    }

    public void LoadDataAndInit()
	{
        // kfs being empty is the only check for "not loaded yet". Guarding on it keeps InitButtons
        // from running twice and adding the same BtnFunc keys to allBtns again.
        if (kfs.Count == 0)
        {
            LoadStaticData();
            InitButtons();
        }
	}

	/// <summary>
	/// 缓存数据中的开放内容
	/// </summary>
    private void InitButtons()
	{
		#region bottomArea_1
        // Each main-screen entry copies its values from a fixed kfs index. level comes from
        // xianshi_dengji and decides when GroupButtons shows the button; open_level comes from
        // kaifang_dengji and decides when HandleTips treats it as open; sort_id comes from xu_hao;
        // name is used in notices. The texture loaded here is a default that GroupButtons may
        // replace with the kfs picture.
        BtnItem btnItem = new BtnItem();
		btnItem.texture = Resource.LoadUI("ui_zhujiemian_renwu", typeof(Texture2D));
		btnItem.level = kfs[26].xianshi_dengji;
		btnItem.open_level = kfs[26].kaifang_dengji;
        btnItem.sort_id = kfs[26].xu_hao;
        btnItem.showArea = ShowArea.bottom_1;
        btnItem.btnFunc = BtnFunc.renwu;
        btnItem.name = kfs[26].str_xitong_mingcheng;
        allBtns.Add(btnItem.btnFunc, btnItem);
		#endregion


		#region bottomArea_1
		// The rest of this area follows the same pattern; showArea picks which list GroupButtons
		// adds the button to.
		BtnItem btnItem1 = new BtnItem();
		btnItem1.texture = Resource.LoadUI("ui_zhujiemian_jineng", typeof(Texture2D));
		btnItem1.level = kfs[1].xianshi_dengji;
		btnItem1.open_level = kfs[1].kaifang_dengji;
		btnItem1.sort_id = kfs[1].xu_hao;
		btnItem1.showArea = ShowArea.bottom_1;
		btnItem1.btnFunc = BtnFunc.jineng;
		btnItem1.name = kfs[1].str_xitong_mingcheng;
		allBtns.Add(btnItem1.btnFunc, btnItem1);

		BtnItem btnItem2 = new BtnItem();
		btnItem2.texture = Resource.LoadUI("ui_zhujiemian_chongwu", typeof(Texture2D));
		btnItem2.level = kfs[2].xianshi_dengji;
		btnItem2.open_level = kfs[2].kaifang_dengji;
		btnItem2.sort_id = kfs[2].xu_hao;
		btnItem2.showArea = ShowArea.bottom_1;
		btnItem2.btnFunc = BtnFunc.chongwu;
		btnItem2.name = kfs[2].str_xitong_mingcheng;
		allBtns.Add(btnItem2.btnFunc, btnItem2);

		BtnItem btnItem3 = new BtnItem();
		btnItem3.texture = Resource.LoadUI("ui_zhujiemian_zuoqi2", typeof(Texture2D));
		btnItem3.level = kfs[3].xianshi_dengji;
		btnItem3.open_level = kfs[3].kaifang_dengji;
		btnItem3.sort_id = kfs[3].xu_hao;
		btnItem3.showArea = ShowArea.bottom_1;
		btnItem3.btnFunc = BtnFunc.zuoqi;
		btnItem3.name = kfs[3].str_xitong_mingcheng;
		allBtns.Add(btnItem3.btnFunc, btnItem3);

		BtnItem btnItem5 = new BtnItem();
		btnItem5.texture = Resource.LoadUI("ui_zhujiemian_fabao", typeof(Texture2D));
		btnItem5.level = kfs[5].xianshi_dengji;
		btnItem5.open_level = kfs[5].kaifang_dengji;
		btnItem5.sort_id = kfs[5].xu_hao;
		btnItem5.showArea = ShowArea.bottom_1;
		btnItem5.btnFunc = BtnFunc.fabao;
		btnItem5.name = kfs[5].str_xitong_mingcheng;
		allBtns.Add(btnItem5.btnFunc, btnItem5);

		BtnItem btnItem7 = new BtnItem();
		btnItem7.texture = Resource.LoadUI("ui_zhujiemian_tujian", typeof(Texture2D));
		btnItem7.level = kfs[6].xianshi_dengji;
		btnItem7.open_level = kfs[6].kaifang_dengji;
		btnItem7.sort_id = kfs[6].xu_hao;
		btnItem7.showArea = ShowArea.bottom_1;
		btnItem7.btnFunc = BtnFunc.tujian;
		btnItem7.name = kfs[6].str_xitong_mingcheng;
		allBtns.Add(btnItem7.btnFunc, btnItem7);
		#endregion

		#region bottomArea_2
		// bottom_2 buttons, like bottom_1 and bottomRight_1 ones, forward their red-dot totals to
		// the shizianniu button in SetNotifyNum.
		BtnItem btnItem8 = new BtnItem();
		btnItem8.texture = Resource.LoadUI("ui_zhujiemian_zhenying", typeof(Texture2D));
		btnItem8.level = kfs[7].xianshi_dengji;
		btnItem8.open_level = kfs[7].kaifang_dengji;
		btnItem8.sort_id = kfs[7].xu_hao;
		btnItem8.showArea = ShowArea.bottom_2;
		btnItem8.btnFunc = BtnFunc.zhenying;
		btnItem8.name = kfs[7].str_xitong_mingcheng;
		allBtns.Add(btnItem8.btnFunc, btnItem8);

		BtnItem btnItem9 = new BtnItem();
		btnItem9.texture = Resource.LoadUI("ui_zhujiemian_gonghui", typeof(Texture2D));
		btnItem9.level = kfs[8].xianshi_dengji;
		btnItem9.open_level = kfs[8].kaifang_dengji;
		btnItem9.sort_id = kfs[8].xu_hao;
		btnItem9.showArea = ShowArea.bottom_2;
		btnItem9.btnFunc = BtnFunc.gonghui;
		btnItem9.name = kfs[8].str_xitong_mingcheng;
		allBtns.Add(btnItem9.btnFunc, btnItem9);

		BtnItem btnItem10 = new BtnItem();
		btnItem10.texture = Resource.LoadUI("ui_zhujiemian_kuafu", typeof(Texture2D));
		btnItem10.level = kfs[22].xianshi_dengji;
		btnItem10.open_level = kfs[22].kaifang_dengji;
		btnItem10.sort_id = kfs[22].xu_hao;
		btnItem10.showArea = ShowArea.bottom_2;
		btnItem10.btnFunc = BtnFunc.kuafu;
		btnItem10.name = kfs[22].str_xitong_mingcheng;
		allBtns.Add(btnItem10.btnFunc, btnItem10);

		#endregion


		#region bottomArea_3
		// bottom_3 buttons are grouped into their own list but, unlike bottom_1 and bottom_2, do
		// not forward red-dot counts to shizianniu.
		BtnItem btnItem12 = new BtnItem();
		btnItem12.texture = Resource.LoadUI("ui_zhujiemian_haoyou", typeof(Texture2D));
		btnItem12.level = kfs[13].xianshi_dengji;
		btnItem12.open_level = kfs[13].kaifang_dengji;
		btnItem12.sort_id = kfs[13].xu_hao;
		btnItem12.showArea = ShowArea.bottom_3;
		btnItem12.btnFunc = BtnFunc.haoyou;
		btnItem12.name = kfs[13].str_xitong_mingcheng;
		allBtns.Add(btnItem12.btnFunc, btnItem12);


		BtnItem btnItem13 = new BtnItem();
		btnItem13.texture = Resource.LoadUI("ui_zhujiemian_xiaozhusho", typeof(Texture2D));
		btnItem13.level = kfs[27].xianshi_dengji;
		btnItem13.open_level = kfs[27].kaifang_dengji;
		btnItem13.sort_id = kfs[27].xu_hao;
		btnItem13.showArea = ShowArea.bottom_3;
		btnItem13.btnFunc = BtnFunc.zhuchengxiaozhushou;
		btnItem13.name = kfs[27].str_xitong_mingcheng;
		allBtns.Add(btnItem13.btnFunc, btnItem13);
		#endregion

		#region bottomRightArea
		BtnItem btnItem21 = new BtnItem();
		btnItem21.texture = Resource.LoadUI("ui_zhujiemian_shezhi", typeof(Texture2D));
		btnItem21.level = kfs[11].xianshi_dengji;
		btnItem21.open_level = kfs[11].kaifang_dengji;
		btnItem21.sort_id = kfs[11].xu_hao;
		btnItem21.showArea = ShowArea.bottomRight_1;
		btnItem21.btnFunc = BtnFunc.shezhi;
		btnItem21.name = kfs[11].str_xitong_mingcheng;
		allBtns.Add(btnItem21.btnFunc, btnItem21);

		BtnItem btnItem20 = new BtnItem();
		btnItem20.texture = Resource.LoadUI("ui_zhujiemian_paihangbang", typeof(Texture2D));
		btnItem20.level = kfs[12].xianshi_dengji;
		btnItem20.open_level = kfs[12].kaifang_dengji;
		btnItem20.sort_id = kfs[12].xu_hao;
		btnItem20.showArea = ShowArea.bottomRight_1;
		btnItem20.btnFunc = BtnFunc.paihang;
		btnItem20.name = kfs[12].str_xitong_mingcheng;
		allBtns.Add(btnItem20.btnFunc, btnItem20);
		#endregion


		#region bottomRightArea_2
		// bottomRight_2 buttons also do not forward counts to shizianniu; among the right-hand
		// areas only bottomRight_1 does.
		BtnItem btnItem23 = new BtnItem();
		btnItem23.texture = Resource.LoadUI("ui_zhujiemian_beibao", typeof(Texture2D));
		btnItem23.level = kfs[14].xianshi_dengji;
		btnItem23.open_level = kfs[14].kaifang_dengji;
		btnItem23.sort_id = kfs[14].xu_hao;
		btnItem23.showArea = ShowArea.bottomRight_2;
		btnItem23.btnFunc = BtnFunc.beibao;
		btnItem23.name = kfs[14].str_xitong_mingcheng;
		allBtns.Add(btnItem23.btnFunc, btnItem23);


		BtnItem btnItem24 = new BtnItem();
		btnItem24.texture = Resource.LoadUI("ui_zhujiemian_fuben", typeof(Texture2D));
		btnItem24.level = kfs[20].xianshi_dengji;
		btnItem24.open_level = kfs[20].kaifang_dengji;
		btnItem24.sort_id = kfs[20].xu_hao;
		btnItem24.showArea = ShowArea.bottomRight_2;
		btnItem24.btnFunc = BtnFunc.fuben;
		btnItem24.name = kfs[20].str_xitong_mingcheng;
		allBtns.Add(btnItem24.btnFunc, btnItem24);

		#endregion
		#region TopRight
		// topRight_1 holds the huodong button, which receives the summed counts of the activity
		// entries through SetNotifyNum.
		BtnItem btnItem25 = new BtnItem();
		btnItem25.texture = Resource.LoadUI("ui_zhujiemian_shangcheng", typeof(Texture2D));
		btnItem25.level = kfs[15].xianshi_dengji;
		btnItem25.open_level = kfs[15].kaifang_dengji;
		btnItem25.sort_id = kfs[15].xu_hao;
		btnItem25.showArea = ShowArea.topRight_1;
		btnItem25.btnFunc = BtnFunc.shangcheng;
		btnItem25.name = kfs[15].str_xitong_mingcheng;
		allBtns.Add(btnItem25.btnFunc, btnItem25);

		BtnItem btnItem26 = new BtnItem();
		btnItem26.texture = Resource.LoadUI("ui_zhujiemian_jishou", typeof(Texture2D));
		btnItem26.level = kfs[16].xianshi_dengji;
		btnItem26.open_level = kfs[16].kaifang_dengji;
		btnItem26.sort_id = kfs[16].xu_hao;
		btnItem26.showArea = ShowArea.topRight_1;
		btnItem26.btnFunc = BtnFunc.jishou;
		btnItem26.name = kfs[16].str_xitong_mingcheng;
		allBtns.Add(btnItem26.btnFunc, btnItem26);

		BtnItem btnItem27 = new BtnItem();
		btnItem27.texture = Resource.LoadUI("ui_zhujiemian_jiangli", typeof(Texture2D));
		btnItem27.level = kfs[19].xianshi_dengji;
		btnItem27.open_level = kfs[19].kaifang_dengji;
		btnItem27.sort_id = kfs[19].xu_hao;
		btnItem27.showArea = ShowArea.topRight_1;
		btnItem27.btnFunc = BtnFunc.jiangli;
		btnItem27.name = kfs[19].str_xitong_mingcheng;
		allBtns.Add(btnItem27.btnFunc, btnItem27);

		BtnItem btnItem28 = new BtnItem();
		btnItem28.texture = Resource.LoadUI("ui_zhujiemian_fuli", typeof(Texture2D));
		btnItem28.level = kfs[18].xianshi_dengji;
		btnItem28.open_level = kfs[18].kaifang_dengji;
		btnItem28.sort_id = kfs[18].xu_hao;
		btnItem28.showArea = ShowArea.topRight_1;
		btnItem28.btnFunc = BtnFunc.fuli;
		btnItem28.name = kfs[18].str_xitong_mingcheng;
		allBtns.Add(btnItem28.btnFunc, btnItem28);

		BtnItem btnItem29 = new BtnItem();
		btnItem29.texture = Resource.LoadUI("ui_zhujiemian_huodong", typeof(Texture2D));
		btnItem29.level = kfs[21].xianshi_dengji;
		btnItem29.open_level = kfs[21].kaifang_dengji;
		btnItem29.sort_id = kfs[21].xu_hao;
		btnItem29.showArea = ShowArea.topRight_1;
		btnItem29.btnFunc = BtnFunc.huodong;
		btnItem29.name = kfs[21].str_xitong_mingcheng;
		allBtns.Add(btnItem29.btnFunc, btnItem29);

		#endregion
		#region 活动
		// Activity entries take both level and open_level from kaifang_dengji and leave texture
		// and sort_id unset. GroupButtons has no huodong case in its switch, so they reach no area
		// list; they are used for open-system notices and red-dot counts.
		BtnItem btnItem30 = new BtnItem();
		btnItem30.level = kfs[101].kaifang_dengji;
		btnItem30.open_level = kfs[101].kaifang_dengji;
		btnItem30.showArea = ShowArea.huodong;
		btnItem30.btnFunc = BtnFunc.zuduifuben;
		btnItem30.name = kfs[101].str_xitong_mingcheng;
		allBtns.Add(btnItem30.btnFunc, btnItem30);

		BtnItem btnItem31 = new BtnItem();
		btnItem31.level = kfs[105].kaifang_dengji;
		btnItem31.open_level = kfs[105].kaifang_dengji;
		btnItem31.showArea = ShowArea.huodong;
		btnItem31.btnFunc = BtnFunc.quanminleitai;
		btnItem31.name = kfs[105].str_xitong_mingcheng;
		allBtns.Add(btnItem31.btnFunc, btnItem31);

		BtnItem btnItem32 = new BtnItem();
		btnItem32.level = kfs[103].kaifang_dengji;
		btnItem32.open_level = kfs[103].kaifang_dengji;
		btnItem32.showArea = ShowArea.huodong;
		btnItem32.btnFunc = BtnFunc.jiqingtafang;
		btnItem32.name = kfs[103].str_xitong_mingcheng;
		allBtns.Add(btnItem32.btnFunc, btnItem32);

		BtnItem btnItem33 = new BtnItem();
		btnItem33.level = kfs[104].kaifang_dengji;
		btnItem33.open_level = kfs[104].kaifang_dengji;
		btnItem33.showArea = ShowArea.huodong;
		btnItem33.btnFunc = BtnFunc.baguazhenfa;
		btnItem33.name = kfs[104].str_xitong_mingcheng;
		allBtns.Add(btnItem33.btnFunc, btnItem33);

		BtnItem btnItem34 = new BtnItem();
		btnItem34.level = kfs[106].kaifang_dengji;
		btnItem34.open_level = kfs[106].kaifang_dengji;
		btnItem34.showArea = ShowArea.huodong;
		btnItem34.btnFunc = BtnFunc.zhanduijingji;
		btnItem34.name = kfs[106].str_xitong_mingcheng;
		allBtns.Add(btnItem34.btnFunc, btnItem34);

		BtnItem btnItem35 = new BtnItem();
		btnItem35.level = kfs[102].kaifang_dengji;
		btnItem35.open_level = kfs[102].kaifang_dengji;
		btnItem35.showArea = ShowArea.huodong;
		btnItem35.btnFunc = BtnFunc.yongzheshilian;
		btnItem35.name = kfs[102].str_xitong_mingcheng;
		allBtns.Add(btnItem35.btnFunc, btnItem35);

		BtnItem btnItem36 = new BtnItem();
		btnItem36.level = kfs[107].kaifang_dengji;
		btnItem36.open_level = kfs[107].kaifang_dengji;
		btnItem36.showArea = ShowArea.huodong;
		btnItem36.btnFunc = BtnFunc.wuziyayun;
		btnItem36.name = kfs[107].str_xitong_mingcheng;
		allBtns.Add(btnItem36.btnFunc, btnItem36);

		BtnItem btnItem37 = new BtnItem();
		btnItem37.level = kfs[108].kaifang_dengji;
		btnItem37.open_level = kfs[108].kaifang_dengji;
		btnItem37.showArea = ShowArea.huodong;
		btnItem37.btnFunc = BtnFunc.shijieboss;
		btnItem37.name = kfs[108].str_xitong_mingcheng;
		allBtns.Add(btnItem37.btnFunc, btnItem37);

		BtnItem btnItem38 = new BtnItem();
		btnItem38.level = kfs[109].kaifang_dengji;
		btnItem38.open_level = kfs[109].kaifang_dengji;
		btnItem38.showArea = ShowArea.huodong;
		btnItem38.btnFunc = BtnFunc.jiejiuzuoqi;
		btnItem38.name = kfs[109].str_xitong_mingcheng;
		allBtns.Add(btnItem38.btnFunc, btnItem38);

		BtnItem btnItem39 = new BtnItem();
		btnItem39.level = kfs[110].kaifang_dengji;
		btnItem39.open_level = kfs[110].kaifang_dengji;
		btnItem39.showArea = ShowArea.huodong;
		btnItem39.btnFunc = BtnFunc.diaoyudasai;
		btnItem39.name = kfs[110].str_xitong_mingcheng;
		allBtns.Add(btnItem39.btnFunc, btnItem39);

		BtnItem btnItem40 = new BtnItem();
		btnItem40.level = kfs[111].kaifang_dengji;
		btnItem40.open_level = kfs[111].kaifang_dengji;
		btnItem40.showArea = ShowArea.huodong;
		btnItem40.btnFunc = BtnFunc.cangbaotu;
		btnItem40.name = kfs[111].str_xitong_mingcheng;
		allBtns.Add(btnItem40.btnFunc, btnItem40);

		BtnItem btnItem41 = new BtnItem();
		btnItem41.level = kfs[112].kaifang_dengji;
		btnItem41.open_level = kfs[112].kaifang_dengji;
		btnItem41.showArea = ShowArea.huodong;
		btnItem41.btnFunc = BtnFunc.gonghuihuodong;
		btnItem41.name = kfs[112].str_xitong_mingcheng;
		allBtns.Add(btnItem41.btnFunc, btnItem41);

		BtnItem btnItem42 = new BtnItem();
		btnItem42.level = kfs[113].kaifang_dengji;
		btnItem42.open_level = kfs[113].kaifang_dengji;
		btnItem42.showArea = ShowArea.huodong;
		btnItem42.btnFunc = BtnFunc.zhenyinghuodong;
		btnItem42.name = kfs[113].str_xitong_mingcheng;
		allBtns.Add(btnItem42.btnFunc, btnItem42);

		BtnItem btnItem43 = new BtnItem();
		btnItem43.level = kfs[114].kaifang_dengji;
		btnItem43.open_level = kfs[114].kaifang_dengji;
		btnItem43.showArea = ShowArea.huodong;
		btnItem43.btnFunc = BtnFunc.fulifuben;
		btnItem43.name = kfs[114].str_xitong_mingcheng;
		allBtns.Add(btnItem43.btnFunc, btnItem43);

		#endregion
		#region shizi
		// shizianniu has only its BtnFunc set. GroupButtons skips it explicitly, and SetNotifyNum
		// uses it to collect counts from bottom_1, bottom_2 and bottomRight_1 buttons.
		BtnItem btnItem44 = new BtnItem();
		btnItem44.btnFunc = BtnFunc.shizianniu;
		allBtns.Add(btnItem44.btnFunc, btnItem44);
		#endregion
	}
	/// <summary>
	/// 分组Button
	/// </summary>
	private void GroupButtons()
	{
		// updateBtnsFlag stays false while the area lists are cleared and refilled, and is set
		// back to true only after InitButtonList has run.
		updateBtnsFlag = false;
        ButtonListClear();                                  // 清BtnItem容器List
		foreach(BtnItem item in allBtns.Values){
			// A level of -1 marks a button that is never grouped, whatever the player's level.
			if(item.btnFunc==BtnFunc.shizianniu || item.level == -1){
				continue;
			}
			// A button is grouped once the player's level reaches its level value; for example, a
			// level of 10 shows the button at player level 10 and above.
			if(item.level<=PlayerManager.player.iLevel){
				// A picture name that is blank or "~" means no icon override, so the texture set
				// in InitButtons is kept.
				if(kfs[(int)item.btnFunc].str_picture.Trim()!=string.Empty && kfs[(int)item.btnFunc].str_picture.Trim()!="~"){
					Texture2D tex = Resource.GetIcon(kfs[(int)item.btnFunc].str_picture.Trim(),1,1,false,false);
					// Activity entries never take the icon. For the other buttons, the old texture
					// is unloaded before being replaced, so a regroup does not keep both; if
					// GetIcon returns null, the old texture stays.
					if(tex != null && item.showArea != ShowArea.huodong){
						if(item.texture!=null){
							Resources.UnloadAsset(item.texture);
							item.texture=null;
						}
						item.texture = tex;
					}
				}
				// Buttons whose showArea has no case here, such as the huodong entries, pass the
				// level check but are added to no list.
				switch(item.showArea){
					case ShowArea.topRight_1:
                        topRightArea_1.Add(item);		// 把Button添加到ButtonList里
                        break;
					case ShowArea.bottom_1:
						bottomArea_1.Add(item);
						break;
					case ShowArea.bottom_2:
                        bottomArea_2.Add(item);
                        break;
					case ShowArea.bottom_3:
                        bottomArea_3.Add(item);
                        break;
					case ShowArea.bottomRight_1:
						bottomRightArea_1.Add(item);
                        break;
					case ShowArea.bottomRight_2:
						bottomRightArea_2.Add(item);
						break;
				}
			}
		}
        ButtonListCalculListLength();// 计算ButtonList中所有Buttons的State
        ButtonListSortOrder();
        InitButtonList();
        updateBtnsFlag = true;
	}

    #region 消息计数
    /// <summary>
	/// 设置通知红点数量
	/// </summary>
	/// <param name="btnFunc">Button功能</param>
	/// <param name="subModuleId">Sub module identifier.</param>
	/// <param name="num">Number.</param>
	public void SetNotifyNum(BtnFunc btnFunc,int subModuleId, int num)
    {
        // Negative counts are ignored and leave the stored value unchanged. Zero is stored and
        // removes that submodule's share from the total.
        if (num < 0)
        {
            return;
        }
        BtnItem btnItem;
		if(allBtns.TryGetValue(btnFunc,out btnItem)){
			// notifyDict keeps one count per submodule id, and notifyCount is rebuilt as the sum
			// of all of them. Repeated calls with the same id therefore overwrite rather than add.
			// Example: dict {1:2}, a call with id 3 and num 4 gives {1:2,3:4} and notifyCount 6.
			if (btnItem.notifyDict.ContainsKey(subModuleId))
            {
				btnItem.notifyDict[subModuleId] = num;
            }
            else
            {
				btnItem.notifyDict.Add(subModuleId, num);
            }
			int sum = 0;
			foreach(int count in btnItem.notifyDict.Values){
				sum+=count;
			}
			btnItem.notifyCount = sum;
            // Buttons whose BtnFunc lies between zuduifuben and fulifuben forward their whole
            // total to huodong, using their own BtnFunc value as the submodule id. huodong's count
            // is thus the sum of the activity totals.
            if ((int)btnFunc >= (int)BtnFunc.zuduifuben &&
               (int)btnFunc <= (int)BtnFunc.fulifuben)
            {
                SetNotifyNum(BtnFunc.huodong, (int)btnFunc, sum);
            }
			// Totals of bottom_1, bottom_2 and bottomRight_1 buttons are forwarded the same way to
			// shizianniu, and isNeedShowCrossNotify is raised even when the total is zero.
			// Continuing the example, for a bottom_1 button shizianniu's entry for it becomes 6.
			if(btnItem.showArea == ShowArea.bottom_1 ||
			   btnItem.showArea == ShowArea.bottom_2 ||
			   btnItem.showArea == ShowArea.bottomRight_1){
				isNeedShowCrossNotify = true;
                SetNotifyNum(BtnFunc.shizianniu, (int)btnFunc, sum);
			}
        }
    }

	/// <summary>
	/// 获取Button子模块消息数量
	/// </summary>
	/// <returns>The sub module notify number.</returns>
	/// <param name="btnFunc">Button功能</param>
	/// <param name="subModuleId">Sub module identifier.</param>
	public int GetSubModuleNotifyNum(BtnFunc btnFunc,int subModuleId){
		// Returns 0 both when the button is unknown and when the submodule has never been set.
		int notifyNum = 0;
		BtnItem btnItem;
		if(allBtns.TryGetValue(btnFunc,out btnItem)){
			if (btnItem.notifyDict.ContainsKey(subModuleId))
			{
				notifyNum=btnItem.notifyDict[subModuleId];
			}
			else
			{
				notifyNum=0;
			}
		}
		return notifyNum;
	}

	/// <summary>
	/// 获取Button总消息数量
	/// </summary>
	/// <returns>消息数量.</returns>
	/// <param name="btnFunc">按钮功能</param>
	public int GetNotifyNum(BtnFunc btnFunc){
		// Reads the total cached by SetNotifyNum; an unknown button gives 0.
		int notifyNum = 0;
		BtnItem btnItem;
		if(allBtns.TryGetValue(btnFunc,out btnItem)){
			notifyNum = btnItem.notifyCount;
		}
		return notifyNum;
	}
	/// <summary>
	/// 重置所有Button内消息数据
	/// </summary>
    public void ResetAllBtn()
    {
		// Clears the counts on every button, including the forwarded totals on huodong and
		// shizianniu; isNeedShowCrossNotify is not touched here.
		foreach(BtnItem btnItem in allBtns.Values){
			btnItem.notifyCount=0;
			btnItem.notifyDict.Clear();
		}
    }
    #endregion
    #region 助手界面

    /// <summary>
    /// Data holder for one entry: id, name, description, icon name and loaded icon, plus the
    /// Kaifang record it is tied to.
    /// </summary>
    public class ZhuShou
    {

        public int id;
        internal Kaifang kaifangMol;
        public string name;
        public string des;
        public string iconname;
        public Texture2D iconTex;
    }

    /// <summary>
    /// Groups a list of ZhuShou entries under an id and name, together with a minLevel value.
    /// </summary>
    public class ZhuShouType
    {
        public int id;
        public string name;
        public List<ZhuShou> zhushou;
        public int minLevel;
    }
    #endregion

}
