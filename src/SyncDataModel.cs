/*
 * Defines spawn sync payloads. BornSync extends SyncState with identity, model, elements,
 * animations and spawn transform data, and CreateRoleSyncState extends BornSync with player-role
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateRoleSyncState : BornSync
{
	public int iRoleID;
	public int iProfession;
	public string strNickName;
	public string strProfessionName;
	public string baseModelName;
	public Vector3 position;
	public Vector3 scale;
	public Vector3 dir;
	public List<string> strAnimationModel;
	/// <summary>
	/// Starts empty, unlike the inherited elements map, which stays null until assigned.
	/// </summary>
	public Dictionary<string, CharacterElement> extraElements = new Dictionary<string, CharacterElement>();
} 

public class BornSync : SyncState
{
	public long id;
	public int iRealId;
	public string strName;
	public string strModelName;
	public ComponentEngine.EUnitType bigType;
	public int smallType;
	public Dictionary<string, CharacterElement> elements;
	public List<string> strAnimations;
	public Vector3 bornDir;
	public Vector3 bornPos;
	public bool isEulerAngles;
	public string strSkinTex;
	public Color skinColor = Color.white;

	/// <summary>
	/// Empty virtual hook that takes the loaded character GameObject; subclasses override it to act
	/// on that object.
	/// </summary>
	public virtual void OnCharacterLoad(GameObject character)
	{
	}
}
