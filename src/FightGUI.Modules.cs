/*
 * Turns UI event ids into actions for the battle screen, and gates those actions on a per-module
 * table loaded from data files. LoadStaticData fills kfs from the module table first, then builds
 * the helper entries and helper groups that look up kfs, then reads the switch table.
 * CheckPlayerOpenModule, CheckOpenModule and GetModuleDetailDes all read kfs, so they return
 * closed or empty results for any module not yet in it. GUIEvent filters and gates a raw event,
 * then hands it to SwitchModule, which maps each id to a GUI, a manager call or a local state
 * change. DisableAttack and HideAllUI keep clamped counters with boolean flags derived from them.
 */
using UnityEngine;
using System.Collections.Generic;
using NSpeex;
using System.Text;
using ComponentEngine;


/// <summary>
/// 战斗界面
/// </summary>
public partial class FightGUI : MonoBehaviour {

    /// <summary>
    /// 检测判断某个模块是否开放 
    /// </summary>
    /// <param name="func"></param>
    /// <returns>true 模块开放;  false 模块未开放</returns>
    public bool CheckPlayerOpenModule(BtnFunc func)
    {
        // Starts as open, and each check below can only turn it to closed. A module passes when it
        // is listed, its level is not -1, and the player's level has reached it. Example: a
        // required level of 30 with a player at level 25 gives false, and at level 30 gives true.
        bool ret = true;
        // A module id missing from kfs counts as closed, so an empty kfs closes every module.
        if (!this.kfs.ContainsKey((int)func))
        {
            return false;
        }
        // A kaifang_dengji of -1 closes the module at any player level. It is tested first, so the
        // level comparison never sees -1.
        if (this.kfs[(int)func].kaifang_dengji == -1)
        {
            ret = false;
        }
        else if (this.kfs[(int)func].kaifang_dengji > PlayerManager.player.iLevel)
        {
            ret = false;
        }
        return ret;

    }

    /// <summary>
    /// 检测判断某个模块是否开放(忽略玩家等级限制)  不满足条件时不会弹出提示消息，需要自行弹出提示消息
    /// </summary>
    /// <param name="func"></param>
    /// <returns>true 模块开放;  false 模块未开放</returns>
    public bool CheckOpenModule(BtnFunc func)
    {
        // Same table check as CheckPlayerOpenModule but without the level comparison. A listed
        // module whose level is not -1 passes even when the player is below that level. Example:
        // with 30 required and the player at 25, this gives true while CheckPlayerOpenModule gives
        // false.
        bool ret = true;
        if (!this.kfs.ContainsKey((int)func) || this.kfs[(int)func].kaifang_dengji == -1)
        {
            ret = false;
        }
        return ret;

    }


    /// <summary>
    /// 获取模块详细描述
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public string GetModuleDetailDes(BtnFunc func)
    {
        // Returns string.Empty rather than null for an unlisted module, so callers can use the
        // result without a null check. A listed module returns its stored text exactly as it was
        // read from the table.
        if (!this.kfs.ContainsKey((int)func))
        {
            return string.Empty;
        }
        return this.kfs[(int)func].str_detail_des;
    }

    /// <summary>
    /// 处理系统事件
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        // A filterEvent of -1 lets every event through. Any other value admits only that one event
        // id and silently drops the rest, before anything is recorded.
        if (this.gdata.filterEvent != -1 && this.gdata.filterEvent != eventType)
        {
            return;
        }
        // The event id is recorded and passed to the guide check before the open-GUI test below.
        // Guide steps therefore still see events that end up not switching any module.
        Control.guiManager.currentGUIEventType = eventType;
        Control.guideManager.CheckEventActive(eventType);

        // While any GUI is open the event stops here, so main-screen buttons do nothing underneath
        // an open window.
        if (Control.guiManager.IsHaveOpenGUI())
        {
            return;
        }

