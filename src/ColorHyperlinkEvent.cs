/*
 * Chat hyperlink in <clr> tags, not shown across servers, whose text color is packed into lFirst.
 */
using UnityEngine;

public class ColorHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<clr>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</clr>";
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
		// lFirst is unpacked as 0xRRGGBBAA. For example, 0xFF000080 gives red 255, green 0, blue 0
		// and alpha 128.
		return ViewBlock.ColorCode(new Color32((byte)((hyperlink_data.lFirst & 4278190080L) >> 24), (byte)((hyperlink_data.lFirst & 16711680L) >> 16), (byte)((hyperlink_data.lFirst & 65280L) >> 8), (byte)(hyperlink_data.lFirst & 255L)));
	}
}
