/*
 * Plain data for top-up and spending events: an event with its reward packs and the top-three
 * images per ranking, one row of a ranking, and one band of ranks with its rewards. A ranking row
 * names its pack by index into its event's packs.
 */
using System.Collections.Generic;

// 充值/消费活动
public class Activity
{
	public int id;
	public string name;
	public int type;
	public string des;
	public string start_time;
	public string end_time;
	public string end_disp_time; // 领奖截止时间
	public Pack[] packs;
	public int continue_days;
	// 排行前三名的图片
	public string image_1_1;
	public string image_1_2;
	public string image_1_3;
	public string image_2_1;
	public string image_2_2;
	public string image_2_3;
	public string image_3_1;
	public string image_3_2;
	public string image_3_3;
}

// 消费/充值排行的一行
public class ConsumeRanking
{
	public int num; // 名次
	public int ingots;
	public string name;
	public int packageIndex; // 对应Activity.packs的下标
}

// 排行活动的一档奖励
public class RankReward
{
	public short min_rank;
	public short max_rank;
	public List<Reward> rewards = new List<Reward>();
}
