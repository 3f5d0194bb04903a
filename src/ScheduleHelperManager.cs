/*
 * Loads schedule entries from the ti_richeng_zhushou.dat table into schedulePs, and handles
 * message 4401 with the server to keep per-id counters and time windows. Init reads the table and
 * links each row to the Kaifang record in Control.fightGUI.kfs that has the same id; rows with no
 * match are kept with no link. ActivityNotify sends the request when isReq is true; otherwise it
 * parses the reply and, on success, rebuilds cishu_list and shijian_list before calling
 * UpdateCishu. UpdateCishu turns the remaining counts into Control.fightGUI flags and notification
 * badges, then refreshes its dynamic buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

public class ScheduleHelperManager {
    /// <summary>
    /// Overwritten on each successful reply with the int that follows the status short.
    /// </summary>
    public int sys_time;//系统当前时间
    public List<ScheduleP> schedulePs = new List<ScheduleP>();
    /// <summary>
    /// Rebuilt from scratch on every successful reply, so entries never carry over between replies.
    /// </summary>
    public List<CiShu> cishu_list = new List<CiShu>();
    /// <summary>
    /// Also rebuilt on every successful reply; each entry holds however many windows the server
    /// sent for that id.
    /// </summary>
    public List<ShiJian> shijian_list = new List<ShiJian>();
    public List<EventTimer> timer_list = new List<EventTimer>();

    /// <summary>
    /// One row of the schedule table. awardIconTexs is created with one null slot per award name,
    /// so index i pairs a name with its texture.
    /// </summary>
    public class ScheduleP
    {
        public int id;
        public string name;
        public string des;
        public string iconName;
        public Texture2D iconTex;
        public int xianshiLevel;
        public int kaiqiLevel;
        public string[] awardIconNames;
        public Texture2D[] awardIconTexs;
        /// <summary>
        /// Null when the row's id was not in kfs at the time Init ran.
        /// </summary>
        internal Kaifang kaifangMol;

        public string renwuType;

        public string huodongDate;
        public string startTime;
        public string endTime;
    }

    public ScheduleHelperManager()
    {
    }

    /// <summary>
    /// Clears only schedulePs; the counter and window lists keep their contents.
    /// </summary>
    public void Reset()
    {
        schedulePs.Clear();
    }

    public void Init()
    {
        // If the table cannot be read, nothing is cleared and schedulePs keeps its previous
        // entries.
        FileIO file = Resource.ReadTable("ti_richeng_zhushou.dat", true);
        if (file != null)
        {
            try
            {
                // Cleared inside the try so that a repeated Init replaces the entries instead of
                // appending to them.
                Reset();
                // The row count is a short; zero or a negative value leaves the list empty.
                int size = file.GetShort();
                if (size > 0)
                {
                    for (int i = 0; i < size; ++i)
                    {
                        // Values are read in the table's column order, so reading one out of place
                        // shifts every later field of this row and every later row.
                        int id = file.GetInt();
                        string name = file.GetString();
                        string des = file.GetString();
                        string iconName = file.GetString();
                        int xianshiLevel = file.GetShort();
                        int kaiqiLevel = file.GetShort();
                        // Award names are separated by '|', so "a|b|c" gives three names and three
                        // texture slots. An empty string still gives one empty name, because Split
                        // returns [""].
                        string iconNames = file.GetString();
                        int kaifang_id = file.GetInt();
                        string renwuType = file.GetString();
                        string huodongDate=file.GetString();
                        string startTime=file.GetString();
                        string endTime = file.GetString();

                        Kaifang m;
                        // Both branches build the same entry and differ only in kaifangMol, so
                        // every row is kept whether or not its id is in kfs.
                        if (Control.fightGUI.kfs.TryGetValue(
                            kaifang_id, out m))
                        {
                            ScheduleP p = new ScheduleP();
                            p.id = id;
                            p.name = name;
                            p.des = des;
                            p.iconName = iconName;
                            p.xianshiLevel = xianshiLevel;
                            p.kaiqiLevel = kaiqiLevel;
                            string[] strs = iconNames.Split('|');
                            p.awardIconNames = strs;
                            p.awardIconTexs = new Texture2D[p.awardIconNames.Length];
                            p.renwuType = renwuType;
                            p.huodongDate = huodongDate;
                            p.startTime = startTime;
                            p.endTime = endTime;
                            p.kaifangMol = m;
                            schedulePs.Add(p);
                        }
                        else
                        {
                            ScheduleP p = new ScheduleP();
                            p.id = id;
                            p.name = name;
                            p.des = des;
                            p.iconName = iconName;
                            p.xianshiLevel = xianshiLevel;
                            p.kaiqiLevel = kaiqiLevel;
                            string[] strs = iconNames.Split('|');
                            p.awardIconNames = strs;
                            p.awardIconTexs = new Texture2D[p.awardIconNames.Length];
                            p.renwuType = renwuType;
                            p.huodongDate = huodongDate;
                            p.startTime = startTime;
                            p.endTime = endTime;
                            p.kaifangMol = null;
                            schedulePs.Add(p);
                        }
                        
                    }
                }
            }
            catch (System.Exception e)
            {

            }
            // Runs after the catch, so the file is closed even when a read fails partway through.
            file.Close();
        }
    }

    public class CiShu
    {
        public int id;
        public int shengyu_cishu;
        public int shengyu_goumai_cishu;
    }
    public class ShiJian
    {
        public int id;
        public ShiJianItem[] sji;
    }
    /// <summary>
    /// One window for a ShiJian: a start value and a duration, both read as ints.
    /// </summary>
    public class ShiJianItem
    {
        public int kaishi_shijian;
        public int chixu_shijian;
    }

    /// <summary>
    /// Does two jobs: when isReq is true it sends the request, and when isReq is false it parses
    /// the reply in msg.
    /// </summary>
    public void ActivityNotify(bool isReq, Message msg)
    {
        if (isReq)
        {
           // The request carries no payload beyond its id.
           Message m = new Message((short)4401);
           m.Send();
           m = null;
        }
        else
        {
            // Status 0 means the data follows; -1 and -2 each open a red tip, and any other value
            // is ignored.
            short f = msg.GetShort();
            if (0 == f)
            {
                // The reply continues with a time int, then a count of (id, remaining, remaining
                // purchases) int triples, then a count of windowed ids. The reads must follow this
                // exact order.
                cishu_list.Clear();
                sys_time = msg.GetInt();
                short cishuCount=msg.GetShort();
                for (int i = 0; i < cishuCount; i++)
			    {
			        CiShu c = new CiShu ();
                    c.id = msg.GetInt();
                    c.shengyu_cishu = msg.GetInt();
                    c.shengyu_goumai_cishu = msg.GetInt();
                    cishu_list.Add(c);
			    }
                shijian_list.Clear();
                short shijianCount = msg.GetShort();
                for (int i = 0; i < shijianCount; i++)
                {
                    ShiJian s = new ShiJian();
                    s.id = msg.GetInt();

                    short windowCount = msg.GetShort();
                    // The array is sized from the count the server sent, so a count of 0 gives an
                    // empty array rather than null.
                    s.sji = new ShiJianItem[windowCount];
                    for (int j = 0; j < windowCount; j++)
                    {
                        ShiJianItem sj = new ShiJianItem();
                        sj.kaishi_shijian = msg.GetInt();
                        sj.chixu_shijian = msg.GetInt();
                        s.sji[j] = sj;
                    }
                    shijian_list.Add(s);
                }
                // Runs only after both lists are rebuilt, so the counters it reads come from this
                // reply.
                UpdateCishu();
                UpdateShijian();
            }
            else if (-1 == f)
            {
                //失败提示
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("请求失败。"),
                    Color.red, false));
            }
            else if (-2 == f)
            {
                //服务器错误
                Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("服务器错误。"),
                    Color.red, false));
            }
        }
    }

    /// <summary>
    /// Ids 1 and 2 set booleans: remaining 0 sets false and 1 sets true, while any other value,
    /// such as 2, leaves the flag as it was. Ids 3 and 4 update badge counts; other ids change
    /// nothing.
    /// </summary>
    public void UpdateCishu()
    {
        foreach (CiShu c in cishu_list)
        {
            switch (c.id)
            {
                case 1:
                    if (c.shengyu_cishu == 0)
                    {
                        Control.fightGUI.hasYouhuika = false;
                    }
                    else if (c.shengyu_cishu == 1)
                    {
                        Control.fightGUI.hasYouhuika = true;
                    }
                    break;
                case 2:
                    if (c.shengyu_cishu == 0)
                    {
                        Control.fightGUI.hasTouzika = false;
                    }
                    else if (c.shengyu_cishu == 1)
                    {
                        Control.fightGUI.hasTouzika = true;
                    }
                    break;
                case 3:
                    // kfs must contain 102, because the indexer throws for a missing key. With
                    // kaifang_dengji 20 and a player at level 19, the badge is not touched and
                    // keeps its old number.
                    if (Control.fightGUI.kfs[102].kaifang_dengji <= PlayerManager.player.iLevel)
                    {
                        Control.fightGUI.SetNotifyNum(BtnFunc.yongzheshilian, 0, c.shengyu_cishu);
                    }
                    break;
                case 4:
                    if (Control.fightGUI.kfs[101].kaifang_dengji <= PlayerManager.player.iLevel)
                    {
                        Control.fightGUI.SetNotifyNum(BtnFunc.zuduifuben, 0, c.shengyu_cishu);
                    }
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                default:
                    break;
            }
        }
        // Called once after the loop, even when cishu_list is empty.
        Control.fightGUI.UpdateDynBtns();
    }

    public void UpdateShijian()
    {
    }
}
