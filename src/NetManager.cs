/*
 * Owns the socket connection to the game server and its reconnect timer. ConnectServer opens the
 * socket and, when it is ready, hands the address to MessageHandler and starts a time sync whose
 * reply reports the connection; incoming socket and HTTP messages are passed on to MessageHandler.
 * Reconnecting runs on a three-second System.Timers.Timer, whose Elapsed handler runs on a
 * thread-pool thread, not on Unity's main thread.
 */
using System.Timers;
using UnityEngine;

public class NetManager
{
    /// <summary>
    /// Static and replaced by each new NetManager; MessageHandler sends its HTTP requests through
    /// it.
    /// </summary>
    public static SocketManager socketManager;

    public MessageHandler messageHandler;
    public static System.Timers.Timer reconnectTimer;
    private int reConnectCount = 0;

    public static long userid;

    public static long roleid;

    /// <summary>
    /// Default address, replaced by the one passed to ConnectServer(string, int) and reused by
    /// Reconnect.
    /// </summary>
    private string ip = NetworkConfig.GAME_SERVER_IP;
    private int port = NetworkConfig.GAME_SERVER_PORT;
    public static int session;
    public static long serverTime;
    public static long offsetTime;
    private int canConnectCount = 2;
    public NetManager(MessageHandler messageHandler, MessageQueue msgQueue)
    {
        this.messageHandler = messageHandler;
        socketManager = new SocketManager(this, msgQueue);
        InitReconnect();
    }

    //选服连接服务器
    public void ConnectServer(string ip, int port)
    {
        MessageHandler.serverList.SetCurLoginIP(ip);
        this.ip = ip;
        this.port = port;
        ConnectServer();
    }

    //连接服务器
    public bool ConnectServer()
    {
        // Success is decided by the readiness check, not by the result of ConnectSocket.
        socketManager.ConnectSocket(ip, port);
        if (socketManager.IsSocketReady())
        {
            messageHandler.SendFirstMsg(ip, port);
            messageHandler.RTT(false);
            return true;
        }
        else
        {
            messageHandler.OnConnectFailed();
            return false;
        }
    }

    //
    private void InitReconnect()
    {
        reconnectTimer = new System.Timers.Timer(3000);
        reconnectTimer.Elapsed += Reconnect;
        reconnectTimer.Stop();
        reConnectCount = 0;
    }
    //开始重连定时器
    public void StartReconnect()
    {
        // Allows two timer runs between successful reconnects; a third call reports reconnect
        // failure and resets the allowance to 2.
        canConnectCount--;
        if (canConnectCount < 0)
        {
            canConnectCount = 2;
            messageHandler.OnReconnect(false);
            return;
        }
        if (reconnectTimer == null)
            InitReconnect();
        reconnectTimer.Start();
    }

    //停掉定时器
    public void StopReconnect()
    {
        // The timer is discarded, so a later StartReconnect builds a new one with the attempt
        // count reset.
        if (reconnectTimer != null)
        {
            reconnectTimer.Stop();
            reconnectTimer = null;
        }
    }

    //重连
    private void Reconnect(object source, ElapsedEventArgs e)
    {
        // Each tick makes one attempt: ticks one and two try to connect and the third gives up, so
        // a run makes at most two attempts, about three seconds apart, before reporting failure.
        reConnectCount++;
        if (reConnectCount >= 3)
        {
            reconnectTimer.Stop();
            reconnectTimer = null;
            //重连失败
            messageHandler.OnReconnect(false);
        }
        else
        {
            if (socketManager.ConnectSocket(ip, port))
            {
                reconnectTimer.Stop();
                reconnectTimer = null;
                reConnectCount = 0;
                canConnectCount = 2;
                messageHandler.OnReconnect(true);
            }
        }
    }

    public bool GetConnectStatus()
    {
        return socketManager.IsSocketConnected();
    }

    public void HandlerMessage(Message msg)
    {
        messageHandler.ProcessMessage(msg);
    }

    public void HandlerHttpMessage(string msg)
    {
        messageHandler.RunHttpMessage(msg);
    }



    public void CloseConnect()
    {
        socketManager.CloseSocket();
    }
}
