/*
 * Declares plain data holders: a ScriptableObject wrapping a string array, a Switcher config
 * record, and SyncState, a base sync record tagged with a SyncDataType.
 */
using UnityEngine;

public class StringHolder:ScriptableObject
{
	public string[] content;
}

public class Switcher
{
	public int id;
	public string[] channels;
	public string[] packageIds;
	public string[] versions;
	public int enable;
}

public class SyncState
{
	public SyncDataType type ;
	public bool isload;
	public SyncState()
	{
		isload = false;
	}
	public SyncState(SyncDataType syncType)
	{
		type = syncType;
	}
	public enum SyncDataType
	{
		Born,
		Attack,
		SkillMove,
		Die
	}
}
