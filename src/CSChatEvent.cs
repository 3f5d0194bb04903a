/*
 * GUI event that keeps a chat string and closes the current GUI on both OK and cancel.
 */
using UnityEngine;

public class CSChatEvent : IGUIEvent
{
	private string content = string.Empty;

	public CSChatEvent(string content)
	{
		this.content = content;
	}

	public void ProcessOK()
	{
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}
