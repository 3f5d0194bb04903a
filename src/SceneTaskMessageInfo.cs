 

/// <summary>
/// Several names repeat RoleItemMessageInfo and SkillFubenMessageInfo with different values, so pick the class that
/// matches the server being talked to.
/// </summary>
public class SceneTaskMessageInfo
{
    /* 100  资源加载 */

    /* 2000.场景 */
    public const short C2S_LOAD_SCENE = 2000;
    public const short C2S_ENTER_SCENE = 2005;
    /// <summary>
    /// Create and its notice are 800 and 30800, a gap of 30000 rather than 10000. Exit follows the
    /// same pattern with 801 and 30801.
    /// </summary>
    public const short C2S_CREATE_FUBEN = 800;  /* 为了解决ENTER时消息发送太多问题 所以 创建和ENTER分开 */
    public const short C2S_EXIT_FUBEN = 801;    /* 退出场景，释放AI */
    public const short C2S_BACK_SCENE = 2003;

    public const short S2C_LOAD_SCENE = 12000;
    public const short S2C_ENTER_SCENE = 12005;
    public const short S2C_CREATE_FUBEN_SYN = 30800;	/* 创建组队副本 */
    public const short S2C_EXIT_FUBEN_SYN = 30801;	/* 退出组队副本 */
    /// <summary>
    /// 30804 and 30806 have no request code declared in this class.
    /// </summary>
    public const short S2C_LOGIN_SCREEN_SYN = 30804;	/* 通知角色登录 */
	public const short S2C_LOGOUT_SCREEN_SYN = 30806; 	/* 通知角色退出 */

    /* 1400.任务行为 */
    public const short C2S_INIT_TASK = 1400;
    public const short C2S_REGISTER_TASK = 1401;
    public const short C2S_SUBMIT_TASK = 1402;
    public const short C2S_CANCEL_TASK = 1403;
    public const short C2S_UPDATE_SUBTASK = 1404;     // 从场景里面的传送点找 
    public const short C2S_TANSUO_ZONE = 1405;		// 罗盘点击某一城
    public const short C2S_COMPLETE_FIXED_PROP = 1406;

    public const short S2C_INIT_TASK = 11400;
    public const short S2C_REGISTER_TASK = 11401;
    public const short S2C_SUBMIT_TASK = 11402;
    public const short S2C_CANCEL_TASK = 11403;
    public const short S2C_UPDATE_SUBTASK = 11404;
    public const short S2C_TANSUO_ZONE = 11405;
    public const short S2C_COMPLETE_FIXED_PROP = 11406;

    /* 2200.跨场景－事件响应 */
    public const short C2S_EVENT_BORN_MONSTER = 2215;
    public const short C2S_EVENT_BORN_ACTOR = 2230;
    public const short C2S_EVENT_DEL_ACTOR = 2231;
    
    public const short S2C_EVENT_BORN_MONSTER = 12215;
    /// <summary>
    /// 22216 is not the plus-10000 partner of any request here: 2215 maps to 12215, and 12215 plus
    /// 10000 would be 22215.
    /// </summary>
    public const short S2C_NOTIFY_EVENT_BORN_MONSTER = 22216;
    public const short S2C_EVENT_BORN_ACTOR_SYN = 12230;
    public const short S2C_EVENT_DEL_ACTOR_SYN = 12231;
    public const short S2C_NPC_TALK = 12109;

    /* 2100.跨场景－传送通知 */
    public const short C2S_MIGRATE_PLAYER = 2111;
    /// <summary>
    /// 2002 lies in the 2000 scene range, beside SkillFubenMessageInfo.C2S_LOGIN_FUBEN 2001, and no
    /// reply code is declared for it.
    /// </summary>
    public const short C2S_TRANSMIT_SCENE = 2002;


    public const short S2C_MIGRATE_PLAYER = 12111;

    /* 4100.充值下单 */
    public const short C2S_PAY_ORDER = 4106;
    public const short C2S_ANZHUOYI_PAY_ORDER = 4108;
    /// <summary>
    /// 1025 sits in the 1000 range that the other classes use for role and skill codes, not in the
    /// 4100 block around it.
    /// </summary>
    public const short C2S_CHECK_RECEIPT = 1025; // 针对 VP Server, 处理苹果支付异常订单
    public const short C2S_PAY_ORDER_EX = 4110;

    public const short S2C_PAY_ORDER = 14106;
    /// <summary>
    /// 11020 is not C2S_PAY_ORDER 4106 plus 10000, so the payment result has to be matched by this
    /// name rather than derived from a request.
    /// </summary>
    public const short S2C_PAY_RESULT = 11020;

    /* 3000.留言 */
    public const short C2S_POST_AUDIO_MESSAGE   = 3090;
    /// <summary>
    /// The reply is 13091, one past 3090 plus 10000.
    /// </summary>
    public const short S2C_GET_AUDIO_MESSAGE    = 13091;
}
