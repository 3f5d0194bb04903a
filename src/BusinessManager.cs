/*
 * Drives the client side of four trading features (NPC shops with buy-back, the store, the
 * consignment board and the lucky store) through request and reply Messages. Each network method
 * is called twice: with isReq true it writes its parameters into a new Message and sends it, and
 * with isReq false it reads the server's reply from reMsg in strict field order. The reply side
 * updates the static caches (NPCSellList, StoreSellList, AuctionSellList, MyAuctionList,
 * auctionParm, luckyStoreBaseData), then refreshes whichever GUI is open or shows a tip. The
 * Handle* methods check Control.packageManager.CurSelectProps against the player's money, tokens
 * and levels before opening a confirmation or number-pad dialog. The Free* methods and Reset
 * release icons and some timer events and set the caches to null, so the parsing code recreates
 * them when it next needs them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// New效果：商城管理
/// </summary>
public class BusinessManager
{
    /*****NPC商店计费点定义*****/
    public static int CurShopID = -1;   //当前商店ID

    /// <summary>
    /// Values travel as one byte: RequestStoreSellList sends (byte)iSellType and casts the echoed
    /// byte back, so each member must stay within 0–255 and match the server's numbering. The type
    /// is also the key of StoreSellList, and FreeStoreSellData finds keys by casting the integers
    /// from 0 up to the dictionary's count into this enum.
    /// </summary>
    public enum EnumStoreType : byte
    {
        Limit = 0, //限购(即商城购买)
        DaoJu = 1, //道具
        BaoShi = 2, //宝石
        /// <summary>
        /// StoreStore is only a second name for BaoShi (both 2), so either name selects the same
        /// StoreSellList bucket and sends the same byte.
        /// </summary>
        StoneStore = BaoShi,
        ChongWu = 3, //宠物
        ZuoJi = 4, //坐骑
        ShiZhuang = 5, //时装
    }

    /// <summary>
    /// Not used by the methods here; the members take the implicit values 0 to 3, which line up
    /// with the TabIndex numbers noted beside them.
    /// </summary>
    public enum EnumStoreTab
    {
        Normal,       //TabIndex = 0, //常规(特购)
        Limit,        //TabIndex = 1, //限时出售
        LuckyStore,   //TabIndex = 2, //星界宝库
        NPCShop       //TabIndex = 3, //NPC商店
    }

    /// <summary>
    /// Implicit values 0, 1 and 2. RequestStoreSellList keeps the server's sell-state byte as a
    /// plain int in businessAttr.iSellState, so any comparison with this enum needs a cast.
    /// </summary>
    public enum EnumStoreSellState
    {
        Normal,
        NewState,  //新
        HotState,  //热销
    }

    /// <summary>
    /// State of the lucky store for one InitLuckyLotteryData reply, which replaces the whole object
    /// each time. StartLuckyLottery and GetLuckyBox then update iCurYuanNeng and the position
    /// fields, and GetLuckyLogs fills listLogs. Those three methods dereference luckyStoreBaseData
    /// directly, so they rely on an InitLuckyLotteryData reply having arrived since the last
    /// FreeLuckyStoreDarta.
    /// </summary>
    public class LuckyStoreData
    {
        /// <summary>
        /// iCurYuanNeng is added to by StartLuckyLottery but overwritten outright by GetLuckyBox;
        /// iMaxYuanNeng only changes when InitLuckyLotteryData replaces the object.
        /// </summary>
        public int iCurYuanNeng = 0, iMaxYuanNeng = 0;
        public int iLuckyStoreMaxStep = 0, iCurStopLuckyPos = 0;
        /// <summary>
        /// Stays -1 until a successful StartLuckyLottery reply stores the rolled number.
        /// </summary>
        public int iCurRollNum = -1;
        /// <summary>
        /// iLeftTime and iNextRoundTime are read once from the init reply and handed to the two
        /// LuckyStoreTimeEvent objects below; nothing here updates the ints afterwards.
        /// </summary>
        public int iCurLuckyPiCi = 0, iLeftTime = 0, iNextRoundTime = 0;
        public int iCostDiamond = 0;
        /// <summary>
        /// Built in InitLuckyLotteryData; its iMaxStack holds the count returned by
        /// GetPropsMoneyCountByID for that item id, not a stack limit, while iCurStack holds the
        /// server's short value.
        /// </summary>
        public Props costProps = null;
        /// <summary>
        /// Null until GetLuckyLogs receives at least one entry; an empty log reply keeps the
        /// previous list.
        /// </summary>
        public List<LuckyLogs> listLogs = null;
        /// <summary>
        /// Starts true; InitLuckyLotteryData sets it true on result 0 and false on results -1, -2
        /// and -3.
        /// </summary>
        public bool isLuckyStoreOpen = true;
        /// <summary>
        /// Registered with Control.eventTimerManager with SetType(0), and only on a successful
        /// init. nextRoundTimeEvent uses SetType(1) and is created for every init reply, whatever
        /// the result.
        /// </summary>
        public LuckyStoreTimeEvent leftTimeEvent = null;
        public LuckyStoreTimeEvent nextRoundTimeEvent = null;
    }

    /// <summary>
    /// One row of GetLuckyLogs output, filled field by field in declaration order, which is also
    /// the order on the wire.
    /// </summary>
    public class LuckyLogs
    {
        public int iLogType;        //1:使用XX购买;2:吃XX钻石;
        public string strTime;
        public int iCostDiamod;
        public string strCostPropsName;
        public int iCostPropsNum;
        public string strGetName;
        public int iGetQuality;
        public int iGetNum;
    }

	/// <summary>
	/// Filter of the search whose pages are held in AuctionSellList. Only RequestAuctionList's
	/// reply writes the filter fields, copying the filter the server echoes back. When any echoed
	/// field differs, the cache is emptied first, so results from two different searches are never
	/// merged.
	/// </summary>
	public class AuctionSerch			//查询
	{
		/// <summary>
		/// These defaults are what the first RequestAuctionList reply is compared against: an
		/// echoed filter equal to them keeps whatever is already cached.
		/// </summary>
		public int iBigType = 1;		//默认为1  
		public int iSecondType = 1;		//默认为1
        public int iThirdType = 0;		//默认为0
		public int iQuality = -1;		//默认为-1 无品质限制
		public int iLevel = -1;			//默认为-1  无限制
		public string strSerchName = string.Empty;  //检索关键字 默认为空
        /// <summary>
        /// Overwritten by every successful RequestAuctionList reply with the server's total match
        /// count, independent of how many rows the page carried.
        /// </summary>
        public int iTotalCount = 0;     //可检索的最大条数
        public int iPerGetCount = 10;	//默认为10条
	}
    /// <summary>
    /// Limits and contact data for consignment. InitAuctionCanShu replaces the whole object on
    /// success and sets isGetData; until then, and after Reset, the field defaults below are what
    /// readers see.
    /// </summary>
    public class AuctionParameter   //寄售参数
    {
        public bool isGetData = false;
        public int iMinPrice = 10;
        public int iMaxPrice = 1000000;
        public float fShuiLv = 0.1f;
        /// <summary>
        /// PutOnTheShelf copies this into the iLeftTime of each listing it adds locally, so the
        /// local countdown starts from the server's configured time.
        /// </summary>
        public int iTime = 86400;
        public int iMaxPutOnCount = 10;
        /// <summary>
        /// Set from a byte in InitAuctionCanShu: 0 gives false and any other value gives true.
        /// </summary>
        public bool isOpenExchangeSystem = false;
        /// <summary>
        /// strPhoneNumber, strZhiFuBaoCount and strZhiFuBaoName are also overwritten by SubmitOrder
        /// with the order's non-empty strPhone, strZhiFuBao and strNick, so they hold the latest
        /// values the server accepted.
        /// </summary>
        public string strPhoneNumber;
        public string strZhiFuBaoCount;
        public string strZhiFuBaoName;
        public string strExchangeTips;
        /// <summary>
        /// Null when the init reply had no orders. SubmitOrder creates it on demand and appends,
        /// and CancelOrder removes or re-flags entries by lOrderID.
        /// </summary>
        public List<ExchangeOrder> listExchangeOrder;
        public List<ExchangeProps> listExchangeProps;
    }
    /// <summary>
    /// flag is 0 when SubmitOrder adds an order; CancelOrder sets 2 for result -3 and 1 for result
    /// -4. The init reply fills no iPropsID or strNick, so those stay 0 and null for orders loaded
    /// there.
    /// </summary>
    public class ExchangeOrder
    {
        public long lOrderID;
        public int iPropsID;
        public string strPropsName;
        public string strPhone;
        public string strZhiFuBao;
        public string strNick;
        public int flag;
    }
    /// <summary>
    /// texIcon is loaded with Resource.GetIcon while parsing; Reset frees it by strIcon, and only
    /// when texIcon is non-null.
    /// </summary>
    public class ExchangeProps
    {
        public int id;
        public string strName;
        public int iType;
        public string strIcon;
        public Texture2D texIcon;
        public int iPrice;
        public int iCash;
    }
    /// <summary>
    /// Row of ti_npcshop_suoyin.dat. The file order is iBianHao, iNpcID, iShopID, iType, strName,
    /// strDes, strIcon, iNeedPlayerLevel, which differs from the declaration order here.
    /// </summary>
    public class NPCShopIndexData
    { 
        public int iBianHao;
        public int iType;
        public int iNpcID;
        public int iShopID;
        public string strName;
        public string strDes;
        public string strIcon;
        public Texture2D texIcon;
        public int iNeedPlayerLevel = 0;
    }

    //NPC商店
    public static List<Props> NPCSellList = null;
    /// <summary>
    /// Replaced on every successful RequestNPCSellList reply and never left null there: an empty
    /// buy-back section yields an empty list.
    /// </summary>
    public static List<Props> NPCGetBackList = null;
    /// <summary>
    /// Cleared by a successful RequestNPCSellList reply and set by a successful SoldToNPC reply.
    /// </summary>
    public static bool isNeedUpdateNPCSell = false;
    /// <summary>
    /// Request: sends npcID under id 3300; passing isNeedWait false skips EnableSendingStatus.
    /// Reply: reads the result, then on 0 the shop id, the sell list and the buy-back list, and
    /// either refreshes the open NPCBusinessGUI or opens NPCQuickSellGUI with the sell list. Every
    /// Get call must match the server's layout exactly, because one extra or missing read shifts
    /// every later field.
    /// </summary>
    public void RequestNPCSellList(bool isReq, int npcID, Message reMsg, bool isNeedWait = true)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3300);
            sendMsg.PutInt(npcID);
            sendMsg.Send();

            if (isNeedWait)
            {
                // The wait code is the request id plus 10000. The other requests here use the same
                // pairing except ViewAuctionProps, which waits on 11200, and StartLuckyLottery,
                // which sets none.
                MessageHandler.EnableSendingStatus(13300);
            }
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                // Unlisted result codes fall through the switch with tip still null, so they
                // change nothing and show nothing.
                short result = reMsg.GetShort();
                switch (result)
                {
                    case 0:
                        isNeedUpdateNPCSell = false;

                        // CurShopID is only updated on success; failures leave the previous shop
                        // id in place.
                        CurShopID = reMsg.GetInt();
                        short len = reMsg.GetShort();

                        // With len 0, NPCSellList is not reassigned and keeps the list from the
                        // previous reply, while the buy-back list below is always rebuilt.
                        if (len > 0)
                        {
                            NPCSellList = new List<Props>();
                            for (int i = 0; i < len; i++)
                            {
                                // Each row gets its own BusinessAttr and is tagged with iFromWhere
                                // NPCSellList before any field is read.
                                Props curProps = new Props();
                                curProps.businessAttr = new Props.BusinessAttr();
                                curProps.iFromWhere = EnumManager.EnumFromWhere.NPCSellList;
                                // Sell-list layout per item: number, props id, picture, name,
                                // quality byte, level short, profession ids, description,
                                // attribute pairs, then the purchase fields below.
                                curProps.businessAttr.iBianHao = reMsg.GetInt();
                                curProps.iPropsId = reMsg.GetInt();
                                curProps.strPictureName = reMsg.GetString();
                                curProps.strName = reMsg.GetString();
                                curProps.iQuality = reMsg.GetByte();
                                curProps.iPlayerLevel = reMsg.GetShort();
                                // A zero count leaves aProfessionTypes null rather than creating
                                // an empty array.
                                short itemLen = reMsg.GetShort();
                                if (itemLen > 0)
                                { 
                                   curProps.aProfessionTypes = new int[itemLen];
                                   for (int s = 0; s < itemLen; s ++)
                                   {
                                       int iProfessionType = reMsg.GetInt();
                                       curProps.aProfessionTypes[s] = iProfessionType; 
                                   } 
                                }
                                curProps.strDes = reMsg.GetString();
                                short attrLen = reMsg.GetShort();
                                for (int j = 0; j < attrLen; j++)
                                {
                                    // Each attribute is a byte type followed by an int value;
                                    // attrLen 0 sets none.
                                    int iAttrType = reMsg.GetByte();
                                    int iAttrValue = reMsg.GetInt();
                                    curProps.SetBaseAttr(iAttrType, iAttrValue);
                                }
                                // Here iMaxStack comes after iPerNum, whereas the store reply
                                // sends iMaxStack before the player level.
                                curProps.businessAttr.iPerNum = reMsg.GetShort();
                                curProps.iMaxStack =  reMsg.GetShort();
                                curProps.businessAttr.iMoneyType = reMsg.GetByte();
                                curProps.businessAttr.iBuyPrice = reMsg.GetInt();
                                curProps.businessAttr.iTicketID = reMsg.GetInt();
                                curProps.businessAttr.iTicketPrice = reMsg.GetInt();
                                curProps.businessAttr.strTicketName = reMsg.GetString();
                                curProps.businessAttr.strTicketIcon = reMsg.GetString();
                                // iNeedLevelType selects which player value CheckBuyLevelEnable
                                // compares with iMinLevel when HandleBuyFromNPCAndStore checks the
                                // purchase.
                                curProps.businessAttr.iTicketQuality = reMsg.GetByte();
                                curProps.businessAttr.iNeedLevelType = reMsg.GetByte();
                                curProps.businessAttr.iMinLevel = reMsg.GetShort();
                                curProps.businessAttr.iMaxLevel = reMsg.GetShort();
                                // In HandleBuyMultiple an iLeftBuyCount of 0 blocks the purchase,
                                // while a negative value means no limit.
                                curProps.businessAttr.iLeftBuyCount = reMsg.GetInt();
                                curProps.businessAttr.iLeftRefreshTime = reMsg.GetInt();

                                // A refresh timer is registered only for a positive countdown; 0
                                // or a negative value leaves limitRefreshTimeEvent null.
                                if (curProps.businessAttr.iLeftRefreshTime > 0)
                                {
                                    curProps.businessAttr.limitRefreshTimeEvent = new BusinessPropsLeftTimeEvent(curProps.businessAttr.iLeftRefreshTime, true);
                                    Control.eventTimerManager.Add(curProps.businessAttr.limitRefreshTimeEvent);
                                }

                                // Set after every field of the item has been read, so
                                // CheckPropsCanBeUse receives the fully filled object.
                                curProps.isCanBeUse = Control.packageManager.CheckPropsCanBeUse(curProps); //是否可用设置
                                
                                NPCSellList.Add(curProps);

                                Debuger.Log(this + ":【NPC出售列表】：编号：" + curProps.businessAttr.iBianHao + ",isCanBeUse:" + curProps.isCanBeUse + ",name = " + curProps.strName + " id = " );
                                Debuger.Log(curProps.iPropsId + " 品质 = " + curProps.iQuality + "，等级：" + curProps.iPlayerLevel + ",数量：" + curProps.businessAttr.iPerNum);
                                Debuger.Log(", 金钱类型 ：" + curProps.businessAttr.iMoneyType + ",价格：" + curProps.businessAttr.iBuyPrice + ",素材：" + curProps.strPictureName + ",等级类型 =" + curProps.businessAttr.iNeedLevelType);
                                Debuger.Log(", minLevel = " + curProps.businessAttr.iMinLevel + ", maxLevel = " + curProps.businessAttr.iMaxLevel + ",代币：" + curProps.businessAttr.strTicketIcon + "|" + curProps.businessAttr.strTicketName);
                                Debuger.Log(", 剩余购买次数 = " + curProps.businessAttr.iLeftBuyCount + ", 限购刷新时间 = " + curProps.businessAttr.iLeftRefreshTime);
                            }

                        }
                        else
                        {
                            Debuger.Log("【NPC】出售列表为空......");
                        }

                        // The buy-back list is dropped before reading so the previous reply's
                        // buy-backs never survive this one.
                        int tmpLen = 0;
                        NPCGetBackList = null;
                        //回购列表
                        tmpLen = reMsg.GetShort();
                        if (tmpLen > 0)
                        {
                            NPCGetBackList = new List<Props>();
                            for (int i = 0; i < tmpLen; i++)
                            {
                                Props curProps = new Props();
                                curProps.iFromWhere = EnumManager.EnumFromWhere.NPCGetBack;
                                curProps.businessAttr = new Props.BusinessAttr();
                                // The buy-back layout differs from the sell list: a long guid goes
                                // into id instead of a number, there are no attributes, the
                                // per-share count comes before a unit price, and the professions
                                // follow the price.
                                curProps.id = reMsg.GetLong();
                                curProps.iPropsId = reMsg.GetInt();
                                curProps.strPictureName = reMsg.GetString();
                                curProps.strName = reMsg.GetString();
                                curProps.iQuality = reMsg.GetByte();
                                curProps.iPlayerLevel = reMsg.GetShort();
                                curProps.businessAttr.iPerNum = reMsg.GetShort();
                                // Buy-backs carry no currency on the wire; the money type is fixed
                                // to the YinBi value from iEnumEconomicValue.
                                curProps.businessAttr.iMoneyType = EnumManager.iEnumEconomicValue[(int)EnumManager.EnumEconomicValue.YinBi];
                                int itemPrice = reMsg.GetInt();
                                // The server sends a unit price, stored as the price of one share.
                                // iPerNum 5 at price 20 gives iBuyPrice 100, which
                                // HandleBuyFromNPCAndStore later multiplies by the number of
                                // shares.
                                curProps.businessAttr.iBuyPrice = curProps.businessAttr.iPerNum * itemPrice;
                                short itemLen = reMsg.GetShort();
                                if (itemLen > 0)
                                {
                                    curProps.aProfessionTypes = new int[itemLen];
                                    for (int s = 0; s < itemLen; s++)
                                    {
                                        int iProfessionType = reMsg.GetInt();
                                        curProps.aProfessionTypes[s] = iProfessionType;
                                    }
                                }
                                curProps.strDes = reMsg.GetString();
                                curProps.isCanBeUse = Control.packageManager.CheckPropsCanBeUse(curProps); //是否可用设置

                                NPCGetBackList.Add(curProps);
                            }
                        }
                        else
                        {
                            NPCGetBackList = new List<Props>();
                            Debuger.Log("【回购】回购列表为空......");
                        }     
                        
                        // An open NPCBusinessGUI is only told to refresh. Without one,
                        // NPCQuickSellGUI is opened with NPCSellList, which still holds the
                        // previous list when this reply's sell section was empty.
                        NPCBusinessGUI npcBusinessGUI = (NPCBusinessGUI)Control.guiManager.FindGUI((int)EnumGUI.NPCBusinessInstanceID);
                        if (npcBusinessGUI != null)
                        {
                            npcBusinessGUI.StartToShow();
                        }
                        else 
                        {
                            Control.guiManager.OpenGUI(new NPCQuickSellGUI(NPCSellList));
                        }
                        break;
                    case -1:
                        tip = S._("获取NPC出售列表，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("获取NPC出售列表，服务器出错！（错误码：-2）");
                        break;
                }

                if (tip != null)
                {
                    // Every failure here uses the same tip style: a TipsInfoGUI with DarkRed text.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// 从商城出售列表购买,并发送请求
    /// </summary>
    /// <param name="iBianHao"></param>
    /// <param name="iFenShu"></param>
    public void BuyFromNPC(bool isReq, int iBianHao, int iFenShu, long guid, Message reMsg = null)
    {
        // Request: sends the number, the share count and the guid under id 3301.
        // HandleBuyFromNPCAndStore hands BuyFromNPCQuestion either -1 and the item guid for a
        // buy-back, or the number and -1 for a normal purchase. iFenShu is written as a short, so
        // it must fit that range.
        if (isReq)
        {
            Message sendMsg = new Message((short)3301);
            sendMsg.PutInt(iBianHao);
            sendMsg.PutShort((short)iFenShu);
            sendMsg.PutLong(guid);
            
            sendMsg.Send();
            MessageHandler.EnableSendingStatus(13301);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                // The reply header (number type, shares, new guid, money type, cost) is read
                // before the switch, so the layout carries it for every result. iConditionNum is
                // both the currency charged on success and the index into strEnumEconomicValue for
                // the -5 message.
                short result = reMsg.GetShort();
                int bHaoType = reMsg.GetInt();  //道具类型
                short reqNum = reMsg.GetShort(); //份数

                long newGuid = reMsg.GetLong(); //新道具的guid
                int iConditionNum = reMsg.GetByte(); //条件不足类型-0:银币 1:钻石 ... 
                int iCost = reMsg.GetInt(); //花费

                // Looked up once before the switch and null when the shop window is closed; the
                // charge on success still happens.
                NPCBusinessGUI gui = (NPCBusinessGUI)Control.guiManager.FindGUI((int)EnumGUI.NPCBusinessInstanceID);

                switch (result)
                {
                    case 0:
                        // Charges locally by passing -iCost in the currency the server names, so
                        // the client balance drops by the server's figure rather than by a locally
                        // computed total.
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iConditionNum, -iCost, 1, "NPC商店购买消耗");
                        if (gui != null)
                        {
                            // A -1 number marks the buy-back case, matching the -1 sent for
                            // buy-backs. A buy-back always removes one entry, while a normal
                            // purchase passes the requested number of shares.
                            if (bHaoType == -1)
                            {   //回购
                                gui.RemoveAndFlyString(NPCBusinessGUI.RemoveOrFlyType.BuyBack, 1);
                            }
                            else
                            {
                                gui.RemoveAndFlyString(NPCBusinessGUI.RemoveOrFlyType.BuyFromNPC, reqNum);
                            }
                        }
                        break;
                    case -1:
                        tip = S._("购买物品，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("购买物品，服务器出错！（错误码：-2）");
                        break;
                    // Results -3 and -4 are handled silently, with no tip.
                    case -3:
                        break;
                    case -4:
                        break;
                    case -5:
                        tip = string.Format(S._("{0}数量不足，无法购买！"), EnumManager.strEnumEconomicValue[iConditionNum]);
                        break;
                    case -6:
                        tip = S._("包裹已满！");
                        break;
                    case -7:  //代币数量不足
                        tip = S._("您的代币数量不足，无法购买！");
                        break;
                    case -8:
                        // The -8 message depends on the level type of CurSelectProps, not on the
                        // reply. With nothing selected or an unlisted type, tip stays null and no
                        // message appears.
                        if (Control.packageManager.CurSelectProps != null && Control.packageManager.CurSelectProps.businessAttr != null)
                        {
                            int iLevelType = Control.packageManager.CurSelectProps.businessAttr.iNeedLevelType;
                            if (iLevelType == (int)EnumManager.EnumCondition.PlayerLevel)
                            {
                                tip = S._("您的角色等级未达到需求，无法购买该物品！");
                            }
                            else if (iLevelType == (int)EnumManager.EnumCondition.VIPLevel)
                            {
                                tip = S._("您的VIP等级未达到需求，无法购买该物品！");
                            }
                            else if (iLevelType == (int)EnumManager.EnumCondition.HuangZuan)
                            {
                                tip = S._("您的官职等级未达到需求，无法购买该物品！");
                            }
                            else if (iLevelType == (int)EnumManager.EnumCondition.ShengWang)
                            {
                                tip = S._("您的竞技段位未达到需求，无法购买该物品！");
                            }
                            else if (iLevelType == (int)EnumManager.EnumCondition.HorderTitle)
                            {
                                tip = S._("您的阵营忠诚等级未达到需求，无法购买该物品！");
                            }    
                        }
                        
                        break;
                    case -9:
                        tip = S._("超出物品购买限制！");
                        break;

                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// 出售列表 ret : 0->成功, 1->失败 
    /// </summary>
    /// <param name="isReq"></param> 
    public void SoldToNPC(bool isReq, long guid, List<long> listRemove, Message reMsg = null)
    {
        // Request: a positive guid sells that one item, sending a count of 1 and the guid.
        // Otherwise the guids in PackageManager.listExtOrSellGuid, minus any in listRemove, are
        // sent as a short count followed by each guid. For example, listExtOrSellGuid {11, 12, 13}
        // with listRemove {12} sends 2, 11, 13. When nothing remains, no message is sent and no
        // flag changes.
        if (isReq)
        {
            if (guid > 0)
            {
                Message sendMsg = new Message((short)3302);

                sendMsg.PutShort((short)1);
                sendMsg.PutLong(guid);             
                sendMsg.Send();

                MessageHandler.EnableSendingStatus(13302);

                // Raised only after a request is actually sent; a failure reply with a tip lowers
                // it again.
                PackageManager.isNextDeletePropNotBroadcastMission = true;

                Debuger.Log(string.Format("请求单件出售：guid={0}", guid));
            }
            else
            {
                if (PackageManager.listExtOrSellGuid != null && PackageManager.listExtOrSellGuid.Count > 0)
                {
                    List<long> listReq = new List<long>();
                    for (int i = 0; i < PackageManager.listExtOrSellGuid.Count; i++)
                    {
                        long tmp = PackageManager.listExtOrSellGuid[i];
                        // A null listRemove excludes nothing, so every queued guid is sent.
                        if (listRemove != null && listRemove.Contains(tmp))
                        {
                            continue;
                        }
                        listReq.Add(tmp);
                    }

                    if (listReq.Count > 0)
                    {
                        Message sendMsg = new Message((short)3302);
                        sendMsg.PutShort((short)listReq.Count);
                        for (int i = 0; i < listReq.Count; i++)
                        {
                            sendMsg.PutLong(listReq[i]);
                        }
                        sendMsg.Send();

                        MessageHandler.EnableSendingStatus(13302);

                        PackageManager.isNextDeletePropNotBroadcastMission = true;
                    }
                }
            }
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;

                short result = reMsg.GetShort();

                Debuger.Log(string.Format("物品出售====result={0}；", result));

                switch (result)
                {
                    case 0:
                        Control.audioManager.PlaySound("yx_ui_wupincl", 0, 0);
                        // Only a successful reply carries the silver earned; it is added to YinBi
                        // locally and shown in the success tip.
                        int getYinBi = reMsg.GetInt();
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi, getYinBi, 1, "物品出售获得");
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("出售成功，获得{0}银币！"), getYinBi), false));

                        // Marks the NPC sell data as needing an update after any successful sale.
                        isNeedUpdateNPCSell = true;

                        NPCBusinessGUI npcBusinessGUI = (NPCBusinessGUI)Control.guiManager.FindGUI((int)EnumGUI.NPCBusinessInstanceID);
                        if (npcBusinessGUI != null)
                        {
                            npcBusinessGUI.RemoveAndFlyString(NPCBusinessGUI.RemoveOrFlyType.SoldToNPC, 1);
                        }
                        break;
                    case -1:
                        tip = S._("出售物品，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("出售物品，服务器出错！（错误码：-2）");
                        break;
                    case -3:
                        tip = S._("未出售任何物品！");
                        break;
                    case -4:
                        tip = S._("银币携带数量已达上限！");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));

                    // Every listed failure sets a tip, so each one also clears the flag raised
                    // when the request went out; an unlisted code leaves it raised.
                    PackageManager.isNextDeletePropNotBroadcastMission = false;
                }
            }
        }
    }


    //商城
    public static Dictionary<EnumStoreType, List<Props>> StoreSellList = new Dictionary<EnumStoreType, List<Props>>();

    /// <summary>
    /// Request: sends the store type as one byte under id 3400. Reply: the result and the echoed
    /// type come first. Results 0 and -3 empty that type's bucket in StoreSellList, and result 0
    /// then refills it and hands it to an open StoreBusinessGUI. Buckets for other store types are
    /// untouched.
    /// </summary>
    public void RequestStoreSellList(bool isReq, EnumStoreType iSellType, Message reMsg = null)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3400);
            sendMsg.PutByte((byte)iSellType);
            sendMsg.Send();

            Debuger.Log(string.Format("请求商城出售列表，出售类型：{0}", iSellType));
            MessageHandler.EnableSendingStatus(13400);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                // The echoed type, not the requested one, picks the bucket, so each reply fills
                // the list for the type it actually describes.
                short result = reMsg.GetShort();
                EnumStoreType iReqType = (EnumStoreType)reMsg.GetByte();

                // FreeStoreSellData sets the dictionary to null, so the reply recreates it before
                // use.
                if (StoreSellList == null)
                {
                    StoreSellList = new Dictionary<EnumStoreType, List<Props>>();
                }

                // Existing items' businessLeftTimeEvent timers are deleted from eventTimerManager
                // before the list is cleared; clearing the list alone would leave those registered
                // timers in place.
                if (result == 0 || result == -3)
                {
                    if (StoreSellList.ContainsKey(iReqType))
                    {
                        if (StoreSellList[iReqType] != null && StoreSellList[iReqType].Count > 0)
                        {
                            foreach (Props data in StoreSellList[iReqType])
                            {
                                if (data == null || data.businessAttr == null || data.businessAttr.businessLeftTimeEvent == null)
                                {
                                    continue;
                                }

                                Control.eventTimerManager.Del(data.businessAttr.businessLeftTimeEvent);
                                data.businessAttr.businessLeftTimeEvent = null;
                            }
                            StoreSellList[iReqType].Clear();
                        }
                        else
                        {
                            // A null or empty bucket is replaced with a fresh list instead of
                            // being cleared.
                            StoreSellList[iReqType] = new List<Props>();
                        }
                    }
                    else
                    {
                        List<Props> listTmp = new List<Props>();
                        StoreSellList.Add(iReqType, listTmp);
                    }
                }

                switch (result)
                {
                    case 0:         
                        short len = reMsg.GetShort();
                        Debuger.Log(string.Format("出售类型：{0}，商品列表长度：{1}...", iReqType, len));
                        // An empty list returns immediately: the bucket has already been emptied
                        // above, but no GUI refresh follows and no tip is shown.
                        if (len <= 0)
                        {
                            return;
                        }
                        for (int i = 0; i < len; i++)
                        {
                            // Store item layout: sell state, number, id, picture, name, quality,
                            // max stack, level, description and attributes, then the purchase
                            // fields, which include the old price, the remaining stock (iLeftNum),
                            // iLeftTime and the limit refresh time.
                            Props curProps = new Props();
                            curProps.iFromWhere = EnumManager.EnumFromWhere.StoreSellList;
                            // iSellType is stamped with the echoed type, so each row records the
                            // bucket it belongs to.
                            curProps.businessAttr.iSellType = iReqType;
                            curProps.businessAttr.iSellState = reMsg.GetByte();
                            curProps.businessAttr.iBianHao = reMsg.GetInt();
                            curProps.iPropsId = reMsg.GetInt();
                            curProps.strPictureName = reMsg.GetString();
                            curProps.strName = reMsg.GetString();
                            curProps.iQuality = reMsg.GetByte();
                            curProps.iMaxStack = reMsg.GetShort();
                            curProps.iPlayerLevel = reMsg.GetShort();
                            curProps.strDes = reMsg.GetString();
                            short attrLen = reMsg.GetShort();
                            for (int j = 0; j < attrLen; j++)
                            {
                                int iAttrType = reMsg.GetByte();
                                int iAttrValue = reMsg.GetInt();

                                curProps.SetBaseAttr(iAttrType, iAttrValue);
                            }
                            curProps.businessAttr.iPerNum = reMsg.GetShort();
                            curProps.businessAttr.iMoneyType = reMsg.GetByte();
                            curProps.businessAttr.iOldPrice = reMsg.GetInt();
                            curProps.businessAttr.iBuyPrice = reMsg.GetInt();
                            curProps.businessAttr.iTicketID = reMsg.GetInt();
                            curProps.businessAttr.iTicketPrice = reMsg.GetInt();
                            curProps.businessAttr.strTicketName = reMsg.GetString();
                            curProps.businessAttr.strTicketIcon = reMsg.GetString();
                            curProps.businessAttr.iTicketQuality = reMsg.GetByte();
                            curProps.businessAttr.iNeedLevelType = reMsg.GetByte();
                            curProps.businessAttr.iMinLevel = reMsg.GetShort();
                            curProps.businessAttr.iMaxLevel = reMsg.GetShort();
                            // In HandleBuyMultiple an iLeftNum of 0 means sold out and a negative
                            // value means unlimited.
                            curProps.businessAttr.iLeftNum = reMsg.GetShort();
                            curProps.businessAttr.iLeftTime = reMsg.GetInt();
                            curProps.businessAttr.iLeftBuyCount = reMsg.GetInt();
                            curProps.businessAttr.iLeftRefreshTime = reMsg.GetInt(); //限购 道具限购的刷新倒计时
                            
                            // There are two separate timers: businessLeftTimeEvent for iLeftTime,
                            // which the next reply for this type deletes, and
                            // limitRefreshTimeEvent for the purchase-limit countdown. Each exists
                            // only for a positive value.
                            if (curProps.businessAttr.iLeftTime > 0)
                            {
                                curProps.businessAttr.businessLeftTimeEvent = new BusinessPropsLeftTimeEvent(curProps.businessAttr.iLeftTime, true);
                                Control.eventTimerManager.Add(curProps.businessAttr.businessLeftTimeEvent);
                            }

                            if (curProps.businessAttr.iLeftRefreshTime > 0)
                            {
                                curProps.businessAttr.limitRefreshTimeEvent = new BusinessPropsLeftTimeEvent(curProps.businessAttr.iLeftRefreshTime, true);
                                Control.eventTimerManager.Add(curProps.businessAttr.limitRefreshTimeEvent);
                            }

                            Debuger.Log("请求类型：【" + curProps.businessAttr.iSellType + "】 编号：" + curProps.businessAttr.iBianHao + " ,id:" + curProps.iPropsId + " 名称：" + curProps.strName);
                            Debuger.Log(" ,代币素材：" + curProps.businessAttr.strTicketIcon + " ,品质：" + curProps.iQuality + ",堆叠上限：" + curProps.iMaxStack + " ,角等级："
                                        + curProps.iPlayerLevel + " ,每份数：" + curProps.businessAttr.iPerNum);
                            Debuger.Log("等级类型：" + curProps.businessAttr.iNeedLevelType + ", minLevel = " + curProps.businessAttr.iMinLevel + ", maxLevel = " + curProps.businessAttr.iMaxLevel +
                                       ", 金钱类型 ：" + curProps.businessAttr.iMoneyType + " ,原价：" + curProps.businessAttr.iOldPrice);
                            Debuger.Log(" ,当前价：" + curProps.businessAttr.iBuyPrice + " ,代币id：" + curProps.businessAttr.iTicketID + " ,代币价：" 
                                        + curProps.businessAttr.iTicketPrice + " ,代币名：" + curProps.businessAttr.strTicketName);
                            Debuger.Log(" ,剩余：" + curProps.businessAttr.iLeftNum + " ,时间剩：" + curProps.businessAttr.iLeftTime + " ,可购买次数：" + curProps.businessAttr.iLeftBuyCount);
                            Debuger.Log(" ,剩余购买次数：" + curProps.businessAttr.iLeftBuyCount + " ,限购刷新时间：" + curProps.businessAttr.iLeftRefreshTime);

                            StoreSellList[iReqType].Add(curProps);
                        }

                        StoreBusinessGUI storeGUI = (StoreBusinessGUI)Control.guiManager.FindGUI((int)EnumGUI.StoreBusiness_GUI);
                        if (storeGUI != null)
                        {
                            // The GUI receives the live bucket list, so a later reply that clears
                            // or refills that same list changes what the GUI holds.
                            storeGUI.SetSellList(StoreSellList[iReqType]);  
                        }
                        break;
                    case -1:
                        tip = S._("请求商城出售列表，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("请求商城出售列表，服务器出错！（错误码：-2）");
                        break;
                    case -3:  //type已处理，无须特殊显示
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// Request: sends the number and the share count (as a short) under id 3401. Reply: a fixed
    /// header is read for every result, covering number, shares, mail flag, currency, cost,
    /// remaining stock and remaining purchase count. The GUI then gets an OPTType code for success,
    /// sold out, removed or limit reached.
    /// </summary>
    public void BuyFromStore(bool isReq, int iBianHao, int iFenShu, Message reMsg = null)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3401);
            sendMsg.PutInt(iBianHao);
            sendMsg.PutShort((short)iFenShu);
            sendMsg.Send();

            MessageHandler.EnableSendingStatus(13401);
        }
        else
        {
            if (reMsg != null)
            {
                StoreBusinessGUI gui = (StoreBusinessGUI)Control.guiManager.FindGUI((int)EnumGUI.StoreBusiness_GUI);

                string tip = null;
                short result = reMsg.GetShort();

                int BianHao = reMsg.GetInt();
                           
                // iLeftReq and iLeftBuyRequest are the server's remaining stock and purchase
                // counts after this attempt; they are passed to the GUI for every outcome that
                // updates it.
                int reqLen = reMsg.GetShort();  //请求份数
                byte bEmailFlag = reMsg.GetByte();  //非背包空间限制状态-0:道具; 1:其他道具通过邮件发送
                int iExpendType = reMsg.GetByte();   //花费金钱类型
                int iCost = reMsg.GetInt();  //花费
                int iLeftReq = reMsg.GetShort();
                int iLeftBuyRequest = reMsg.GetInt();

                Debuger.Log("BuyFromStore:result【" + result + "】：编号：" + BianHao + ",份数：" + reqLen + "，bEmailFlag：" + bEmailFlag + "花费金钱类型：" + iExpendType);

                switch (result)
                {
                    case 0:
                        // Charges the cost locally, in the currency type sent by the server.
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iExpendType, -iCost, 1, "商城购买消耗");

                        // A mail flag of 1 only adds a notice; the charge and the list update
                        // still happen.
                        if (bEmailFlag == (byte)1)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("因背包已满，您所购买的物品已通过邮件发送，请注意查收！"), CommonText.textColors[(int)EnumColor.DarkRed], false));
                        }

                        //StoreBusiness发送商城购买后的结果
                        if (Control.packageManager.CurSelectProps != null && Control.packageManager.CurSelectProps.businessAttr != null)
                        {
                            // The server's remaining stock and purchase counts are written into
                            // whichever item is selected, so the next HandleBuyMultiple call caps
                            // shares with the new values. This relies on the selection still being
                            // the item just bought.
                            Control.packageManager.CurSelectProps.businessAttr.iLeftNum = iLeftReq;
                            Control.packageManager.CurSelectProps.businessAttr.iLeftBuyCount = iLeftBuyRequest;
                        }
                        if (gui != null)
                        {
                            gui.RemoveAndFlyString((int)StoreBusinessGUI.OPTType.Success, BianHao, iLeftReq, iLeftBuyRequest, reqLen);
                        }
                        break;
                    case -1:
                        tip = S._("购买商城物品，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("购买商城物品，服务器出错！（错误码：-2）");
                        break;
                    case -3:
                        tip = S._("抱歉，该物品已售完！");
                        if (gui != null)
                        {
                            gui.RemoveAndFlyString((int)StoreBusinessGUI.OPTType.Saleout, BianHao, iLeftReq, iLeftBuyRequest, reqLen);
                        }
                        break;
                    case -4:
                        tip = S._("抱歉，该物品已下架！");
                        if (gui != null)
                        {
                            gui.RemoveAndFlyString((int)StoreBusinessGUI.OPTType.SaleRemove, BianHao, iLeftReq, iLeftBuyRequest, reqLen);
                        }
                        break;
                    case -5:
                        tip = S._("限购商品，购买次数已用完！");
                        if (gui != null)
                        {
                            gui.RemoveAndFlyString((int)StoreBusinessGUI.OPTType.MaximumPurchase, BianHao, iLeftReq, iLeftBuyRequest, reqLen);
                        }
                        break;
                    case -6:
                        // Here the currency name comes from iExpendType, the money type given in
                        // the reply.
                        tip = string.Format(S._("{0}数量不足，无法购买！"), EnumManager.strEnumEconomicValue[iExpendType]);
                        break;
                    case -7:
                        tip = S._("您的代币数量不足，无法购买！");
                        break;
                    // Unlike BuyFromNPC, a missing selection still gets a generic condition
                    // message from the else branch.
                    case -8:
                        if (Control.packageManager.CurSelectProps != null && Control.packageManager.CurSelectProps.businessAttr != null)
                        {
                            int iLevelType = Control.packageManager.CurSelectProps.businessAttr.iNeedLevelType;
                            if (iLevelType == (int)EnumManager.EnumCondition.PlayerLevel)
                            {
                                tip = S._("您的角色等级未达到需求，无法购买该物品！");
                            }
                            else if (iLevelType == (int)EnumManager.EnumCondition.VIPLevel)
                            {
                                tip = S._("您的VIP等级未达到需求，无法购买该物品！");
                            }
                            else if (iLevelType == (int)EnumManager.EnumCondition.HuangZuan)
                            {
                                tip = S._("您的官职等级未达到需求，无法购买该物品！");
                            }
                            else if (iLevelType == (int)EnumManager.EnumCondition.ShengWang)
                            {
                                tip = S._("您的竞技段位未达到需求，无法购买该物品！");
                            }
                            else if (iLevelType == (int)EnumManager.EnumCondition.HorderTitle)
                            {
                                tip = S._("您的阵营忠诚等级未达到需求，无法购买该物品！");
                            }
                        }
                        else
                        {
                            tip = S._("未达到购买条件，无法购买该物品！");
                        }
                        break;
                    case -9:
                        tip = S._("超出物品购买限制！");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }


    //寄售所
    public static AuctionSerch AuctionSerchInfo = new AuctionSerch();
    /// <summary>
    /// auctionParm starts with the class defaults and is replaced by InitAuctionCanShu and by
    /// Reset.
    /// </summary>
    public static AuctionParameter auctionParm = new AuctionParameter();
    /// <summary>
    /// Keyed by consignment number (businessAttr.iBianHao). It holds the pages fetched for the
    /// filter in AuctionSerchInfo and can be null after FreeAllAuctionList.
    /// </summary>
    public static Dictionary<int, Props> AuctionSellList = new Dictionary<int, Props>();
    /// <summary>
    /// The player's own listings, also keyed by consignment number. It is null when
    /// RequestMyAuctionList gets an empty list and after FreeAllAuctionList(true).
    /// </summary>
    public static Dictionary<int, Props> MyAuctionList = new Dictionary<int, Props>();

    /// <summary>
    /// Request: sends an empty message under id 3606. Reply: on 0, the whole auctionParm is rebuilt
    /// from, in order, the limits, the exchange switch, the contact strings, the order list and the
    /// exchange item list. Failures keep the previous object.
    /// </summary>
    public void InitAuctionCanShu(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3606);
            sendMsg.Send();
            Debuger.Log("请求寄售参数=======");
            MessageHandler.EnableSendingStatus(13606);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();

                Debuger.Log("请求寄售参数:result=" + result);
                switch (result)
                {
                    case 0:
                        auctionParm = new AuctionParameter();
                        auctionParm.iMinPrice = reMsg.GetInt();
                        auctionParm.iMaxPrice = reMsg.GetInt();
                        auctionParm.fShuiLv = reMsg.GetFloat();
                        auctionParm.iTime = reMsg.GetInt();
                        auctionParm.iMaxPutOnCount = reMsg.GetShort();

                        byte isOpen = reMsg.GetByte();
                        if (isOpen == (byte)0)
                        {
                            auctionParm.isOpenExchangeSystem = false;
                        }
                        else
                        {
                            auctionParm.isOpenExchangeSystem = true;
                        }
                        // isGetData becomes true only through this success path; the object that
                        // Reset installs has it false.
                        auctionParm.isGetData = true;
                        auctionParm.strPhoneNumber = reMsg.GetString();
                        auctionParm.strZhiFuBaoCount = reMsg.GetString();
                        auctionParm.strZhiFuBaoName = reMsg.GetString();
                        auctionParm.strExchangeTips = reMsg.GetString();

                        short len = reMsg.GetShort();
                        if (len > 0)
                        {
                            auctionParm.listExchangeOrder = new List<ExchangeOrder>();
                            for (int i = 0; i < len; i++)
                            {
                                ExchangeOrder tmp = new ExchangeOrder();
                                tmp.lOrderID = reMsg.GetLong();
                                tmp.strPropsName = reMsg.GetString();
                                tmp.strPhone = reMsg.GetString();
                                tmp.strZhiFuBao = reMsg.GetString();
                                tmp.flag = reMsg.GetByte();
                                auctionParm.listExchangeOrder.Add(tmp);
                            }
                        }

                        int iLen = reMsg.GetShort();
                        if (iLen > 0)
                        {
                            auctionParm.listExchangeProps = new List<ExchangeProps>();
                            for (int i = 0; i < iLen; i++)
                            {
                                ExchangeProps tmp = new ExchangeProps();
                                tmp.id = reMsg.GetInt();
                                tmp.strName = reMsg.GetString();
                                tmp.iType = reMsg.GetByte();
                                tmp.strIcon = reMsg.GetString();
                                // Each exchange item's icon is loaded here and released in Reset.
                                tmp.texIcon = Resource.GetIcon(tmp.strIcon);
                                tmp.iPrice = reMsg.GetInt();
                                tmp.iCash = reMsg.GetInt();

                                auctionParm.listExchangeProps.Add(tmp);
                            }
                        }
                        break;
                    case -1:
                        tip = S._("请求寄售参数，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("请求寄售参数，服务器出错！（错误码：-2）");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// Request: sends the item id, then phone, account and nick as strings, under id 3607. On reply
    /// 0, the echoed order is appended to auctionParm.listExchangeOrder with flag 0, and its
    /// non-empty contact strings replace the stored ones. An empty field in the reply therefore
    /// keeps the earlier value.
    /// </summary>
    public void SubmitOrder(bool isReq, int iProps, string strPhone, string strAcount, string strNick, Message reMsg)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3607);
            sendMsg.PutInt(iProps);
            sendMsg.PutString(strPhone);
            sendMsg.PutString(strAcount);
            sendMsg.PutString(strNick);
            sendMsg.Send();
            Debuger.Log(string.Format("寄售提交兑换订单:{0},{1},{2},{3}", iProps, strPhone, strAcount, strNick));
            MessageHandler.EnableSendingStatus(13607);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();

                Debuger.Log("寄售提交兑换订单:result=" + result);
                switch (result)
                {
                    case 0:
                        ExchangeOrder data = new ExchangeOrder();
                        data.lOrderID = reMsg.GetLong();
                        data.iPropsID = reMsg.GetInt();
                        data.strPropsName = reMsg.GetString();
                        data.strPhone = reMsg.GetString();
                        data.strZhiFuBao = reMsg.GetString();
                        data.strNick = reMsg.GetString();
                        data.flag = 0;
                        if (auctionParm != null)
                        {
                            if (auctionParm.listExchangeOrder == null)
                            {
                                auctionParm.listExchangeOrder = new List<ExchangeOrder>();
                            }
                            auctionParm.listExchangeOrder.Add(data);

                            if (data.strPhone != null && data.strPhone.Length > 0)
                            {
                                auctionParm.strPhoneNumber = data.strPhone;
                            }
                            if (data.strZhiFuBao != null && data.strZhiFuBao.Length > 0)
                            {
                                auctionParm.strZhiFuBaoCount = data.strZhiFuBao;
                            }
                            if (data.strNick != null && data.strNick.Length > 0)
                            {
                                auctionParm.strZhiFuBaoName = data.strNick;
                            }
                        }

                        break;
                    case -1:
                        tip = S._("提交订单，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("提交订单，服务器出错！（错误码：-2）");
                        break;
                    case -3:
                        tip = string.Format(S._("{0}不足，无法购买！"), EnumManager.strEnumEconomicValue[14]);
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// Request: sends the order id under id 3608. The reply repeats the id; the first order with
    /// that id is removed on 0, flagged 2 on -3, or flagged 1 on -4.
    /// </summary>
    public void CancelOrder(bool isReq, long lOrder, Message reMsg)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3608);
            sendMsg.PutLong(lOrder);
            sendMsg.Send();
            Debuger.Log(string.Format("寄售撤销兑换订单:{0}", lOrder));
            MessageHandler.EnableSendingStatus(13608);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();
                // The order id follows the result for every outcome, so -3 and -4 can update the
                // matching local order.
                long lOrderID = reMsg.GetLong();

                Debuger.Log("寄售撤销兑换订单:result=" + result + ",订单号：" + lOrderID);
                switch (result)
                {
                    case 0:
                        if (auctionParm != null && auctionParm.listExchangeOrder != null)
                        {
                            for (int i = 0; i < auctionParm.listExchangeOrder.Count; i++)
                            {
                                if (auctionParm.listExchangeOrder[i] != null && auctionParm.listExchangeOrder[i].lOrderID == lOrderID)
                                {
                                    // RemoveAt is followed by break, so the loop never visits the
                                    // shifted indices, and any later order with the same id is
                                    // left alone.
                                    auctionParm.listExchangeOrder.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                        break;
                    case -1:
                        tip = S._("撤销订单，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("撤销订单，服务器出错！（错误码：-2）");
                        break;
                    case -3:
                        tip = S._("该订单已完成，无法撤销");
                        if (auctionParm != null && auctionParm.listExchangeOrder != null)
                        {
                            for (int i = 0; i < auctionParm.listExchangeOrder.Count; i++)
                            {
                                if (auctionParm.listExchangeOrder[i] != null && auctionParm.listExchangeOrder[i].lOrderID == lOrderID)
                                {
                                    auctionParm.listExchangeOrder[i].flag = 2;
                                    break;
                                }
                            }
                        }
                        break;
                    case -4:
                        tip = S._("该订单正在处理中，无法撤销");
                        if (auctionParm != null && auctionParm.listExchangeOrder != null)
                        {
                            for (int i = 0; i < auctionParm.listExchangeOrder.Count; i++)
                            {
                                if (auctionParm.listExchangeOrder[i] != null && auctionParm.listExchangeOrder[i].lOrderID == lOrderID)
                                {
                                    auctionParm.listExchangeOrder[i].flag = 1;
                                    break;
                                }
                            }
                        }
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// 请求寄售行物品列表——点击请求5条
    /// </summary>
    /// <param name="bigType">大类</param>
    /// <param name="secondType">小类1</param>
    /// <param name="thirdType">小类2</param>
    /// <param name="pinzhi">品质</param>
    /// <param name="level">装备等级</param>
    /// <param name="name">装备关键字</param>
    /// <param name="minCount">起始条数</param>
    /// <param name="maxCount">结束条数</param>
    public void RequestAuctionList(bool isReq, int bigType, int secondType, int thirdType, int pinzhi, int level, string name, int minCount, int maxCount, Message reMsg = null)
    {
        // Request: sends the filter under id 3600, with the types as bytes and quality and level
        // as shorts, plus the minCount and maxCount row range; AuctionSerchInfo is not touched
        // when sending. Reply 0: the echoed filter decides whether the cache is kept, then the
        // total and one page of items are read, and the whole cache is passed to
        // AuctionMainGUI.CalculateTotalHeight.
        if (isReq)
        {
            Message sendMsg = new Message((short)3600);
            sendMsg.PutByte((byte)bigType);
            sendMsg.PutByte((byte)secondType);
            sendMsg.PutByte((byte)thirdType);
            sendMsg.PutShort((short)pinzhi);
            sendMsg.PutShort((short)level);
            sendMsg.PutString(name);
            sendMsg.PutInt(minCount);
            sendMsg.PutInt(maxCount);
            sendMsg.Send();
            Debuger.LogError(string.Format("【检索参数】大类：{0}，子类一：{1}，子类二：{2}，品质：{3}，等级：{4}，关键字：{5}, 起始条数：{6}，结束条数：{7}", bigType, secondType, thirdType, pinzhi, level, name, minCount, maxCount));
            MessageHandler.EnableSendingStatus(13600);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();
                Debuger.LogError("请求寄售列表:result=" + result);

                // Looked up before the switch; with the board closed, only the height update is
                // skipped.
                AuctionMainGUI gui = (AuctionMainGUI)Control.guiManager.FindGUI((int)EnumGUI.AuctionMainInstanceID);

                switch (result)
                {
                    case 0:
                        // The dictionary can be null after FreeAllAuctionList, so it is recreated
                        // before any use.
                        if (AuctionSellList == null)
                        {
                            AuctionSellList = new Dictionary<int, Props>();
                        }

                        #region 隐藏的bug：未检索之前就滑动滚动条，会请求列表数据，但客户端接受后保存过程中，被重新检索的列表重新初始化而概念了
                        int resType = reMsg.GetByte();
                        int resSecondType = reMsg.GetByte();
                        int resThirdType = reMsg.GetByte();
                        int resQuality = reMsg.GetShort();
                        int resLevel = reMsg.GetShort();
                        string resSerchName = reMsg.GetString();
                        Debuger.LogError(string.Format("【返回参数】大类：{0}，子类一：{1}，子类二：{2}，品质：{3}，等级：{4}，关键字：{5}", resType, resSecondType, resThirdType, resQuality, resLevel, resSerchName));
                        if (AuctionSerchInfo == null)
                        {
                            AuctionSerchInfo = new AuctionSerch();
                        }
                        if (AuctionSellList == null)
                        {
                            AuctionSellList = new Dictionary<int, Props>();
                        }
                        Debuger.LogError(AuctionSerchInfo.iBigType + "=" + resType);
                        Debuger.LogError(AuctionSerchInfo.iSecondType + "=" + resSecondType);
                        Debuger.LogError(AuctionSerchInfo.iThirdType + "=" + resThirdType);
                        Debuger.LogError(AuctionSerchInfo.iQuality + "=" + resQuality);
                        Debuger.LogError(AuctionSerchInfo.iLevel + "=" + resLevel);
                        Debuger.LogError(AuctionSerchInfo.strSerchName + "=" + resSerchName);
                        // Example: the cache holds a page for big type 1. A reply echoing big type
                        // 2 copies the new filter in, frees the old entries and starts an empty
                        // dictionary, and a later reply that echoes type 2 again appends its page
                        // to that cache.
                        if ((AuctionSerchInfo.iBigType != resType)
                            || (AuctionSerchInfo.iSecondType != resSecondType)
                            || (AuctionSerchInfo.iThirdType != resThirdType)
                            || (AuctionSerchInfo.iQuality != resQuality)
                            || (AuctionSerchInfo.iLevel != resLevel)
                            || (AuctionSerchInfo.strSerchName != resSerchName)
                            )
                        {
                            //选择检索条件并刷新
                            Debuger.LogError("保存新的检索条件，清除缓存数据");
                            AuctionSerchInfo.iBigType = resType;
                            AuctionSerchInfo.iSecondType = resSecondType;
                            AuctionSerchInfo.iThirdType = resThirdType;
                            AuctionSerchInfo.iQuality = resQuality;
                            AuctionSerchInfo.iLevel = resLevel;
                            AuctionSerchInfo.strSerchName = resSerchName;
                            // FreeAllAuctionList(false) removes the cached items' timers and
                            // icons, and nulls the dictionary only when it had entries; the next
                            // line makes a new one in both cases. MyAuctionList is kept.
                            FreeAllAuctionList(false);
                            AuctionSellList = new Dictionary<int, Props>(); //清除数据（已释放过了）
                        }
                        #endregion

                        // iTotalCount is the server's count for the whole search, while len is
                        // only this page's row count.
                        AuctionSerchInfo.iTotalCount = reMsg.GetInt();
                        short len = reMsg.GetShort();
                        Debuger.LogError(this + ":总条数:" + AuctionSerchInfo.iTotalCount + "本次请求数组长度" + len);
                        // len can be 0 on a valid reply; the filter is still stored and the GUI
                        // still recalculates.
                        for (int i = 0; i < len; i++)
                        {
                            Props curProps = new Props();
                            curProps.iFromWhere = EnumManager.EnumFromWhere.AuctionList;
                            curProps.businessAttr.iBianHao = reMsg.GetInt();
                            curProps.iPropsId = reMsg.GetInt();
                            curProps.strPictureName = reMsg.GetString();
                            curProps.texPicture = Resource.GetIcon(curProps.strPictureName);

                            curProps.strName = reMsg.GetString();

                            curProps.iPlayerLevel = reMsg.GetShort();
                            // iCurStack holds the listed quantity that HandleBuyFromAuction shows
                            // in its purchase question.
                            curProps.iCurStack = reMsg.GetShort();
                            curProps.iQuality = reMsg.GetByte();

                            curProps.businessAttr.iBuyPrice = reMsg.GetInt();
                            curProps.businessAttr.iLeftTime = reMsg.GetInt();

                            curProps.businessAttr.strSeller = reMsg.GetString();
                            curProps.businessAttr.strBuyer = reMsg.GetString();
                            curProps.businessAttr.iBuyer = reMsg.GetInt();

                            // Rows whose number is already cached are skipped, so an overlapping
                            // page neither replaces the stored item nor adds a second timer. Only
                            // new rows with a positive iLeftTime get a countdown.
                            if (!AuctionSellList.ContainsKey(curProps.businessAttr.iBianHao)) //保存该物品 到 数据里面
                            {
                                if (curProps.businessAttr.iLeftTime > 0)
                                {
                                    curProps.businessAttr.auctionLeftTimeEvent = new BusinessPropsLeftTimeEvent(curProps.businessAttr.iLeftTime, true);
                                    Control.eventTimerManager.Add(curProps.businessAttr.auctionLeftTimeEvent);
                                }
                                AuctionSellList.Add(curProps.businessAttr.iBianHao, curProps);
                            }

                            Debuger.Log(this + ":RequestAuctionList:寄售列表：寄售ID ：" + curProps.businessAttr.iBianHao + "物品id：" + curProps.iPropsId + "图标素材：" + curProps.strPictureName);
                            Debuger.Log("名称：" + curProps.strName + " 角色使用等级：" + curProps.iPlayerLevel + "物品数量: " + curProps.iCurStack + "品质: " + curProps.iQuality);
                            Debuger.Log(" 当前价格:" + curProps.businessAttr.iBuyPrice + " 剩余时间：" + curProps.businessAttr.iLeftTime);
                            Debuger.Log("卖家名称：" + curProps.businessAttr.strSeller + ",买家名称：" + curProps.businessAttr.strBuyer + ",买家ID =" + curProps.businessAttr.iBuyer);
                        }

                        if (gui != null)
                        {
                            gui.CalculateTotalHeight(AuctionSellList);   
                        }

                        break;
                    case -1:
                        tip = S._("请求寄售列表，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("请求寄售列表，服务器出错！（错误码：-2）");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// 请求上架
    /// </summary>
    /// <param name="guid">物品的guid</param>
    /// <param name="iPlayerID">指定买家ID</param>
    public void PutOnTheShelf(bool isReq, long guid, int iPrice, int iType, string strPlayerName, int iPlayerID, Message reMsg)
    {
        // Request: sends guid, price, the settlement type as a byte, the buyer name and the buyer
        // id under id 3601. The reply echoes price, type, old guid, buyer and the new consignment
        // number. On 0, the item is deleted from the package by that guid and AuctionMainGUI
        // resets its input.
        if (isReq)
        {
            Message sendMsg = new Message((short)3601);
            sendMsg.PutLong(guid);
            sendMsg.PutInt(iPrice);
            sendMsg.PutByte((byte)iType);

            sendMsg.PutString(strPlayerName);
            sendMsg.PutInt(iPlayerID);

            sendMsg.Send();
            Debuger.LogError(string.Format("请求上架物品：{0}，价格：{1}，指定买家：{2}，买家id：{3}，结算类型{4}", guid, iPrice, strPlayerName, iPlayerID, iType));
            MessageHandler.EnableSendingStatus(13601);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();

                // The success path uses these echoed values rather than the request parameters.
                int reqPrice = reMsg.GetInt();
                int reqType = reMsg.GetByte();
                long reqGuid = reMsg.GetLong();
                string reqForWho = reMsg.GetString();
                int reqForWhoID = reMsg.GetInt();
                int reqBianHao = reMsg.GetInt();

                Debuger.LogError(string.Format("上架返回Result：{0}，旧guid：{1}，寄售ID：{2}，价格：{3}，指定买家：{4}，买家id：{5}，结算类型{6}", result, reqGuid, reqBianHao, iPrice, strPlayerName, iPlayerID, reqType));

                switch (result)
                {
                    case 0:

                        Control.audioManager.PlaySound("yx_ui_jscaozuo", 0, 0);

                        // A local copy is added only when MyAuctionList already has entries; a
                        // null or empty list gets nothing here and is filled only by
                        // RequestMyAuctionList. The copy is cloned from CurSelectProps, so the
                        // selection must still be the listed item, and Dictionary.Add throws if
                        // the number is already a key.
                        if (MyAuctionList != null && MyAuctionList.Count > 0)
                        {
                            Props AddProps = Control.packageManager.CurSelectProps.CloneSelf();
                            if (AddProps != null)
                            {
                                // id -1 marks the copy as no longer a package item. Its countdown
                                // starts at auctionParm.iTime, and its seller is the player's own
                                // name, which is what HandleBuyFromAuction compares against.
                                AddProps.id = -1;
                                AddProps.businessAttr.iBianHao = reqBianHao;
                                AddProps.iFromWhere = EnumManager.EnumFromWhere.AuctionList;
                                AddProps.businessAttr.iBuyPrice = reqPrice;
                                AddProps.businessAttr.iJieSuanType = reqType;
                                AddProps.businessAttr.iLeftTime = auctionParm.iTime;
                                AddProps.businessAttr.strSeller = PlayerManager.player.strName;
                                AddProps.businessAttr.strBuyer = reqForWho;
                                AddProps.businessAttr.iBuyer = reqForWhoID;

                                AddProps.businessAttr.auctionLeftTimeEvent = new BusinessPropsLeftTimeEvent(AddProps.businessAttr.iLeftTime, true);
                                Control.eventTimerManager.Add(AddProps.businessAttr.auctionLeftTimeEvent);

                                MyAuctionList.Add(AddProps.businessAttr.iBianHao, AddProps);
                            }
                        }
                        Control.packageManager.DeleteOnePropsByGuid(reqGuid, 0, 1);
                        AuctionMainGUI pAction = (AuctionMainGUI)Control.guiManager.FindGUI((int)EnumGUI.AuctionMainInstanceID);
                        if (pAction != null)
                        {
                            pAction.ResetPutOnInfo();
                        }
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("上架成功！"), false));
                        break;
                    case -1:
                        tip = S._("请求寄售，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("请求寄售，服务器出错！（错误码：-2）");
                        break;
                    case -3:
                        tip = S._("寄售失败，您输入的价格不符！");
                        break;
                    case -4:
                        tip = S._("该物品不可寄售！");
                        break;
                    case -5:
                        tip = S._("寄售物品不存在！");
                        break;
                    case -6:
                        tip = S._("您目前的寄售物品数量已达最大值，无法继续寄售！");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// Request: sends the consignment number under id 3602. Reply 0 removes the echoed number from
    /// both MyAuctionList and AuctionSellList, while -3 drops it from MyAuctionList only.
    /// Dictionary.Remove on a missing key just returns false, so absent numbers cause no error.
    /// </summary>
    public void RemovedFromTheShelf(bool isReq, int iBianHao, Message reMsg)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3602);
            sendMsg.PutInt(iBianHao);
            sendMsg.Send();
            Debuger.Log(this + "：RemovedFromTheShelf：发送请求，卸下物品寄售ID: " + iBianHao + "...");
            MessageHandler.EnableSendingStatus(13602);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();

                int req_bianHao = reMsg.GetInt();

                Debuger.Log(this + "：RemovedFromTheShelf:返回下架品结果：" + result + ", reqBianHao = " + req_bianHao);

                AuctionMainGUI pAction = (AuctionMainGUI)Control.guiManager.FindGUI((int)EnumGUI.AuctionMainInstanceID);
                switch (result)
                {
                    case 0:
                        Control.audioManager.PlaySound("yx_ui_jscaozuo", 0, 0);
                        if (MyAuctionList != null)
                        {
                            MyAuctionList.Remove(req_bianHao);
                        }
                        if (AuctionSellList != null)
                        {
                            AuctionSellList.Remove(req_bianHao);
                        }
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("下架成功！"), false));
                        break;
                    case -1:
                        tip = S._("请求下架商品，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("请求下架商品，服务器错误！（错误码：-2）");
                        break;
                    case -3:
                        tip = S._("物品不存在！");
                        if (MyAuctionList != null)
                        {
                            MyAuctionList.Remove(req_bianHao);
                        }
                        break;
                    case -4:
                        tip = S._("背包已满！");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// Request: sends the consignment number under id 3603. Reply: the number and price are read
    /// for every result. On 0, the price is charged in Diamond locally and the row leaves
    /// AuctionSellList; on -3 the stale row is removed as well. -4 calls HandleDiamondNotEnough
    /// instead of showing a tip.
    /// </summary>
    public void BuyFromAuction(bool isReq, int iBianHao, Message reMsg = null)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3603);
            sendMsg.PutInt(iBianHao);
            sendMsg.Send();
            Debuger.Log(this + "：BuyWithOnePrice：请求购买寄售物品，寄售编号：" + iBianHao);
            MessageHandler.EnableSendingStatus(13603);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();

                int req_bianHao = reMsg.GetInt();

                int iPrice = reMsg.GetInt();

                Debuger.Log(this + "：BuyWithOnePrice：请求购买寄售物品Result：" + result + "req_BianHao：" + req_bianHao + ",花费：" + iPrice);

                AuctionMainGUI pAuction = (AuctionMainGUI)Control.guiManager.FindGUI((int)EnumGUI.AuctionMainInstanceID);

                switch (result)
                {
                    case 0:
                        //购买完成
                        Control.audioManager.PlaySound("yx_ui_jsgoumai", 0, 0);
                        // Consignment purchases are always charged in Diamond, matching
                        // HandleBuyFromAuction's check against iDiamond.
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -iPrice, 1, "寄售行购买");
                        if (AuctionSellList != null)
                        {
                            AuctionSellList.Remove(req_bianHao);
                        }
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("购买成功！"), false));
                        break;
                    case -1:
                        tip = S._("购买寄售商品，执行失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("购买寄售商品，服务器出错！（错误码：-2）");
                        break;
                    case -3:  //<!--寄售物品不存在-->
                        tip = S._("物品不存在！");
                        if (AuctionSellList != null)
                        {
                            AuctionSellList.Remove(req_bianHao);
                        }
                        break;
                    case -4:
                        Control.playerManager.HandleDiamondNotEnough();
                        break;
                    case -5:  //<!--玩家的物品背包已满-->
                        tip = S._("背包已满！");
                        break;
                    case -6:
                        tip = S._("不可以购买自己寄售的物品！");
                        break;
                    case -7:
                        tip = S._("您不是指定的购买者，不可购买该物品!");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// 请求 我寄售的物品列表
    /// </summary>
    public void RequestMyAuctionList(bool isReq, Message reMsg = null)
    {
        // Request: sends an empty message under id 3604. Reply 0 with entries builds a new
        // MyAuctionList and gives each row the player's own name as seller, because the layout has
        // no seller field; zero entries sets the list to null. In both cases the result, possibly
        // null, goes to AuctionMainGUI.CalculateTotalHeight.
        if (isReq)
        {
            Message sendMsg = new Message((short)3604);
            sendMsg.Send();
            Debuger.Log(this + ":RequestMyAuctionList:请求获取自己寄售物品列表*****");
            MessageHandler.EnableSendingStatus(13604);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();
                Debuger.Log(this + "：RequestMyAuctionList：" + result);

                AuctionMainGUI pAuction = (AuctionMainGUI)Control.guiManager.FindGUI((int)EnumGUI.AuctionMainInstanceID);

                switch (result)
                {
                    case 0:
                        int num = reMsg.GetShort();

                        Debuger.Log(this + "：RequestMyAuctionList：我的寄售列表: " + num);
                        if (num > 0)
                        {
                            // Rebuilt from scratch only when num is positive; if a number repeats
                            // within one reply, the first row is kept.
                            MyAuctionList = new Dictionary<int, Props>(); //清空：我当前的数据
                            for (int i = 0; i < num; i++)
                            {
                                Props curProps = new Props();
                                curProps.iFromWhere = EnumManager.EnumFromWhere.AuctionList;
                                // The layout matches the board rows, except that iJieSuanType
                                // follows the price and there is no seller name.
                                curProps.businessAttr.iBianHao = reMsg.GetInt();
                                curProps.iPropsId = reMsg.GetInt();
                                curProps.strPictureName = reMsg.GetString();
                                curProps.texPicture = Resource.GetIcon(curProps.strPictureName);

                                curProps.strName = reMsg.GetString();

                                curProps.iPlayerLevel = reMsg.GetShort();
                                curProps.iCurStack = reMsg.GetShort();
                                curProps.iQuality = reMsg.GetByte();

                                curProps.businessAttr.iBuyPrice = reMsg.GetInt();
                                curProps.businessAttr.iJieSuanType = reMsg.GetByte();
                                curProps.businessAttr.iLeftTime = reMsg.GetInt();
                                curProps.businessAttr.strBuyer = reMsg.GetString();
                                curProps.businessAttr.iBuyer = reMsg.GetInt();
                                curProps.businessAttr.strSeller = PlayerManager.player.strName;

                                if (curProps.businessAttr.iLeftTime > 0)
                                {
                                    curProps.businessAttr.auctionLeftTimeEvent = new BusinessPropsLeftTimeEvent(curProps.businessAttr.iLeftTime, true);
                                    Control.eventTimerManager.Add(curProps.businessAttr.auctionLeftTimeEvent);
                                }
                                if (!MyAuctionList.ContainsKey(curProps.businessAttr.iBianHao)) //保存该物品 到 数据里面
                                {
                                    MyAuctionList.Add(curProps.businessAttr.iBianHao, curProps);
                                }
                            }
                        }
                        else
                        {
                            MyAuctionList = null;
                        }

                        if (pAuction != null)
                        {
                            pAuction.CalculateTotalHeight(MyAuctionList);
                        }      
                        break;
                    case -1:
                        tip = S._("获取我的寄售列表，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("获取我的寄售列表，服务器出错！（错误码：-2）");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// Sends the id under 3605 but waits on 11200. Before any reply arrives, it puts the package
    /// manager into ViewProps mode with EmailSeller as the only menu entry.
    /// </summary>
    public void ViewAuctionProps(bool isReq, int iID, Message reMsg = null)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3605);
            sendMsg.PutInt(iID);
            sendMsg.Send();
            Debuger.Log("查看寄售行物品——（NOTE：返回协议为，查看物品协议）");
            MessageHandler.EnableSendingStatus(11200);

            EnumMenu[] eMenu = new EnumMenu[] { EnumMenu.EmailSeller };
            Control.packageManager.SetInitPropsType(PackageManager.EnumInitPropsType.ViewProps, eMenu);
        }
        else
        {
            if (reMsg != null)
            {
                // Only the result short is read; this branch changes no state.
                short result = reMsg.GetShort(); //可以无任何返回！有的话，返回值为：-1->该寄售物品已经被卖掉，无法查看
            }
        }
    }

    /// <summary>
    /// For each cached row, deletes the auction countdown and, when an icon is loaded, frees it by
    /// strPictureName; then clears and nulls the dictionary. AuctionSellList is only touched when
    /// it has entries, so an empty one stays non-null. MyAuctionList is freed only when
    /// isFreeMyAuction is true, and then even when empty. Callers must recreate the dictionaries
    /// before adding, as RequestAuctionList does.
    /// </summary>
    public void FreeAllAuctionList(bool isFreeMyAuction = false)
    {
        if (AuctionSellList != null && AuctionSellList.Count > 0)
        {
            foreach (KeyValuePair<int, Props> data in AuctionSellList)
            {
                if (data.Value == null || data.Value.businessAttr == null)
                {
                    continue;
                }

                if (data.Value.businessAttr.auctionLeftTimeEvent != null)
                {
                    Control.eventTimerManager.Del(data.Value.businessAttr.auctionLeftTimeEvent);
                    data.Value.businessAttr.auctionLeftTimeEvent = null;
                }

                if (data.Value.texPicture != null)
                {
                    Resource.FreeIcon(data.Value.strPictureName);
                    data.Value.texPicture = null;
                }
            }
            AuctionSellList.Clear();
            AuctionSellList = null;
        }

        if (isFreeMyAuction && MyAuctionList != null)
        {
            foreach (KeyValuePair<int, Props> data in MyAuctionList)
            {
                if (data.Value == null || data.Value.businessAttr == null)
                {
                    continue;
                }

                if (data.Value.businessAttr.auctionLeftTimeEvent != null)
                {
                    Control.eventTimerManager.Del(data.Value.businessAttr.auctionLeftTimeEvent);
                    data.Value.businessAttr.auctionLeftTimeEvent = null;
                }

                if (data.Value.texPicture != null)
                {
                    Resource.FreeIcon(data.Value.strPictureName);
                    data.Value.texPicture = null;
                }
            }
            MyAuctionList.Clear();
            MyAuctionList = null;
        }       
    }

    //星界宝库
    public static Reward[] aLuckyBoxRewards;
    /// <summary>
    /// Replaced by each InitLuckyLotteryData reply and nulled by FreeLuckyStoreDarta.
    /// </summary>
    public static LuckyStoreData luckyStoreBaseData = null;
    /// <summary>
    /// Only replaced when a successful init reply lists at least one item; otherwise the earlier
    /// list stays.
    /// </summary>
    public static List<Props> LuckyStoreProps;

    /// <summary>
    /// Request: sends an empty message under id 3500. Reply: the next-round time follows the result
    /// for every outcome, so a fresh LuckyStoreData with a type-1 next-round timer is created
    /// before the switch. On 0, the round data, cost item, item list and box rewards follow, and
    /// the open LuckyStoreGUI is told to re-read them. Failures show a Blue tip, not a DarkRed one.
    /// </summary>
    public void InitLuckyLotteryData(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3500);
            sendMsg.Send();

            MessageHandler.EnableSendingStatus(13500);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();

                Debuger.Log(this + ":InitLuckyLotteryData---result:" + result);

                StoreBusinessGUI storeGUI = (StoreBusinessGUI)Control.guiManager.FindGUI((int)EnumGUI.StoreBusiness_GUI);
                LuckyStoreGUI gui = null;
                if (storeGUI != null)
                {
                    gui = storeGUI.luckyStoreGUI;
                }

                // The object is replaced on each reply, so logs and iCurYuanNeng from earlier
                // replies are discarded.
                luckyStoreBaseData = new LuckyStoreData();
                luckyStoreBaseData.iNextRoundTime = reMsg.GetInt();
                luckyStoreBaseData.nextRoundTimeEvent = new LuckyStoreTimeEvent(luckyStoreBaseData.iNextRoundTime, true);
                luckyStoreBaseData.nextRoundTimeEvent.SetType(1);
                Control.eventTimerManager.Add(luckyStoreBaseData.nextRoundTimeEvent);

                switch (result)
                {
                    case 0:
                        luckyStoreBaseData.isLuckyStoreOpen = true;
                        luckyStoreBaseData.iCurLuckyPiCi = reMsg.GetInt();
                        luckyStoreBaseData.iLeftTime = reMsg.GetInt();
                        // The round countdown exists only on success; failures leave leftTimeEvent
                        // null.
                        luckyStoreBaseData.leftTimeEvent = new LuckyStoreTimeEvent(luckyStoreBaseData.iLeftTime, true);
                        luckyStoreBaseData.leftTimeEvent.SetType(0);
                        Control.eventTimerManager.Add(luckyStoreBaseData.leftTimeEvent);

                        luckyStoreBaseData.iLuckyStoreMaxStep = reMsg.GetByte();
                        luckyStoreBaseData.iCurStopLuckyPos = reMsg.GetByte();
                        luckyStoreBaseData.iCostDiamond = reMsg.GetInt();
                        Props costProp = new Props();
                        costProp.iPropsId = reMsg.GetInt();
                        costProp.strName = reMsg.GetString();
                        costProp.strPictureName = reMsg.GetString();
                        costProp.texPicture = Resource.GetIcon(costProp.strPictureName);
                        costProp.iCurStack = reMsg.GetShort();
                        costProp.iMaxStack = Control.packageManager.GetPropsMoneyCountByID(costProp.iPropsId);
                        luckyStoreBaseData.costProps = costProp;
                        luckyStoreBaseData.iCurYuanNeng = reMsg.GetInt();
                        luckyStoreBaseData.iMaxYuanNeng = reMsg.GetInt();
                        
                        int iStoreLen = reMsg.GetShort();
                        if (iStoreLen > 0)
                        {
                            LuckyStoreProps = new List<Props>();
                            for (int i = 0; i < iStoreLen; i++)
                            {
                                Props curProps = new Props();
                                curProps.iPropsId = reMsg.GetInt();
                                curProps.strName = reMsg.GetString();
                                curProps.strPictureName = reMsg.GetString();
                                curProps.iQuality = reMsg.GetByte();
                                curProps.iCurStack = reMsg.GetShort();
                                LuckyStoreProps.Add(curProps);
                            }
                        }

                        short rewardLen = reMsg.GetShort();
                        // aLuckyBoxRewards keeps the previous reply's array when this one lists no
                        // rewards; GetLuckyBox shows only its first element.
                        if (rewardLen > 0)
                        {
                            aLuckyBoxRewards = new Reward[rewardLen];
                            for (int i = 0; i < rewardLen; i++)
                            {
                                aLuckyBoxRewards[i] = new Reward();
                                aLuckyBoxRewards[i].iType = reMsg.GetByte();
                                aLuckyBoxRewards[i].id = reMsg.GetInt();
                                aLuckyBoxRewards[i].iNum = reMsg.GetInt();
                                aLuckyBoxRewards[i].strName = reMsg.GetString();
                                aLuckyBoxRewards[i].strIcon = reMsg.GetString();
                                aLuckyBoxRewards[i].iQuality = reMsg.GetByte();
                                aLuckyBoxRewards[i].iPlayerLevel = reMsg.GetShort();
                                aLuckyBoxRewards[i].strDes = reMsg.GetString();
                            }
                        }

                        if (gui != null)
                        {
                            gui.InitLuckyData();
                        }

                        break;
                    case -1:
                        luckyStoreBaseData.isLuckyStoreOpen = false;
                        tip = S._("初始化星界宝库数据，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        luckyStoreBaseData.isLuckyStoreOpen = false;
                        tip = S._("初始化星界宝库数据，服务器出错！（错误码：-2）");
                        break;
                    case -3:
                        luckyStoreBaseData.isLuckyStoreOpen = false;
                        tip = S._("星界宝库暂未开放，请留意系统公告！");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.Blue], false));
                }
            }
        }
    }

    /// <summary>
    /// Request: sends the batch id and a type byte under id 3501. It calls no EnableSendingStatus
    /// and raises isNextPackChangeNotPost. Reply: the result and a reward-type byte are read for
    /// every outcome, and on 0 the send type, roll, cost, new position, gained value and average
    /// cost follow.
    /// </summary>
    public void StartLuckyLottery(bool isReq, int iPiCi, byte bType, Message reMsg)
    {
        if (isReq)
        {
            Message sendMsg = new Message((short)3501);
            sendMsg.PutInt(iPiCi);
            sendMsg.PutByte(bType);
            sendMsg.Send();

            PackageManager.isNextPackChangeNotPost = true;
        }
        else
        {
            if (reMsg != null)
            {
                StoreBusinessGUI storeGUI = (StoreBusinessGUI)Control.guiManager.FindGUI((int)EnumGUI.StoreBusiness_GUI);
                LuckyStoreGUI gui = null;
                if (storeGUI != null)
                {
                    gui = storeGUI.luckyStoreGUI;
                }

                string tip = null;
                short result = reMsg.GetShort();
                int iRewardType = reMsg.GetByte();
                
                switch (result)
                {
                    case 0:
                        int iSendType = reMsg.GetByte();
                        int iRollNum = reMsg.GetByte();
                        int iCostDiamond = reMsg.GetInt();
                        int iNewPos = reMsg.GetByte();
                        int iLuckyCurValue = reMsg.GetInt();
                        float averCost = reMsg.GetFloat();

                        // The gain is added, not assigned: 40 stored plus 15 in the reply gives
                        // 55. luckyStoreBaseData must already exist, so an init reply has to come
                        // first.
                        luckyStoreBaseData.iCurYuanNeng += iLuckyCurValue;
                        luckyStoreBaseData.iCurStopLuckyPos = iNewPos;
                        luckyStoreBaseData.iCurRollNum = iRollNum;

                        // A send type of 1 only adds a mail notice; the charge and the GUI update
                        // still follow.
                        if (iSendType == 1)
                        {
                            Control.guiManager.OpenGUI(new ShowInfoGUI(S._("因背包已满，奖品已通过邮件发送，请注意查收！"), null));
                        }
                        // Diamond is charged only for a positive cost, with 0 as the third
                        // argument where the other purchases here pass 1.
                        if (iCostDiamond > 0)
                        {
                            PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -iCostDiamond, 0, "星界宝库抽奖消耗");
                        }

                        Debuger.Log("物品发送类型：" + iSendType + "，获得点数：" + iRollNum + ", 花费钻石：" + iCostDiamond + ",新的位置：" + iNewPos + ",获得幸运值：" + iLuckyCurValue);

                        if (gui != null)
                        {
                            gui.UpdateLuckyLottery(true, averCost);
                        }
                        break;
                    case -1:
                        tip = S._("圣兽夺宝，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("圣兽夺宝，服务器出错！（错误码：-2）");
                        break;
                    case -3:
                        Control.playerManager.HandleDiamondNotEnough();
                        break;
                    case -4:
                        tip = S._("需求物品数量不足！");
                        break;
                    case -5:
                        tip = S._("本轮幸运夺宝活动已结束！");
                        break;
                    case -6:
                        tip = S._("幸运值已满，请先领取幸运宝箱！");
                        break;
                }

                // Result -3 shows no tip but still counts as a failure here: the flag is lowered
                // and the GUI gets UpdateLuckyLottery(false). An unlisted result code leaves the
                // flag raised.
                if (tip != null || result == -3)
                {
                    PackageManager.isNextPackChangeNotPost = false;

                    if (gui != null)
                    {
                        gui.UpdateLuckyLottery(false);
                    }

                    if (tip != null)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                    }
                }

            }
        }
    }

    /// <summary>
    /// 【打开宝箱】 宝箱数组（打开后数组被清空）
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="iPiCi">当前奖池的批次ID</param>
    public void GetLuckyBox(bool isReq, int iPiCi, Message reMsg)
    {
        // Request: sends the batch id under 3502 and raises isNextPackChangeNotPost. On 0,
        // iCurYuanNeng is overwritten with the server's value, and the reward either went by mail
        // (type 1) or is shown as a Props built from the first entry of aLuckyBoxRewards. Failures
        // that carry a tip lower the flag.
        if (isReq)
        {
            Message sendMsg = new Message((short)3502);
            sendMsg.PutInt(iPiCi);
            sendMsg.Send();
            MessageHandler.EnableSendingStatus(13502);

            PackageManager.isNextPackChangeNotPost = true;
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();

                switch (result)
                {
                    case 0:
                        luckyStoreBaseData.iCurYuanNeng = reMsg.GetInt();
                        int iRewardType = reMsg.GetByte();
                        if (iRewardType == 1)
                        {
                            Control.guiManager.OpenGUI(new ShowInfoGUI(S._("因背包已满，奖品已通过邮件发送，请注意查收！"), null));
                        }
                        else
                        {
                            // Guards against a missing or empty reward array, in which case
                            // nothing is shown, though iCurYuanNeng has already been updated.
                            if (aLuckyBoxRewards != null && aLuckyBoxRewards.Length > 0 && aLuckyBoxRewards[0] != null)
                            {
                                Props showProp = new Props();
                                showProp.id = aLuckyBoxRewards[0].id;

                                showProp.iCurStack = aLuckyBoxRewards[0].iNum;
                                showProp.strName = aLuckyBoxRewards[0].strName;
                                showProp.strPictureName = aLuckyBoxRewards[0].strIcon;
                                showProp.iQuality = aLuckyBoxRewards[0].iQuality;
                                showProp.iPlayerLevel = aLuckyBoxRewards[0].iPlayerLevel;
                                showProp.strDes = aLuckyBoxRewards[0].strDes;
                                Control.guiManager.OpenGUI(new GetPropMoneySpecialGUI(showProp, 1f));
                            }
                        }
                        break;
                    case -1:
                        tip = S._("打开幸运宝箱，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("打开幸运宝箱，服务器出错！（错误码：-2）");
                        break;
                    case -3:
                        tip = S._("幸运值不足，不能打开宝箱！");
                        break;
                }

                if (tip != null)
                {
                    // The flag raised by the request is lowered only on failures that carry a tip.
                    PackageManager.isNextPackChangeNotPost = false;

                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    /// <summary>
    /// 星界宝库日志
    /// </summary>
    /// <param name="isReq"></param>
    public void GetLuckyLogs(bool isReq, Message reMsg = null)
    {
        // Request: sends an empty message under 3503. On 0, listLogs is rebuilt only when the
        // reply has rows, and LuckyLogGUI recalculates its slider height in both cases.
        if (isReq)
        {
            Message sendMsg = new Message((short)3503);
            sendMsg.Send();
            MessageHandler.EnableSendingStatus(13503);
        }
        else
        {
            if (reMsg != null)
            {
                string tip = null;
                short result = reMsg.GetShort();

                LuckyLogGUI gui = (LuckyLogGUI)Control.guiManager.FindGUI((int)EnumGUI.LuckyStore_Log);

                switch (result)
                {
                    case 0:
                        short iLen = reMsg.GetShort();
                        if (iLen > 0)
                        {
                            // luckyStoreBaseData is dereferenced here, so InitLuckyLotteryData
                            // must have replied first.
                            luckyStoreBaseData.listLogs = new List<LuckyLogs>();
                            for (int i = 0; i < iLen; i++)
                            {
                                LuckyLogs log = new LuckyLogs();
                                log.iLogType = (int)reMsg.GetByte();
                                log.strTime = reMsg.GetString();
                                log.iCostDiamod = reMsg.GetInt();
                                log.strCostPropsName = reMsg.GetString();
                                log.iCostPropsNum = reMsg.GetInt();
                                log.strGetName = reMsg.GetString();
                                log.iGetQuality = reMsg.GetByte();
                                log.iGetNum = reMsg.GetInt();

                                luckyStoreBaseData.listLogs.Add(log);
                            }
                        }

                        if (gui != null)
                        {
                            gui.CalculateSliderHeight();
                        }


                        break;
                    case -1:
                        tip = S._("获取星界宝库日志，操作失败！（错误码：-1）");
                        break;
                    case -2:
                        tip = S._("获取星界宝库日志，服务器出错！（错误码：-2）");
                        break;
                }

                if (tip != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
                }
            }
        }
    }

    //----通用处理----
    public void HandleBuyFromNPCAndStore(int iFrome, int iNum, bool isBuyBack = false)
    {
        // Checks whether the selected CurSelectProps can be bought iNum times and builds the
        // confirmation text. Example: a price of 50 with iNum 3 gives iTotal 150, and a token
        // price of 2 needs 6 tokens. iFrome 0 opens a BuyFromNPCQuestion, 1 opens a
        // BuyFromStoreQuestion, and any other value does nothing after the checks.
        int iPropsBianHao = Control.packageManager.CurSelectProps.businessAttr.iBianHao;

        int iQuality = Control.packageManager.CurSelectProps.iQuality;
        int iTotal = Control.packageManager.CurSelectProps.businessAttr.iBuyPrice * iNum;
        int iMoneyType = Control.packageManager.CurSelectProps.businessAttr.iMoneyType;
        string tip = null; //购买失败的提示
        string quest = null; //购买成功的提示，询问语句

        // Colours the name by quality and shows the total units, iPerNum times iNum: 10 per share
        // and 2 shares reads x 20.
        string strQualityColor = "<color=" + Utils.ColorToHex(CommonText.textColors[iQuality]) + "> 【" + Control.packageManager.CurSelectProps.strName + "】</color> x " + Control.packageManager.CurSelectProps.businessAttr.iPerNum * iNum; //传入物品属性:道具或金钱
        string strNumbericon = string.Empty; //代币花费
        int iTypeID = Control.packageManager.CurSelectProps.businessAttr.iTicketID;
        int iTotalTicket = Control.packageManager.CurSelectProps.businessAttr.iTicketPrice * iNum;
        string tooltip = Control.packageManager.CurSelectProps.businessAttr.strTicketName;

        // Token check: with enough tokens and a money price, the token cost is appended to the
        // money question; with no money price, the question names the tokens alone; too few tokens
        // sets the failure tip.
        if (iTypeID > 0)
        {
            int iTypeCount = Control.packageManager.GetPropsMoneyCountByID(iTypeID);
            if (iTypeCount >= iTotalTicket)
            {
                if (iMoneyType > 0)
                {
                    strNumbericon = string.Format(S._("\n（消耗代币[{0}]x {1}）"), Control.packageManager.CurSelectProps.businessAttr.strTicketName, iTotalTicket);//代币道具，消耗一个物品
                }
                else
                {
                    quest = string.Format(S._("是否花费[{0}]x{1}购买物品？\n{2}"), Control.packageManager.CurSelectProps.businessAttr.strTicketName, iTotalTicket, strQualityColor);//代价为道具   
                }
            }
            else
            {
                tip = string.Format(S._("您的代币[{0}]数量不足，无法购买！"), tooltip);//代币不足
            }
        }

        // Money check: a Diamond shortfall goes to HandleDiamondNotEnough and returns at once,
        // while a shortfall in any other currency sets a tip. When the player can afford it, the
        // question is built with the token suffix from above.
        if (iMoneyType > 0)
        {
            if (iTotal > PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iMoneyType))
            {  
                if (iMoneyType == EnumManager.iEnumEconomicValue[(int)EnumManager.EnumEconomicValue.Diamond])
                {
                    Control.playerManager.HandleDiamondNotEnough();
                    return;
                }
                else
                {
                    tip = string.Format(S._("[{0}]数量不足，无法购买！"), EnumManager.strEnumEconomicValue[iMoneyType]);
                }
            }
            else
            {
                quest = string.Format(S._("是否花费 <color=green>{0}</color> {1}，购买物品？\n{2}{3}"), iTotal, EnumManager.strEnumEconomicValue[iMoneyType], strQualityColor, strNumbericon);
            }
        }


        // Buy-backs skip the level condition. Other purchases check it only when iMinLevel is
        // positive and the type is not NONE. A later failure replaces an earlier tip, so only the
        // last one found is shown.
        if (!isBuyBack)
        {
            //等级判断
            int iLevelType = Control.packageManager.CurSelectProps.businessAttr.iNeedLevelType;
            int iMinLevel = Control.packageManager.CurSelectProps.businessAttr.iMinLevel;
            if (iMinLevel > 0 && iLevelType != (int)EnumManager.EnumCondition.NONE)
            {
                string[] str = CheckBuyLevelEnable(iLevelType, iMinLevel);
                if (str != null)
                {
                    tip = str[0] + "（" + str[1] + "）";
                }
            }
        }

        // Any tip ends the purchase before a question dialog opens.
        if (tip != null)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tip, CommonText.textColors[(int)EnumColor.DarkRed], false));
            return;
        }

        if (iFrome == 0)
        {
            BuyFromNPCQuestion op = new BuyFromNPCQuestion();
            if (isBuyBack)
            {
                // A buy-back passes -1 as the number together with the item guid; a normal NPC
                // purchase passes the number with -1 as the guid.
                op.SetData(-1, Control.packageManager.CurSelectProps.id, iNum);
            }
            else
            {
                op.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao, -1, iNum);
            }
            QuestionGUI q = new QuestionGUI(quest, op);
            Control.guiManager.OpenGUI(q);
        }
        else if (iFrome == 1)
        {
            BuyFromStoreQuestion from = new BuyFromStoreQuestion();
            from.SetData(iPropsBianHao, iNum);
            QuestionGUI q = new QuestionGUI(quest, from);
            Control.guiManager.OpenGUI(q);
        }
    }


    /// <summary>
    /// Works out the largest number of shares the player can buy and opens a NumberPadGUI limited
    /// to it. Caps apply in this order: stack limit divided by the per-share count, remaining
    /// stock, remaining purchases, money, then tokens. Example: stack 99 with 10 per share gives 9,
    /// stock 5 gives 5, 3 purchases left gives 3, and 250 money at price 100 gives 2, so the pad
    /// allows up to 2.
    /// </summary>
    public void HandleBuyMultiple(int iFrom, Props curProps)
    {
        if (curProps == null || curProps.businessAttr == null)
        {
            return;
        }

        int iMaxIput = 0; //最大购买数量

        string strTip = string.Empty;
        string strTip2 = string.Empty;

        //取出 剩余量限制
        if (curProps.businessAttr.iLeftNum == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该商品已售完"), CommonText.textColors[(int)EnumColor.DarkRed], false));  //（只有限购商品会>0）
            return;
        }
        // Stock 0 means sold out and ends here. A negative value means no stock limit and leaves
        // iLeftGoods at 0, which the caps below skip.
        int iLeftGoods = 0;
        if (curProps.businessAttr.iLeftNum > 0)
        {
            iLeftGoods = curProps.businessAttr.iLeftNum;
        }

        //可购买总次数
        if (curProps.businessAttr.iLeftBuyCount == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该商品无法再次购买"), CommonText.textColors[(int)EnumColor.DarkRed], false));  //（只有限购商品会>0）
            return;
        }
        // The purchase count follows the same rule: 0 stops, a negative value means unlimited, and
        // a positive value becomes a cap.
        int iLeftRequest = 0;
        if (curProps.businessAttr.iLeftBuyCount > 0)
        {
            iLeftRequest = curProps.businessAttr.iLeftBuyCount;
        }

        int iMaxStack = (int)curProps.iMaxStack;
        int iPerNumber = curProps.businessAttr.iPerNum;
        // Integer division: 99 / 10 gives 9 whole shares. iPerNum must be positive.
        iMaxIput = iMaxStack / iPerNumber;
        if (iMaxIput == 1)
        {
            strTip2 = S._("单次购买不能超过物品堆叠上限");
        }
        // The stock and purchase caps can only lower the limit; 0 in either means no cap, as set
        // above.
        if (iLeftGoods != 0 && iLeftGoods < iMaxIput)
        {
            iMaxIput = iLeftGoods;
        }
        if (iLeftRequest != 0 && iLeftRequest < iMaxIput)
        {
            iMaxIput = iLeftRequest;
        }

        //筛选购的上限 ：金钱
        if (curProps.businessAttr.iBuyPrice > 0 && curProps.businessAttr.iMoneyType > 0)
        {
            // The money cap applies only when there is a positive price and a money type; the
            // whole shares affordable are the balance divided by the price. A Diamond shortfall
            // opens the Diamond handler and returns, while other currencies set strTip and
            // continue.
            int iLimitNumber = 0; //单价支出-限制数量
            int iLimitMoneyType = curProps.businessAttr.iMoneyType; //单价支出-限制金钱类型
            int iLimitPricePer = curProps.businessAttr.iBuyPrice; //单价支出-价格
            int iPlayerValue = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iLimitMoneyType);
            iLimitNumber = iPlayerValue / iLimitPricePer;
            if (iLimitNumber == 0)
            {
                if (iLimitMoneyType == EnumManager.iEnumEconomicValue[(int)EnumManager.EnumEconomicValue.Diamond])
                {
                    Control.playerManager.HandleDiamondNotEnough();
                    return;
                }
                else
                {
                    strTip = string.Format(S._("[{0}]数量不足，无法购买！"), EnumManager.strEnumEconomicValue[iLimitMoneyType]);
                }
            }
            if (iLimitNumber < iMaxIput)
            {
                iMaxIput = iLimitNumber;
                if (iMaxIput == 1)
                {
                    strTip2 = string.Format(S._("少侠，您的[{0}]数量不足"), EnumManager.strEnumEconomicValue[iLimitMoneyType]);
                }
            }
        }

        //筛选购买上限：代币
        if (curProps.businessAttr.iTicketID > 0 && curProps.businessAttr.iTicketPrice > 0)
        {
            // Token cap: tokens held divided by the token price, so 7 held at 3 each allows 2.
            int iLimitTypeCount = Control.packageManager.GetPropsMoneyCountByID(curProps.businessAttr.iTicketID); //限制类型的性质所拥有数量
            int iLimitTypePrice = curProps.businessAttr.iTicketPrice; //单价支出-价格
            int iLimitTypeNumber = iLimitTypeCount / iLimitTypePrice; //该类型数量最大可购买个数

            if (iLimitTypeNumber == 0)
            {
                strTip = string.Format(S._("您的代币[{0}]数量不足，无法购买！"), curProps.businessAttr.strTicketName);
            }
            if (iLimitTypeNumber < iMaxIput)
            {
                iMaxIput = iLimitTypeNumber;
                if (iMaxIput == 1)
                {
                    strTip2 = string.Format(S._("少侠，您的代币[{0}]数量不足"), curProps.businessAttr.strTicketName);
                }
            }
        }

        // A zero cap shows the stored failure tip. A cap of exactly 1 skips the pad and only tells
        // the player that one share is possible.
        if (iMaxIput == 0 && strTip != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTip, CommonText.textColors[(int)EnumColor.DarkRed], false));
            return;
        }
        if (iMaxIput == 1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("只能购买1份！"), CommonText.textColors[(int)EnumColor.DarkRed], false));
            return;
        }
        // InputBuyNum carries the source (iFrom) and the cap to the number pad.
        InputBuyNum inputBuyNum = new InputBuyNum();
        inputBuyNum.SetBuyWhere(iFrom);
        inputBuyNum.SetMaxInput(iMaxIput);
        NumberPadGUI numPad = new NumberPadGUI(inputBuyNum, S._("请输入购买份数"));
        Control.guiManager.OpenGUI(numPad);
    }

    /// <summary>
    /// 判断购买需求等级上限是否满足
    /// </summary>
    /// <returns></returns>
    public string[] CheckBuyLevelEnable(int iLevelType, int iMinLevel)
    {
        // Returns null when the requirement is met or the type is not listed, otherwise a pair of
        // strings: the requirement text and the current-value text. Each type compares a different
        // player value, and for HorderTitle a zhongchengLevel below 1 passes. Example: PlayerLevel
        // with iMinLevel 30 and player level 25 returns both strings, which
        // HandleBuyFromNPCAndStore joins with brackets.
        string[] str = null;
        if (iLevelType == (int)EnumManager.EnumCondition.PlayerLevel)
        {
            if (PlayerManager.player.iLevel < iMinLevel)
            {
                str = new string[2];
                str[0] = string.Format(S._("购买需求等级：<color=red>{0}</color>级"), iMinLevel);
                str[1] = string.Format(S._("当前角色等级：{0}级"), PlayerManager.player.iLevel);
            }
        }
        else if (iLevelType == (int)EnumManager.EnumCondition.VIPLevel)
        {
            if (VIPManager.iPlayerVIPLevel < iMinLevel)
            {
                str = new string[2];
                str[0] = string.Format(S._("购买需求VIP等级：<color=red>{0}</color>"), iMinLevel);
                str[1] = string.Format(S._("当前VIP等级：{0}"), VIPManager.iPlayerVIPLevel);
            }
        }
        else if (iLevelType == (int)EnumManager.EnumCondition.HuangZuan)
        {
            if (PlayerManager.player.iShengWangLevel < iMinLevel)
            {
                str = new string[2];
                str[0] = string.Format(S._("购买需求威望：<color=red>{0}</color>级"), iMinLevel);
                str[1] = string.Format(S._("当前威望等级：{0}级"), PlayerManager.player.iShengWangLevel);
            }
        }
        else if (iLevelType == (int)EnumManager.EnumCondition.ShengWang)
        {
            if (PlayerManager.player.iJingJiDuanWei < iMinLevel)
            {
                str = new string[2];
                str[0] = string.Format(S._("购买需求段位：<color=red>{0}</color>阶"), iMinLevel);
                str[1] = string.Format(S._("当前竞技段位：{0}阶"), PlayerManager.player.iJingJiDuanWei);
            }
        }
        else if (iLevelType == (int)EnumManager.EnumCondition.HorderTitle)
        {
            if (Control.hordeManager.zhongchengLevel >= 1 && Control.hordeManager.zhongchengLevel < iMinLevel)
            {
                str = new string[2];
                str[0] = string.Format(S._("需求忠诚等级：<color=red>{0}</color>级"), iMinLevel);
                str[1] = string.Format(S._("当前忠诚等级：{0}阶"), Control.hordeManager.zhongchengLevel);
            }
        }

        return str;
    }
	
	//对寄售所物品立刻购买的处理
    public void HandleBuyFromAuction()
    {
        // The checks run in order and stop at the first failure: an own listing (strSeller equals
        // the player's name), a designated buyer id other than the player's, and a price above
        // iDiamond. Then the confirmation text is built. A price of 1000 or more first opens a
        // warning ShowInfoGUI carrying a BuyAuctionHighPriceQuestion with that text, while a price
        // of 999 goes straight to a QuestionGUI.
        if (Control.packageManager.CurSelectProps.businessAttr.strSeller == PlayerManager.player.strName)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("不可购买自己寄售的物品！"), CommonText.textColors[(int)EnumColor.DarkRed], false));
            return;
        }

        // An iBuyer of 0 or below means any player may buy.
        if (Control.packageManager.CurSelectProps.businessAttr.iBuyer > 0 && Control.packageManager.CurSelectProps.businessAttr.iBuyer != PlayerManager.player.id)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("您不是指定的买家，无法购买该商品！"), CommonText.textColors[(int)EnumColor.DarkRed], false));
            return;
        }

        if (Control.packageManager.CurSelectProps.businessAttr.iBuyPrice > PlayerManager.player.iDiamond)
        {
            Control.playerManager.HandleDiamondNotEnough();
            return;
        }
        
        string strRed = Utils.ColorToHex(CommonText.textColors[(int)EnumColor.Red]);
        string strDarkRed = Utils.ColorToHex(CommonText.textColors[(int)EnumColor.DarkRed]);
        int iQuality = Control.packageManager.CurSelectProps.iQuality;
        string strQuality = Utils.ColorToHex(CommonText.textColors[iQuality]);

        string quest = string.Format(S._("确定以<color={0}>{1}</color>钻石的价格，购买商品？\n\n[<color={2}>{3}</color>]X{4}"), strRed, Control.packageManager.CurSelectProps.businessAttr.iBuyPrice, strQuality, Control.packageManager.CurSelectProps.strName, Control.packageManager.CurSelectProps.iCurStack);
        string tip = string.Format(S._("<color={0}>温馨提示：</color>\n\n<color={1}>您即将购买价格高于1000钻石的高价商品！\n是否继续下一步操作？</color>"), strRed, strDarkRed);
       
        if (Control.packageManager.CurSelectProps.businessAttr.iBuyPrice >= 1000)
        {
            BuyAuctionHighPriceQuestion from = new BuyAuctionHighPriceQuestion();
            from.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao, quest);
            ShowInfoGUI gui = new ShowInfoGUI(tip, null);
            gui.SetGUIEvent(from);
            Control.guiManager.OpenGUI(gui);
        }
        else
        {
            BuyFromAuctionQuestion from = new BuyFromAuctionQuestion();
            from.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao);
            QuestionGUI q = new QuestionGUI(quest, from, false);
            Control.guiManager.OpenGUI(q);
        }
    }

    /// <summary>
    /// Builds the category tree for the search panel: big types 1 to 5 take their second-level
    /// names from EnumManager tables, and the last entry uses big type 0 with a single second-level
    /// key 0. A new list and new TwoLevelBtn objects are made on every call.
    /// </summary>
    public List<TwoLevelBtn> GetAuctionSerchType()
    {
        List<TwoLevelBtn> listType = new List<TwoLevelBtn>();
        TwoLevelBtn btn;
        //装备
        btn = new TwoLevelBtn();
        btn.iFirstLevelID = 1;
        btn.strFirstLevelName = S._("装备");
        btn.dicSecondLevelBtn = EnumManager.strEnumEquipPosition;
        listType.Add(btn);
        //宝石
        btn = new TwoLevelBtn();
        btn.iFirstLevelID = 2;
        btn.strFirstLevelName = S._("宝石");
        btn.dicSecondLevelBtn = EnumManager.strEnumBaoShiSecondType;
        listType.Add(btn);
        //道具
        btn = new TwoLevelBtn();
        btn.iFirstLevelID = 3;
        btn.strFirstLevelName = S._("道具");
        btn.dicSecondLevelBtn = EnumManager.strEnumDaoJuSecondType;
        listType.Add(btn);
        //时装
        btn = new TwoLevelBtn();
        btn.iFirstLevelID = 4;
        btn.strFirstLevelName = S._("时装");
        btn.dicSecondLevelBtn = EnumManager.strEnumFashionDress;
        listType.Add(btn);
        //消耗品
        btn = new TwoLevelBtn();
        btn.iFirstLevelID = 5;

        btn.strFirstLevelName = S._("消耗");
        btn.dicSecondLevelBtn = EnumManager.strEnumXiaoHaoSecondType;
        listType.Add(btn);
        // 指定交易栏
        btn = new TwoLevelBtn();
        btn.iFirstLevelID = 0;
        btn.strFirstLevelName = S._("指定交易");
        btn.dicSecondLevelBtn = new Dictionary<int, string>();
        btn.dicSecondLevelBtn.Add(0, S._("指定给我"));
        listType.Add(btn);

        return listType;
    }

    /// <summary>
    /// Returns the same ten levels (1, 15, then 30 to 100 in steps of 10) whatever the type
    /// arguments are.
    /// </summary>
    public List<int> GetAuctionSerchLevels(int iBigType, int iSecondType, int iThirdType)
    {
        List<int> listType = new List<int>();
        listType.Add(1);
        listType.Add(15);
        listType.Add(30);
        listType.Add(40);
        listType.Add(50);
        listType.Add(60);
        listType.Add(70);
        listType.Add(80);
        listType.Add(90);
        listType.Add(100);

        return listType;
    }

    //NPC商店索引数据
    public static List<NPCShopIndexData> listNpcShopIndexData = null;

    /// <summary>
    /// With true, loads ti_npcshop_suoyin.dat once: a short row count followed by the rows, each of
    /// which loads its icon. A non-empty list makes later calls return at once, while a file with
    /// no rows leaves the list null, so the next call reads the file again. With false, frees each
    /// loaded icon by name and nulls the list.
    /// </summary>
    public void InitNpcShopSuoYin(bool isInit)
    {
        if (isInit)
        {
            if (listNpcShopIndexData != null && listNpcShopIndexData.Count > 0)
            {
                return;
            }

            FileIO file = Resource.ReadTable("ti_npcshop_suoyin.dat");
            if (file != null)
            {
                int iLen = file.GetShort();
                Debuger.Log("InitNpcShopSuoYin【NPC商店索引】 = " + iLen);
                if (iLen > 0)
                {
                    listNpcShopIndexData = new List<NPCShopIndexData>();
                    for (int i = 0; i < iLen; i++)
                    {
                        NPCShopIndexData data = new NPCShopIndexData();
                        data.iBianHao = file.GetInt();
                        data.iNpcID = file.GetInt();
                        data.iShopID = file.GetInt();
                        data.iType = file.GetByte();
                        data.strName = file.GetString();
                        data.strDes = file.GetString();
                        data.strIcon = file.GetString();
                        data.texIcon = Resource.GetIcon(data.strIcon);
                        data.iNeedPlayerLevel = file.GetShort();
                        listNpcShopIndexData.Add(data);
                    }
                }
                // Close is reached whenever the file opened, whatever the row count.
                file.Close();
            }
        }
        else
        {
            if (listNpcShopIndexData != null)
            {
                for (int i = 0; i < listNpcShopIndexData.Count; i++)
                {
                    // Rows without a loaded icon are skipped, so FreeIcon is called only for icons
                    // that the init branch loaded.
                    if (listNpcShopIndexData[i] == null || listNpcShopIndexData[i].texIcon == null)
                    {
                        continue;
                    }
                    Resource.FreeIcon(listNpcShopIndexData[i].strIcon);
                }
                listNpcShopIndexData = null;
            }
        }
    }


    //重置所有业务数据
    public void Reset()
    {
        // Frees the NPC, store and lucky data, both auction caches and the exchange item icons,
        // then installs a default AuctionParameter. AuctionSerchInfo, CurShopID and the NPC shop
        // index are kept.
        FreeNPCSellData();
        FreeStoreSellData();
        FreeLuckyStoreDarta();

        FreeAllAuctionList(true);
        
        if (auctionParm != null && auctionParm.listExchangeProps != null)
        {
            // Exchange item icons are freed here, before the object that holds them is replaced.
            for (int i = 0; i < auctionParm.listExchangeProps.Count; i++)
            {
                if (auctionParm.listExchangeProps[i] == null || auctionParm.listExchangeProps[i].texIcon == null)
                {
                    continue;
                }
                Resource.FreeIcon(auctionParm.listExchangeProps[i].strIcon);
            }
        }
        auctionParm = new AuctionParameter();
    }

    /// <summary>
    /// Frees the icons of rows whose texPicture is set, then nulls both lists; the next successful
    /// RequestNPCSellList reply builds the buy-back list again, and builds the sell list again when
    /// it has rows.
    /// </summary>
    public void FreeNPCSellData()
    {
        if (NPCSellList != null)
        {
            for (int i = 0; i < NPCSellList.Count; i++)
            {
                if (NPCSellList[i].texPicture != null)
                {
                    Resource.FreeIcon(NPCSellList[i].strPictureName);
                    NPCSellList[i].texPicture = null;
                }
            }
            NPCSellList.Clear();
            NPCSellList = null;
        }
         
        if (NPCGetBackList != null)
        {
            for (int i = 0; i < NPCGetBackList.Count; i++)
            {
                if (NPCGetBackList[i].texPicture != null)
                {
                    Resource.FreeIcon(NPCGetBackList[i].strPictureName);
                    NPCGetBackList[i].texPicture = null;
                }
            }
            NPCGetBackList = null;
        }
    }

    /// <summary>
    /// Looks up buckets by casting each index from 0 up to the dictionary's count into
    /// EnumStoreType. For each bucket found, it frees every row's icon, then clears and nulls the
    /// bucket. Finally it nulls the dictionary, which RequestStoreSellList recreates.
    /// </summary>
    public void FreeStoreSellData()
    { 
        if (StoreSellList != null)
        {
            for (int i = 0; i < StoreSellList.Count; i++)
            {
                EnumStoreType type = (EnumStoreType)(byte)i;
                if (StoreSellList.ContainsKey(type) && StoreSellList[type] != null)
                {
                    for (int j = 0; j < StoreSellList[type].Count; j++)
                    {
                        if (StoreSellList[type][j] != null && StoreSellList[type][j].texPicture != null)
                        {
                            Resource.FreeIcon(StoreSellList[type][j].strPictureName);
                            StoreSellList[type][j].texPicture = null;
                        }
                    }
                    StoreSellList[type].Clear();
                    StoreSellList[type] = null;
                }
            }
            StoreSellList = null;
        }
    }

    /// <summary>
    /// Drops the three references; the next InitLuckyLotteryData reply creates a new
    /// luckyStoreBaseData, and successful replies with entries refill the other two.
    /// </summary>
    public void FreeLuckyStoreDarta()
    {
        aLuckyBoxRewards = null;
        luckyStoreBaseData = null;
        LuckyStoreProps = null;
    }
}
