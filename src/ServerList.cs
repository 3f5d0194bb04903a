/*
 * Holds the server list decoded from a login message: the IDs of recently used servers followed by
 * full server entries. GetServerInfoFromMsg must run before the lookups. GetServer returns null
 * and the array getters return null until it has run. SaveCurLoginServer later marks as the last
 * server the entry whose IP matches the one set with SetCurLoginIP.
 */
using System.Text;
using UnityEngine;

public class ServerList
{
    private  ServerInfo[] serverInfo;
    private  ServerInfo[] lastServers;
    private  int[] lastServersID; 
    private  string strAnnouncement;
    private  int lastServerID;
	private  ServerInfo lastServer;
    private  string strCurLoginIP;

	public ServerList()
	{
    }

    /// <summary>
    /// Reads in this order: a short count and that many int IDs, then a short count and, for each
    /// server, an int id, string name, string ip, short port, byte status and byte type. This order
    /// must match the sender.
    /// </summary>
    public void GetServerInfoFromMsg(Message msg, int lastID)
    {
        if (msg != null)
        {
            lastServerID = lastID;

            int last_server_len = msg.GetShort();
            lastServersID = null;
            lastServersID = new int[last_server_len];
            lastServers = null;
            // Slots stay null for recent IDs of -1 or IDs with no matching entry.
            lastServers = new ServerInfo[last_server_len];
            for (int i = 0; i < last_server_len; i++)
            {
                lastServersID[i] = msg.GetInt();
            }

            int serverInfo_len = msg.GetShort();
            serverInfo = null;
            serverInfo = new ServerInfo[serverInfo_len];

            for (int i = 0; i < serverInfo_len; i++)
            {
                serverInfo[i] = new ServerInfo();
                serverInfo[i].id = msg.GetInt();
                serverInfo[i].name = msg.GetString();
                serverInfo[i].ip = msg.GetString();
                serverInfo[i].port = msg.GetShort();
                serverInfo[i].status = msg.GetByte();
                serverInfo[i].type = msg.GetByte();

                // lastServer changes only on a match. Otherwise it keeps whatever value it had
                // before this message.
                if (lastServerID != -1 && lastServerID == serverInfo[i].id)
                {
                    lastServer = serverInfo[i];
                }

                // Each entry is checked against every recent ID, so a duplicated ID fills more
                // than one slot.
                for (int lastServer_index = 0; lastServer_index < last_server_len; lastServer_index++)
                {
                    if (lastServersID[lastServer_index] != -1 && lastServersID[lastServer_index] == serverInfo[i].id)
                    {
                        lastServers[lastServer_index] = serverInfo[i];
                    }
                }
            }
        }
    }

    public ServerInfo GetServer(int index)
    {
        if (serverInfo != null)
        {
            // The index is not range-checked. Null is returned only when no list has been loaded.
            return serverInfo[index];
        }

        return null;
    }

    public ServerInfo[] GetAllServer()
    {
        return serverInfo;
    }

    public ServerInfo[] GetLastServers()
    {
        return lastServers;
    }

    public ServerInfo GetServerByID(int server_id)
    {
        // Needs a loaded list. Returns the first entry with that id, or null.
        foreach (ServerInfo si in serverInfo)
        {
            if (si.id == server_id)
            {
                return si;
            }
        }

        return null;
    }

    public int LastServerID()
    {
        return lastServerID;
    }

    public void SetCurLoginIP(string strCurLoginIP)
    {
        this.strCurLoginIP = strCurLoginIP;
    }

    public void SaveCurLoginServer()
    {
        // Matches by IP only, and the first match wins. With no match, or no IP set, the last
        // server stays unchanged.
        if (strCurLoginIP != null && serverInfo != null)
        {
            for (int i = 0; i < serverInfo.Length; i++)
            {
                if (serverInfo[i].ip == strCurLoginIP)
                {
                    lastServerID = serverInfo[i].id;
                    lastServer = serverInfo[i];
                    break;
                }
            }
        }
    }

    public ServerInfo GetCurLoginSever()
    {
        return lastServer;
    }

    public string ServerAnnouncement
    {
        get 
        {
            return strAnnouncement;
        }
        set 
        {
            strAnnouncement = value;
        }
    }
}
