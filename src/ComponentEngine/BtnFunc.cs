namespace ComponentEngine
{
	/// <summary>
	/// HUD functions. A value is the function's row id in ti_kaifang.dat and the event id
	/// FightGUI.SwitchModule opens it with; the activities run without a gap from zuduifuben to
	/// fulifuben.
	/// </summary>
	public enum BtnFunc
	{
		jineng = 1,                 // 技能
		chongwu = 2,                // 宠物
		zuoqi = 3,                  // 坐骑
		wuhun = 4,                  // 武魂
		fabao = 5,                  // 法宝
		tujian = 6,                 // 图鉴宝典
		zhenying = 7,               // 阵营
		gonghui = 8,                // 公会
		shezhi = 11,                // 设置
		paihang = 12,               // 排行
		haoyou = 13,                // 好友
		beibao = 14,                // 背包
		shangcheng = 15,            // 商城
		jishou = 16,                // 寄售
		shouchong = 17,             // 首充
		fuli = 18,                  // 福利
		jiangli = 19,               // 奖励
		fuben = 20,                 // 副本
		huodong = 21,               // 活动
		kuafu = 22,                 // 跨服
		renwu = 26,                 // 任务
		zhuchengxiaozhushou = 27,   // 主城小助手
		vip = 31,
		xingjiebaoku = 32,          // 星界宝库
		fuwen = 33,                 // 符文
		zuduifuben = 101,           // 组队副本
		yongzheshilian = 102,       // 勇者试炼
		jiqingtafang = 103,         // 激情塔防
		baguazhenfa = 104,          // 八卦阵法
		quanminleitai = 105,        // 全民擂台
		zhanduijingji = 106,        // 战队竞技
		wuziyayun = 107,            // 物资押运
		shijieboss = 108,           // 世界boss
		jiejiuzuoqi = 109,          // 解救坐骑
		diaoyudasai = 110,          // 钓鱼大赛
		cangbaotu = 111,            // 藏宝图
		gonghuihuodong = 112,       // 公会活动
		zhenyinghuodong = 113,      // 阵营活动
		fulifuben = 114,            // 福利副本
		kuafuyaozhan = 121,
		kuafugeren = 122,
		kuafuzudui = 123,
		kuafugonghuizhan = 124,
		kuafuzhenyingzhan = 125,
		shizianniu = 205,           // 十字按钮(菜单开关), 汇总消息数
		medicineHp = 206,           // 使用血瓶
		skillFabao = 207,           // 法宝技能
		skillUnlock = 218,          // 技能开启条件
	}

	/// <summary>
	/// Attribute ids of a prop's attributes (Props.baseAttr keys), the same numbers as EnumAttrType.
	/// </summary>
	public enum EnumPropType
	{
		MaxHP = 4,
	}

	/// <summary>
	/// The engine's name for the game's helpers (terrain height, image scale, bones).
	/// </summary>
	public class Utils : global::Utils
	{
	}
}
