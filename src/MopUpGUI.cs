/*
 * A singleton IMGUI window that shows the results of a sweep (mop-up) and offers further sweeps. A
 * server Message supplies the reward list; currency rewards are credited to the player at once,
 * and the rest are laid out in a scrollable grid seven to a row. Instance() sets the shared static
 * checkpoint, Init() builds the resources, and ModifyData or WelfareMopup fill in the rewards.
 * Each frame Action() drives scrolling and Draw() renders, while GUIEvent() dispatches button
 * clicks. Close() clears the static instance and checkpoint, so the next Instance() call returns a
 * new object whose fields stay unset until Init() runs.
 */
using System;

using UnityEngine;

public class MopUpGUI : IGUI
{
    /// <summary>
    /// Action updates scrolling only when the reward count exceeds this value.
    /// </summary>
    public const int MAX_PROP = 16;
    /// <summary>
    /// Rewards per grid row, used both for the row count and for each cell's x/y position in
    /// DrawAward.
    /// </summary>
    public const int PROP_PERLINE = 7;

    /// <summary>
    /// Event codes passed to GUIEvent; guiData.filterEvent is compared against these values.
    /// </summary>
    private const int EVENT_CLOSE = 0;
    private const int EVENT_SWEEP1 = 1;
    private const int EVENT_SWEEP5 = 2;
    private const int EVENT_CLICK_AWARD = 3;

    private GuiData guiData;
    private GUIResource guiRes;

    /// <summary>
    /// iCanTime holds how many sweeps are currently allowed, 0 to 5, and Window picks its button
    /// layout from it.
    /// </summary>
    private byte iSelectType;
    private int iCanTime;
    private byte iRealType;
    private int iScene;

    private Reward[] allAward;
    private Reward clickAward;
    private Rect outRect;
    private Rect slideRect;
    private int iMaxLine;
    private Slide awardSlide;

    /// <summary>
    /// Title suffix used in Window when no checkpoint is set.
    /// </summary>
    public static string strTrialName;//试炼扫荡需要
    private static MopUpGUI onhookGUI;
    /// <summary>
    /// Static and replaced on every Instance call; null means no checkpoint, which skips entry
    /// deduction and forces iCanTime to 0.
    /// </summary>
    private static CheckpointData currCheckpoint;

