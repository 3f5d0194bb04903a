using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// A scene event's new state from the server (a block of the frame update), applied at its
	/// frame.
	/// </summary>
	public class EventSync
	{
		public int iEventId;
		public EEventStatus iState;
		public int iActiveTime;                 // 激活帧
		public float fDuration;
		public Vector3 bornPos;
		public bool isBornMonster;
	}

	/// <summary>
	/// An air wall of the scene (ti_guanqia_kongqiqiang.dat): raised by iEnableEvent, removed when
	/// iFinishEvent is deleted. Its model is loaded on demand by an EventBornSync.
	/// </summary>
	public class SceneWall
	{
		public int iEventId;
		public int iEnableEvent;                // 开启事件
		public int iFinishEvent;                // 关闭事件
		public string strModel;
		public bool isDouble;
		public Vector3 bornPos;
		public Vector3 dir;
		public Vector3 scale;
		public GameObject model;

		public void SetModel(GameObject ob)
		{
			model = ob;
		}

		/// <summary>
		/// The wall stands until its event is deleted.
		/// </summary>
		public void SetStatus(EEventStatus state, int activeFrame)
		{
			if (model != null)
				model.SetActive(state != EEventStatus.EDel);
		}
	}

	/// <summary>
	/// Loads a scene wall's model and hands it to the scene with the event's state.
	/// </summary>
	public class EventBornSync : IAssetEvent
	{
		public int iEventId;
		public int iActiveFrame;
		public EEventStatus state;
		public Vector3 bornPos;
		public Vector3 bornDir;                 // 欧拉角
		public Vector3 scale;
		public string strModelName;

		public EventBornSync(string model) : base(model)
		{
		}

		public override bool OnAssetLoad(Asset asset)
		{
			GameObject go = Object.Instantiate(asset.main_asset, bornPos, Quaternion.identity) as GameObject;
			go.transform.eulerAngles = bornDir;
			go.transform.localScale = scale;
			if (DomeSceneCore.Instance != null)
				DomeSceneCore.Instance.SetSceneBlockModel(iEventId, go, state, iActiveFrame);
			return true;
		}

		public override void OnAssetLoadFailed(string error)
		{
		}
	}
}
