/*
 * Keeps the latest boss damage ranking from the server in static state and draws it as a panel in
 * the fight GUI. HandleBossRank rebuilds the state from a FrameUpdateResRank response: the list,
 * the player's own rank and damage, the title and the GUI resource. It also stamps the sync time.
 * DrawRank is called during GUI drawing, draws from that state, and calls Clear once no response
 * has arrived for over 60 seconds. Clear resets every field and frees the resource, so DrawRank
 * draws nothing until the next response.
 */
using flatmsg;
using flatmsg.battlemsg;
using UnityEngine;
using System.Collections.Generic;
using System;

public static class BossRank
{
    /// <summary>
    /// Entries in ascending rank order after HandleBossRank sorts them.
    /// </summary>
    public static List<BossPlayer>  rank_list = new List<BossPlayer>();
    /// <summary>
    /// -1 means the local player was not found in the last response; DrawRank then skips the
    /// own-rank line and highlights no row.
    /// </summary>
    public static short self_rank = -1;                                    //自己的排名
    /// <summary>
    /// Damage share as a fraction; DrawRank multiplies it by 100, so 0.1234 shows as 12.34%.
    /// </summary>
    public static float self_damage = -1;                                 //自己的输出
    /// <summary>
    /// Time.time of the last handled response, compared against the 60 second timeout in DrawRank.
    /// </summary>
    public static float last_syn_time = 0;
    public static string rank_title = String.Empty;
    public static GUIResource guiRes = null;
   
    /// <summary>
    /// 处理排名请求
    /// </summary>
    /// <param name="res">应答</param>
    public static void HandleBossRank(FrameUpdateResRank res)
    {
        if (res == null)
        {
            return;
        }
        //initialize
        Clear();
        bool hasSelf = false;
        rank_title = res.RankTitle;
        for (int i = 0, iLen = res.RankLength; i < iLen; ++i)
        {
            var player = res.GetRank(i);

            var new_player = new BossPlayer();
            new_player.rank = player.Rank;
            new_player.name = player.RoleName;
            new_player.damage = player.Output;
            // The local player is matched by name only; if the name appears more than once, only
            // the first entry is kept and later ones are left out of the list entirely.
            if (new_player.name == PlayerManager.player.strName)
            {
                if (hasSelf)
                { 
                    continue;
                }
                self_rank = new_player.rank;
                self_damage = new_player.damage;
                hasSelf = true;
            }
            rank_list.Add(new_player);
        }
        // Orders entries by rank regardless of the order in which they arrived.
        rank_list.Sort(delegate(BossPlayer player1, BossPlayer player2)
        {
            return player1.rank.CompareTo(player2.rank);
        });
        // Clear has just set guiRes to null, so the resource is loaded again on every response.
        if (guiRes == null)
        {
            guiRes = new GUIResource("BossRankGUI");
        }
        last_syn_time = Time.time;
    }

    public static void DrawRank()
    {
        // guiRes is null before the first response and after a timeout Clear, which hides the
        // panel.
        if (guiRes == null)
        {
            return;
        }
        //bg
        Graphics.DrawTextureWithPixBorder(new Rect(Control.fightGUI.leftRects[60].x + Control.fightGUI.taskShiftH, Control.fightGUI.leftRects[60].y, Control.fightGUI.leftRects[60].width, Control.fightGUI.leftRects[60].height), guiRes.images[2], 20);
        // Rects 62 to 67 below are relative to this group; row i is moved down by i times the
        // height of rect 67.
        GUI.BeginGroup(new Rect(Control.fightGUI.leftRects[61].x + Control.fightGUI.taskShiftH, Control.fightGUI.leftRects[61].y, Control.fightGUI.leftRects[61].width, Control.fightGUI.leftRects[61].height));
        GUI.Label(new Rect(Control.fightGUI.leftRects[62].x, Control.fightGUI.leftRects[62].y, Control.fightGUI.leftRects[62].width, Control.fightGUI.leftRects[62].height), rank_title, CommonText.str16middleStyles[19]);
        for (int i = 0; i < rank_list.Count; i++)
        {
            // The player's row is found by rank, so any row sharing self_rank gets the highlight
            // style 1 instead of 19.
            if (rank_list[i].rank == self_rank)
            {
                GUI.Label(new Rect(Control.fightGUI.leftRects[63].x, Control.fightGUI.leftRects[63].y + Control.fightGUI.leftRects[67].height * i, Control.fightGUI.leftRects[63].width, Control.fightGUI.leftRects[63].height), rank_list[i].rank.ToString() + "." + rank_list[i].name, CommonText.str14leftStyles[1]);
                GUI.Label(new Rect(Control.fightGUI.leftRects[64].x, Control.fightGUI.leftRects[64].y + Control.fightGUI.leftRects[67].height * i, Control.fightGUI.leftRects[64].width, Control.fightGUI.leftRects[64].height), (rank_list[i].damage * 100f).ToString("#0.00") + "%", CommonText.str14rightStyles[1]);
            }
            else
            {
                GUI.Label(new Rect(Control.fightGUI.leftRects[63].x, Control.fightGUI.leftRects[63].y + Control.fightGUI.leftRects[67].height * i, Control.fightGUI.leftRects[63].width, Control.fightGUI.leftRects[63].height), rank_list[i].rank.ToString() + "." + rank_list[i].name, CommonText.str14leftStyles[19]);
                GUI.Label(new Rect(Control.fightGUI.leftRects[64].x, Control.fightGUI.leftRects[64].y + Control.fightGUI.leftRects[67].height * i, Control.fightGUI.leftRects[64].width, Control.fightGUI.leftRects[64].height), (rank_list[i].damage * 100f).ToString("#0.00") + "%", CommonText.str14rightStyles[19]);
            }
            

        }
        //paiming
        if (self_rank != -1)
        {
            GUI.Label(new Rect(Control.fightGUI.leftRects[65].x, Control.fightGUI.leftRects[65].y, Control.fightGUI.leftRects[65].width, Control.fightGUI.leftRects[65].height), self_rank.ToString() + "." + PlayerManager.player.strName, CommonText.str14leftStyles[19]);
            GUI.Label(new Rect(Control.fightGUI.leftRects[66].x, Control.fightGUI.leftRects[66].y, Control.fightGUI.leftRects[66].width, Control.fightGUI.leftRects[66].height), (self_damage * 100f).ToString("#0.00") + "%", CommonText.str14rightStyles[19]);
        }
      

        // Clear only resets state and frees the resource here; EndGroup still runs, and the next
        // call returns early because guiRes is then null.
        if (Time.time - last_syn_time > 60)
        {
            Clear();
        }
        GUI.EndGroup();

    }
    public static void Clear()
    {
        // The same reset also runs at the start of HandleBossRank.
        rank_title = String.Empty;
        rank_list.Clear();
        self_rank = -1;
        self_damage = -1;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }

}
