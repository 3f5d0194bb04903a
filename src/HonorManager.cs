/*
 * Keeps static client copies of title configuration and the player's saved title slots, driven by
 * server replies. Each network method sends a request when isReq is true. Otherwise it reads a
 * short status, shows a red tip and returns for a listed negative code, and parses the rest of the
 * reply. Init rebuilds groups, honors, group_honors and honor_slots, mirrors the slots into
 * HonorShowGUI.honor_slots, then preloads slot icons. SaveToShow keeps the slots it sent in
 * last_equiped and, on success, copies them into honor_slots and shows their joined names and
 * icons on the local player unit.
 */
using System;
using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;

public class HonorManager
{
    //配置数据
    public static List<HonorGroup> groups = new List<HonorGroup>();
    /// <summary>
    /// Groups the same Honor objects held in honors by group_id, in reply order. The later sort of
    /// honors does not reorder these lists.
    /// </summary>
    public static Dictionary<byte, List<Honor>> group_honors = new Dictionary<byte, List<Honor>>();
    public static List<Honor> honors = new List<Honor>();          //所有称号
    //角色数据
    public static List<HonorSlot> honor_slots = new List<HonorSlot>();                  //称号槽数据
    public static int activated_honor_id = -1;                          //激活的称号ID(-1表示未激活)
    public static Honor activated_honor = null;                         //指向的激活称号


    public static HonorSlot[] last_equiped = null;                      //在消息返回时会有数据缓冲


    //退出游戏时重置
    public static void Reset()
    {
        // Frees the icons of the current slot honors before emptying the lists. groups,
        // activated_honor_id and activated_honor keep their values until the next Init reply.
        ClearPlayer();
        honor_slots.Clear();
        honors.Clear();
        group_honors.Clear();
    }

