/*
 * Queues and shows in-game guide prompts: items worth equipping or using, newly opened systems, a
 * trial skill in slot 6, scripted NPC dialogs and a pulsing task arrow. Items enter through
 * SetGuidProps, which filters them by the table loaded in InitGuidPropsData or by comparison with
 * worn equipment. Systems enter through SetOpenSystemInfo. CheckTheNexGuidProps and
 * CheckTheNextGuidSystem show a queued entry only when no other GUI is open, and both checks rerun
 * whenever any GUI closes. The item table, the queues and the arrow geometry are static and
 * shared, and InitGuidPropsData must run before the arrow is drawn because it computes the arrow
 * rectangles.
 */
using System;
using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;

public partial class NoviceGuideManager
{
    /// <summary>
    /// BackToSceneChecking consumes this flag once: it clears it and then offers the RaiseForceGUI
    /// prompt.
    /// </summary>
    public static bool isPlayerDeath;
    /// <summary>
    /// Trial-skill table keyed by scene base id; ChcekGuidMagicWeaponSkill loads it lazily and
    /// Reset drops it.
    /// </summary>
    private Dictionary<int, MagicWpSkillGuid> dicGuidSkillData;
    /// <summary>
    /// True only after the trial skill has been placed in slot 6 for the current scene; it is
    /// cleared at the start of every trial check.
    /// </summary>
    public bool isNeedShowMagicSkillGuide;

    /// <summary>
    /// Item guide table keyed by item template id; it stays null until InitGuidPropsData runs and
    /// becomes null again after Reset.
    /// </summary>
    public static Dictionary<int, GuidProps> dicGuidPropsData;
    /// <summary>
    /// Items waiting for a free screen, at most one entry per template id; the first SetGuidProps
    /// call creates the list.
    /// </summary>
    public static List<Props> listPropsWaitToGuid;
    public static Props curGuidProps;

    /// <summary>
    /// FIFO queue of system-open notices; CheckTheNextGuidSystem always shows and removes index 0.
    /// </summary>
    public static List<GuidSysTem> listSystemWaitToGuid;

    public NoviceGuideManager()
    {
        // Every GUI close re-runs the pending guide checks, so Control.guiManager must exist
        // before this manager is built.
        Control.guiManager.OnGUIClosed += GUIEventCallBack;
    }

    //是否显示自动战斗功能
    public static int iShowAutoFightLevel = 12;      //在12级的关卡完成之后，开启自动战斗
    public static int iAutoOpenRewardGUILevel = 10;

    //表示更多按钮上  功能助手  按钮的显示级别
    public static int iAutoOpenHelperGUILevel = 10;

    /// <summary>
    /// DrawDefaultGuidArrow stops drawing once the player's level is above this value, so only
    /// levels up to 10 see the arrow.
    /// </summary>
    public static int iShowMissionGuidLevel = 10;

    private void GUIEventCallBack(IGUI igui)
    {
        Debuger.Log("=========界面关闭，调用检测==============");
        
        // Both queues are retried on every close, and each check returns at once if another GUI is
        // still open.
        CheckTheNexGuidProps();

        CheckTheNextGuidSystem();
    }
}

#region 引导显示物品模块【欠装备检测确认】
partial class NoviceGuideManager
{
    /// <summary>
    /// One row of the item guide table; a zero in iMinLevel, iMaxLevel, iBinDing or iGuidTimes
    /// disables that condition.
    /// </summary>
    public class GuidProps
    {
        public int iPropsID;                //物品ID
        public byte iSceneType;              //场景类型  (-1、0、1、2、3、4、5、6、7、10、11)
        public short iMinLevel;            //最小级别
        public short iMaxLevel;             //最大级别
        public byte iBinDing;             //是否绑定
        public short iGuidTimes;            //引导次数
        /// <summary>
        /// Starts at iGuidTimes on load and drops by one each time the item is shown; it is only
        /// checked when iGuidTimes is non-zero.
        /// </summary>
        public short iGuidLeftTimes;            //当前玩家剩余引导次数
        public int iJumpFuBenID;            //跳转副本ID
        public int iJumpGUIID;              //跳转界面
        public int iJumpGUIParm;            //跳転界面參數
        public int iJumpNPCID;              //跳月NPC
    }

    /// <summary>
    /// One queued system-open notice, handed unchanged to OpenNewSystemGUI.
    /// </summary>
    public class GuidSysTem
    {
        public Texture2D texIcon;                   //【开启提示】的ICON
        public string strTitle;         //【开启提示】的标题
        public BtnFunc func;         //【开启系统】功能键
        public int iPram;               //【开启系统】功能参数
    }

