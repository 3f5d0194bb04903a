/// <summary>
/// Data for one sound: its asset, start point, valid time and whether it loops.
/// </summary>
public class SoundEffect
{
	public string asset;
	public float start_point;
	public float valid_time;
	public bool is_loop;
}
