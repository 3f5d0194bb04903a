/*
 * Keeps a client-side cache of dungeon chapters, checkpoints and per-checkpoint detail data built
 * from server replies, and answers lookups, unlock checks and sweep checks from that cache. A
 * checkpoint's iAppraisal carries its progress: negative means not open, zero means open but not
 * cleared, and a positive value is the rating earned. HandleInitChapterInfo fills the cache by
 * parsing regional checkpoints, then main checkpoints, then chapters that refer back to
 * checkpoints by id. HandleOpenCheckpoint, ModifyCrossingState and ReduceEnterTime then edit that
 * shared state as the game goes on. InitGUIRects must run before a chapter is first shown, because
 * GetCurrChapterInfo lays out checkpoints from the rects it stores. Most Handle* methods come in
 * pairs: with isReq true they send a request, and with isReq false they parse the reply and update
 * the cache or open a tip.
 */
using System;
using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;

public class FubenManager
{
    /// <summary>
    /// Difficulty labels, indexed by Checkpoint.bdifficulty. The loaders clamp that byte to 0..3,
    /// so the lookup in HandleGetCheckpointData stays inside this array.
    /// </summary>
    public static string[] strDiffcult = new string[4] { S._("普通"), S._("困难"), S._("精英"), S._("极限") };

    /// <summary>
    /// Chapters in the order the server lists them. Each checkpoint stores its position here as
    /// iChapterIndex, so entries must not be reordered or removed one at a time after loading.
    /// </summary>
    public static List<Chapter> allChapters = new List<Chapter>();

    /// <summary>
    /// Index into allChapters of the chapter shown by default. LoadAllChapters sets it,
    /// HandleOpenCheckpoint moves it, and GetCurrChapterInfo falls back to it when asked for an
    /// index out of range.
    /// </summary>
    public static int iSelectedChapterIndex = 0;

    /// <summary>
    /// Highest chapter index that currently holds an open checkpoint. LoadAllChapters sets it, and
    /// HandleOpenCheckpoint raises it or lowers it when progress opens or is rolled back.
    /// </summary>
    public static int iMaxIndex;

    /// <summary>
    /// Every known checkpoint by id, both regional and main. When an id arrives twice, the later
    /// record replaces the earlier one, and chapters only hold the instances present when
    /// LoadAllChapters ran.
    /// </summary>
    private static Dictionary<int, Checkpoint> allCheckpoint = new Dictionary<int, Checkpoint>();

    /// <summary>
    /// Detail data by checkpoint id. It is filled one entry at a time by HandleGetCheckpointData,
    /// so lookups here can miss until that reply has arrived.
    /// </summary>
    private static Dictionary<int, CheckpointData> allCheckpointData = new Dictionary<int, CheckpointData>();

    /// <summary>
    /// Layout rects taken from the GUI resource. The icon rect becomes a local origin, and the
    /// model, rating, name and name-background rects below are stored as offsets from it.
    /// </summary>
    private static Rect iconRect;

    private static Rect modelRect;

    private static Rect[] appRects;

    private static Rect typeRect;

    private static Rect nameRect;

    private static Rect nameBgRect;

    private static Rect linkRect;

    private static Rect appAreaRect;

    private static Rect appExpRect;

    private static Rect storeRect;

    private static Rect needAppRect;

    private static Rect starRect;

    /// <summary>
    /// Stops InitGUIRects from redoing its work, and from subtracting the offsets a second time.
    /// ClearFubenInfo resets it.
    /// </summary>
    private static bool hadInitRects = false;

    /// <summary>
    /// Linear search by chapter id. It returns the empty string when no chapter matches or nothing
    /// is loaded.
    /// </summary>
    public static string GetChapterName(int chapterId)
    {
        if (allChapters != null)
        {
            foreach (Chapter chapterInfo in allChapters)
            {
                if (chapterInfo.iChapterID == chapterId)
                {
                    return chapterInfo.strName;
                }
            }
        }
        return string.Empty;
    }

