/*
 * Chat hyperlink in <junt> tags, not shown across servers, drawn green, with no click or data
 * handling of its own.
 */
using UnityEngine;

public class GuildHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<junt>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</junt>";
		}
	}

	public override bool CAN_CROSS_SERVER
	{
		get
		{
			return false;
		}
	}

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(Color.green);
	}
}
