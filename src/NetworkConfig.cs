/*
 * Holds static connection defaults (the login and game server addresses and ports, and the request
 * timeout in seconds that MessageHandler uses) and ServerInfo, one server entry with the fields
 * the login reply carries for each server.
 */
using System;

public class NetworkConfig
{

    //登录URL
    public static string LOGIN_SERVER_HTTP;
    //登录使用的服务器的IP和端口
    public static string[] LOGIN_SERVER_LIST;
    public static string LOGIN_SERVER_IP = "172.16.1.70";
    public static int LOGIN_SERVER_PORT = 8888;
    public static int[] PORT_LIST;
    //游戏服务器的端口和IP
    public static string GAME_SERVER_IP = "172.16.1.70";
    public static int GAME_SERVER_PORT = 8004;
    //协议消息延时(多少秒)
    public static int MSG_DELAY_TIME = 20;

}

public class ServerInfo
{
    public int id;
    /**
     * 名称
     */
    public String name;
    /**
     * IP地址
     */
    public String ip;
    /**
     * 端口
     */
    public short port;
    /**
     * 服务器状态(0,health;1,hot;2,maintain)
     */
    public byte status;
    public byte type;//0空白1可进2创建3推荐4最新5最火6人满

}
