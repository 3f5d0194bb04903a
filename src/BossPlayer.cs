// Boss伤害排行的一行
public class BossPlayer
{
	/// <summary>
	/// A plain row with no logic, so the order of the list comes from whoever fills it.
	/// </summary>
	public short rank;
	public string name;
	public float damage; // 占总伤害的比例
}
