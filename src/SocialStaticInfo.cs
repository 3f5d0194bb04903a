/*
 * Holds three static lookup tables for the social UI: display text for each SocialType, display
 * text for each SocialMenuItem, and the ordered list of SocialMenuItem entries for each numbered
 * menu. The menu lists hold only enum values, so the text for an item is read from
 * SocialMenuItemNames. An item added to a menu list therefore needs a matching entry there,
 * because a Dictionary indexer throws KeyNotFoundException on a missing key while TryGetValue
 * returns false. All three are built by static initializers when the class is first touched; the
 * fields are readonly references but their contents stay mutable.
 */
using System.Collections.Generic;

public class SocialStaticInfo
{
	/// <summary>
	/// Each label passes through S._ once, during static initialization. REQUEST and NEARBY sit
	/// apart from the list categories above them. Collection initializers call Add, so a duplicated
	/// key here throws ArgumentException and the type initializer fails with
	/// TypeInitializationException.
	/// </summary>
	public static readonly Dictionary<SocialType, string> SocialTypeNames = new Dictionary<SocialType, string> {
		{SocialType.STRANGERS,	S._("陌生人")},
		{SocialType.FRIEND,		S._("好友")},
		{SocialType.BLACKLIST,	S._("黑名单")},
		{SocialType.ENEMY,		S._("仇人")},
		{SocialType.RECENT,		S._("最近联系")},
		{SocialType.RECENT_TEAM,S._("最近队友")},

		{SocialType.REQUEST,	S._("好友申请")},
		{SocialType.NEARBY,		S._("附近的人")},
	};

	/// <summary>
	/// Three groups share one enum and one map, separated by blank lines. Different keys can carry
	/// the same text: YISONGCHUANWEI and GAM_DUIZHANG both map to 转移队长, and HEIMINGDAN matches
	/// SocialType.BLACKLIST's text. The text alone therefore cannot identify an item.
	/// </summary>
	public static readonly Dictionary<SocialMenuItem, string> SocialMenuItemNames = new Dictionary<SocialMenuItem, string> {
		{SocialMenuItem.CHAKANWANJIA,	S._("查看玩家")},
		{SocialMenuItem.CHATING,		S._("聊天")},
		{SocialMenuItem.BIAOQING,		S._("邮件")},
		{SocialMenuItem.TIANJIA,		S._("添加好友")},
		{SocialMenuItem.SHANCHU,		S._("删除好友")},
		{SocialMenuItem.FUZHIMINGCHENG,	S._("复制名称")},
		{SocialMenuItem.YIKAI,			S._("移除仇人")},
		{SocialMenuItem.YAOQINGRUHUI,	S._("邀请入会")},
		{SocialMenuItem.SONGHUA,		S._("送花")},
		{SocialMenuItem.HEIMINGDAN,		S._("黑名单")},
		{SocialMenuItem.JINGJIE,		S._("踢出")},
		{SocialMenuItem.CHAKANCHONGWU,	S._("查看宠物")},
		{SocialMenuItem.YISONGCHUANWEI,	S._("转移队长")},
		{SocialMenuItem.JINGJIE_1,		S._("踢出战队")},
		{SocialMenuItem.CHAKANCHENGYUAN,S._("查看成员")},
		{SocialMenuItem.TONGZHI,		S._("调整职位")},
		{SocialMenuItem.KAICHU,			S._("开除成员")},
		{SocialMenuItem.GAM,			S._("转移会长")},
		{SocialMenuItem.CHAKANWANJIA_1,	S._("不知道")},

		{SocialMenuItem.HUIZHANG,		S._("会长")},
		{SocialMenuItem.FU_HUIZHANG,	S._("副会长")},
		{SocialMenuItem.ZONGJIAOTOU,	S._("总教头")},
		{SocialMenuItem.WUZHE,			S._("武者")},
		{SocialMenuItem.ZHIDUOXING,		S._("智多星")},
		{SocialMenuItem.MOKE	,		S._("墨客")},
		{SocialMenuItem.TIANHOUGONG,	S._("天后宫")},
		{SocialMenuItem.JIALI,			S._("佳丽")},
		{SocialMenuItem.CHENGYUAN,		S._("成员")},
		{SocialMenuItem.XUEWEN,			S._("新成员")},

		{SocialMenuItem.GAM_1,			S._("撤销职位")},
		{SocialMenuItem.GAM_DUIZHANG,	S._("转移队长")},
		{SocialMenuItem.JINGJIE_2,		S._("踢出队伍")},
		{SocialMenuItem.LIKAIDUIWU,		S._("离开队伍")},
		{SocialMenuItem.YAOQINGZUDUI,	S._("邀请组队")},

	};

