/*
 * Timed activity record with id, type, start time, duration, tips, cost item data and message
 * content. Properties derive a localized name and whether it is running or over.
 */
using UnityEngine;

public class OperationActivity
{
	public int id;

	public byte type;

	public int start_time;

	public int duration_time;

	public string start_tip = string.Empty;

	public string end_tip = string.Empty;

	public string cost_prop_name;

	public int cost_prop_id = -1;

	public byte cost_prop_quality;

	public int[] msg_content_id;

	public string[] msg_content;

	public short[] cost_prop_count;

	/// <summary>
	/// Type 1 and type 2 map to localized names; any other type gives an empty string.
	/// </summary>
	public string name
	{
		get
		{
			switch (this.type)
			{
			case 1:
				return S._("踩楼活动");
			case 2:
				return S._("抢答");
			default:
				return string.Empty;
			}
		}
	}

	public bool IsActing
	{
		get
		{
			long systemSecond = Utils.GetSystemSecond();
			// Running from just after start to the end inclusive. For example, start 1000 with
			// duration 60 is running for seconds 1001 to 1060, and IsEnd is true from 1061.
			return systemSecond > (long)this.start_time && systemSecond <= (long)(this.start_time + this.duration_time);
		}
	}

	public bool IsEnd
	{
		get
		{
			return Utils.GetSystemSecond() > (long)(this.start_time + this.duration_time);
		}
	}
}
