using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene root that streams in its area blocks (its child objects), one a frame. BaseArea keeps
/// only the blocks within range of the point (or followed transform) active; the other modes
/// show every block. The first load of the scene raises OnSceneLoadDone; every SetScene's own
/// callback runs when its blocks are in.
/// </summary>
public class SceneInfo : MonoBehaviour
{
	public static event System.Action OnSceneLoadDone;

	private Transform target;
	private Vector3 center;
	private SceneLoadMode mode;
	private int range;
	private System.Action callback;
	private List<GameObject> pending = new List<GameObject>();
	private int needed;
	private bool isLoading;
	private bool isSceneLoaded;

	public bool isDone { get; private set; }

	public float Progress
	{
		get { return needed == 0 ? (isDone ? 1f : 0f) : (float)(needed - pending.Count) / needed; }
	}

	public void SetScene(Vector3 pos, SceneLoadMode mode, int range = 0, System.Action callback = null)
	{
		target = null;
		center = pos;
		Begin(mode, range, callback);
	}

	public void SetScene(Transform target, SceneLoadMode mode, int range, System.Action callback)
	{
		this.target = target;
		center = target.position;
		Begin(mode, range, callback);
	}

	private void Begin(SceneLoadMode mode, int range, System.Action callback)
	{
		this.mode = mode;
		this.range = range;
		this.callback = callback;
		pending.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject block = transform.GetChild(i).gameObject;
			if (InRange(block.transform))
			{
				pending.Add(block);
			}
			else
			{
				block.SetActive(false);
			}
		}
		needed = pending.Count;
		isDone = false;
		isLoading = true;
	}

	private bool InRange(Transform block)
	{
		if (mode != SceneLoadMode.BaseArea)
		{
			return true;
		}
		Vector3 d = block.position - center;
		d.y = 0f;
		return d.magnitude <= range;
	}

	void Update()
	{
		if (isLoading)
		{
			if (pending.Count > 0)
			{
				pending[0].SetActive(true);
				pending.RemoveAt(0);
				return;
			}
			isLoading = false;
			isDone = true;
			System.Action done = callback;
			callback = null;
			if (done != null)
			{
				done();
			}
			if (!isSceneLoaded)
			{
				isSceneLoaded = true;
				if (OnSceneLoadDone != null)
				{
					OnSceneLoadDone();
				}
			}
			return;
		}
		if (isDone && target != null && mode == SceneLoadMode.BaseArea)
		{
			center = target.position;
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform block = transform.GetChild(i);
				bool show = InRange(block);
				if (block.gameObject.activeSelf != show)
				{
					block.gameObject.SetActive(show);
				}
			}
		}
	}
}
