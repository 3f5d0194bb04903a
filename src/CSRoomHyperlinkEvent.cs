/*
 * Chat hyperlink for text wrapped in <kfyz> tags. It may be shown across servers and is drawn
 * green.
 */
using UnityEngine;

public class CSRoomHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<kfyz>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</kfyz>";
		}
	}

	public override bool CAN_CROSS_SERVER
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Empty override, so clicking this link does nothing.
	/// </summary>
	public override void OnClick(ChatHyperlink hyperlink_data)
	{
	}

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(Color.green);
	}
}
