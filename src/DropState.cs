/*
 * Animates one dropped item. InitData throws the item in a half-second arc to a nearby ground
 * point. After it lands, it spins, shows its name when near and in view, and later flies in a
 * second arc to the local player. LateUpdate runs both arcs and sets isStart when the drop lands.
 * Update does nothing before that; afterwards it counts down fDuration and checks distance to
 * trigger BeginToFly or a pick request. When the flight ends, PickUpProp either shows the item in
 * the obtained-items panel or asks the scene manager to pick it up.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DropState : MonoBehaviour 
{
	private Vector3 endPos;
	
	private Vector3 startPos;
	
	private float startTime;
	
	private long lGoodsId;
	
	private Transform trans;
	
	/// <summary>
	/// Set when the drop arc ends.
	/// </summary>
	private bool isStart;
	
	private bool isDrop;
	
	/// <summary>
	/// Set only by BeginToFly. It blocks further flights and hides the name.
	/// </summary>
	private bool isFlyToPlayer;

	/// <summary>
	/// 拾取持续时间
	/// </summary>
	private float fDuration = 3f;

	/// <summary>
	/// 自动拾取间隔时间
	/// </summary>
	private float fPickTimeSpace = 3f;

	/// <summary>
	/// 是否完成飞向玩家
	/// </summary>
	private bool isFinishFlyToPlayer = false;
	
	private Quaternion quaternion;
	
	/// <summary>
	/// Arc progress, computed as elapsed time over 0.5 s. Any value above 1 ends the arc.
	/// </summary>
	private float per;

	/// <summary>
	/// 本地玩家位置
	/// </summary>
	private Transform localPlayer;

	/// <summary>
	/// 特效
	/// </summary>
	private GameObject fly;

	/// <summary>
	/// 掉落物数据
	/// </summary>
	private Drop dropData;

	/// <summary>
	/// 上次拾取时间
	/// </summary>
	private float fLastPickTime;

	/// <summary>
	/// 头部在视野范围内
	/// </summary>
	private bool isHeadVisibleToCamera;

	/// <summary>
	/// 与本地玩家的距离
	/// </summary>
	private float fDistWithLocalPlayer;

	/// <summary>
	/// 名字矩型
	/// </summary>
	private Rect nameRect;

	/// <summary>
	/// 名字背影矩型
	/// </summary>
	private Rect nameBgRect;

	/// <summary>
	/// 头部对象
	/// </summary>
	private GameObject headCube;
	
	private void Awake()
	{
		trans = transform;
		quaternion = trans.rotation;
		
		// Moves the drop to layer 13 and turns off every collider on it and its children.
		gameObject.layer = 13;
		Collider[] arrColliders = gameObject.GetComponentsInChildren<Collider>();
		if(arrColliders != null && arrColliders.Length > 0)
		{
			foreach(Collider col in arrColliders)
			col.enabled = false;
		}
	}

	private void Update()
	{
		if(!isStart)
		return;
		
		// Spins about its own up axis at 2 degrees per second.
		trans.Rotate(Vector3.up,Time.deltaTime * 2f);

		if(localPlayer == null)
			return;

		// This is a squared distance, so the thresholds below mean 15 units (225) for the name and
		// 3 units (9) for auto pick.
		fDistWithLocalPlayer = Vector3.SqrMagnitude(localPlayer.position - trans.position);
		// 判断头部是否在镜头范围内
		isHeadVisibleToCamera = Utils.IsVisibleFromCamera(headCube.transform.position, Camera.main);
		if(isHeadVisibleToCamera)
			isHeadVisibleToCamera = fDistWithLocalPlayer <= 225 && !isFlyToPlayer;	
		if(isHeadVisibleToCamera)
		{
			nameRect = Utils.GetStringRect(dropData.strItemName, Camera.main, headCube.transform.position, CommonText.str20middleStyles[3]);
			// The background rect pads the name rect by 2 pixels on each side.
			nameBgRect.x = nameRect.x - 2;
			nameBgRect.y = nameRect.y - 2;
			nameBgRect.width = nameRect.width + 4;
			nameBgRect.height = nameRect.height + 4;
		}

		// After 3 seconds on the ground, the drop flies to the player whatever the distance.
		fDuration -= Time.deltaTime;

		if(fDuration <= 0)
		{
			// 持续时间
			BeginToFly();
		}

		// 自动拾取
		if(fDistWithLocalPlayer < 9 && Time.time - fLastPickTime >= fPickTimeSpace)
		{
			fLastPickTime = Time.time;
			if (isFinishFlyToPlayer)
			{
				// 如果已经飞到玩家身上则拾取
				Control.sceneManager.HandlePickDrops(true, lGoodsId, null);
			}
			else if (!isFlyToPlayer)
			{
				// 如果玩家还未飞到则飞向玩家
				BeginToFly();
			}
		}
	}

	/// <summary>
	/// 处理飞行
	/// </summary>
	private void BeginToFly()
	{
		// Runs once per drop. If a "xishou" effect child exists, every descendant except the root
		// is hidden, the effect included, and then the effect object is shown again.
		if(isFlyToPlayer)
			return;
		
		if(fly != null)
		{		
			//炫色的效果
			Transform[] allTrans = base.gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform t in allTrans)
			{
				if(t == this.trans)
				{
					continue;
				}
				t.gameObject.SetActive(false);
			}
			
			fly.SetActive(true);
		}
		
		startTime = Time.time;
		startPos = trans.position;
		// The target is captured once, one unit above the player, so the arc does not follow later
		// player movement.
		endPos = localPlayer.position + Vector3.up;
		isFlyToPlayer = true;
	}
	
	private void LateUpdate()
	{
		if(isDrop)
		{
			per = (Time.time - startTime)/0.5f;
			
			if(per <= 1)
			{
				// The lift -4p²+4p is 0 at both ends and 1 at p 0.5, scaled to a peak of 1.5
				// units. Horizontal motion is linear between the endpoints.
				float height = (-4*per*per +4*per)*1.5f;
				Vector3 pos = startPos + (endPos - startPos)*per;
				pos.y += height;
				// The drop is moved only for a positive loot id; otherwise it stays in place until
				// the arc time runs out.
				if(lGoodsId > 0)
				{
					trans.position = pos;
				}
			}
			else
			{
				isDrop = false;
				// Restores the rotation saved in Awake and hands control to Update.
				trans.rotation = quaternion;
				isStart = true;
			}
		}
		
		if(isFlyToPlayer && !isFinishFlyToPlayer)
		{
			per = (Time.time - startTime)/0.5f;

			if(per <= 1)
			{
				float height = (-4 * per * per + 4 * per) * 1.5f;
				Vector3 pos = startPos + (endPos - startPos) * per;
				pos.y += height;
				trans.position = pos;
			}
			else
			{
				isFinishFlyToPlayer = true;
				Vector3 endV3 = trans.position;
				// Snaps the arrival point to terrain height before the pick.
				Utils.GetTerrainPos(ref endV3);
				trans.position = endV3;
				PickUpProp();
			}
		}
	}

	/// <summary>
	/// 当本对象在视点范围内时绘制出头部的信息，如名称
	/// </summary>
	private void OnGUI()
	{
		if(!isHeadVisibleToCamera)
			return;

		GUI.matrix = GUIManager.gui_matrix;
		// 背影
		FadeInOut.DrawAlpha(nameBgRect, -1);

		GUI.Label(nameRect, dropData.strItemName, CommonText.str18middleStyles[dropData.bPinZhi]);
	}

	/// <summary>
	/// 当自已被拾取的时候
	/// </summary>
	private void PickUpProp()
	{
		// 显示在获得界面中
		if (dropData.isShowCase)
        {
			// Builds a one-entry list from the drop data for the obtained-items panel, then asks
			// the actor manager to destroy the drop.
			List<Props> x = new List<Props>();
			Props y = new Props();
			y.strName = dropData.strItemName;
			y.iQuality = dropData.bPinZhi;
			y.iCurStack = dropData.iItemCount;
			y.strPictureName = dropData.strItemIcon;
			x.Add(y);
			GetPropsTipsGUI.Instance.SetShowProps(x);
			Control.actorManager.SetDropDestroy(lGoodsId);
		}
		else
		{
			Control.sceneManager.HandlePickDrops(true,lGoodsId,null);
		}
	}

	/// <summary>
	/// 销毁自已
	/// </summary>
	public void DestroySelf()
	{
		GameObject.Destroy(gameObject);
	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	/// <param name="data"></param>
	/// <param name="effect"></param>
	public void InitData(Drop data, UnityEngine.Object effect)
	{
		dropData = data;

		startPos = trans.position;
		lGoodsId = data.lLootRefid;

		endPos = GetDropPos();
		Utils.GetTerrainPos(ref endPos);
		startTime  = Time.time;
		
		if(effect)
		{
			GameObject gameobj = (GameObject)UnityEngine.Object.Instantiate(effect);
			if(effect)
			{
				gameobj.transform.parent = transform;
				gameobj.transform.localPosition = Vector3.zero;
			}	
		}

		headCube = new GameObject("head");
		headCube.transform.parent = trans;
		headCube.transform.localPosition = new Vector3(0.0f, 0.5f, 0.0f);

		isDrop = true;
		// Captures the player transform here; Update and BeginToFly rely on it.
		localPlayer = PlayerManager.playerGameObject.transform;
		fly = GetChildrenGameObject(gameObject, "xishou");
		if (fly != null)
		{
			fly.SetActive(false);
		}
		ActorManager.allDropActor.Add(lGoodsId, this);
	}
	
	/// <summary>
	/// Returns the first descendant whose name matches exactly, otherwise the last one whose name
	/// contains the text, otherwise null. The search includes go itself.
	/// </summary>
	private GameObject GetChildrenGameObject(GameObject go, string name)
	{
		if(go == null)
		{
			return null;
		}
		
		Transform[] all = go.GetComponentsInChildren<Transform>();
		if (all == null)
		{
			return null;
		}
		
		GameObject temp = null;
		
		foreach(Transform t in all)
		{
			if(t.name == name)
			{
				return t.gameObject;
			}
			
			if(t.name.Contains(name))
			{
				temp = t.gameObject;
			}
		}
		
		return temp;
	}
	
	private Vector3 GetDropPos()
	{
		// Picks random offsets in [-2, 2] on x and z. Their normalized form, direction, is used to
		// step back toward the start.
		float vH = UnityEngine.Random.Range( - 1f,1f)* 2f;
		float vW = UnityEngine.Random.Range( - 1f,1f)* 2f;
		
		Vector3 direction = new Vector3(vH,0,vW);
		direction.Normalize();
				
		Vector3 pos = new Vector3(startPos.x + vH,SceneManager.sceneCore.fAbsoluteHeight,startPos.z + vW);
		
		RaycastHit rh;
		
		int numTry = 0;
		
		bool isExist = false;
		
		// Casts a ray down from the scene's absolute height against layer mask 1, up to four
		// times, and accepts a hit within 1.5 units of the start height. Each failed try steps 0.5
		// units back toward startPos. For offsets (2, 0), the tries are at x+2, x+1.5, x+1 and
		// x+0.5; if all fail, the drop lands where it began.
		while(numTry < 4)
		{
			if(Physics.Raycast(pos,-Vector3.up,out rh, float.PositiveInfinity,1))
			{
				if(Mathf.Abs(rh.point.y - startPos.y) < 1.5f)
				{
					pos.y = rh.point.y;
					isExist = true;
					break;
				}
				else
				{
					pos -= direction*0.5f;
					numTry ++;
				}
			}
			else
			{
				pos -= direction*0.5f;
				numTry ++;
			}
		}
		
		if(!isExist)
		{
			pos = startPos;
		}
		
		return pos; 
	}
}