    /// <summary>
    /// Loads the table once; later calls return early until Reset sets the dictionary back to null.
    /// </summary>
    public static void InitGuidPropsData()      //初始化引导物品配置数据
    {
        Debuger.Log("======InitGuidProps : 读取物品引导数据表");
        if (dicGuidPropsData != null)
        {
            return;
        }
        GUIResource guiRes = Control.myGuideManager.GuideRes;
        // The arrow geometry is set here, so DrawDefaultGuidArrow relies on this load having run.
        clickRect = Utils.NormalRectToFightGUIRect(new Rect(6, 226, 274, 60));//基础点击区域
        clickFlagRect = Utils.NormalRectToFightGUIRect(new Rect(158, 241, 89, 101));//基础点击区域
        // The pivots are the rectangle centres, so the scale pulse grows and shrinks in place.
        clickBgPivot = new Vector2(clickRect.x + clickRect.width * 0.5f, clickRect.y + clickRect.height * 0.5f);
        clickFlagPivot = new Vector2(clickFlagRect.x + clickFlagRect.width * 0.5f, clickFlagRect.y + clickFlagRect.height * 0.5f);

        dicGuidPropsData = new Dictionary<int, GuidProps>();
        // Rows are read in a fixed binary order: int id, byte scene, two shorts for the levels,
        // byte bind, short times, then four ints for the jump targets. The read order must match
        // the table layout.
        FileIO file = Resource.ReadTable("ti_yindao_wupin.dat", true);
        if (file != null)
        {
            int iCount = file.GetShort();
            Debuger.Log("ti_yindao_wupin = " + iCount);
            for (int i = 0; i < iCount; i++)
            {
                GuidProps guidData = new GuidProps();
                guidData.iPropsID = file.GetInt();
                guidData.iSceneType = file.GetByte();
                guidData.iMinLevel = file.GetShort();
                guidData.iMaxLevel = file.GetShort();
                guidData.iBinDing = file.GetByte();
                guidData.iGuidTimes = file.GetShort();
                guidData.iGuidLeftTimes = guidData.iGuidTimes;
                guidData.iJumpFuBenID = file.GetInt();
                guidData.iJumpGUIID = file.GetInt();
                guidData.iJumpGUIParm = file.GetInt();
                guidData.iJumpNPCID = file.GetInt();
                // When ids repeat, the first row is kept.
                if (!dicGuidPropsData.ContainsKey(guidData.iPropsID))
                {
                    dicGuidPropsData.Add(guidData.iPropsID, guidData);
                }
            }
            file.Close();
        }
    }

    /// <summary>
    /// Filters newly obtained items into the wait queue and then tries to show one; a null list
    /// still triggers the show attempt.
    /// </summary>
    public void SetGuidProps(List<Props> listProps)
    {
        if (listPropsWaitToGuid == null)
        {
            listPropsWaitToGuid = new List<Props>();
        }

        //验证获得的物品，是否需要显示让玩家手动使用
        if (listProps != null)
        {
            for (int i = 0; i < listProps.Count; i++)
            {
                // Null entries and entries without an instance id are skipped.
                if (listProps[i] == null || listProps[i].id <= 0)
                {
                    continue;
                }

                //验证数组里是否已经有同样ID的物品
                bool bIsHave = false;
                // Duplicates are matched by template id, so a second copy of an item already in
                // the queue is ignored even when it is a different instance.
                foreach (Props p in listPropsWaitToGuid)
                {
                    if (p != null && p.iPropsId > 0 && p.iPropsId == listProps[i].iPropsId)
                    {
                        bIsHave = true;
                        break;
                    }
                }

                if (bIsHave)
                {
                    continue;
                }

                // Items the player's profession cannot use are never queued.
                if (!Control.packageManager.CheckFitProfessor(listProps[i]))
                {
                    continue;
                }

                //【道具引导】验证该物品是否符合显示条件
                if (listProps[i].iBigType == EnumManager.iEnumPropsBigType[1] || listProps[i].iBigType == EnumManager.iEnumPropsBigType[4])//装备 或 7系宠
                {
                    //检测该装备是否需要引导穿戴
                    if (CheckEquipNeedGuid(listProps[i]) && !listPropsWaitToGuid.Contains(listProps[i]))
                    {
                        // Equipment needs no table row; CheckEquipNeedGuid decides by comparing it
                        // with the piece worn in the same slot.
                        listPropsWaitToGuid.Add(listProps[i]);
                    }
                }
                else
                {
                    //检测该道具是否需要引导
                    if (CheckPropsNeedGuid(listProps[i]) && !listPropsWaitToGuid.Contains(listProps[i]))
                    {
                        // Other items are queued only if they have a table row, so consumables
                        // missing from the table are never guided.
                        listPropsWaitToGuid.Add(listProps[i]);
                    }
                }
            }
        }

        // Runs even when nothing new was queued, which gives earlier entries another chance.
        CheckTheNexGuidProps();
    }

    /// <summary>
    /// 检测是否钓到了特殊的鱼，提示玩家前往渔翁处兑换奖励
    /// </summary>
    public void CheckGetSpecialFish(List<Props> listProps)
    {
        if (listProps == null)
        {
            return;
        }

        bool bIsGetFish = false;
        string strTips = string.Empty;
        // The first of the three fish ids found decides the message, and the loop stops there, so
        // later fish in the same list are ignored.
        for (int i = 0; i < listProps.Count; i++)
        {
            if (listProps[i] == null || listProps[i].id <= 0)
            {
                continue;
            }

            if (listProps[i].iPropsId == 30100108)          //季军鱼
            {
                bIsGetFish = true;
                strTips = string.Format(S._("恭喜你，钓到了<color={0}>季军鱼</color>！赶快去找渔翁兑换奖励吧！"), CommonText.strTextColors[3]);
            }
            else if (listProps[i].iPropsId == 30100109)     //亚军鱼
            {
                bIsGetFish = true;
                strTips = string.Format(S._("恭喜你，钓到了<color={0}>亚军鱼</color>！赶快去找渔翁兑换奖励吧！"), CommonText.strTextColors[4]);
            }
            else if (listProps[i].iPropsId == 30100110)     //冠军鱼
            {
                bIsGetFish = true;
                strTips = string.Format(S._("恭喜你，钓到了<color={0}>冠军鱼</color>！赶快去找渔翁兑换奖励吧！"), CommonText.strTextColors[5]);
            }

            if (bIsGetFish)
            {
                break;
            }
        }

        if (bIsGetFish)
        {
            // The handler closes the dialog on either button and, on OK, also tracks the fishing
            // NPC.
            TrackFishingNPCQuestion trackQuestion = new TrackFishingNPCQuestion();
            QuestionGUI questionGUI = new QuestionGUI(strTips, trackQuestion, S._("立即前往"), S._("稍后再说"), false, -1f, true);
            Control.guiManager.OpenGUI(questionGUI);
        }
    }

