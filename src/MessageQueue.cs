using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings what SocketManager's threads receive onto the main thread. Each Update passes the items
/// queued when it begins on in arrival order (what arrives meanwhile waits for the next frame, as a
/// network's delay would have it): a Message to NetManager.HandlerMessage, an HTTP reply (string) to
/// HandlerHttpMessage, and an error code (int) to MessageHandler.OnNetworkError when it is
/// NETWORK_LOST, otherwise to OnSocketError.
/// </summary>
public class MessageQueue : MonoBehaviour
{
	public const int NETWORK_LOST = -1;

	private NetManager netManager;
	private Queue<object> queue = new Queue<object>();

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	public void SetNetManager(NetManager netManager)
	{
		this.netManager = netManager;
	}

	public void Add(object item)
	{
		lock (queue)
		{
			queue.Enqueue(item);
		}
	}

	void Update()
	{
		int count;
		lock (queue)
		{
			count = queue.Count;
		}
		for (; count > 0; count--)
		{
			object item;
			lock (queue)
			{
				item = queue.Dequeue();
			}
			if (item is Message)
			{
				netManager.HandlerMessage((Message)item);
			}
			else if (item is string)
			{
				netManager.HandlerHttpMessage((string)item);
			}
			else if ((int)item == NETWORK_LOST)
			{
				netManager.messageHandler.OnNetworkError();
			}
			else
			{
				netManager.messageHandler.OnSocketError((int)item);
			}
		}
	}
}
