/*
 * Shows a scrollable list of collection-activity entries inside the content area of a parent
 * PayActivityMainGUI. Each row shows an entry's icon, its required items with how many the bag
 * holds, a remaining-count line and a claim button. Init builds the layout and calls the activity
 * manager's HandleCollectionInit; UpdateData then copies the manager's activity, sizes the scroll
 * content and loads icons, and only after that does Draw paint the list. Action drives the slider
 * offset and counts down leftTime, while clicks set selectCollection or curSelectReward and go
 * through GUIEvent. Close frees the textures, icons and layout, so nothing is drawn afterwards.
 */
using UnityEngine;


public class CollectionActivityGUI : IGUI
{

    private GUIResource guiRes;
    private GuiData gdata;

    /// <summary>
    /// Activity data copied from the prerogative activity manager by UpdateData; it stays null
    /// until then.
    /// </summary>
    public CollectionActivity collectionActivity;
    /// <summary>
    /// Entry chosen by the last icon or claim click; GUIEvent reads it for GET_AWARD and
    /// VIEW_REWARD.
    /// </summary>
    public CollectionActivity.Collection selectCollection;
    /// <summary>
    /// Required item chosen by the last click on a need icon; it is passed to ViewReward for
    /// VIEW_PROP.
    /// </summary>
    private Reward curSelectReward;

    private SliderControl sliderControl;
    /// <summary>
    /// Vertical scroll offset from the slider, applied as the y of the inner list group.
    /// </summary>
    private float fSliderY;
    /// <summary>
    /// Height of the whole list, which is rectangle 25's height once per entry.
    /// </summary>
    private float fTotalHeight;
    private PayActivityMainGUI pam;

    /// <summary>
    /// Stays false until UpdateData finds activity data; Draw paints nothing while it is false.
    /// </summary>
    public bool drawFlag = false;

    /// <summary>
    /// Screen offset of the parent's content area, used so the slider's rectangle lines up with the
    /// list that is drawn inside nested groups.
    /// </summary>
    private int TEMP_X = 0;
    private int TEMP_Y = 0;

    private Texture2D[] texNew;

