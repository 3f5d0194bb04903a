/*
 * Defines data holders for tasks, their steps and daily activity rewards, teleport points, VIP
 * permissions and weather settings; only Task and WeatherData carry logic. Task keeps its
 * category, state and camp codes as static fields beside label arrays ordered to match them, and
 * it sorts by fenlei_paixu through both IComparer and IComparable. WeatherData's copy constructor
 * clones the lightmap textures first and then hands the remaining fog, light, sky and cloud values
 * to SetValue.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/*
 *任务
 */

//主线任务分支任务共用此协议 任务分类 type :1主线 2分支 3日常 5阵营 9福利 
public class Task : IComparer<Task>,IComparable<Task>//主线 任务
{
	/// <summary>
	/// These codes are static fields, not const, so they can be reassigned at run time and cannot
	/// serve as switch case labels.
	/// </summary>
	public static byte TYPE_MAIN = 1;
	public static byte TYPE_BRANCH = 2;
	public static byte TYPE_DAILY = 3;
	public static byte TYPE_BUSINESS = 4;
	public static byte TYPE_CAMP = 5;
	public static byte TYPE_ACHIEVEMENT = 6;
	public static byte TYPE_MAIN_BRANCH = 50;	/* TYPE_MAIN + TYPE_BRANCH */
	public static byte TYPE_REWARD = 51;

    /// <summary>
    /// Six labels in the order of TYPE_MAIN 1 to TYPE_ACHIEVEMENT 6, so type t lines up with index
    /// t - 1; for example, TYPE_CAMP 5 lines up with index 4. TYPE_MAIN_BRANCH 50 and TYPE_REWARD
    /// 51 fall outside the array.
    /// </summary>
    public static string[] TYPE_STRING = new string[] {
		S._("【主】"),
		S._("【支】"),
		S._("【常】"),
		S._("【武】"),
        S._("【阵】"),
        S._("【就】")
    };

    /// <summary>
    /// These categories run 2 to 5, while ACHIEVEMENT_TYPE_NAMES and ACHIEVENMENT_TYPE_FINISHICOUNT
    /// have four slots, 0 to 3, in the same order. Value 2 lines up with slot 0 and value 5 with
    /// slot 3.
    /// </summary>
    public static byte TYPE_ACHIEVEMENT_EXPERIENCE = 2;
    public static byte TYPE_ACHIEVEMENT_PROGRESS = 3;
    public static byte TYPE_ACHIEVEMENT_UPGRADE = 4;
    public static byte TYPE_ACHIEVEMENT_INTERACT = 5;

    public static string[] ACHIEVEMENT_TYPE_NAMES = new string[]{
        S._("游戏阅历"),
        S._("冒险历程"),
        S._("战力提升"),
        S._("玩家互动")
    };

    public static int[] ACHIEVENMENT_TYPE_FINISHICOUNT = new int[]{ 0,0,0,0 }; // 分别计数,
	
	//任务状态 task_state : 0无 1可接 2完成 3提交(主线任务，分支任务) 则表示任务结束
	public static byte STATE_NONE = 0;
    public static byte STATE_ACCEPTED = 1;
    public static byte STATE_FINISHED = 2;
    public static byte STATE_SUBMITTED = 3;
    public static byte STATE_FAILED = 4;
    public static byte STATE_CANT_ACCEPT = 5;



    public static short CAMP_ALL = -1;
    public static short CAMP_NONE = 0;
    public static short CAMP_ONE = 1; // 黑暗阵营
    public static short CAMP_TWO = 2; // 光明阵营

    /// <summary>
    /// Three labels indexed by CAMP_NONE 0, CAMP_ONE 1 and CAMP_TWO 2; CAMP_ALL -1 has no entry.
    /// </summary>
    public static string[] CAMP_TYPE_NAMES = new string[] {
        S._("无阵营"),
        S._("黑暗阵营"),
        S._("光明阵营")
    };
	
	public int id;// 任务ID
	public string name;//任务名
	public byte type;// 1主线 2分支 3日常 9福利
	public byte level;// 任务等级 
	public byte chengjiu_type;// 成就分类 1游戏阅历2冒险历程3战力提升4玩家互动
	public byte show_type;// 0:活动 1:主支线 2:日常 3:武馆 4:阵营 5:福利
	public byte state;// 任务状态
	public int fenlei_paixu;// 福利分类的排序 
	public short min_dengji;// 任务最低等级
    public short max_dengji;// 任务最高等级
    public short xuqiu_zhenying;// 需求阵营
	public int xian_shi;// 显示时长
    public short max_count;// 任务最大次数
    public short finish_count;// 任务完成次数
    public string finish_cost;// 完成花费
    public short huo_yue;// 活跃值
    public Reward[] jiangli;// 任务奖励列表
	public TaskEvent[] task_event;// 完成活动组成部分
    public short compete_total_count;// 总杀敌数
    public short compete_cur_count;// 当前杀敌
	public string mini_desc;// 迷你任务描述(倒计时之类
	public string mini_count;// 在90级之前压入登陆包用的迷你数字（活动趴号
    public int xinshou_yindao;// 任务是否触发新手指引
    public bool isTalkTaskEventNow=false;

    // 按福利分类排序比较
    public int Compare(Task t1, Task t2)
    {
        // Orders tasks ascending by fenlei_paixu: with 3 and 7 it returns -1, so the task with 3
        // sorts first. Equal values return 0, and List.Sort does not keep their order. Comparing
        // with > and < instead of subtracting avoids overflow for pairs such as int.MaxValue and
        // -1. Both arguments are dereferenced directly, so they must be non-null.
        if (t1.fenlei_paixu > t2.fenlei_paixu)
            return 1;
        if (t1.fenlei_paixu < t2.fenlei_paixu)
            return -1;
        return 0;
    }

