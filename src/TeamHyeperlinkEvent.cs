/*
 * Chat hyperlink in <bfzd> tags that may be shown across servers and is drawn green. Clicking it
 * asks to join the team whose id is in lFirst.
 */
using UnityEngine;

public class TeamHyeperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<bfzd>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</bfzd>";
		}
	}

	public override bool CAN_CROSS_SERVER
	{
		get
		{
			return true;
		}
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		// Non-positive ids and the id already in TeamManager.FubenTeam are ignored. A failed
		// CanEnterCrossing check for iThird also stops the join.
		if ((int)hyperlink_data.lFirst > 0)
		{
			if ((int)hyperlink_data.lFirst != TeamManager.FubenTeam.iTeamId)
			{
				if (!FubenManager.CanEnterCrossing(hyperlink_data.iThird, true))
				{
					return;
				}
				TeamManager.HandleJoinTeam(true, hyperlink_data.iThird, (int)hyperlink_data.lFirst, null);
			}
		}
	}

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(Color.green);
	}
}
