/*
 * Maps numeric menu item codes to actions on the item held in targetProps: using, splitting,
 * discarding, equipping, trading, moving, and opening related windows. Callers set targetProps and
 * then pass a code to Call, or call UseConsumeProps, which picks the code from the item's second
 * type. Call plays a click sound and routes codes by range. Every defined code lies between 102
 * and 176 and is handled in HandleLess200, which calls the package, equipment, business and other
 * managers or opens a GUI. Some codes only show a tip, and special item kinds go through the
 * private helpers at the end.
 */
using UnityEngine;
using ComponentEngine;

public class GameMenuItem : IMenuItem {
    /// <summary>
    /// Every code below lies in the 101 to 200 band that Call sends to HandleLess200; GameMenuGUI
    /// passes these values from its short array, so changing a value changes which action a menu
    /// entry runs.
    /// </summary>
    public const short MENUITEM_EQUIP_TILIAN = 102;	//装备提炼
    public const short MENUITEM_VIEW_DROP = 103;	//查看掉落	map[290]
    public const short MENUITEM_SPLIT_PROPS = 104;	//拆分		map[289]
    public const short MENUITEM_THROW_PROPS = 106;	//丢弃		map[291]
    public const short MENUITEM_SHOW_PROPS = 107;	//展示		map[293] 
    public const short MENUITEM_COMPOSE_STONE = 109;//合成宝石	
	public const short MENUITEM_COMPOSE_STONEONEKEY = 110;	//一键合成
    public const short MENUITEM_EQUIP_DUIHUAN = 111;        // 装备兑换
	public const short MENUITEM_USE_STONE= 112;             //使用宝石
	
    public const short MENUITEM_DRESS_EQUIP = 120;  //穿上装备
    public const short MENUITEM_TAKEOFF_EQUIP = 121;    //卸下装备
	public const short MENUITEM_DRESS_FASHION = 122;  //穿上时装
    public const short MENUITEM_TAKEOFF_FASHION = 123;    //卸下时装
    public const short MENUITEM_TRY_DRESS = 124; //试穿
    public const short MENUITEM_FASHION_BREAK = 125;    //时装拆分
    
    public const short MENUITEM_PUTON_PACKAGE = 130;    //放到随身
    public const short MENUITEM_PUTON_WAREHOUSE = 131;  //放到仓库
    
    public const short MENUITEM_BUY_FROM_NPC = 140;     //购买
    public const short MENUITEM_BUY_BACK = 141;     //回购
    public const short MENUITEM_SOLD_TO_NPC = 142;  //出售
    public const short MENUITEM_BUY_FROM_AUCTION = 143; //整颗一口价购买
    public const short MENUITEM_BUY_FROM_STORE = 144;   // 购物
    public const short MENUITEM_EMAIL_SELLER = 145;     // 联系出售者

    public const short MENUITEM_USE_BOX = 160;	//使用宝箱
    public const short MENUITEM_USE_PACKAGE = 161;	//使用礼包
    public const short MENUITEM_USE_MEDICINES = 162;	//使用药品
    public const short MENUITEM_USE_PET = 163;	//使用宠物
    public const short MENUITEM_USE_MOUNT = 164;	//使用坐骑
    public const short MENUITEM_USE_FASHION = 165;	//使用时装
    public const short MENUITEM_USE_CHENGHAO = 166;	//使用称号卡
    public const short MENUITEM_USE_DAIZHANJUAN = 167;	//使用逮战卷
    public const short MENUITEM_USE_JIFENJUAN = 168;	//使用积分卷
    public const short MENUITEM_USE_CANGBAOTU = 169;	//使用藏宝图
    public const short MENUITEM_USE_GUILDPROPS = 170;	//使用帮会类道具
    public const short MENUITEM_USE_FASHION_SUIPIAN = 171;	//使用时装碎片类道具
    public const short MENUITEM_USE_PET_PROPS = 172;  //使用宠物类道具
    public const short MENUITEM_USE_EXPAND_PROPS = 173;  //使用扩展类道具
    public const short MENUITEM_USE_DULI_PROPS = 174;  //使用堕灵类道具
    public const short MENUITEM_USE_DAIBI_PROPS = 175;  //使用代币类道具
    public const short MENUITEM_USE_FABAO_PROPS = 176;  //使用法宝类道具

