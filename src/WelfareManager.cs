/*
 * Holds the welfare dungeon data sent by the server: a list of dungeon types shown as tabs, and
 * for each type byte the list of its levels. InitWelfareInfo clears both and, from reply 6500,
 * refills them. It also selects the type with the lowest level as the current tab. The selection
 * properties and getters then read these collections by tab index and level index. LoginZone sends
 * 6501. On success it raises the used count of the matching level and can open the mop-up window
 * with the rest of the reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tab. The icon is fetched in the constructor and released in the finalizer. The release
/// therefore happens whenever the garbage collector finalizes the object, not when the list is
/// cleared.
/// </summary>
public class WelfareType
{
    public Byte wtype;
    public Int32 level;
    public Int32 scene_id = -1;
    public String name = String.Empty;
    public Texture2D icon;
    private String str_icon;

    public WelfareType(Byte bwtype, Int32 nlevel, Int32 iscene_id, String sname, String sicon)
    {
        wtype = bwtype;
        level = nlevel;
        scene_id = iscene_id;
        name = sname;
        str_icon = sicon;
        icon = Resource.GetIcon(sicon, 1, 1, false,false);
    }
    ~WelfareType()
    {
        Resource.FreeIcon(str_icon);
    }
}

/// <summary>
/// One level of a dungeon type. count is raised by LoginZone on each successful entry for this
/// level.
/// </summary>
public class WelfareZoneInfo
{
    public Int32 level;
    public Byte wtype;
    public Int32 period;
    public List<Reward> rewardShows = new List<Reward>();
    public Int32 fighting;
    public Byte count;
    public Byte sum_count;
}
	
// 福利系统类
public class WelfareManager
{
    // 副本类型信息
    public List<WelfareType> welfaretypes = new List<WelfareType>();
    /// <summary>
    /// Keyed by WelfareType.wtype. InitWelfareInfo creates a key for every listed type, so lookups
    /// by a listed type's byte find a list.
    /// </summary>
    public Dictionary<Byte, List<WelfareZoneInfo>> welfareinfos = new Dictionary<byte, List<WelfareZoneInfo>>();

    // 选中Tab的关卡信息
    private int iSelectTabIndex = 1;
    public int SelectTabIndex
    {
        get { return iSelectTabIndex; }
        // An index whose tab has no levels, or an index past the list, restores the old index.
        // Otherwise the level index is clamped into the new tab, e.g. level index 4 in a tab with
        // 3 levels becomes 2.
        set
        {
            Int32 iTempIndex = iSelectTabIndex;
            iSelectTabIndex = value;
        
            List<WelfareZoneInfo> zoneinfos = GetSelectZoneInfos();
            if (zoneinfos.Count == 0)
            {//有可能是，有新的fb开放
                iSelectTabIndex = iTempIndex;
            }
            else
            {
                iSelectIndex = Mathf.Min(iSelectIndex, zoneinfos.Count - 1);
            }
        }
    }
    private int iSelectIndex;
    public int SelectIndex
    {
        get { return iSelectIndex; }
        set { iSelectIndex = value; }
    }

    // 获取选中Tab的关卡信息
    public List<WelfareZoneInfo> GetSelectZoneInfos()
    {
        // An index past the list gives a new empty list rather than null, so callers can read
        // Count directly.
        if (iSelectTabIndex < welfaretypes.Count)
        {
            WelfareType wtype = welfaretypes[iSelectTabIndex];
            List<WelfareZoneInfo> list = welfareinfos[wtype.wtype];
            return list;
        }
        return new List<WelfareZoneInfo>();
    }

    // 获取当前关卡的类型信息
    public WelfareType GetCurSelectType()
    {
        if (iSelectTabIndex < welfaretypes.Count)
        {
            return welfaretypes[iSelectTabIndex];
        }
        return null;
    }
	
	// 获取关卡类型信息
    public WelfareType GetWelfareType(Byte index)
	{
	    // index is a list position, not a wtype byte.
	    if (index < welfaretypes.Count)
		{
            return welfaretypes[index];
        }
        return null;
	}

    // 获取选中Tab的关卡信息
    public WelfareZoneInfo GetCurSelectZoneInfo()
    {
        List<WelfareZoneInfo> list = GetSelectZoneInfos();
        if (iSelectIndex < list.Count)
        {
            return list[iSelectIndex];
        }
        return null;
    }

    // 获取所有关卡类型信息的枚举器
    public IEnumerable<WelfareType> GetCurTabTypeInfoEnumerator()
    {
        // Iterates the live list lazily, so changing welfaretypes while a caller enumerates would
        // make List throw.
        foreach (WelfareType wtype in welfaretypes)
        {
            yield return wtype;
        }
    }

    // 获取当前选中Tab关卡的枚举器
    public IEnumerable<WelfareZoneInfo> GetCurTabZoneInfoEnumerator()
    {
        // Like GetSelectZoneInfos, an index past welfaretypes yields an empty sequence.
        if (iSelectTabIndex >= welfaretypes.Count)
        {
            yield break;
        }
        WelfareType wtype = welfaretypes[iSelectTabIndex];
        List<WelfareZoneInfo> zoneinfos = welfareinfos[wtype.wtype];
        foreach (WelfareZoneInfo info in zoneinfos)
        {
            yield return info;
        }
    }

    // 进入战斗领域
    public void LoginZone(bool isReq, Byte ltype, Byte wtype, Int32 level, Message resMsg = null)
    {
        // The request sends the entry type, dungeon type and level. Otherwise resMsg is the reply
        // and must not be null.
        if (isReq)
        {
            Message msg = new Message(6501);
            msg.PutByte(ltype);
            msg.PutByte(wtype);
            msg.PutInt(level);
            msg.Send();
        }
        else
        {
            Int16 result = resMsg.GetShort();
            string prompt = String.Empty;
            switch(result)
            {
                case 0:
                {
                    Byte rtype = resMsg.GetByte();
                    // The server's type and level overwrite the parameters, so the count update
                    // below uses the reply's values.
                    wtype = resMsg.GetByte();
                    level = resMsg.GetInt();

                    // 修改副本次数
                    if (Control.welfareManager.welfareinfos.ContainsKey(wtype) )
                    {
                        List<WelfareZoneInfo> infos = Control.welfareManager.welfareinfos[wtype];
                        foreach(var info in infos)
                        {
                            if (info.level == level)
                            {
                                ++info.count;
                            }
                        }
                    }

                    // 扫荡界面显示
                    if (1 == rtype)
                    {
                        MopUpGUI tgui = MopUpGUI.Instance();
                        tgui.WelfareMopup(String.Format(S._("福利副本(Lv.{0})"), level), resMsg);

                        Control.guiManager.OpenGUI(tgui);
                    }
                    break;
                }
                case -1:
                    prompt = S._("进入福利副本，操作失败！（错误码：-1）");
                    break;
                case -2:
                    prompt = S._("进入福利副本，服务器错误！（错误码：-2）");
                    break;
                case -3:
                    prompt = S._("进入福利副本，次数不足");
                    break;
                case -4:
                    prompt = S._("副本未通关不能扫荡。");
                    break;
            }
            // Only negative results show a tip, in text color index 7.
            if (null != prompt && result < 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, prompt, CommonText.textColors[7], false));
            }
        }
    }

    // 获取福利关卡信息
    public void InitWelfareInfo(bool isReq, Message resMsg = null)
    {
        // Clearing runs on both the request call and the reply call, so the tabs stay empty while
        // a request is pending.
        if (welfaretypes.Count > 0)
        {
            welfaretypes.Clear();
            welfareinfos.Clear();
        }

        if (isReq)
        {
            Message msg = new Message(6500);
            msg.Send();
        }
        else
        {
            Int16 rresult = resMsg.GetShort();
            string prompt = String.Empty;
            switch(rresult)
            {
                case 0:
                    // 副本类型列表
                    Int16 wtypes = resMsg.GetShort();
                    // The first type with the lowest level wins, because a tie does not replace
                    // it: levels 30, 20, 20 select index 1. If every level is 1000 or higher, the
                    // previous tab index is kept.
                    int minlooklevel = 1000;
                    for (Int16 itype = 0; itype<wtypes; ++itype)
                    {
                        // C# evaluates arguments left to right, so the reads happen in wire order:
                        // byte, int, int, string, string.
                        WelfareType wt = new WelfareType(resMsg.GetByte(), resMsg.GetInt(), resMsg.GetInt(), resMsg.GetString(), resMsg.GetString());
                        if (wt.level < minlooklevel)
                        {
                            minlooklevel = wt.level;
                            iSelectTabIndex = itype;
                        }
                        welfaretypes.Add(wt);
                        // Each listed type gets an empty list here, so the level loop below can
                        // add to it by wtype.
                        welfareinfos[wt.wtype] = new List<WelfareZoneInfo>();
                    }

                    // 关卡副本信息
                    Int16 infos = resMsg.GetShort();
                    for (Int16 i=0; i<infos; ++i)
                    {
                        WelfareZoneInfo info = new WelfareZoneInfo();
                        info.level = resMsg.GetInt();
                        info.wtype = resMsg.GetByte();
                        info.period = resMsg.GetInt();

                        Int16 rewards = resMsg.GetShort();
                        for (Int16 rew = 0; rew < rewards; rew++)
                        {
                            Reward reward = new Reward();
                            reward.iType = resMsg.GetByte();
                            reward.id = resMsg.GetInt();
                            reward.iNum = resMsg.GetInt();
                            reward.strName = resMsg.GetString();
                            reward.strIcon = resMsg.GetString();
                            reward.iQuality = resMsg.GetByte();
                            reward.iPlayerLevel = resMsg.GetShort();
                            reward.strDes = resMsg.GetString();
                            info.rewardShows.Add(reward);
                        }

                        info.fighting = resMsg.GetInt();
                        info.count = resMsg.GetByte();
                        info.sum_count = resMsg.GetByte();
                        // The reply may only use types listed above, because a level of any other
                        // type has no key here.
                        welfareinfos[info.wtype].Add(info);
                    }
                    break;
                case -1:
                    prompt = S._("操作失败！（错误码：-1）");
                    break;
                case -2:
                    prompt = S._("服务器错误！（错误码：-2）");
                    break;
            }
            if (null != prompt && rresult < 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, prompt, CommonText.textColors[7], false));
            }
        }
    }
}
