/*
 * Runs a paid lottery panel drawn inside the child area of a pay-activity window. Init loads
 * layout resources and dice textures and calls the bless manager's Init. UpdateData copies the
 * manager's values into fields, starts a countdown event and turns drawing on. The roll button
 * checks diamonds and VIP level and then opens a confirm dialog, whose OK handler starts the spin
 * and calls the manager's Get. Action keeps spinning until the manager sets isReturn, then flies a
 * diamond icon from the winning cell and shows the amount won.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpiritBlessGUI : IGUI
{
    private GuiData gdata;
    private GUIResource guiRes;
    private PayActivityMainGUI pam;
    /// <summary>
    /// Set in Init to the parent window's position plus the child rect's offset.
    /// </summary>
    private int TEMP_X;
    private int TEMP_Y;

    /// <summary>
    /// Stays false until UpdateData has filled spiritList and notices, which ShowArea reads without
    /// null checks.
    /// </summary>
    public bool drawFlag;
    /// <summary>
    /// Six cell pictures taken from images 2 to 7, in the same order as spiritList.
    /// </summary>
    private List<Texture2D> spiritPics = new List<Texture2D>();
    private List<Rect> noticeRects = new List<Rect>();
    /// <summary>
    /// Per-cell diamond icon rects; the entry at rollNum is where the flying icon starts.
    /// </summary>
    private List<Rect> diamondRect = new List<Rect>();
    /// <summary>
    /// Diamond amount for each cell, taken from the manager; its count decides how many cells
    /// ShowArea draws.
    /// </summary>
    private List<int> spiritList;
    private List<Notice> notices;
    /// <summary>
    /// Countdown event registered with eventTimerManager; ShowArea reads the remaining time from
    /// it.
    /// </summary>
    private SpiritBlessEvent sbe;
    private int costDiamond;
    private int limitVip;
    private int maxDiamond;
    private string startTime;
    private string endTime;
    private string desc;

    private bool isAnimating;
    private bool isFlying;
    /// <summary>
    /// Seconds left in the current spin window. When it expires before a result has arrived, it is
    /// reset to 3.
    /// </summary>
    private float currentAnimationTime;
    /// <summary>
    /// Cell highlighted during the spin, from 0 to 5.
    /// </summary>
    private int currentLuckyCount;
    private Rect startFlyRect;
    private Rect endFlyRect;
    /// <summary>
    /// Multiplier on endFlyRect's size while the icon flies.
    /// </summary>
    private float scaleSize;
    private float startX;
    private float startY;
    private float endX;
    private float endY;
    private float currentX;
    private float currentY;
    private float currentFlyTime;

    // 掷骰子
    private Texture2D[] texLuckySZ;
    /// <summary>
    /// Four animation frames for the spinning die; texLuckySZ holds six still faces indexed by
    /// rollNum.
    /// </summary>
    private Texture2D[] texLuckySZgif;

    /// <summary>
    /// Init must run after this, because Init reads the parent's GUI data and SonGUIRect.
    /// </summary>
    public SpiritBlessGUI(PayActivityMainGUI mainGUI)
    {
        this.pam = mainGUI;
    }

    /// <summary>
    /// Must be called after Init, since guiRes is null until then.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }
    public void Init()
    {
        this.drawFlag = false;

        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = (int)EnumGuiIDDEFINE.SpiritBlessGUI;

        this.guiRes = new GUIResource("SpiritBlessGUI", true, 0, 0);

        this.gdata.x = (int)this.guiRes.ox;
        this.gdata.y = (int)this.guiRes.oy;
        this.gdata.width = this.guiRes.width;
        this.gdata.height = this.guiRes.height;

        this.TEMP_X = (int)this.pam.GetGUIData().x + (int)this.pam.SonGUIRect.x;
        this.TEMP_Y = (int)this.pam.GetGUIData().y + (int)this.pam.SonGUIRect.y;

        // One picture per cell, so image 2 shows cell 0 and image 7 shows cell 5.
        this.spiritPics = new List<Texture2D>();
        this.spiritPics.Add(this.guiRes.images[2]);
        this.spiritPics.Add(this.guiRes.images[3]);
        this.spiritPics.Add(this.guiRes.images[4]);
        this.spiritPics.Add(this.guiRes.images[5]);
        this.spiritPics.Add(this.guiRes.images[6]);
        this.spiritPics.Add(this.guiRes.images[7]);

        this.noticeRects = new List<Rect>();
        // Three rows for winner notices; ShowArea draws no more notices than this.
        this.noticeRects.Add(this.guiRes.rects[42]);
        this.noticeRects.Add(this.guiRes.rects[43]);
        this.noticeRects.Add(this.guiRes.rects[44]);

        // Rects 17, 23, 27, 31, 35 and 39 give cell 0 to cell 5 in order.
        this.diamondRect.Add(this.guiRes.rects[17]);
        this.diamondRect.Add(this.guiRes.rects[23]);
        this.diamondRect.Add(this.guiRes.rects[27]);
        this.diamondRect.Add(this.guiRes.rects[31]);
        this.diamondRect.Add(this.guiRes.rects[35]);
        this.diamondRect.Add(this.guiRes.rects[39]);

        this.startFlyRect = this.diamondRect[0];
        // Rect 9 is where ShowArea draws the cost diamond icon, so the flying icon ends there.
        this.endFlyRect = this.guiRes.rects[9];
        this.endX = endFlyRect.x;
        this.endY = endFlyRect.y;

        // Loads both dice texture arrays; they are loaded only when still null.
        FreeLuckyLotterySZ(false);

        // Drawing stays off after this until UpdateData runs.
        Control.spiritBlessManager.Init(true, null);
    }
    public void UpdateData()
    {
        this.spiritList = Control.spiritBlessManager.spiritDiamons;
        this.notices = Control.spiritBlessManager.notices;
        this.costDiamond = Control.spiritBlessManager.costDiamond;
        this.limitVip = Control.spiritBlessManager.limitVip;
        this.maxDiamond = Control.spiritBlessManager.maxDiamond;
        this.startTime = Control.spiritBlessManager.startTime;
        this.endTime = Control.spiritBlessManager.endTime;
        this.desc = Control.spiritBlessManager.desc;

        // DateTime.Parse throws on a null or unparseable endTime. TotalSeconds is truncated by the
        // cast, so an end time 90.7 seconds ahead gives 90, and a past end time gives a negative
        // count.
        DateTime et = DateTime.Parse(this.endTime);
        TimeSpan diff = et - DateTime.Now;
        // Removes the old countdown first, so repeated updates keep only one event registered.
        if (sbe != null)
            Control.eventTimerManager.Del(sbe);
        this.sbe = new SpiritBlessEvent((int)diff.TotalSeconds, true);
        Control.eventTimerManager.Add(sbe);
        this.drawFlag = true;
    }

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
        this.gdata.isShow = true;
    }

    public void Close()
    {
        // With pam and gdata null, Draw and Action return at once.
        this.pam = null;
        this.gdata = null;

        if (this.guiRes != null)
        {
            this.guiRes.Free();
            this.guiRes = null;
        }

        if (this.spiritPics != null)
        {
            this.spiritPics.Clear();
            this.spiritPics = null;
        }

        if (this.noticeRects != null)
        {
            this.noticeRects.Clear();
            this.noticeRects = null;
        }

        this.spiritList = null;
        if (this.notices != null)
        {
            this.notices.Clear();
            this.notices = null;
        }

        if (this.sbe != null)
            Control.eventTimerManager.Del(this.sbe);

        // Releases the dice textures under the same names they were loaded with.
        FreeLuckyLotterySZ(true);
    }

    /// <summary>
    /// Called from the confirm dialog's OK handler before the roll request, so the spin starts at
    /// cell 0 with a 3-second window.
    /// </summary>
    public void StartAnimat()
    {
        this.isAnimating = true;
        this.currentAnimationTime = 3f;
        this.currentLuckyCount = 0;
    }

    public void Action()
    {
        // Neither the spin nor the flight advances while the panel lacks focus.
        if (gdata == null || !gdata.isFocus)
            return;

        if (this.isAnimating)
        {
            if (this.currentAnimationTime > 0)
            {
                this.currentAnimationTime -= Time.deltaTime;

                // The fractional second is split into six bands, 0.16 s each except the last at
                // 0.2 s, so the highlight cycles through cells 0 to 5 once a second. For example,
                // Time.time 12.5 gives 0.5, below 0.64, so cell 3 is lit. The sound call is made
                // on every frame of the spin.
                if (Time.time % 1f < 0.16f)
                {
                    this.currentLuckyCount = 0;
                    Control.audioManager.PlaySound("yx_ui_baoshicc", 0, 0);
                }
                else if (Time.time % 1f < 0.32f)
                {
                    this.currentLuckyCount = 1;
                    Control.audioManager.PlaySound("yx_ui_baoshicc", 0, 0);
                }
                else if (Time.time % 1f < 0.48f)
                {
                    this.currentLuckyCount = 2;
                    Control.audioManager.PlaySound("yx_ui_baoshicc", 0, 0);
                }
                else if (Time.time % 1f < 0.64f)
                {
                    this.currentLuckyCount = 3;
                    Control.audioManager.PlaySound("yx_ui_baoshicc", 0, 0);
                }
                else if (Time.time % 1f < 0.8f)
                {
                    this.currentLuckyCount = 4;
                    Control.audioManager.PlaySound("yx_ui_baoshicc", 0, 0);
                }
                else if (Time.time % 1f < 1)
                {
                    this.currentLuckyCount = 5;
                    Control.audioManager.PlaySound("yx_ui_baoshicc", 0, 0);
                }
            }
            else
            {
                // Once the window ends, a result flagged by the manager stops the spin. Without a
                // result, the window restarts, so spinning continues until one arrives.
                if (Control.spiritBlessManager.isReturn)
                {
                    // Clearing the flag keeps the same result from starting a second flight.
                    Control.spiritBlessManager.isReturn = false;
                    this.currentAnimationTime = 0;
                    this.isAnimating = false;

                    // rollNum indexes diamondRect here, so it must be between 0 and 5.
                    this.startFlyRect = this.diamondRect[Control.spiritBlessManager.rollNum];
                    this.scaleSize = 2;
                    this.startX = startFlyRect.x;
                    this.startY = startFlyRect.y;

                    // The flight lasts one second, and currentFlyTime counts down from 1 to 0.
                    this.currentFlyTime = 1;
                    this.isFlying = true;
                }
                else
                {
                    this.currentAnimationTime = 3f;
                }
            }
        }
        else if (this.isFlying)
        {
            if (this.currentFlyTime > 0)
            {
                currentFlyTime -= Time.deltaTime;

                // The outer branches clamp t at its ends. In between, t is the time left: with
                // 0.25 s left the icon sits a quarter of the way from endX back to startX, with
                // scale 1.75. The icon therefore moves from the winning cell toward the cost icon
                // while growing from 1x to 2x.
                if (currentFlyTime / 1f >= 1)
                {
                    this.currentX = Mathf.Lerp(endX, startX, 0);
                    this.currentY = Mathf.Lerp(endY, startY, 0);
                    this.scaleSize = Mathf.Lerp(2, 1, 0);
                }
                else if (currentFlyTime / 1f <= 0)
                {
                    this.currentX = Mathf.Lerp(endX, startX, 1);
                    this.currentY = Mathf.Lerp(endY, startY, 1);
                    this.scaleSize = Mathf.Lerp(2, 1, 1);
                }
                else
                {
                    this.currentX = Mathf.Lerp(endX, startX, currentFlyTime / 1);
                    this.currentY = Mathf.Lerp(endY, startY, currentFlyTime / 1);
                    this.scaleSize = Mathf.Lerp(2, 1, currentFlyTime / 1);
                }
            }
            else
            {
                this.isFlying = false;
                // Shows the amount stored in the winning cell, then calls the manager's Init
                // again.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("获得{0}钻石"), spiritList[Control.spiritBlessManager.rollNum]), false));
                Control.spiritBlessManager.Init(true, null);
            }
        }
    }

    public void Draw()
    {
        if (this.gdata != null && this.gdata.isShow && this.pam != null && drawFlag)
        {
            // The group makes every rect below relative to the parent's child area.
            GUI.BeginGroup(this.pam.SonGUIRect);

            this.ShowArea();

            GUI.EndGroup();
        }
    }
    private void ShowArea()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[18], guiRes.images[18], 80);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[14], guiRes.images[14], 50);
        GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);

        // The remaining-time label appears only while the countdown is positive.
        if (this.sbe != null && this.sbe.GetSurplusTime() > 0)
            MyGUI.Label(guiRes.rects[16], string.Format(S._("剩余时间：{0}"), Utils.GetTime2(this.sbe.GetSurplusTime())), CommonText.str20leftStyles[0], 1, new Color());

        // Cells form a three-column grid: i % 3 is the column, (i - i % 3) / 3 is the row, and
        // rect 54's size is the step between cells. For example, i = 4 sits one step right and one
        // step down.
        for (int i = 0; i < spiritList.Count; i++)
        {
            // While spinning, cells flash and shake and the highlight follows currentLuckyCount.
            // Otherwise, cells are drawn still and the highlight marks rollNum, so a rollNum of -1
            // lights no cell.
            if (isAnimating)
            {
                Graphics.DrawFlashTexture(new Rect(guiRes.rects[46].x + i % 3 * guiRes.rects[54].width, guiRes.rects[46].y + (i - i % 3) / 3 * guiRes.rects[54].height, guiRes.rects[46].width, guiRes.rects[46].height), guiRes.images[46], 3);
                Graphics.DrawShockTexture(new Rect(guiRes.rects[2].x + i % 3 * guiRes.rects[54].width, guiRes.rects[2].y + (i - i % 3) / 3 * guiRes.rects[54].height, guiRes.rects[2].width, guiRes.rects[2].height), spiritPics[i], 1.5f, 10);

                if (currentLuckyCount == i)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[54].x + i % 3 * guiRes.rects[54].width, guiRes.rects[54].y + (i - i % 3) / 3 * guiRes.rects[54].height, guiRes.rects[54].width, guiRes.rects[54].height), CommonStyle.rectEmptyButtonStyle.active.background);
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(guiRes.rects[46].x + i % 3 * guiRes.rects[54].width, guiRes.rects[46].y + (i - i % 3) / 3 *guiRes.rects[54].height, guiRes.rects[46].width, guiRes.rects[46].height), guiRes.images[46]);
                GUI.DrawTexture(new Rect(guiRes.rects[2].x + i % 3 * guiRes.rects[54].width, guiRes.rects[2].y + (i - i % 3) / 3 * guiRes.rects[54].height, guiRes.rects[2].width, guiRes.rects[2].height), spiritPics[i]);

                if (Control.spiritBlessManager.rollNum == i)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[54].x + i % 3 * guiRes.rects[54].width, guiRes.rects[54].y + (i - i % 3) / 3 * guiRes.rects[54].height, guiRes.rects[54].width, guiRes.rects[54].height), CommonStyle.rectEmptyButtonStyle.active.background);
                }
            }

            GUI.DrawTexture(new Rect(guiRes.rects[13].x + i % 3 * guiRes.rects[54].width, guiRes.rects[13].y + (i - i % 3) / 3 * guiRes.rects[54].height, guiRes.rects[13].width, guiRes.rects[13].height), guiRes.images[13]);
            GUI.DrawTexture(new Rect(guiRes.rects[17].x + i % 3 * guiRes.rects[54].width, guiRes.rects[17].y + (i - i % 3) / 3 * guiRes.rects[54].height, guiRes.rects[17].width, guiRes.rects[17].height), guiRes.images[17]);
            MyGUI.Label(new Rect(guiRes.rects[20].x + i % 3 * guiRes.rects[54].width, guiRes.rects[20].y + (i - i % 3) / 3 * guiRes.rects[54].height, guiRes.rects[20].width, guiRes.rects[20].height), spiritList[i].ToString(), CommonText.str20middleStyles[4], 1, new Color());
        }

        Graphics.DrawTextureWithPixBorder(guiRes.rects[37], guiRes.images[18], 50);

        // Notices beyond the three rows are skipped.
        for (int i = 0; i < notices.Count; i++)
        {
            if (i < noticeRects.Count)
            {
                MyGUI.Label(noticeRects[i], string.Format(S._("恭喜{0}获得{1}钻石"), notices[i].name, notices[i].diamond), CommonText.str20middleStyles[0], 1, new Color());
            }
        }

        GUI.DrawTexture(guiRes.rects[52], guiRes.images[52]);

        if (this.isAnimating)
        {
            if (texLuckySZgif != null)
            {
                int j = 0;
                // Each of the four die frames lasts 0.1 s within a 0.4 s cycle. For example,
                // Time.time % 0.4 of 0.25 selects frame 2.
                if (0 <= Time.time % 0.4f && Time.time % 0.4f < 0.1f)
                {
                    j = 0;
                }
                else if (0.1f <= Time.time % 0.4f && Time.time % 0.4f < 0.2f)
                {
                    j = 1;
                }
                else if (0.2f <= Time.time % 0.4f && Time.time % 0.4f < 0.3f)
                {
                    j = 2;
                }
                else
                {
                    j = 3;
                }
                if (texLuckySZgif[j] != null)
                {
                    GUI.DrawTexture(guiRes.rects[41], texLuckySZgif[j]);
                }
            }
        }
        else
        {
            if (texLuckySZ != null)
            {
                // A rollNum of -1 shows face 0; any other value indexes the six faces directly.
                if (Control.spiritBlessManager.rollNum != -1 && texLuckySZ[Control.spiritBlessManager.rollNum] != null)
                {
                    GUI.DrawTexture(guiRes.rects[41], texLuckySZ[Control.spiritBlessManager.rollNum]);
                }
                else
                {
                    GUI.DrawTexture(guiRes.rects[41], texLuckySZ[0]);
                }
            }
        }

        MyGUI.Label(guiRes.rects[21], S._("最高可获得："), CommonText.str20rightStyles[18], 1, new Color());
        GUI.DrawTexture(guiRes.rects[19], guiRes.images[17]);
        MyGUI.Label(guiRes.rects[25], this.maxDiamond.ToString(), CommonText.str22leftStyles[18], 1, new Color());

        // During the spin the roll button is drawn gray and takes no clicks.
        if (!isAnimating)
        {
            if (GUI.Button(guiRes.rects[8], string.Empty, CommonStyle.buttonStyle))
            {
                this.GUIEvent((int)EnumEventType.SpiritBless_1);
            }
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[8], CommonStyle.buttonStyle.normal.background);
        }

        GUI.DrawTexture(guiRes.rects[9], guiRes.images[17]);
        // The required VIP icon is drawn only when limitVip + 1 is below the icon count and that
        // icon is loaded.
        if (limitVip + 1 < CommonTexture2.VipIcon.Length && CommonTexture2.VipIcon[limitVip] != null)
            GUI.DrawTexture(guiRes.rects[45], CommonTexture2.VipIcon[limitVip]);
        MyGUI.Label(guiRes.rects[29], costDiamond.ToString(), CommonText.str26middleStyles[18], 1, CommonText.outLineColors[1]);

        if (GUI.Button(guiRes.rects[33], string.Empty, CommonStyle.buttonStyle61))
        {
            Control.guiManager.OpenGUI(new ExplainGUI(desc, S._("说明"), 1));
        }

        if (isFlying)
        {
            // Draws the flying icon at the interpolated position, sized as the cost icon times
            // scaleSize.
            GUI.DrawTexture(new Rect(this.currentX, this.currentY, this.endFlyRect.width * scaleSize, this.endFlyRect.height * scaleSize), guiRes.images[17]);
        }
    }
    /// <summary>
    /// Always returns 0.
    /// </summary>
    public int CurrentClickButton()
    {
        return 0;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }
    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded even when the checks below reject the click.
        Control.guiManager.currentGUIEventType = eventType;
        // Clicks are ignored without focus or while the input manager's state is false.
        if (!this.gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        switch ((EnumEventType)eventType)
        {
            case EnumEventType.SpiritBless_1:
            {
                // Diamonds are checked before VIP level. Either shortfall opens a recharge dialog
                // instead of the confirmation.
                if (PlayerManager.player.iDiamond < this.costDiamond)
                {
                    RechargeQuestion rq = new RechargeQuestion(EnumManager.EnumEconomicValue.Diamond);
                    QuestionGUI cdq = new QuestionGUI(S._("您的钻石数量不足，是否马上充值？"), rq, S._("充值"), S._("取消"));
                    Control.guiManager.OpenGUI(cdq);
                }
                else if (VIPManager.iPlayerVIPLevel < this.limitVip)
                {
                    RechargeQuestion rq = new RechargeQuestion(EnumManager.EnumEconomicValue.Diamond);
                    QuestionGUI cdq = new QuestionGUI(S._("您的VIP等级不足，是否马上充值？"), rq, S._("充值"), S._("取消"));
                    Control.guiManager.OpenGUI(cdq);
                }
                else
                {
                    // SpiritBlessQuestionGUI handles the confirm dialog's OK and Cancel.
                    Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("是否花费{0}钻石开启祝福？"), this.costDiamond), new SpiritBlessQuestionGUI()));
                }
            }
            break;
        }
    }
    
    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
    }

    /// <summary>
    /// Frees the dice textures when true and loads them when false. Load and free build the same
    /// names, UI_shaizi_1 to 6 and UI_shaizi_gif_1 to 4.
    /// </summary>
    private void FreeLuckyLotterySZ(bool isFree)
    {
        if (isFree)
        {
            if (texLuckySZ != null)
            {
                for (int i = 0; i < texLuckySZ.Length; i++)
                {
                    Resource.FreeIcon("UI_shaizi_" + (i + 1));
                }
            }

            if (texLuckySZgif != null)
            {
                for (int i = 0; i < texLuckySZgif.Length; i++)
                {
                    Resource.FreeIcon("UI_shaizi_gif_" + (i + 1));
                }
            }
        }
        else
        {
            // Loading only null arrays keeps a repeated Init from fetching the textures again.
            if (this.texLuckySZ == null)
            {
                this.texLuckySZ = new Texture2D[6];
                for (int i = 0; i < this.texLuckySZ.Length; i++)
                {
                    this.texLuckySZ[i] = Resource.GetIcon("UI_shaizi_" + (i + 1), 1, 1, false, false);
                }
            }

            if (this.texLuckySZgif == null)
            {
                this.texLuckySZgif = new Texture2D[4];
                for (int i = 0; i < this.texLuckySZgif.Length; i++)
                {
                    this.texLuckySZgif[i] = Resource.GetIcon("UI_shaizi_gif_" + (i + 1), 1, 1, false, false);
                }
            }
        }
    }
}

/// <summary>
/// Handles the roll confirmation. OK starts the panel's spin when the parent window is open,
/// requests the roll from the manager and closes the dialog, while Cancel only closes it.
/// </summary>
public class SpiritBlessQuestionGUI : IGUIEvent
{
    public SpiritBlessQuestionGUI()
    {
    }

    public void ProcessOK()
    {
        // FindGUI may return null, so the panel is looked up through the parent and checked before
        // use.
        PayActivityMainGUI pam = (PayActivityMainGUI)Control.guiManager.FindGUI((int)EnumGuiIDDEFINE.PayActivityMainGUI);
        if (pam != null && pam.spiritBlessGUI != null)
        {
            pam.spiritBlessGUI.StartAnimat();
        }
        // The roll request is sent even when no panel was found to animate.
        Control.spiritBlessManager.Get(true, null);
        Control.guiManager.CloseGUI(EnumGuiIDDEFINE.QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(EnumGuiIDDEFINE.QuestionGUI);
    }
}