    public CollectionActivityGUI(PayActivityMainGUI pam)
    {
        this.pam = pam;
    }
    #region IGUI implementation

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        drawFlag = false;

        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)WindowID.WindowID_CollectionActivity;
        guiRes = new GUIResource("CollectionActivityGUI", true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;

        // Parent window position plus its content rectangle position: a parent at x 100 with
        // content at x 30 gives 130. Drawing uses group-local coordinates, but the slider gets
        // rectangle 27 shifted by this amount, together with the parent's GuiData.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        sliderControl = new SliderControl(new Rect(guiRes.rects[27].x + TEMP_X, guiRes.rects[27].y + TEMP_Y, guiRes.rects[27].width, guiRes.rects[27].height), Control.inputManager, pam.GetGUIData());


        // UpdateData later reads collectionActivi from the same manager.
        Control.prerogativeActivityManager.HandleCollectionInit(true);

        texNew = new Texture2D[2];
        texNew[0] = Resource.LoadUI("ui_new_001", typeof(Texture2D));
        texNew[1] = Resource.LoadUI("ui_new_002", typeof(Texture2D));
    }

    public void UpdateData()
    {
        if (Control.prerogativeActivityManager.collectionActivi != null)
        {
            collectionActivity = Control.prerogativeActivityManager.collectionActivi;
            if (collectionActivity.collections != null)
            {
                // Example: 4 entries with 120-high rows give 480, the content height later passed
                // to the slider.
                fTotalHeight = guiRes.rects[25].height * collectionActivity.collections.Length;
            }
            // Icons load before drawFlag is set, so textures are already assigned when Draw starts
            // painting rows.
            LoadIcon();

            drawFlag = true;
        }

    }

    /// <summary>
    /// Loads a texture for each non-null entry and for each of its non-null required items, storing
    /// it on the data object; FreeIcon releases them by the same names.
    /// </summary>
    private void LoadIcon()
    {
        if (collectionActivity == null)
        {
            return;
        }



        if (collectionActivity.collections != null && collectionActivity.collections.Length > 0)
        {
            for (int i = 0; i < collectionActivity.collections.Length; i++)
            {
                if (collectionActivity.collections[i] == null)
                {
                    continue;
                }
                collectionActivity.collections[i].iconTex = Resource.GetIcon(collectionActivity.collections[i].icon, 1, 1, false);

                if (collectionActivity.collections[i].collectNeeds != null && collectionActivity.collections[i].collectNeeds.Length > 0)
                {
                    for (int a = 0; a < collectionActivity.collections[i].collectNeeds.Length; a++)
                    {
                        if (collectionActivity.collections[i].collectNeeds[a] == null)
                        {
                            continue;
                        }
                        collectionActivity.collections[i].collectNeeds[a].texIcon = Resource.GetIcon(collectionActivity.collections[i].collectNeeds[a].strIcon, 1, 1, false);
                    }
                }

            }

        }

    }
    /// <summary>
    /// Releases the textures by the icon names LoadIcon used, so collectionActivity must still be
    /// set when this runs.
    /// </summary>
    private void FreeIcon()
    {
        if (collectionActivity == null)
        {
            return;
        }


        if (collectionActivity.collections != null && collectionActivity.collections.Length > 0)
        {
            for (int i = 0; i < collectionActivity.collections.Length; i++)
            {
                if (collectionActivity.collections[i] == null)
                {
                    continue;
                }
                Resource.FreeIcon(collectionActivity.collections[i].icon);
                if (collectionActivity.collections[i].collectNeeds != null && collectionActivity.collections[i].collectNeeds.Length > 0)
                {
                    for (int a = 0; a < collectionActivity.collections[i].collectNeeds.Length; a++)
                    {
                        if (collectionActivity.collections[i].collectNeeds[a] == null)
                        {
                            continue;
                        }
                        Resource.FreeIcon(collectionActivity.collections[i].collectNeeds[a].strIcon);
                    }
                }

            }

        }

    }

    /// <summary>
    /// After teardown, gdata and pam are null, which makes the checks in Draw and Action skip all
    /// work; the icons are freed while collectionActivity still refers to the data.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;
        sliderControl = null;



        FreeIcon();
        pam = null;
        if (texNew != null)
        {
            for (int a = 0; a < texNew.Length; a++)
            {
                Resources.UnloadAsset(texNew[a]);
                texNew[a] = null;
            }
            texNew = null;
        }
    }

    /// <summary>
    /// Needs Init first, since gdata is created there.
    /// </summary>
    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            if (sliderControl != null)
            {
                // The slider turns the total content height into the current offset that Window
                // applies.
                fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
            }


            if (collectionActivity == null)
            {
                return;
            }
            // Counts the remaining time down by frame time and clamps it: 0.01 left with a 0.016
            // frame gives -0.006, which is clamped to 0, after which the check stops further
            // changes.
            if (collectionActivity.leftTime > 0)
            {
                collectionActivity.leftTime -= Time.deltaTime;
                collectionActivity.leftTime = Mathf.Clamp(collectionActivity.leftTime, 0, 10000000);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && drawFlag && pam != null)
        {
            // Window draws in coordinates local to the parent's content rectangle; the flashing
            // arrow is drawn after the group closes.
            GUI.BeginGroup(pam.SonGUIRect);
            Window();
            GUI.EndGroup();
            if (sliderControl != null)
            {
                sliderControl.DrawFlashingArrow(false);
            }
        }
    }

    private void Window()
    {

        Graphics.DrawTextureWithPixBorder(guiRes.rects[18], guiRes.images[18], 50);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[17], guiRes.images[17], 30);
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);

        MyGUI.Label(guiRes.rects[9], S._("活动时间："), CommonText.str16leftStyles[0]);
        MyGUI.Label(guiRes.rects[6], S._("活动说明："), CommonText.str16leftStyles[0]);

        if (collectionActivity != null)
        {
            MyGUI.Label(guiRes.rects[7], collectionActivity.activityTime, CommonText.str16leftStyles[0]);
            MyGUI.Label(guiRes.rects[8], collectionActivity.activityDesc, CommonText.str16leftStyles[0]);

            if (collectionActivity.collections != null && collectionActivity.collections.Length > 0)
            {
                // The outer group clips the list to rectangle 27, and the inner group, shifted by
                // fSliderY and fTotalHeight tall, scrolls the rows within it.
                GUI.BeginGroup(guiRes.rects[27]);
                GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[27].width, fTotalHeight));
                for (int i = 0; i < collectionActivity.collections.Length; i++)
                {
                    // Layout rectangles are in content-area coordinates; subtracting rectangle
                    // 27's origin makes them local to the list, and each row moves down one row
                    // height. Example: rectangle 27 at y 100, a row height of 120 and row 2 give
                    // dyy = 140.
                    float dxx = -guiRes.rects[27].x;
                    float dyy = -guiRes.rects[27].y + i * guiRes.rects[25].height;
                    Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[20].x + dxx, guiRes.rects[20].y + dyy, guiRes.rects[20].width, guiRes.rects[20].height), guiRes.images[20], 10);
                    MyGUI.Label(new Rect(guiRes.rects[10].x + dxx, guiRes.rects[10].y + dyy, guiRes.rects[10].width, guiRes.rects[10].height), collectionActivity.collections[i].title, CommonText.str20middleStyles[5]);
                    // Draws the frame and then the entry icon at the same rectangle; an invisible
                    // button over both opens the reward preview.
                    GUI.DrawTexture(new Rect(guiRes.rects[4].x + dxx, guiRes.rects[4].y + dyy, guiRes.rects[4].width, guiRes.rects[4].height), guiRes.images[4]);
                    GUI.DrawTexture(new Rect(guiRes.rects[4].x + dxx, guiRes.rects[4].y + dyy, guiRes.rects[4].width, guiRes.rects[4].height), collectionActivity.collections[i].iconTex);

                    if (GUI.Button(new Rect(guiRes.rects[4].x + dxx, guiRes.rects[4].y + dyy, guiRes.rects[4].width, guiRes.rects[4].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        // The click only acts when the slider reports IsClick.
                        if (sliderControl.IsClick)
                        {
                            selectCollection = collectionActivity.collections[i];
                            GUIEvent((int)GUIEVENT.VIEW_REWARD);
                        }

                    }
                    // Type 1 entries alternate between two textures every quarter second:
                    // Time.time 10.1 leaves 0.1 and shows the first, while 10.3 leaves 0.3 and
                    // shows the second. Type 2 entries show rectangle 53's image instead.
                    if (collectionActivity.collections[i].type == 1)
                    {
                        if (Time.time % 0.5 < 0.25)
                        {
                            GUI.DrawTexture(new Rect(guiRes.rects[35].x + dxx, guiRes.rects[35].y + dyy, guiRes.rects[35].width, guiRes.rects[35].height), texNew[0]);
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(guiRes.rects[35].x + dxx, guiRes.rects[35].y + dyy, guiRes.rects[35].width, guiRes.rects[35].height), texNew[1]);
                        }
                    }

                    else if (collectionActivity.collections[i].type == 2)
                    {
                        GUI.DrawTexture(new Rect(guiRes.rects[53].x + dxx, guiRes.rects[53].y + dyy, guiRes.rects[53].width, guiRes.rects[53].height), guiRes.images[53]);
                    }

                    GUI.DrawTexture(new Rect(guiRes.rects[34].x + dxx, guiRes.rects[34].y + dyy, guiRes.rects[34].width, guiRes.rects[34].height), guiRes.images[34]);
                    GUI.Label(new Rect(guiRes.rects[36].x + dxx, guiRes.rects[36].y + dyy, guiRes.rects[36].width, guiRes.rects[36].height), "x1", CommonText.str16middleStyles[0]);
                    GUI.Label(new Rect(guiRes.rects[11].x + dxx, guiRes.rects[11].y + dyy, guiRes.rects[11].width, guiRes.rects[11].height), S._("所需条件:"), CommonText.str20leftStyles[0]);
                    if (collectionActivity.collections[i].collectNeeds != null && collectionActivity.collections[i].collectNeeds.Length > 0)
                    {
                        // Needs sit in a group at rectangle 39, each one rectangle 40's width
                        // further right: with a width of 80, need 2 starts 160 to the right of
                        // need 0.
                        GUI.BeginGroup(new Rect(guiRes.rects[39].x + dxx, guiRes.rects[39].y + dyy, guiRes.rects[39].width, guiRes.rects[39].height));
                        for (int j = 0; j < collectionActivity.collections[i].collectNeeds.Length; j++)
                        {
                            if (collectionActivity.collections[i].collectNeeds[j] == null)
                            {
                                continue;
                            }
                            float xx = -guiRes.rects[39].x + j * guiRes.rects[40].width;
                            float yy = -guiRes.rects[39].y;
                            // The quality background is indexed by iQuality, so that value has to
                            // fall within PropsColorBGSquare's range.
                            GUI.DrawTexture(new Rect(guiRes.rects[12].x + xx, guiRes.rects[12].y + yy, guiRes.rects[12].width, guiRes.rects[12].height), CommonTexture2.PropsColorBGSquare[collectionActivity.collections[i].collectNeeds[j].iQuality]);
                            GUI.DrawTexture(new Rect(guiRes.rects[12].x + xx, guiRes.rects[12].y + yy, guiRes.rects[12].width, guiRes.rects[12].height), collectionActivity.collections[i].collectNeeds[j].texIcon);
                            GUI.DrawTexture(new Rect(guiRes.rects[37].x + xx, guiRes.rects[37].y + yy, guiRes.rects[37].width, guiRes.rects[37].height), guiRes.images[34]);
                            GUI.Label(new Rect(guiRes.rects[38].x + xx, guiRes.rects[38].y + yy, guiRes.rects[38].width, guiRes.rects[38].height), collectionActivity.collections[i].collectNeeds[j].strName, CommonText.str16middleStyles[0]);
                            // The bag count is looked up for every need on every drawn frame; the
                            // label style switches between index 1 and index 7 depending on
                            // whether the count reaches iNum.
                            int count = Control.packageManager.GetPropsMoneyCountByID(collectionActivity.collections[i].collectNeeds[j].id, (int)eUpdateType.UPDATE_BAG);
                            if (count >= collectionActivity.collections[i].collectNeeds[j].iNum)
                            {
                                GUI.Label(new Rect(guiRes.rects[26].x + xx, guiRes.rects[26].y + yy, guiRes.rects[26].width, guiRes.rects[26].height), string.Format("({0}/{1})", count, collectionActivity.collections[i].collectNeeds[j].iNum), CommonText.str18middleStyles[1]);

                            }
                            else
                            {
                                GUI.Label(new Rect(guiRes.rects[26].x + xx, guiRes.rects[26].y + yy, guiRes.rects[26].width, guiRes.rects[26].height), string.Format("({0}/{1})", count, collectionActivity.collections[i].collectNeeds[j].iNum), CommonText.str18middleStyles[7]);

                            }
                            if (GUI.Button(new Rect(guiRes.rects[12].x + xx, guiRes.rects[12].y + yy, guiRes.rects[12].width, guiRes.rects[12].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
                            {
                                if (sliderControl.IsClick)
                                {
                                    curSelectReward = collectionActivity.collections[i].collectNeeds[j];
                                    GUIEvent((int)GUIEVENT.VIEW_PROP);
                                }

                            }
                        }
                        GUI.EndGroup();

                        // Three cases: a positive server-wide count is shown, and claiming is
                        // enabled when IsCanGet holds; a negative value shows the daily line; zero
                        // draws neither a count label nor a button. Entries with no needs reach
                        // none of these.
                        if (collectionActivity.collections[i].serverLeftCount > 0)
                        {
                            GUI.Label(new Rect(guiRes.rects[13].x + dxx, guiRes.rects[13].y + dyy, guiRes.rects[13].width, guiRes.rects[13].height), string.Format("{0}{1}", S._("全服:"), collectionActivity.collections[i].serverLeftCount), CommonText.str18middleStyles[0]);

                            if (IsCanGet(collectionActivity.collections[i]))
                            {
                                if (MyGUI.Button(new Rect(guiRes.rects[5].x + dxx, guiRes.rects[5].y + dyy, guiRes.rects[5].width, guiRes.rects[5].height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                                {
                                    if (sliderControl.IsClick)
                                    {
                                        selectCollection = collectionActivity.collections[i];
                                        GUIEvent((int)GUIEVENT.GET_AWARD);
                                    }

                                }
                            }
                            else
                            {
                                // The greyed version is only a texture and a label, not a button,
                                // so it takes no clicks.
                                Graphics.DrawGrayTexture(new Rect(guiRes.rects[5].x + dxx, guiRes.rects[5].y + dyy, guiRes.rects[5].width, guiRes.rects[5].height), CommonStyle.buttonStyle.normal.background);
                                MyGUI.Label(new Rect(guiRes.rects[5].x + dxx, guiRes.rects[5].y + dyy, guiRes.rects[5].width, guiRes.rects[5].height), S._("领取"), CommonText.str24middleStyles[10]);
                            }



                        }
                        else if (collectionActivity.collections[i].serverLeftCount < 0)
                        {
                            if (collectionActivity.collections[i].leftCount > 0)
                            {
                                GUI.Label(new Rect(guiRes.rects[23].x + dxx, guiRes.rects[23].y + dyy, guiRes.rects[23].width, guiRes.rects[23].height), string.Format("{0}{1}", S._("每天:"), "(" + collectionActivity.collections[i].leftCount + "/" + collectionActivity.collections[i].totalCount + ")"), CommonText.str18middleStyles[1]);
                            }
                            else
                            {
                                GUI.Label(new Rect(guiRes.rects[23].x + dxx, guiRes.rects[23].y + dyy, guiRes.rects[23].width, guiRes.rects[23].height), string.Format("{0}{1}", S._("每天:"), "(" + collectionActivity.collections[i].leftCount + "/" + collectionActivity.collections[i].totalCount + ")"), CommonText.str18middleStyles[7]);
                            }
                            // Only -1 allows claiming, and then only with daily claims left and
                            // every need met; any other negative value always shows the greyed
                            // button.
                            if (collectionActivity.collections[i].serverLeftCount == -1)
                            {
                                if (collectionActivity.collections[i].leftCount > 0 && IsCanGet(collectionActivity.collections[i]))
                                {
                                    if (MyGUI.Button(new Rect(guiRes.rects[5].x + dxx, guiRes.rects[5].y + dyy, guiRes.rects[5].width, guiRes.rects[5].height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                                    {
                                        if (sliderControl.IsClick)
                                        {
                                            selectCollection = collectionActivity.collections[i];
                                            GUIEvent((int)GUIEVENT.GET_AWARD);
                                        }

                                    }
                                }
                                else
                                {
                                    Graphics.DrawGrayTexture(new Rect(guiRes.rects[5].x + dxx, guiRes.rects[5].y + dyy, guiRes.rects[5].width, guiRes.rects[5].height), CommonStyle.buttonStyle.normal.background);
                                    MyGUI.Label(new Rect(guiRes.rects[5].x + dxx, guiRes.rects[5].y + dyy, guiRes.rects[5].width, guiRes.rects[5].height), S._("领取"), CommonText.str24middleStyles[10]);
                                }
                            }
                            else {
                                Graphics.DrawGrayTexture(new Rect(guiRes.rects[5].x + dxx, guiRes.rects[5].y + dyy, guiRes.rects[5].width, guiRes.rects[5].height), CommonStyle.buttonStyle.normal.background);
                                MyGUI.Label(new Rect(guiRes.rects[5].x + dxx, guiRes.rects[5].y + dyy, guiRes.rects[5].width, guiRes.rects[5].height), S._("领取"), CommonText.str24middleStyles[10]);
                            }
                        }

                    }

                }


                GUI.EndGroup();
                GUI.EndGroup();
            }
        }
    }

    /// <summary>
    /// Returns false for a null entry, null needs or an empty needs array. Null needs are skipped,
    /// so an array holding only nulls returns true. Example: needs of 5 with 7 held and of 2 with 1
    /// held return false at the second need.
    /// </summary>
    private bool IsCanGet (CollectionActivity.Collection collection )
    {
        if (collection == null)
        {
            return false;
        }
        if (collection.collectNeeds == null)
        {
            return false;
        }
        if (collection.collectNeeds.Length > 0)
        {
            for (int j = 0; j < collection.collectNeeds.Length; j++)
            {
                if (collection.collectNeeds[j] == null)
                {
                    continue;
                }
                int count = Control.packageManager.GetPropsMoneyCountByID(collection.collectNeeds[j].id, (int)eUpdateType.UPDATE_BAG);
                if (count < collection.collectNeeds[j].iNum)
                { 
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the focus and input checks, so it is set even when the
        // event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
            return;


        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

        switch (eventType)
        {
            case (int)GUIEVENT.CLOSE:
                Control.guiManager.CloseGUI((int)WindowID.WindowID_CollectionActivity);
                break;

            case (int)GUIEVENT.GET_AWARD:

                // Sends the claim for the selected entry's id.
                Control.prerogativeActivityManager.HandleGetAwards(true, 2, selectCollection.id);
                break;
            case (int)GUIEVENT.VIEW_PROP:
                Control.packageManager.ViewReward(curSelectReward);

                break;
            case (int)GUIEVENT.VIEW_REWARD:
                // Opens a reward viewer with the selected entry's awards, titled with that entry's
                // title.
                Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(selectCollection.award, string.Format(S._("{0}奖励"), selectCollection.title)));
                break;
        }
    }

    /// <summary>
    /// Focus gates Action and GUIEvent and is passed on to the slider.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return gdata;
    }
    #endregion
}
