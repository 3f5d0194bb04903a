/*
 * Drives the chapter and stage selection screen. It draws the current sub-chapter's stage icons
 * over scrolling cloud layers, offers page buttons between sub-chapters and chapters, shows a
 * drop-down list of unlocked chapters and the chapter's cumulative star rewards. Chapter data
 * comes from FubenManager. Buttons found during Draw call GUIEvent, which filters the event and
 * then either changes state directly or passes a navigation callback to cloudGUI. The class is a
 * singleton. Instance stores the requested chapter and sub-chapter, Init builds resources and
 * resolves the chapter, and Close frees everything and drops the singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Singleton screen built through Instance; Init must run before Draw, Action or
/// SetGUIResourceList, because they all use guiRes and the objects Init creates.
/// </summary>
public class ChooseFubenGUI : IGUI
{
    public const int MAX_DIFFICULT_TYPE = 3;//能选的难度难度类型
    public const int MAX_STAR_VALUE = 3;//最高三颗星
    public const int MAX_AWARD_VALUE = 3;//最大累计领次
    private GuiData guiData;
    private GUIResource guiRes;
    private static ChooseFubenGUI chooseFubenGUI;

    /// <summary>
    /// Requested chapter and sub-chapter, with -1 for none. They are static, so each call to
    /// Instance overwrites them even when the instance already exists.
    /// </summary>
    private static int iAssignChapter;
    private static int iAssignSubChapter;

    private string strName;
    private string strDes;

    private Texture2D[] normalTexDiffcult;
    private Texture2D[] activeTexDiffcult;

    /// <summary>
    /// Checkpoint id, reward list and required star count recorded by the draw code just before it
    /// calls GUIEvent, which then reads them.
    /// </summary>
    private int clickCheckpoint;
    private Reward[] clickStore;
    private short clickStoreNeedApp;
    private Chapter currChapter;
    private SubChapter currSubChapter;
    /// <summary>
    /// Selected sub-chapter index into currChapter.subChapters. It is static, so it outlives Close.
    /// </summary>
    private static int iSelectSubChapter;

    /// <summary>
    /// Reset at the start of every Window call. They stop the chapter-switch shortcut buttons from
    /// being drawn on the same rects as the sub-chapter page buttons.
    /// </summary>
    private bool hadDrawLeftButton;
    private bool hadDrawRightButton;

    private Texture2D topCloudTex;
    private Texture2D middleCloudTex;
    private Texture2D bottomCloudTex;
    private Material topCloudMaterial;
    private Material middleCloudMaterial;
    private Material bottomCloudMaterial;
    /// <summary>
    /// Progress-bar image rect. Its position is zeroed in Init because it is drawn inside a group
    /// placed at currAppRect.
    /// </summary>
    private Rect appExpRect;

    private bool isShowChapterList;//是否显示章节列表
    private Slide slide;
    private Rect chapterListRect;//章节列表位置
    //for effect
    private CloudGUI cloudGUI;
    /// <summary>
    /// Parallel arrays indexed by reward slot, each sized MAX_AWARD_VALUE; DrawChapterAward stops
    /// at this length.
    /// </summary>
    private Rect[] awardIconRects;
    private Rect[] awardStarRects;
    private Rect[] awardValueRects;

    /// <summary>
    /// Index into FubenManager.allChapters, not into the visible rows, so it can be assigned
    /// straight to iSelectedChapterIndex.
    /// </summary>
    private int iClickChapterIndex;//选择的章节对应的章节列表的下标
    private int iShowListCount;//章节列表数量

    /// <summary>
    /// Private, so instances come only from Instance.
    /// </summary>
    private ChooseFubenGUI()
    {
    }

    /// <summary>
    /// Registers guiRes with the GUI manager; guiRes is created in Init, so this must run after it.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Creates the instance on first use, or again after Close has nulled it. The chapter and
    /// sub-chapter given here are picked up later by Init or FinishLoadAllChapterData.
    /// </summary>
    public static ChooseFubenGUI Instance(int chapter = -1, int sub_chapter = -1)
    {
        if (chooseFubenGUI == null)
        {
            chooseFubenGUI = new ChooseFubenGUI();
        }
        iAssignChapter = chapter;
        iAssignSubChapter = sub_chapter;
        return chooseFubenGUI;
    }

    /// <summary>
    /// Does something only when Init could not resolve a chapter. It repeats the lookup with the
    /// requested chapter and keeps the current sub-chapter selection unless one was requested.
    /// </summary>
    public void FinishLoadAllChapterData()
    {
        if (currChapter == null)
        {
            currChapter = FubenManager.GetCurrChapterInfo(currChapter, iAssignChapter);
            if (iAssignSubChapter != -1) { iSelectSubChapter = iAssignSubChapter; }
            SetCurrSubChapter();
        }
    }

    public void Init()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ChooseFubenGUI;
        guiData.isSingleUI = true;
        guiRes = new GUIResource("ChooseFubenGUI", true);
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = (int)guiRes.width;
        guiData.height = (int)guiRes.height;

        // Textures per difficulty, indexed by a checkpoint's bdifficulty. Only slot 0 has separate
        // normal and active images; slots 1 and 2 use the same image in both arrays.
        normalTexDiffcult = new Texture2D[MAX_DIFFICULT_TYPE];
        normalTexDiffcult[0] = guiRes.images[17];
        normalTexDiffcult[1] = guiRes.images[1];
        normalTexDiffcult[2] = guiRes.images[2];

        activeTexDiffcult = new Texture2D[MAX_DIFFICULT_TYPE];
        activeTexDiffcult[0] = guiRes.images[18];
        activeTexDiffcult[1] = guiRes.images[1];
        activeTexDiffcult[2] = guiRes.images[2];

        FubenManager.InitGUIRects(guiRes);

        // The requested sub-chapter, possibly -1, goes into iSelectSubChapter before
        // SetCurrSubChapter, which turns -1 into the furthest reached sub-chapter.
        currChapter = FubenManager.GetCurrChapterInfo(currChapter, iAssignChapter);
        iSelectSubChapter = iAssignSubChapter;
        SetCurrSubChapter();
        
        // Three cloud layers share one shader. Each gets its own _Speed value: 0.25, -0.3 and
        // -0.25 on x.
        topCloudTex = Resources.Load("ui_dtzhongyunshang", typeof(Texture2D)) as Texture2D;
        topCloudMaterial = new Material(Shader.Find("TalraLia/UI Effect/Repeat"));
        topCloudMaterial.SetVector("_Speed", new Vector3(0.25f, 0, 1));

        middleCloudTex = Resources.Load("ui_dtzhongyunzhong", typeof(Texture2D)) as Texture2D;
        middleCloudMaterial = new Material(Shader.Find("TalraLia/UI Effect/Repeat"));
        middleCloudMaterial.SetVector("_Speed", new Vector3(-0.3f, 0, 1));

        bottomCloudTex = Resources.Load("ui_dtzhongyunxia", typeof(Texture2D)) as Texture2D;
        bottomCloudMaterial = new Material(Shader.Find("TalraLia/UI Effect/Repeat"));
        bottomCloudMaterial.SetVector("_Speed", new Vector3(-0.25f, 0, 1));

        awardIconRects = new Rect[MAX_AWARD_VALUE];
        awardStarRects = new Rect[MAX_AWARD_VALUE];
        awardValueRects = new Rect[MAX_AWARD_VALUE];

        awardIconRects[0] = guiRes.rects[27];
        awardIconRects[1] = guiRes.rects[55];
        awardIconRects[2] = guiRes.rects[12];

        awardStarRects[0] = guiRes.rects[13];
        awardStarRects[1] = guiRes.rects[9];
        awardStarRects[2] = guiRes.rects[25];

        awardValueRects[0] = guiRes.rects[22];
        awardValueRects[1] = guiRes.rects[23];
        awardValueRects[2] = guiRes.rects[24];

        // Copied by value, so zeroing x and y leaves guiRes.rects[21] unchanged.
        appExpRect = guiRes.rects[21];
        appExpRect.x = 0;
        appExpRect.y = 0;

        // The slide covers rects[35], the same area chapterListRect starts from, so dragging
        // scrolls the chapter list.
        slide = new Slide(guiRes.rects[35], Control.inputManager, -1, SlideType.UpDown,1000);
        cloudGUI = new CloudGUI(0,null);

        FubenManager.LoadChapterIcon();
    }

    /// <summary>
    /// Sets the curr sub chapter, 设置当前章节的数据
    /// iSelectSubChapter==-1代表打开章节，显示通过过的最大关卡
    /// </summary>
    private void SetCurrSubChapter()
    {
        // Does nothing when the chapter is missing or has no sub-chapters, so currSubChapter and
        // chapterListRect keep their old values.
        if (currChapter != null && currChapter.subChapters != null && currChapter.subChapters.Length > 0)
        {
            if (iSelectSubChapter == -1) { iSelectSubChapter = currChapter.iMaxSubIndex; }
            // Any index past the end falls back to 0. With 4 sub-chapters, an index of 4 becomes
            // 0.
            if (currChapter.subChapters.Length <= iSelectSubChapter) { iSelectSubChapter = 0; }
            currSubChapter = currChapter.subChapters[iSelectSubChapter];

            //select list
            chapterListRect = guiRes.rects[35];
            // Counts rows the same way DrawChapterList draws them: skip the current chapter and
            // stop past iMaxIndex. With 5 chapters, iMaxIndex 2 and the current chapter at index
            // 1: index 0 counts, 1 is skipped, 2 counts, 3 breaks, so list is 2.
            int list=0;
            for (int i = 0; i < FubenManager.allChapters.Count; i++)
            {
                if (FubenManager.allChapters[i].iChapterID == currChapter.iChapterID) { continue; }
                if (i > FubenManager.iMaxIndex) { break; }
                list++;
            }
            // The list rect shrinks to the row total only when that is shorter than the full area;
            // otherwise it stays at rects[35] and the slide scrolls.
            if (guiRes.rects[11].height * list < guiRes.rects[35].height)
            {
                chapterListRect.height = guiRes.rects[11].height * list;
            }
        }
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    /// <summary>
    /// Nulling the singleton makes the next Instance call build a fresh object that needs Init
    /// again. guiData becomes null, and Action and Draw check for that.
    /// </summary>
    public void Close()
    {
        guiData.isShow = false;
        chooseFubenGUI = null;
        guiData = null;
        guiRes.Free();
        
        //clear effect
        Object.Destroy(topCloudMaterial);
        Object.Destroy(middleCloudMaterial);
        Object.Destroy(bottomCloudMaterial);

        Resources.UnloadAsset(topCloudTex);
        Resources.UnloadAsset(middleCloudTex);
        Resources.UnloadAsset(bottomCloudTex);
        //end

        //清怪物模型和贴图
        if (currChapter != null)
        {
            // Called with true here during teardown, for the sub-chapters of the chapter shown
            // last; the icon call below is handled the same way.
            FubenManager.LoadChapterMonsterModel(currChapter.subChapters, true);
        }
        FubenManager.LoadChapterIcon(true);

    }


    /// <summary>
    /// Input work (list scrolling, click-outside closing and checkpoint updates) runs only while
    /// focused, but the cloud effect advances every frame.
    /// </summary>
    public void Action()
    {
        if (guiData != null)
        {
            if (guiData.isFocus)
            {
                slide.Update();
            
                if (isShowChapterList && Control.inputManager.GetMouseButtonDown(0))
                {
                    // A press anywhere outside the open list closes it. Presses inside are left to
                    // the row buttons in DrawChapterList.
                    Vector2 mousePosition = Control.inputManager.ScaledScreenMousePosition;
                    if (!chapterListRect.Contains(mousePosition)) { GUIEvent((int)ChooseFubenGUIEvent.SHQ_UP_CHAPTER_LIST); }
                }

                if (currSubChapter != null && currSubChapter.checkpoints != null)
                {
                    for (int i = 0; i < currSubChapter.checkpoints.Count; i++)
                    {
                        currSubChapter.checkpoints[i].Action();
                    }
                }
            }
        
            cloudGUI.Action();
        }
    }

    public void Draw()
    {
        if (guiData != null)
        {
            if (guiData.isShow)
            {
                GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
                {
                    Window(guiData.id);
                }
                GUI.EndGroup();
            }
        }
    }

    /// <summary>
    /// Draw order sets layering: background, clouds, checkpoints, page buttons, cloud transition,
    /// frame and title, list or arrow, awards, then the return button on top.
    /// </summary>
    private void Window(int windowId)
    {
        // No chapter resolved yet: draws only the background, clouds, return button and empty
        // award frame, then stops.
        if (currChapter == null)
        {
            GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
            GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);

            DrawMoveCloud();

            if (GUI.Button(guiRes.rects[10], string.Empty, CommonStyle.returnButtonStyle))
            {
                GUIEvent((int)ChooseFubenGUIEvent.RETURN_UI);
                return;
            }
            GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
            GUI.DrawTexture(guiRes.rects[30], guiRes.images[30]);
            GUI.DrawTexture(guiRes.rects[34], guiRes.images[34]);
            return;
        }

        hadDrawRightButton = false;
        hadDrawLeftButton = false;

        if (currSubChapter != null)
        {
            if (currSubChapter.tex)
            {
                GUI.DrawTexture(guiRes.rects[7], currSubChapter.tex);
            }
            GUI.DrawTexture(guiRes.rects[42], guiRes.images[42]);

            DrawMoveCloud();
            // Highlights the next stage only on the furthest unlocked chapter and its furthest
            // sub-chapter. With iMaxIndex 3 and selected index 3, 4 > 3 holds, so curr_index is
            // currSubChapter.iMaxIndex; any earlier chapter passes -1 and nothing is highlighted.
            if (FubenManager.iSelectedChapterIndex + 1 > FubenManager.iMaxIndex)
            {
                DrawCheckpoints(currSubChapter.checkpoints, (currSubChapter.iIndex == currChapter.iMaxSubIndex) ? currSubChapter.iMaxIndex : -1);
            }
            else {
                DrawCheckpoints(currSubChapter.checkpoints, -1);
            }
        }
        DrawLeftRightPageButton();
        cloudGUI.Draw();
      
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
        GUI.DrawTexture(guiRes.rects[28], guiRes.images[28]);
        MyGUI.Label(guiRes.rects[31], currChapter.strName, CommonText.str28middleStyles[0]);

        if (isShowChapterList)
        {
            DrawChapterList(FubenManager.allChapters);
            GUI.DrawTexture(guiRes.rects[32], guiRes.images[32]);
            // The same rects[28] area toggles the list; the arrow image drawn before it shows
            // which way.
            if (GUI.Button(guiRes.rects[28], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)ChooseFubenGUIEvent.SHQ_UP_CHAPTER_LIST);
            }
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[33], guiRes.images[33]);
            if (GUI.Button(guiRes.rects[28], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)ChooseFubenGUIEvent.SHQ_DOWN_CHAPTER_LIST);
            }
        }

        DrawChapterAward(currChapter.appAwards, currChapter.iCurrApp, currChapter.currAppRect);
        if (GUI.Button(guiRes.rects[10], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)ChooseFubenGUIEvent.RETURN_UI);
            return;
        }
    }

    //draw left and right button
    private void DrawLeftRightPageButton()
    {
        // Sub-chapter paging comes first. Right paging stops at iMaxSubIndex, so a sub-chapter is
        // reachable only up to the furthest one reached.
        if (iSelectSubChapter > 0)
        {
            hadDrawLeftButton = true;
            if (GUI.Button(guiRes.rects[20], string.Empty, CommonStyle.leftPageButtonStyle))
            {
                GUIEvent((int)ChooseFubenGUIEvent.PV_LEFT_CHAPTER_2);
            }
        }
        if (iSelectSubChapter + 1 <= currChapter.iMaxSubIndex)
        {
            hadDrawRightButton = true;
            if (GUI.Button(guiRes.rects[19], string.Empty, CommonStyle.rightPageButtonStyle))
            {
                GUIEvent((int)ChooseFubenGUIEvent.NEXT_RIGHT_CHAPTER_2);
            }
        }

        //快捷键
        if (!isShowChapterList)
        {
            //left
            if (!hadDrawLeftButton)
            {
                // At the first sub-chapter, the left rect switches to the previous chapter
                // instead. With iSelectSubChapter 0 and chapter index 2, the button raises
                // PV_LEFT_CHAPTER, and ToLeftChapter lands on that chapter's last sub-chapter.
                if (FubenManager.iSelectedChapterIndex > 0 && FubenManager.allChapters.Count > 1)
                {
                    if (GUI.Button(guiRes.rects[20], string.Empty, CommonStyle.leftPageButtonStyle))
                    {
                        GUIEvent((int)ChooseFubenGUIEvent.PV_LEFT_CHAPTER);
                    }
                }
            }
            if (!hadDrawRightButton)
            {
                // Likewise at the last reachable sub-chapter, the right rect moves to the next
                // chapter, but only up to iMaxIndex, the furthest unlocked chapter.
                if (FubenManager.iSelectedChapterIndex + 1 <= FubenManager.iMaxIndex)
                {
                    if (GUI.Button(guiRes.rects[19], string.Empty, CommonStyle.rightPageButtonStyle))
                    {
                        GUIEvent((int)ChooseFubenGUIEvent.NEXT_RIGHT_CHAPTER);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 绘制章节列表
    /// </summary>
    private void DrawChapterList(List<Chapter> chapters)
    {
        if (chapters == null || chapters.Count < 1) { return; }
        // Row rects are in screen space. Subtracting rects[11]'s origin makes them relative to the
        // list group, and adding CurrSlidePos applies the scroll offset.
        Vector2 listRect = new Vector2(-guiRes.rects[11].x, slide.CurrSlidePos - guiRes.rects[11].y);
        GUI.BeginGroup(chapterListRect);
        iShowListCount = 0;
        for (int i = 0; i < chapters.Count; i++)
        {
            if (chapters[i].iChapterID == currChapter.iChapterID) { continue; }
            if (i > FubenManager.iMaxIndex) { break; }//未解锁的不显示
            GUI.DrawTexture(OffsetRect(guiRes.rects[36], listRect), guiRes.images[36]);
            GUI.Label(OffsetRect(guiRes.rects[41], listRect), chapters[i].strName, CommonText.str26middleStyles[8]);
            if (GUI.Button(OffsetRect(guiRes.rects[36], listRect), string.Empty, GUIStyle.none))
            {
                // Rows react only when slide reports a click, so a drag that ends on a row does
                // not select it.
                if (slide.IsClick)
                {
                    iClickChapterIndex = i;
                    GUIEvent((int)ChooseFubenGUIEvent.CLICK_CHAPTER);
                }
            }

            //计数
            iShowListCount++;
            // Each row moves down by one row height, rects[11].height, matching the height used in
            // SetCurrSubChapter.
            listRect.y += guiRes.rects[11].height;
        }
        // Scroll range equals the total height of the rows drawn this frame.
        slide.MaxLength = guiRes.rects[11].height * iShowListCount;
        GUI.EndGroup();
    }

    private Rect OffsetRect(Rect rect, Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    private void DrawMoveCloud()
    {
        UnityEngine.Graphics.DrawTexture(guiRes.rects[50], topCloudTex, topCloudMaterial);
        UnityEngine.Graphics.DrawTexture(guiRes.rects[51], middleCloudTex, middleCloudMaterial);
        UnityEngine.Graphics.DrawTexture(guiRes.rects[52], bottomCloudTex, bottomCloudMaterial);
    }

    /// <summary>
    /// 绘制章的累积评审奖励
    /// </summary>
    private void DrawChapterAward(Chapter.AppAward[] appAwards, int curr_app, Rect currAppRect)
    {
        //has app Award
        if (appAwards != null && appAwards.Length > 0)
        {
            GUI.DrawTexture(guiRes.rects[30], guiRes.images[30]);
            GUI.DrawTexture(guiRes.rects[34], guiRes.images[34]);
            // The group at currAppRect clips the progress image, so the rect's width decides how
            // much of the bar shows.
            GUI.BeginGroup(currAppRect);
            {
                GUI.DrawTexture(appExpRect, guiRes.images[21]);
            }
            GUI.EndGroup();
            //星级奖励
            for (int i = 0; i < appAwards.Length; i++)
            {
                if (i >= awardIconRects.Length) { break; }
                // Three states per reward. Earned and claimed shows images[39] and opens a view.
                // Earned but unclaimed shows a shaking icon and claims it. Not earned shows a grey
                // icon and opens a view.
                if (appAwards[i].canGet)
                {
                    //Can Get
                    if (appAwards[i].hadGet)
                    {
                        GUI.DrawTexture(awardIconRects[i], guiRes.images[39]);
                        if (GUI.Button(awardIconRects[i], string.Empty, GUIStyle.none))
                        {
                            clickStoreNeedApp = (short)appAwards[i].iNeedApp;
                            clickStore = appAwards[i].allAwards;
                            GUIEvent((int)ChooseFubenGUIEvent.CHECK_STORE);
                        }
                    }
                    else
                    {
                        Graphics.DrawShockTexture(awardIconRects[i], guiRes.images[27], 1.5f, 10);
                        
                        if (GUI.Button(awardIconRects[i], string.Empty, GUIStyle.none))
                        {
                            // Only the required star count is recorded; GET_STORE sends it
                            // together with the chapter id.
                            clickStoreNeedApp = (short)appAwards[i].iNeedApp;
                            GUIEvent((int)ChooseFubenGUIEvent.GET_STORE);
                        }
                    }
                    GUI.DrawTexture(awardStarRects[i], guiRes.images[4]);
                }
                else
                {
                    Graphics.DrawGrayTexture(awardIconRects[i], guiRes.images[27]);
                    if (GUI.Button(awardIconRects[i], string.Empty, GUIStyle.none))
                    {
                        clickStoreNeedApp = (short)appAwards[i].iNeedApp;
                        clickStore = appAwards[i].allAwards;
                        GUIEvent((int)ChooseFubenGUIEvent.CHECK_STORE);
                    }
                    GUI.DrawTexture(awardStarRects[i], guiRes.images[4]);
                }
                // Each slot is labelled with the star total it needs; the label after the loop
                // shows the chapter's current total.
                MyGUI.Label(awardValueRects[i], string.Format("{0}", appAwards[i].iNeedApp), CommonText.str20leftStyles[0]);
            }
            MyGUI.Label(guiRes.rects[43], curr_app.ToString(), CommonText.str20leftStyles[0]);
        }
    }

    /// <summary>
    /// 绘制关卡
    /// </summary>
    private void DrawCheckpoints(List<Checkpoint> checkpoints, int curr_index)
    {
        if (checkpoints == null) { return; }
        // GUI.enabled is changed per checkpoint below and restored from this saved value after the
        // loop.
        bool temp = GUI.enabled;
        for (int i = 0; i < checkpoints.Count; i++)
        {
            // Checkpoints with a negative iAppraisal are skipped entirely: no links, name, icon or
            // stars.
            if (checkpoints[i].iAppraisal < 0) { continue; }

            if (checkpoints[i].linkRects != null)
            {
                if (checkpoints[i].isMain)
                {
                    foreach (Rect r in checkpoints[i].linkRects)
                    {
                        GUI.DrawTexture(r, guiRes.images[40]);
                    }
                }
                else
                {
                    foreach (Rect r in checkpoints[i].linkRects)
                    {
                        GUI.DrawTexture(r, guiRes.images[15]);
                    }
                }
            }

            GUI.DrawTexture(checkpoints[i].nameBgRect, guiRes.images[26]);
            GUI.Label(checkpoints[i].nameRect, checkpoints[i].strName, CommonText.str24leftStyles[0]);
            // Icons stop reacting when the screen is unfocused, or when the open chapter list
            // overlaps the icon, so a click on the list does not also hit a stage underneath.
            GUI.enabled = guiData.isFocus && (!isShowChapterList || !chapterListRect.Overlaps(checkpoints[i].typeRect));
            if (i == curr_index)
            {
                // The highlighted stage uses the active texture for both states; others pass
                // normal then active. A click records the checkpoint id, then raises event 4.
                if (checkpoints[i].DrawIcon(activeTexDiffcult[(int)checkpoints[i].bdifficulty], activeTexDiffcult[(int)checkpoints[i].bdifficulty]))
                {
                    clickCheckpoint = checkpoints[i].iCheckpointId;
                    GUIEvent(4);
                }
            }
            else if (checkpoints[i].DrawIcon(normalTexDiffcult[(int)checkpoints[i].bdifficulty], activeTexDiffcult[(int)checkpoints[i].bdifficulty]))
            {
                clickCheckpoint = checkpoints[i].iCheckpointId;
                GUIEvent(4);
            }

            for (int j = 0; j < checkpoints[i].appRects.Length; j++)
            {
                // Stars fill up to iAppraisal. With iAppraisal 2 and three star rects, slots 0 and
                // 1 get images[4] and slot 2 gets images[6].
                if (checkpoints[i].iAppraisal > j)
                {
                    GUI.DrawTexture(checkpoints[i].appRects[j], guiRes.images[4]);
                }
                else
                {
                    GUI.DrawTexture(checkpoints[i].appRects[j], guiRes.images[6]);
                }
            }
        }
        GUI.enabled = temp;
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        // A set filterEvent lets only that one event through. currentGUIEventType is recorded
        // before the guide-manager check, while focus and input state are checked only after it.
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType) { return; }
        Control.guiManager.currentGUIEventType = eventType;
        if (!Control.myGuideManager.CanTriggerUiEvent()) { return; }
        if (!guiData.isFocus || !Control.inputManager.GetState()) { return; }
        switch (eventType)
        {
            case (int)ChooseFubenGUIEvent.RETURN_UI:
                Control.guiManager.CloseGUI();
                break;
            case (int)ChooseFubenGUIEvent.PV_LEFT_CHAPTER:
                // While cloudGUI.IsMark is true, navigation events are dropped. Otherwise the page
                // change is passed as a callback to cloudGUI.InitAttr instead of being applied
                // here.
                if (cloudGUI.IsMark) { return; }
                cloudGUI.InitAttr(2, ToLeftChapter);
                break;
            case (int)ChooseFubenGUIEvent.PV_LEFT_CHAPTER_2:
                if (cloudGUI.IsMark) { return; }
                cloudGUI.InitAttr(2, ToLeftSubChapter);
                break;
            case (int)ChooseFubenGUIEvent.NEXT_RIGHT_CHAPTER:
                if (cloudGUI.IsMark) { return; }
                cloudGUI.InitAttr(2, ToRightChapter);
                break;
            case (int)ChooseFubenGUIEvent.NEXT_RIGHT_CHAPTER_2:
                if (cloudGUI.IsMark) { return; }
                cloudGUI.InitAttr(2, ToRightSubChapter);
                break;
            case (int)ChooseFubenGUIEvent.SHOW_CHAPTER_INFO:
                if (cloudGUI.IsMark) { return; }
                // Only a positive checkpoint id starts the transition to the stage info screen.
                if (clickCheckpoint > 0) {  cloudGUI.InitAttr(1, OpenCheckpointInfoGUI); }
                break;
            case (int)ChooseFubenGUIEvent.GET_STORE:
                FubenManager.HandleGetChapterAward(true, currChapter.iChapterID, clickStoreNeedApp, null);
                break;
            case (int)ChooseFubenGUIEvent.CHECK_STORE:
                if (clickStore != null && clickStore.Length > 0)
                {
                    // Opens a reward viewer titled with the star total this reward needs.
                    Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(clickStore, string.Format(S._("累积{0}星奖励"), clickStoreNeedApp)));
                }
                break;
            case (int)ChooseFubenGUIEvent.CLICK_CHAPTER://列表点击
                // The list closes first; the chapter chosen in DrawChapterList is applied by
                // ToChatper through cloudGUI.
                isShowChapterList = false;
                cloudGUI.InitAttr(2, ToChatper);
                break;
            case (int)ChooseFubenGUIEvent.SHQ_UP_CHAPTER_LIST:
                isShowChapterList = false;
                break;
            case (int)ChooseFubenGUIEvent.SHQ_DOWN_CHAPTER_LIST:
                isShowChapterList = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves one chapter back and looks it up with -1, ignoring the requested chapter, then selects
    /// its last sub-chapter.
    /// </summary>
    private void ToLeftChapter()
    {
        FubenManager.iSelectedChapterIndex--;
        currChapter = FubenManager.GetCurrChapterInfo(currChapter, -1);
        if (currChapter != null && currChapter.subChapters != null && currChapter.subChapters.Length > 0)
        {
            iSelectSubChapter = currChapter.subChapters.Length - 1;
            SetCurrSubChapter();
        }
    }

    /// <summary>
    /// Moves one chapter forward and starts at its first sub-chapter.
    /// </summary>
    private void ToRightChapter()
    {
        FubenManager.iSelectedChapterIndex++;
        currChapter = FubenManager.GetCurrChapterInfo(currChapter, -1);
        if (currChapter != null && currChapter.subChapters != null && currChapter.subChapters.Length > 0)
        {
            iSelectSubChapter = 0;
            SetCurrSubChapter();
        }
    }

    /// <summary>
    /// Called only from the left sub-chapter button, which appears when iSelectSubChapter is above
    /// 0, so the index stays non-negative.
    /// </summary>
    private void ToLeftSubChapter()
    {
        iSelectSubChapter--;
        SetCurrSubChapter();
    }

    private void ToRightSubChapter()
    {
        iSelectSubChapter++;
        SetCurrSubChapter();
    }

    /// <summary>
    /// Jumps to the chapter chosen from the list and starts at its first sub-chapter.
    /// </summary>
    private void ToChatper()
    {
        FubenManager.iSelectedChapterIndex = iClickChapterIndex;
        currChapter = FubenManager.GetCurrChapterInfo(currChapter, -1);
        if (currChapter != null && currChapter.subChapters != null && currChapter.subChapters.Length > 0)
        {
            iSelectSubChapter = 0;
            SetCurrSubChapter();
        }
    }

    /// <summary>
    /// Opens the checkpoint info GUI
    /// </summary>
    public void OpenCheckpointInfoGUI()
    {
        // Does nothing unless a checkpoint with a positive id was clicked.
        if (clickCheckpoint > 0)
        {
            Control.guiManager.OpenGUI(FubenInfoGUI.Instance(clickCheckpoint));
        }
    }

    public void OpenCloud()
    {
        cloudGUI.InitAttr(0, null);
    }
    /// <summary>
    /// Focus gates Action's input handling, every GUIEvent and whether checkpoint icons are
    /// enabled.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
    }
}
