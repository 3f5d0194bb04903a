// 战队成员
public class Member
{
	public int id;
	public string name;
	public int zhiye;
	public short dengji;
	public byte duanwei;
	public int winCount;
	public int loseCount;
	public int outPut;

	public Member()
	{
	}

	public Member(int id)
	{
		this.id = id;
	}

	/// <summary>
	/// MemberwiseClone makes a shallow copy. All fields are value types or strings, so the copy
	/// shares nothing that can be changed with the original.
	/// </summary>
	public static Member Clone(Member member)
	{
		return (Member)member.MemberwiseClone();
	}
}

// 竞技倒计时
public class CoolDown
{
	public int frameNum;
	public byte status;
	public int period;
}
