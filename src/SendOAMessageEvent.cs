/*
 * GUI event holding an id; both OK and cancel just close the current GUI.
 */
using UnityEngine;

public class SendOAMessageEvent : IGUIEvent
{
	private int id = -1;

	public SendOAMessageEvent(int id)
	{
		this.id = id;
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