    private MopUpGUI() { }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void ModifyData(Message reMsg)
    {
        // Releases the previous result's icons before allAward is replaced, since FreeIcon walks
        // the current array.
        FreeIcon();

        iSelectType = reMsg.GetByte();
        iScene = reMsg.GetInt();
        iRealType = reMsg.GetByte();
        // Asked for five sweeps but the second byte is below five, so a bag-full tip is shown.
        if (iSelectType == 5 && iRealType < 5)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S.get("背包空间不足,扫荡结束!"), false));
        }
        // Per-reward read order must match the message layout exactly, or every later field is
        // misread.
        int iLength = reMsg.GetShort();
        allAward = new Reward[iLength];
        for (int i = 0; i < iLength; i++)
        {
            allAward[i] = new Reward();
            allAward[i].iType = reMsg.GetByte();
            allAward[i].id = reMsg.GetInt();
            allAward[i].iNum = reMsg.GetInt();
            allAward[i].strName = reMsg.GetString();
            allAward[i].strIcon = reMsg.GetString();
            allAward[i].iQuality = reMsg.GetByte();
            allAward[i].iPlayerLevel = reMsg.GetShort();
            allAward[i].strDes = reMsg.GetString();

            // Type 1 rewards are economic values: id is cast to the economic enum and iNum is
            // added to the player immediately.
            if (allAward[i].iType == 1)
            {
                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)allAward[i].id, allAward[i].iNum, 1, "副本扫荡获得");
            }
        }
        // Ceiling division, e.g. 15 rewards gives 15/7 = 2 plus 1 for the remainder, so 3 rows.
        iMaxLine = allAward.Length / PROP_PERLINE + (allAward.Length % PROP_PERLINE > 0 ? 1 : 0);
        // Scroll content height is rows times the cell height from rects[32].
        awardSlide.MaxLength = iMaxLine * guiRes.rects[32].height;

        // Resets the scrollbar thumb to its starting rect for the new list.
        slideRect = guiRes.rects[29];

        if (currCheckpoint != null)
        {
            FubenManager.ReduceEnterTime(iScene, iRealType);
        }

        // Recomputes allowed sweeps after entries and stamina changed.
        ModifyMopupTime(true, iSelectType);

        LoadIcon();
        guiData.isShow = true;
    }

    //福利副本扫荡
    public void WelfareMopup(string scene_name, Message reMsg)
    {
        // Stored statically because Window uses it as the title when no checkpoint is set. This
        // message carries only the reward list, so iScene and iRealType below keep the values from
        // the last ModifyData.
        strTrialName = scene_name;

        FreeIcon();

        int iLength = reMsg.GetShort();
        allAward = new Reward[iLength];
        for (int i = 0; i < iLength; i++)
        {
            allAward[i] = new Reward();
            allAward[i].iType = reMsg.GetByte();
            allAward[i].id = reMsg.GetInt();
            allAward[i].iNum = reMsg.GetInt();
            allAward[i].strName = reMsg.GetString();
            allAward[i].strIcon = reMsg.GetString();
            allAward[i].iQuality = reMsg.GetByte();
            allAward[i].iPlayerLevel = reMsg.GetShort();
            allAward[i].strDes = reMsg.GetString();

            if (allAward[i].iType == 1)
            {
                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)allAward[i].id, allAward[i].iNum, 1, "福利副本扫荡获得");
            }
        }
        iMaxLine = allAward.Length / PROP_PERLINE + (allAward.Length % PROP_PERLINE > 0 ? 1 : 0);

        if (currCheckpoint != null)
        {
            FubenManager.ReduceEnterTime(iScene, iRealType);
        }
        ModifyMopupTime(true, 1);
        LoadIcon();
    }

    /// <summary>
    /// Creates the singleton lazily but always overwrites the checkpoint, so calling with no
    /// argument switches to no-checkpoint mode.
    /// </summary>
    public static MopUpGUI Instance(CheckpointData check = null)
    {
        if (onhookGUI == null)
        {
            onhookGUI = new MopUpGUI();
        }
        currCheckpoint = check;
        return onhookGUI;
    }

    public void Init()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = (int)EnumGUI.MopUp;

        guiData.isSingleUI = true;
        guiRes = new GUIResource("MopUpGUI",true);
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The slide area is moved into screen space by the window origin, matching the screen
        // coordinates the input manager reports.
        awardSlide = new Slide(OffsetRect(guiRes.rects[31], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);

        // Panel rect in screen coordinates; a click outside it closes the window in Action.
        outRect = guiRes.rects[4];
        outRect.x += guiData.x;
        outRect.y += guiData.y;

        iCanTime = 0;
        ModifyMopupTime();
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect is unchanged.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;

        return src;
    }

    /// <summary>
    /// Sets iCanTime from the checkpoint. An iTotalEnterTime of -1 means no entry limit, and
    /// stamina alone then gives 5, 1 or 0. Otherwise the remaining entries are capped by how many
    /// sweeps the stamina covers. Example: total 3, bought 1, entered 2 leaves 2 entries; with
    /// stamina 10 and cost 6, 10 &lt; 12, so 10/6 = 1.
    /// </summary>
    private void ModifyMopupTime(bool reset = false, int type = -1)
    {
        if (currCheckpoint == null)
        {
            iCanTime = 0;
            return;
        }

        int iTotalEnterTime = -1;
        if (currCheckpoint !=null)
        {
            if (currCheckpoint.iTotalEnterTime != -1)
            {

                // Remaining entries = allowed + bought - already used.
                iTotalEnterTime = currCheckpoint.iTotalEnterTime + currCheckpoint.iHadBuyTime - currCheckpoint.iHadEnterTime;
            }

            // In the unlimited case only 5, 1 or 0 can result, never 2 to 4.
            if(iTotalEnterTime ==-1)
            {
                if (PlayerManager.player.iTiLi >= currCheckpoint.iSpentTili * 5)
                {
                    iCanTime = 5;
                }
                else if (PlayerManager.player.iTiLi >= currCheckpoint.iSpentTili)
                {
                    iCanTime = 1;
                }
                else
                {
                    iCanTime = 0;
                }

            }
            else
            {
                if (PlayerManager.player.iTiLi >= currCheckpoint.iSpentTili * iTotalEnterTime)
                {
                    iCanTime = iTotalEnterTime;
                }
                else
                {
                    iCanTime = PlayerManager.player.iTiLi / currCheckpoint.iSpentTili;

                }
                // Keeps the count in the 0–5 range that Window's layouts expect.
                iCanTime = Mathf.Clamp(iCanTime, 0, 5);
            }

            return;
        }
    }

    /// <summary>
    /// Loads a 60x60 texture for each non-null reward; paired with FreeIcon, which releases the
    /// same names.
    /// </summary>
    private void LoadIcon()
    {
        if (allAward != null)
        {
            foreach (Reward r in allAward)
            {
                if (r == null)
                {
                    continue;
                }
                r.texIcon = Resource.GetIcon(r.strIcon, 60, 60);
            }
        }
    }

    /// <summary>
    /// Releases each reward icon by name when the name is non-empty and drops the texture
    /// reference.
    /// </summary>
    private void FreeIcon()
    {
        if (allAward != null)
        {
            foreach (Reward r in allAward)
            {
                if (r == null)
                {
                    continue;
                }
                if (r.strIcon != null && r.strIcon != string.Empty)
                {
                    Resource.FreeIcon(r.strIcon);
                }
                r.texIcon = null;
            }
        }
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    /// <summary>
    /// Clearing the static fields makes the next Instance() build a fresh window.
    /// </summary>
    public void Close()
    {
        guiData.isShow = false;
        onhookGUI = null;
        guiData = null;
        currCheckpoint = null;
        guiRes.Free();
        FreeIcon();
    }

    /// <summary>
    /// Runs only while focused. A mouse press outside outRect closes the window, and with a long
    /// list the slide and scrollbar thumb are updated.
    /// </summary>
    public void Action()
    {
        if (guiData != null && guiData.isFocus)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
                if (!outRect.Contains(pos))
                {
                    GUIEvent(EVENT_CLOSE);
                }
            }
            if (allAward != null && allAward.Length > MAX_PROP)
            {
                awardSlide.Update();
                // Thumb offset = track height × scroll offset ÷ (content height − viewport
                // height). Example: MaxLength 400, viewport 200, offset -100 moves the thumb half
                // the track height down.
                slideRect.y = guiRes.rects[29].y + guiRes.rects[28].height * Mathf.Abs(awardSlide.CurrSlidePos) / (awardSlide.MaxLength - guiRes.rects[31].height);
                // Clamps the thumb so its bottom never passes the track's bottom.
                if (slideRect.y + slideRect.height > guiRes.rects[28].y + guiRes.rects[28].height)
                {
                    slideRect.y = guiRes.rects[28].y + guiRes.rects[28].height - slideRect.height;
                }
            }
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            guiData.OnStatus();
            // The group makes all guiRes rects relative to the window origin.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            Window(guiData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Three layouts by iCanTime. At 5 or more, both sweep buttons are live with yellow costs. From
    /// 1 to 4, sweep-five is grayed with a red cost. At 0, both are grayed and an exit button takes
    /// the sweep-five slot.
    /// </summary>
    private void Window(int windowId)
    {
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        GUI.DrawTexture(guiRes.rects[23], guiRes.images[23]);
        bool bEnabled = GUI.enabled;
        if (iCanTime >= 5)
        {
            if (currCheckpoint != null)
            {
                GUI.Label(guiRes.rects[5], string.Format(S.get("需要耗费<color=yellow>{0}</color>体力"), currCheckpoint.iSpentTili), CommonText.str20middleStyles[(int)EnumButtonState.Normal]);
                GUI.Label(guiRes.rects[2], string.Format(S.get("需要耗费<color=yellow>{0}</color>体力"), currCheckpoint.iSpentTili * 5), CommonText.str20middleStyles[(int)EnumButtonState.Normal]);
            }
            if (GUI.Button(guiRes.rects[1], S.get("扫荡一次"), CommonStyle.buttonStyle))
            {
                GUIEvent(EVENT_SWEEP1);
            }
            if (GUI.Button(guiRes.rects[7], S.get("扫荡五次"), CommonStyle.buttonStyle))
            {
                GUIEvent(EVENT_SWEEP5);
            }
        }
        else if (iCanTime >= 1)
        {
            if (currCheckpoint != null)
            {
                GUI.Label(guiRes.rects[5], string.Format(S.get("需要耗费<color=yellow>{0}</color>体力"), currCheckpoint.iSpentTili), CommonText.str20middleStyles[(int)EnumButtonState.Normal]);
                GUI.Label(guiRes.rects[2], string.Format(S.get("需要耗费<color=red>{0}</color>体力"), currCheckpoint.iSpentTili * 5), CommonText.str20middleStyles[(int)EnumButtonState.Normal]);
            }
            if (GUI.Button(guiRes.rects[1], S.get("扫荡一次"), CommonStyle.buttonStyle))
            {
                GUIEvent(EVENT_SWEEP1);
            }
            Graphics.DrawGrayTexture(guiRes.rects[7], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[7], S.get("扫荡五次"), CommonText.str24middleStyles[10], 1f, default(Color));
        }
        else
        {
            if (currCheckpoint != null)
            {
                GUI.Label(guiRes.rects[5], string.Format(S.get("需要耗费<color=red>{0}</color>体力"), currCheckpoint.iSpentTili), CommonText.str20middleStyles[(int)EnumButtonState.Normal]);
                Graphics.DrawGrayTexture(guiRes.rects[7], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[7], S.get("扫荡五次"), CommonText.str24middleStyles[10], 1f, default(Color));
            
            }
            Graphics.DrawGrayTexture(guiRes.rects[1], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[1], S.get("扫荡一次"), CommonText.str24middleStyles[10], 1f, default(Color));

            if (GUI.Button(guiRes.rects[7], S.get("退出"), CommonStyle.buttonStyle))
            {
                GUIEvent(EVENT_CLOSE);
            }
        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[6], 10);
        // The title uses the checkpoint name, or strTrialName when there is no checkpoint.
        if (currCheckpoint != null)
        {
            MyGUI.Label(guiRes.rects[38], string.Format(S.get("扫荡.{0}"), currCheckpoint.strName), CommonText.str30middleStyles[(int)EnumButtonState.Normal], 1f, default(Color));
        }
        else
        {
            MyGUI.Label(guiRes.rects[38], string.Format(S.get("扫荡.{0}"),strTrialName), CommonText.str30middleStyles[(int)EnumButtonState.Normal], 1f, default(Color));

        }
        DrawAward();
    }

    /// <summary>
    /// Draws the track, and if there are rewards, the thumb and a clipped grid inside rects[31].
    /// </summary>
    private void DrawAward()
    {
        GUI.DrawTexture(guiRes.rects[28], guiRes.images[28]);
        if (allAward == null || allAward.Length < 1)
        {
            return;
        }
        GUI.DrawTexture(slideRect, guiRes.images[29]);
        GUI.BeginGroup(guiRes.rects[31]);
        Rect r = new Rect(guiRes.rects[32]);
        for (int i = 0; i < allAward.Length; i++)
        {
            r = new Rect(guiRes.rects[32]);
            // Cell position example: i = 9 gives column 9 % 7 = 2 and row 9 / 7 = 1, shifted
            // vertically by the slide offset.
            r.x = i % PROP_PERLINE * guiRes.rects[32].width;
            r.y = i / PROP_PERLINE * guiRes.rects[32].height + awardSlide.CurrSlidePos;
            Graphics.DrawRewardInfo(r, allAward[i], true);
            // Short-circuit: the invisible button is only evaluated while awardSlide.IsClick is
            // true.
            if (awardSlide.IsClick && GUI.Button(r, string.Empty, GUIStyle.none))
            {
                clickAward = allAward[i];
                GUIEvent(EVENT_CLICK_AWARD);
            }
        }
        GUI.EndGroup();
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

    /// <summary>
    /// Checks run in order: the event filter, then recording the event type on guiManager (even if
    /// later checks stop it), then focus and input state, then the guide manager. Sweep events
    /// request 1 or 5 sweeps using the checkpoint id.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
        {
            return;
        }
        Control.guiManager.currentGUIEventType = eventType;
        if (!guiData.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }
        switch (eventType)
        {
            case EVENT_CLOSE:
                Control.guiManager.CloseGUI(guiData.id);
                break;
            case EVENT_SWEEP1:
                FubenManager.HandleMopUp(true, currCheckpoint.iCheckPointId, 1, null);
                break;
            case EVENT_SWEEP5:
                FubenManager.HandleMopUp(true, currCheckpoint.iCheckPointId, 5, null);
                break;
            case EVENT_CLICK_AWARD:
                if (clickAward != null)
                {
                    Control.packageManager.ViewReward(clickAward);
                }
                break;
        }
    }

    /// <summary>
    /// Scrolling input is enabled and disabled together with focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        awardSlide.Enable = ok;
    }
}
