/*
 * Chat hyperlink in <fwq> tags, not shown across servers. It shows a server's name, looked up by
 * the id in lFirst. Unknown ids are drawn red and known ones yellow.
 */
using UnityEngine;

public class ServerHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<fwq>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</fwq>";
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
		if (hyperlink_data.lFirst > 0L)
		{
			// For ids not in the server list, the text becomes a localized unknown-server label
			// and the id is logged.
			ServerInfo serverByID = MessageHandler.serverList.GetServerByID((int)hyperlink_data.lFirst);
			if (serverByID != null)
			{
				hyperlink_data.sSecond = serverByID.name;
				// iThird records whether the lookup succeeded, and TextColor reads it. If lFirst
				// is not positive, iThird keeps its earlier value.
				hyperlink_data.iThird = 1;
			}
			else
			{
				hyperlink_data.iThird = 0;
				hyperlink_data.sSecond = S._("未知服务器");
				Debuger.Log("未找到服务器信息,服务器ID:" + hyperlink_data.lFirst);
			}
		}
	}

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		if (hyperlink_data.iThird == 0)
		{
			return ViewBlock.ColorCode(Color.red);
		}
		return ViewBlock.ColorCode(Color.yellow);
	}
}
