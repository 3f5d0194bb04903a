/*
 * Chat hyperlink in <xunl> tags, not shown across servers. It sends the player toward a point in
 * the wild world. OnSetData parses a scene id and position into extern_data and a label. OnClick
 * reads them back to start tracking.
 */
using System;
using UnityEngine;

public class GoForwardHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<xunl>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</xunl>";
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
		// Only a positive scene id in lFirst triggers parsing. Otherwise sSecond and extern_data
		// are left unchanged.
		if (hyperlink_data.lFirst > 0L)
		{
			Vector3 extern_data = Vector3.zero;
			int iSceneId = (int)hyperlink_data.lFirst;
			// sSecond is "x|y|z|label". For example, "10|0|25|Camp" gives (10,0,25) labelled
			// "Camp". With three parts the label is the localized default, and with fewer the
			// position stays zero.
			string[] array = hyperlink_data.sSecond.Split(new char[]{
				'|'
			});
			if (array.Length > 2)
			{
				float x;
				// A part that fails to parse leaves that coordinate at 0.
				float.TryParse(array[0], out x);
				float y;
				float.TryParse(array[1], out y);
				float z;
				float.TryParse(array[2], out z);
				extern_data = new Vector3(x, y, z);
			}
			if (array.Length > 3)
			{
				hyperlink_data.sSecond = array[3];
			}
			else
			{
				hyperlink_data.sSecond = S._("点击前往");
			}
			hyperlink_data.extern_data = extern_data;
		}
	}

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(Color.green);
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		// extern_data is unboxed as a Vector3, so OnSetData must have stored one first.
		TransmitManager.TrackWildWorld((int)hyperlink_data.lFirst, (Vector3)hyperlink_data.extern_data, null, hyperlink_data.iThird);
	}
}
