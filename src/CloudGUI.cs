/*
 * Animates four cloud textures for a screen transition: each cloud slides between an on-screen
 * position and an off-screen position over 0.7 seconds. Action advances the slide each frame and
 * Draw paints the clouds. The layout, rectangles and textures are static and are built by the
 * first instance, so every instance shares them while keeping its own current rectangles, state
 * and timer. The show type picks the starting side; CLOSE_TO_OPEN slides the clouds in, fires the
 * callback once the screen is covered, waits 0.5 seconds and slides them back out.
 */
using UnityEngine;

/// <summary>
/// 加载放在根节点，作为独立外框显示
/// </summary>
public class CloudGUI {

    /// <summary>
    /// Show types: ONLY_OPEN starts centred and moves out, ONLY_CLOSE starts off-screen and moves
    /// in, and CLOSE_TO_OPEN moves in and then out again.
    /// </summary>
    public const int ONLY_OPEN = 0; //单独开
    public const int ONLY_CLOSE = 1; // 单独关
    public const int CLOSE_TO_OPEN = 2; // 先关再开

    private static GUIResource guiRes;
    private static GuiData gdata;
    private static Rect[] centerRects;
    private static Rect[] outRects;

    /// <summary>
    /// Animation phase read by Action: 0 moves from centre to off-screen, 1 moves from off-screen
    /// to centre, and 2 means finished; no case matches 2, so Action then changes nothing.
    /// </summary>
    private int iCurrState = 1;
    private Rect[] currRects;

    private static Texture2D[] cloudTexs;

    private float startTime;
    private float time;
    private int iShowType;
    /// <summary>
    /// Seconds subtracted from the elapsed time before a phase starts; while the result is
    /// negative, Action waits.
    /// </summary>
    private float fDelay;

    public delegate void FinishCloudMove();
    private FinishCloudMove finishMove;
    private bool isAutoClose;
    private bool isDraw = false;

    public CloudGUI(int show_type = ONLY_OPEN, FinishCloudMove move = null)
    {
        this.iShowType = show_type;
        this.finishMove = move;
        this.fDelay = 0;
		Init();
    }

    /// <summary>
    /// Reuses this instance for a new run: it resets the delay and callback and restarts from the
    /// show type's start position on the shared arrays.
    /// </summary>
    public void InitAttr(int show_type, FinishCloudMove move = null)
    {
        this.iShowType = show_type;
        this.finishMove = move;
        this.fDelay = 0;
        InitShowType();
    }

    public bool IsMark
    {
        get { return isDraw; }
    }

    private void Init()
    {
        // The shared data is built only once, so the off-screen positions keep Screen.width and
        // Screen.height as they were at that first call.
        if (gdata == null)
        {
            //基础设置
            gdata = new GuiData();
            gdata.isShow = false;
            gdata.id = (int)WindowID.WindowID_Cloud;
            gdata.ForceShowScene = true;
            gdata.isShowBlack = false;
            //图片资源
            guiRes = new GUIResource("CloudGUI", true);
            gdata.width = guiRes.width;
            gdata.height = guiRes.height;
            gdata.x = guiRes.ox;
            gdata.y = guiRes.oy;
            //矩形位置
            centerRects = new Rect[4];
            // The same four indices fill centerRects, cloudTexs and outRects in the same order, so
            // index i always pairs one rectangle with its texture.
            centerRects[0] = guiRes.rects[45];
            centerRects[1] = guiRes.rects[46];
            centerRects[2] = guiRes.rects[48];
            centerRects[3] = guiRes.rects[49];

            cloudTexs = new Texture2D[4];
            cloudTexs[0] = guiRes.images[45];
            cloudTexs[1] = guiRes.images[46];
            cloudTexs[2] = guiRes.images[48];
            cloudTexs[3] = guiRes.images[49];
            
            outRects = new Rect[4];
            outRects[0] = guiRes.rects[45];
            // Each off-screen rectangle is pushed past a screen edge: a width of 200 gives x =
            // -200, so that cloud's right edge sits at 0. Entries 0 and 2 go left, 1 and 3 go
            // right, 0 and 1 go up, and 2 and 3 go down.
            outRects[0].x = (-guiRes.rects[45].width);
            outRects[0].y = (-guiRes.rects[45].height + guiRes.rects[8].height);
            outRects[1] = guiRes.rects[46];
            outRects[1].x = (Screen.width + guiRes.rects[46].width);
            outRects[1].y = (-guiRes.rects[46].height + guiRes.rects[8].height);
            outRects[2] = guiRes.rects[48];
            outRects[2].x = (-guiRes.rects[48].width);
            outRects[2].y = (Screen.height + guiRes.rects[48].height);
            outRects[3] = guiRes.rects[49];
            outRects[3].x = (Screen.width + guiRes.rects[49].width);
            outRects[3].y = (Screen.height + guiRes.rects[49].height);
            
        }

        // Rect is a struct, so copying into this per-instance array lets Action move the clouds
        // without altering the shared centre and off-screen arrays.
        currRects = new Rect[4];
        InitShowType();
        
    }

