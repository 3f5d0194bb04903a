using UnityEngine;

/// <summary>
/// The client's log. Nothing is written unless EnableLog is on (config "debug_log").
/// </summary>
public static class Debuger
{
	public static bool EnableLog = false;

	public static void Log(object message)
	{
		if (EnableLog)
		{
			Debug.Log(message);
			UnityGuiConsole.Add(message);
		}
	}

	public static void LogWarning(object message)
	{
		if (EnableLog)
		{
			Debug.LogWarning(message);
			UnityGuiConsole.Add(message);
		}
	}

	public static void LogError(object message)
	{
		if (EnableLog)
		{
			Debug.LogError(message);
			UnityGuiConsole.Add(message);
		}
	}
}