        // The just-closed-NPC-talk flag blocks the event only outside guiding. During a guide the
        // event goes on to the guide manager's own gate below.
        if (!Control.myGuideManager.IsGuiding)
        {
            if (GameStoryGUI.isJustCloseNPCTalkGUI)//刚关闭npc对话界面		
            {
                return;
            }
        }
        //引导中UI触发点击事件
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            // When the guide manager reports that UI events can't fire, nothing is switched and
            // isTouchGUIButton is left unchanged.
            return;
        }

        // Set only on the path that actually switches, and set before SwitchModule runs, so any
        // code reached from SwitchModule already sees it as true.
        SceneManager.isTouchGUIButton = true;
        SwitchModule(eventType);
    }



    /// <summary>
    /// 依据模块ID 打开模块
    /// </summary>
    /// <param name="eventType">模块ID</param>
    /// <param name="isNeedCloseAllGUI">是否需要关闭所有UI在打开新的窗口，一般只在打开功能时需要此操作</param>
    public void SwitchModule(int eventType, bool isNeedCloseAllGUI = true)
    {
        // Maps an event id to an action; ids with no case do nothing. Most module cases follow one
        // pattern: an OpenModule gate, an optional CloseAllGUI, then opening the module's GUI.
        // isNeedCloseAllGUI defaults to true, which is the value GUIEvent uses.
        switch (eventType)
        {
            //任务
            case 26:
                if (this.OpenModule(BtnFunc.renwu))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new TaskGUI(0));
                }
                break;
            //技能
            case 1:
                if (this.OpenModule(BtnFunc.jineng))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    // The skill module opens through the hero soul manager's Init rather than
                    // through guiManager.OpenGUI.
                    Control.heroSoulManager.Init(true, null);//进入武魂仓库界面
                }
                break;
            //宠物
            case 2:
                if (this.OpenModule(BtnFunc.chongwu))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
					Control.guiManager.OpenGUI(PetGUI.Instance(0,0));//0在出战位置打开宠物界面
                }
                break;
            //坐骑
            case 3:
				if (this.OpenModule(BtnFunc.zuoqi)) {
					if (isNeedCloseAllGUI) {
						Control.guiManager.CloseAllGUI ();
					}
					Control.guiManager.OpenGUI(MountGUI.Instance(0));
				}
                break;
            //法宝
            case 5:
                if (this.OpenModule(BtnFunc.fabao))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new MagicWeaponGUI(MagicWeaponGUITag.Baptize));
                }
                break;
            case 33:// 符文 
                if (this.OpenModule(BtnFunc.fuwen))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                }
                break;
            //图鉴宝典
            case 6:
                if (this.OpenModule(BtnFunc.tujian))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                }
                break;
            //阵营
			case 7:
				if (this.OpenModule (BtnFunc.zhenying)) {
					if (isNeedCloseAllGUI) {
						Control.guiManager.CloseAllGUI ();
					}
					// A bCamp of 0 shows a tip instead of HordeMainGUI. The tip is opened after
					// the optional CloseAllGUI.
					if (PlayerManager.player.bCamp == 0) {
						Control.guiManager.OpenGUI (new TipsInfoGUI (3, S._ ("完成主线任务后，即可选择加入阵营！")));
					} else {
						Control.guiManager.OpenGUI (new HordeMainGUI (2));
					}
				}
				break;
            //公会
            case 8:
                if (this.OpenModule(BtnFunc.gonghui))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
					if (PlayerManager.player.bCamp == 0)
					{
						Control.guiManager.OpenGUI (new TipsInfoGUI (3, S._ ("你需要先加入一个阵营!")));
						// Returning here ends SwitchModule directly, which has the same effect as
						// break because nothing follows the switch.
						return;
					}
                    // Three outcomes, tested in order. A player guild opens the MainInfo tab. A
                    // responded guild whose creator_id is this player opens the response view plus
                    // a tip. Otherwise the guild ranking opens with a tip. In both tip branches
                    // the tip is opened after its window.
                    if (GuildManager.PlayerGuild != null)
                    {
                        Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.MainInfo, false));
                    }
                    else if (GuildManager.ResponsedGuild != null && GuildManager.ResponsedGuild.creator_id == PlayerManager.player.id)
                    {
                        Control.guiManager.OpenGUI(new GuildResponseGUI());
                        Control.guiManager.OpenGUI(new TipsInfoGUI(3, S._("您的公会正在响应阶段,请等待其他玩家响应")));
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new GuildRankGUI(null, null, true, null));
                        Control.guiManager.OpenGUI(new TipsInfoGUI(3, S._("您当前没有公会,可以加入或创建(响应)公会")));
                    }
                }
                break;
            //好友
            case 13:
                if (this.OpenModule(BtnFunc.haoyou))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new SocialGUI(0));
                }
                break;
            //帮助
            case 27:
                if (this.OpenModule(BtnFunc.zhuchengxiaozhushou))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new HelperMainGUI(1));
                }
                break;
            //系统设置                    
            case 11:
                if (this.OpenModule(BtnFunc.shezhi))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new SettingGUI(0));
                }
                break;
            //排行
            case 12:
                if (this.OpenModule(BtnFunc.paihang))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new RankBoardGUI());
                }
                break;
            //进入背包
            case 14:
                if (this.OpenModule(BtnFunc.beibao))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    PackageGUI packGUI = new PackageGUI(true, 0);
                    PlayerEquipGUI playerEquipGUI = new PlayerEquipGUI(0, 0);
                    // The equipment and package views share one FullScreenGUI. Case 200 builds the
                    // same pair when PlayerManager.isInScene is false.
                    Control.guiManager.OpenGUI(new FullScreenGUI(playerEquipGUI, packGUI));
                }
                break;
            //副本
            case 20:

                if (this.OpenModule(BtnFunc.fuben))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(ChooseFubenGUI.Instance(-1, -1));
                }
                break;
            //活动
            case 21:
                if (this.OpenModule(BtnFunc.huodong))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new PlayEntranceGUI());
                }
                break;
            //至尊商城
            case 15:
                if (this.OpenModule(BtnFunc.shangcheng))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    // Ids 15 and 32 both open StoreBusinessGUI on the LuckyStore tab, but each is
                    // gated by a different module.
                    Control.guiManager.OpenGUI(new StoreBusinessGUI(BusinessManager.EnumStoreTab.LuckyStore));
                }
                break;

            //拍卖行
            case 16:
                if (this.OpenModule(BtnFunc.jishou))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new AuctionMainGUI());
                }
                break;
            //奖励
            case 19:
                if (this.OpenModule(BtnFunc.jiangli))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new RewardMainGUI(RewardMainGUI.enumSonGUIType.T_rewardDailySign));
                }
                break;
            //福利
            case 18:
                if (this.OpenModule(BtnFunc.fuli))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    // Ids 18 and 17 both go through rechargeAwardsManager.Init and differ only in
                    // the third argument: 0 here and 1 for id 17.
                    Control.rechargeAwardsManager.Init(true, -1, 0, null);
                }
                break;
            //跨服战场
            case 22:
                if (this.OpenModule(BtnFunc.kuafu))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new KuaFuEntranceGUI());
                }
                break;
            //首充
            case 17:
                if (this.OpenModule(BtnFunc.shouchong))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.rechargeAwardsManager.Init(true, -1, 1, null);
                }
                break;
            //VIP特权                   
            case 31:
                if (this.OpenModule((BtnFunc.vip)))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new VIPDesGUI(0));
                }
                break;
            //行节宝库
            case 32:
                if (this.OpenModule(BtnFunc.xingjiebaoku))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new StoreBusinessGUI(BusinessManager.EnumStoreTab.LuckyStore));
                }
                break;
            //组队副本
            case 101:
                if (this.OpenModule(BtnFunc.zuduifuben))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new TeamFubenGUI());
                }
                break;
            //勇者试练
            case 102:
                if (this.OpenModule(BtnFunc.yongzheshilian))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new TrialsGUI());
                }
                break;
            //极寒塔坊
            case 103:
                if (this.OpenModule(BtnFunc.jiqingtafang))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new TowerGUI());
                }
                break;
            //八卦阵法
            case 104:
                if (this.OpenModule(BtnFunc.baguazhenfa))
                {
                    // Unlike most module cases, id 104 opens its GUI without calling CloseAllGUI,
                    // whatever isNeedCloseAllGUI says. Id 111 does the same.
                    Control.guiManager.OpenGUI(new BaGuaFuBenGUI());
                }
                break;
            //全民擂台
            case 105:
                if (this.OpenModule(BtnFunc.quanminleitai))
                {

                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new ArenaGUI());
                }
                break;
            //战队竞技
            case 106:
                if (this.OpenModule(BtnFunc.zhanduijingji))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new AthleticsGUI());
                }
                break;
            //死亡火山
            case 107:
                if (this.OpenModule(BtnFunc.wuziyayun))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                }
                break;
            //解救坐骑
            case 109:
                if (this.OpenModule(BtnFunc.jiejiuzuoqi))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    // Ids 109 and 108 both open PlayEntranceGUI and pass their own event id, while
                    // id 21 uses the constructor without arguments.
                    Control.guiManager.OpenGUI(new PlayEntranceGUI(109));
                }
                break;
            //世界boss
            case 108:
                if (this.OpenModule(BtnFunc.shijieboss))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new PlayEntranceGUI(108));
                }
                break;
            //钓鱼大赛
            case 110:
                if (this.OpenModule(BtnFunc.diaoyudasai))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    // The fishing case opens no GUI. After the optional close it hands off to the
                    // package manager's NPC tracking call.
                    Control.packageManager.TrackFishingNPC();
                }
                break;
            // 藏宝图 
            case 111:
                if (this.OpenModule(BtnFunc.cangbaotu))
                {
                    Control.guiManager.OpenGUI(new CangBaoTuGUI());
                }
                break;
            // 公会活动 
            case 112:
                if (this.OpenModule(BtnFunc.gonghuihuodong))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    GuildManager.OpenGuildActivityGUI();
                }
                break;
            // 阵营活动
            case 113:
                if (this.OpenModule(BtnFunc.zhenyinghuodong))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.hordeManager.OpenHordeActivityGUI();
                }
                break;
            // 福利副本
            case 114:
                if (this.OpenModule(BtnFunc.fulifuben))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    Control.guiManager.OpenGUI(new WelfareGUI());
                }
                break;
            // 跨服要塞
            case 121:
                if (this.OpenModule(BtnFunc.kuafuyaozhan))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                }
                break;
            // 个人跨服战场
            case 122:
                if (this.OpenModule(BtnFunc.kuafugeren))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                }
                break;
            // 组队跨服战场
            case 123:
                if (this.OpenModule(BtnFunc.kuafuzudui))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                }
                break;
            // 公会跨服战场
            case 124:
                if (this.OpenModule(BtnFunc.kuafugonghuizhan))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                }
                break;
            // 阵营跨服战场
            case 125:
                if (this.OpenModule(BtnFunc.kuafuzhenyingzhan))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                }
                break;
            //查看人物属性
            case 200:
                // This case is not gated by OpenModule; the scene limit decides instead. All three
                // views are built up front, but only one of the attribute and package views is
                // used, picked by PlayerManager.isInScene.
                if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OpenPackage))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    PackageGUI packGUI = new PackageGUI(true, 0);
                    PlayerAttributeGUI playerAttrGUI = new PlayerAttributeGUI(true);
                    PlayerEquipGUI playerEquipGUI = new PlayerEquipGUI(0, 0);
                    if (PlayerManager.isInScene)
                    {
                        Control.guiManager.OpenGUI(new FullScreenGUI(playerEquipGUI, playerAttrGUI));
                    }else{
                        Control.guiManager.OpenGUI(new FullScreenGUI(playerEquipGUI, packGUI));
                    }
                }
                else
                {
                    // In a scene that forbids the view, existing GUIs are still closed when
                    // requested, so the tip is shown on a cleared screen.
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("当前场景无法查看角色属性")));
                }
                break;
            //打开/关闭菜单
            case 201:
                ToggleMenuBtn_2();
                break;
            //简易聊天界面
            case 202:
                if (isNeedCloseAllGUI)
                {
                    Control.guiManager.CloseAllGUI();
                }
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
            //增加体力
            case 203:
                if (isNeedCloseAllGUI)
                {
                    Control.guiManager.CloseAllGUI();
                }
                Control.playerManager.HandleAddTiLi();
                break;
            // 金钱充值
            case 204:
                if (isNeedCloseAllGUI)
                {
                    Control.guiManager.CloseAllGUI();
                }
                Control.playerManager.HandleAddDiamond();
                break;
            case 205:
                // The flag is cleared before ToggleMenuBtn_1 runs, so that call already sees it as
                // false.
                isNeedShowCrossNotify = false;
                //点击通知
                ToggleMenuBtn_1();
                break;

            case 206:
                //使用血瓶
                if (this.coldHPMarks == null || !this.coldHPMarks.ColdDown)
                {
                    // A potion is used only when the HP cooldown marker is missing or not cooling
                    // down, and HP_BUFF holds a positive stack. The break then skips the purchase
                    // step below.
                    if (PackageManager.HP_BUFF != null && PackageManager.HP_BUFF.iMaxStack > 0)
                    {
                        Control.packageManager.UseHpMedicine(true, PackageManager.HP_BUFF.iBufferLevel, null);
                        break;
                    }
                }

                //没有血瓶就去血瓶商店购
                if (PackageManager.HP_BUFF == null || PackageManager.HP_BUFF.iMaxStack <= 0)
                {
                    // The shop request runs only when no stack is left, so with potions in stock
                    // and the cooldown running the case does nothing. The FindGUI check stops the
                    // sell list from being requested while the quick-sell window is already open.
                    if (Control.guiManager.FindGUI(GUIDef.GUI_NPCQuickSellGUI) == null)
                    {
                        //其中模块id 10102是绕过米米币盲购判断
                        Control.businessManager.RequestNPCSellList(true, 10102, null);
                    }
                }
                break;

            // 辅助战斗
            case 207:
                //主动技能
                if (this.disableAttack)
                {
                    // disableAttack comes from the DisableAttack counter. Any positive count
                    // blocks both skill cases, 207 and 208, before any other check.
                    return;
                }
                // 引导说明法宝技能
                if (!Control.noviceGuideManager.isNeedShowMagicSkillGuide && !PlayerManager.playerState.IsDead)
                {
                    // 尚未召唤法宝
                    if (MagicWeaponManager.current_summoned_weapon < 1)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("你尚未召唤法宝"), Color.red));
                        return;
                    }
                    // 尚未装备法宝技能
                    if (MagicWeaponManager.EquipSkillID < 1)//--------没有法宝技能则提示
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("你尚未装备法宝技能"), Color.red));
                        return;
                    }
                    // The magic weapon block runs only when the guide flag is off and the player
                    // is alive. It ends the whole case when no weapon is summoned or no weapon
                    // skill is equipped (ids below 1). Otherwise it plays every effect of the
                    // summoned weapon, then falls through to the skill input below.
                    MagicWeapon mw = MagicWeaponManager.magic_weapons.Find(item => item.id == MagicWeaponManager.current_summoned_weapon);
                    if (mw && mw.weapon_effects.Count > 0)
                    {
                        //播放法宝技能特效
                        for (int ii = 0; ii < mw.weapon_effects.Count; ii++)
                        {
                            // Each effect is played at the local player's transform, with null as
                            // the first argument and VisualType.EOther as the type.
                            VisualManager.Instance.PlayVisualEffect(null, ComponentEngine.DomeSceneCore.Instance.LocalPlayerTrans
                            , mw.weapon_effects[ii], VisualType.EOther);
                        }
                    }

                }

                // A non-null avatarGameObject ends the case before any skill input is sent, but
                // after any magic weapon effects above have already played.
                if (PlayerManager.avatarGameObject != null)
                {
                    return;
                }
                if (this.clickPlayerSkill != null)
                {
                    // A clickSkillState below 0 blocks the skill. -1 flies a cooldown message, -2
                    // flies an energy message, and any other negative value returns with no
                    // message.
                    if (this.clickSkillState < 0)
                    {
                        // The message strip spans the full screen width, starts a quarter of the
                        // way down the screen, and is 40 units tall multiplied by Utils.scaleY.
                        // Example: a scaleY of 1.5 gives a 60-unit strip.
                        float fHeight = 40f * Utils.scaleY;
                        Rect contentRect = new Rect(0, Screen.height * 0.25f, Screen.width, fHeight);
                        switch (this.clickSkillState)
                        {
                            case -1:
                                Graphics.AddStringReadyToFly(
                                    S._("技能冷却中"), null, contentRect, 2.0f, -1, CommonText.str30middleStyles[7]
                                    );
                                break;
                            case -2:
                                Graphics.AddStringReadyToFly(
                                    S._("能量不足"), null, contentRect, 2.0f, -1, CommonText.str30middleStyles[5]
                                    );
                                break;
                        }
                        return;
                    }
                    // iEquipPos 0 sends the base skill with a second argument of 0; any other slot
                    // sends 1.
                    if (clickPlayerSkill.iEquipPos == 0)
                    {
                        SceneManager.sceneCore.ReceiveAttackInput(
                            this.clickPlayerSkill.iBaseSkill, 0);
                    }
                    else
                    {
                        SceneManager.sceneCore.ReceiveAttackInput(
                            this.clickPlayerSkill.iBaseSkill, 1);
                    }
                }
                break;

            // Uses the same gates and skill dispatch as 207 but without the magic weapon block,
            // and adds a dismount before the attack input.
            case 208:
                if (this.disableAttack)
                {
                    return;
                }
                if (PlayerManager.avatarGameObject != null)
                {
                    return;
                }
                if (this.clickPlayerSkill != null)
                {
                    if (this.clickSkillState < 0)
                    {
                        float fHeight = 40f * Utils.scaleY;
                        Rect contentRect = new Rect(0, Screen.height * 0.25f, Screen.width, fHeight);
                        switch (this.clickSkillState)
                        {
                            case -1:
                                Graphics.AddStringReadyToFly(
                                    S._("技能冷却中"), null, contentRect, 2.0f, -1, CommonText.str30middleStyles[7]
                                    );
                                break;
                            case -2:
                                Graphics.AddStringReadyToFly(
                                    S._("能量不足"), null, contentRect, 2.0f, -1, CommonText.str30middleStyles[5]
                                    );
                                break;
                        }
                        return;
                    }
                    // When mounted, the mount status for the player's real id is set to 0.0f with
                    // a null callback. HandleSummon is then called with the same arguments as case
                    // 223, and only after that is the skill input sent.
                    if (PlayerManager.playerState.HasMount)
                    {
                        SceneManager.sceneCore.ModifyMountStatus(
                           PlayerManager.playerState.iRealId,
                           0.0f
                            ,null//提前收回坐骑不再由客户端通知服务器
                            );
                        PlayerManager.mountManager.HandleSummon(true, -1, 1, 0, null);//提前收回坐骑不再由客户端通知服务器
                    }
                    if (clickPlayerSkill.iEquipPos == 0)
                    {
                        SceneManager.sceneCore.ReceiveAttackInput(
                            this.clickPlayerSkill.iBaseSkill, 0);
                    }
                    else
                    {
                        SceneManager.sceneCore.ReceiveAttackInput(
                            this.clickPlayerSkill.iBaseSkill, 1);
                    }
                }
                break;

            case 209:
                //目前的设定都是死亡以后则无法进入和退出自动战斗状态
                if (PlayerManager.playerState.IsDead)
                {
                    // A dead player's auto fight state is left as it is.
                    break;
                }

                // RangeHangUp is tested before AutoFight, so a scene that allows both gets hang-up
                // mode. In either mode the event turns AI control off when it is already on.
                if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.RangeHangUp))
                {
                    //挂机
                    if (PlayerManager.playerState.IsAiControl)
                    {
                        PlayerManager.playerState.EndAiControl();
                    }
                    else
                    {
                        // Starting hang-up also resets SettingGUI.iAlreadyReliveTime to 0 and
                        // posts a local message to the all channel. The AutoFight path instead
                        // passes 200f and starts the camera rotation guide.
                        Control.playerManager.StarAiControl(20f);
                        SettingGUI.iAlreadyReliveTime = 0;
                        string str_IntoRangeHangUp = S._("已开启挂机模式，您可以在系统设置中修改挂机参数。组队挂机将与队友共享任务进度，并获得额外奖励。");
                        ChatSystemManager.HandleLoaclMessage(str_IntoRangeHangUp, ChatMessageChannel.EM_CHAT_ALL);
                    }
                }
                else if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.AutoFight))
                {
                    //自动战斗
                    if (PlayerManager.playerState.IsAiControl)
                    {
                        PlayerManager.playerState.EndAiControl();
                    }
                    else
                    {
                        Control.playerManager.StarAiControl(200f);
                        //试炼，福利副本，组队副本---------自动战斗的时候镜头缓慢旋转（以显挡战斗效）
                        Control.noviceGuideManager.StartDrawRotateCameraGuid();
                    }
                }
                else
                {
                    // Scenes that allow neither RangeHangUp nor AutoFight only get a tip, and AI
                    // control is not changed.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("当前场景无法自动战斗!"), CommonText.textColors[7]));
                }
                break;
            //小地图
            case 210:
                // PilotGUI opens when isInScene is true, and MapGUI opens otherwise. Neither
                // branch closes other GUIs.
                if (PlayerManager.isInScene)
                {
                    Control.guiManager.OpenGUI(new PilotGUI());
                }
                else
                {
                    Control.guiManager.OpenGUI(new MapGUI());
                }
                break;
            //复活选择
            case 211:
                // ReliveGUI opens only when one is not already open, so repeated events don't
                // stack copies of it.
                if (Control.guiManager.FindGUI(GUIDef.GUI_ReliveGUI) == null)
                {
                    Control.guiManager.OpenGUI(new ReliveGUI());
                }
                break;
            //助战界面
            case 212:
                if (isNeedCloseAllGUI)
                {
                    Control.guiManager.CloseAllGUI();
                }
                Control.guiManager.OpenGUI(new HelperFightingGUI());
                break;
            //当期任务追踪
            case 213:
                // Tracks whichever task clickTask holds at the moment the event arrives.
                Control.taskManager.ProcessTrackTask(this.clickTask);
                break;

            //特惠30元
            case 214:
                // Ids 214, 215 and 216 differ only in the second Init argument: 30, 35 and 36.
                Control.rechargeAwardsManager.Init(true, 30, 0, null);
                break;
            //日常礼包
            case 215:
                Control.rechargeAwardsManager.Init(true, 35, 0, null);
                break;
            //日常礼包
            case 216:
                Control.rechargeAwardsManager.Init(true, 36, 0, null);
                break;
            //询问返回主城
            case 217:
                Control.guiManager.OpenGUI(new QuestionGUI(S._("是否返回主城?"), new ExitFubenQuestion(), false, -1f));
                break;

            // 显示技能升级等级条件
            case 218:
                if (this.clickPlayerSkill != null)
                {
                    // Shows the clicked skill's iUpNeedLevel in the tip. Nothing happens when
                    // clickPlayerSkill is null.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("{0}级开启该技能"), this.clickPlayerSkill.iUpNeedLevel)));
                }
                break;

            // 打开公会副本界面 
            case 219:
                // Same gate and guild branching as id 8, except that a player guild opens
                // GuildMainGUI on the Facility tab instead of MainInfo.
                if (this.OpenModule(BtnFunc.gonghui))
                {
                    if (isNeedCloseAllGUI)
                    {
                        Control.guiManager.CloseAllGUI();
                    }
                    if (PlayerManager.player.bCamp == 0)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(3, S._("你需要先加入一个阵营!")));
                        return;
                    }
                    if (GuildManager.PlayerGuild != null)
                    {
                        Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.Facility, false));
                    }
                    else if (GuildManager.ResponsedGuild != null && GuildManager.ResponsedGuild.creator_id == PlayerManager.player.id)
                    {
                        Control.guiManager.OpenGUI(new GuildResponseGUI());
                        Control.guiManager.OpenGUI(new TipsInfoGUI(3, S._("您的公会正在响应阶段,请等待其他玩家响应")));
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new GuildRankGUI(null, null, true, null));
                        Control.guiManager.OpenGUI(new TipsInfoGUI(3, S._("您当前没有公会,可以加入或创建(响应)公会")));
                    }
                }
                break;

            //召唤宠物
            case 220:
                // The pet cases compare the kfs entry keyed 2 with the player's level directly
                // instead of calling OpenModule. Nothing is shown when the level is too low.
                if (kfs[2].kaifang_dengji <= PlayerManager.player.iLevel)
                {
                    PlayerManager.petManager.HandleCallPet(true, 1, null);
                }
                break;

            //收回宠物
            case 221:
                if (kfs[2].kaifang_dengji <= PlayerManager.player.iLevel)
                {
                    // When isInScene is true the pet is recalled at once; otherwise a QuestionGUI
                    // with CallBackPetQuestion opens first.
                    if (PlayerManager.isInScene)
                    {
                        PlayerManager.petManager.HandleCallPet(true, 0, null);
                    }
                    else //其他场景强行收回需要提示扣寿命
                    {
                        var cb = new CallBackPetQuestion();
                        var q = new QuestionGUI(S._("非主城场景强行收回宠物会扣除10点寿命\n是否继续？"), cb, true, -1f);
                        Control.guiManager.OpenGUI(q);
                    }
                }
                break;

            //骑乘坐骑
            case 222:
                // Mounting is refused while AI control is on. Dismounting in case 223 has no such
                // check.
                if (PlayerManager.playerState.IsAiControl)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2,
                        string.Format(S._("自动战斗中,无法使用坐骑"))));
                }
                else
                {
                    PlayerManager.mountManager.HandleSummon(true, -1, 1, 1, null);
                }
                break;

            //下坐骑
            case 223:
                PlayerManager.mountManager.HandleSummon(true, -1, 1, 0, null);
                break;

            //显示别的玩家的技能特效
            case 224:
                // Each event flips Config.ShowOtherPlayerSkillEffect to its opposite value.
                if (Config.ShowOtherPlayerSkillEffect)
                {
                    Config.ShowOtherPlayerSkillEffect = false;
                }
                else
                {
                    Config.ShowOtherPlayerSkillEffect = true;
                }
                break;

            //组队信息
            case 225:
                // Ids 225 and 226 both scroll the side slider to the top. They differ in how the
                // side height is set and in isShowTaskBlock: false for the team block, true for
                // the task block.
                sideHeight = CalcTeamIndicatorHeight();
                sliderControl.SlideToTop();
                isShowTaskBlock = false;
                break;

            //当期任务列表
            case 226:
                Control.taskManager.SetTaskIndicatorHeight();
                sliderControl.SlideToTop();
                isShowTaskBlock = true;
                break;
				
            // 邀请好友组队
            case 227:
                // isInviting is set before the picker opens, so it is already true whenever
                // OnSelectPlayer is called back. Of the four filters, the first leaves out the
                // third argument and the other three pass false.
                isInviting = true;
                Control.guiManager.OpenGUI(new SocialMiniGUI(new Vector2(400f, 195f), OnSelectPlayer, new SocialFilter[]{
                    new SocialFilter(SocialType.Friend, S._("好友")),new SocialFilter(SocialType.Friend, S._("最近组队"), false),
					new SocialFilter(SocialType.Friend, S._("附近"), false),new SocialFilter(SocialType.Friend, S._("最近联系"),false)}
				));
				break;
				
				// 快速创建组队
            case 228:
                TeamManager.HandleCreateTeam(true, -1, null);
                break;

            // 意见反馈
            case 300:
                Control.guiManager.OpenGUI(new FeedbackGUI());
                break;
				

        }
    }

    /// <summary>
    /// Stores the focus flag in gdata and forwards it to sliderControl when one exists. With no
    /// slider, only gdata changes.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    /// <summary>
    /// 禁止主角技能
    /// </summary>
    public int DisableAttack
    {
        get
        {
            return this.iDiableAttackCount;
        }
        // Setting assigns the count outright, clamps negative values to 0, and makes disableAttack
        // true for any positive count. Example: setting 2 gives true, and setting -1 stores 0 and
        // gives false.
        set
        {
            this.iDiableAttackCount = value;
            if (this.iDiableAttackCount < 0)
            {
                this.iDiableAttackCount = 0;
            }
            this.disableAttack = this.iDiableAttackCount > 0;
        }
    }



    /// <summary>
    /// 是否隐藏全部UI标志
    /// </summary>
    public int HideAllUI
    {
        // Uses the same clamp as DisableAttack: the count never stays below 0, and isHideAll is
        // true only while it is above 0. Example: setting -3 stores 0 and clears isHideAll.
        set
        {
            iHideAllCount = value;
            if (this.iHideAllCount < 0)
            {
                this.iHideAllCount = 0;
            }
            this.isHideAll = this.iHideAllCount > 0;
        }

        get
        {
            return this.iHideAllCount;
        }
    }

    /// <summary>
    /// 设置制定快捷栏技能CD.
    /// </summary>
    /// <param name="index">Index.</param>
    /// <param name="time">Time.</param>
    /// <param name="type">技能类型(0:普通技能 1:二段技能 -1:消耗冷却).</param>
    public void ColdSkill(int index, float time, int type = 0)
    {
		// Non-positive times are ignored for types 0 and 1. Type -1 always passes this guard,
		// because it uses time only as a flag.
		if( type != -1 && time <= 0f)
        {
            return;
        }
        // An index outside skillMarks is ignored without error. Type values other than 0, 1 and -1
        // do nothing.
        if (this.skillMarks.Length > index && index >= 0)
        {
            switch(type)
            {
                case 0:
                    this.skillMarks[index].SetColdTime(time);
                    break;
                case -1:
                    // ConsumeCold gets true only when time is exactly -1. Any other value, such as
                    // 0 or 2.5, passes false.
                    this.skillMarks[index].ConsumeCold(time==-1?true:false);
                    break;
                case 1:
                    this.skillMarks[index].SetSecAttackTime(time);
                    break;
            }


        }
    }


    /// <summary>
    /// 加载静态数据
    /// </summary>
    private void LoadStaticData()
    {
        //系统开放数据解析
        FileIO kfTabFile = Resource.ReadTable("ti_kaifang.dat");

        // A missing module table leaves kfs as it was, so the helper, group and VIP steps below
        // find only what kfs already holds.
        if (kfTabFile != null)
        {
            try
            {
                // A short row count comes first, then each row is read field by field in this
                // fixed order. Reading any field out of order would shift every field after it.
                short rowNum = kfTabFile.GetShort();

                // All rows share one try block, so an exception stops at the failing row and keeps
                // the rows added before it. The error is logged and the file is still closed.
                for (int i = 0; i < rowNum; i++)
                {
                    Kaifang temp = new Kaifang();
                    temp.id = kfTabFile.GetInt();
                    temp.xu_hao = kfTabFile.GetShort();
                    temp.str_xitong_mingcheng = kfTabFile.GetString();
                    temp.type = kfTabFile.GetByte();
                    temp.xianshi_dengji = kfTabFile.GetShort();
                    temp.kaifang_dengji = kfTabFile.GetShort();
                    temp.str_picture = kfTabFile.GetString();
                    temp.str_des = kfTabFile.GetString();
                    temp.str_jiangli_des = kfTabFile.GetString();
                    temp.str_detail_des = kfTabFile.GetString();
                    // For duplicate ids the first row wins; later rows with the same id are read
                    // and dropped.
                    if (!this.kfs.ContainsKey(temp.id))
                    {
                        this.kfs.Add(temp.id, temp);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debuger.Log(ex.ToString());
            }
            // Each file is closed after its try/catch, so it is closed whether parsing finished or
            // failed.
            kfTabFile.Close();
        }

        /************************助手数据**********************/
        FileIO zhushouTFile = Resource.ReadTable("ti_zhushou.dat");
        if (zhushouTFile != null)
        {
            try
            {
                short rowNum = zhushouTFile.GetShort();
                for (int i = 0; i < rowNum; i++)
                {
                    // All five fields are read before the lookup, so the file position is correct
                    // for the next row whichever branch runs.
                    int id = zhushouTFile.GetInt();
                    int kaifangId = zhushouTFile.GetInt();
                    string name = zhushouTFile.GetString();
                    string des = zhushouTFile.GetString();
                    string iconname = zhushouTFile.GetString();
                    Kaifang km;
                    // Helpers are kept whether or not their module id is in kfs. An unknown id
                    // gives kaifangMol null, which the group step below skips when computing
                    // minLevel. This step needs kfs loaded first.
                    if (kfs.TryGetValue(kaifangId, out km))
                    {
                        ZhuShou zs = new ZhuShou();
                        zs.id = id;
                        zs.kaifangMol = km;
                        zs.name = name;
                        zs.des = des;
                        zs.iconname = iconname;
                        // Add throws on a duplicate helper id. The empty catch below then ends the
                        // read without logging, keeping the helpers added before that row.
                        zhuShous.Add(id, zs);

                    }
                    else
                    {
                        ZhuShou zs = new ZhuShou();
                        zs.id = id;
                        zs.kaifangMol = null;
                        zs.name = name;
                        zs.des = des;
                        zs.iconname = iconname;
                        zhuShous.Add(id, zs);

                    }
                }
            }
            catch (System.Exception)
            {
            }
            zhushouTFile.Close();
        }
        /********************************************************/

        /************************助手分类数据**********************/

        FileIO zhushoufeileiTFile = Resource.ReadTable("ti_zhushou_fenlei.dat");
        if (zhushoufeileiTFile != null)
        {
            try
            {
                short rowNum = zhushoufeileiTFile.GetShort();
                for (int i = 0; i < rowNum; i++)
                {

                    int id = zhushoufeileiTFile.GetInt();
                    string name = zhushoufeileiTFile.GetString();
                    string zs = zhushoufeileiTFile.GetString();

                    // Each group row becomes a ZhuShouType whose helper list and minLevel are
                    // filled from zhuShous, so the helper table must be loaded first.
                    ZhuShouType zst = new ZhuShouType();
                    zst.id = id;
                    zst.name = name;
                    zst.zhushou = new List<ZhuShou>();
                    zst.minLevel = 0;
                    // The third field is a comma-separated list of helper ids, each parsed with
                    // int.Parse. A non-numeric entry throws and ends the whole group read, while
                    // ids not in zhuShous are skipped.
                    string[] zss = zs.Split(',');
                    for (int j = 0; j < zss.Length; j++)
                    {
                        ZhuShou zstemp;
                        if (zhuShous.TryGetValue(int.Parse(zss[j]), out zstemp))
                        {
                            if (zstemp.kaifangMol != null)
                            {

                                // minLevel keeps the lowest module level among the group's
                                // helpers, with 0 meaning unset. Example: helpers at levels 20
                                // then 12 give 0, then 20, then 12. Helpers without a module leave
                                // it untouched, so a group with none of them stays at 0.
                                if (zst.minLevel == 0 || zst.minLevel > zstemp.kaifangMol.kaifang_dengji)
                                {
                                    zst.minLevel = zstemp.kaifangMol.kaifang_dengji;
                                }
                            }
                            zst.zhushou.Add(zstemp);
                        }

                    }

                    // Groups are keyed by row position i, not by the id read from the file.
                    zhuShouTypes.Add(i, zst);

                }
            }
            catch (System.Exception)
            {
            }
            zhushoufeileiTFile.Close();
        }
        /********************************************************/


        /****************** 开关**************************/
        FileIO switcherTabFile = Resource.ReadTable("ti_kaiguan.dat");

        if (switcherTabFile != null)
        {
            try
            {
                short rowNum = switcherTabFile.GetShort();

                for (int i = 0; i < rowNum; i++)
                {
                    Switcher sw = new Switcher();
                    sw.id = switcherTabFile.GetInt();
                    string str_channel = switcherTabFile.GetString();
					string str_package_id = switcherTabFile.GetString();
                    string str_version = switcherTabFile.GetString();
                    sw.enable = switcherTabFile.GetByte();
                    // The channel, package id and version fields are each split on '|' into
                    // arrays. Only the enable byte is stored as read.
                    sw.channels = str_channel.Split('|');
                    sw.packageIds = str_package_id.Split('|');
                    sw.versions = str_version.Split('|');
                    // A duplicate switch id throws here. The catch logs it and ends the read,
                    // keeping earlier rows.
                    switchers.Add(sw.id, sw);
                }
            }
            catch (System.Exception ex)
            {
                Debuger.Log(ex.ToString());
            }
            switcherTabFile.Close();
        }
        
        //因为vip功能要处理的东西较多，所以开关客户端也单独特殊处理
        if (CheckOpenModule(BtnFunc.vip))
        {
            // isNeedShowVIP follows CheckOpenModule, which ignores player level, so it depends
            // only on the vip row being present and its level not being -1. It runs after the
            // tables are read, so it sees whatever the module table added to kfs.
            isNeedShowVIP = true;
        }
        else
        {
            isNeedShowVIP = false;
        }
        /********************************/
    }

}
