/*
 * Holds one guide step as read by GuideManager.GetGuideData: target GUI and event, rectangles,
 * menu flags, text, delay and pause or stop flags.
 */
using UnityEngine;

public class GuideData
{
	public int aniType;
	public int guiID;
	public int rectType;
	public int resIndex1;
	public int resIndex2;
	public int rectID1;
	public int rectID2;
	public Rect rect1;
	public Rect rect2;
	public int openMenu_1;
	public int openMenu_2;
	public int eventID;
	public string info;
	public string picture;
	public float delayTime;
	public bool isPlayerControl;
	public bool isPause;
	public bool isStop;
	public bool isOpenGUI;
}
