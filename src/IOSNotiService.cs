/*
 * Turns a notification list into scheduled reminders. Action first clears older ones and then
 * parses the info string into NotiData records: entries split by '#', fields by '@' in the order
 * day, hour, minute, text. This matches the '#'-joined lines that DeviceInterface.NotiInfo() reads
 * from its file. Each record then gets a date in the current month and is handed to
 * NotificationMessage.
 */
using System;
using UnityEngine;


public class IOSNotiService
{
    private NotiData[] notiData;
	private string info;
    public IOSNotiService(string info)
    {
        this.info = info;
    }

    public void Action()
    {
        CleanNotification();
        // Split always returns at least one element, so an empty info yields one empty entry, and
        // int.Parse on it throws FormatException.
        string[] str = info.Split('#');
        if (str != null && str.Length > 0)
        {
            notiData = new NotiData[str.Length];
            for (int i = 0; i < str.Length; i++)
            {
                notiData[i] = new NotiData();
                string[] s = str[i].Split('@');
                if (s != null && s.Length > 0)
                {
                    // Each entry needs four '@' fields; with fewer, the indexing throws
                    // IndexOutOfRangeException.
                    notiData[i].day = int.Parse(s[0]);
                    notiData[i].hour = int.Parse(s[1]);
                    notiData[i].minute = int.Parse(s[2]);
                    notiData[i].info = s[3];
                    s = null;
                }
            }
            str = null;
        }
        int year = DateTime.Now.Year;
        int nMonth = DateTime.Now.Month;
        int nDay = DateTime.Now.Day;
        for (int i = 0; i < notiData.Length; i++)
        {
            // day为0是代表每天，其它代表每月
            if (notiData[i].day == 0)
            {
                // A day of 0 uses today's date at the given hour and minute, with the repeat flag
                // set; hour must be 0 to 23 and minute 0 to 59 or the DateTime constructor throws.
                DateTime newDate = new DateTime(year, nMonth, nDay, notiData[i].hour, notiData[i].minute, 0);
                NotificationMessage(notiData[i].info, newDate, true);
            }
            else
            {
                // Any other day is a day of the current month, repeating monthly; a day past the
                // month's end falls on the month's last day.
                DateTime newDate = new DateTime(year, nMonth, Math.Min(notiData[i].day, DateTime.DaysInMonth(year, nMonth)), notiData[i].hour, notiData[i].minute, 0);
                NotificationMessage(notiData[i].info, newDate, false);
            }
        }
    }
    
    /// <summary>
    /// Schedules for today at the given hour, on the hour, and passes on to the DateTime overload.
    /// </summary>
    private void NotificationMessage(string message, int hour, bool isRepeatDay)
    {
        int year = DateTime.Now.Year;
        int nMonth = DateTime.Now.Month;
        int nDay = DateTime.Now.Day;
        DateTime newDate = new DateTime(year, nMonth, nDay, hour, 0, 0);
        NotificationMessage(message, newDate, isRepeatDay);
    }
    
    private void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
    {
    }

    private void CleanNotification()
    {
    }
    
    public class NotiData
    {
        public int day;
        public int hour;
        public int minute;
        public string info;
    }
}
