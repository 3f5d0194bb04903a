/*
 * Chat hyperlink in <npc> tags, not shown across servers. Clicking it tracks the NPC whose id is
 * in lFirst.
 */
using UnityEngine;

public class NPCHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<npc>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</npc>";
		}
	}

	public override bool CAN_CROSS_SERVER
	{
		get
		{
			return false;
		}
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		// lFirst is cast to int to form the NPC id.
		Control.npcManager.TrackNPC((int)(hyperlink_data.lFirst), true);
	}

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(CommonText.textColors[10]);
	}
}