    /// <summary>
    /// 检测物品是否符合自动使用
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    private bool CheckPropsNeedGuid(Props p)
    {
        // Without a table row the item never qualifies. Example: a row with iMinLevel 10,
        // iMaxLevel 0 and iGuidTimes 2 passes for a level 12 player until two showings bring
        // iGuidLeftTimes down to 0.
        if (p == null || dicGuidPropsData == null || !dicGuidPropsData.ContainsKey(p.iPropsId))
        {
            return false;
        }
        GuidProps getProp = dicGuidPropsData[p.iPropsId];
        if (getProp.iMinLevel != 0 && PlayerManager.player.iLevel < getProp.iMinLevel)
        {
            return false;
        }
        if (getProp.iMaxLevel != 0 && PlayerManager.player.iLevel > getProp.iMaxLevel)
        {
            return false;
        }
        // A non-zero iBinDing must equal the item's bind flag exactly; zero accepts either value.
        if (getProp.iBinDing != 0 && getProp.iBinDing != (byte)p.iBinDing)
        {
            return false;
        }
        if (getProp.iGuidTimes != 0 && getProp.iGuidLeftTimes <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检测装备是否需要进行穿戴引导
    /// </summary>
    private bool CheckEquipNeedGuid(Props p)
    {
        //7系宠物主动提示
        if (p.iBigType == EnumManager.iEnumPropsBigType[4])
        {
            // Big-type [4] items are always guided, with no comparison.
            return true;
        }

        // Without worn-equipment data no other item qualifies.
        if (EquipmentManager.DressEquip == null)
        {
            return false;
        }
        for (int i = 0; i < EquipmentManager.DressEquip.Length; i++)
        {
            // Only the first worn entry with the same position is compared, and its result ends
            // the search.
            if (EquipmentManager.DressEquip[i] != null && EquipmentManager.DressEquip[i].iPosition == p.iPosition)//比较部位是否相等
            {
                if (EquipmentManager.DressEquip[i].id <= 0)//如果玩家身上的禁装为空，则主动穿戴
                {
                    return true;
                }

                // Low-level rule: at item level 40 or below with quality of at least
                // iEnumQuality[2], a higher MaxHP base stat wins. A missing stat counts as 0, so a
                // new piece with any MaxHP beats an old piece without it.
                if (p.iPropsLevel <= 40 && p.iQuality >= EnumManager.iEnumQuality[2])
                {
                    int iHpNew = 0, iHpOld = 0;
                    if (p.baseAttr != null && p.baseAttr.ContainsKey((int)ComponentEngine.EnumPropType.MaxHP))
                    {
                        iHpNew = p.baseAttr[(int)ComponentEngine.EnumPropType.MaxHP];
                    }
                    if (EquipmentManager.DressEquip[i].baseAttr != null && EquipmentManager.DressEquip[i].baseAttr.ContainsKey((int)ComponentEngine.EnumPropType.MaxHP))
                    {
                        iHpOld = EquipmentManager.DressEquip[i].baseAttr[(int)ComponentEngine.EnumPropType.MaxHP];
                    }
                    if (iHpNew > iHpOld)
                    {
                        return true;
                    }
                }
                // From level 50 a strict gain is needed: same level with better quality, same
                // quality with higher level, or both higher. Example: new 55/q3 against worn 50/q3
                // passes, and new 55/q2 against worn 50/q3 fails. Levels 41–49 never pass unless
                // the slot is empty.
                if (p.iPropsLevel >= 50)
                {
                    //比较等级
                    if (p.iPropsLevel == EquipmentManager.DressEquip[i].iPropsLevel && p.iQuality > EquipmentManager.DressEquip[i].iQuality)
                    {
                        return true;
                    }
                    //比较品质
                    if (p.iQuality == EquipmentManager.DressEquip[i].iQuality && p.iPropsLevel > EquipmentManager.DressEquip[i].iPropsLevel)
                    {
                        return true;
                    }
                    //综合对比
                    if (p.iPropsLevel > EquipmentManager.DressEquip[i].iPropsLevel && p.iQuality > EquipmentManager.DressEquip[i].iQuality)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        // No worn entry shares the position, so the item is not guided.
        return false;
    }
    
    /// <summary>
    /// 开始【道具引导】 -【使用引导职业及道具】
    /// </summary>
    public void CheckTheNexGuidProps()
    {
        // Nothing is shown while another GUI is open or data is loading; the queue stays intact
        // for the next close event.
        if (dicGuidPropsData == null ||  listPropsWaitToGuid == null || listPropsWaitToGuid.Count <= 0
            || Control.guiManager.IsHaveOpenGUI() || Control.gameStatus == Control.STATUS_LOADING_DATA)
        {
            return;
        }

        //取得引导界面当前正在显示的引导道具数据
        if (UsePropsGUI.Instance.CheckIfStillInPack())       //检查该引导物品是否还在背包里面
        {
            if (UsePropsGUI.Instance.GetGUIData() != null && UsePropsGUI.Instance.GetGUIData().isShow)       //该物品的引导条件还存在
            {
                return;
            }
        }
        else           //已经更新了背包列表数据，物品已经不存在这里面了
        {
            UsePropsGUI.Instance.Close();                        //引导界面，关闭
        }

        //清理数组里面的空数据
        if (listPropsWaitToGuid.Count <= 0)
        {
            UsePropsGUI.Instance.Close();                        //引导界面，关闭
            return;
        }

        // Scans in queue order and stops at the first eligible item. Stale entries are collected
        // and removed after the loop so the indices stay valid while iterating.
        Props getPropGuid = null;                       //判断本轮选出来的集合
        GuidProps getGuidProp = null;           //该物品的引导设置

        List<Props> listRemoveProps = new List<Props>();
        for (int i = 0; i < listPropsWaitToGuid.Count; i++)
        {
            // Reset on each pass so that after a break it holds the chosen item's row, or null for
            // equipment that has no row.
            getGuidProp = null;

            //验证该引导物品是否还存在
            if (Control.packageManager.GetPropsByGuid(listPropsWaitToGuid[i].id, EnumManager.iEnumPackage[1]) == null)
            {
                listRemoveProps.Add(listPropsWaitToGuid[i]);
                continue;
            }

            //验证该引导物品配置是否存在
            if (!dicGuidPropsData.ContainsKey(listPropsWaitToGuid[i].iPropsId))
            {
                // Items without a row are judged only inside a scene and at or above their
                // iPlayerLevel; otherwise they stay queued for a later check. Non-equipment
                // without a row also stays queued.
                if (PlayerManager.isInScene)
                {
                    //判断是否符合道具引导条件(装备穿戴)没有配置表的情况
                    if (PlayerManager.player.iLevel >= listPropsWaitToGuid[i].iPlayerLevel)
                    {
                        if (listPropsWaitToGuid[i].iBigType == EnumManager.iEnumPropsBigType[1] || listPropsWaitToGuid[i].iBigType == EnumManager.iEnumPropsBigType[4])//装备
                        {
                            if (CheckEquipNeedGuid(listPropsWaitToGuid[i]))
                            {
                                getPropGuid = listPropsWaitToGuid[i];
                                listRemoveProps.Add(listPropsWaitToGuid[i]);
                                break;
                            }
                            else//该装备为反面引导，验证后可以直接被移除数组
                            {
                                listRemoveProps.Add(listPropsWaitToGuid[i]);
                            }
                        }
                    }
                }
            }
            else
            {
                getGuidProp = dicGuidPropsData[listPropsWaitToGuid[i].iPropsId];
                // Items with a row whose level window or remaining count has run out are dropped
                // for good.
                if ((getGuidProp.iMinLevel != 0 && PlayerManager.player.iLevel < getGuidProp.iMinLevel)
                    || (getGuidProp.iMaxLevel != 0 && PlayerManager.player.iLevel > getGuidProp.iMaxLevel)
                    || (getGuidProp.iGuidTimes != 0 && getGuidProp.iGuidLeftTimes <= 0))
                {
                    listRemoveProps.Add(listPropsWaitToGuid[i]);
                    continue;
                }
                //判断该引导道具是否满足引导条件
                if (PlayerManager.player.iLevel >= listPropsWaitToGuid[i].iPlayerLevel)
                {
                    // Scene type 0 matches any scene; on a mismatch the item stays queued until a
                    // matching scene.
                    if (getGuidProp.iSceneType == 0 || getGuidProp.iSceneType == (int)SceneManager.sceneCore.eSceneType)
                    {
                        getPropGuid = listPropsWaitToGuid[i];
                        listRemoveProps.Add(listPropsWaitToGuid[i]);
                        break;
                    }
                }
            }
        }

        //把已经显示或失效的道具从数组中移除
        for (int i = 0; i < listRemoveProps.Count; i++)
        {
            listPropsWaitToGuid.Remove(listRemoveProps[i]);
        }

        if (getPropGuid != null)
        {
            // The count drops only for items that have a row with a limit; equipment without a row
            // is passed with a null row.
            if (getGuidProp != null && getGuidProp.iGuidTimes != 0)
            {
                getGuidProp.iGuidLeftTimes--;
            }
            UsePropsGUI.Instance.SetShowProps(getGuidProp, getPropGuid);
        }
        else
        {
            // No eligible item was found, so the panel closes.
            UsePropsGUI.Instance.Close();                        //引导界面，关闭
        }

    }
}
#endregion



#region 【引导确认物品打开系统】
partial class NoviceGuideManager
{
    /// <summary>
    /// Queues a system-open notice and tries to show it at once.
    /// </summary>
    public void SetOpenSystemInfo(Texture2D texIcon, string strTitle, BtnFunc func, int iPram = 0)
    {
        if (listSystemWaitToGuid == null)
        {
            listSystemWaitToGuid = new List<GuidSysTem>();
        }

        // Skill-system notices below level 8 are discarded, not deferred.
        if (func == BtnFunc.jineng && PlayerManager.player.iLevel < 8)
        {
            return;
        }

        GuidSysTem newGuidSystem = new GuidSysTem();
        newGuidSystem.texIcon = texIcon;
        newGuidSystem.strTitle = strTitle;
        newGuidSystem.func = func;
        newGuidSystem.iPram = iPram;

        // Entries are appended, so notices appear in the order they arrive.
        listSystemWaitToGuid.Add(newGuidSystem);
        CheckTheNextGuidSystem();
    }

    public void CheckTheNextGuidSystem()
    {
        // Waits unless the player is in a scene with no open GUI and no data loading; the queue is
        // kept until then.
        if (listSystemWaitToGuid == null || listSystemWaitToGuid.Count <= 0
            || Control.guiManager.IsHaveOpenGUI() || !PlayerManager.isInScene || Control.gameStatus == Control.STATUS_LOADING_DATA)
        {
            return;
        }

        //取得引导界面当前正在显示的引导数据
        if (OpenNewSystemGUI.Instance.GetGUIData() != null && OpenNewSystemGUI.Instance.GetGUIData().isShow)       //有数据正在显示
        {
            // A notice already on screen blocks the next one until a close event triggers this
            // check again.
            return;
        }

        //清理数组里面的空数据
        if (listSystemWaitToGuid.Count <= 0)
        {
            OpenNewSystemGUI.Instance.Close();                        //引导界面，关闭
            return;
        }

        //选取数组第一条数据显示
        GuidSysTem getGuidSystem = listSystemWaitToGuid[0];
        // The head is removed before it is shown, so each notice is shown at most once.
        listSystemWaitToGuid.Remove(getGuidSystem);

        if (getGuidSystem != null)
        {
            OpenNewSystemGUI.Instance.SetGuidData(getGuidSystem);
        }
        else
        {
            OpenNewSystemGUI.Instance.Close();       //引导界面，关闭
        }
    }
}
#endregion

partial class NoviceGuideManager
{
    /// <summary>
    /// On level up, reruns the equipment and fashion upgrade checks.
    /// </summary>
    public void LevelUpChecking()
    {
        //装备系统
        Debuger.Log("---------LevelUpChecking = 装备系统");
        Control.equipmentManager.CheckWitchCanDevelop();

        //时装系统
        Debuger.Log("---------LevelUpChecking = 时装系统");
        Control.fashionManager.CheckWhichFashionCanDevelop();
    }
    /// <summary>
    /// Reruns each system's availability checks after returning to a scene. The pet, mount,
    /// magic-weapon and soul checks run only if the player has that module open.
    /// </summary>
    public void BackToSceneChecking()
    {
        //宠物系统
        Debuger.Log("---------BackToSceneChecking = 宠物系统");
        if (Control.fightGUI.CheckPlayerOpenModule(BtnFunc.chongwu))
        {
            PlayerManager.petManager.ModifyAllPropCount();
        }

        //坐骑系统
        Debuger.Log("---------BackToSceneChecking = 坐骑系统");
        if (Control.fightGUI.CheckPlayerOpenModule(BtnFunc.zuoqi))
        {
            PlayerManager.mountManager.ModifyAllPropCount();
        }

        //时装系统
        Debuger.Log("---------BackToSceneChecking = 时装系统");
        Control.fashionManager.CheckWhichFashionCanDevelop();

        //装备系统
        Debuger.Log("---------BackToSceneChecking = 装备系统");
        Control.equipmentManager.CheckWitchCanDevelop();

        //技能系统
        Debuger.Log("---------BackToSceneChecking = 技能系统");
        Control.playerManager.CheckSkillCondition();

        //法宝系统
        Debuger.Log("---------BackToSceneChecking = 法宝系统");
        if (Control.fightGUI.CheckPlayerOpenModule(BtnFunc.fabao))
        {
            MagicWeaponManager.CheckPackageChange();
        }

        //武魂
        Debuger.Log("---------BackToSceneChecking = 武魂系统");
        if (Control.fightGUI.CheckPlayerOpenModule(BtnFunc.wuhun))
        {
            Control.heroSoulManager.CheckSwallowNumber();
        }

        //引导加点开启
        if (isPlayerDeath)
        {
            // The flag is cleared before opening, so the prompt appears once per death.
            isPlayerDeath = false;
            CheckIfNeedOpenGUI();
        }

        //@【超限任务】任务场景进场随机语音表
        if (SceneManager.sceneCore.iBaseId == 100010 && PlayerManager.player.iLevel > 10 && Config.language == Config.LANGUAGES[0])
        {
            // Range(0,100) yields 0–99. Values 0–30 (31%) play one voice, 31–50 (20%) play the
            // other, and 51–99 play none. This only happens in that scene, above level 10, with
            // the first configured language.
            int iRandom = UnityEngine.Random.Range(0, 100);
            if (iRandom <= 30)
            {
                Control.audioManager.PlayVoice("rs-02");
            }
            else if (iRandom <= 50)
            {
                Control.audioManager.PlayVoice("rs-30");
            }
        }

    }
    private void CheckIfNeedOpenGUI()
    {
        // Suppressed while a scripted guide is running.
        if (Control.myGuideManager.IsGuiding)
        {
            return;
        }

        //物品数量检查
        int numBag = Control.fightGUI.GetSubModuleNotifyNum(ComponentEngine.BtnFunc.beibao, 0);
        int numWarehouse = Control.fightGUI.GetSubModuleNotifyNum(ComponentEngine.BtnFunc.beibao, 1);
        int numMagic = Control.fightGUI.GetNotifyNum(ComponentEngine.BtnFunc.jineng);
        int numPet = Control.fightGUI.GetNotifyNum(ComponentEngine.BtnFunc.chongwu);
        int numMount = Control.fightGUI.GetNotifyNum(ComponentEngine.BtnFunc.zuoqi);
        int numFabao = Control.fightGUI.GetNotifyNum(ComponentEngine.BtnFunc.fabao);
        // Sums the pending notices for bag, warehouse, skills, pet, mount and magic weapon; any
        // non-zero total opens RaiseForceGUI with each count.
        int numTotel = numBag + numWarehouse + numMagic + numPet + numMount + numFabao;

        if (numTotel > 0)
        {
            Control.guiManager.OpenGUI( new RaiseForceGUI(numBag, numWarehouse, numMagic, numPet, numMount, numFabao) );
        }
    }
}

#region 【新手引导】引导任务导航到指定位置
partial class NoviceGuideManager
{
    /// <summary>
    /// Per-frame update of the two arrow pulse scales that DrawDefaultGuidArrow reads. The flag
    /// repeats a 0.5 s cycle: the first half lerps from 1.1 to 1 and the second half from 1 back to
    /// 1.1. At 0.125 s t is 0.5, giving 1.05, and at 0.375 s t is again 0.5, giving 1.05.
    /// </summary>
    public void Action()
    {
        float period = Time.time - fFlagScaleStartTime;

        if (period <= fFlagScaleDuration)
        {
            if (period < fFlagScaleDuration * 0.5f)
            {
                fFlagScale = Mathf.Lerp(1.1f, 1f, period / 0.25f);
            }
            else
            {
                // At the flag's midpoint the background pulse is armed, but only if it is idle
                // (-1).
                if (fBgScaleStartTime == -1)
                {
                    fBgScaleStartTime = Time.time;
                }
                fFlagScale = Mathf.Lerp(1f, 1.1f, (period / 0.25f) - 1f);
            }
        }
        else
        {
            // Past 0.5 s the cycle restarts from 1.1.
            fFlagScale = 1.1f;
            fFlagScaleStartTime = Time.time;
        }

        //若 fBgScale == -1 不执行该动画
        if (fBgScaleStartTime != -1)
        {
            float period2 = Time.time - fBgScaleStartTime;

            // The background pulse runs for 0.25 s with the same shape at twice the speed, then
            // returns to idle -1 until the next flag midpoint.
            if (period2 <= fClickScaleDuration)
            {
                if (period2 < fClickScaleDuration * 0.5f)
                {
                    fClickBgScale = Mathf.Lerp(1.1f, 1f, period2 / 0.125f);
                }
                else
                {
                    fClickBgScale = Mathf.Lerp(1f, 1.1f, (period2 / 0.125f) - 1f);
                }
            }
            else
            {
                fBgScaleStartTime = -1;
            }
        }
    }

    //引导箭头的坐标数据
    private static Rect clickRect;
    private static Rect clickFlagRect;
    private static Vector2 clickBgPivot;
    private static Vector2 clickFlagPivot;

    /// <summary>
    /// Starts at 0, so the first Action call sees a long elapsed time and sets it to -1 (idle).
    /// </summary>
    private float fBgScaleStartTime;
    private float fClickBgScale = 1;
    private float fFlagScale = 1.5f;
    private float fFlagScaleDuration = 0.5f;
    private float fClickScaleDuration = 0.25f;
    /// <summary>
    /// Captured when the instance is created.
    /// </summary>
    private float fFlagScaleStartTime = Time.time;
    /// <summary>
    /// Draws the pulsing task arrow only for low-level players at rest. Conditions: task block
    /// shown, menu in the second state, input enabled, no scripted guide, no open GUI or guide
    /// panel, and no active navigation path.
    /// </summary>
    public void DrawDefaultGuidArrow(GUIResource guiRes)
    {
        if (!Control.fightGUI.isShowTaskBlock)
        {
            return;
        }
        if (Control.myGuideManager.IsGuiding)
        {
            return;
        }
        if (PlayerManager.player.iLevel > iShowMissionGuidLevel)
        {
            return;
        }
        if (!Control.fightGUI.isMenuStatus_2)
        {
            return;
        }
        if (!Control.inputManager.GetState())
        {
            return;
        }
        if (Control.guiManager.IsHaveOpenGUI())
        {
            return;
        }
        if (Control.guiManager.FindGUI(GUIDef.GUI_UsePropsGUI) != null || Control.guiManager.FindGUI(GUIDef.GUI_OpenNewSystemGUI) != null)
        {
            return;
        }
        if (PlayerManager.playerState.CurrNavPathPoint != null)
        {
            return;
        }

        // Background and flag use images 3 and 4 of the passed resource, each scaled around its
        // own centre by the values from Action.
        Graphics.DrawScaleTexture(clickRect, new Vector2(fClickBgScale, fClickBgScale), clickBgPivot, guiRes.images[3], 40);
        Graphics.DrawScaleTexture(clickFlagRect, new Vector2(fFlagScale, fFlagScale), clickFlagPivot, guiRes.images[4], -1);
    }
}
#endregion

#region 【场景引导】玩家-移动镜头引导
partial class NoviceGuideManager
{
    /// <summary>
    /// Starts the camera-rotate guide only in one scene and for levels 17–20 inclusive.
    /// </summary>
    public void StartDrawRotateCameraGuid()
    {
        //try to open the camera guide layout
        if (SceneManager.sceneCore.iBaseId != 201070)
        {
            return;
        }
        if (PlayerManager.player.iLevel < 17 || PlayerManager.player.iLevel > 20)
        {
            return;
        }

        Graphics.StartCameraRotateGuid();
    }
}
#endregion

#region 【功能引导】新装备开启孔位后烙印能继承
partial class NoviceGuideManager
{
    public void ChangeEquipTips()       //更换装备后烙星和宝石也继承
    {
        // Shown to levels 15–29 for 3.5 seconds.
        if (PlayerManager.player.iLevel >= 15 && PlayerManager.player.iLevel < 30)
        {
            string str = S._("新装备已完美继承了烙星和宝石属性！");
            Control.guiManager.OpenGUI(new TipsInfoGUI(3.5f, str, false));
        }
    }
}
#endregion

#region 法宝技能体验部分
partial class NoviceGuideManager
{
    /// <summary>
    /// One row of the trial-skill table; iFuBenID is matched against the current scene's base id.
    /// </summary>
    public class MagicWpSkillGuid
    {
        public int iFuBenID;            //副本ID
        public int iMinLevel;           //最小等级
        public int iMaxLevel;           //最大等级
        public int iSkillID;            //技能ID
        public string strSkillIcon;     //技能图标
        public Texture2D texIcon;       //技能图标
        public int iSkillColdTime;      //技能冷确时间
        public string strNPCChat;       //NPC头顶聊天内容
        public string strNPCName;       //NPC名字
        public string strNPCModle;      //NPC模型资源
    }

    /// <summary>
    /// Lends a magic-weapon skill to skill slot 6 and then starts the NPC dialog. This needs a
    /// trial row for the current scene, a player level inside its inclusive range, and a
    /// magic-weapon module that is not yet open.
    /// </summary>
    public void ChcekGuidMagicWeaponSkill()     //引导法宝技能体验
    {
        Debuger.Log("======ChcekGuidMagicWeaponSkill：读取技能体验引导数据表");

        // Cleared first, so any early return leaves no trial pending.
        isNeedShowMagicSkillGuide = false;

        // The table loads once; an empty result is retried on the next call.
        if (dicGuidSkillData == null || dicGuidSkillData.Count <= 0)
        {
            dicGuidSkillData = new Dictionary<int, MagicWpSkillGuid>();
            FileIO file = Resource.ReadTable("ti_fabao_yindao.dat", true);
            if (file != null)
            {
                // Each row is read as int scene id, two shorts for the levels, int skill id, icon
                // string, int cooldown, then chat, name and model strings.
                int iCount = file.GetShort();
                Debuger.Log("ti_fabao_yindao = " + iCount);
                for (int i = 0; i < iCount; i++)
                {
                    MagicWpSkillGuid guidData = new MagicWpSkillGuid();
                    guidData.iFuBenID = file.GetInt();
                    guidData.iMinLevel = file.GetShort();
                    guidData.iMaxLevel = file.GetShort();
                    guidData.iSkillID = file.GetInt();
                    guidData.strSkillIcon = file.GetString();
                    guidData.iSkillColdTime = file.GetInt();
                    guidData.strNPCChat = file.GetString();
                    guidData.strNPCName = file.GetString();
                    guidData.strNPCModle = file.GetString();
                    // When scene ids repeat, the first row is kept.
                    if (!dicGuidSkillData.ContainsKey(guidData.iFuBenID))
                    {
                        dicGuidSkillData.Add(guidData.iFuBenID, guidData);
                    }
                }
                file.Close();
            }
        }

        //检测数据有效性
        if (dicGuidSkillData == null || dicGuidSkillData.Count <= 0)
        {
            return;
        }

        //try to set the skill data
        if (PlayerManager.playerSkills == null || PlayerManager.playerSkills.Length < 7 || PlayerManager.playerSkills[6] == null)
        {
            // Slot 6 must exist; a shorter skill array skips the trial.
            return;
        }
        if (!dicGuidSkillData.ContainsKey(SceneManager.sceneCore.iBaseId))      //当前地图无引导
        {
            if (!Control.fightGUI.CheckPlayerOpenModule(ComponentEngine.BtnFunc.fabao))     //法宝系统还未开放，设置状态
            {
                // In a scene without a trial while the module is locked, slot 6 is set to state 1.
                PlayerManager.playerSkills[6].iCurrState = 1;
            }
            return;
        }

        MagicWpSkillGuid useSkill = dicGuidSkillData[SceneManager.sceneCore.iBaseId];    //该NPC插入的技能数据

        if (useSkill == null)
        {
            return;
        }
        if (useSkill.iMinLevel > PlayerManager.player.iLevel || useSkill.iMaxLevel < PlayerManager.player.iLevel)
        {
            return;
        }

        //验证到达引导标准后，法宝系统还未开放，替换技能图片
        if (Control.fightGUI.CheckPlayerOpenModule(ComponentEngine.BtnFunc.fabao))
        {
            // Once the module is open, the player's real skill stays in the slot.
            return;
        }

        #region 法宝技能-技能数据填充
        PlayerSkill skill = PlayerManager.playerSkills[6];         //FB替换技能的数据
        // The old icon is freed by its name before strName is cleared below; reversing these steps
        // would lose the name.
        if (skill.texPicture)
        {
            Resource.FreeIcon(skill.strName);              //释放技能小图标
        }
        skill.iCurrState = 3;                   //技能图标状态改为当前学习状态【灰色图片】
        skill.strName = string.Empty;                   //技能名字
        skill.strIcon = useSkill.strSkillIcon;          //技能图标
        skill.iBaseSkill = useSkill.iSkillID;           //技能ID
        skill.iBaseLevel = 1;                  //基础技能等级
        skill.iRealSkill = useSkill.iSkillID;           //真实技能ID
        skill.iRealLevel = 1;                  //真实技能等级
        skill.strDes = string.Empty;                    //技能描叙
        skill.strNextDes = string.Empty;                    //
        skill.texPicture = Resource.GetIcon(skill.strIcon);              //图片
        skill.fColdTime = useSkill.iSkillColdTime;              //冷确时间

        // 计算技能
        SkillData skData = new SkillData();
        skData.iBaseSkillId = skill.iBaseSkill;
        skData.iRealSkillId = skill.iRealSkill;
        skData.iCostEnergy = 0; //无消耗
        // Position 6 ties the skill data to the same slot, and an energy cost of 0 makes the trial
        // free.
        skData.iPos = 6;             //技能位置
        skData.iRecoveryEnergy = skill.iRecoveryEnergy;
        skData.fColdTime = skill.fColdTime;
        skData.fReduceEnergy = skill.fReduceEnergy;
        skData.fReduceSkillCold = skill.fReduceSkillCold;
        skData.fHarmAddRate = skill.fHarmAddRate;
        skData.iExtraBuff = skill.iExtraBuff;
        skData.fAttackRange = FightManager.Instance.GetSkillRange(skData.iBaseSkillId);
        PlayerManager.playerState.AddSkillData(skData);                 //添加该技能
        // Visuals are loaded only if the fight manager does not already have this skill.
        if (!FightManager.Instance.GetSkill(useSkill.iSkillID))
        {
            Control.skillManager.LoadSkillVisual(useSkill.iSkillID);                    //加载该技能资源
        }

        isNeedShowMagicSkillGuide = true;
        #endregion

        #region 技能使用指引聊天对白
        MagicWeaponSkillGuideChat(useSkill);
        #endregion
    }

    private void MagicWeaponSkillGuideChat(MagicWpSkillGuid Magic)
    {
        //引导NPC头顶聊天对白字符串解析
        StoryInfo addStory = new StoryInfo();
        addStory.id = 1;
        string str = Magic.strNPCChat;
        // Entries are split by '|', each in the form 'position#face#name#words'; '~' or an empty
        // string leaves dialogInfos null. Example: '1#0#Guide#Hello' gives one entry at position
        // 1.
        if (str != null && str != "~" && str.Length > 0)
        {
            string[] strs = str.Split('|');
            addStory.dialogInfos = new DialogInfo[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                addStory.dialogInfos[i] = new DialogInfo();
                string[] strChild = strs[i].Split('#');
                // A malformed entry is logged and left as an empty DialogInfo; a non-numeric
                // position makes int.Parse throw.
                if (strChild.Length != 4)
                {
                    Debuger.LogError("Error: storyInfo.id " + addStory.id);
                    Debuger.LogError("Error: 法宝技能体验：对白剧情填写错误，第" + i + "条。。。");
                    continue;
                }
                addStory.dialogInfos[i].iPosition = int.Parse(strChild[0]);
                addStory.dialogInfos[i].strFace = strChild[1];
                addStory.dialogInfos[i].strName = strChild[2];
                addStory.dialogInfos[i].strWords = strChild[3];
            }
        }
        addStory.iGuanQiaID = Magic.iFuBenID;        //关卡编号
        addStory.iRenWuID = -1;                        //任务编号
        addStory.storyType = EnumStoryType.Dialog;

        Control.guiManager.OpenGUI(new GameStoryGUI(addStory, Magic.strNPCName, Magic.strNPCModle));
    }
}
#endregion

#region 【新手引导】抓宠【野外挂机杀怪抓宠】 新手引导 聊天对白
partial class NoviceGuideManager
{
    /// <summary>
    /// 聊天框 - 野外挂机杀怪抓宠 新手引导
    /// </summary>
    public void CatchPetChatGuid()
    {
        // Only for levels 23–27, and only in that one wild scene.
        if (PlayerManager.player.iLevel < 23 || PlayerManager.player.iLevel > 27)
        {
            return;
        }
        if (SceneManager.sceneCore.eSceneType == ESceneType.EWild)
        {
            if (SceneManager.sceneCore.iBaseId == 308001)
            {
                StoryInfo addStory = new StoryInfo();
                addStory.id = 1;
                addStory.dialogInfos = new DialogInfo[1];
                addStory.dialogInfos[0] = new DialogInfo();
                addStory.dialogInfos[0].iPosition = 1;
                addStory.dialogInfos[0].strFace = "0";
                addStory.dialogInfos[0].strName = "Target";
                addStory.dialogInfos[0].strWords = S._("Player，欢迎来到野外！在这里<color=red>挂机杀怪</color>可以<color=red>抓宠</color>哦！当然~你也可以满地图的去寻找变异宠物哦");
                addStory.iGuanQiaID = 308001;        //关卡编号
                addStory.iRenWuID = -1;                        //任务编号
                addStory.storyType = EnumStoryType.Dialog;

                Control.guiManager.OpenGUI(new GameStoryGUI(addStory, S._("护卫队-鱼儿"), "npc_xingguangjinweinv"));
            }
        }
    }
}
#endregion

#region 【物品引导】提示玩家使用等级礼盒
partial class NoviceGuideManager
{
    public void CheckUseLevelBox(int iLevel)
    {
        // Levels 10–40 inclusive, and not during a scripted guide.
        if (iLevel < 10 || iLevel > 40 || Control.myGuideManager.IsGuiding)
        {
            return;
        }

        //当玩家身上有空间经验贝壳的时候
        Props getProp = Control.packageManager.GetPropsByID(50301301);
        if (getProp != null && iLevel >= getProp.iPlayerLevel)
        {
            List<Props> listProps = new List<Props>();
            listProps.Add(getProp);
            SetGuidProps(listProps);
            return;
        }
        getProp = Control.packageManager.GetPropsByID(50301302);
        if (getProp != null && iLevel >= getProp.iPlayerLevel)
        {
            List<Props> listProps = new List<Props>();
            listProps.Add(getProp);
            SetGuidProps(listProps);
            return;
        }
        getProp = Control.packageManager.GetPropsByID(50301303);
        if (getProp != null && iLevel >= getProp.iPlayerLevel)
        {
            List<Props> listProps = new List<Props>();
            listProps.Add(getProp);
            SetGuidProps(listProps);
            return;
        }
        getProp = Control.packageManager.GetPropsByID(50301304);
        if (getProp != null && iLevel >= getProp.iPlayerLevel)
        {
            List<Props> listProps = new List<Props>();
            listProps.Add(getProp);
            SetGuidProps(listProps);
            return;
        }
        getProp = Control.packageManager.GetPropsByID(50301316);
        if (getProp != null && iLevel >= getProp.iPlayerLevel)
        {
            List<Props> listProps = new List<Props>();
            listProps.Add(getProp);
            SetGuidProps(listProps);
            return;
        }
    }
}
#endregion

public partial class NoviceGuideManager
{
    /// <summary>
    /// Drops every table and queue and closes both guide panels. The next InitGuidPropsData reloads
    /// the table, which restores each iGuidLeftTimes to its full count.
    /// </summary>
    public void Reset()
    {
        if (dicGuidPropsData != null)
        {
            dicGuidPropsData.Clear();
            dicGuidPropsData = null;
        }
        if (dicGuidSkillData != null)
        {
            dicGuidSkillData.Clear();
            dicGuidSkillData = null;
        }
        if (listPropsWaitToGuid != null)
        {
            listPropsWaitToGuid.Clear();
            listPropsWaitToGuid = null;
        }
        if (listSystemWaitToGuid != null)
        {
            listSystemWaitToGuid.Clear();
            listSystemWaitToGuid = null;
        }
        OpenNewSystemGUI.Instance.Close();
        UsePropsGUI.Instance.Close();
    }
}
