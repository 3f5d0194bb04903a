/*
 * Plain data for ranking boards: each board lists sub-boards with their column names, and RankData
 * holds one role's row. Lists start empty, not null.
 */
using System.Collections.Generic;

public class RankBoard {
    public byte rtype;
    public string name;
    public List<SubRankBoard> sub_rank_boards = new List<SubRankBoard>();
}

public class SubRankBoard {
    public int id;
    public string name;
    public string desc;
    public List<string> col_names = new List<string>();
}

public class RankData {
    public int role_id;
    public string role_name;
    public byte role_camp;
    public byte role_profession;
    public int value;
    public int attach_value;
    public string attach_str;
}
