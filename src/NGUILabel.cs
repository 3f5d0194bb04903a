public static class NGUILabel
{
	/// <summary>
	/// Index into the CommonText style arrays.
	/// </summary>
	public enum PerfixAndContentColor
	{
		White = 0,
	}
}
