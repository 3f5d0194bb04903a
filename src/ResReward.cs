/// <summary>
/// One level's download reward from a server reply; status starts at 2 and is reset from received.
/// </summary>
public class ResReward
{
	public int id;
	public int level;
	public string level_desc;
	public string size_desc;
	public int reward;
	public byte received;
	public int status = 2;
}
