// 擂台战报
public class BattleLog
{
	/// <summary>
	/// Fields that begin with win describe the winning role and fields that begin with lose
	/// describe the losing one, each with its own count and awards.
	/// </summary>
	public int winRoleID;
	public string winRoleName;
	public byte flag; // 1 角色自己输赢, 2 替身输赢
	public short winWinCount;
	public Awards[] winAwards;
	public int loseRoleID;
	public string loseRoleName;
	public short loseWinCount;
	public Awards[] loseAwards;
	public string strDes;
	public MyTextView textView;
}

// 擂台奖励属性
public class Awards
{
	public byte type; // 属性值类型, 决定显示顺序
	public int count;
}
