/*
 * Routes network traffic for the login and server-selection phase: binary socket messages come in
 * through ProcessMessage and are either decoded here by RunMessage (types below 10600) or passed
 * on to the IMessageEvent listener, while JSON replies to HTTP requests come in through
 * RunHttpMessage. Most of the request methods build either a socket Message or a JSON body and
 * then mark the request as pending through EnableSendingStatus. That pending state is static and
 * shared. It is cleared by a reply whose type or method matches the awaited one, by a registered
 * break protocol, by a socket error, or by the timeout in isHaveReq. SetNetManager must be called
 * before a network error or logout reply needs the NetManager, and RTT must come before the
 * time-sync reply that this class decodes.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;

public class MessageHandler
{
    /// <summary>
    /// Static, so NetManager reads it as MessageHandler.serverList; each new MessageHandler
    /// replaces it with an empty list, which the login replies then fill.
    /// </summary>
    public static ServerList serverList;
    private IMessageEvent messageEvent;
    private NetManager netManager;
    /// <summary>
    /// Up to 20 extra reply types that also end the pending request; 0 marks a free slot, and
    /// SetBreakProtocol fills the slots in order.
    /// </summary>
    private int[] breakProtocolArray = new int[20];
	public MessageHandler(IMessageEvent messageEvent){
        this.messageEvent = messageEvent;
        serverList = new ServerList();
	}
	
    //客户端版本
    public static byte CLIENT_VERSION = 1;
    //客户端发送的握信包
    public static short C2S_HEARD_PACKET = 1;
    //客户端发送的登出包
    public static short C2S_LOGOUT = 4;
    
    //客户端注册
    public static short C2S_REGISTER = 100;
    //客户端登录
    public static short C2S_LOGIN = 101;
    //客户端找回密a
    public static short C2S_FIND_PASSWORD = 102;
    //客户端找回银行密a
    public static short C2S_MODIFY_PASSWORD = 103;
    //客户端渠道登录
    public static short C2S_CHANNEL_LOGIN = 108;
    /// <summary>
    /// LoginActive sends this code over UDP.
    /// </summary>
    public static short C2S_ACTIVE_CODE = 109;
    public static short C2S_CHANNEL_LOGIN_EX = 110;
    //客户端选择服务器协s
    public static short C2S_SELECT_SERVER = 500;
    //客户端同步服r器
    public static short C2S_TIME_SYN = 501;
    //客户端错误上报
    public static short C2S_ERROR_REPORT = 506;
    //客户端请求渠道服地址
    public static short C2S_CHANNEL_SERVER = 508;
    //客户端初始化
    public static short C2S_INIT_SYN = 605;
    
    /// <summary>
    /// Each reply type is the request type plus 10000 (for example 101 and 10101); RunMessage
    /// switches on the literal values rather than on these fields.
    /// </summary>
    public static short S2C_LOGOUT = 10004;
    
    public static short S2C_REGISTER = 10100;
    public static short S2C_LOGIN = 10101;
    public static short S2C_FIND_PASSWORD = 10102;
    public static short S2C_MODIFY_PASSWORD = 10103;
    public static short S2C_SELECT_SERVER = 10500;
    public static short S2C_TIME_SYN = 10501;
    //返回渠道服地址
    public static short S2C_CHANNEL_SERVER = 10508;
    /// <summary>
    /// At 10605 this is above the 10600 cutoff in ProcessMessage, so its reply goes to
    /// IMessageEvent.OnMessage and not to RunMessage.
    /// </summary>
    public static short S2C_INIT_SYN = 10605;
	
    public void SetNetManager(NetManager netManager) {
        this.netManager = netManager;
    }
    //----------------发送状态--------------------
    private static float startTime;//发送开始时间
    private static bool isSending;//是否处理发送状态
    /// <summary>
    /// The reply type awaited for a socket request; ProcessMessage compares each incoming type with
    /// it, and GetReqProtocol returns it.
    /// </summary>
    private static int reqMessageProtocol;
    //
    public static void EnableSendingStatus(int protocol){
        // Marks a socket request as pending until a message of this type arrives or the timeout
        // passes; currentHttpReq is left unchanged.
        reqMessageProtocol = protocol;
        isSending = true;
        startTime = Time.realtimeSinceStartup;
    }
    //
    public static void EnableSendingStatus(string protocol)
    {
        // Works like the int overload but for HTTP requests: the awaited JSON "method" name is
        // matched in RunHttpMessage, and reqMessageProtocol is left unchanged.
        currentHttpReq = protocol;
        isSending = true;
        startTime = Time.realtimeSinceStartup;
    }
    
    private static bool isReqDelay()
    {
        // Whole seconds since the request, truncated: a start at 5.0 s and a current time of 24.9
        // s give 19, still pending; at 25.0 s it gives 20, which meets a MSG_DELAY_TIME of 20 and
        // counts as late.
        int dTime = (int)(Time.realtimeSinceStartup - startTime);
        return (dTime >= NetworkConfig.MSG_DELAY_TIME);
    }

    //----------------发送状态_end--------------------
    public static int GetReqProtocol()
    {
        return reqMessageProtocol;
    }

    /// <summary>
    /// Stores the id in the first free slot; if all 20 slots are taken the id is dropped, and a
    /// repeated id takes another slot.
    /// </summary>
    public void SetBreakProtocol(int id)
    {
        for (int i = 0; i < breakProtocolArray.Length; i++)
        {
            if(breakProtocolArray[i]==0)
            {
                breakProtocolArray[i] = id;
                break;
            }
        }
    }

    //
    public static int isHaveReq()
    {
        //有请求
        if (isSending)
        {
            //是否超时
            if (isReqDelay())
            {
                // The pending state is cleared here, so only the first poll after the timeout sees
                // -1 and later polls see 0.
                isSending = false;
                return -1;
            }
            // Returns 1 while a request is pending and still within the delay, and 0 when none is
            // pending.
            return 1;
        }

        return 0;
    }

    public ServerList GetServerList()
    {
        return serverList;
    }

    public void SetRoleID(long id)
    {
        // Writes to the static on NetManager, not to this instance.
        NetManager.roleid = id;
    }

    //
    //SOCKET已连接
    public void OnConnected(){
        messageEvent.OnConnected(true);
    }

    //SOCKET未连接
    public void OnConnectFailed()
    {
        messageEvent.OnConnected(false);
    }

    //SOCKET错误
    public void OnSocketError(int type)
    {
        //发送完成
        isSending = false;
        // The listener is called after the pending state is cleared, so a poll of isHaveReq made
        // from inside OnSocketError already sees 0.
        messageEvent.OnSocketError(type);
    }

    //网络错误
    public void OnNetworkError()
    {
        // The reconnect timer starts only when the listener returns false; a true return starts
        // nothing here.
        if (!messageEvent.OnNetworkError())
        {
            //重连
            netManager.StartReconnect();
        }

    }


    //
    public void OnReconnect(bool ok)
    {
        messageEvent.OnReconnect(ok);
    }
    
    //处理消息路由
    public void ProcessMessage(Message msg)
    {
        if (msg != null)
        {
            short type = msg.GetTypes();
            // Only a pending request is cleared here: the awaited type and every registered break
            // type end it, and the message is still routed below either way.
            if (isSending)
            {
                //返回的协议
                if (reqMessageProtocol == type)
                {
                    //此时发送已经完成
                    isSending = false;
                }

                for (int i = 0; i < breakProtocolArray.Length; i++)
                {
                    if (breakProtocolArray[i] == type)
                    {
                        isSending = false;
                        break;
                    }
                }

            }
            
            //接收协议并进行处理
            if (type < 10600)
            {
                // Types below 10600 are decoded in RunMessage; a type with no case there falls
                // through the switch and is ignored.
                RunMessage(type, msg);
            }
            else
            {
                // Every type from 10600 up, including S2C_INIT_SYN, goes to the listener
                // undecoded.
                messageEvent.OnMessage(type, msg);
            }
        }
    }

    private void RunMessage(int type, Message msg)
    {
        switch (type)
        {
            // Types 10507, 10510 and 10511 are handed to Control.playerManager with the message,
            // together with false and null for the other arguments.
            case 10507:
                Control.playerManager.HandleCheckNetwrok(false, msg);
                break;
            case 10510:
                Control.playerManager.BindingAccount(false, null, null, msg);
                break;
            case 10511:
                Control.playerManager.UnBindingAccount(false, null, msg);
                break;
            case 10100:
                messageEvent.OnRegister(msg);
                break;
            case 10101:
                {
                    // Fields are read in a fixed order: the result short, then, unless the
                    // listener takes the activation path, the last server int, the server list,
                    // the announcement, phone, email and the login time limit int; reading out of
                    // order would misparse every later field.
                    short vResult = msg.GetShort();

                    Debuger.Log("S2C_LOGIN=" + vResult);

                    // When OnLoginActive returns true, the remaining fields are left unread and
                    // neither OnLogin nor OnServerList is called.
                    bool isActive = messageEvent.OnLoginActive(vResult);
                    Debuger.Log("S2C_LOGIN ok=" + isActive);
                    if (!isActive)
                    {
                        int lastServer = msg.GetInt();

                        Debuger.Log(this + ":OnLogin:last_server:" + lastServer + ",接下来读取服务器列表信息...");

                        //获取服务器列表
                        serverList.GetServerInfoFromMsg(msg, lastServer);

                        //公告不再提前
                        serverList.ServerAnnouncement = msg.GetString();
                        string phone = msg.GetString();
                        Debuger.Log("phone=" + phone);
                        string email = msg.GetString();
                        Debuger.Log("email=" + email);
                        iLimitLoginTime = msg.GetInt();
                        Debuger.Log("LimitLoginTime=" + iLimitLoginTime);
                        messageEvent.OnLogin(vResult);
                        // OnLogin is called for any result, but the server list is reported only
                        // for a non-negative result.
                        if (vResult >= 0)
                            messageEvent.OnServerList(serverList.GetAllServer(), lastServer, phone, email);
                    }

                }
                break;
            case 10004:
                {
                    short vResult = msg.GetShort();
                    //服务器邹户被踢下线
                    if (vResult == 2)
                    {
                        // A result of 2 stops and discards the reconnect timer before the listener
                        // is told, so a running reconnect timer does not fire again.
                        netManager.StopReconnect();
                    }
                    messageEvent.OnLoginOut(vResult);
                }
                break;
            case 10500:
                messageEvent.OnSelectServer(msg);
                break;
            case 10501:
                Debuger.Log("S2C_TIME_SYN");
			    short result = msg.GetShort();
			    Debuger.Log("S2C_TIME_SYN：result：" + result);
			    NetManager.serverTime = (long)msg.GetLong();
			    Debuger.Log("serverTime=" + NetManager.serverTime);
			    Debuger.Log("localTime=" + Utils.GetSystemMillisecond());
			    // Half the round trip since RTT is taken as the one-way delay: stime 1000 ms and
			    // etime 1200 ms give offsetTime 100, and a serverTime of 50000 then gives
			    // clientTime 50000 - (1000 + 100) = 48900.
			    etime = (long)(Time.realtimeSinceStartup * 1000);
			    NetManager.offsetTime = (etime - stime)/2;
			    clientTime = NetManager.serverTime - (stime + NetManager.offsetTime);
			    Debuger.Log("clientTime=" + clientTime);
			    Debuger.Log("offsetTime=" + NetManager.offsetTime);
			    Debuger.Log("matchTime=" +  Utils.GetMatchTime());
			    // A sync started with RTT(false), as ConnectServer does, reports the connection as
			    // up; a sync started with RTT(true) only clears the flag.
			    if(!isFixedSynTime){
				    messageEvent.OnConnected(true);
			    }else{
				    isFixedSynTime = false;
			    }
                break;
                case 10508:
                    // A leading short is read and discarded before the URL.
                    msg.GetShort();
                    string url = msg.GetString();
                    Debuger.Log("S2C_CHANNEL_SERVER=" + url);
                    messageEvent.OnChannelServer(url);
                    break;
            
        }
    }


    /// <summary>
    /// Handles JSON replies to the HTTP requests sent below, choosing the branch by the "method"
    /// field; a null string returns at once, and an unknown method falls through with no effect.
    /// </summary>
    public void RunHttpMessage(string json)
    {
        if(json==null)
        {
            return;
        }
        Debuger.Log("json=" + json);
        JsonData jd = JsonMapper.ToObject(json);
        string type= (string)jd["method"];
        Debuger.Log("type=" + type);
        if(type==null)
        {
            jd = null;
            return;
        }

        // Only an HTTP reply whose method equals the awaited name ends the pending state.
        if (isSending&&currentHttpReq!=null&& currentHttpReq.Equals(type))
        {
            isSending = false;
        }

        if(type.Equals("register"))
        {
            // Only the result is forwarded, as a Message holding one short, so the listener reads
            // it like a socket reply; find_password and modify_password below do the same.
            Message bm = new Message();
			bm.PutShort((short)jd["result"]);
            Message msg = bm.Clone();
            messageEvent.OnRegister(msg);
        }
        else if(type.Equals("login") || type.Equals("login_channel"))
        {
            short vResult = (short)jd["result"];
            
            // A result of -1 is reported at once with no other fields read, so user_id and session
            // keep their earlier values.
            if (vResult == -1)
            {
                messageEvent.OnLogin(vResult);
                return;
            }

            // user_id and session are kept in NetManager statics; Authentication later sends this
            // user_id.
            NetManager.userid = (int)jd["user_id"];
            NetManager.session = (int)jd["session"];
            // The JSON is re-encoded into a binary Message in the same field order as the socket
            // login reply, so the reading code below mirrors case 10101 in RunMessage and the same
            // serverList.GetServerInfoFromMsg parses the server list.
            Message bm = new Message();
            bm.PutShort(vResult);
            bm.PutInt((int)jd["last_server"]);
            // Each count is written as a short and followed by that many entries; here the entries
            // are the recent-server ids as ints.
            short l1 = (short)jd["login_servers"].Count;
            bm.PutShort(l1);
            for (int i = 0; i < l1; i++)
            {
                bm.PutInt((int)jd["login_servers"][i]);
                Debuger.Log("--->最近登录服务器： " + (int)jd["login_servers"][i]);
            }
            short l2 = (short)jd["servers"].Count;
            bm.PutShort(l2);
            for (int i = 0; i < l2; i++)
            {
                // Per server: an int, two strings, a short and two bytes, matching the types and
                // order of ServerInfo's id, name, ip, port, status and type.
                bm.PutInt((int)jd["servers"][i][0]);
                bm.PutString((string)jd["servers"][i][1]);
                bm.PutString((string)jd["servers"][i][2]);
                bm.PutShort((short)jd["servers"][i][3]);
                bm.PutByte((byte)(int)jd["servers"][i][4]);
                bm.PutByte((byte)(int)jd["servers"][i][5]);
            }
            bm.PutString((string)jd["gong_gao"]);
            bm.PutString((string)jd["binding_phone"]);
            bm.PutString((string)jd["binding_email"]);
            bm.PutInt((int)jd["dongjie_shijian"]);
            //防沉迷所需信息
            short l3 = (short)jd["authentication"].Count;

            // The authentication block is written only when the JSON array has exactly four
            // elements: a flag of 1, then three bytes, a short count, and for each entry an int, a
            // string and an int. With any other length only a 0 is written, so a three-element
            // array gives 0 and nothing more.
            short realLen = 0;
            if (l3 == 4)
            {
                realLen = 1;
            }

            bm.PutShort(realLen);

            Debuger.LogError("realLen :" + realLen);
            if (realLen == 1)
            {
                bm.PutByte((byte)(int)jd["authentication"][0]);
                bm.PutByte((byte)(int)jd["authentication"][1]);
                bm.PutByte((byte)(int)jd["authentication"][2]);
                short l4 = (short)jd["authentication"][3].Count;
                bm.PutShort(l4);
                for (int j = 0; j < l4; j++)
                {
                    bm.PutInt((int)jd["authentication"][3][j][0]);
                    bm.PutString((string)jd["authentication"][3][j][1]);
                    bm.PutInt((int)jd["authentication"][3][j][2]);
                }
            }
            Message msg = bm.Clone();

            short result = msg.GetShort();

            Debuger.Log("S2C_LOGIN=" + result);

            // From here the reading mirrors case 10101 in RunMessage, plus ReadAuthenticationMsg
            // for the trailing block written above.
            bool isActive = messageEvent.OnLoginActive(result);
                Debuger.Log("S2C_LOGIN ok=" + isActive);
                if (!isActive)
                {
                    int lastServer = msg.GetInt();

                    Debuger.Log(this + ":OnLogin:last_server:" + lastServer + ",接下来读取服务器列表信息...");

                    //获取服务器列表
                    serverList.GetServerInfoFromMsg(msg, lastServer);

                    //公告不再提前
                    serverList.ServerAnnouncement = msg.GetString();
                    string phone = msg.GetString();
                    Debuger.Log("phone=" + phone);
                    string email = msg.GetString();
                    Debuger.Log("email=" + email);
                    iLimitLoginTime = msg.GetInt();
                    Debuger.Log("LimitLoginTime=" + iLimitLoginTime);
                    messageEvent.OnLogin(result);
                    if (result >= 0)
                        messageEvent.OnServerList(serverList.GetAllServer(), lastServer, phone, email);
                    //防沉迷所需信息
                    messageEvent.ReadAuthenticationMsg(msg,0);
                }
        }
        else if(type.Equals("find_password"))
        {
            Message bm = new Message();
            bm.PutShort((short)jd["result"]);
            Message msg = bm.Clone();
            messageEvent.OnFindPassword(msg);
        }
        else if (type.Equals("modify_password"))
        {
            Message bm = new Message();
            bm.PutShort((short)jd["result"]);
            Message msg = bm.Clone();
            messageEvent.OnModifyPassword(msg);
        }
        else if (type.Equals("authentication"))
        {
            // Writes the same result short and authentication block as the end of the login
            // branch, without the login fields.
            Message bm = new Message();
            bm.PutShort((short)jd["result"]);
            short l3 = (short)jd["authentication"].Count;

            short realLen = 0;
            if (l3 == 4)
            {
                realLen = 1;
            }

            bm.PutShort(realLen);

            Debuger.LogError("realLen :" + realLen);
            if (realLen == 1)
            {
                bm.PutByte((byte)(int)jd["authentication"][0]);
                bm.PutByte((byte)(int)jd["authentication"][1]);
                bm.PutByte((byte)(int)jd["authentication"][2]);
                short l4 = (short)jd["authentication"][3].Count;
                bm.PutShort(l4);
                for (int j = 0; j < l4; j++)
                {
                    bm.PutInt((int)jd["authentication"][3][j][0]);
                    bm.PutString((string)jd["authentication"][3][j][1]);
                    bm.PutInt((int)jd["authentication"][3][j][2]);
                }
            }
            Message msg = bm.Clone();
            messageEvent.OnAuthentication(msg);
        }
        
        jd = null;
    }

    //----------发送线程----------
    /**
     * 发送握心包
     */
    public void HeardPacket(){
        // The heartbeat carries only its type and sets no pending state.
        Message msg = new Message(MessageHandler.C2S_HEARD_PACKET);
        msg.Send();
        msg = null;
    }

    /**
     * 客户端注册，参数为用户名和密码
     */
    public void Register(string username, string password){
        // Builds a body of the form {"method", "params", "options"}; the positional params are
        // channel id, username, password, version, package id and "0", and the reply's method name
        // is awaited through EnableSendingStatus.
        Dictionary<string, object> data = new Dictionary<string, object>();
        string method = "register";
        data["method"] = method;

        List<string> prams = new List<string>();
        prams.Add(Config.CHANNEL_ID.ToString());
        prams.Add(username);
        prams.Add(password);
        prams.Add(Config.ver);
        prams.Add(Config.packageID);
        prams.Add("0");
        Dictionary<string, object> options = new Dictionary<string, object>();
        options["code"] = Config.packageCode;
        data["params"] = prams;
        data["options"] = options;
        string pram = LitJson.JsonMapper.ToJson(data);
        Debuger.Log("Register username=" + username);
        NetManager.socketManager.HttpRequest(pram);
        EnableSendingStatus(method);

        data = null;
        prams = null;
        pram = null;
    }

    /**
     * 登录服务器
     */
    public void Login(string username, string password){
        // Uses the same params as Register; options add the language to the package code.
        Dictionary<string, object> data = new Dictionary<string, object>();
        string method = "login";
        data["method"] = method;

        List<string> prams = new List<string>();
        prams.Add(Config.CHANNEL_ID.ToString());
        prams.Add(username);
        prams.Add(password);
        prams.Add(Config.ver);
        prams.Add(Config.packageID);
        prams.Add("0");
        Dictionary<string, object> options = new Dictionary<string, object>();
        options["code"] = Config.packageCode;
        options["language"] = Config.language;
        data["params"] = prams;
        data["options"] = options;
        string pram = LitJson.JsonMapper.ToJson(data);
        Debuger.Log("Login username=" + username);
        NetManager.socketManager.HttpRequest(pram);
        EnableSendingStatus(method);

        data = null;
        prams = null;
        pram = null;
    }

    /// <summary>
    /// The params are channel, session1, session2, active as "1" or "0", ver, ex1 and ex3 in that
    /// order; ex2 and session3 go in options as refresh_token and timestamp.
    /// </summary>
    public void ChannelLogin(int channel, string session1, string session2, string session3, bool active, string ver, string ex1, string ex2, string ex3)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        string method = "login_channel";
        data["method"] = method;

        List<string> prams = new List<string>();
        prams.Add(channel.ToString());
        prams.Add(session1);
        prams.Add(session2);
        prams.Add((active ? (byte)1 : (byte)0).ToString());
        prams.Add(ver);
        prams.Add(ex1);
        prams.Add(ex3);
        Dictionary<string, object> options = new Dictionary<string, object>();
        options["refresh_token"] = ex2;
        options["timestamp"] = session3;
        data["params"] = prams;
        data["options"] = options;
        string pram = LitJson.JsonMapper.ToJson(data);
        Debuger.Log("Login channel=" + channel);
        NetManager.socketManager.HttpRequest(pram);
        EnableSendingStatus(method);

        data = null;
        prams = null;
        pram = null;
        options = null;
    }

    /// <summary>
    /// Sends channel, ver, packageid and code as params and the channel data and language as
    /// options, under the same login_channel method, so both overloads share one reply path.
    /// </summary>
    public void ChannelLogin(string channel, string ver, string packageid, string code, string data)
    {
        Dictionary<string, object> data2 = new Dictionary<string, object>();
        string method = "login_channel";
        data2["method"] = method;

        List<string> prams = new List<string>();
        prams.Add(channel);
        prams.Add(ver);
        prams.Add(packageid);
        prams.Add(code);
        Dictionary<string, object> options = new Dictionary<string, object>();
        options["channel_data"] = data;
        options["language"] = Config.language;
        data2["params"] = prams;
        data2["options"] = options;
        string pram = LitJson.JsonMapper.ToJson(data2);
        Debuger.Log("Login channel=" + channel);
        NetManager.socketManager.HttpRequest(pram);
        EnableSendingStatus(method);

        data2 = null;
        prams = null;
        pram = null;
        options = null;
    }
    /**
     * 登录服务器，激活UDP通道
     */
    public void LoginActive(string code)
    {
        // Sent over UDP, unlike the other requests; the pending state waits for the socket login
        // reply type, not for the request type.
        Message msg = new Message(MessageHandler.C2S_ACTIVE_CODE, true);
        msg.PutString(code);
        msg.SendUDP();
        msg = null;
        EnableSendingStatus(MessageHandler.S2C_LOGIN);
    }
    /**
     * 防沉迷身份验证
     */
    public void Authentication(string username, string idCode)
    {
        // Sends NetManager.userid from the last successful login reply; no options are sent.
        Dictionary<string, object> data = new Dictionary<string, object>();
        string method = "authentication";
        data["method"] = method;
        List<string> prams = new List<string>();
        prams.Add(NetManager.userid.ToString());
        prams.Add(username);
        prams.Add(idCode);
        data["params"] = prams;
        string pram = LitJson.JsonMapper.ToJson(data);
        NetManager.socketManager.HttpRequest(pram);
        EnableSendingStatus(method);

        data = null;
        prams = null;
        pram = null;
    }

    /**
     * 客户端发送的登出包
     */
    public void Logout()
    {
        // Sets no pending state; the logout reply is handled as 10004 in RunMessage.
        Message msg = new Message(MessageHandler.C2S_LOGOUT);
        msg.Send();
        msg = null;
        Debuger.Log(this + "：Login：请求登出<<<<<<");
    }
    //版本校验
    public void VerCherck(){ }
    /**
     * 找回密码
     */
    public void FindPassword(string username, string email){
        // Uses the same params layout as Register, with the email in place of the password.
        Dictionary<string, object> data = new Dictionary<string, object>();
        string method = "find_password";
        data["method"] = method;

        List<string> prams = new List<string>();
        prams.Add(Config.CHANNEL_ID.ToString());
        prams.Add(username);
        prams.Add(email);
        prams.Add(Config.ver);
        prams.Add(Config.packageID);
        prams.Add("0");
        Dictionary<string, object> options = new Dictionary<string, object>();
        options["code"] = Config.packageCode;
        data["params"] = prams;
        data["options"] = options;
        string pram = LitJson.JsonMapper.ToJson(data);
        Debuger.Log("FindPassword(请求找回密码，账号：" + username + ",邮箱：" + email + ", pram=" + pram);
        NetManager.socketManager.HttpRequest(pram);
        EnableSendingStatus(method);

        data = null;
        prams = null;
        pram = null;
    }

    /**
     * 修改密码
     */
    public void ModifyPassword(string username, string curpwd, string newpwd) {
        // The current and new passwords both follow the username; the log call records only the
        // username.
        Dictionary<string, object> data = new Dictionary<string, object>();
        string method = "modify_password";
        data["method"] = method;

        List<string> prams = new List<string>();
        prams.Add(Config.CHANNEL_ID.ToString());
        prams.Add(username);
        prams.Add(curpwd);
        prams.Add(newpwd);
        prams.Add(Config.ver);
        prams.Add(Config.packageID);
        prams.Add("0");
        Dictionary<string, object> options = new Dictionary<string, object>();
        options["code"] = Config.packageCode;
        data["params"] = prams;
        data["options"] = options;
        string pram = LitJson.JsonMapper.ToJson(data);
        Debuger.Log("FindPassword(修改密码，账号：" + username);
        NetManager.socketManager.HttpRequest(pram);
        EnableSendingStatus(method);

        data = null;
        prams = null;
        pram = null;
    }



    /**
     * 选择服务器
     * 只有登入服务器成功，才可以发送
     * @param severID
     */
    public void SelectServer(int severID){
        // The server id is cast to a byte, so ids above 255 wrap (300 is sent as 44); the writes
        // below are the wire order, so none can be reordered or dropped without changing the
        // message.
        Message msg = new Message(MessageHandler.C2S_SELECT_SERVER);
        msg.PutByte((byte)severID);
        msg.PutInt(1);
        string[] os = new string[]{ "2.3", "wifi", "wcdma", "cmcc", "cn" };
        // Expects at least five entries; each null entry is replaced by the value at the same
        // index in os before it is written.
        string[] osArr = DeviceInterface.GetDeveiceInfo();
        msg.PutString(SystemInfo.deviceName);
        Debuger.Log("deviceName=" + SystemInfo.deviceName);
        msg.PutString(SystemInfo.operatingSystem);
        Debuger.Log("operatingSystem=" + SystemInfo.operatingSystem);
        msg.PutString(SystemInfo.deviceType.ToString());
        Debuger.Log("deviceType=" + SystemInfo.deviceType.ToString());
        msg.PutString("android os");
        Debuger.Log("IOS版本=android os");
        msg.PutString(SystemInfo.deviceModel);
        Debuger.Log("deviceModel=" + SystemInfo.deviceModel);
        if (osArr[0] == null)
            osArr[0] = os[0];
        msg.PutString(osArr[0]);
        Debuger.Log("os ver=" + osArr[0]);
        msg.PutString(Screen.width + "*" + Screen.height);
        Debuger.Log("Screen=" + Screen.width + "*" + Screen.height);
        msg.PutString("no Jailbroken");
        if (osArr[1] == null)
            osArr[1] = os[1];
        msg.PutString(osArr[1]);
        Debuger.Log("网络类型:" + osArr[1]);
        if (osArr[2] == null)
            osArr[2] = os[2];
        msg.PutString(osArr[2]);
        Debuger.Log("3G类型:" + osArr[2]);
        if (osArr[3] == null)
            osArr[3] = os[3];
        msg.PutString(osArr[3]);
        Debuger.Log("运营商:" + osArr[3]);
        if (osArr[4] == null)
            osArr[4] = os[4];
        msg.PutString(osArr[4]);
        Debuger.Log("地区:" + osArr[4]);
        msg.PutString(Config.CHANNEL_NAME);
        Debuger.Log("渠道=" + Config.CHANNEL_NAME);

        osArr = null;
        os = null;
        msg.Send();
        msg = null;
		// Stays pending until the select-server reply type arrives.
		EnableSendingStatus (MessageHandler.S2C_SELECT_SERVER);
		Debuger.Log(this + "：SelectServer：选择进入服务器：severID：" + severID);
    }

    //发起一次时间同步请求，T协议51 
    long stime = 0; long etime = 0;
    /// <summary>
    /// Stores the send time in milliseconds of real time for the time-sync reply in RunMessage to
    /// measure the round trip against; isfixed decides whether that reply raises OnConnected.
    /// </summary>
    public void RTT(bool isfixed)
    {
        Debuger.Log("C2S_TIME_SYN");
        Message msg = new Message(MessageHandler.C2S_TIME_SYN);
        msg.Send();
        msg = null;
        isFixedSynTime = isfixed;
        stime = (long)(Time.realtimeSinceStartup * 1000);
    }

	//主动请求渠道服地址
    public void GetChannelServer()
    {
        Debuger.Log("GetChannelServer");
        Message msg = new Message(MessageHandler.C2S_CHANNEL_SERVER);
        msg.Send();
        msg = null;
    }

    /// <summary>
    /// Server time shifted back by the send time and half the round trip; set by the time-sync
    /// reply.
    /// </summary>
    public static long clientTime = 0;

    /// <summary>
    /// Set by RTT and cleared by the time-sync reply.
    /// </summary>
    private static bool isFixedSynTime = false;

    //登入服务器
    public static int iLimitLoginTime = 0;

    /// <summary>
    /// Passes the address of a fresh connection to the listener; NetManager calls it before the
    /// time sync.
    /// </summary>
    public void SendFirstMsg(string ip,int port)
    {
        messageEvent.OnSendFirstMsg(ip, port);
    }
	
	//执行http请求
    private static string currentHttpReq;
}
