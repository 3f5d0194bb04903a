/// <summary>
/// Holds four public float fields of a shock effect, with no behaviour.
/// </summary>
public class ShockEffect
{
	public float start_point;
	public float valid_time;
	public float shock_rate;
	public float shock_range;
}
