public static class MyButton
{
	/// <summary>
	/// SettingGUI page opened from the helper: the auto-play page in the wild, the game page
	/// elsewhere.
	/// </summary>
	public enum EnumOpenSettingType
	{
		SystemSetting1 = 0,
		SystemSetting = 3,
	}
}