    /// <summary>
    /// An unrecognised show type leaves the rectangles, phase and isDraw as they were and only
    /// restarts the timer.
    /// </summary>
    private void InitShowType()
    {
        switch (this.iShowType)
        {
            case ONLY_OPEN:
                for (int i = 0; i < currRects.Length; i++)
                {
                    currRects[i] = centerRects[i];
                }
                this.iCurrState = 0;
                isDraw = true;
                break;
            case ONLY_CLOSE:
                for (int i = 0; i < currRects.Length; i++)
                {
                    currRects[i] = outRects[i];
                }
                this.iCurrState = 1;
                isDraw = true;
                break;
            case CLOSE_TO_OPEN:
                for (int i = 0; i < currRects.Length; i++)
                {
                    currRects[i] = outRects[i];
                }
                this.iCurrState = 1;
                isDraw = true;
                break;
        }

        startTime = Time.time;
    }
	
    public void Action()
    {
        if (gdata != null && isDraw)
        {
            // Example: with a start at 10.0 and a 0.5 delay, at 10.85 time is 0.35, which is
            // halfway through the 0.7 second slide.
            time = Time.time - startTime - this.fDelay;
            if (time < 0)
            {
                return;
            }
            switch (iCurrState)
            {
                case 0://关闭
                    if (time < 0.7f)//持续0.7秒
                    {
                        for (int i = 0; i < currRects.Length; i++)
                        {
                            currRects[i].x = Mathf.Lerp(centerRects[i].x, outRects[i].x, time / 0.7f);
                            currRects[i].y = Mathf.Lerp(centerRects[i].y, outRects[i].y, time / 0.7f);
                        }

                    }
                    else
                    {
                        // The outward slide is done: drawing stops, so IsMark turns false, and
                        // FinishMove ends the animation and fires any pending callback.
                        isDraw = false;
                        FinishMove();
                    }
                    break;
                case 1://打开
                    if (time < 0.7f)
                    {
                        for (int i = 0; i < currRects.Length; i++)
                        {
                            currRects[i].x = Mathf.Lerp(outRects[i].x, centerRects[i].x, time / 0.7f);
                            currRects[i].y = Mathf.Lerp(outRects[i].y, centerRects[i].y, time / 0.7f);
                        }

                    }
                    else
                    {
                        // CLOSE_TO_OPEN turns around here: the clouds snap to centre, the callback
                        // fires while the screen is covered, and the outward phase restarts the
                        // timer after a 0.5 second pause.
                        if (this.iShowType == CLOSE_TO_OPEN)
                        {
                            for (int i = 0; i < currRects.Length; i++)
                            {
                                currRects[i] = centerRects[i];
                            }
                            this.iCurrState = 0;
                            if (this.finishMove != null)
                            {
                                finishMove();
                                // Clearing the callback keeps FinishMove from calling it a second
                                // time when the outward phase ends.
                                finishMove = null;
                            }
                            fDelay = 0.5f;
                            startTime = Time.time; 
                        }
                        else
                        {
                            for (int i = 0; i < currRects.Length; i++)
                            {
                                currRects[i] = centerRects[i];
                            }
                            // ONLY_CLOSE ends with the clouds centred and isDraw still true, so
                            // they stay drawn until InitAttr starts another run.
                            FinishMove();
                        }
                    }
                    break;
            }
        }
    }

    private void FinishMove()
    {
        this.iCurrState = 2;
        if (this.finishMove != null)
        {
            finishMove();
            finishMove = null;
        }
    }


    public void Draw()
    {
        if (gdata != null && isDraw)
        {
            Window(gdata.id);
        }
    }

    void Window(int windowID)
    {
        for (int i = 0; i < currRects.Length; i++)
        {
            GUI.DrawTexture(currRects[i], cloudTexs[i]);
        }

        
    }

}
