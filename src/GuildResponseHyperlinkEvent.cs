/*
 * Chat hyperlink in <resp> tags, not shown across servers and drawn green. It opens the guild
 * response window when clicked.
 */
using UnityEngine;

public class GuildResponseHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<resp>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</resp>";
		}
	}

	public override bool CAN_CROSS_SERVER
	{
		get
		{
			return false;
		}
	}

	public override void OnSetData(ChatHyperlink hyperlink_data)
	{
		// Replaces the link text with a fixed localized label, whatever the message carried.
		hyperlink_data.sSecond = S._("点击响应");
	}

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(Color.green);
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		// Reuses the guild response GUI if the manager already has one; otherwise it creates a new
		// one.
		IGUI iGUI = Control.guiManager.FindGUI(GUIDef.GUI_GuildResponseGUI);
		if (iGUI == null)
		{
			Control.guiManager.OpenGUI(new GuildResponseGUI());
		}
		else
		{
			Control.guiManager.OpenGUI(iGUI);
		}
	}
}