    //查询称号信息
    public static void Init(bool isReq, Message msg)
    {
        // In request mode the msg argument is replaced by a new request, so callers may pass null.
        // In reply mode, status 0 and any unlisted code continue to parsing, while -1 and -2 stop
        // with a tip.
        if(isReq)
        {
            msg = new Message((short)MessageID.HONOR_INIT_REQ);
           msg.Send();
           return;
        }
        short ret = msg.GetShort();
        switch(ret)
        {
            case 0:
                break;
            case -1:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化称号失败(错误码:-1)"), Color.red));
                return;
            case -2:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化称号失败,服务器错误(错误码:-2)"), Color.red));
                return;
        }
        //读取称号分组数据
        groups.Clear();
        // The reply holds three counted sections in order: groups, honors, then saved slots, with
        // the activated honor id between honors and slots. group_num is reused as the count for
        // each section.
        short group_num = msg.GetShort();
        for(short i=0;i<group_num;i++)
        {
            HonorGroup group = new HonorGroup();
            group.id = msg.GetByte();
            group.name = msg.GetString();
            groups.Add(group);
        }
        //读取称号数据
        honors.Clear();
        group_honors.Clear();
        group_num = msg.GetShort();
        for (short i = 0; i < group_num; i++)
        {
            Honor honor = new Honor();
            honor.id = msg.GetInt();
            // A locked byte of 1 means locked; any other value counts as unlocked.
            honor.locked = msg.GetByte()==1;
            honor.name = msg.GetString();
            honor.icon_file = msg.GetString();
            honor.group_id = msg.GetByte();
            honor.type = (EHonorType)msg.GetByte();
            honor.left_time = msg.GetInt();
            honor.desc = msg.GetString();
            //读取称号加成数据
            honor.attris = new List<Attri>();
            short attri_num = msg.GetShort();
            for (short j = 0; j < attri_num; j++)
            {
                Attri attri = new Attri();
                attri.type = msg.GetByte();
                attri.value = msg.GetInt();
                honor.attris.Add(attri);
            }
            //读取称号效果
            honor.effects = new List<string>();
            short effect_num = msg.GetShort();
            for (short j = 0; j < effect_num; j++)
            {
                honor.effects.Add(msg.GetString());
            }
            //读取称号获取方式
            honor.adron = msg.GetString();
            //计时
            if(!honor.locked && honor.left_time!=-1)
            {
                // Only unlocked honors whose left_time is not -1 get a start_time, set to the
                // whole-second Time.time when this reply was parsed.
                honor.start_time = (int)Time.time;
            }
            // A group's list is created the first time one of its honors appears.
            if (!group_honors.ContainsKey(honor.group_id))
            {
                group_honors.Add(honor.group_id, new List<Honor>());
                
            }
            group_honors[honor.group_id].Add(honor);
            honors.Add(honor);
        }
        //读取激活称号ID
        activated_honor_id = msg.GetInt();
        // List.Find returns null when no honor matches, so an id of -1 or an unknown id leaves
        // activated_honor null.
        activated_honor = honors.Find(item=>item.id==activated_honor_id);
        // Unlocked honors sort ahead of locked ones because false compares below true. List.Sort
        // is not stable, so the order within each half may change.
        honors.Sort(delegate(Honor m1, Honor m2) { return m1.locked.CompareTo(m2.locked);  });
        //读取保存的称号槽
        honor_slots.Clear();
        // Both slot lists are rebuilt together. Each GUI entry is a separate HonorSlot constructed
        // from the parsed one.
        HonorShowGUI.honor_slots.Clear();
        group_num = msg.GetShort();
        for (short i = 0; i < group_num; i++)
        {
            HonorSlot slot = new HonorSlot();
            slot.slot_id = msg.GetByte();
            int honor0 = msg.GetInt();
            int honor1 = msg.GetInt();

            // Ids with no matching honor, such as the -1 that SaveToShow writes for an empty half,
            // become null entries.
            slot.honors[0] = honors.Find(item => item.id == honor0);
            slot.honors[1] = honors.Find(item => item.id == honor1);
            honor_slots.Add(slot);
            HonorShowGUI.honor_slots.Add(new HonorSlot(slot));
        }


        //应用称号槽
        ApplyPlayer();
    }
    //佩戴选定称号
    public static void ActiveHonor(bool isReq, int honor_id, byte op, Message msg)
    {
        // op 0 takes the worn title off, and any other op wears honor_id. The reply echoes the id
        // and op, which overwrite the parameters before use, so local state follows the server's
        // answer.
        if(isReq)
        {
            msg = new Message((short)MessageID.HONOR_ACTIVE_REQ);
            msg.PutInt(honor_id);
            msg.PutByte(op);
            msg.Send();
            MessageHandler.EnableSendingStatus(MessageID.HONOR_ACTIVE_RESPONSE);
            return;
        }
        short ret = msg.GetShort();
        switch (ret)
        {
            case 0:
                break;
            case -1:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("佩戴失败(错误码:-1)"), Color.red));
                return;
            case -2:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("佩戴失败,服务器错误(错误码:-2)"), Color.red));
                return;
            case -3:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("佩戴失败,尚未获取该称号"), Color.red));
                return;
            case -4:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("佩戴失败,称号已过期"), Color.red));
                return;
        }
        honor_id = msg.GetInt();
        op = msg.GetByte();
        int left_time = msg.GetInt();
        if(op==0)
        {
            activated_honor_id = -1;
            activated_honor = null;
        }
        else
        {
            activated_honor_id = honor_id;
            activated_honor = honors.Find(item => item.id == activated_honor_id);
        }
    }
    //保存当前选择的称号组合
    public static void SaveToShow(bool isReq,HonorSlot[] slots, Message msg)
    {
        if(isReq)
        {
            // Each slot is written as its byte id plus two ints, with -1 standing for an empty
            // half, matching what Init reads back.
            msg = new Message((short)MessageID.HONOR_SAVE_TO_SHOW_REQ);
            msg.PutShort((short)slots.Length);
            for (int i = 0; i < slots.Length; i++)
            {
                msg.PutByte(slots[i].slot_id);
                if (slots[i].honors[0] != null)
                    msg.PutInt(slots[i].honors[0].id);
                else
                    msg.PutInt(-1);
                if (slots[i].honors[1] != null)
                    msg.PutInt(slots[i].honors[1].id);
                else
                    msg.PutInt(-1);
            }
            last_equiped = slots;//先缓存,返回时过来赋值
            msg.Send();
            MessageHandler.EnableSendingStatus(MessageID.HONOR_SAVE_TO_SHOW_RESPONSE);
            return;
        }
        // On status 0 the success tip opens and execution falls through to apply last_equiped;
        // failure codes return and leave honor_slots untouched. last_equiped is the caller's array
        // itself, so changes to its elements before the reply are what get applied.
        short ret = msg.GetShort();
        switch (ret)
        {
            case 0:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("保存成功"), false));
                break;
            case -1:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("保存失败(错误码:-1)"), Color.red));
                return;
            case -2:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("保存失败,服务器错误(错误码:-2)"), Color.red));
                return;
            case -3:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("保存失败,含有无效的称号"), Color.red));
                return;
        }
        //保存成功应用到自己
        ClearPlayer();
        // Each saved slot is rebuilt as a new HonorSlot from last_equiped and then sorted by
        // slot_id, so titles appear in slot order.
        for (int i = 0; i < last_equiped.Length; i++)
        {
            honor_slots.Add(new HonorSlot(last_equiped[i]));
        }
        DomeUnitCore unit = DomeSceneCore.Instance.LocalPlayerUnit;
        List<string> titlename = new List<string>();
        List<string> titleicon = new List<string>();
        honor_slots.Sort(Comparison);
        for (int j = 0; j < honor_slots.Count; j++)
        {
            //如果该槽的称号为空,那么跳过,避免图标了看到蓝色的问号的色块
            if (honor_slots[j].honors[0] == null && honor_slots[j].honors[1] == null)
            {
                continue;
            }
            // Name and icon parts are joined with "|". A slot holding only its second honor, named
            // X, yields the name "|X", and two honors give "A|B". An icon_file of null is skipped,
            // but the name part is still appended.
            string name = string.Empty;
            string icon = string.Empty;
            if (honor_slots[j].honors[0] != null)
            {
                if (honor_slots[j].honors[0].icon_file != null)
                {
                    icon = honor_slots[j].honors[0].icon_file;
                }
                name = honor_slots[j].honors[0].name;
            }
            if (honor_slots[j].honors[1] != null)
            {
                if (honor_slots[j].honors[1].icon_file != null)
                {
                    icon += "|" + honor_slots[j].honors[1].icon_file;
                }
                name += "|" + honor_slots[j].honors[1].name;
            }
            titleicon.Add(icon);
            titlename.Add(name);
        }
        // The arrays replace the unit's previous titles, and ModifyComponent is then called on the
        // unit.
        unit.strTitleName = titlename.ToArray();
        unit.strTitleIcon = titleicon.ToArray();
        unit.ModifyComponent();
        titleicon.Clear();
        titlename.Clear();
    }
    /// <summary>
    /// Sorts honor_slots by slot_id and calls Resource.GetIcon for each slot honor whose icon_file
    /// has more than one character. This is the same test ClearPlayer applies before calling Free.
    /// </summary>
    private static void ApplyPlayer()
    {
        honor_slots.Sort(Comparison);
        for (int i = 0; i < honor_slots.Count; i++)
        {
            if (honor_slots[i].honors[0] != null && honor_slots[i].honors[0].icon_file != null && honor_slots[i].honors[0].icon_file.Length > 1)
            {
                Resource.GetIcon(honor_slots[i].honors[0].icon_file);//缓冲加载图片
            }
            if(honor_slots[i].honors[1] != null && honor_slots[i].honors[1].icon_file!=null && honor_slots[i].honors[1].icon_file.Length>1)
            {
                Resource.GetIcon(honor_slots[i].honors[1].icon_file);//缓冲加载图片
            }
        }
    }

    /// <summary>
    /// Orders slots by ascending slot_id for List.Sort.
    /// </summary>
    public static int Comparison(HonorSlot slot1, HonorSlot slot2)
    {
        return slot1.slot_id.CompareTo(slot2.slot_id);
    }
    //使用称号道具获取称号
    public static void UseProp(bool isReq, long prop_guid, Message msg)
    {
        // The request is not registered with MessageHandler.EnableSendingStatus here. On success
        // the reply's honor id, name and left_time are read in order. The matching honor is
        // unlocked, gets the new left_time and a fresh start_time, and the title window and a
        // congratulation tip open. An id absent from honors only logs a warning.
        if (isReq)
        {
            msg = new Message((short)MessageID.HONOR_USE_PROP_REQ);
            msg.PutLong(prop_guid);
            msg.Send();
            return;
        }
        short ret = msg.GetShort();
        switch (ret)
        {
            case 0:
                break;
            case -1:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("使用失败(错误码:-1)"), Color.red));
                return;
            case -2:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("使用失败,服务器错误(错误码:-2)"), Color.red));
                return;
            case -3:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("使用失败,道具不存在"), Color.red));
                return;
            case -4:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("使用失败,称号不存在"), Color.red));
                return;
            case -5:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("使用失败,已获得该称号"), Color.red));
                return;
        }
        int honor_id = msg.GetInt();
        // The name is read to advance through the reply; the tip shows the stored honor's name.
        string honor_name = msg.GetString();
        int left_time = msg.GetInt(); 
        Honor honor = honors.Find(item=>item.id==honor_id);
        if(honor==null)
        {
            Debuger.LogWarning("未找到称号ID:" + honor_id);
            return;
        }
        honor.left_time = left_time;
        honor.locked = false;
        honor.start_time = (int)Time.time;
        Control.guiManager.OpenGUI(new HonorGUI());
        Control.guiManager.OpenGUI(new TipsInfoGUI(3f, string.Format(S._("恭喜您获得称号:{0}"), honor.name), Color.green,false));
    }

    /// <summary>
    /// Calls Free on each slot honor that passes the same icon test as ApplyPlayer, then empties
    /// honor_slots. The Honor objects themselves stay in honors.
    /// </summary>
    private static void ClearPlayer()
    {
        for (int i = 0; i < honor_slots.Count; i++)
        {
            if (honor_slots[i].honors[0] != null && honor_slots[i].honors[0].icon_file != null && honor_slots[i].honors[0].icon_file.Length > 1)
            {
                honor_slots[i].honors[0].Free();
            }
            if (honor_slots[i].honors[1] != null && honor_slots[i].honors[1].icon_file != null && honor_slots[i].honors[1].icon_file.Length > 1)
            {
                honor_slots[i].honors[1].Free();
            }
        }
        honor_slots.Clear();
    }

    /// <summary>
    /// 设置称号类型对应的称号
    /// </summary>
    /// <param name="player_id"></param>
    /// <param name="honor_type"></param>
    /// <param name="honor_contents"></param>
    public static void ApplyToPlayer(int player_id, byte[] honor_type, string[] honor_contents)
    {
    }
    //清除所有称号
    public static void PlayerToClear(int player_id, byte[] honor_type, string[] honor_contents)
    {
    }
}
