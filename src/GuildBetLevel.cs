/// <summary>
/// One betting tier: the required role level and the bet value count.
/// </summary>
public class GuildBetLevel
{
	public short role_level_req;

	public int bet_value_count;
}
