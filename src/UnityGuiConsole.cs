/*
 * Add keeps the newest MAX_LINES messages in a static list shared by every instance, and OnGUI
 * draws them under a top-right toggle button, one LINE_HEIGHT row each, showing only the newest
 * rows that fit below the button.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On-screen view of the latest Debuger lines, opened and closed with its corner button.
/// </summary>
public class UnityGuiConsole : MonoBehaviour
{
	private const int MAX_LINES = 30;
	private const float LINE_HEIGHT = 22f;

	private static List<string> lines = new List<string>();

	private bool isShow;
	private GUIStyle style = new GUIStyle();

	public static void Add(object message)
	{
		lines.Add(message == null ? "Null" : message.ToString());
		if (lines.Count > MAX_LINES)
		{
			lines.RemoveAt(0);
		}
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 30), isShow ? "Close" : "Console", style))
		{
			isShow = !isShow;
		}
		if (!isShow)
		{
			return;
		}
		float height = Mathf.Min(lines.Count * LINE_HEIGHT, Screen.height - 30);
		GUI.Box(new Rect(0, 30, Screen.width, height), string.Empty);
		// With 30 lines on a 600-pixel screen, height is 570, which holds 25 whole rows, so
		// drawing starts at index 5.
		int first = lines.Count - (int)(height / LINE_HEIGHT);
		for (int i = first; i < lines.Count; i++)
		{
			GUI.Label(new Rect(4, 30 + (i - first) * LINE_HEIGHT, Screen.width - 8, LINE_HEIGHT), lines[i], style);
		}
	}
}
