/*
 * Chat hyperlink in <coord> tags, not shown across servers. It carries a scene id and a
 * coordinate. OnSetData parses the position and builds a label. OnClick converts the stored x and
 * z back to world space and starts tracking.
 */
using System;
using UnityEngine;

public class SendCoordinateHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD
	{
		get
		{
			return "<coord>";
		}
	}

	public override string TAG_END
	{
		get
		{
			return "</coord>";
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
		// Only a positive scene id in lFirst triggers parsing.
		if (hyperlink_data.lFirst > 0L)
		{
			Vector3 extern_data = Vector3.zero;
			int iSceneId = (int)hyperlink_data.lFirst;
			string sceneName = string.Empty;
			// sSecond is "scene|x|y|z|label". With four parts the label becomes scene(x,z)
			// rounded. For example, "Town|12.6|0|40.2" shows "Town(13,40)". With fewer parts the
			// scene name is empty and the position is zero.
			string[] array = hyperlink_data.sSecond.Split(new char[]{
				'|'
			});
			if (array.Length > 3)
			{
				sceneName = array[0];
				float x;
				float.TryParse(array[1], out x);
				float y;
				float.TryParse(array[2], out y);
				float z;
				float.TryParse(array[3], out z);
				extern_data = new Vector3(x, y, z);
			}
			if (array.Length > 4)
			{
				hyperlink_data.sSecond = array[4];
			}
			else
			{
				// The y value is parsed but left out of the label.
				hyperlink_data.sSecond = string.Format("{0}({1:F0},{2:F0})", sceneName, extern_data.x, extern_data.z);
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
		float worldX;
		float worldZ;
		// Only x and z are converted; the target y is fixed at 0.
		Utils.CoordinateConversionReversion(((Vector3)hyperlink_data.extern_data).x, ((Vector3)hyperlink_data.extern_data).z, out worldX, out worldZ);
		TransmitManager.TrackWildWorld((int)hyperlink_data.lFirst, new Vector3(worldX, 0f, worldZ), null, hyperlink_data.iThird);
	}
}
