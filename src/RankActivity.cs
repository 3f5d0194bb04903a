/*
 * Plain data for one ranking activity; player_rank defaults to -1, collected_reward to 1, and
 * reward starts as an empty list.
 */
using System.Collections.Generic;

public class RankActivity {

    public int id;
    public short type;
    public string name;
    public string desc;
    public string rule;
    public string time;
    public string collectTime;
    public int maxRankDecide;
    public List<RankReward> reward = new List<RankReward>();
    public int player_rank = -1;
    public int collected_reward = 1;
}
