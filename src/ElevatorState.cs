/*
 * Keeps character controllers standing in this trigger at the platform's height by moving them
 * vertically in every LateUpdate. OnTriggerEnter and OnTriggerExit keep InList and UnitList in
 * step, mapping each controller to its scene unit, and LateUpdate reads both.
 */
using UnityEngine;
using System.Collections.Generic;

public class ElevatorState : MonoBehaviour 
{
	List<CharacterController> InList = new List<CharacterController>();
	List<CharacterController> RemoveList = new List<CharacterController>();
	/// <summary>
	/// Maps each controller to its scene unit. A controller whose unit is null is still moved; only
	/// a mounted unit is skipped.
	/// </summary>
	Dictionary<CharacterController, ComponentEngine.DomeUnitCore> UnitList = new Dictionary<CharacterController, ComponentEngine.DomeUnitCore>();
	void OnTriggerEnter(Collider other)
	{
		// Only CharacterController colliders are tracked, each at most once, so UnitList.Add never
		// receives a duplicate key.
		if(other is CharacterController && !InList.Contains(other as CharacterController))
		{
			InList.Add(other as CharacterController);
			UnitList.Add(other as CharacterController, SceneManager.sceneCore.GetUnitByGameObject((other as CharacterController).gameObject));
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other is CharacterController && InList.Contains(other as CharacterController))
		{
			InList.Remove(other as CharacterController);
			UnitList.Remove(other as CharacterController);
		}
	}

	public void DetectMilitary(MilitaryState military_state)
	{
	}
	void LateUpdate()	// 让该层的对象上下移动
	{
		if(InList.Count > 0)
		{
			foreach(CharacterController cc in InList)	// 将不在列表中的取出
			{
				if(cc != null)
				{
					if(UnitList[cc] != null && UnitList[cc].HasMount == true)
					{
						continue;
					}
					// Moves the controller by the vertical gap between the platform and the
					// controller's origin, so an unobstructed move puts the origin at the
					// platform's y.
					cc.Move(new Vector3(0,transform.position.y - cc.transform.position.y,0));
				}
				else
				{
					// Destroyed controllers compare equal to null. They are collected here and
					// removed after the loop, because removing from InList inside its foreach
					// would throw.
					RemoveList.Add(cc);
				}
			}
			if(RemoveList.Count > 0)
			{
				foreach(CharacterController cc in RemoveList)
				{
					InList.Remove(cc);
					UnitList.Remove(cc);
				}
				RemoveList.Clear();
			}
		}
	}
}
