/*
 * Tracks the current time-of-day slot and counts down to the next one from a server snapshot,
 * using Unity's Time.time as the local clock. Start must run first. The properties then derive the
 * remaining time, a progress fraction and a label from that snapshot.
 */
using UnityEngine;
using System.Collections.Generic;
using flatmsg.sharemsg;

public static class TimeManager {
	private static WeatherState.TimeSlot current_time = WeatherState.TimeSlot.Unknow;
	private static WeatherState.TimeSlot next_time = WeatherState.TimeSlot.Unknow;
	public static readonly Dictionary<WeatherState.TimeSlot, string> TimeSlotName = new Dictionary<WeatherState.TimeSlot, string> ()
	{
		{WeatherState.TimeSlot.Unknow, S._("未知")},
		{WeatherState.TimeSlot.DayTime, S._("白天")},
		{WeatherState.TimeSlot.Dusk, S._("黄昏")},
		{WeatherState.TimeSlot.Evening, S._("夜晚")},
	};

    public static Dictionary<WeatherState.TimeSlot, float> TimeSlotSum = new Dictionary<WeatherState.TimeSlot, float>()
    {
        {WeatherState.TimeSlot.Unknow, 7200f},
        {WeatherState.TimeSlot.DayTime, 7200f},
        {WeatherState.TimeSlot.Dusk, 7200f},
        {WeatherState.TimeSlot.Evening, 7200f},
    };
	
	private static float duration = -1;
	
	private static float left_tick = 0;
	private static float start_tick = 0;
	
	public static void Start(FrameUpdateResGameTime msg) {
		current_time = (WeatherState.TimeSlot)msg.Type;
		// Cycles through the type numbers, so Type 3 gives 1 and Type 1 gives 2.
		next_time = (WeatherState.TimeSlot)(msg.Type % 3 + 1);
        duration = TimeSlotSum[current_time];
		left_tick = msg.LeftTime;
		start_tick = Time.time;
	}
	
	public static WeatherState.TimeSlot CurrentTimeSlot{
		get {
			return current_time;
		}
	}
	public static WeatherState.TimeSlot NextTimeSlot{
		get {
			return next_time;
		}
	}
	
	public static float LeftTime{
		get {
			return Mathf.Max(left_tick - (Time.time - start_tick), 0);
		}
	}
	
	public static string LeftTimeInfo {
		get {
			int l_sec = (int)LeftTime;
			int l_hour = l_sec / 3600;
			// Partial minutes round up, so 3725 seconds gives 1 hour and 3 minutes.
			int l_min = l_sec % 3600/60 + (l_sec % 60 > 0?1 :0);

			return string.Format(S._("距离{0}：<color={1}>{2}</color>"),TimeSlotName[next_time],CommonText.strTextColors[1],
			                     l_hour > 0 ? string.Format(S._("{0}时{1}分"),l_hour,l_min) : string.Format(S._("{0}分"),l_min));
		}
	}
	public static float LeftTimePer {
		get {
			// With a duration of 7200 and 1800 seconds left, this gives 0.75.
			return 1-LeftTime/duration;
		}
	}
	
	public static float Duration{
		get {
			return duration;
		}
	}
}
