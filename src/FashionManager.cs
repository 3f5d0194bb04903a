/*
 * Keeps the client-side state of the player's fashion slots and identification slots, built from
 * server replies and then changed in place by later replies. Most methods play two roles: with
 * isReq true they write a request and send it, and with isReq false they read the reply fields in
 * a fixed order from the Message, update the static DressFashion or fashionIdentifData arrays,
 * refresh the character model and any open FullScreenGUI panels, and recompute the score.
 * InitFashionDress has to fill DressFashion before the other reply handlers run, because they walk
 * that array to find the slot whose iPosition matches the reply. After a state change,
 * CalculateTotalAttr rebuilds the fashion score and CheckWhichFashionCanDevelop recounts the
 * actions that are available and pushes that count to the fight GUI. Reset drops all of this state
 * and frees the identification cost icons.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

public class FashionManager
{
    /// <summary>
    /// Static default of 4. A successful InitIdentifData reply replaces it with the byte read after
    /// all identification slots, so it keeps the last value the server sent until the next init
    /// reply.
    /// </summary>
    public static int iMaxIdentifQuality = 4;

    public FashionManager()
    {
    }

    /// <summary>
    /// One attribute line of an identification slot. InitIdentifData and FashionIdentif fill it in
    /// the wire order short, quality byte, type byte, int value. CalculateFashionScore passes iType
    /// and fValue to the equipment score function.
    /// </summary>
    public class IdentifAttr
    {
        public int iBianHao;

        public int iType;

        public int iQuality;

        public int fValue;
    }

    /// <summary>
    /// A cost entry of an identification slot. InitIdentifData reads a kind byte and stores kind 0
    /// in lockCost and kind 1 in baseCost. texIcon is loaded with Resource.GetIcon from strIcon,
    /// and Reset frees it by the same strIcon. IHaveCount is the package count of iPropsID,
    /// refreshed by CalculateIdentifNewHave.
    /// </summary>
    public class IdentifCost
    {
        public int iType;

        public int iPropsID;

        public string strName;

        public int iQuality;

        public string strIcon;

        public Texture2D texIcon;

        public int iCostCount;

        public int IHaveCount;
    }

    /// <summary>
    /// State of one identification slot. It is stored in fashionIdentifData at index iPosition - 1,
    /// so position 1 sits at index 0.
    /// </summary>
    public class IdentifData
    {
        public int iPosition;

        public IdentifAttr[] aAttr;

        public bool isLock;

        public int iNeedLevel;

        public IdentifCost baseCost;

        public IdentifCost lockCost;
    }

    /// <summary>
    /// Numbering starts at 1 to match the position byte in the replies. HandleChangeFashion casts a
    /// slot's iPosition to this enum to pick which base model to restore when a fashion is taken
    /// off.
    /// </summary>
    public enum FashionPositionEnum
    {
        hat = 1,
        cloth,
        luckyCloud,
        weapon,
        wing,
    }

    /// <summary>
    /// Per-attribute values of a slot, keyed by attribute type in the slot's dictionary.
    /// CalculateFashionScore uses only curentValue, so nextLevelValue affects what is displayed but
    /// not the score.
    /// </summary>
    public class FashoinAttr
    {
        public int curentValue;

        public int nextLevelValue;
    }

    /// <summary>
    /// One entry per slot, created by InitFashionDress. The reply handlers find an entry by
    /// comparing iPosition, but CheckCanHeCheng and CheckCanJianDing address it by array index.
    /// </summary>
    public static FashionDress[] DressFashion;

    /// <summary>
    /// Number of actions available across all slots, recounted by CheckWhichFashionCanDevelop and
    /// then sent to the fight GUI notification.
    /// </summary>
    public static int iCanDevelopCount = 0;

    /// <summary>
    /// Scratch list used while HandleGetFashionInfo parses a position. The same list object is then
    /// handed to that position's slot, so the slot and this field share it until the next position
    /// resets it.
    /// </summary>
    private List<Fashions> fashionList;

    /// <summary>
    /// Sum of attribute scores from slot attributes and identification attributes.
    /// CalculateFashionScore rebuilds it from zero and copies it to the player.
    /// </summary>
    private int iFashionScore = 0;

    /// <summary>
    /// Identification slots indexed by position - 1. InitIdentifData creates every entry up front,
    /// and FashionIdentif replaces only the aAttr array of one entry.
    /// </summary>
    public static IdentifData[] fashionIdentifData;


    private static Dictionary<string, int> categoryMap;
    /// <summary>
    /// Finds the first role in CanCreateRoleList with the given profession and maps the part code
    /// to that role's base model: "tb" gives the hat, "wq" the weapon and "yf" the clothes. Because
    /// the switch returns on the first matching role, later roles with the same profession are
    /// never looked at. It returns an empty string when the list is null, when no role matches, or
    /// for any other code, so "xy" gives empty even for a matching role.
    /// </summary>
    public string GetDefaultFashionModel(int profession, string pos)
    {
        if (PlayerManager.CanCreateRoleList == null)
        {
            return string.Empty;
        }
        foreach (Role role in PlayerManager.CanCreateRoleList)
        {
            if (role.iProfession == profession)
            {
                switch (pos)
                {
                    case "tb":
                        return role.strBaseHatModel;
                    case "wq":
                        return role.strBaseWeaponModel;
                    case "yf":
                        return role.strBaseClothesModel;
                    default:
                        return string.Empty;
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Clears everything the handlers build. Counters go back to 0 and both static arrays become
    /// null, so InitFashionDress and InitIdentifData must run again before the reply handlers that
    /// walk DressFashion.
    /// </summary>
    public void Reset()
    {
        if (fashionList != null)
        {
            fashionList = null;
        }

        if (DressFashion != null)
        {
            DressFashion = null;
        }

        iFashionScore = 0;
        iCanDevelopCount = 0;

        if (fashionIdentifData != null)
        {
            for (int i = 0; i < fashionIdentifData.Length; i++)
            {
                if (fashionIdentifData[i] == null)
                {
                    continue;
                }

                // An icon is freed only when texIcon is set, and texIcon is nulled right after, so
                // a cost entry releases its strIcon at most once even if Reset is called twice
                // before the array is dropped.
                if (fashionIdentifData[i].baseCost != null && fashionIdentifData[i].baseCost.texIcon != null)
                {
                    Resource.FreeIcon(fashionIdentifData[i].baseCost.strIcon);
                    fashionIdentifData[i].baseCost.texIcon = null;
                }
                if (fashionIdentifData[i].lockCost != null && fashionIdentifData[i].lockCost.texIcon != null)
                {
                    Resource.FreeIcon(fashionIdentifData[i].lockCost.strIcon);
                    fashionIdentifData[i].lockCost.texIcon = null;
                }
            }
        }

        // The array is dropped only after the loop has freed the icons, since freeing needs each
        // cost's strIcon.
        fashionIdentifData = null;
    }

    /// <summary>
    /// Builds DressFashion from the worn-slot block of a message. The block is a short slot count,
    /// then for each slot: a byte position, int id, string icon, byte quality, string model name, a
    /// short attribute count, and for each attribute a byte key, int current value and int
    /// next-level value. A count of zero or less leaves DressFashion unchanged, whether that is
    /// null or an earlier array, yet the score is still recalculated from it.
    /// </summary>
    public void InitFashionDress(Message msg)
    {
        int slotCount = msg.GetShort();
        if (slotCount > 0)
        {
            DressFashion = new FashionDress[slotCount];
            for (int i = 0; i < slotCount; i++)
            {
                FashionDress fashionDress = new FashionDress();
                fashionDress.iPosition = msg.GetByte();
                Dress dress = new Dress();
                dress.id = msg.GetInt();
                dress.icon = msg.GetString();
                dress.pinzhi = msg.GetByte();
                dress.modelname = msg.GetString();
                // Each slot's model is written into the player's character element while the
                // message is parsed, so the element already holds every worn part by the time the
                // array is complete.
                CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, dress.modelname, string.Empty);
                int attrCount = msg.GetShort();
                Dictionary<int, FashionManager.FashoinAttr> dictionary = new Dictionary<int, FashionManager.FashoinAttr>();
                if (attrCount > 0)
                {
                    for (int j = 0; j < attrCount; j++)
                    {
                        // In this block the attribute key is a byte, while the composite,
                        // strengthen, delete and use replies read it as an int. Dictionary.Add
                        // throws ArgumentException if a key appears twice in one slot.
                        int key = msg.GetByte();
                        FashionManager.FashoinAttr value = new FashionManager.FashoinAttr();
                        value.curentValue = msg.GetInt();
                        value.nextLevelValue = msg.GetInt();
                        dictionary.Add(key, value);
                    }
                }
                fashionDress.dress = dress;
                if (dictionary != null)
                {
                    fashionDress.fashoinAttr = dictionary;
                }
                DressFashion[i] = fashionDress;
            }
        }
        // Rebuilds the fashion score, which now includes the attributes just read together with
        // any identification attributes already loaded.
        CalculateTotalAttr();
    }

    /// <summary>
    /// Request side: sends message 1700 with no body and calls EnableSendingStatus(11700). Reply
    /// side: a null reply is ignored. The reply is a short result, and when the result is 0 it
    /// carries one block per position with strengthen data, the next cost and the full list of
    /// fashions for that position, merged into the slot whose iPosition matches.
    /// </summary>
    public void HandleGetFashionInfo(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1700);
            message.Send();
            message = null;
            Debuger.Log("获取所有时装初始化信息");
            MessageHandler.EnableSendingStatus(11700);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            int result = reMsg.GetShort();
            Debuger.Log("获取所有时装初始化信息  result =  " + result);
            switch (result)
            {
                case 0:
                    {
                        // For each position the reply holds the current and maximum strengthen
                        // level, the needed role level, the cost type byte and the cost count int,
                        // followed by the fashion records.
                        int positionCount = reMsg.GetShort();
                        Debuger.LogError("时装数组长度: " + positionCount);
                        if (positionCount > 0)
                        {
                            for (int i = 0; i < positionCount; i++)
                            {
                                // Cleared at the start of each position. A position with no
                                // fashion records therefore assigns null to its slot's fashionList
                                // instead of reusing the previous position's list.
                                fashionList = null;
                                int position = reMsg.GetByte();
                                Debuger.LogError("获取部位bu_wei" + position);
                                int qianghuaLevel = reMsg.GetShort();
                                int maxQianghuaLevel = reMsg.GetShort();
                                int needRoleLevel = reMsg.GetShort();
                                int costType = reMsg.GetByte();
                                int costCount = reMsg.GetInt();
                                int fashionCount = reMsg.GetShort();
                                Debuger.Log("fashionsCount" + fashionCount);
                                // activeLevel becomes the highest level among fashions whose
                                // hecheng_falg is 1 or 2. For example, levels 2 with flag 1, 5
                                // with flag 0 and 3 with flag 2 give 3, because the level-5
                                // fashion has flag 0.
                                int activeLevel = 0;
                                // maxAttrCount becomes the largest attribute count among this
                                // position's fashions. Counts 2, 4 and 3 give 4.
                                int maxAttrCount = 0;
                                if (fashionCount > 0)
                                {
                                    fashionList = new List<Fashions>();
                                    for (int j = 0; j < fashionCount; j++)
                                    {
                                        Fashions item = new Fashions();
                                        item.id = reMsg.GetInt();
                                        item.type = reMsg.GetByte();
                                        item.level = reMsg.GetByte();
                                        item.icon = reMsg.GetString();
                                        item.pinzhi = reMsg.GetByte();
                                        item.name = reMsg.GetString();
                                        item.model_name = reMsg.GetString();
                                        item.shengyu_time = reMsg.GetFloat();
                                        int listAttrCount = reMsg.GetShort();
                                        if (listAttrCount > maxAttrCount)
                                        {
                                            maxAttrCount = listAttrCount;
                                        }
                                        item.listAttrs = new List<string>();
                                        for (int k = 0; k < listAttrCount; k++)
                                        {
                                            int attrType = reMsg.GetInt();
                                            int attrValue = reMsg.GetInt();
                                            // Each type and value pair is turned straight into
                                            // display text by EnumManager.GetAttrString, so
                                            // listAttrs holds strings and the numbers are not kept
                                            // on the fashion.
                                            item.listAttrs.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)
                                                attrType, attrValue));
                                        }
                                        item.hecheng_falg = reMsg.GetShort();
                                        item.juese_dengji = reMsg.GetInt();
                                        item.needshizhuang_name = reMsg.GetString();
                                        item.cailiao_id = reMsg.GetInt();
                                        item.cailiao_shuliang = reMsg.GetShort();
                                        item.cailiao_icon = reMsg.GetString();
                                        item.cailiao_pinzhi = reMsg.GetByte();
                                        // A fashion with time left gets a
                                        // FashionDressLimitTimeEvent. The float time is truncated
                                        // to int, so 3599.7 becomes 3599. The event is tagged with
                                        // this position and the fashion id, then registered with
                                        // the event timer manager.
                                        if (item.shengyu_time > 0f)
                                        {
                                            item.limitTimeEvent = new FashionDressLimitTimeEvent((int)
                                                item.shengyu_time);
                                            item.limitTimeEvent.SetFashionGuid(position, item.id);
                                            Control.eventTimerManager.Add(item.limitTimeEvent);
                                        }
                                        fashionList.Add(item);
                                        if ((item.hecheng_falg == 1 || item.hecheng_falg == 2) &&
                                            item.level > activeLevel)
                                        {
                                            activeLevel = item.level;
                                        }
                                    }
                                }
                                // Only the first slot whose iPosition equals this position takes
                                // the data. A position with no matching slot is parsed and then
                                // dropped, and iMaxAttrCount can only grow here, never shrink.
                                foreach (FashionDress fashionDress in DressFashion)
                                {
                                    Debuger.Log("身着时装的iPosition： " + fashionDress.iPosition);
                                    if (fashionDress.iPosition == position)
                                    {
                                        fashionDress.qianghua_dengji = qianghuaLevel;
                                        fashionDress.maxqianghua_dengji = maxQianghuaLevel;
                                        fashionDress.needjuese_dengji = needRoleLevel;
                                        fashionDress.xiaohao_type = costType;
                                        fashionDress.xiaohao_shuliang = costCount;
                                        fashionDress.activeLevel = activeLevel;
                                        Debuger.Log("--->activeLevel:" + activeLevel);
                                        fashionDress.fashionList = fashionList;
                                        if (maxAttrCount > fashionDress.iMaxAttrCount)
                                        {
                                            fashionDress.iMaxAttrCount = maxAttrCount;
                                        }
                                        break;
                                    }
                                }
                            }
                            // Runs once after all positions are parsed, and only when the reply
                            // had at least one position. The strengthen panel is pointed at the
                            // equip panel's selected index only when both panels are found.
                            FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                            FashionStrengthenGUI fashionStrengthenGUI = (FashionStrengthenGUI)
                                fullScreenGUI.GetGUIByID(GUIDef.GUI_FashionStrengthenGUI);
                            PlayerEquipGUI playerEquipGUI = (PlayerEquipGUI)fullScreenGUI.GetGUIByID(GUIDef.GUI_PlayerEquipGUI);
                            if (fashionStrengthenGUI != null && playerEquipGUI != null)
                            {
                                fashionStrengthenGUI.SetTargetFashion(playerEquipGUI.iSelectIndex);
                            }
                        }

                        // Runs for every success reply, including one with zero positions, so the
                        // available-action count reflects the new lists.
                        CheckWhichFashionCanDevelop();
                        break;
                    }
                // Failure codes only show a two-second tip in colour textColors[7] and leave all
                // state untouched. A result code not listed here does nothing.
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("时装初始化失败!(错误码：-1)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("时装初始化服务器错误!(错误码：-2)"),
                            CommonText.textColors[7]));
                        break;
                    }
            }
        }

    }

    /// <summary>
    /// Request side: sends message 1701 with the fashion id. On success the reply carries the
    /// fashion id, the position byte, the slot's new active level byte and the slot's full
    /// attribute set with int keys. The handler stores these on the matching slot, marks that
    /// fashion with hecheng_falg 1, and points the strengthen panel at the slot.
    /// </summary>
    public void HandleCompositeFashion(bool isReq, int id, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1701);
            message.PutInt(id);
            message.Send();
            message = null;
            Debuger.Log("发送合成时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到合成时装  result =  " + result);
            switch (result)
            {
                case 0:
                    {
                        int fashionId = reMsg.GetInt();
                        int position = reMsg.GetByte();
                        int activeLevel = reMsg.GetByte();
                        Debuger.LogError(string.Format("收到合成时装buwei:{0},时装等级:{1}", position, activeLevel));
                        Dictionary<int, FashionManager.FashoinAttr> dictionary =
                            new Dictionary<int, FashionManager.FashoinAttr>();
                        int attrCount = reMsg.GetShort();
                        if (attrCount > 0)
                        {
                            for (int i = 0; i < attrCount; i++)
                            {
                                int key = reMsg.GetInt();
                                FashionManager.FashoinAttr value = new FashionManager.FashoinAttr();
                                value.curentValue = reMsg.GetInt();
                                value.nextLevelValue = reMsg.GetInt();
                                dictionary.Add(key, value);
                            }
                        }
                        foreach (FashionDress fashionDress in DressFashion)
                        {
                            if (fashionDress.iPosition == position)
                            {
                                fashionDress.activeLevel = activeLevel;
                                if (dictionary != null)
                                {
                                    fashionDress.fashoinAttr = dictionary;
                                }
                                // Only the first fashion with the returned id is marked 1. Any
                                // other entries with the same id keep their flags.
                                foreach (Fashions fashions in fashionDress.fashionList)
                                {
                                    if (fashions.id == fashionId)
                                    {
                                        fashions.hecheng_falg = 1;
                                        break;
                                    }
                                }
                                FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                                FashionStrengthenGUI fashionStrengthenGUI = (FashionStrengthenGUI)
                                    fullScreenGUI.GetGUIByID(GUIDef.GUI_FashionStrengthenGUI);
                                // The panel's targetFashion is set to the slot object itself, so
                                // the panel and DressFashion share that slot from here on.
                                fashionStrengthenGUI.targetFashion = fashionDress;
                                fashionStrengthenGUI.RefreshFashionsAttr();
                                break;
                            }
                        }
                        // The score is recalculated even when no slot matched the position.
                        CalculateTotalAttr();
                        break;
                    }
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("合成时装失败!(错误码：-1)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("合成时装服务器错误!(错误码：-2)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -3:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("已拥有该时装!"), CommonText.textColors[7]));
                        break;
                    }
                case -4:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("合成条件不满足!"), CommonText.textColors[7]));
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Request side: sends message 1702 with the position byte. In this reply the position byte
    /// comes before the result short, which is the reverse of the other replies. On success it is
    /// followed by the new strengthen level, the attribute set, and the next step's cost type, cost
    /// count and needed role level.
    /// </summary>
    public void HandleStrengthenFashion(bool isReq, byte buwei, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1702);
            message.PutByte(buwei);
            message.Send();
            message = null;
            Debuger.Log("发送强化时装请求");
        }
        else
        {
            int position = reMsg.GetByte();
            int result = reMsg.GetShort();
            Debuger.Log("收到强化时装  result =  " + result);
            switch (result)
            {
                case 0:
                    {
                        Control.audioManager.PlaySound("yx_ui_chenggonghc", 0f, 0f);
                        int qianghuaLevel = reMsg.GetInt();
                        Dictionary<int, FashionManager.FashoinAttr> dictionary =
                            new Dictionary<int, FashionManager.FashoinAttr>();
                        int attrCount = reMsg.GetShort();
                        if (attrCount > 0)
                        {
                            for (int i = 0; i < attrCount; i++)
                            {
                                int key = reMsg.GetInt();
                                FashionManager.FashoinAttr value = new FashionManager.FashoinAttr();
                                value.curentValue = reMsg.GetInt();
                                value.nextLevelValue = reMsg.GetInt();
                                dictionary.Add(key, value);
                            }
                        }
                        int costType = reMsg.GetByte();
                        int costCount = reMsg.GetInt();
                        int needRoleLevel = reMsg.GetShort();
                        // type and spentCount capture the cost stored on the slot before it is
                        // replaced, because the amount deducted is the one the player just paid,
                        // not the next one. If the slot stored type 2 and count 500 and the reply
                        // brings count 800, then 500 of type 2 is deducted and the slot then shows
                        // 800.
                        int type = 0;
                        int spentCount = 0;
                        foreach (FashionDress fashionDress in DressFashion)
                        {
                            if (fashionDress.iPosition == position)
                            {
                                if (dictionary != null)
                                {
                                    // The attributes are replaced for any slot with this position,
                                    // but the level and cost fields below change only when the
                                    // slot has a dress.
                                    fashionDress.fashoinAttr = dictionary;
                                }
                                if ((fashionDress.dress != null))
                                {
                                    fashionDress.qianghua_dengji = qianghuaLevel;
                                    type = fashionDress.xiaohao_type;
                                    spentCount = fashionDress.xiaohao_shuliang;
                                    fashionDress.xiaohao_type = costType;
                                    fashionDress.xiaohao_shuliang = costCount;
                                    fashionDress.needjuese_dengji = needRoleLevel;
                                    Debuger.Log("--->强化时装成功");
                                    Debuger.Log("--->强化xiaohao_shuliang" + costCount);
                                    FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                                    FashionStrengthenGUI fashionStrengthenGUI =
                                        (FashionStrengthenGUI)fullScreenGUI.GetGUIByID(GUIDef.GUI_FashionStrengthenGUI);
                                    // The same values are copied field by field onto the panel's
                                    // targetFashion so the panel shows them even when it holds a
                                    // different object from this slot. This assumes the panel
                                    // exists and has a target.
                                    fashionStrengthenGUI.targetFashion.qianghua_dengji = fashionDress.qianghua_dengji;
                                    if (fashionDress.fashoinAttr != null)
                                    {
                                        fashionStrengthenGUI.targetFashion.fashoinAttr = fashionDress.fashoinAttr;
                                    }
                                    fashionStrengthenGUI.targetFashion.xiaohao_type = fashionDress.xiaohao_type;
                                    fashionStrengthenGUI.targetFashion.xiaohao_shuliang =
                                        fashionDress.xiaohao_shuliang;
                                    fashionStrengthenGUI.targetFashion.needjuese_dengji = fashionDress.needjuese_dengji;
                                    fashionStrengthenGUI.RefreshFashionsAttr();
                                    // This break leaves the slot loop only when the slot had a
                                    // dress. A slot without a dress lets the loop go on to later
                                    // slots.
                                    break;
                                }
                            }
                        }
                        CalculateTotalAttr();
                        // If no slot with a dress matched, type and spentCount stay 0, so the call
                        // deducts 0 of economic type 0. The deduction is negative spentCount, with
                        // 1 and a reason text passed along.
                        PlayerManager.player.AddOrReduceEconomicValue(
                            (EnumManager.EnumEconomicValue)type, -spentCount, 1, "时装强化消耗");
                        // Recounted after the cost change, although only the composite and
                        // identification checks affect the result.
                        CheckWhichFashionCanDevelop();
                        break;
                    }
                case -1:
                    {
                        Control.audioManager.PlaySound("yx_ui_shibai_1", 0f, 0f);
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("强化时装失败!(错误码：-1)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("强化时装服务器错误!(错误码：-2)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -3:
                    {
                        // Takes the needed role level from the last slot with this position, for
                        // use in the tip text. It stays 0 when no slot matches.
                        int needRoleLevel = 0;
                        foreach (FashionDress fashionDress in DressFashion)
                        {
                            if (fashionDress.iPosition == position)
                            {
                                needRoleLevel = fashionDress.needjuese_dengji;
                            }
                        }
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f,
                            string.Format(S._("角色需达到{0}级才能继续强化!"), needRoleLevel), CommonText.textColors[7]));
                        break;
                    }
                case -4:
                    {
                        // HandleAddJinBi runs before the tip is shown.
                        Control.playerManager.HandleAddJinBi();
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("金币不足!"), CommonText.textColors[7]));
                        break;
                    }
                case -5:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("已强化至满级!"), CommonText.textColors[7]));
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Request side: sends message 1703 with a position byte and a fashion id. On success the reply
    /// returns the position and an id. A positive id means the fashion with that id is put on in
    /// the slot. Zero or less means the slot is emptied and the role's base look is restored. In
    /// both cases the old worn fashion stops being flagged as worn and the strengthen panel's wear
    /// preview is reset.
    /// </summary>
    public void HandleChangeFashion(bool isReq, byte buwei, int id, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1703);
            message.PutByte(buwei);
            message.PutInt(id);
            message.Send();
            message = null;
            Debuger.Log("发送更换时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到更换时装  result =  " + result);
            switch (result)
            {
                case 0:
                    {
                        int position = reMsg.GetByte();
                        int fashionId = reMsg.GetInt();
                        Debuger.Log("收到更换时装bu_wei =  " + position);
                        Debuger.Log("收到更换时装returnid =  " + fashionId);
                        foreach (FashionDress fashionDress in DressFashion)
                        {
                            if (fashionDress.iPosition == position)
                            {
                                // The fashion that was worn goes from flag 2 back to 1, which
                                // means owned but not worn. An expired entry, flag -1, keeps its
                                // flag so it does not come back to life.
                                foreach (Fashions oldFashions in fashionDress.fashionList)
                                {
                                    if (oldFashions.id == fashionDress.dress.id &&
                                        oldFashions.hecheng_falg != -1)
                                    {
                                        oldFashions.hecheng_falg = 1;
                                        break;
                                    }
                                }
                                if (fashionId > 0)
                                {
                                    foreach (Fashions newFashions in fashionDress.fashionList)
                                    {
                                        if (newFashions.id == fashionId)
                                        {
                                            newFashions.hecheng_falg = 2;
                                            // The slot's dress takes the new fashion's id, icon,
                                            // quality and model. A new icon texture is loaded, but
                                            // the previous dress icon is not freed on this path.
                                            fashionDress.dress.id = newFashions.id;
                                            fashionDress.dress.icon = newFashions.icon;
                                            Debuger.Log("更换的时装icon =  " + fashionDress.dress.icon);
                                            fashionDress.dress.iconDress = Resource.GetIcon(
                                                fashionDress.dress.icon, 1, 1, false, false);
                                            fashionDress.dress.pinzhi = newFashions.pinzhi;
                                            fashionDress.dress.modelname = newFashions.model_name;
                                            Debuger.LogError(
                                                "新换上的时装模型名称fd.dress.modelname =  " +
                                                fashionDress.dress.modelname);
                                            // ModifyCharacterElement writes the model name into
                                            // the player's element, and ChangeCharacterElement
                                            // then rebuilds the player object for the category
                                            // that CharacterElement.GetElementCategory gives for
                                            // this position.
                                            CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fashionDress.dress.modelname, string.Empty);
                                            CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerManager.playerGameObject, PlayerManager.player.element, CharacterElement.GetElementCategory(fashionDress.iPosition), null);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // On the take-off path, fashions whose id equals the returned
                                    // id, unless expired, are set to flag 1. The returned id is
                                    // zero or less on this path.
                                    foreach (Fashions otherFashions in fashionDress.fashionList)
                                    {
                                        if (otherFashions.id == fashionId &&
                                            otherFashions.hecheng_falg != -1)
                                        {
                                            otherFashions.hecheng_falg = 1;
                                        }
                                    }
                                    // The value -1 means nothing is worn in the slot, and
                                    // HandleDeleteFashion compares ids against it. The old icon is
                                    // released by its name.
                                    fashionDress.dress.id = -1;
                                    Resource.FreeIcon(fashionDress.dress.icon);
                                    // The base model comes from the first creatable role with the
                                    // player's profession. The break after the switch stops at
                                    // that role, and no model is restored if no role matches.
                                    for (int i = 0; i < PlayerManager.CanCreateRoleList.Count; i++)
                                    {
                                        if (PlayerManager.CanCreateRoleList[i].iProfession ==
                                            PlayerManager.player.iProfessionID)
                                        {
                                            switch ((FashionManager.FashionPositionEnum)
                                                fashionDress.iPosition)
                                            {
                                                // The hat, clothes and weapon positions restore the
                                                // role's base model under the category codes "tb",
                                                // "yf" and "wq", the same codes
                                                // GetDefaultFashionModel maps.
                                                case FashionManager.FashionPositionEnum.hat:
                                                    {
                                                        Debuger.LogError("更换为原始发型");
                                                        string strBaseHatModel =
                                                            PlayerManager.CanCreateRoleList[i].strBaseHatModel;
                                                        fashionDress.dress.modelname = strBaseHatModel;
                                                        Debuger.LogError("原始发型: " + strBaseHatModel);
                                                        CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fashionDress.dress.modelname, string.Empty);
                                                        CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerManager.playerGameObject, PlayerManager.player.element, "tb", null);
                                                        break;
                                                    }
                                                case FashionManager.FashionPositionEnum.cloth:
                                                    {
                                                        string strBaseClothesModel =
                                                            PlayerManager.CanCreateRoleList[i].strBaseClothesModel;
                                                        fashionDress.dress.modelname = strBaseClothesModel;
                                                        Debuger.LogError("原始衣服: " + strBaseClothesModel);
                                                        CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fashionDress.dress.modelname, string.Empty);
                                                        CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerManager.playerGameObject, PlayerManager.player.element, "yf", null);
                                                        break;
                                                    }
                                                // The luckyCloud and wing positions have no base
                                                // model on the role. The model name is set empty and
                                                // the category "xy" or "cb" is passed to both calls
                                                // by hand.
                                                case FashionManager.FashionPositionEnum.luckyCloud:
                                                    fashionDress.dress.modelname = string.Empty;
                                                    CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fashionDress.dress.modelname, "xy");
                                                    CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerManager.playerGameObject, PlayerManager.player.element, "xy", null);
                                                    break;
                                                case FashionManager.FashionPositionEnum.weapon:
                                                    {
                                                        string strBaseWeaponModel =
                                                            PlayerManager.CanCreateRoleList[i].strBaseWeaponModel;
                                                        fashionDress.dress.modelname = strBaseWeaponModel;
                                                        Debuger.LogError("原始武器: " + strBaseWeaponModel);
                                                        CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fashionDress.dress.modelname, string.Empty);
                                                        CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerManager.playerGameObject, PlayerManager.player.element, "wq", null);
                                                        break;
                                                    }
                                                case FashionManager.FashionPositionEnum.wing:
                                                    fashionDress.dress.modelname = string.Empty;
                                                    CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fashionDress.dress.modelname, "cb");
                                                    CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerManager.playerGameObject, PlayerManager.player.element, "cb", null);
                                                    break;
                                            }
                                            break;
                                        }
                                    }
                                }
                                // This runs only for the matched slot. The panel is looked up
                                // without a null check on FullScreenGUI.
                                FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                                FashionStrengthenGUI fashionStrengthenGUI = (FashionStrengthenGUI)
                                    fullScreenGUI.GetGUIByID(GUIDef.GUI_FashionStrengthenGUI);
                                if (fashionStrengthenGUI != null)
                                {
                                    fashionStrengthenGUI.ResetWeartestFashion();
                                }
                                break;
                            }
                        }
                        break;
                    }
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("更换时装失败!(错误码：-1)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("更换时装服务器错误!(错误码：-2)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -3:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该时装未拥有!"), CommonText.textColors[7]));
                        break;
                    }
                case -4:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该时装已穿上!"), CommonText.textColors[7]));
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Request side: sends message 1704 with a position byte and a fashion id. On success the reply
    /// carries the position, the removed fashion id, the slot's new highest level and its attribute
    /// set. The handler removes the fashion from the slot and the panel lists, and empties the worn
    /// dress if that fashion was the one worn.
    /// </summary>
    public void HandleDeleteFashion(bool isReq, byte buwei, int id, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1704);
            message.PutByte(buwei);
            message.PutInt(id);
            message.Send();
            message = null;
            Debuger.Log("发送删除时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到删除时装  result =  " + result);
            switch (result)
            {
                case 0:
                    {
                        int position = reMsg.GetByte();
                        int fashionId = reMsg.GetInt();
                        int activeLevel = reMsg.GetByte();
                        Debuger.Log("时装等级(最高的): " + activeLevel);
                        Dictionary<int, FashionManager.FashoinAttr> dictionary =
                            new Dictionary<int, FashionManager.FashoinAttr>();
                        int attrCount = reMsg.GetShort();
                        Debuger.Log("时装属性长度: " + attrCount);
                        if (attrCount > 0)
                        {
                            for (int i = 0; i < attrCount; i++)
                            {
                                int key = reMsg.GetInt();
                                FashionManager.FashoinAttr value = new FashionManager.FashoinAttr();
                                value.curentValue = reMsg.GetInt();
                                value.nextLevelValue = reMsg.GetInt();
                                dictionary.Add(key, value);
                            }
                        }
                        foreach (FashionDress fashionDress in DressFashion)
                        {
                            if (fashionDress.iPosition == position)
                            {
                                FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                                // Here a missing FullScreenGUI gives a null panel, and every later
                                // panel step is skipped.
                                FashionStrengthenGUI fashionStrengthenGUI = fullScreenGUI == null ? null :
                                    (FashionStrengthenGUI)fullScreenGUI.GetGUIByID(GUIDef.GUI_FashionStrengthenGUI);
                                if (fashionStrengthenGUI != null)
                                {
                                    // The panel selection goes back to the first entry, because
                                    // the list it indexes is about to shrink.
                                    fashionStrengthenGUI.selectIndex = 0;
                                }
                                fashionDress.activeLevel = activeLevel;
                                if (dictionary != null)
                                {
                                    fashionDress.fashoinAttr = dictionary;
                                }
                                if (fashionDress.fashoinAttr != null && fashionStrengthenGUI != null)
                                {
                                    fashionStrengthenGUI.targetFashion.fashoinAttr = fashionDress.fashoinAttr;
                                    fashionStrengthenGUI.RefreshFashionsAttr();
                                }
                                if (fashionDress.fashionList != null)
                                {
                                    foreach (Fashions fashions in fashionDress.fashionList)
                                    {
                                        if (fashions.id == fashionId)
                                        {
                                            // The break right after Remove ends the foreach.
                                            // Moving on over a List changed during enumeration
                                            // would throw InvalidOperationException.
                                            fashionDress.fashionList.Remove(fashions);
                                            if (fashionStrengthenGUI != null)
                                            {
                                                // Removed from the panel's target list too, for the
                                                // case where that list is a different object. When
                                                // both refer to the same list, this second Remove
                                                // finds nothing and returns false.
                                                fashionStrengthenGUI.targetFashion.fashionList.Remove(
                                                    fashions);
                                                fashionStrengthenGUI.RefreshFashionList();
                                            }
                                            break;
                                        }
                                    }
                                }
                                // Compares against the worn dress id. When it matches, the slot
                                // becomes empty (-1) and its icon name is released. This step does
                                // not change the character model.
                                if (fashionDress.dress.id == fashionId)
                                {
                                    fashionDress.dress.id = -1;
                                    Resource.FreeIcon(fashionDress.dress.icon);
                                }
                            }
                        }
                        // There is no break in the slot loop, so every slot with this position is
                        // updated before the score is rebuilt.
                        CalculateTotalAttr();
                        break;
                    }
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("删除时装失败!(错误码：-1)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("删除时装服务器错误!(错误码：-2)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -3:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("未过期，无法删除!"), CommonText.textColors[7]));
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Request side: sends message 1705 with the prop instance id. Callers pass null for reMsg
    /// then, because the parameter has no default. On success the reply holds the position, the
    /// active level, the attribute set and one full fashion record. The handler merges that record
    /// into the slot's list, puts it on, applies its model and refreshes the panels.
    /// </summary>
    public void HandleUseFashion(bool isReq, long guid, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(1705);
            message.PutLong(guid);
            message.Send();
            message = null;
            Debuger.Log("发送使用时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到使用时装  result =  " + result);
            switch (result)
            {
                case 0:
                    {
                        int position = reMsg.GetByte();
                        Debuger.LogError("获取使用的时装部位  result =  " + position);
                        int activeLevel = reMsg.GetByte();
                        Debuger.LogError("--->收到时装等级  result =  " + activeLevel);
                        Dictionary<int, FashionManager.FashoinAttr> dictionary =
                            new Dictionary<int, FashionManager.FashoinAttr>();
                        int attrCount = reMsg.GetShort();
                        if (attrCount > 0)
                        {
                            for (int i = 0; i < attrCount; i++)
                            {
                                int key = reMsg.GetInt();
                                FashionManager.FashoinAttr value = new FashionManager.FashoinAttr();
                                value.curentValue = reMsg.GetInt();
                                value.nextLevelValue = reMsg.GetInt();
                                dictionary.Add(key, value);
                            }
                        }
                        Fashions fashions = new Fashions();
                        // In this record the level byte comes before the type byte, which is the
                        // reverse of the fashion records in HandleGetFashionInfo. Unlike those
                        // records it has no fields after the attribute list.
                        fashions.id = reMsg.GetInt();
                        fashions.level = reMsg.GetByte();
                        fashions.type = reMsg.GetByte();
                        fashions.icon = reMsg.GetString();
                        fashions.pinzhi = reMsg.GetByte();
                        fashions.name = reMsg.GetString();
                        fashions.model_name = reMsg.GetString();
                        fashions.shengyu_time = reMsg.GetFloat();
                        short listAttrCount = reMsg.GetShort();
                        int maxAttrCount = 0;
                        // maxAttrCount ends up as the attribute count, or 0 when the count is negative. It
                        // only ever raises the slot's maximum attribute count.
                        if (listAttrCount > maxAttrCount)
                        {
                            maxAttrCount = listAttrCount;
                        }
                        fashions.listAttrs = new List<string>();
                        for (int j = 0; j < listAttrCount; j++)
                        {
                            int attrType = reMsg.GetInt();
                            int attrValue = reMsg.GetInt();
                            fashions.listAttrs.Add(EnumManager.GetAttrString((EnumManager.EnumAttrType)
                                attrType, attrValue));
                        }
                        // A fashion that has just been used counts as owned, flag 1, even though
                        // the same call then puts it on in the slot.
                        fashions.hecheng_falg = 1;
                        // The timer event is created and registered before the list is searched.
                        // When an entry with this id already exists, the event is kept only under
                        // the conditions below.
                        if (fashions.shengyu_time > 0f)
                        {
                            fashions.limitTimeEvent = new FashionDressLimitTimeEvent((int)fashions.shengyu_time);
                            fashions.limitTimeEvent.SetFashionGuid(position, fashions.id);
                            Control.eventTimerManager.Add(fashions.limitTimeEvent);
                        }
                        bool alreadyListed = false;
                        foreach (FashionDress fashionDress in DressFashion)
                        {
                            if (fashionDress.iPosition == position)
                            {
                                if (maxAttrCount > fashionDress.iMaxAttrCount)
                                {
                                    fashionDress.iMaxAttrCount = maxAttrCount;
                                }
                                if (fashionDress.fashionList == null)
                                {
                                    fashionDress.fashionList = new List<Fashions>();
                                }
                                if (fashionDress.fashionList != null)
                                {
                                    foreach (Fashions item in fashionDress.fashionList)
                                    {
                                        if (item.id == fashions.id)
                                        {
                                            alreadyListed = true;
                                            // An entry that was expired (-1) or not yet owned (0)
                                            // becomes owned (1). An entry already at 1 or 2 keeps
                                            // its flag.
                                            if (item.hecheng_falg == -1 ||
                                                item.hecheng_falg == 0)
                                            {
                                                Debuger.Log("可合成时装或限时时装,更新状态");
                                                item.hecheng_falg = 1;
                                            }
                                            // For a type 0 fashion the existing entry takes the
                                            // new timer when it has none or when its old timer
                                            // shows 0 time left. An old timer with 120 left is
                                            // kept.
                                            if (fashions.type == 0)
                                            {
                                                if (item.limitTimeEvent != null)
                                                {
                                                    if (item.limitTimeEvent.GetSurplusTime() == 0)
                                                    {
                                                        Debuger.Log("limitTimeEvent限时时装,更新时间");
                                                        item.limitTimeEvent =
                                                            fashions.limitTimeEvent;
                                                    }
                                                }
                                                else
                                                {
                                                    Debuger.Log("限时时装,更新时间");
                                                    item.limitTimeEvent = fashions.limitTimeEvent;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                    // A fashion id not yet in the slot's list is appended, timer
                                    // included.
                                    if (!alreadyListed)
                                    {
                                        Debuger.Log("列表中不存在,添加到列表中");
                                        fashionDress.fashionList.Add(fashions);
                                    }
                                }
                                // Either the existing dress is overwritten or a new one is created
                                // from the used fashion, so the slot always ends up wearing it. An
                                // icon texture is loaded in both cases.
                                if (fashionDress.dress != null)
                                {
                                    fashionDress.dress.id = fashions.id;
                                    fashionDress.dress.icon = fashions.icon;
                                    fashionDress.dress.pinzhi = fashions.pinzhi;
                                    fashionDress.dress.modelname = fashions.model_name;
                                    fashionDress.dress.iconDress = Resource.GetIcon(fashionDress.dress.icon,
                                        1, 1, false, false);
                                }
                                else
                                {
                                    Dress dress = new Dress();
                                    dress.id = fashions.id;
                                    dress.icon = fashions.icon;
                                    dress.pinzhi = fashions.pinzhi;
                                    dress.modelname = fashions.model_name;
                                    dress.iconDress = Resource.GetIcon(fashions.icon, 1, 1, false, false);
                                    fashionDress.dress = dress;
                                }
                                fashionDress.activeLevel = activeLevel;
                                // Only a non-empty attribute set replaces the slot's attributes.
                                // An empty one keeps the old set, whereas the composite,
                                // strengthen and delete replies replace it even when empty.
                                if (dictionary != null && dictionary.Count > 0)
                                {
                                    fashionDress.fashoinAttr = dictionary;
                                }
                                // Same two-step model change as HandleChangeFashion: first update
                                // the element record, then rebuild the part for this position's
                                // category.
                                CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fashionDress.dress.modelname, string.Empty);
                                CharacterDownloader.ChangeCharacterElement(PlayerManager.playerState, PlayerManager.playerGameObject, PlayerManager.player.element, CharacterElement.GetElementCategory(fashionDress.iPosition), null);
                                // Both panels are optional here. The strengthen panel copies the
                                // attributes and level onto its target and redraws its list and
                                // attributes, and the equip panel redraws this position.
                                FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                                if (fullScreenGUI != null)
                                {
                                    FashionStrengthenGUI fashionStrengthenGUI =
                                        (FashionStrengthenGUI)fullScreenGUI.GetGUIByID(GUIDef.GUI_FashionStrengthenGUI);
                                    PlayerEquipGUI playerEquipGUI =
                                        (PlayerEquipGUI)fullScreenGUI.GetGUIByID(GUIDef.GUI_PlayerEquipGUI);
                                    if (fashionStrengthenGUI != null)
                                    {
                                        if (fashionDress.fashoinAttr != null)
                                        {
                                            fashionStrengthenGUI.targetFashion.fashoinAttr =
                                                fashionDress.fashoinAttr;
                                        }
                                        fashionStrengthenGUI.targetFashion.activeLevel = fashionDress.activeLevel;
                                        fashionStrengthenGUI.RefreshFashionList();
                                        fashionStrengthenGUI.RefreshFashionsAttr();
                                    }
                                    if (playerEquipGUI != null)
                                    {
                                        playerEquipGUI.UpdateDressFashion(fashionDress.iPosition);
                                    }
                                }
                                break;
                            }
                        }
                        // Runs for every success reply, including one whose position matched no
                        // slot.
                        CalculateTotalAttr();
                        CheckWhichFashionCanDevelop();
                        break;
                    }
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("使用时装失败!(错误码：-1)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("使用时装服务器错误!(错误码：-2)"),
                            CommonText.textColors[7]));
                        break;
                    }
                case -3:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该时装已拥有!"), CommonText.textColors[7]));
                        break;
                    }
                case -4:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该时装已过期!"), CommonText.textColors[7]));
                        break;
                    }
                case -5:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("时装限定职业与角色职业不匹配，激活失败!"),
                            CommonText.textColors[7]));
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Request side: sends message 1706 with the prop instance id. On the reply side only the
    /// failure codes have an effect, each showing a tip.
    /// </summary>
    public void HandleSplitFashion(bool isReq, long guid, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1706);
            message.PutLong(guid);
            message.Send();
            message = null;
            Debuger.Log("发送分解时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到分解时装  result =  " + result);
            switch (result)
            {
                // Success reads nothing more and changes no fashion state here.
                case 0:

                    break;
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("分解时装失败!(错误码：-1)"),CommonText.textColors[7]));
                        break;
                    }
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("分解时装服务器错误!(错误码：-2)"), CommonText.textColors[7]));
                        break;
                    }
                case -3:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("限时时装无法分解！"), CommonText.textColors[7]));
                        break;
                    }
                case -4:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("背包已满！"), CommonText.textColors[7]));
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Request side: sends message 1707 with no body and calls EnableSendingStatus(11707). A
    /// success reply rebuilds fashionIdentifData. It holds a slot count, then for each entry a
    /// position byte, the attribute lines, a lock byte, the needed level and the cost entries, and
    /// ends with the maximum quality byte. Any failure message is collected in text and shown once
    /// after the switch.
    /// </summary>
    public void InitIdentifData(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1707);
            message.Send();
            Debuger.Log("请求初始化鉴定数据=========");
            MessageHandler.EnableSendingStatus(11707);
        }
        else if (reMsg != null)
        {
            string text = null;
            short result = reMsg.GetShort();
            Debuger.Log("初始化鉴定数据...result:" + result);
            switch (result)
            {
                case 0:
                    {
                        short slotCount = reMsg.GetShort();
                        if (slotCount > 0)
                        {
                            // Every entry is created before any data is read, so a position that
                            // never appears in the reply still has a non-null entry with no
                            // attributes. CalculateFashionScore and CheckCanJianDing read entries
                            // without checking them for null.
                            fashionIdentifData = new IdentifData[slotCount];
                            for (int k = 0; k < slotCount; k++)
                            {
                                fashionIdentifData[k] = new IdentifData();
                            }
                            for (int i = 0; i < slotCount; i++)
                            {
                                byte b = reMsg.GetByte();
                                // The position byte picks the entry as b - 1, so positions have to
                                // run from 1 to the slot count, in any order. With a count of 5
                                // and positions arriving 3, 1, 2, 5, 4, the data lands at indexes
                                // 2, 0, 1, 4 and 3.
                                fashionIdentifData[b - 1].iPosition = b;
                                short identifAttrCount = reMsg.GetShort();
                                if (identifAttrCount > 0)
                                {
                                    fashionIdentifData[b - 1].aAttr = new IdentifAttr[identifAttrCount];
                                    for (int attrIndex = 0; attrIndex < identifAttrCount; attrIndex++)
                                    {
                                        fashionIdentifData[b - 1].aAttr[attrIndex] = new IdentifAttr();
                                        fashionIdentifData[b - 1].aAttr[attrIndex].iBianHao =
                                            reMsg.GetShort();
                                        // Quality is read before type here. The field order has to
                                        // match the reply byte for byte, or every later field is
                                        // misread.
                                        fashionIdentifData[b - 1].aAttr[attrIndex].iQuality =
                                            reMsg.GetByte();
                                        fashionIdentifData[b - 1].aAttr[attrIndex].iType = reMsg.GetByte();
                                        fashionIdentifData[b - 1].aAttr[attrIndex].fValue = reMsg.GetInt();
                                    }
                                }
                                // Any nonzero lock byte counts as locked. Only 0 means unlocked.
                                byte lockByte = reMsg.GetByte();
                                if (lockByte == 0)
                                {
                                    fashionIdentifData[b - 1].isLock = false;
                                }
                                else
                                {
                                    fashionIdentifData[b - 1].isLock = true;
                                }
                                fashionIdentifData[b - 1].iNeedLevel = reMsg.GetShort();
                                short costEntryCount = reMsg.GetShort();
                                // When the same kind appears twice, the later entry replaces the
                                // earlier one and its icon is loaded again.
                                for (int j = 0; j < costEntryCount; j++)
                                {
                                    int costKind = reMsg.GetByte();
                                    if (costKind == 0)
                                    {
                                        fashionIdentifData[b - 1].lockCost = new IdentifCost();
                                        fashionIdentifData[b - 1].lockCost.iType = costKind;
                                        fashionIdentifData[b - 1].lockCost.iPropsID = reMsg.GetInt();
                                        fashionIdentifData[b - 1].lockCost.strName = reMsg.GetString();
                                        fashionIdentifData[b - 1].lockCost.iQuality = reMsg.GetByte();
                                        fashionIdentifData[b - 1].lockCost.strIcon = reMsg.GetString();
                                        fashionIdentifData[b - 1].lockCost.texIcon = Resource.GetIcon(
                                            fashionIdentifData[b - 1].lockCost.strIcon, 1, 1, false, false);
                                        fashionIdentifData[b - 1].lockCost.iCostCount = reMsg.GetInt();
                                        // IHaveCount is a snapshot of the package count taken now.
                                        // CalculateIdentifNewHave refreshes it later.
                                        fashionIdentifData[b - 1].lockCost.IHaveCount =
                                            Control.packageManager.GetPropsMoneyCountByID(
                                                fashionIdentifData[b - 1].lockCost.iPropsID, 1);
                                    }
                                    else if (costKind == 1)
                                    {
                                        fashionIdentifData[b - 1].baseCost = new IdentifCost();
                                        fashionIdentifData[b - 1].baseCost.iType = costKind;
                                        fashionIdentifData[b - 1].baseCost.iPropsID = reMsg.GetInt();
                                        fashionIdentifData[b - 1].baseCost.strName = reMsg.GetString();
                                        fashionIdentifData[b - 1].baseCost.iQuality = reMsg.GetByte();
                                        fashionIdentifData[b - 1].baseCost.strIcon = reMsg.GetString();
                                        fashionIdentifData[b - 1].baseCost.texIcon = Resource.GetIcon(
                                            fashionIdentifData[b - 1].baseCost.strIcon, 1, 1, false, false);
                                        fashionIdentifData[b - 1].baseCost.iCostCount = reMsg.GetInt();
                                        fashionIdentifData[b - 1].baseCost.IHaveCount =
                                            Control.packageManager.GetPropsMoneyCountByID(
                                                fashionIdentifData[b - 1].baseCost.iPropsID, 1);
                                    }
                                }
                            }
                        }
                        // Read after all slots, including when the slot count is zero, since the
                        // byte follows the slot block in the reply.
                        iMaxIdentifQuality = reMsg.GetByte();
                        CalculateTotalAttr();
                        CheckWhichFashionCanDevelop();
                        break;
                    }
                case -1:
                    {
                        text = S._("初始化鉴定数据，操作失败！（错误码：-1）");
                        break;
                    }
                case -2:
                    {
                        text = S._("初始化鉴定数据，服务器错误！（错误码：-2）");
                        break;
                    }
            }
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// Request side: sends message 1708 with the position and identification type, each cast to a
    /// byte, so values above 255 wrap. On success the reply brings a position and a new attribute
    /// list that replaces that entry's aAttr as a whole. The list is read only when the
    /// identification data and that entry exist, and the score is recalculated either way.
    /// </summary>
    public void FashionIdentif(bool isReq, int iPosition, int iType, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1708);
            message.PutByte((byte)iPosition);
            message.PutByte((byte)iType);
            message.Send();
            Debuger.Log(string.Format("请求鉴定部位{0},鉴定类型{1}========", iPosition, iType));
            MessageHandler.EnableSendingStatus(11708);
        }
        else if (reMsg != null)
        {
            string text = null;
            short result = reMsg.GetShort();
            Debuger.Log("鉴定结果...result:" + result);
            switch (result)
            {
                case 0:
                    {
                        int position = reMsg.GetByte();
                        int identifAttrCount = reMsg.GetShort();
                        if (fashionIdentifData != null && fashionIdentifData[position - 1] != null)
                        {
                            // A new array replaces the old one, so attributes are not merged. An
                            // attribute count of 0 leaves an empty array, which adds nothing to
                            // the score.
                            fashionIdentifData[position - 1].aAttr = new IdentifAttr[identifAttrCount];
                            for (int i = 0; i < identifAttrCount; i++)
                            {
                                fashionIdentifData[position - 1].aAttr[i] = new IdentifAttr();
                                fashionIdentifData[position - 1].aAttr[i].iBianHao = reMsg.GetShort();
                                fashionIdentifData[position - 1].aAttr[i].iQuality = reMsg.GetByte();
                                fashionIdentifData[position - 1].aAttr[i].iType = reMsg.GetByte();
                                fashionIdentifData[position - 1].aAttr[i].fValue = reMsg.GetInt();
                            }
                        }
                        CalculateTotalAttr();
                        break;
                    }
                case -1:
                    {
                        text = S._("时装鉴定，操作失败！（错误码：-1）");
                        break;
                    }
                case -2:
                    {
                        text = S._("时装鉴定，服务器错误！（错误码：-2）");
                        break;
                    }
                case -3:
                    {
                        text = S._("道具不足，无法鉴定");
                        break;
                    }
                case -4:
                    {
                        text = S._("角色等级不足，无法鉴定");
                        break;
                    }
            }
            if (text != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// Ownership is checked by the prop's template id, iPropsId, while the request sends the prop's
    /// instance id. When isFashionCanUse returns false, a tip is shown and nothing is sent.
    /// </summary>
    public void UseFashion(Props prop)
    {
        if (isFashionCanUse(prop.iPropsId))
        {
            Control.fashionManager.HandleUseFashion(true, prop.id, null);
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("时装已拥有！"), CommonText.textColors[7]));
        }
    }

    /// <summary>
    /// Only opens a confirmation dialog. The prop's instance id goes into a FashionBreakQuestion,
    /// and the prop name is coloured by its quality through strTextColors.
    /// </summary>
    public void SplitFashion(Props prop)
    {
        if (prop == null)
        {
            return;
        }
        FashionBreakQuestion fashionBreakQuestion = new FashionBreakQuestion();
        fashionBreakQuestion.SetGuid(prop.id);
        QuestionGUI questionGUI = new QuestionGUI(
            string.Format(S._("是否分解[<color={0}>{1}</color>]?"), CommonText.strTextColors[prop.iQuality],
                prop.strName), fashionBreakQuestion);
        Control.guiManager.OpenGUI(questionGUI);
    }

    /// <summary>
    /// Decides by the first fashion with this id whose case returns. Time-limited fashions (type 0)
    /// return false only while their timer still has time left and they are worn (flag 2). An
    /// expired timer returns true so the fashion can be renewed. A type 0 fashion without a timer
    /// does not decide, and the search goes on. Type 1 returns false when its flag is 1 or 2. An id
    /// found nowhere returns true. DressFashion is walked without a null check.
    /// </summary>
    public bool isFashionCanUse(int id)
    {
        foreach (FashionDress fashionDress in DressFashion)
        {
            if (fashionDress.fashionList != null)
            {
                for (int i = 0; i < fashionDress.fashionList.Count; i++)
                {
                    if (fashionDress.fashionList[i].id == id)
                    {
                        if (fashionDress.fashionList[i].type == 0)
                        {
                            Debuger.Log("--->时装类型： " + fashionDress.fashionList[i].type);
                            if (fashionDress.fashionList[i].limitTimeEvent != null)
                            {
                                if (fashionDress.fashionList[i].limitTimeEvent.GetSurplusTime() > 0)
                                {
                                    if (fashionDress.fashionList[i].hecheng_falg == 2)
                                    {
                                        Debuger.Log(
                                            "--->时装hecheng_falg： " + fashionDress.fashionList[i].hecheng_falg);
                                        return false;
                                    }
                                    Debuger.Log("--->时装未激活");
                                    return true;
                                }
                                Debuger.Log("--->时装已过期");
                                return true;
                            }
                        }
                        else if (fashionDress.fashionList[i].type == 1)
                        {
                            Debuger.Log("--->时装类型： " + fashionDress.fashionList[i].type);
                            if (fashionDress.fashionList[i].hecheng_falg == 1 ||
                                fashionDress.fashionList[i].hecheng_falg == 2)
                            {
                                Debuger.Log("--->时装已合成或已激活");
                                return false;
                            }
                            return true;
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Marks the fashion with this id as expired (-1) in the first slot with this position, and
    /// posts a local chat notice on channel 6. The loop stops after that slot even when the fashion
    /// is not found in it.
    /// </summary>
    public void SetFashionFlagByID(int buwei, int id)
    {
        foreach (FashionDress fashionDress in DressFashion)
        {
            if (fashionDress.iPosition == buwei)
            {
                if (fashionDress.fashionList != null)
                {
                    for (int i = 0; i < fashionDress.fashionList.Count; i++)
                    {
                        if (fashionDress.fashionList[i].id == id)
                        {
                            Debuger.Log("时间到，重置hecheng_falg = -1");
                            fashionDress.fashionList[i].hecheng_falg = -1;
                            string message = string.Format(S._("您的时装【{0}】因过期而失效."), fashionDress.fashionList[i].name);
                            ChatSystemManager.HandleLoaclMessage(message, (ChatMessageChannel)6);
                            break;
                        }
                    }
                }
                break;
            }
        }
        // The strengthen panel keeps its own targetFashion list. When the panel shows this
        // position, the same fashion is marked -1 there too, so the panel does not keep showing it
        // as valid.
        FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
        if (fullScreenGUI != null)
        {
            FashionStrengthenGUI fashionStrengthenGUI = (FashionStrengthenGUI)fullScreenGUI.GetGUIByID(GUIDef.GUI_FashionStrengthenGUI);
            if (fashionStrengthenGUI != null && fashionStrengthenGUI.targetFashion.iPosition == buwei &&
                fashionStrengthenGUI.targetFashion.fashionList != null)
            {
                for (int i = 0; i < fashionStrengthenGUI.targetFashion.fashionList.Count; i++)
                {
                    if (fashionStrengthenGUI.targetFashion.fashionList[i].id == id)
                    {
                        Debuger.Log("时间到，重置界面上targetFashion.fashions[i].hecheng_falg = -1");
                        fashionStrengthenGUI.targetFashion.fashionList[i].hecheng_falg = -1;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The total is just the fashion score. This wrapper is what every reply handler calls.
    /// </summary>
    public void CalculateTotalAttr()
    {
        CalculateFashionScore();
    }

    /// <summary>
    /// Adds up CalCulateAttrScore for every slot attribute's current value and every identification
    /// attribute. If the slot attributes score 30 and 20 and one identification attribute scores
    /// 15, the player's iFashionDressScore becomes 65. Next-level values do not count, and each
    /// call starts again from zero.
    /// </summary>
    public void CalculateFashionScore()
    {
        iFashionScore = 0;
        if (DressFashion != null)
        {
            for (int i = 0; i < DressFashion.Length; i++)
            {
                if ((DressFashion[i].fashoinAttr != null) && DressFashion[i].fashoinAttr.Count > 0)
                {
                    foreach (KeyValuePair<int, FashionManager.FashoinAttr> pair in DressFashion[i].fashoinAttr)
                    {
                        iFashionScore += Control.equipmentManager.CalCulateAttrScore(pair.Key, pair.Value.curentValue);
                    }
                }
            }
        }
        if (fashionIdentifData != null && fashionIdentifData.Length > 0)
        {
            for (int j = 0; j < fashionIdentifData.Length; j++)
            {
                // Entries created by InitIdentifData whose position never arrived have a null
                // aAttr and are skipped.
                if (fashionIdentifData[j].aAttr == null)
                {
                    continue;
                }
                for (int attrIndex = 0; attrIndex < fashionIdentifData[j].aAttr.Length; attrIndex++)
                {
                    if (fashionIdentifData[j].aAttr[attrIndex] == null)
                    {
                        continue;
                    }
                    int iType = fashionIdentifData[j].aAttr[attrIndex].iType;
                    int fValue = fashionIdentifData[j].aAttr[attrIndex].fValue;
                    iFashionScore += Control.equipmentManager.CalCulateAttrScore(iType, fValue);
                }
            }
        }
        PlayerManager.player.iFashionDressScore = iFashionScore;
    }

    /// <summary>
    /// True when any fashion in the slot at this index is type 1, still has flag 0, has a
    /// juese_dengji no higher than the player's level, and has cailiao_zongshuliang of at least
    /// cailiao_shuliang. With a need of 10 and 12 held, that fashion qualifies. The held count
    /// comes from UpdateFashionCaiLiaoCount, which CheckWhichFashionCanDevelop runs first.
    /// </summary>
    private bool CheckCanHeCheng(int index)
    {
        if (DressFashion == null || DressFashion.Length <= index || DressFashion[index].fashionList == null)
        {
            return false;
        }
        for (int i = 0; i < DressFashion[index].fashionList.Count; i++)
        {
            if (DressFashion[index].fashionList[i] == null)
            {
                continue;
            }
            if (DressFashion[index].fashionList[i].type == 1 && DressFashion[index].fashionList[i].hecheng_falg == 0 &&
                PlayerManager.player.iLevel >= DressFashion[index].fashionList[i].juese_dengji &&
                DressFashion[index].fashionList[i].cailiao_zongshuliang >=
                DressFashion[index].fashionList[i].cailiao_shuliang)
            {
                return true;
            }
        }
        return false;
    }

    private bool CheckCanQiangHua(int index)
    {
        return false;
    }

    /// <summary>
    /// Uses the DressFashion index to look up fashionIdentifData, so the two arrays line up only if
    /// slot i and identification entry i belong to the same position. True when the entry's needed
    /// level is no higher than the player's level.
    /// </summary>
    private bool CheckCanJianDing(int index)
    {
        if (fashionIdentifData != null && fashionIdentifData[index] != null &&
            fashionIdentifData[index].iNeedLevel <= PlayerManager.player.iLevel)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each slot adds one for each of its flags that is true. With 5 slots where two can be
    /// composited and three can be identified, 5 goes to the notification. A null or empty
    /// DressFashion returns before the reset, so the previous count and notification stay as they
    /// were.
    /// </summary>
    public void CheckWhichFashionCanDevelop()
    {
        Debuger.LogError("检测时装");
        if (DressFashion == null || DressFashion.Length <= 0)
        {
            return;
        }
        iCanDevelopCount = 0;
        for (int i = 0; i < DressFashion.Length; i++)
        {
            if (DressFashion[i] == null)
            {
                continue;
            }
            if (DressFashion[i].fashionList != null)
            {
                // The held material counts are refreshed before CheckCanHeCheng reads them. A slot
                // with a null list skips this, and CheckCanHeCheng then returns false for it.
                UpdateFashionCaiLiaoCount(DressFashion[i]);
            }
            DressFashion[i].isCanHeCheng = CheckCanHeCheng(i);
            DressFashion[i].isCanQiangHua = CheckCanQiangHua(i);
            DressFashion[i].isCanJianDing = CheckCanJianDing(i);
            if (DressFashion[i].isCanHeCheng)
            {
                iCanDevelopCount++;
            }
            if (DressFashion[i].isCanQiangHua)
            {
                iCanDevelopCount++;
            }
            if (DressFashion[i].isCanJianDing)
            {
                iCanDevelopCount++;
            }
        }
        Control.fightGUI.SetNotifyNum(BtnFunc.beibao, 1, iCanDevelopCount);
    }

    /// <summary>
    /// Sets each fashion's cailiao_zongshuliang to the package count of its cailiao_id. The list
    /// must not be null, because it is read without a check.
    /// </summary>
    public void UpdateFashionCaiLiaoCount(FashionDress fdress)
    {
        for (int i = 0; i < fdress.fashionList.Count; i++)
        {
            fdress.fashionList[i].cailiao_zongshuliang =
                Control.packageManager.GetPropsMoneyCountByID(fdress.fashionList[i].cailiao_id, 1);
        }
    }

    /// <summary>
    /// Refreshes IHaveCount for the base and lock cost of every identification entry from the
    /// current package counts. Null entries and missing costs are skipped, and nothing happens when
    /// the array is null or empty.
    /// </summary>
    public void CalculateIdentifNewHave()
    {
        if (fashionIdentifData == null || fashionIdentifData.Length <= 0)
        {
            return;
        }
        for (int i = 0; i < fashionIdentifData.Length; i++)
        {
            if (fashionIdentifData[i] != null)
            {
                if (fashionIdentifData[i].baseCost != null)
                {
                    fashionIdentifData[i].baseCost.IHaveCount =
                        Control.packageManager.GetPropsMoneyCountByID(fashionIdentifData[i].baseCost.iPropsID, 1);
                }
                if (fashionIdentifData[i].lockCost != null)
                {
                    fashionIdentifData[i].lockCost.IHaveCount =
                        Control.packageManager.GetPropsMoneyCountByID(fashionIdentifData[i].lockCost.iPropsID, 1);
                }
            }
        }
    }
}