    /// <summary>
    /// The item the action applies to; most cases read it without a null check, so it must be set
    /// before Call for any code that uses an item.
    /// </summary>
    public Props targetProps;
    public long targetID = -1;
    public string targetName = string.Empty;

    public GameMenuItem()
    { }

    public void Call(int type)
    {
		// The sound plays for every code, including those no handler acts on.
		Control.audioManager.PlaySound("yx_ui_dianji", 0,0);
        // Codes up to 100, from 101 to 200, and from 201 to 300 go to three handlers; the first
        // and last handlers take no action, and codes above 300 only play the sound.
        if (type <= 100)
            HandleLess100(type);
        else if (type <= 200)
            HandleLess200(type);
        else if (type <= 300)
            HandleLess300(type);
    }

    private void HandleLess100(int type)
    {
    }

    private void HandleLess200(int type)
    {
        switch (type)
        {
            case MENUITEM_EQUIP_TILIAN: //装备提炼
                Control.packageManager.HandleExtractOne();
                break;
            case MENUITEM_VIEW_DROP://查看掉落 
                Control.guiManager.OpenGUI(new PropsDropInfoGUI(targetProps));
                break;
            case MENUITEM_SPLIT_PROPS://拆分
                // The split count is entered through a number pad that receives the item through
                // InputSplitNum, so nothing is split before the player enters a number.
                InputSplitNum splitInput = new InputSplitNum();
                splitInput.SetProps(targetProps);
                NumberPadGUI splitPad = new NumberPadGUI(splitInput, S._("输入拆分数量"));
                Control.guiManager.OpenGUI(splitPad);
                break;
            case MENUITEM_THROW_PROPS://丢弃
                ThrowPropsQuestion q = new ThrowPropsQuestion();
                q.SetData(targetProps);
                // The discard confirmation colours the name by the item's quality and shows its
                // current stack count; ThrowPropsQuestion keeps the item for the answer.
                string throwText = string.Format(S._("是否销毁<color={0}>[{1}]</color>x{2}?"), CommonText.strTextColors[targetProps.iQuality], targetProps.strName, targetProps.iCurStack);
                QuestionGUI throwGui = new QuestionGUI(throwText, q, false, -1f, true);
                Control.guiManager.OpenGUI(throwGui);
                break;
            case MENUITEM_SHOW_PROPS://展示
                // Appends the item link to whatever is already in the chat input, then opens the
                // chat window.
                ChatMainGUI.Instance.InputContent += ChatSystemGUI.RegistPropInfo(targetProps);
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
            case MENUITEM_COMPOSE_STONE://合成宝石
                // Single compose and one-key compose call the same method and differ only in the
                // count passed, 1 here and 100 below.
                Control.packageManager.HanlePropsQuickPut(targetProps, 1);
                break;
            case MENUITEM_COMPOSE_STONEONEKEY://一键合成
                Control.packageManager.HanlePropsQuickPut(targetProps, 100);
                break;
			case MENUITEM_USE_STONE://使用宝石
                Control.packageManager.UseStones(targetProps);
                break;
            case MENUITEM_EQUIP_DUIHUAN:
                // The exchange shop id is picked by item level: 60, 70, 80, 90 and 100 map to
                // 10202 through 10206, so level 80 opens 10204; any other level keeps 10201.
                int id = 10201;
                if (targetProps.iPropsLevel == 60)
                {
                    id = 10202;
                }
                else if (targetProps.iPropsLevel == 70)
                {
                    id = 10203;
                }
                else if (targetProps.iPropsLevel == 80)
                {
                    id = 10204;
                }
                else if (targetProps.iPropsLevel == 90)
                {
                    id = 10205;
                }
                else if (targetProps.iPropsLevel == 100)
                {
                    id = 10206;
                }
                Control.guiManager.OpenGUI(new NPCBusinessGUI(id, S._("兑换商店")));
                break;
            case MENUITEM_DRESS_EQUIP://换上装备
                Control.equipmentManager.HandleChangeEquip(targetProps);
                break;
            case MENUITEM_TAKEOFF_EQUIP://脱下装备
                // Take-off passes the item's equipment position, not its id.
                Control.equipmentManager.ChangeEquipment(true, targetProps.iPosition, -1L, null);
                break;
			case MENUITEM_DRESS_FASHION://换上时装
                // The dress, take-off and try-on fashion codes only show a tip message.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("穿上时装，未处理！~"), false));
                break;
            case MENUITEM_TAKEOFF_FASHION://脱下时装
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("卸下时装，未处理！~"), false));
                break;
            case MENUITEM_TRY_DRESS://试穿
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("时装试穿，未处理！~"), false));
                break;
            case MENUITEM_FASHION_BREAK://时装拆分
                Control.fashionManager.SplitFashion(targetProps);
                break;
            case MENUITEM_PUTON_PACKAGE://放到随身
                // The two move codes pass the item's slot and differ only in the second argument:
                // 2 for the put-to-package code, 1 for the put-to-warehouse code.
                Control.packageManager.MoveProps(true, 2, (short)targetProps.iWeiZhi, null);
                break;
            case MENUITEM_PUTON_WAREHOUSE://放到仓库
                Control.packageManager.MoveProps(true, 1, (short)targetProps.iWeiZhi, null);
                break;
            case MENUITEM_BUY_FROM_NPC://购买
                // NPC purchase, buy-back and store purchase share one business call; buy-back
                // changes only the last flag, and the store purchase passes 1 as the first
                // argument.
                Control.businessManager.HandleBuyFromNPCAndStore(0,1, false);
                break;
            case MENUITEM_BUY_BACK://回购
                Control.businessManager.HandleBuyFromNPCAndStore(0,1, true);
                break;
            case MENUITEM_SOLD_TO_NPC://出售
                Control.packageManager.HandleSoldToNPC();
                break;
            case MENUITEM_BUY_FROM_AUCTION://整颗，一口价，双击购买
                Control.businessManager.HandleBuyFromAuction();
                break;
            case MENUITEM_BUY_FROM_STORE://点击直接购买
                Control.businessManager.HandleBuyFromNPCAndStore(1,1, false);
                break;
            case MENUITEM_EMAIL_SELLER://联系出售者
                // The only case here that checks targetProps for null; it also needs the seller
                // data in businessAttr.
                if (targetProps == null || targetProps.businessAttr == null)
                    return;
                SocialGUI.WriteMailToPlayer(-1, targetProps.businessAttr.strSeller, 
                    string.Format(S._("寄售行【{0}】咨询"), targetProps.strName));
                break;
			case MENUITEM_USE_BOX://使用宝箱
            case MENUITEM_USE_PACKAGE://使用礼包
                // A stack larger than one opens a number pad for the quantity; a single item is
                // used at once with quantity 1.
                if (targetProps.iCurStack > 1)
                {
                    InputPropsUseNum i = new InputPropsUseNum();
                    i.SetPropsGuid(targetProps.id, targetProps.iCurStack);
                    NumberPadGUI np = new NumberPadGUI(i, S._("请输入使用数量"));
                    Control.guiManager.OpenGUI(np);
                }
                else
                {
                    Control.packageManager.UseTreasureBox(true, targetProps.id, 1, null);
                }
                break;
            case MENUITEM_USE_MEDICINES://使用药品
                // Only the first medicine third type is used directly, at the item's level; the
                // second type and any other type show a tip.
                if (targetProps.iThirdType == EnumManager.iEnumMedicineThirdType[1])
                {
                    Control.packageManager.UseHpMedicine(true, targetProps.iPropsLevel, null, targetProps.id);
                }
                else if (targetProps.iThirdType == EnumManager.iEnumMedicineThirdType[2])
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("使用BUFF药品，未处理！~"), false));
				}
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format(S._("使用药品类型[{0}]，未处理！~"), targetProps.iThirdType), false));
                }
                break;
			case MENUITEM_USE_MOUNT://使用坐骑
                // An item whose required level is above the player's shows a tip and returns
                // before the use request; the pet case below does the same.
                if (targetProps.iPlayerLevel > PlayerManager.player.iLevel)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("未达到使用等级！"), false));
                    return;
                }
                PlayerManager.mountManager.HandleUseCard(true, targetProps.id, null);
				break;
			case MENUITEM_USE_PET://使用宠物
                if (targetProps.iPlayerLevel > PlayerManager.player.iLevel)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("未达到使用等级！"), false));
                    return;
                }
                PlayerManager.petManager.HandleUseEgg(true, targetProps.id, null);
				break;
			case MENUITEM_USE_FASHION://使时装
                Control.fashionManager.UseFashion(targetProps);
				break;
			case MENUITEM_USE_CHENGHAO://使用称号卡
                HonorManager.UseProp(true, targetProps.id, null);
				break;
			case MENUITEM_USE_DAIZHANJUAN://使用逮战卷
                // The arena and points items are both used with a quantity of 1.
                Control.arenaManager.HandleUseTishen(true, targetProps.id, 1, null);
				break;
			case MENUITEM_USE_JIFENJUAN://使用积分卷
                Control.athleticsTeamManager.HandleUseJifenShangxian(true, targetProps.id, 1, null);
				break;
			case MENUITEM_USE_CANGBAOTU://使用藏宝图
                CollectionManager.GetTreasurePosition(true, targetProps.iPropsId, null);
				break;
			case MENUITEM_USE_GUILDPROPS://使用门派道具
                // As with boxes, a stack above one asks for a quantity through a number pad with a
                // guild use event; a single item is used at once.
                if (targetProps.iCurStack > 1)
                {
                    NumberPadGUI np = new NumberPadGUI(new GuildManager.UsePropEvent(targetProps.id, targetProps.iCurStack), S._("请输入使用数量"));
                    Control.guiManager.OpenGUI(np);
                }
                else
                {
                    GuildManager.UseGuildProp(true, targetProps.id, 1, null);
                }
				break;
            case MENUITEM_USE_FASHION_SUIPIAN:
                #region 使用时装碎片
                // Fragment ids 30300001 to 30300005 select a fashion type index; any other id
                // keeps index 0.
                int index = 0;
                if (targetProps.iPropsId == 30300001)
                {
                    index = (int)EnumManager.FashionType.JinYi;
                }
                else if (targetProps.iPropsId == 30300002)
                {
                    index = (int)EnumManager.FashionType.KuaSu;
                }
                else if (targetProps.iPropsId == 30300003)
                {
                    index = (int)EnumManager.FashionType.QieGe;
                }
                else if (targetProps.iPropsId == 30300004)
                {
                    index = (int)EnumManager.FashionType.XianJuShi;
                }
                else if (targetProps.iPropsId == 30300005)
                {
                    index = (int)EnumManager.FashionType.XingMeng;
                }

                // Acts only when the full-screen attribute window is found; otherwise this code
                // does nothing beyond the sound.
                FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIType.PLAYERATTRIBUTEGUI_SC);
                if (fullScreenGUI != null)
                {
                    // Sets a new equip view as the left panel unless one is already shown, in
                    // which case that view is updated in place.
                    if (fullScreenGUI.GetLeftGUIID() != (int)GUIType.PLAYEREQUIPGUI)
                    {
                        PlayerEquipGUI playerEquipGUI = new PlayerEquipGUI(0, 0);
                        playerEquipGUI.isShowEquipWindow = false;
                        playerEquipGUI.iSelectIndex = index;
                        fullScreenGUI.SetLeftIGUI(playerEquipGUI);
                    }
                    else
                    {
                        ((PlayerEquipGUI)fullScreenGUI.GetLeftGUI()).isShowEquipWindow = false;
                        ((PlayerEquipGUI)fullScreenGUI.GetLeftGUI()).iSelectIndex = index;
                    }

                    // The right panel opens on the exchange grid for the chosen fashion type.
                    FashionStrengthenGUI gui = new FashionStrengthenGUI(true, FashionStrengthenGUI.EnumSelectGrid.DuiHuan);
                    gui.SetTargetFashion(index);
                    fullScreenGUI.SetRightGUI(gui);
                }
                #endregion
                break;
			case MENUITEM_USE_PET_PROPS://使用宠物道具
                // The pet window opens only when the pet module is open and the scene allows pets;
                // third types at indexes 6, 3 and 5 of the pet table open tabs 0, 1 and 2, and any
                // other type opens tab 0.
                if (Control.fightGUI.OpenModule(BtnFunc.chongwu))
                {
                    if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.TakePet))
					{
                        if (targetProps.iThirdType == EnumManager.iEnumPetThirdType[6])
                        {
                            Control.guiManager.OpenGUI(PetGUI.Instance(0, targetProps.iPropsId));
                        }
                        else if (targetProps.iThirdType == EnumManager.iEnumPetThirdType[3])
                        {
                            Control.guiManager.OpenGUI(PetGUI.Instance(1, targetProps.iPropsId));
                        }
                        else if (targetProps.iThirdType == EnumManager.iEnumPetThirdType[5])
                        {
                            Control.guiManager.OpenGUI(PetGUI.Instance(2, targetProps.iPropsId));
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(PetGUI.Instance(0, targetProps.iPropsId));
                        }
                    }
                    else
					{
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("当前场景无法打开宠物界面"), false));
                    }
                }
                break;
			case MENUITEM_USE_EXPAND_PROPS://使用扩展道具
                Control.packageManager.UseExpandProps(true, targetProps.id, null);
				break;
			case MENUITEM_USE_DULI_PROPS://使用堕灵道具
                UseDuLiProps();
				break;
			case MENUITEM_USE_DAIBI_PROPS://使用代币道具
                UseDaiBiProps();
				break;
			case MENUITEM_USE_FABAO_PROPS://使用法宝道具
                UseFaBaoProps();
				break;
        }
    }

    private void HandleLess300(int type)
    {
    }

    /// <summary>
    /// 使用消耗品
    /// </summary>
    public void UseConsumeProps()
    {
        if (targetProps == null)
            return;

        // Checks indexes 1 to 10 of the consumable type table in order and forwards the first
        // match to Call; a null item or an unmatched type does nothing.
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[1])
        {//宝箱
            Call(GameMenuItem.MENUITEM_USE_BOX);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[2])
        {//药品
            Call(GameMenuItem.MENUITEM_USE_MEDICINES);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[3])
        {//礼包
            Call(GameMenuItem.MENUITEM_USE_PACKAGE);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[4])
        {//坐骑卡
            Call(GameMenuItem.MENUITEM_USE_MOUNT);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[5])
        {//宠物卡
            Call(GameMenuItem.MENUITEM_USE_PET);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[6])
        {//称号卡
            Call(GameMenuItem.MENUITEM_USE_CHENGHAO);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[7])
        {//逮战勋章
            Call(GameMenuItem.MENUITEM_USE_DAIZHANJUAN);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[8])
        {//积分卷
            Call(GameMenuItem.MENUITEM_USE_JIFENJUAN);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[9])
        {//藏宝图
            Call(GameMenuItem.MENUITEM_USE_CANGBAOTU);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[10])
        {//门派道具
            Call(GameMenuItem.MENUITEM_USE_GUILDPROPS);
            return;
        }
    }

    /// <summary>
    /// 使用堕灵道具
    /// </summary>
    private void UseDuLiProps()
    {
        if (targetProps == null)
            return;

        // Makes sure the left panel is an equip view, asks it for a worn equipment item and opens
        // the strengthening panel on it as the weapon target.
        if (targetProps.iPropsId == (int)EnumManager.EnumDuLiProps.WeaponEffect)
        {//强化武器在装备界面  进入强化界面
            //打开人物装备界面 定位到武器界面
            FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIType.PLAYERATTRIBUTEGUI_SC);
            if (fullScreenGUI != null)
            {
                if (fullScreenGUI.GetLeftGUIID() != (int)GUIType.PLAYEREQUIPGUI)
                {
                    PlayerEquipGUI playEquipGUI = new PlayerEquipGUI(0, 0);
                    fullScreenGUI.SetLeftIGUI(playEquipGUI);
                }

                // 打开强化装备界面 定位到武器
                Props weapon = ((PlayerEquipGUI)fullScreenGUI.GetLeftGUI()).FundAndSelectOneDressEquip();
                // With no worn equipment a red tip is shown and no panel opens.
                if (weapon == null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("没有身着装备"), Color.red, false));
                    return;
                }

                EquipStrengthenGUI gui = new EquipStrengthenGUI(true, null, EquipStrengthenGUI.EnumEquipStrengGrid.Null);
                gui.SetTargetEquip(weapon, (int)EnumManager.EnumWhichTargetEquip.WuQi);
                fullScreenGUI.SetRightGUI(gui);
            }
        }
        else if (targetProps.iPropsId == (int)EnumManager.EnumDuLiProps.MagicWeaponBaptize)
        {//法宝洗练卡	使用出法宝洗练界面
            // The magic weapon baptize, mount lock and magic weapon skill cards act only when
            // their module is open, and close all windows before opening their own.
            bool isOpen = Control.fightGUI.OpenModule(BtnFunc.fabao);
            if (isOpen)
            {
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(new MagicWeaponGUI(MagicWeaponGUITag.Baptize));
            }
        }
        else if (targetProps.iPropsId == (int)EnumManager.EnumDuLiProps.ChangeRoleName)
        {//更改角色名卡			其他地方打开此界面
            Control.guiManager.OpenGUI(new ChangeRoleNameGUI());
        }
        else if (targetProps.iPropsId == (int)EnumManager.EnumDuLiProps.LockCavalry)
        {//锁马卡			坐骑界面	坐骑骑乘锁住的时候，坐骑培养卡无法使用
            bool isOpen = Control.fightGUI.OpenModule(BtnFunc.zuoqi);
            if (isOpen)
            {
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(MountGUI.Instance(0));
            }
        }
        else if (targetProps.iPropsId == (int)EnumManager.EnumDuLiProps.MagicWeaponSkill)
        {//法宝技能卡			法宝界面
            bool isOpen = Control.fightGUI.OpenModule(BtnFunc.fabao);
            if (isOpen)
            {
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(new MagicWeaponGUI(MagicWeaponGUITag.Skill));
            }
        }
        else if (targetProps.iPropsId == (int)EnumManager.EnumDuLiProps.LuckyCoin)
        {//幸运币			使用商城的一口价幸运商店
            Control.guiManager.OpenGUI(new StoreBusinessGUI(BusinessManager.EnumStoreTab.LuckyStore));
        }
        else if (targetProps.iPropsId == (int)EnumManager.EnumDuLiProps.ClothesEffect)
        {//强化时装卡	跳转到时装界面
            // Uses the same panel setup as fashion fragments, fixed to index 0 and the appraisal
            // grid.
            FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIType.PLAYERATTRIBUTEGUI_SC);
            if (fullScreenGUI != null)
            {
                if (fullScreenGUI.GetLeftGUIID() != (int)GUIType.PLAYEREQUIPGUI)
                {
                    PlayerEquipGUI playerEquipGUI = new PlayerEquipGUI(0, 0);
                    playerEquipGUI.isShowEquipWindow = false;
                    playerEquipGUI.iSelectIndex = 0;
                    fullScreenGUI.SetLeftIGUI(playerEquipGUI);
                }
                else
                {
                    ((PlayerEquipGUI)fullScreenGUI.GetLeftGUI()).isShowEquipWindow = false;
                    ((PlayerEquipGUI)fullScreenGUI.GetLeftGUI()).iSelectIndex = 0;
                }

                FashionStrengthenGUI gui = new FashionStrengthenGUI(true, FashionStrengthenGUI.EnumSelectGrid.JianDing);
                gui.SetTargetFashion(0);
                fullScreenGUI.SetRightGUI(gui);
            }
        }
        else
        {
            // Any other props id gets a tip saying the item cannot be used directly.
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("该物品无法直接使用"), false));
        }
    }

    /// <summary>
    /// 使用代币
    /// </summary>
    private void UseDaiBiProps()
    {
        // Token items are never used; a tip tells the player to read the item description.
        Control.guiManager.OpenGUI(new TipsInfoGUI(3, S._("代币无法直接使用，请查看物品说明"), false));
    }

    private void UseFaBaoProps()
    {
        // Runs the same steps as the magic weapon baptize card in UseDuLiProps.
        bool isOpen = Control.fightGUI.OpenModule(BtnFunc.fabao);
        if (isOpen)
        {
            Control.guiManager.CloseAllGUI();
            Control.guiManager.OpenGUI(new MagicWeaponGUI(MagicWeaponGUITag.Baptize));
        }
    }
}
