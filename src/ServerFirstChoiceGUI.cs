///<summary>
///第一次进入服务器选区界面
///</summary>

using UnityEngine;
using System;

/// <summary>
/// Shows the server chosen at Init, with a badge for type 0 or type 1 servers, and connects to it
/// on Enter. The other buttons open the notice, settings or server list, or leave. While the
/// connecting tip opened by Enter is still open, every click is ignored.
/// </summary>
public class ServerFirstChoiceGUI : IGUI
{
    private enum GUIEventType
    {
        RETURN = 0,
        ENTER_GAME = 1,
        SERVER_POST_BTN = 2,
        SERVER_SELECT_BTN = 3,
        GAME_SET = 4
    }

    private GUIResource guiRes;
    private GuiData gdata;
    private ServerInfo selectServer;
    private bool isNeedOpenPostGUI;//是否需要开启导报界面
    private TipsInfoGUI tips_info_gui;
    /// <summary>
    /// isNeedPost, true by default, makes Open also open the notice window on top.
    /// </summary>
    public ServerFirstChoiceGUI(bool isNeedPost = true)
    {
        isNeedOpenPostGUI = isNeedPost;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Stores the login name, then stores or removes the password depending on the remember flag.
    /// It sets the game status to login before the optional notice opens.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
        Config.SaveUsername(PlayerManager.strLoginAccount);
        if (Config.GetRememberPwdFlag())
        {
            Config.SavePassword(PlayerManager.strLoginAccount, PlayerManager.strLoginPwd);
        }
        else
        {
            Config.UnSavePassword(PlayerManager.strLoginAccount);
        }
        Control.gameStatus = Control.STATUS_LOGIN; //控制状态切换
        if (isNeedOpenPostGUI)
        {
            Control.guiManager.OpenGUI(new ServerSelectPostGUI());
        }
    }

    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Reads the server list and last server id from MessageHandler.serverList to pick the default
    /// server.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_ServerFirstChoiceGUI;
        gdata.isShow = false;
        guiRes = new GUIResource(this.GetType().Name, true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.ForceShowScene = true;

        //根据服务器列表加载当前上次登录服服务器
        SetServerList(MessageHandler.serverList.GetAllServer(),MessageHandler.serverList.LastServerID());
    }

    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }

    public void Action()
    {

    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // Unlike the role screen, this window is placed at its resource origin rather than
            // centred.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ServerMainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Without a selected server, the panel shows a maintenance notice and a gray Enter label drawn
    /// without a button, so there is nothing to click to enter.
    /// </summary>
    private void ServerMainWindow(int windowID)
    {        
        //底框
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        //服务器信息
        if (selectServer != null)
        {
            GUI.Label(guiRes.rects[15], selectServer.name, CommonText.str22leftStyles[10]);
            //新服旧服和推荐图
            if (selectServer.type == 0)
            {
                GUI.DrawTexture(guiRes.rects[33], guiRes.images[33]);
            }
            else if (selectServer.type == 1)
            {
                GUI.DrawTexture(guiRes.rects[73], guiRes.images[73]);
            }
            GUI.Label(guiRes.rects[7], S._("点击换区"), CommonText.str16rightStyles[4]);
            // The whole panel is an invisible button drawn after its labels, so a click anywhere
            // on it opens the server list.
            if (GUI.Button(guiRes.rects[1], string.Empty, CommonStyle.rectEmptyButtonStyle))//进入选区服务器界面
            {
                GUIEvent((int)GUIEventType.SERVER_SELECT_BTN);
                return;
            }
            if (MyGUI.Button(guiRes.rects[10], S._("进入游戏"), CommonStyle.buttonStyle, CommonText.outLineColors[1])) // 进入游戏
            {
                GUIEvent((int)GUIEventType.ENTER_GAME);
                return;
            }
        }
        else
        {
            GUI.Label(guiRes.rects[1], S._("服务器维护中.请留意公告"), CommonText.str18middleStyles[7]);
            Graphics.DrawGrayTexture(guiRes.rects[10], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[10], S._("进入游戏"), CommonText.str24middleStyles[10]);
        }

        //下框        
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        // Shows the client and resource versions held by the update manager.
        string gameVer = string.Format(S._("游戏版本：{0}"), Control.updateManager.clientVer);//游戏版本
        GUI.Label(guiRes.rects[30], gameVer, CommonText.str20leftStyles[10]);
        string resourceVer = string.Format(S._("资源版本：{0}"), Control.updateManager.resourceVer);//游戏资源版本
        GUI.Label(guiRes.rects[38], resourceVer, CommonText.str20leftStyles[10]);
        if (MyGUI.Button(guiRes.rects[8], S._("公告"), CommonStyle.buttonStyle21, CommonText.outLineColors[2])) //查看公告
        {
            GUIEvent((int)GUIEventType.SERVER_POST_BTN);
            return;
        }
        if (MyGUI.Button(guiRes.rects[4], S._("设置"), CommonStyle.buttonStyle21, CommonText.outLineColors[2]))//设置
        {
            GUIEvent((int)GUIEventType.GAME_SET);
            return;
        }

        //返回
        if (GUI.Button(guiRes.rects[6], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)GUIEventType.RETURN);
            return;
        }
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    /// <summary>
    /// Records the event type first. The event is then dropped without focus or input state, or
    /// while the connecting tip from an earlier Enter is still open.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (tips_info_gui != null && Control.guiManager.IsHasOpenGUI(tips_info_gui))
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
        Camera cam = Control.sceneManager.GetCamera();
        if (eventType == (int)GUIEventType.RETURN)
        {
            Control.guiManager.CloseAllGUI();
            // When Config.enableLogin is false, the login screen opens; when true, only the status
            // switches to the logo stage.
            if (!Config.enableLogin)
            {
                //返回登录
                Control.gameStatus = Control.STATUS_LOGIN; //控制状态切换
                Control.guiManager.OpenGUI(new UserLoginGUI());
            }
            else
            {
                //返回LOGO界面
                Control.gameStatus = Control.STATUS_LOGO;
            }
        }
        else if (eventType == (int)GUIEventType.ENTER_GAME)//进入游戏
        {
            if (selectServer != null)
            {
                // Opens the connecting tip before connecting; while the tip is open, the check
                // above blocks further clicks.
                tips_info_gui = new TipsInfoGUI(20f, S._("正在连接服务器..."), true);
                Control.guiManager.OpenGUI(tips_info_gui);
                Control.netManager.ConnectServer(selectServer.ip, (int)selectServer.port);
            }           
        }
        else if (eventType == (int)GUIEventType.SERVER_POST_BTN)//公告
        {
            Control.guiManager.OpenGUI(new ServerSelectPostGUI());
        }
        else if (eventType == (int)GUIEventType.SERVER_SELECT_BTN)//换区
        {
            // Closes everything, including this screen, before the server list opens.
            Control.guiManager.CloseAllGUI();
            ServerSelectGUI serverSelect = new ServerSelectGUI();
            Control.guiManager.OpenGUI(serverSelect);
        }
        else if (eventType == (int)GUIEventType.GAME_SET)//设置界面
        {
            Control.guiManager.OpenGUI(new SettingGUI(2));
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
    /// <summary>
    /// 设置默认选择区(默认是上次登录服，没有新服找推荐服，都没有选列表中的第一个)
    /// </summary>
    private void SetServerList(ServerInfo[] allServer,int lastLoginID)
    {
        // Choice order is: the last-login id, then the first type 0 server, then the first type 1
        // server, then the first entry; a null or empty list leaves null. A last id of -1 skips
        // the first search. Example: for servers of types [2, 1, 0] and a last id not in the list,
        // the third is chosen; with [2, 1, 2] the second; with [2, 2] the first.
        selectServer = null;
        if (lastLoginID != -1 && allServer != null && allServer.Length > 0)
        {
            //寻找上次登录的服务器
            for (int i = 0; i < allServer.Length; i++)
            {
                if (allServer[i].id == lastLoginID)
                {
                    selectServer = allServer[i];
                    return;
                }
            }
        }
        if (selectServer == null && allServer != null && allServer.Length > 0)
        {
            //寻找新服
            for (int i = 0; i < allServer.Length; i++)
            {
                if (allServer[i].type == 0)
                {
                    selectServer = allServer[i];
                    return;
                }
            }
            //新服没有找推荐服
            for (int i = 0; i < allServer.Length; i++)
            {
                if (allServer[i].type == 1)
                {
                    selectServer = allServer[i];
                    return;
                }
            }
            //新服和推荐服都没有
            selectServer = allServer[0];
        }
    }
}
