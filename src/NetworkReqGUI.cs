/*
 * A MonoBehaviour that polls the message handler each frame for the request state. While a request
 * is pending it disables input and draws a full-screen, top-most overlay with a rotating delay
 * animation, and it turns input back on when nothing is pending. When a request fails,
 * ProcessReqFail does per-protocol recovery and returns a code that picks the info dialog to open.
 * The static Show raises the same overlay with a line of text, apart from any request.
 */
using UnityEngine;

public class NetworkReqGUI : MonoBehaviour
{
    /// <summary>
    /// Starts at -2 until the first Update. Then 1 disables input and shows the overlay, 0
    /// re-enables input, and -1 runs the failure handling.
    /// </summary>
    private int req = -2;

    private GUIStyle string22Style1;
    private GUIStyle string22Style2;

    public static bool isShow;
    public static string showInfo;

    // Use this for initialization
    void Start()
    {

        string22Style1 = new GUIStyle();
        string22Style1.font = CommonFont.commonFont;
        string22Style1.fontSize = CommonFont.Size28;
        string22Style1.normal.textColor = Color.yellow;
        string22Style1.alignment = (TextAnchor)TextAnchor.MiddleCenter;

        string22Style2 = new GUIStyle();
        string22Style2.font = CommonFont.commonFont;
        string22Style2.fontSize = CommonFont.Size28;
        string22Style2.normal.textColor = Color.black;
        string22Style2.alignment = (TextAnchor)TextAnchor.MiddleCenter;
    }

    // Update is called once per frame
    void Update()
    {
        req = MessageHandler.isHaveReq();
        if (req == 1)
        {
            Control.inputManager.SetEnable(false);
        }
        else if (req == 0)
        {
            Control.inputManager.SetEnable(true);
        }
        else if (req == -1)
        {
            int failMsg = ProcessReqFail(MessageHandler.GetReqProtocol());

            if (failMsg == 11)
            {
                Control.guiManager.OpenGUI(new ShowInfoGUI(S._("网络出现延时，请再试一次！"), null));
            }
            else if (failMsg == 12)
            {
                Control.guiManager.OpenGUI(new ShowInfoGUI(S._("网络出现延时，请稍后等待充值结果，或者重新登录刷新充值数据！"), null));
            }
            else if (failMsg == 10)
            {
                Control.guiManager.OpenGUI(new ShowInfoGUI(S._("网络出现延时，请再试一次！"), null));
            }

            // A failure also clears any text set through Show; isShow is left unchanged.
            showInfo = null;
        }
    }

    void OnGUI()
    {
        if (req == 1 || isShow)
        {
            GUI.matrix = GUIManager.gui_matrix;
            GUI.depth = -1000000;
            GUI.Window(999999, new Rect(0, 0, Screen.width, Screen.height), Draw, string.Empty, GUIStyle.none);
            GUI.BringWindowToFront(999999);
        }
    }

    void Draw(int id)
    {
        if (Resource.delayAniTexture != null)
        {
            Graphics.DrawRotateAni(-1f, -1f, Resource.delayAniTexture);
        }
        if (showInfo != null)
        {
            // Width is estimated at 22 per character and centred, e.g. 10 characters on a
            // 1280-wide screen give width 220 and left 530. The black copy drawn one pixel down
            // and right sits under the yellow one as a shadow.
            int stringLen = showInfo.Length * 22;
            int stringLeft = (Screen.width - stringLen) / 2;
            int stringRight = (Screen.height - 22) / 2 - 44;
            GUI.Label(new Rect(stringLeft + 1, stringRight + 1, stringLen, 22), showInfo, string22Style2);
            GUI.Label(new Rect(stringLeft, stringRight, stringLen, 22), showInfo, string22Style1);
        }
    }

    private int ProcessReqFail(int id)
    {
        // Defaults to 10, which Update turns into the generic retry message; only two protocol ids
        // change it. Every failure also disables the guide manager.
        int result = 10;

        if (id == MessageHandler.S2C_LOGIN)
        {
            Control.gameStatus = Control.STATUS_LOGO;
            Control.isLoginReturn = false;
        }
        else if (id == 10600)
        {
            Control.actorManager.BackToSelectServer();
        }
        else if (id == 11010)
        {
            result = 11;
        }
        else if (id == 11011)
        {
            result = 12;
        }
        Control.guideManager.Disable();

        return result;
    }

    public static void Show(string info, bool isshow)
    {
        isShow = isshow;
        showInfo = info;
    }
}
