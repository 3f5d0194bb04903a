/*
 * Friend-list entry with online state, id, level, name, scene, icon, bless points, invite
 * requirement, fighting text, occupation and feedback flag.
 */
using UnityEngine;

public class Friend
{
	public bool isOnline;

	public int playerID;

	public string strLevel;

	public string playerName;

	public string ScenceName;

	public Texture iconTexture;

	public int blessPoint;

	public int iInviteNeedValue;

	public int iInviteNeedType;

	public string strInviteNeed = string.Empty;

	public string strFighting;

	public int iOccupation;

	public bool isFeedBack;

	/// <summary>
	/// Sets playerID to -1 and the text fields to empty so a new entry has no null strings.
	/// </summary>
	public Friend()
	{
		this.isOnline = false;
		this.playerID = -1;
		this.strLevel = string.Empty;
		this.playerName = string.Empty;
		this.ScenceName = string.Empty;
		this.iOccupation = 0;
	}
}
