/*
 * Declares the network callbacks a listener implements. These cover incoming messages by type, the
 * connection lifecycle and socket errors, registration, login and password flows, authentication,
 * and server selection and listing. Most handlers return nothing, but OnNetworkError and
 * OnLoginActive return a bool.
 */
using UnityEngine;

public interface IMessageEvent
{
    void OnMessage(int type, Message msg);

    void OnConnected(bool ok);
    void OnDisconnected();
    void OnSocketError(int type);
    bool OnNetworkError();
    void OnReconnect(bool ok);

    void OnRegister(Message msg);
    void OnLogin(int state);
    void OnLoginOut(int result);
    bool OnLoginActive(int state);
    void OnFindPassword(Message msg);
    void OnModifyPassword(Message msg);
    void OnAuthentication(Message msg);

    void ReadAuthenticationMsg(Message msg, int iType);

    void OnSelectServer(Message msg);
    void OnServerList(ServerInfo[] serverInfo, int lastServer, string phone, string email);
    void OnChannelServer(string id);

    void OnSendFirstMsg(string ip, int port);
}
