/*
 * Draws a clickable box at the bottom-left of the screen while data is loading or installing. A
 * click plays a sound, picks a random money or face icon, sends it flying and shows a chat line. A
 * lazily created singleton holds the layout resource and timing state. Draw must run every GUI
 * frame, since it both renders the box and closes it once the flight and arrival wait have passed.
 * GUIEvent(0) is the only way to open the box, and it is ignored while the box is already open.
 * After Free, Init must run again before Draw.
 */
using UnityEngine;

public class ClickBoxGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    private bool isBoxOpen;
    /// <summary>
    /// Time the box was last opened. Draw closes the box once Time.time exceeds this by fFlyTime +
    /// fArriveWaitTime, which is 0.5 seconds with the defaults.
    /// </summary>
    private float fStoreTime;
    private string[] aStrFaceChats;
    private string[] aStrMoneyChats;
    private string[] aStrMoneyNames;
    private float fFlyTime = 0.2f;
    private float fArriveWaitTime = 0.3f;
    private string strChat = string.Empty;
    private string strTips = string.Empty;
    /// <summary>
    /// Exclusive upper bound passed to Random.Range, so face numbers run from 1 to 50.
    /// </summary>
    private int iMaxFaceBianHao = 51;
    /// <summary>
    /// Percent chance of a money icon against a roll of 1 to 100, so 10 gives a 10% chance.
    /// </summary>
    private int iMoneyQuanZhi = 10;

    public ClickBoxGUI()
    {
        Init();
    }

    private static ClickBoxGUI instance = null;
    public static ClickBoxGUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClickBoxGUI();
            }
            return instance;
        }
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = 0;
        guiRes = new GUIResource("ClickBoxGUI", true, 0, 0);
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        fStoreTime = Time.time;
        aStrFaceChats = new string[] { string.Empty, string.Empty };
        aStrMoneyChats = new string[] { string.Empty, string.Empty };
        aStrMoneyNames = new string[] { "ui_huobi_jinbi", "ui_huobi_yinbi", "ui_huobi_zuanshi" };
    }

    public void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        Graphics.FreeFlyIconAndString();
    }

    public void Update()
    {
    }

    public void Draw()
    {
        // Only the loading-data and install states draw; every other state returns with nothing
        // drawn.
        if (Control.gameStatus != Control.STATUS_LOADING_DATA && Control.gameStatus != Control.STATUS_INSTALL)
        {
            return;
        }

        // Example: if the box opened at 3.0 s, it closes and clears the chat on the first frame at
        // or after 3.5 s.
        if (Time.time - fStoreTime >= fFlyTime + fArriveWaitTime && isBoxOpen)
        {
            strChat = string.Empty;
            isBoxOpen = false;
        }

        // The group is anchored to the screen's bottom-left, so all the rects drawn below are
        // relative to that corner.
        GUI.BeginGroup(new Rect(0f, Screen.height - gdata.height, gdata.width, gdata.height));
        if (isBoxOpen)
        {
            GUI.DrawTexture(guiRes.rects[32], (Texture)guiRes.images[32]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[70], (Texture)guiRes.images[70]);
        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[6], 14);
        GUI.Label(guiRes.rects[8], strTips, CommonText.str20middleStyles[8]);
        // The invisible button covers rect 70, the closed-box image, so clicks there are also
        // caught while the box is open; GUIEvent ignores those clicks.
        if (GUI.Button(guiRes.rects[70], string.Empty, GUIStyle.none))
        {
            GUIEvent(0);
        }
        MyGUI.Label(guiRes.rects[3], strChat, CommonText.str18middleStyles[0], 1f, default(Color));
        Graphics.DrawFlyIcon();
        GUI.EndGroup();
    }

    public void GUIEvent(int eventType)
    {
        if (eventType == 0 && !isBoxOpen)
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
            isBoxOpen = true;
            fStoreTime = Time.time;
            RandomIcon();
        }
    }

    private void RandomIcon()
    {
        // Integer Random.Range excludes its maximum, so roll runs from 1 to 100.
        int roll = Random.Range(1, 101);
        Texture2D icon = null;
        if (roll <= iMoneyQuanZhi)
        {
            int moneyIndex = Random.Range(0, aStrMoneyNames.Length);
            icon = Resource.LoadUI(string.Empty + aStrMoneyNames[moneyIndex], typeof(Texture2D));
            int chatIndex = Random.Range(0, aStrMoneyChats.Length);
            strChat = aStrMoneyChats[chatIndex];
        }
        else
        {
            int faceNumber = Random.Range(1, iMaxFaceBianHao);
            // Numbers below 10 get a leading zero: 7 loads "Face/07", while 23 loads "Face/23".
            if (faceNumber < 10)
            {
                icon = Resource.LoadUI("Face/0" + faceNumber, typeof(Texture2D));
            }
            else
            {
                icon = Resource.LoadUI("Face/" + faceNumber, typeof(Texture2D));
            }
            int chatIndex = Random.Range(0, aStrFaceChats.Length);
            strChat = aStrFaceChats[chatIndex];
        }
        // The icon flies from rect 1 to rect 2, using the same fly and wait times that Draw uses
        // to close the box.
        Graphics.AddIconReadyToFly(guiRes.rects[1], guiRes.rects[2], null, icon, 0.1f, fFlyTime, fArriveWaitTime, 1.3f);
    }

    public void SetFoucs(bool ok)
    {
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
}
