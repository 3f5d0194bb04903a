/// <summary>
/// Two camera animation kinds, numbered explicitly as 0 and 1.
/// </summary>
public enum CameraAnimationType
{
	CAT_BASE = 0,
	CAT_ROAM = 1,
}