	/// <summary>
	/// Keyed by a plain int menu id, not by SocialType; ids 1 to 10 are tied to their meaning only
	/// by the comments above each entry. List keeps insertion order, so items stay in the order
	/// written here. For example, menu 8 puts GAM_DUIZHANG and JINGJIE_2 before the common entries,
	/// and menu 9 holds a single item.
	/// </summary>
	public static readonly Dictionary<int, List<SocialMenuItem>> AllSocialMenuItemLists = new Dictionary<int, List<SocialMenuItem>> {
		// menu=1 陌生人
		{1, new List<SocialMenuItem>{	SocialMenuItem.CHAKANWANJIA,
										SocialMenuItem.CHATING,
										SocialMenuItem.BIAOQING,
										SocialMenuItem.TIANJIA,
										SocialMenuItem.HEIMINGDAN,
										SocialMenuItem.FUZHIMINGCHENG}},

		// menu=2 好友
		{2, new List<SocialMenuItem>{	SocialMenuItem.CHAKANWANJIA,
										SocialMenuItem.CHATING,
										SocialMenuItem.FUZHIMINGCHENG}},

		// menu=3 黑名单
		{3, new List<SocialMenuItem>{	SocialMenuItem.CHAKANWANJIA,
										SocialMenuItem.CHATING,
										SocialMenuItem.BIAOQING,
										SocialMenuItem.TIANJIA,
										SocialMenuItem.HEIMINGDAN}},

		// menu=4 仇人
		{4, new List<SocialMenuItem>{	SocialMenuItem.CHAKANWANJIA,
										SocialMenuItem.CHATING,
										SocialMenuItem.BIAOQING,
										SocialMenuItem.TIANJIA,
										SocialMenuItem.HEIMINGDAN,
										SocialMenuItem.YISONGCHUANWEI,
										SocialMenuItem.JINGJIE_1,
										SocialMenuItem.FUZHIMINGCHENG}},

		// menu=5 战队成员
		{5, new List<SocialMenuItem>{	SocialMenuItem.CHAKANCHENGYUAN,
										SocialMenuItem.FUZHIMINGCHENG}},

		// menu=6 最近联系
		{6, new List<SocialMenuItem>{	SocialMenuItem.CHAKANWANJIA,
										SocialMenuItem.BIAOQING,
										SocialMenuItem.TIANJIA,
										SocialMenuItem.FUZHIMINGCHENG}},

		// menu=7 附近的人
		{7, new List<SocialMenuItem>{	SocialMenuItem.CHAKANCHONGWU,
										SocialMenuItem.CHAKANWANJIA,
										SocialMenuItem.TIANJIA,
										SocialMenuItem.HEIMINGDAN}},

		// menu=8 队友
		{8, new List<SocialMenuItem>{	SocialMenuItem.GAM_DUIZHANG, // 转移队长 32
										SocialMenuItem.JINGJIE_2, // 踢出队伍 33
										SocialMenuItem.CHAKANWANJIA,
										SocialMenuItem.CHATING,
										SocialMenuItem.BIAOQING,
										SocialMenuItem.FUZHIMINGCHENG}},

		// menu=9 自己
		{9, new List<SocialMenuItem>{	SocialMenuItem.LIKAIDUIWU // 离开队伍 34
									}},

		// menu=10 最近队友
		{10,new List<SocialMenuItem>{	SocialMenuItem.YAOQINGZUDUI, // 邀请组队 35
										SocialMenuItem.CHAKANWANJIA,
										SocialMenuItem.CHATING,
										SocialMenuItem.BIAOQING,
										SocialMenuItem.TIANJIA,
										SocialMenuItem.HEIMINGDAN,
										SocialMenuItem.FUZHIMINGCHENG}},
		};
}