    /// <summary>
    /// Passes this as the first task to Compare, so sorting without a comparer gives the same
    /// fenlei_paixu order as passing any Task as the IComparer.
    /// </summary>
    public int CompareTo(Task b)
    {
        return Compare(this, b);
    }
}

public class TaskDaily // 的每日任务
{
    public short huo_yue;// 活跃值
    /// <summary>
    /// A byte gives eight day bits, index 0 to 7. For example, flag 5 (binary 101) marks days 0 and
    /// 2.
    /// </summary>
    public byte flag;// （位移表示哪天打的卡 如:needServer&(1<<index)
    public Reward[] jiangli;// 任务奖励列表
	public float shiftx;//活动列表用
}

// 任务完成活动
public class TaskEvent 
{
	public static byte STATE_NONE = 0;
    public static byte STATE_ACCEPTED = 1;
    public static byte STATE_FINISHED = 2;

	public short type;
    public byte state;
    public string guide;
    public string desc;
    public string show_desc;

    public Reward[] xuqiu_wupin;

    public string total_count;// 总数
    public Dictionary<string, string> item_names;
    public string cur_count;// 当前总数
    public string mini_count;// 在90级之前压入登陆包用的迷你数字（活动趴号
    public bool isNewGet = true;
}

public class TransmitPoint
{
    public int id;				/* 传送点id */
    public TransmitType type; 	/* 类型 */
    public TransmitForm form;	/* 形态 Server = 0, Transfer = 1,*/
    public int npc;				/* npcid */		
    public int iOpenGUIID;		/* 打开生活窗口的类型 */	
    public string name;			/* 名字 */
    public string desc;			/* 描述 */
    public int level;			/* 开启等级 */
    public int scene_id;		/* 传送到的场景Id */
    public Vector3 position;	/* 传送目标点 */
    public Vector3 born_position;/* 交任务客户端定位角色位置*/
    public Vector3 born_rotation;/* 交任务客户端定位角色朝向*/
} 

public class TransmitTargetLinker
{
    public int id;
    public int target_id;
    public byte cost_type;
    public int cost_count;
    public TransmitPoint target_point;
}

public class MonsterTrack
{
    public int id;
    public int guanqiaId;
    public string monsterName;
    public Vector3 position;
}

public class TwoLevelBtn
{
    public int iFirstLevelID;
    public string strFirstLevelName;
    public Dictionary<int, string> dicSecondLevelBtn;
}

public class VIPPermission
{
    public EnumPermission iEnum;
    public bool isAllow;
    public int iTotalCount;
    public int iLeftCount;
    public float fCD;
    public int iVipLevel;
    public int iPlayerLevel;
    public int iCostMoney;
    public int iMoneyType = 1;
}

[System.Serializable]
public class WeatherData
{
    public WeatherData() { }
    /// <summary>
    /// If sources has lightmaps, each one gets a new Texture2D with the same size and format, made
    /// without mipmaps and as linear, and its pixels come from WeatherState.LerpTexture2D. With
    /// null or empty lightmaps, the copy's array stays null. sources and each of its lightmaps must
    /// be non-null.
    /// </summary>
    public WeatherData(WeatherData sources)
    {
        if (sources.lightmaps != null && sources.lightmaps.Length > 0)
        {
            this.lightmaps = new Texture2D[sources.lightmaps.Length];
            for (int a = 0; a < lightmaps.Length; a++)
            {
                this.lightmaps[a] = new Texture2D(sources.lightmaps[a].width, sources.lightmaps[a].height, sources.lightmaps[a].format, false, true);
                WeatherState.LerpTexture2D(lightmaps[a], lightmaps[a], sources.lightmaps[a], 1);
            }
        }
        SetValue(sources);
    }
    /// <summary>
    /// Copies every setting except lightmaps, so calling this method on an existing object keeps
    /// its own textures. Color and Vector4 are structs, so later changes to sources do not show
    /// through.
    /// </summary>
    public void SetValue(WeatherData sources)
    {
        this.fog_color = sources.fog_color;
        this.linear_fog_start = sources.linear_fog_start;
        this.linear_fog_end = sources.linear_fog_end;
        this.ambient_light = sources.ambient_light;
        this.sky_color = sources.sky_color;
        this.starry_alpha = sources.starry_alpha;
        this.cloud_color = sources.cloud_color;
        this.cloud_speed = sources.cloud_speed;
        this.sky_under_color = sources.sky_under_color;
        this.cloud_under_color = sources.cloud_under_color;
        this.cloud_under_speed = sources.cloud_under_speed;
        this.prospect_color = sources.prospect_color;
    }
    public Texture2D[] lightmaps;
    public Color fog_color = Color.gray;
    public float linear_fog_start = 0;
    public float linear_fog_end = 300;
    public Color ambient_light = Color.gray;
    public Color sky_color = new Color(0.3372549f, 0.5294118f, 0.8392157f, 1f);
    public float starry_alpha = 0.5f;   //星星的透明度
    public Color cloud_color = Color.gray;
    public Vector4 cloud_speed = new Vector4(1, 0, 1, 0);
    public Color sky_under_color = new Color(0.3372549f, 0.5294118f, 0.8392157f, 1);
    public Color cloud_under_color = Color.gray;
    public Vector4 cloud_under_speed = new Vector4(1, 0, 1, 0);
    public Color prospect_color = new Color(0.3372549f, 0.5294118f, 0.8392157f, 1);
}
