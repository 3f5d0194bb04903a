/*
 * Shows the server selection window. It has a horizontally scrolling strip of recently used
 * servers, a vertically scrolling three-column grid of all servers, and enter and back buttons.
 * Init pulls both lists from MessageHandler.serverList, preselects one server, sizes the scroll
 * content and builds two SliderControl instances. After that, Action turns input into scroll
 * offsets each frame and Draw lays the cards out at those offsets. Card clicks record the wanted
 * server and go through GUIEvent, where a first click on a card selects it and a second click on
 * the same card connects. selectServer, indexAll and indexLast are the state shared between
 * drawing and event handling, and Init must run before Open, Action or Draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerSelectGUI : IGUI
{
    /// <summary>
    /// Holds two independent sets of numbers. CONTROLER_EVENT_* values are event ids passed to
    /// GUIEvent, while the rest index guiRes.rects and guiRes.images, so an event and a label can
    /// share a value. Several label names share one index and therefore the same rect or image:
    /// LABEL_SERVERLIST_TOP and LABEL_SERVERLIST_IMGBG are both 8, and LABEL_SERVERLIST_ICON,
    /// LABEL_SERVERLIST_ICONNEW and LABEL_SERVERLASTLOGIN_ICONNEW are all 33.
    /// </summary>
    private enum CONTROLER_INDEX
    {
        CONTROLER_EVENT_BACK = 0,
        CONTROLER_EVENT_ENTER = 1,
        CONTROLER_EVENT_SELECTSERVER = 3,

        LABEL_SERVERLIST_BOTTONB = 1,
        LABEL_FONT_SERVERLIST_LASTNAME = 2,
        LABEL_TOP_TITLE = 3,
        LABEL_FRAME4 = 4,
        LABEL_FONT_SERVERLAST_STATUS = 5,
        LABEL_SERVERLASTLOGIN = 6,
        LABEL_TOP_SUB_BG = 7,
        LABEL_SERVERLIST_TOP = 8,
        LABEL_SERVERLIST_IMGBG = 8,
        LABEL_SERVERLISTITEM = 9,
        CONTROLER_BTN_ENTER = 10,
        LABEL_LASTLOGIN_BG = 11,
        LABEL_SERVERLIST_BG = 12,
        LABEL_SERVERLIST_ITEMBG = 12,
        LABEL_SERVERLIST_NAME = 15,
        LABEL_FRAME4_X = 16,
        LABEL_SERVERLIST_AREA = 17,
        LABEL_SERVERLIST_SLIDER = 18,
        LABEL_SERVERLIST_LINE = 22,
        LABEL_SERVERLIST_STATUS = 32,
        LABEL_SERVERLIST_ICON = 33,
        LABEL_SERVERLIST_ICONNEW = 33,
        LABEL_SERVERLASTLOGIN_ICONNEW = 33,
        LABEL_SERVERLAST_ICON = 35,
        LABEL_SERVERLAST_SELECT = 36,
        LABEL_FONT_LASTLOGIN = 43,
        LABEL_SERVERLIST_LIST = 64,
        LABEL_SERVERLIST_ICONH = 73,
        LABEL_SERVERLASTLOGIN_ICONH = 73,
    }

    private GUIResource guiRes;
    private GuiData gdata;
    private List<ServerInfo> lAllServers;// 所有区服
    private List<ServerInfo> lastServers;// 上次登录过的服务器

    private ServerInfo lastLoginServer;// 最后登录的服务器

    /// <summary>
    /// The server that the enter button and a repeated card click connect to. SetServerList sets
    /// it, and it is replaced when a different card is chosen.
    /// </summary>
    private ServerInfo selectServer;
    /// <summary>
    /// The card clicked during the current draw pass, handed to GUIEvent together with
    /// wantSelectIndex and the isLast/isAll flags.
    /// </summary>
    private ServerInfo wantSelectServer;

    private SliderControl sliderControlALL;
    /// <summary>
    /// Scroll offsets are written by Action and used as the inner group origin in ServerMainWindow.
    /// fTotalHeightALL and fTotalWidthLast are the full content sizes computed in Init.
    /// </summary>
    private float fSliderYALL;
    private float fTotalHeightALL;

    private SliderControl sliderControlLast;
    private float fSliderXLast;
    private float fTotalWidthLast;

    /// <summary>
    /// isLast and isAll tell GUIEvent which list the latest click came from; the clicked list sets
    /// its own flag and clears the other.
    /// </summary>
    private bool isLast = false;
    private bool isAll = false;
    private int wantSelectIndex = -1;
    /// <summary>
    /// Index of the highlighted card in each list, or -1 for none. indexAll starts at the
    /// preselected server's position in the grid, while indexLast starts at -1.
    /// </summary>
    private int indexLast = -1;
    private int indexAll = -1;
    private TipsInfoGUI tips_info_gui;
    public ServerSelectGUI()
    {

	}

	/// <summary>
	/// Adds whatever guiRes holds to the manager's list, which is null until Init has run.
	/// </summary>
	public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Open()
    {
        // gdata is created in Init, so Open only works after Init.
        gdata.isShow = true;
        Control.gameStatus = Control.STATUS_SELECT_SERVER; ;
    }

    public void Close()
    {
        // Releases everything through Free; afterwards gdata is null, so Action and Draw do
        // nothing.
        Free();
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.id = (int)GUIEventType.EVENT_SELECT_REGION;
        gdata.isShow = false;

        // The resource supplies the window origin and size. Its rects are window-relative and end
        // up under the group that Draw opens at gdata.x, gdata.y.
        guiRes = new GUIResource("ServerSelectGUI", true, -1, -1);

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.ForceShowScene = true;

        // Fills both lists and chooses selectServer before the content sizes below are measured.
        SetServerList(MessageHandler.serverList.GetAllServer(), MessageHandler.serverList.LastServerID());
        SetLastServerList(MessageHandler.serverList.GetLastServers());

        // 区服列表
        if (lAllServers != null)
        {
            // Content height is whole rows of three cards. For example, 7 servers give 7 / 3 =
            // 2.33, ceiled to 3 rows, times the LABEL_SERVERLIST_LINE height; 0 servers give 0.
            int serverList = lAllServers.Count;
            float fTiemCount = serverList / 3f;
            fTotalHeightALL = Mathf.Ceil(fTiemCount) * guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LINE].height;
        }

        // 最近登录
        if (lastServers != null)
        {
            // Cards in the strip sit side by side, so the width is one item width per recent
            // server.
            fTotalWidthLast = lastServers.Count * guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLISTITEM].width;
        }

        // The grid slider covers the list area in screen coordinates (window origin plus rect).
        // The strip slider is built the same way from the last-login area but receives no GuiData.
        sliderControlALL = new SliderControl(new Rect(gdata.x + guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LIST].x, gdata.y + guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LIST].y, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LIST].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LIST].height), Control.inputManager, gdata, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_AREA].width, 0);
        sliderControlLast = new SliderControl(new Rect(gdata.x + guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN].x, gdata.y + guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN].y, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN].height), Control.inputManager, null);

        // Finds the preselected server in the grid so it starts highlighted; the loop does not
        // stop early, so with duplicate ids the last match wins.
        for (int i = 0; i < lAllServers.Count; i++)
        {
            if (selectServer.id == lAllServers[i].id)
            {
                indexAll = i;
            }
        }
    }

    private void Free()
    {
        gdata = null;

        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        sliderControlALL = null;
        sliderControlLast = null;
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    public void Action()
    {
        // Offsets are updated only while the window is visible and focused, and otherwise keep
        // their last values.
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            fSliderYALL = sliderControlALL.SliderUpDown(fTotalHeightALL, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LIST].height, true);
            fSliderXLast = sliderControlLast.SliderLeftRight(fTotalWidthLast, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLISTITEM].width, true);
        }
    }

    /// <summary>
    /// 绘制入口
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // Everything in ServerMainWindow is drawn relative to this group, so resource rects
            // act as window-local coordinates.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

            //绘制主窗体
            ServerMainWindow(gdata.id);

            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws the header, the recent-server strip, the server grid, the scroll bar and the two
    /// buttons, in that order. It also handles their clicks, since these IMGUI buttons report a
    /// press during the draw pass.
    /// </summary>
    private void ServerMainWindow(int windowID)
    {
        // 初始化值
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)CONTROLER_INDEX.LABEL_TOP_SUB_BG], guiRes.images[(int)CONTROLER_INDEX.LABEL_TOP_SUB_BG], 80);
        GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME4], guiRes.images[(int)CONTROLER_INDEX.LABEL_FRAME4]);
        MyGUI.Label(guiRes.rects[(int)CONTROLER_INDEX.LABEL_TOP_TITLE], S._("服务器列表"), CommonText.str30middleStyles[0]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LASTLOGIN_BG], guiRes.images[(int)CONTROLER_INDEX.LABEL_LASTLOGIN_BG], 20);//页签
        GUI.Label(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_LASTLOGIN], S._("最近登录："), CommonText.str20middleStyles[(int)SERVER_TEXT.FONT_BLUE_ID]);//页签

        // 最近登录
        if (lastServers != null && lastServers.Count > 0)
        {
            // The outer group clips the strip to its area; the inner group is shifted by
            // fSliderXLast so the cards move as the strip scrolls.
            GUI.BeginGroup(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN]);

            GUI.BeginGroup(new Rect(fSliderXLast, 0, fTotalWidthLast, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN].height));
            for (int i = 0; i < lastServers.Count; i++)
            {
                if (lastServers[i] == null)
                    continue;

                // Card template rects are window-relative, so subtracting the strip origin makes
                // them strip-local; each card then moves one item width to the right. With item
                // width 200 and strip x 50, card 2 gets fX = 350.
                float fX = i * guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLISTITEM].width - guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN].x;
                float fY = -guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN].y;

                Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BOTTONB].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BOTTONB].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BOTTONB].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BOTTONB].height), guiRes.images[(int)CONTROLER_INDEX.LABEL_SERVERLIST_IMGBG], 10);
                GUI.Label(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLIST_LASTNAME].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLIST_LASTNAME].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLIST_LASTNAME].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLIST_LASTNAME].height), lastServers[i].name, CommonText.str18leftStyles[(int)CommonText.str18left.HUANG2]);

                // Status 0, 1 and 2 get coloured labels; any other value shows no status text.
                if (lastServers[i].status == 0)
                    GUI.Label(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].height), S._("(良好)"), CommonText.str18leftStyles[(int)CommonText.str18left.GREEN1]);
                else if (lastServers[i].status == 1)
                    GUI.Label(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].height), S._("(正常)"), CommonText.str18leftStyles[(int)CommonText.str18left.BLUE1]);
                else if (lastServers[i].status == 2)
                    GUI.Label(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT_SERVERLAST_STATUS].height), S._("(爆满)"), CommonText.str18leftStyles[(int)CommonText.str18left.RED1]);

                // Type 0 and type 1 draw different images in the same icon rect; other types draw
                // no icon.
                if (lastServers[i].type == 0)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_ICON].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_ICON].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_ICON].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_ICON].height), guiRes.images[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN_ICONNEW]);
                }
                else if (lastServers[i].type == 1)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_ICON].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_ICON].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_ICON].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_ICON].height), guiRes.images[(int)CONTROLER_INDEX.LABEL_SERVERLASTLOGIN_ICONH]);
                }
                
                // An invisible button covers the whole card. The press is acted on only when the
                // strip slider's IsClick is true, and it clears the grid highlight before GUIEvent
                // decides whether to select or connect.
                if (GUI.Button(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BOTTONB].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BOTTONB].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BOTTONB].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BOTTONB].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    if (sliderControlLast.IsClick)
                    {
                        isAll = false;
                        isLast = true;
                        indexAll = -1;
                        wantSelectIndex = i;
                        wantSelectServer = lastServers[i];
                        GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_SELECTSERVER);
                    }
                }

                // The highlight is drawn after the button so it sits on top of the card.
                if (indexLast >= 0 && indexLast == i)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_SELECT].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_SELECT].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_SELECT].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLAST_SELECT].height), guiRes.images[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ITEMBG]);
                }
            }
            GUI.EndGroup();

            GUI.EndGroup();
        }

        // 区服列表
        if (lAllServers != null)
        {
            GUI.BeginGroup(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LIST]);

            // As with the strip, the inner group carries the vertical offset fSliderYALL over the
            // full content height.
            GUI.BeginGroup(new Rect(0, fSliderYALL, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LIST].width, fTotalHeightALL));
            for (int i = 0; i < lAllServers.Count; i++)
            {
                if (lAllServers[i] == null)
                    continue;

                // Cards fill rows left to right; i = 7 gives column 7 % 3 = 1 and row (7 - 1) / 3
                // = 2.
                int columnsCount = 3;//3列
                int columns = i % columnsCount;
                int rows = (i - columns) / columnsCount;

                // The list origin is subtracted to turn window-relative template rects into
                // list-local ones, then each card moves by whole cells of the
                // LABEL_SERVERLIST_LINE size.
                float fX = columns * guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LINE].width - guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LIST].x;
                float fY = rows * guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LINE].height - guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_LIST].y;

                Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_TOP].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_TOP].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_TOP].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_TOP].height), guiRes.images[(int)CONTROLER_INDEX.LABEL_SERVERLIST_IMGBG], 10);
                GUI.Label(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_NAME].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_NAME].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_NAME].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_NAME].height), lAllServers[i].name, CommonText.str18leftStyles[(int)CommonText.str18left.HUANG2]);

                if (lAllServers[i].status == 0)
                    GUI.Label(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].height), S._("(良好)"), CommonText.str18leftStyles[(int)CommonText.str18left.GREEN1]);
                else if (lAllServers[i].status == 1)
                    GUI.Label(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].height), S._("(正常)"), CommonText.str18leftStyles[(int)CommonText.str18left.BLUE1]);
                else if (lAllServers[i].status == 2)
                    GUI.Label(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_STATUS].height), S._("(爆满)"), CommonText.str18leftStyles[(int)CommonText.str18left.RED1]);

                if (lAllServers[i].type == 0)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICON].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICON].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICON].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICON].height), guiRes.images[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICONNEW]);
                }
                else if (lAllServers[i].type == 1)
                {
                    // Unlike type 0, the type 1 icon uses its own rect, LABEL_SERVERLIST_ICONH, as
                    // well as its own image.
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICONH].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICONH].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICONH].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICONH].height), guiRes.images[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ICONH]);
                }

                // Clicking a grid card clears the strip highlight and sends the choice to
                // GUIEvent; as in the strip, nothing happens unless IsClick is true.
                if (GUI.Button(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BG].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BG].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BG].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BG].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    if (sliderControlALL.IsClick)
                    {
                        isAll = true;
                        isLast = false;
                        indexLast = -1;
                        wantSelectIndex = i;
                        wantSelectServer = lAllServers[i];
                        GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_SELECTSERVER);
                    }
                }

                if (indexAll >= 0 && indexAll == i)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BG].x + fX, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BG].y + fY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BG].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_BG].height), guiRes.images[(int)CONTROLER_INDEX.LABEL_SERVERLIST_ITEMBG]);
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
        }

        // The track and thumb are drawn only when the grid slider reports that its content needs a
        // bar.
        if (sliderControlALL.IsNeedDrawBar)
        {
            GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_SERVERLIST_SLIDER], guiRes.images[(int)CONTROLER_INDEX.LABEL_SERVERLIST_SLIDER]);
            MyGUI.Label(sliderControlALL.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }

        // Returning after either button's event ends this pass, so no more controls are drawn or
        // handled once the window's state may have changed.
        if (MyGUI.Button(guiRes.rects[(int)CONTROLER_INDEX.CONTROLER_BTN_ENTER], S._("进入游戏"), CommonStyle.buttonStyle, CommonText.outLineColors[(int)COMMON_BUTTON_OUTLINE.OUTLINE_YELLOW]))
        {
            GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_ENTER);
			return;
        }

        if (GUI.Button(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME4_X], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_BACK);
			return;
        }
    }

    /// <summary>
    /// 显示提示在开始
    /// </summary>
    /// <param name="targetposition"></param>
    /// <param name="showme"></param>
    /// <param name="type"></param>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    /// <summary>
    /// 提供界面数据信息
    /// </summary>
    /// <returns></returns>
    public GuiData GetGUIData()
    {
        return gdata;
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    /// <summary>
    /// 某些情况下游戏可能会直接调用
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        // The event id is published to the manager before the focus and input checks, so it is
        // recorded even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState()) return;

        if (tips_info_gui != null && Control.guiManager.IsHasOpenGUI(tips_info_gui))
        {
            // 如果正在尝试连接服务器， 就不可以做业务操作， 等待服务器登录返回  IsForceClose
            return;
        }

        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        Camera maincamera = Control.sceneManager.GetCamera();
        if (eventType == (int)CONTROLER_INDEX.CONTROLER_EVENT_BACK)
        {
            Control.guiManager.CloseAllGUI();
            ServerFirstChoiceGUI gui = new ServerFirstChoiceGUI(false);
            Control.guiManager.OpenGUI(gui);
        }
        else if (eventType == (int)CONTROLER_INDEX.CONTROLER_EVENT_ENTER)
        {
            // Enter connects to selectServer and opens the tip window that the check above looks
            // for; with no selection it does nothing.
            if (selectServer != null)
            {
                tips_info_gui = new TipsInfoGUI(20, S._("正在连接服务器..."), true);
                Control.guiManager.OpenGUI(tips_info_gui);
                Control.netManager.ConnectServer(selectServer.ip, (int)selectServer.port);
            }
        }
        else if (eventType == (int)CONTROLER_INDEX.CONTROLER_EVENT_SELECTSERVER)
        {
            // A click on a card that is not highlighted only selects it; a click on the card
            // already highlighted connects. Because indexAll starts at the preselected server, the
            // first click on that grid card connects at once. Because indexLast starts at -1, a
            // strip card always needs two clicks.
            if (isLast)
            {
                if (indexLast != wantSelectIndex)
                {
                    indexLast = wantSelectIndex;
                    selectServer = wantSelectServer;
                }
                else
                {
                    if (selectServer != null)
                    {
                        tips_info_gui = new TipsInfoGUI(20, S._("正在连接服务器..."), true);
                        Control.guiManager.OpenGUI(tips_info_gui);
                        Control.netManager.ConnectServer(selectServer.ip, (int)selectServer.port);
                    }
                }
            }
            else if (isAll)
            {
                if (indexAll != wantSelectIndex)
                {
                    indexAll = wantSelectIndex;
                    selectServer = wantSelectServer;
                }
                else
                {
                    if (selectServer != null)
                    {
                        tips_info_gui = new TipsInfoGUI(20, S._("正在连接服务器..."), true);
                        Control.guiManager.OpenGUI(tips_info_gui);
                        Control.netManager.ConnectServer(selectServer.ip, (int)selectServer.port);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Focus is also passed to both sliders, so gdata and the sliders created in Init must exist.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        sliderControlALL.SetFoucs(ok);
        sliderControlLast.SetFoucs(ok);
    }

    public void DrawServerLists(int i)
    {

    }

    /// <summary>
    /// 设置用于显示的服务器列表
    /// </summary>
    /// <param name="allServer"></param>
    /// <param name="lastLoginID"></param>
    void SetServerList(ServerInfo[] allServer, int lastLoginID)
    {
        // The list is created before the null check, so lAllServers is never null afterwards, only
        // possibly empty.
        lAllServers = new List<ServerInfo>();

        if (allServer == null)
            return;

        // Null entries are skipped, so positions in lAllServers can differ from those in
        // allServer.
        for (int i = 0; i < allServer.Length; i++)
        {
            if (allServer[i] == null)
                continue;

            lAllServers.Add(allServer[i]);
        }

        // 优先选择最后登录的区服
        selectServer = null;
        // Preselection order is: the server whose id equals lastLoginID, else the first type 0
        // server, else the first type 1 server, else the first array element. For example,
        // lastLoginID -1 with types [2, 1, 0] picks the third server. The search runs over the raw
        // array, not the filtered list.
        if (lastLoginID != -1 && allServer != null && allServer.Length > 0)
        {
            foreach (ServerInfo si in allServer)
            {
                if (si.id == lastLoginID)
                {
                    selectServer = si;
                    return;
                }
            }
        }

        // 选一个推荐的区服
        if (selectServer == null && allServer != null && allServer.Length > 0)
        {
            foreach (ServerInfo si in allServer)
            {
                if (si.type == 0)
                {
                    selectServer = si;
                    return;
                }
            }

            foreach (ServerInfo si in allServer)
            {
                if (si.type == 1)
                {
                    selectServer = si;
                    return;
                }
            }

            selectServer = allServer[0];
            return;
        }
    }

    /// <summary>
    /// 设置最近登录服务器
    /// </summary>
    void SetLastServerList(ServerInfo[] lastServerList)
    {
        // As with the full list, the result is never null, and null entries are dropped before the
        // strip is laid out.
        lastServers = new List<ServerInfo>();

        if (lastServerList == null)
            return;

        for (int i = 0; i < lastServerList.Length; i++)
        {
            if (lastServerList[i] == null)
                continue;

            lastServers.Add(lastServerList[i]);
        }


        // Logs each recent server name for diagnostics.
        foreach (ServerInfo si in lastServers)
        {
            Debuger.Log("--->最近登录服务器名称： " + si.name);
        }
    }
}
