/*
 * Caches the client's state for a hero-soul feature and runs its request/response exchanges with
 * the server. Each operation method is called twice. With isReq true it writes a request and marks
 * the matching response as awaited through MessageHandler.EnableSendingStatus. With isReq false it
 * reads a short status from the reply, then either updates the shared state or shows a red tip for
 * a negative code. A successful Init reply builds skillDic, skillEffectDesc, slotDic and both suit
 * lists, which the CHANGE_VALUE, DRAG_SKILL, SWALLOW and ACTIVATE replies index directly, so
 * Init's reply must be handled first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// All state lives in instance fields. Every reply handler reads values from reMsg in a fixed
/// order, so any change to the server's message layout must be mirrored field for field here, or
/// every later read shifts.
/// </summary>
public class HeroSoulManager  {

    /// <summary>
    /// Set only by a successful Init reply and cleared by Reset. While it is true, an Init request
    /// reopens the window from cached data instead of asking the server.
    /// </summary>
    private bool isInit;
    /// <summary>
    /// Overwritten wholesale by the Init, CHANGE_VALUE and ACTIVATE replies and never adjusted
    /// locally.
    /// </summary>
    public int soul_value;
    /// <summary>
    /// ACTIVATE adds gongji_level and fangyu_level and compares the sum with each slot's
    /// unlock_level. Init and ACTIVATE read the level and value ints in the same order as these
    /// fields are declared.
    /// </summary>
    public int gongji_level;
    public int fangyu_level;
    public int gongji;
    public int next_gongji;
    public int fangyu;
    public int next_fangyu;
    /// <summary>
    /// Number of unactivated equipment entries in suitList_fangyu whose bag count is above zero. It
    /// is rebuilt by UpdateFangyuEquipCount and zeroed by Reset.
    /// </summary>
    public int fangyu_swallow_num;
    public int gongji_swallow_num;
    //Key:技能ID  Value:技能数据
    public Dictionary<int, PlayerSkill> skillDic;
    /// <summary>
    /// Keys come from skillDic when Init runs. A skill that sits in no slot keeps an empty string,
    /// and slot changes write the occupying slot's effect text here.
    /// </summary>
    public Dictionary<int, string> skillEffectDesc;     //Key:技能ID  Value:该技能等级加成文字描述
    /// <summary>
    /// Built by Init from the reply's slot records. Add throws if the reply repeats a slot id, and
    /// later replies look slots up with the indexer, which throws for an id that is not present.
    /// </summary>
    public Dictionary<int, MySlot> slotDic;             //Key:技能槽ID  Value:技能槽数据
    /// <summary>
    /// Suits whose type byte is 1 go here; every other type goes to suitList_fangyu.
    /// </summary>
    public List<MySuits> suitList_gongji;               //攻击套装列表
    public List<MySuits> suitList_fangyu;               //防御套装列表

    public static int iDefaultSelectSkillID;
    #region 界面初始化
    /// <summary>
    /// isReq true sends a request, or only reopens the window when already initialized. isReq false
    /// parses the reply in reMsg, which must then be non-null.
    /// </summary>
    public void Init(bool isReq, Message reMsg = null)
    {
        if (isInit && isReq)
        {
            if (Control.guiManager.FindGUI(GUIWindow.HeroSoulGUI) != null)
            {
                Control.guiManager.CloseGUI(GUIWindow.HeroSoulGUI);
            }
            Control.guiManager.OpenGUI(new HeroSoulGUI());
            return;
        }
        
            
        if (isReq == true)
        {
            Message msg = new Message((short)MessageID.HERO_SOUL_INIT_REQ);
            msg.Send();
            MessageHandler.EnableSendingStatus(MessageID.HERO_SOUL_INIT_RESPONSE);

        }
        else
        {
            // Status 0 rebuilds all cached data. -1, -2 and -3 only show a tip, leaving isInit and
            // earlier data as they were, and any other value does nothing.
            int ret = reMsg.GetShort();
            switch (ret)
            {
                case 0:
                    isInit = true;

                    // Recreated on every successful reply, so the previous skill texts are
                    // discarded before the slots repopulate them.
                    skillEffectDesc = new Dictionary<int, string>();

                    //主动技能ID生成
                    skillDic = new Dictionary<int, PlayerSkill>();
                    // Takes the player's skills from index 1 up to index 4, skipping index 0. For
                    // example, with playerSkills.Length 7 the loop visits 1, 2, 3 and 4 and breaks
                    // at 5. A Length below 2 gives an empty skillDic.
                    for (int i = 1; i < PlayerManager.playerSkills.Length; i++)
                    {
                        if (i >= 5)
                        {
                            break;
                        }
                        PlayerSkill skill = PlayerManager.playerSkills[i];
                        // Entries that share an iRealSkill keep the first one, so skillDic may
                        // hold fewer than four skills.
                        if (!skillDic.ContainsKey(skill.iRealSkill))
                        {
                            skillDic.Add(skill.iRealSkill, skill);
                            skillEffectDesc.Add(skill.iRealSkill, string.Empty);
                        }
                    }

                    soul_value = reMsg.GetInt();
                    gongji_level = reMsg.GetInt();
                    fangyu_level = reMsg.GetInt();
                    gongji = reMsg.GetInt();
                    next_gongji = reMsg.GetInt();
                    fangyu = reMsg.GetInt();
                    next_fangyu = reMsg.GetInt();

                    // Each slot record is a byte id, short unlock_level, byte slotLock, int
                    // skill_id, two shorts for level and max_level, then two strings. Reading out
                    // of this order would misalign every later field.
                    short slot_num = reMsg.GetShort();
                    slotDic = new Dictionary<int, MySlot>();
                    for (int i = 0; i < slot_num; i++)
                    {
                        MySlot slot = new MySlot();
                        slot.id = reMsg.GetByte();
                        slot.unlock_level = reMsg.GetShort();
                        slot.slotLock = reMsg.GetByte();
                        slot.skill_id = reMsg.GetInt();
                        slot.level = reMsg.GetShort();
                        slot.max_level = reMsg.GetShort();
                        slot.desc = reMsg.GetString();
                        slot.effect_desc = reMsg.GetString();

                        // A skill_id of -1 marks an empty slot. An occupied slot copies its effect
                        // text onto its skill, and the indexer adds the key if that skill was not
                        // among those taken from playerSkills.
                        if (slot.skill_id != -1)
                        {
                            skillEffectDesc[slot.skill_id] = slot.effect_desc;
                        }
                        slotDic.Add(slot.id, slot);
                    }

                    // Each suit record is followed immediately by its own equipment count and
                    // records, so suits and their equipment are read interleaved.
                    short suit_num = reMsg.GetShort();
                    suitList_gongji = new List<MySuits>();
                    suitList_fangyu = new List<MySuits>();
                    for (int i = 0; i < suit_num; i++)
                    {
                        MySuits my_suit = new MySuits();
                        my_suit.type = reMsg.GetByte();
                        my_suit.id = reMsg.GetInt();
                        my_suit.name = reMsg.GetString();
                        my_suit.raise_level = reMsg.GetShort();
                        my_suit.activated = reMsg.GetByte();
                        my_suit.role_level = reMsg.GetShort();
                        my_suit.cost = reMsg.GetInt();
                        // equip and equip_count stay index-aligned. equip_count[j] starts at 0 for
                        // each equip[j] and is later filled with bag counts by
                        // UpdateGongjiEquipCount or UpdateFangyuEquipCount.
                        List<MyEquip> my_equip = new List<MyEquip>();
                        List<int> equip_number = new List<int>();
                        short equip_num = reMsg.GetShort();
                        for (int j = 0; j < equip_num; j++)
                        {
                            MyEquip equip = new MyEquip();
                            equip.id = reMsg.GetInt();
                            equip.icon = reMsg.GetString();
                            equip.activated = reMsg.GetByte();
                            // all_activated_count starts from the activated flags in this reply,
                            // and SWALLOW increments it afterwards.
                            if (equip.activated == 1)
                            {
                                my_suit.all_activated_count++;
                            }
                            my_equip.Add(equip);
                            equip_number.Add(0);
                        }
                        my_suit.equip = my_equip;
                        my_suit.equip_count = equip_number;
                        if (my_suit.type == 1)
                        {
                            suitList_gongji.Add(my_suit);
                        }
                        else
                        {
                            suitList_fangyu.Add(my_suit);
                        }
                    }

                    // Closing any open instance first makes the new window read the freshly built
                    // data.
                    if (Control.guiManager.FindGUI(GUIWindow.HeroSoulGUI) != null)
                    {
                        Control.guiManager.CloseGUI(GUIWindow.HeroSoulGUI);
                    }
                    Control.guiManager.OpenGUI(new HeroSoulGUI());
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f,S._("武魂初始化失败，不满足条件（错误码：-1）"),Color.red,false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f,S._("武魂初始化，服务器错误（错误码：-2）"),Color.red,false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("武魂系统未开放（错误码：-3）"), Color.red, false));
                    break;
            }
        }
    }

    /// <summary>
    /// Drops the cached collections and swallow counters so the next Init request goes to the
    /// server. soul_value, the level fields, gongji, fangyu and their next_ values stay as they are
    /// until the next Init reply overwrites them.
    /// </summary>
    public void Reset()
    {
        isInit = false;
        skillDic = null;
        skillEffectDesc = null;
        slotDic = null;
        suitList_gongji = null;
        suitList_fangyu = null;
        fangyu_swallow_num = 0;
        gongji_swallow_num = 0;
    }
    #endregion

    #region 灵魂分配
    /// <summary>
    /// type is passed through to the server unchanged. The reply names the affected slot, its new
    /// level, the new soul_value and the slot's effect text. That slot id must already be in
    /// slotDic, so Init must have succeeded first.
    /// </summary>
    public void CHANGE_VALUE(bool isReq, byte slot_id, byte type, Message reMsg = null)
    {
        if (isReq == true)
        {
            Message msg = new Message((short)MessageID.GOD_SOUL_CHANGE_VALUE_REQ);
            msg.PutByte(slot_id);
            msg.PutByte(type);
            msg.Send();
            MessageHandler.EnableSendingStatus(MessageID.GOD_SOUL_CHANGE_VALUE_RESPONSE);
        }
        else
        {
            int ret = reMsg.GetShort();
            switch (ret)
            {
                case 0:
                    byte slotid = reMsg.GetByte();
                    short level = reMsg.GetShort();
                    soul_value = reMsg.GetInt();
                    string effect_desc = reMsg.GetString();
                    slotDic[slotid].level = level;
                    slotDic[slotid].effect_desc = effect_desc;
                    // Keeps skillEffectDesc in step with the slot text when the slot holds a
                    // skill; an empty slot only updates itself.
                    if (slotDic[slotid].skill_id != -1)
                    {
                        skillEffectDesc[slotDic[slotid].skill_id] = slotDic[slotid].effect_desc;
                    }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("武魂点分配，请求失败！（错误码：-1）"), Color.red, false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("武魂点分配，服务器错误！（错误码：-2）"), Color.red, false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("武魂点不足，无法注入！"), Color.red, false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("该技能槽已注满武魂点，无法继续强化！"), Color.red, false));
                    break;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("该技能槽中已无武魂点可提取！"), Color.red, false));
                    break;
                case -6:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("该技能槽未解锁！"), Color.red, false));
                    break;
            }
        }
    }
    #endregion

    #region 拖放技能到技能槽
    /// <summary>
    /// The reply gives the target slot id, the skill now in it, a further skill id, and the slot
    /// the skill was taken from as an int (-1 when none). It ends with the new effect text. On
    /// success an open HeroSoulGUI is told to select the target slot.
    /// </summary>
    public void DRAG_SKILL(bool isReq, int skill_id, byte slot_id, Message reMsg = null)
    {
        if (isReq == true)
        {
            Message msg = new Message((short)MessageID.GOD_SOUL_DRAG_SKILL_REQ);
            msg.PutInt(skill_id);
            msg.PutByte(slot_id);
            msg.Send();
            MessageHandler.EnableSendingStatus(MessageID.GOD_SOUL_DRAG_SKILL_RESPONSE);
        }
    
        else
        {
            int ret = reMsg.GetShort();
            switch (ret)
            {
                case 0:

                    byte this_slot_id = reMsg.GetByte();
                    int this_skill_id = reMsg.GetInt();
                    int other_skill_id = reMsg.GetInt();
                    int other_slot_id = reMsg.GetInt();
                    string effect_desc = reMsg.GetString();

                    MySlot this_slot = slotDic[this_slot_id];
                    // The skill displaced from this slot loses its effect text before the new
                    // skill's text is written, so only the slot's current skill shows a bonus.
                    if (this_slot.skill_id != -1)
                    {
                        skillEffectDesc[this_slot.skill_id] = string.Empty;
                    }
                    this_slot.skill_id = this_skill_id;
                    this_slot.effect_desc = effect_desc;
                    if (this_slot.skill_id != -1)
                    {
                        skillEffectDesc[this_slot.skill_id] = effect_desc;
                    }

                    // When the skill came from another slot, that slot is emptied. Its old skill's
                    // text is cleared only if that skill differs from the one now here. Moving
                    // skill 12 from slot 2 to slot 3 finds slotDic[2].skill_id equal to 12, so the
                    // text just written for 12 survives while slot 2 becomes -1 with empty text.
                    if (other_slot_id != -1)
                    {
                        if (slotDic[other_slot_id].skill_id != this_slot.skill_id)
                            skillEffectDesc[slotDic[other_slot_id].skill_id] = string.Empty;
                        slotDic[other_slot_id].skill_id = -1;
                        slotDic[other_slot_id].effect_desc = string.Empty;
                    }
                    // The window may be closed; only an open HeroSoulGUI is refreshed.
                    IGUI gui = Control.guiManager.FindGUI(GUIWindow.HeroSoulGUI);
                    if (gui != null)
                    {
                        ((HeroSoulGUI) gui).SelectSkill(this_slot);
                    }
                   
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("设置技能进技能槽，请求失败！（错误码：-1）"), Color.red, false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("设置技能进技能槽，服务器错误！（错误码：-2）"), Color.red, false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("该技能无法放入此技能槽！"), Color.red, false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("该技能已放入其他技能槽！"), Color.red, false));
                    break;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("该技能槽未解锁！"), Color.red, false));
                    break;
            }
        }
    }
    #endregion

    #region 吞噬装备
    /// <summary>
    /// reMsg has no default value here, so request calls must still pass an argument, which the
    /// request branch ignores. The reply's byte is used as an index into the suit's equip list, not
    /// as an equipment id.
    /// </summary>
    public void SWALLOW(bool isReq, int suit_id, byte equip_index, Message reMsg)
    {
        if (isReq == true)
        {
            Message msg = new Message((short)MessageID.GOD_SOUL_SWALLOW_REQ);
            msg.PutInt(suit_id);
            msg.PutByte(equip_index);
            msg.Send();
            MessageHandler.EnableSendingStatus(MessageID.GOD_SOUL_SWALLOW_RESPONSE);
        }
        else
        {
            int ret = reMsg.GetShort();
            switch (ret)
            {
                case 0:
                    int suitId = reMsg.GetInt();
                    byte equip_id = reMsg.GetByte();
                    // Suit ids are looked up in suitList_gongji first and in suitList_fangyu only
                    // if there is no match. An id found in neither list changes nothing, but the
                    // success tip and sound still play.
                    bool isGongji = false;
                    for (int i = 0; i < suitList_gongji.Count; i++)
                    {
                        if (suitList_gongji[i].id == suitId)
                        {
                            suitList_gongji[i].all_activated_count++;
                            suitList_gongji[i].equip[equip_id].activated = 1;
                            isGongji = true;
                            break;
                        }
                    }
                    if (!isGongji)
                    {
                        for (int i = 0; i < suitList_fangyu.Count; i++)
                        {
                            if (suitList_fangyu[i].id == suitId)
                            {
                                suitList_fangyu[i].all_activated_count++;
                                suitList_fangyu[i].equip[equip_id].activated = 1;
                                break;
                            }
                        }
                    }
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("吞噬成功"), false));
                    Control.audioManager.PlaySound("yx_ui_tsfabaosp");
                    // Recounts swallowable equipment now that one entry is activated, which also
                    // updates the badge.
                    CheckSwallowNumber();
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("武魂吞噬装备，请求失败（错误码：-1）"), Color.red, false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("武魂吞噬装备，服务器错误（错误码：-2）"), Color.red, false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("该装备不存在，吞噬失败！"), Color.red, false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("已吞噬过该装备，不能重复吞噬！"), Color.red, false));
                    break;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("角色等级不足，无法吞噬该装备！"), Color.red, false));
                    break;
            }
        }
    }
    #endregion

    #region 激活套装
    /// <summary>
    /// On success the reply refreshes soul_value and the level and value fields, and the matching
    /// suit is marked activated. Its cost is then subtracted in JinBi from the local player through
    /// AddOrReduceEconomicValue.
    /// </summary>
    public void ACTIVATE(bool isReq, int suit_id, Message reMsg = null)
    {
        if (isReq == true)
        {
            Message msg = new Message((short)MessageID.GOD_SOUL_ACTIVATE_REQ);
            msg.PutInt(suit_id);
            msg.Send();
            MessageHandler.EnableSendingStatus(MessageID.GOD_SOUL_ACTIVATE_RESPONSE);
        }
        else
        {
            int ret = reMsg.GetShort();
            switch (ret)
            {
                case 0:
                    int suitId = reMsg.GetInt();
                    soul_value = reMsg.GetInt();
                    gongji_level = reMsg.GetInt();
                    fangyu_level = reMsg.GetInt();
                    gongji = reMsg.GetInt();
                    next_gongji = reMsg.GetInt();
                    fangyu = reMsg.GetInt();
                    next_fangyu = reMsg.GetInt();
                    // Uses the same search order as SWALLOW: suitList_gongji first, then
                    // suitList_fangyu.
                    bool isGongji = false;
                    for (int i = 0; i < suitList_gongji.Count; i++)
                    {
                        if (suitList_gongji[i].id == suitId)
                        {
                            suitList_gongji[i].activated = 1;
                            isGongji = true;
                            PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JinBi, -suitList_gongji[i].cost,1,"吞噬套装并激活消耗");
                            break;
                        }
                    }
                    if (!isGongji)
                    {
                        for (int i = 0; i < suitList_fangyu.Count; i++)
                        {
                            if (suitList_fangyu[i].id == suitId)
                            {
                                suitList_fangyu[i].activated = 1;
                                PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JinBi, -suitList_fangyu[i].cost,1,"吞噬套装并激活消耗");
                                break;
                            }
                        }
                    }
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("激活成功"), false));
                    // Slots unlock against the sum of both levels. With gongji_level 3 and
                    // fangyu_level 2 the sum is 5, so every slot with unlock_level 5 or less whose
                    // slotLock is not yet 1 is set to 1. One tip opens for each newly unlocked
                    // slot.
                    int level = gongji_level + fangyu_level;
                    // Iterates a list of keys taken from slotDic rather than the dictionary
                    // itself.
                    List<int> slotKeys = new List<int>(slotDic.Keys);
                    for (int i = 0; i < slotKeys.Count; i++)
                    {
                        MySlot slot = slotDic[slotKeys[i]];
                        if (slot.unlock_level <= level && slot.slotLock != 1)
                        {
                            slot.slotLock = 1;
                            Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("解锁了新的武魂槽"), false));
                        }
                    }
                    Control.audioManager.PlaySound("yx_ui_chenggonghc");
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("武魂激活，请求失败（错误码：-1）"), Color.red, false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("武魂激活，服务器错误（错误码：-2）"), Color.red, false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("该套装已被激活（错误码：-3）"), Color.red, false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("该套装未集齐，无法激活！"), Color.red, false));
                    break;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("角色等级不足，无法激活！"), Color.red, false));
                    break;
                case -6:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("金币不足，无法激活！"), Color.red, false));
                    break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Walks the suit's equipment from index i and stops at the first entry that is unactivated and
    /// has a positive equip_count. It offers to swallow that entry through a QuestionGUI carrying
    /// the suit and the index. Recursion moves past activated or zero-count entries and ends once i
    /// reaches equip_count.Count. If the bag item for the chosen entry is not found, no question
    /// opens and the walk stops. equip_count is nonzero only after a recount, so CheckSwallowNumber
    /// must run first.
    /// </summary>
    public void CheckSwallow(int i, MySuits mySuits)
    {
        if (i >= mySuits.equip_count.Count)
        {
            return;
        }
        if (mySuits.equip[i].activated == 0 && mySuits.equip_count[i]>0)
        {

            Props props = Control.packageManager.GetPropsByID(mySuits.equip[i].id);
            if (props != null)
            {
                // The item name is wrapped in the text colour indexed by its quality.
                string msg = ViewBlock.ColorText(props.strName, CommonText.textColors[props.iQuality]);
                Control.guiManager.OpenGUI(new QuestionGUI(String.Format(S._("你的背包中有一件[{0}]\n是否进行吞噬？"),msg),new HeroSoulSwallowQuestion(mySuits,i),S._("吞噬"),S._("下一件")));
            }
        }
        else
        {
            i++;
            CheckSwallow(i, mySuits);
        }
    }

    /// <summary>
    /// Rebuilds fangyu_swallow_num from scratch. Each unactivated entry's bag count goes into the
    /// aligned equip_count slot, and the entry counts once if that count is positive, whatever its
    /// size. A suit with three unactivated entries whose counts are 2, 0 and 1 adds 2. Activated
    /// entries keep their old equip_count, and a null list leaves the counter at 0.
    /// </summary>
    public void UpdateFangyuEquipCount()
    {
        fangyu_swallow_num = 0;
        if (suitList_fangyu == null)
        {
            return;
        }
        for (int i = 0; i < suitList_fangyu.Count; ++i)
        {
            if (suitList_fangyu[i] == null || suitList_fangyu[i].equip == null)
                continue;
            // Cleared for every non-null suit on each recount.
            suitList_fangyu[i].hasEquipActive = false;
            for (int j = 0; j < suitList_fangyu[i].equip.Count; ++j)
            {
                if (suitList_fangyu[i].equip[j] == null)
                    continue;
                if (suitList_fangyu[i].equip[j].activated == 0)
                {
                    int count = Control.packageManager.GetPropsMoneyCountByID(suitList_fangyu[i].equip[j].id, 1);
                    // Relies on equip_count being at least as long as equip, which Init ensures by
                    // building both lists together.
                    suitList_fangyu[i].equip_count[j] = count;
                    if (count > 0)
                    {
                        fangyu_swallow_num++;
                    }
                }
            }
        }
    }

    
    /// <summary>
    /// Performs the same rebuild as UpdateFangyuEquipCount, applied to suitList_gongji and
    /// gongji_swallow_num.
    /// </summary>
    public void UpdateGongjiEquipCount()
    {
        gongji_swallow_num = 0;
        if (suitList_gongji == null)
        {
            return;
        }
        for (int i = 0; i < suitList_gongji.Count; ++i)
        {
            if (suitList_gongji[i] == null || suitList_gongji[i].equip == null)
                continue;
            suitList_gongji[i].hasEquipActive = false;
            for (int j = 0; j < suitList_gongji[i].equip.Count; ++j)
            {
                if (suitList_gongji[i].equip[j] == null)
                    continue;
                if (suitList_gongji[i].equip[j].activated == 0)
                {
                    int count = Control.packageManager.GetPropsMoneyCountByID(suitList_gongji[i].equip[j].id, 1);
                    suitList_gongji[i].equip_count[j] = count;
                    if (count > 0)
                    {
                        gongji_swallow_num++;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Both lists must be recounted before the sum is sent, because each update method zeroes its
    /// counter first. The badge shows the combined count of swallowable entries across both suit
    /// lists.
    /// </summary>
    public void CheckSwallowNumber()
    {
        UpdateFangyuEquipCount();
        UpdateGongjiEquipCount();
        Control.fightGUI.SetNotifyNum(BtnFunc.jineng, 1,fangyu_swallow_num+gongji_swallow_num);
    }
}

#region 武魂槽数据
/// <summary>
/// One skill slot as read from the Init reply. skill_id -1 means no skill, and ACTIVATE treats
/// slotLock 1 as already unlocked.
/// </summary>
public class MySlot
{
    //技能槽ID
    public byte id;
    //解锁等级
    public short unlock_level;
    //技能槽是否已解锁
    public byte slotLock;
    //技能ID
    public int skill_id;
    //技能等级
    public short level;
    //技能等级上限
    public short max_level;
    //附加描述
    public string desc;
    //类型附加描述
    public string effect_desc;
}
#endregion

#region 武魂数据
/// <summary>
/// One suit as read from the Init reply, updated in place by SWALLOW, ACTIVATE and the equip-count
/// recounts.
/// </summary>
public class MySuits
{
    //武魂类型（1攻击 其他防御）
    public byte type;
    //武魂id
    public int id;
    //套装名称
    public string name;
    //强化次数
    public short raise_level;
    //是否激活 0未激活 1 已激活
    public byte activated;
    //吞噬等级要求
    public short role_level;
    //激活价格
    public int cost;
    //是否已有装备激活
    public bool hasEquipActive;
    //已激活装备数量
    public int all_activated_count;
    //装备列表
    public List<MyEquip> equip;
    /// <summary>
    /// Bag counts aligned by index with equip; only meaningful for unactivated entries after a
    /// recount.
    /// </summary>
    public List<int> equip_count;
    
}

/// <summary>
/// One piece of suit equipment; activated changes to 1 when SWALLOW succeeds for its index.
/// </summary>
public class MyEquip
{
    //装备id
    public int id;
    //道具图标
    public string icon;
    public Texture2D iconTex;
    //是否激活 0未激活 1已激活
    public byte activated;
}
#endregion
