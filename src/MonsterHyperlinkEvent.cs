/*
 * Chat hyperlink in <gwu> tags, not shown across servers, colored from the shared text color
 * table.
 */
using UnityEngine;

public class MonsterHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<gwu>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</gwu>";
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
		// iFourth indexes CommonText.textColors directly.
		return ViewBlock.ColorCode(CommonText.textColors[hyperlink_data.iFourth]);
	}
}