    public static string GetCheckpointName(int checkpointId)
    {
        if (allCheckpoint != null && allCheckpoint.ContainsKey(checkpointId))
        {
            return allCheckpoint[checkpointId].strName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns -1 while the detail data for this checkpoint has not been fetched yet.
    /// </summary>
    public static int GetCheckpointFighting(int checkpointId)
    {
        if (allCheckpointData != null && allCheckpointData.ContainsKey(checkpointId))
        {
            return allCheckpointData[checkpointId].iFighting;
        }
        return -1;
    }

    /// <summary>
    /// Returns the chapter id written onto the checkpoint by LoadAllChapters. It returns -1 for
    /// unknown ids, and a regional-only checkpoint keeps whatever value it was created with.
    /// </summary>
    public static int GetCheckpointChapter(int checkpointId)
    {
        if (allCheckpoint != null && allCheckpoint.ContainsKey(checkpointId))
        {
            return allCheckpoint[checkpointId].iChapterId;
        }
        return -1;
    }

    /// <summary>
    /// Charges stamina of iSpentTili × time, for example 6 × 2 = 12. It also updates the entry
    /// counters, but only when the checkpoint's detail data is cached.
    /// </summary>
    public static void ReduceEnterTime(int crossingID, int time = 1)
    {
        if (allCheckpointData.ContainsKey(crossingID))
        {
            PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.TiLi, -allCheckpointData[crossingID].iSpentTili * time, 3, "副本消耗体力");
            // A total of -1 means entries are not limited, so the counters are left alone.
            // Otherwise the remaining count is total + bought - entered, for example 5 + 1 - 3 =
            // 3.
            if (allCheckpointData[crossingID].iTotalEnterTime != -1)
            {
                allCheckpointData[crossingID].iHadEnterTime += time;
                allCheckpointData[crossingID].iSurpTime = allCheckpointData[crossingID].iTotalEnterTime + allCheckpointData[crossingID].iHadBuyTime - allCheckpointData[crossingID].iHadEnterTime;
            }
        }
    }

    /// <summary>
    /// Adds one to the bought count and lets CheckpointData.ModifyEnterTime recompute what remains.
    /// It does nothing if the detail data is not cached.
    /// </summary>
    public static void ModifyEnterTime(int crossing, int surTime, int surBuyTime)
    {
        if (allCheckpointData.ContainsKey(crossing))
        {
            allCheckpointData[crossing].iHadBuyTime++;
            allCheckpointData[crossing].ModifyEnterTime();
        }
    }

    /// <summary>
    /// The rating only ever rises here: a lower or equal app leaves the checkpoint as it is.
    /// </summary>
    public static void ModifyCrossingState(int crossingID, byte app)
    {
        if (allCheckpoint != null && allCheckpoint.ContainsKey(crossingID))
        {
            Checkpoint checkpoint = allCheckpoint[crossingID];
            if (checkpoint.iAppraisal < app)
            {
                checkpoint.iAppraisal = app;
                // A higher rating can lift the chapter's total past an award threshold, so the
                // totals and award flags are recomputed before the team view is told.
                ModifyChapterAppAward(checkpoint.iChapterIndex);
                TeamFubenGUI.ModifyCrossingState(crossingID, (byte)checkpoint.iAppraisal);
                // Clearing a main checkpoint opens its linked regional checkpoints. Only those
                // still locked (negative) move to 0, so ratings they already earned are kept.
                if (checkpoint.iAppraisal > 0 && checkpoint.regional != null)
                {
                    for (int i = 0; i < checkpoint.regional.Count; i++)
                    {
                        if (allCheckpoint.ContainsKey(checkpoint.regional[i]) && allCheckpoint[checkpoint.regional[i]].iAppraisal < 0)
                        {
                            allCheckpoint[checkpoint.regional[i]].iAppraisal = 0;
                        }
                    }
                }
            }
        }
        // The cached detail copy is raised on its own, so an open info panel shows the new rating
        // even when the checkpoint itself is not in allCheckpoint.
        if (allCheckpointData != null && allCheckpointData.ContainsKey(crossingID) && allCheckpointData[crossingID].iAppraisal < app)
        {
            allCheckpointData[crossingID].iAppraisal = app;
        }
    }

    /// <summary>
    /// Reads fixed slots of guiRes.rects. A null resource, or a second call before ClearFubenInfo,
    /// does nothing.
    /// </summary>
    public static void InitGUIRects(GUIResource guiRes)
    {
        if (!(guiRes == null) && !hadInitRects)
        {
            iconRect = guiRes.rects[1];
            modelRect = guiRes.rects[44];
            // Offsets are taken while iconRect still holds its absolute position. For example, an
            // icon at (100,50) and a model at (130,60) give a model offset of (30,10).
            modelRect.x -= iconRect.x;
            modelRect.y -= iconRect.y;
            appRects = new Rect[3];
            appRects[0] = guiRes.rects[4];
            appRects[0].x -= iconRect.x;
            appRects[0].y -= iconRect.y;
            appRects[1] = guiRes.rects[5];
            appRects[1].x -= iconRect.x;
            appRects[1].y -= iconRect.y;
            appRects[2] = guiRes.rects[6];
            appRects[2].x -= iconRect.x;
            appRects[2].y -= iconRect.y;
            // typeRect keeps the icon's size but is placed at the local origin.
            typeRect = guiRes.rects[1];
            typeRect.x = 0f;
            typeRect.y = 0f;
            nameRect = guiRes.rects[3];
            nameRect.x = guiRes.rects[3].x - iconRect.x;
            nameRect.y -= iconRect.y;
            nameBgRect = guiRes.rects[26];
            nameBgRect.x -= iconRect.x;
            nameBgRect.y -= iconRect.y;
            // iconRect is moved to the origin only after every offset above has been computed.
            // Doing this earlier would leave those rects in absolute coordinates.
            iconRect.x = 0f;
            iconRect.y = 0f;
            // The rects below stay in absolute screen coordinates, with no offset applied.
            linkRect = guiRes.rects[15];
            appAreaRect = guiRes.rects[34];
            storeRect = guiRes.rects[27];
            starRect = guiRes.rects[25];
            needAppRect = guiRes.rects[24];
            appExpRect = guiRes.rects[21];
            hadInitRects = true;
        }
    }

    /// <summary>
    /// With free false, loads a 60×60 icon for each subchapter of each chapter. With free true,
    /// releases icons by the same names. Chapters that have no subchapters are skipped.
    /// </summary>
    public static void LoadChapterIcon(bool free = false)
    {
        if (allChapters == null || allChapters.Count < 1)
        {
            return;
        }
        if (!free)
        {
            for (int i = 0; i < allChapters.Count; i++)
            {
                if (allChapters[i].subChapters == null || allChapters[i].subChapters.Length < 1)
                {
                    continue;
                }
                for (int j = 0; j < allChapters[i].subChapters.Length; j++)
                {
                    allChapters[i].subChapters[j].tex = Resource.GetIcon(allChapters[i].subChapters[j].strIcon, 60, 60, false, false);
                }
            }
        }
        else
        {
            for (int k = 0; k < allChapters.Count; k++)
            {
                if (allChapters[k].subChapters == null || allChapters[k].subChapters.Length < 1)
                {
                    continue;
                }
                for (int l = 0; l < allChapters[k].subChapters.Length; l++)
                {
                    Resource.FreeIcon(allChapters[k].subChapters[l].strIcon);
                }
            }
        }
    }

    /// <summary>
    /// Returns null when no chapters are loaded, after asking the server for them. Callers have to
    /// ask again once HandleInitChapterInfo has filled the list.
    /// </summary>
    public static Chapter GetCurrChapterInfo(Chapter lastChapter, int chapterIndex)
    {
        if (allChapters.Count <= 0)
        {
            HandleInitChapterInfo(true, null);
            return null;
        }
        Chapter chapter = null;
        // A valid index also becomes the new selection. An out-of-range index, such as -1, shows
        // the chapter already selected instead.
        if (chapterIndex >= 0 && chapterIndex < allChapters.Count)
        {
            chapter = allChapters[chapterIndex];
            iSelectedChapterIndex = chapterIndex;
        }
        else
        {
            chapter = allChapters[iSelectedChapterIndex];
        }
        // Frees the previous chapter's monster models before the new chapter's models are loaded.
        if (lastChapter != null)
        {
            LoadChapterMonsterModel(lastChapter.subChapters, true);
        }
        // Computes the checkpoint layout on the first visit only, using the rects stored by
        // InitGUIRects.
        LoadChapterResource(chapter);
        if (chapter != null)
        {
            LoadChapterMonsterModel(chapter.subChapters);
        }
        return chapter;
    }

    /// <summary>
    /// Passes the model to the checkpoint. It is ignored for unknown ids.
    /// </summary>
    public static void SetCheckpointModel(int check_point, GameObject model)
    {
        if (allCheckpoint.ContainsKey(check_point))
        {
            allCheckpoint[check_point].SetModel(model);
        }
    }

    /// <summary>
    /// Frees or loads each checkpoint's monster model, depending on free. Subchapters that have a
    /// null or empty checkpoint list are skipped.
    /// </summary>
    public static void LoadChapterMonsterModel(SubChapter[] subChapters, bool free = false)
    {
        if (subChapters == null || subChapters.Length < 1)
        {
            return;
        }
        if (free)
        {
            for (int i = 0; i < subChapters.Length; i++)
            {
                if (subChapters[i].checkpoints != null && subChapters[i].checkpoints.Count >= 1)
                {
                    for (int k = 0; k < subChapters[i].checkpoints.Count; k++)
                    {
                        subChapters[i].checkpoints[k].FreeMonsterModel();
                    }
                }
            }
            return;
        }
        for (int j = 0; j < subChapters.Length; j++)
        {
            if (subChapters[j].checkpoints == null || subChapters[j].checkpoints.Count < 1)
            {
                continue;
            }
            for (int l = 0; l < subChapters[j].checkpoints.Count; l++)
            {
                subChapters[j].checkpoints[l].LoadMonsterModel();
            }
        }
    }

    /// <summary>
    /// Gives each checkpoint its draw rects from the shared static rects, then places the chapter's
    /// rating bar. hadComputeRect keeps this to one run per Chapter object, so rects changed later
    /// are not applied to chapters already laid out.
    /// </summary>
    private static void LoadChapterResource(Chapter chapter)
    {
        if (chapter == null)
        {
            return;
        }
        if (!chapter.hadComputeRect)
        {
            if (chapter.subChapters != null)
            {
                for (int i = 0; i < chapter.subChapters.Length; i++)
                {
                    foreach (Checkpoint checkpoint in chapter.subChapters[i].checkpoints)
                    {
                        checkpoint.ComputeRect(iconRect, modelRect, typeRect, nameRect, nameBgRect, appRects, linkRect);
                    }
                }
            }
            chapter.ModifyAppRect(appExpRect);
            chapter.hadComputeRect = true;
        }
    }

    /// <summary>
    /// Recomputes a chapter's current rating from its main checkpoints only, counting a negative
    /// rating as 0. For example, ratings 3, 2, -1 and 0 give 5.
    /// </summary>
    private static void ModifyChapterAppAward(int index)
    {
        if (allChapters != null && index >= 0 && index < allChapters.Count)
        {
            Chapter chapter = allChapters[index];
            if (!(chapter == null) && chapter.subChapters != null && chapter.subChapters.Length >= 1)
            {
                chapter.iCurrApp = 0;
                for (int i = 0; i < chapter.subChapters.Length; i++)
                {
                    foreach (Checkpoint checkpoint in chapter.subChapters[i].checkpoints)
                    {
                        if (checkpoint.isMain)
                        {
                            chapter.iCurrApp += ((checkpoint.iAppraisal > 0) ? checkpoint.iAppraisal : 0);
                        }
                    }
                }
                if (chapter.appAwards != null)
                {
                    // Awards move to gettable once iNeedApp <= iCurrApp. An award already gettable
                    // is never set back to false here.
                    for (int j = 0; j < chapter.appAwards.Length; j++)
                    {
                        if (!chapter.appAwards[j].canGet)
                        {
                            chapter.appAwards[j].canGet = chapter.appAwards[j].iNeedApp <= chapter.iCurrApp;
                        }
                    }
                }
                chapter.ModifyAppRect(appExpRect);
            }
        }
    }

    /// <summary>
    /// Empties all three caches and resets the indexes and the rect flag, so the next chapter load
    /// and InitGUIRects start fresh. Chapters are only appended by LoadAllChapters, so this is what
    /// empties the list before a reload.
    /// </summary>
    public static void ClearFubenInfo()
    {
        allChapters.Clear();
        allCheckpoint.Clear();
        allCheckpointData.Clear();
        hadInitRects = false;
        iMaxIndex = 0;
        iSelectedChapterIndex = 0;
        TeamFubenGUI.ClearTeamZoneInfo();
    }

    public static bool CanEnterCrossing(int crossing, bool showWrongTip)
    {
        // Entering is refused unless the current scene type is EScene or EWild, that is, unless
        // the player is outside any instance.
        if (SceneManager.sceneCore.eSceneType != ESceneType.EScene && SceneManager.sceneCore.eSceneType != ESceneType.EWild)
        {
            if (showWrongTip)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先离开当前副本再进行操作!")));
            }
            return false;
        }
        // A known checkpoint can be entered unless it is locked (rating below 0).
        if (allCheckpoint.ContainsKey(crossing))
        {
            Checkpoint checkpoint = allCheckpoint[crossing];
            if (checkpoint != null && checkpoint.iAppraisal < 0)
            {
                if (showWrongTip)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该关卡还未开启!")));
                }
                return false;
            }
            return true;
        }
        // Ids not in allCheckpoint are passed to the tower view and then to the team view, which
        // may show their own tips. The method returns true for such ids whatever those calls
        // return.
        if (TowerGUI.CanEnterCrossing(crossing, showWrongTip))
        {
            return true;
        }
        if (TeamFubenGUI.CanEnterCrossing(crossing, showWrongTip))
        {
            return true;
        }
        return true;
    }

    /// <summary>
    /// Stamina cost from cached detail data. It is 0 when the data has not been fetched.
    /// </summary>
    public static int CrossingSpentTili(int crossing)
    {
        if (allCheckpointData.ContainsKey(crossing))
        {
            return allCheckpointData[crossing].iSpentTili;
        }
        return 0;
    }

    /// <summary>
    /// Open means a rating of 0 or more. Unknown ids count as not open.
    /// </summary>
    public static bool IsCrossingOpen(int crossing)
    {
        if (allCheckpoint.ContainsKey(crossing))
        {
            return allCheckpoint[crossing].iAppraisal >= 0;
        }
        return false;
    }

    /// <summary>
    /// Finished means a rating above 0.
    /// </summary>
    public static bool IsCrossingFinish(int crossing)
    {
        if (allCheckpoint.ContainsKey(crossing))
        {
            return allCheckpoint[crossing].iAppraisal > 0;
        }
        return false;
    }

    /// <summary>
    /// On a cache hit, the remaining entries are recomputed before the data is returned. On a miss,
    /// a request is sent and null comes back; the reply later arrives through
    /// HandleGetCheckpointData, which passes it to an open FubenInfoGUI.
    /// </summary>
    public static CheckpointData GetCheckpoint(int id)
    {
        if (allCheckpointData.ContainsKey(id))
        {
            allCheckpointData[id].ModifyEnterTime();
            return allCheckpointData[id];
        }
        HandleGetCheckpointData(true, id, null);
        return null;
    }

    /// <summary>
    /// Returns 0 for unknown ids, which cannot be told apart from an open checkpoint that is not
    /// cleared.
    /// </summary>
    public static int GetCrossingApp(int crossing)
    {
        if (allCheckpoint.ContainsKey(crossing))
        {
            return allCheckpoint[crossing].iAppraisal;
        }
        return 0;
    }

    /// <summary>
    /// Sets state to 2 while the bound checkpoint is not cleared (rating 0 or less) and to 0 once
    /// it is. It also builds the text naming that checkpoint. Unknown bound ids leave cro
    /// unchanged.
    /// </summary>
    public static void CheckTeamFubenState(ref CheckpointData cro)
    {
        if (allCheckpoint.ContainsKey(cro.iBlindFuben))
        {
            cro.state = (byte)((allCheckpoint[cro.iBlindFuben].iAppraisal <= 0) ? 2 : 0);
            cro.strOpen = string.Format(S._("通关<color=yellow>{0}</color>开启"), allCheckpoint[cro.iBlindFuben].strName);
        }
    }

    /// <summary>
    /// Sweeping is allowed by default when the bound checkpoint is unknown. Otherwise the rating
    /// must reach guangqia_score; for example, rating 2 against a score of 3 blocks the sweep and
    /// sets the tip text.
    /// </summary>
    public static void CheckCanTrialCanSweep(ref TaskData td)
    {
        td.CanSweep = true;
        if (allCheckpoint.ContainsKey(td.banding_guangqia))
        {
            td.CanSweep = allCheckpoint[td.banding_guangqia].iAppraisal >= td.guangqia_score;
            if (!td.CanSweep)
            {
                td.strSweepTips = string.Format(S._("主线副本[{0}]未达{1}星,无法扫荡"), allCheckpoint[td.banding_guangqia].strName, td.guangqia_score);
            }
        }
    }

    /// <summary>
    /// Finds the chapter by id and sums its ratings. It returns 0 when no chapter matches.
    /// </summary>
    private static int GetChapterApp(int id)
    {
        foreach (Chapter chapterInfo in allChapters)
        {
            if (!(chapterInfo == null) && chapterInfo.iChapterID == id)
            {
                return GetChapterApp(chapterInfo);
            }
        }
        return 0;
    }

    /// <summary>
    /// Unlike ModifyChapterAppAward, this sum counts every checkpoint with a positive rating,
    /// regional ones included.
    /// </summary>
    private static int GetChapterApp(Chapter ch)
    {
        if (ch == null || ch.subChapters == null)
        {
            return 0;
        }
        int total = 0;
        for (int i = 0; i < ch.subChapters.Length; i++)
        {
            foreach (Checkpoint checkpoint in ch.subChapters[i].checkpoints)
            {
                if (checkpoint != null && checkpoint.iAppraisal > 0)
                {
                    total += checkpoint.iAppraisal;
                }
            }
        }
        return total;
    }

    /// <summary>
    /// Opens the chapter chooser at the list position of the first chapter with this id. Unknown
    /// ids open nothing.
    /// </summary>
    public static void OpenChapterGUI(int chapter)
    {
        if (allChapters == null)
        {
            return;
        }
        for (int i = 0; i < allChapters.Count; i++)
        {
            if (allChapters[i].iChapterID == chapter)
            {
                Control.guiManager.OpenGUI(ChooseFubenGUI.Instance(i));
                break;
            }
        }
    }

    /// <summary>
    /// For an open checkpoint, first shows the chooser at its chapter and subchapter, then opens
    /// its info panel. Locked or unknown checkpoints only get a tip.
    /// </summary>
    public static void OpenCrossingGUI(int crossing)
    {
        bool flag = false;
        if (allCheckpoint != null && allCheckpoint.ContainsKey(crossing) && allCheckpoint[crossing] != null && allCheckpoint[crossing].iAppraisal >= 0)
        {
            flag = true;
            Control.guiManager.OpenGUI(ChooseFubenGUI.Instance(allCheckpoint[crossing].iChapterIndex, allCheckpoint[crossing].iSubChapterIndex));
        }
        if (flag)
        {
            Control.guiManager.OpenGUI(FubenInfoGUI.Instance(crossing));
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("目标关卡未开启"), CommonText.textColors[7]));
        }
    }

    private void FreeAllIcons()
    {
    }

    /// <summary>
    /// Reply layout: a short result, where nonzero stops processing, then an int checkpoint id and
    /// a byte state. Ids that are not cached are passed straight to the tower view.
    /// </summary>
    public static void HandleOpenCheckpoint(Message reMsg)
    {
        if (reMsg == null)
        {
            return;
        }
        if (reMsg.GetShort() != 0)
        {
            return;
        }
        int crossingId = reMsg.GetInt();
        byte state = reMsg.GetByte();
        if (!allCheckpoint.ContainsKey(crossingId))
        {
            TowerGUI.ChangeCrossingState(crossingId, state == 1);
            return;
        }
        Checkpoint checkpoint = allCheckpoint[crossingId];
        Chapter chapter = allChapters[checkpoint.iChapterIndex];
        SubChapter[] subChapters = chapter.subChapters;
        // State 0 rolls progress back: every later chapter, every later subchapter of this
        // chapter, and the rest of this subchapter from this checkpoint's index onward are all set
        // to locked (-1).
        if (state == 0)
        {
            checkpoint.iAppraisal = 0;
            for (int c = checkpoint.iChapterIndex + 1; c < allChapters.Count; c++)
            {
                if (allChapters[c].subChapters == null)
                {
                    continue;
                }
                allChapters[c].iMaxSubIndex = 0;
                for (int s = 0; s < allChapters[c].subChapters.Length; s++)
                {
                    List<Checkpoint> checkpoints = allChapters[c].subChapters[s].checkpoints;
                    foreach (Checkpoint item in checkpoints)
                    {
                        item.iAppraisal = -1;
                    }
                }
            }
            for (int s = checkpoint.iSubChapterIndex + 1; s < subChapters.Length; s++)
            {
                for (int k = 0; k < subChapters[s].checkpoints.Count; k++)
                {
                    subChapters[s].checkpoints[k].iAppraisal = -1;
                }
            }
            for (int k = checkpoint.iIndex; k < subChapters[checkpoint.iSubChapterIndex].checkpoints.Count; k++)
            {
                subChapters[checkpoint.iSubChapterIndex].checkpoints[k].iAppraisal = -1;
            }
            // If the rollback starts at the first checkpoint of the chapter's furthest subchapter,
            // the furthest subchapter moves back one, but not below 0.
            if (chapter.iMaxSubIndex == checkpoint.iSubChapterIndex && checkpoint.iIndex == 0)
            {
                chapter.iMaxSubIndex--;
                if (chapter.iMaxSubIndex < 0)
                {
                    chapter.iMaxSubIndex = 0;
                }
            }
            // The selected chapter and the furthest chapter are both pulled back so that neither
            // points past the rolled-back chapter.
            if (iSelectedChapterIndex > checkpoint.iChapterIndex)
            {
                iSelectedChapterIndex = checkpoint.iChapterIndex;
            }
            if (iMaxIndex > checkpoint.iChapterIndex)
            {
                iMaxIndex = checkpoint.iChapterIndex;
            }
        }
        else
        {
            // Any nonzero state opens the checkpoint. A locked checkpoint becomes 0, and the
            // chapter index, subchapter index and checkpoint index maxima are raised to reach it.
            if (checkpoint.iAppraisal < 0)
            {
                checkpoint.iAppraisal = 0;
                if (iMaxIndex < checkpoint.iChapterIndex)
                {
                    iMaxIndex = checkpoint.iChapterIndex;
                }
                if (iSelectedChapterIndex < checkpoint.iChapterIndex)
                {
                    iSelectedChapterIndex = checkpoint.iChapterIndex;
                }
                if (chapter.iMaxSubIndex < checkpoint.iSubChapterIndex)
                {
                    chapter.iMaxSubIndex = checkpoint.iSubChapterIndex;
                }
                if (subChapters[checkpoint.iSubChapterIndex].iMaxIndex < checkpoint.iIndex)
                {
                    subChapters[checkpoint.iSubChapterIndex].iMaxIndex = checkpoint.iIndex;
                }
            }
            // Earlier chapters count as complete: each checkpoint at 0 or below gets rating 1, and
            // iMaxSubIndex is raised to the highest subchapter iIndex found.
            for (int c = 0; c < checkpoint.iChapterIndex; c++)
            {
                if (allChapters[c].subChapters == null)
                {
                    continue;
                }
                for (int s = 0; s < allChapters[c].subChapters.Length; s++)
                {
                    if (allChapters[c].iMaxSubIndex < allChapters[c].subChapters[s].iIndex)
                    {
                        allChapters[c].iMaxSubIndex = allChapters[c].subChapters[s].iIndex;
                    }
                    List<Checkpoint> checkpoints = allChapters[c].subChapters[s].checkpoints;
                    foreach (Checkpoint item in checkpoints)
                    {
                        if (item.iAppraisal <= 0)
                        {
                            item.iAppraisal = 1;
                        }
                    }
                }
            }
            // In earlier subchapters of this chapter, and before this checkpoint in its own
            // subchapter, only locked checkpoints move to 1. A 0 stays 0 here, unlike in earlier
            // chapters.
            for (int s = 0; s < checkpoint.iSubChapterIndex; s++)
            {
                for (int k = 0; k < subChapters[s].checkpoints.Count; k++)
                {
                    if (subChapters[s].checkpoints[k].iAppraisal < 0)
                    {
                        subChapters[s].checkpoints[k].iAppraisal = 1;
                    }
                }
            }
            for (int k = 0; k < checkpoint.iIndex; k++)
            {
                if (subChapters[checkpoint.iSubChapterIndex].checkpoints[k].iAppraisal < 0)
                {
                    subChapters[checkpoint.iSubChapterIndex].checkpoints[k].iAppraisal = 1;
                }
            }
        }
        // The tower view is told "open" only for state 1, so other nonzero states open the
        // checkpoint here but not there.
        TowerGUI.ChangeCrossingState(crossingId, state == 1);
    }

    /// <summary>
    /// The request carries no payload. On a reply with result 0, TeamFubenGUI parses the rest of
    /// the message, and an open team window is refreshed.
    /// </summary>
    public static void HandleInitTeamzoneInfo(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(2016);
            message.Send();
            message = null;
            Debuger.Log("获取所有组队副本数据");
            return;
        }
        short result = reMsg.GetShort();
        Debuger.Log("获取所有组队副本数据 result = " + result);
        if (result != 0)
        {
            return;
        }
        TeamFubenGUI.InitTeamZoneInfo(reMsg);
        TeamFubenGUI teamFubenGUI = (TeamFubenGUI)Control.guiManager.FindGUI(GUIDef.GUI_TeamFubenGUI);
        if (teamFubenGUI != null)
        {
            teamFubenGUI.InitInfo(true);
        }
    }

    /// <summary>
    /// The request carries no payload. The reply sections are read in a fixed order, and
    /// LoadAllChapters resolves checkpoint ids through allCheckpoint, so both checkpoint sections
    /// must be parsed first.
    /// </summary>
    public static void HandleInitChapterInfo(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(2013);
            message.Send();
            message = null;
            Debuger.Log("获取所有篇章数据");
            return;
        }
        short result = reMsg.GetShort();
        Debuger.Log("获取所有篇章数据 result = " + result);
        if (result != 0)
        {
            return;
        }
        LoadRegionalCheckpoint(reMsg);
        LoadMainCheckpoint(reMsg);
        LoadAllChapters(reMsg);
        // An open chooser is told the data is ready, so it can leave its empty state.
        ChooseFubenGUI chooseFubenGUI = (ChooseFubenGUI)Control.guiManager.FindGUI(GUIDef.GUI_ChooseFubenGUI);
        if (chooseFubenGUI != null)
        {
            chooseFubenGUI.FinishLoadAllChapterData();
        }
    }

    /// <summary>
    /// Sends the chapter id and the rating threshold of the award being claimed.
    /// </summary>
    public static void HandleGetChapterAward(bool isReq, int chapter, short star, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(2412);
            message.PutInt(chapter);
            message.PutShort(star);
            message.Send();
            message = null;
            Debuger.Log("获取篇章奖励");
            return;
        }
        short result = reMsg.GetShort();
        Debuger.Log("获取篇章奖励 result = " + result);
        string content = string.Empty;
        switch (result)
        {
            case 0:
                {
                    // The reply repeats the chapter and threshold, then a count of (byte type, int
                    // value) pairs, each added to the player's economy.
                    chapter = reMsg.GetInt();
                    star = reMsg.GetShort();
                    short count = reMsg.GetShort();
                    for (int i = 0; i < count; i++)
                    {
                        byte valueType = reMsg.GetByte();
                        int value = reMsg.GetInt();
                        // Types beyond the known enum list are skipped. Their bytes have already
                        // been read, so the message stays aligned.
                        if (valueType >= EnumManager.strEnumEconomicValue.Count)
                        {
                            continue;
                        }
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)valueType, value, 3, "副本篇章奖励");
                    }
                    if (allChapters != null)
                    {
                        foreach (Chapter chapterInfo in allChapters)
                        {
                            if (chapterInfo.iChapterID == chapter)
                            {
                                if (chapterInfo.appAwards != null)
                                {
                                    for (int j = 0; j < chapterInfo.appAwards.Length; j++)
                                    {
                                        // Marks as taken the first award whose threshold equals
                                        // the star value in the reply. Other awards keep their
                                        // flags.
                                        if (chapterInfo.appAwards[j].iNeedApp == star)
                                        {
                                            chapterInfo.appAwards[j].hadGet = true;
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    break;
                }
            case -1:
                content = S._("获取篇章奖励失败（错误代码:-1）");
                break;
            case -2:
                content = S._("获取篇章奖励服务器错误（错误代码:-2）");
                break;
            case -3:
                content = S._("已领取过该奖励");
                break;
            case -4:
                content = S._("该奖励暂不可领取");
                break;
            case -5:
                content = S._("背包已满");
                break;
        }
        if (content != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, content));
        }
    }

    /// <summary>
    /// Each record is read in wire order: name, id, icon, a string that is read and not used,
    /// difficulty, draw positions, monster model and its position, and rating. The unused read has
    /// to stay, or every later field would shift.
    /// </summary>
    private static void LoadRegionalCheckpoint(Message reMsg)
    {
        short count = reMsg.GetShort();
        for (int i = 0; i < count; i++)
        {
            Checkpoint checkpoint = new Checkpoint();
            checkpoint.strName = reMsg.GetString();
            checkpoint.iCheckpointId = reMsg.GetInt();
            checkpoint.strIcon = reMsg.GetString();
            reMsg.GetString();
            if (checkpoint.strIcon == string.Empty)
            {
                // An empty icon name is replaced with a fallback name, so icon loading always has
                // a name to use.
                checkpoint.strIcon = "_icon";
            }
            checkpoint.bdifficulty = reMsg.GetByte();
            // Out-of-range difficulty bytes are clamped, for example 7 becomes 3, so the label
            // lookup cannot go past strDiffcult.
            checkpoint.bdifficulty = (byte)Mathf.Clamp(checkpoint.bdifficulty, 0, strDiffcult.Length - 1);
            checkpoint.InitDrawPos(reMsg.GetString().Split('|'));
            checkpoint.strMonsterModel = reMsg.GetString();
            checkpoint.InitMonsterModelPos(reMsg.GetString());
            checkpoint.iAppraisal = reMsg.GetInt();
            // Regional checkpoints have no linked list of their own and are flagged through
            // Regional.
            checkpoint.regional = null;
            checkpoint.Regional = true;
            if (!allCheckpoint.ContainsKey(checkpoint.iCheckpointId))
            {
                allCheckpoint.Add(checkpoint.iCheckpointId, checkpoint);
            }
            else
            {
                allCheckpoint[checkpoint.iCheckpointId] = checkpoint;
            }
        }
    }

    /// <summary>
    /// Reads the same layout as LoadRegionalCheckpoint, plus a trailing '|'-separated list of
    /// linked regional checkpoint ids, and marks each record as main.
    /// </summary>
    private static void LoadMainCheckpoint(Message reMsg)
    {
        short count = reMsg.GetShort();
        for (int i = 0; i < count; i++)
        {
            Checkpoint checkpoint = new Checkpoint();
            checkpoint.isMain = true;
            checkpoint.strName = reMsg.GetString();
            checkpoint.iCheckpointId = reMsg.GetInt();
            checkpoint.strIcon = reMsg.GetString();
            reMsg.GetString();
            if (checkpoint.strIcon == string.Empty)
            {
                checkpoint.strIcon = "_icon";
            }
            checkpoint.bdifficulty = reMsg.GetByte();
            checkpoint.bdifficulty = (byte)Mathf.Clamp(checkpoint.bdifficulty, 0, strDiffcult.Length - 1);
            checkpoint.InitDrawPos(reMsg.GetString().Split('|'));
            checkpoint.strMonsterModel = reMsg.GetString();
            checkpoint.InitMonsterModelPos(reMsg.GetString());
            checkpoint.iAppraisal = reMsg.GetInt();
            // An empty field splits into one empty entry. That entry fails int.Parse and is
            // dropped, so the result is an empty list; any other text that does not parse is
            // dropped in the same way.
            string[] regionalIds = reMsg.GetString().Split('|');
            if (regionalIds == null || regionalIds.Length <= 0)
            {
                checkpoint.regional = null;
            }
            else
            {
                checkpoint.regional = new List<int>();
                foreach (string text in regionalIds)
                {
                    try
                    {
                        checkpoint.regional.Add(int.Parse(text));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            if (!allCheckpoint.ContainsKey(checkpoint.iCheckpointId))
            {
                allCheckpoint.Add(checkpoint.iCheckpointId, checkpoint);
            }
            else
            {
                allCheckpoint[checkpoint.iCheckpointId] = checkpoint;
            }
        }
    }

    /// <summary>
    /// Reads each chapter as id, name, description and subchapters, then rating awards. It appends
    /// to allChapters and writes each checkpoint's position back into the shared Checkpoint
    /// objects.
    /// </summary>
    private static void LoadAllChapters(Message reMsg)
    {
        // Becomes true at the first open but uncleared checkpoint (rating 0). After that, the
        // selected chapter stops following the player's progress.
        bool foundCurrent = false;
        short chapterCount = reMsg.GetShort();
        for (int i = 0; i < chapterCount; i++)
        {
            Chapter chapter = new Chapter();
            chapter.iChapterID = reMsg.GetInt();
            chapter.strName = reMsg.GetString();
            chapter.strDes = reMsg.GetString();
            short subCount = reMsg.GetShort();
            chapter.iMaxSubIndex = 0;
            chapter.subChapters = new SubChapter[subCount];
            for (int j = 0; j < subCount; j++)
            {
                chapter.subChapters[j] = new SubChapter();
                // The wire sends subchapter numbers starting at 1; they are stored starting at 0.
                chapter.subChapters[j].iIndex = reMsg.GetByte() - 1;
                chapter.subChapters[j].strIcon = reMsg.GetString();
                string[] checkpointIds = reMsg.GetString().Split('|');
                chapter.subChapters[j].checkpoints = new List<Checkpoint>();
                if (checkpointIds == null)
                {
                    continue;
                }
                int index = 0;
                foreach (string text in checkpointIds)
                {
                    // A token that fails to parse, or a checkpoint id that is not cached, skips
                    // only that token.
                    try
                    {
                        int key = int.Parse(text);
                        if (!allCheckpoint.ContainsKey(key))
                        {
                            continue;
                        }
                        Checkpoint checkpoint = allCheckpoint[key];
                        chapter.subChapters[j].checkpoints.Add(checkpoint);
                        // Each main checkpoint adds 3 to the chapter's maximum. Regional
                        // checkpoints appended below add nothing.
                        chapter.iMaxApp += 3;
                        int iAppraisal = checkpoint.iAppraisal;
                        chapter.iCurrApp += ((iAppraisal > 0) ? iAppraisal : 0);
                        checkpoint.iChapterIndex = i;
                        checkpoint.iChapterId = chapter.iChapterID;
                        checkpoint.iIndex = index;
                        checkpoint.iSubChapterIndex = j;
                        // For example, with chapter 0 fully cleared and a checkpoint rated 0 in
                        // chapter 1: chapter 0 sets both indexes to 0, and chapter 1's cleared
                        // checkpoints move them to 1. The rating-0 checkpoint then latches the
                        // selection at 1, and later chapters can only move iMaxIndex.
                        if (checkpoint.iAppraisal >= 0)
                        {
                            if (!foundCurrent)
                            {
                                iMaxIndex = i;
                                iSelectedChapterIndex = i;
                            }
                            if (checkpoint.iAppraisal == 0)
                            {
                                iMaxIndex = i;
                                foundCurrent = true;
                            }
                            // The furthest subchapter and checkpoint are taken from the last open
                            // checkpoint met in file order.
                            chapter.iMaxSubIndex = chapter.subChapters[j].iIndex;
                            chapter.subChapters[j].iMaxIndex = index;
                        }
                        // index counts main checkpoints only. Regional checkpoints added after a
                        // main one get no position fields set here.
                        index++;
                        List<int> regional = checkpoint.regional;
                        if (regional == null || regional.Count <= 0)
                        {
                            continue;
                        }
                        // Linked regional checkpoints are placed in the same subchapter, right
                        // after their main checkpoint.
                        foreach (int item in regional)
                        {
                            if (allCheckpoint.ContainsKey(item))
                            {
                                chapter.subChapters[j].checkpoints.Add(allCheckpoint[item]);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            short awardCount = reMsg.GetShort();
            chapter.appAwards = new Chapter.AppAward[awardCount];
            int maxNeedApp = 0;
            for (short a = 0; a < awardCount; a++)
            {
                chapter.appAwards[a] = new Chapter.AppAward();
                chapter.appAwards[a].iNeedApp = reMsg.GetInt();
                // An award can be claimed once the chapter's current rating sum reaches its
                // threshold.
                if (chapter.iCurrApp >= chapter.appAwards[a].iNeedApp)
                {
                    chapter.appAwards[a].canGet = true;
                }
                short rewardCount = reMsg.GetShort();
                chapter.appAwards[a].allAwards = new Reward[rewardCount];
                for (short r = 0; r < rewardCount; r++)
                {
                    chapter.appAwards[a].allAwards[r] = new Reward();
                    chapter.appAwards[a].allAwards[r].iType = reMsg.GetByte();
                    chapter.appAwards[a].allAwards[r].id = reMsg.GetInt();
                    chapter.appAwards[a].allAwards[r].iNum = reMsg.GetInt();
                    chapter.appAwards[a].allAwards[r].strName = reMsg.GetString();
                    chapter.appAwards[a].allAwards[r].strIcon = reMsg.GetString();
                    chapter.appAwards[a].allAwards[r].iQuality = reMsg.GetByte();
                    chapter.appAwards[a].allAwards[r].iPlayerLevel = reMsg.GetShort();
                    chapter.appAwards[a].allAwards[r].strDes = reMsg.GetString();
                    // Rewards of type 1 that arrive with a count of 0 are shown as 1.
                    if (chapter.appAwards[a].allAwards[r].iType == 1 && chapter.appAwards[a].allAwards[r].iNum == 0)
                    {
                        chapter.appAwards[a].allAwards[r].iNum = 1;
                    }
                }
                chapter.appAwards[a].hadGet = reMsg.GetByte() == 1;
                if (chapter.iMaxApp < maxNeedApp)
                {
                    chapter.iMaxApp = maxNeedApp;
                }
            }
            // Places the rating bar using appExpRect, which InitGUIRects sets.
            chapter.ModifyAppRect(appExpRect);
            allChapters.Add(chapter);
        }
    }

    /// <summary>
    /// The request carries the checkpoint id. The reply holds a result, the id, and then a body
    /// that either TeamFubenGUI or this method parses.
    /// </summary>
    public static void HandleGetCheckpointData(bool isReq, int id, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(2015);
            message.PutInt(id);
            message.Send();
            message = null;
            Debuger.Log("获取副本数据" + id);
            return;
        }
        short result = reMsg.GetShort();
        Debuger.Log("获取副本数据 result = " + result);
        if (result == 0)
        {
            int checkpointId = reMsg.GetInt();
            // If the team view recognises the id, it consumes the rest of the body, and nothing is
            // cached here.
            if (!TeamFubenGUI.InitCheckpointIndetailInfoData(checkpointId, reMsg))
            {
                CheckpointData checkpointData = new CheckpointData();
                checkpointData.iCheckPointId = checkpointId;
                checkpointData.iFighting = reMsg.GetInt();
                checkpointData.iSpentTili = reMsg.GetShort();
                checkpointData.LimitTime = reMsg.GetShort();
                // A byte of 0 means the checkpoint allows teams.
                checkpointData.isCanTeam = reMsg.GetByte() == 0;
                checkpointData.iMopUpApp = reMsg.GetByte();
                checkpointData.strFinish = reMsg.GetString();
                checkpointData.strDes = reMsg.GetString();
                checkpointData.bTyprForBuy = reMsg.GetByte();
                checkpointData.iValueForBuy = reMsg.GetInt();
                short firstCount = reMsg.GetShort();
                checkpointData.firstFinishAward = new Reward[firstCount];
                for (short k = 0; k < firstCount; k++)
                {
                    checkpointData.firstFinishAward[k] = new Reward();
                    checkpointData.firstFinishAward[k].iType = reMsg.GetByte();
                    checkpointData.firstFinishAward[k].id = reMsg.GetInt();
                    checkpointData.firstFinishAward[k].iNum = reMsg.GetInt();
                    checkpointData.firstFinishAward[k].strName = reMsg.GetString();
                    checkpointData.firstFinishAward[k].strIcon = reMsg.GetString();
                    checkpointData.firstFinishAward[k].iQuality = reMsg.GetByte();
                    checkpointData.firstFinishAward[k].iPlayerLevel = reMsg.GetShort();
                    checkpointData.firstFinishAward[k].strDes = reMsg.GetString();
                }
                short finishCount = reMsg.GetShort();
                checkpointData.finishAward = new Reward[finishCount];
                for (short k = 0; k < finishCount; k++)
                {
                    checkpointData.finishAward[k] = new Reward();
                    checkpointData.finishAward[k].iType = reMsg.GetByte();
                    checkpointData.finishAward[k].id = reMsg.GetInt();
                    checkpointData.finishAward[k].iNum = reMsg.GetInt();
                    checkpointData.finishAward[k].strName = reMsg.GetString();
                    checkpointData.finishAward[k].strIcon = reMsg.GetString();
                    checkpointData.finishAward[k].iQuality = reMsg.GetByte();
                    checkpointData.finishAward[k].iPlayerLevel = reMsg.GetShort();
                    checkpointData.finishAward[k].strDes = reMsg.GetString();
                }
                checkpointData.iTotalEnterTime = reMsg.GetShort();
                checkpointData.iHadEnterTime = reMsg.GetShort();
                checkpointData.iHadBuyTime = reMsg.GetByte();
                checkpointData.fFinishTime = reMsg.GetInt();
                checkpointData.listCompleteNeed = new List<CompleteFubenNeed>();
                // The base "clear" goal starts at 3 stars. Each extra condition is worth 1 star
                // and takes 1 from the base, so with two extras the goals score 1 + 1 + 1 = 3.
                CompleteFubenNeed completeFubenNeed = new CompleteFubenNeed();
                completeFubenNeed.strComplete = S._("通关副本");
                completeFubenNeed.iStar = 3;
                checkpointData.listCompleteNeed.Add(completeFubenNeed);
                short needCount = reMsg.GetShort();
                for (int i = 0; i < needCount; i++)
                {
                    CompleteFubenNeed extraNeed = new CompleteFubenNeed();
                    extraNeed.type = reMsg.GetByte();
                    extraNeed.value = reMsg.GetInt();
                    extraNeed.iStar = 1;
                    extraNeed.strComplete = string.Format(S._("通关耗时少于{0}秒"), extraNeed.value);
                    // Type 2 is shown as a health-threshold goal. Any other type keeps the
                    // time-limit text.
                    if (extraNeed.type == 2)
                    {
                        extraNeed.strComplete = string.Format(S._("血量不曾低于{0}%"), extraNeed.value);
                    }
                    checkpointData.listCompleteNeed[0].iStar--;
                    checkpointData.listCompleteNeed.Add(extraNeed);
                }
                // Name, rating, difficulty label and icon are copied from the chapter cache when
                // the checkpoint is known there. Otherwise they keep their defaults.
                if (allCheckpoint.ContainsKey(checkpointData.iCheckPointId))
                {
                    Checkpoint checkpoint = allCheckpoint[checkpointData.iCheckPointId];
                    checkpointData.strName = checkpoint.strName;
                    checkpointData.iAppraisal = checkpoint.iAppraisal;
                    checkpointData.strDifficult = strDiffcult[checkpoint.bdifficulty];
                    checkpointData.strFubenIcon = checkpoint.strIcon;
                }
                if (!allCheckpointData.ContainsKey(checkpointData.iCheckPointId))
                {
                    allCheckpointData.Add(checkpointData.iCheckPointId, checkpointData);
                }
                else
                {
                    allCheckpointData[checkpointData.iCheckPointId] = checkpointData;
                }
                // An open info panel receives the new data directly. The remaining entry count is
                // recomputed on the stored entry after that.
                FubenInfoGUI fubenInfoGUI = (FubenInfoGUI)Control.guiManager.FindGUI(GUIDef.GUI_FubenInfoGUI);
                if (fubenInfoGUI != null)
                {
                    fubenInfoGUI.SetCheckpointData(checkpointData);
                }
                allCheckpointData[checkpointData.iCheckPointId].ModifyEnterTime();
            }
        }
    }

    /// <summary>
    /// On success, the next package change is marked not to be posted, CompleteFubenGUI parses the
    /// rest of the reply, and the scene is flagged complete and plays slow motion. Nonzero results
    /// only get logged.
    /// </summary>
    public static void HandleClearCheckpoint(Message reMsg)
    {
        int result = reMsg.GetShort();
        Debuger.LogError("副本通关result= " + result);
        if (result == 0)
        {
            PackageManager.isNextPackChangeNotPost = true;
            CompleteFubenGUI.Instance().InitAttribute(reMsg);
            SceneManager.isCompleteFuBen = true;
            Control.sceneManager.DisplaySlowMotion();
        }
    }

    /// <summary>
    /// The request carries the draw type and card position. On success, the reply is passed to an
    /// open FlopGUI, and it is left unread if none is open.
    /// </summary>
    public static void HandleFlop(bool isReq, byte type, byte pos, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(8103);
            message.PutByte(type);
            message.PutByte(pos);
            message.Send();
            Debuger.LogError("------------翻牌--- " + pos);
            return;
        }
        int result = reMsg.GetShort();
        string content = string.Empty;
        switch (result)
        {
            case 0:
                {
                    FlopGUI flopGUI = (FlopGUI)Control.guiManager.FindGUI(GUIDef.GUI_FlopGUI);
                    if (flopGUI != null)
                    {
                        flopGUI.Flop(reMsg);
                    }
                    break;
                }
            case -1:
                content = S._("通关翻牌,操作失败(错误代码:-1)");
                break;
            case -2:
                content = S._("通关翻牌,服务器错误(错误代码:-2)");
                break;
            case -3:
                content = S._("翻牌次数已用完！");
                break;
            case -4:
                content = S._("翻牌需要的代币不足！");
                break;
            case -5:
                content = S._("背包空间不足！");
                break;
        }
        if (content != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, content));
        }
    }

    /// <summary>
    /// Skill data is checked before the login request goes out, and the sending status is switched
    /// on to wait for the reply. Successful replies go to the scene manager. Failed logins come
    /// back through HandleLoginCheckpointFailed instead.
    /// </summary>
    public static void HandleLoginCheckpoint(bool isReq, int id, Message reMsg = null)
    {
        if (isReq)
        {
            Control.playerManager.CheckSkillData();
            Message message = new Message(2001);
            message.PutInt(id);
            message.Send();
            Debuger.Log("登录副本 " + id);
            MessageHandler.EnableSendingStatus(12001);
        }
        else
        {
            Control.sceneManager.LoginFuben(reMsg);
            Control.fightGUI.isNeedShowReliveBtn = false;
        }
    }

    public static void HandleLoginCheckpointFailed(Message reMsg)
    {
        if (reMsg == null)
        {
            return;
        }
        int result = reMsg.GetShort();
        Debuger.Log("登录副本错误回复 result = " + result);
        string content = string.Empty;
        switch (result)
        {
            // Any code not listed below, -2 included, gets the generic server-error tip.
            default:
                content = S._("登录副本,服务器错误(错误代码:-2)");
                break;
            case -1:
                content = S._("登录副本,操作失败(错误代码:-1)");
                break;
            case -3:
                content = S._("登录副本失败,体力不足");
                break;
            case -4:
                content = S._("登录副本失败,剩余次数不足");
                break;
            case -5:
                content = S._("登录副本失败,需求任务事件未接");
                break;
            case -6:
                content = S._("登录副本失败,前置关卡未通关");
                break;
            case -7:
                content = S._("登录副本失败,绑定的主线关卡未通关");
                break;
            case -8:
                content = S._("登录副本失败,需求等级不足");
                break;
            case -9:
                content = S._("登录副本失败,没有加入阵营");
                break;
        }
        if (content != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, content));
        }
    }

    /// <summary>
    /// Only the request side does anything. The relive button is hidden as the player leaves.
    /// </summary>
    public static void HandleExitCheckpoint(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(2011);
            message.Send();
            Debuger.Log("退出副本 ");
            Control.fightGUI.isNeedShowReliveBtn = false;
        }
    }

    /// <summary>
    /// type 0 and any other value send different requests. The reply does not carry the type, so
    /// the reply handler must get the same type as the request to charge the right cost.
    /// </summary>
    public static void HandleRelive(bool isReq, byte type, Message reMsg = null)
    {
        if (isReq)
        {
            if (type == 0)
            {
                Message message = new Message(2204);
                message.Send();
            }
            else
            {
                Message message2 = new Message(2205);
                message2.Send();
            }
            Debuger.Log("复活请求 ");
            return;
        }
        int result = reMsg.GetShort();
        Debuger.Log("复活请求result = " + result);
        string content = string.Empty;
        switch (result)
        {
            case 0:
                {
                    ReliveGUI.iCurrReliveTime++;
                    SettingGUI.iAlreadyReliveTime++;
                    // The cost and an item guid are both read on success. Only one is used: type 0
                    // removes the item, and any other type deducts the cost in diamonds.
                    int cost = reMsg.GetInt();
                    long pKGuidForSell = reMsg.GetLong();
                    if (type == 0)
                    {
                        Control.packageManager.DeleteOnePropsByGuid(pKGuidForSell);
                    }
                    else
                    {
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -cost, 1, "复活消耗");
                    }
                    PlayerManager.playerState.Relive();
                    Control.guiManager.CloseGUI(GUIDef.GUI_ReliveGUI);
                    Control.playerManager.ExitAvatarStatus();
                    Control.fightGUI.isNeedShowReliveBtn = false;
                    // After reviving, an effect element built from ReliveGUI's settings is
                    // attached at the current frame, if the read returns an element.
                    BaseElem volumeElement = (BaseElem)SkillManager.ReadElem(ReliveGUI.strXiaoGuoHanShu, ReliveGUI.strXiaoGuoCanShu);
                    if (volumeElement != null)
                    {
                        PlayerManager.playerState.CombatPart.AttachElem(volumeElement, (uint)ComponentEngine.DomeSceneCore.Instance.iCurrSelfFrameNumber, null, null, null);
                    }
                    break;
                }
            case -1:
                content = S._("复活失败,错误代码（错误码：-1）");
                break;
            case -2:
                content = S._("复活失败,错误代码（错误码：-2）");
                break;
            case -100:
                content = S._("道具不足，无法复活！");
                break;
            case -101:
                Control.playerManager.HandleDiamondNotEnough();
                break;
            case -102:
                content = S._("复活次数已用完，无法复活！");
                break;
            // This code revives the player locally, if dead, and closes the relive UI without a
            // tip.
            case -103:
                if (PlayerManager.playerState.IsDead)
                {
                    PlayerManager.playerState.Relive();
                }
                Control.guiManager.CloseGUI(GUIDef.GUI_ReliveGUI);
                Control.fightGUI.isNeedShowReliveBtn = false;
                break;
            case -104:
                content = S._("复活有3秒冷却时间，请稍后再试！");
                break;
        }
        if (content != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, content));
        }
    }

    /// <summary>
    /// The request carries the sweep type and the checkpoint id. It suppresses the next
    /// package-change post until the reply decides.
    /// </summary>
    public static void HandleMopUp(bool isReq, int checkpoint, byte type = 1, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1405);
            message.PutByte(type);
            message.PutInt(checkpoint);
            message.Send();
            Debuger.Log("扫荡 " + type);
            MessageHandler.EnableSendingStatus(11405);
            PackageManager.isNextPackChangeNotPost = true;
            return;
        }
        int result = reMsg.GetShort();
        Debuger.Log("扫荡回复 " + result);
        string content = string.Empty;
        switch (result)
        {
            case 0:
                {
                    // On success, an open MopUpGUI reads the rewards from the reply.
                    MopUpGUI mopUpGUI = (MopUpGUI)Control.guiManager.FindGUI(EnumGUI.MopUp);
                    if (mopUpGUI != null)
                    {
                        mopUpGUI.ModifyData(reMsg);
                    }
                    break;
                }
            case -1:
                content = S._("扫荡失败！（错误代码:-1）");
                break;
            case -2:
                content = S._("副本扫荡，服务器错误！（错误代码:-2）");
                break;
            case -3:
                content = S._("关卡评分不足，无法进行扫荡");
                break;
            case -4:
                content = S._("扫荡失败,没有此任务");
                break;
            case -5:
                // Along with the tip, the stamina-purchase flow is started.
                content = S._("体力不足，无法进行扫荡！\n<color=green>Tips:公会温泉也可以恢复体力哦~</color>");
                Control.playerManager.HandleAddTiLi();
                break;
            case -6:
                content = S._("进入次数不足，无法进行扫荡");
                break;
            // This code opens the equipment extract view and a longer tip itself. content stays
            // empty, so the package flag is not reset here.
            case -7:
                Control.guiManager.OpenGUI(new EquipExtractConfigGUI(false));
                Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("背包空格数不足\n清理一下背包中的装备吧"), CommonText.textColors[7]));
                break;
        }
        // The suppression set at request time is lifted for every failure that shows a tip.
        if (content != string.Empty)
        {
            PackageManager.isNextPackChangeNotPost = false;
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, content));
        }
    }

    /// <summary>
    /// The request carries the scene kind as a byte and the scene id.
    /// </summary>
    public static void HandleBuyEnterTime(bool isReq, ESceneType type, int scene, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1021);
            message.PutByte((byte)type);
            message.PutInt(scene);
            message.Send();
            Debuger.LogError("------------购买次数--- ");
            return;
        }
        int result = reMsg.GetShort();
        string content = string.Empty;
        switch (result)
        {
            case 0:
                {
                    // The reply repeats the kind and scene, then remaining entries, remaining
                    // purchases, cost type and cost. All of these are read before routing, so the
                    // stream stays aligned for every kind.
                    type = (ESceneType)reMsg.GetByte();
                    scene = reMsg.GetInt();
                    int surTime = reMsg.GetByte();
                    int surBuyTime = reMsg.GetByte();
                    byte costType = reMsg.GetByte();
                    int cost = reMsg.GetInt();
                    string strType = string.Empty;
                    switch (type)
                    {
                        case ESceneType.ECheckpoint:
                            strType = S._("普通");
                            ModifyEnterTime(scene, surTime, surBuyTime);
                            break;
                        case ESceneType.ETower:
                            strType = S._("塔防");
                            TowerGUI.ModifyEnterTime(surTime, surBuyTime);
                            break;
                        case ESceneType.ETrial:
                            strType = S._("试炼");
                            TrialsGUI.ModifyEnterTime(surTime, surBuyTime);
                            break;
                        case ESceneType.ETeamFuben:
                            strType = S._("组队");
                            TeamFubenGUI.ModifyEnterTime(surTime, surBuyTime);
                            break;
                    }
                    // The cost is deducted in the currency named by costType, even for kinds the
                    // switch does not route.
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)costType, -cost, 3, string.Format("购买{0}副本次数消耗", strType));
                    break;
                }
            case -1:
                content = S._("购买次数,操作失败(错误代码:-1)");
                break;
            case -2:
                content = S._("购买次数,服务器错误(错误代码:-2)");
                break;
            case -3:
                content = S._("需要的代币不足");
                break;
            case -4:
                content = S._("可购买次数为0");
                break;
        }
        if (content != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, content));
        }
    }
}
