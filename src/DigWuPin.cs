/*
 * Holds one dig-treasure item: ID, quality, name, icon path, texture and flag.
 */
using UnityEngine;

public class DigWuPin
{
	public int iPropId;//id
	public byte iPropQuality;
	public string strPropName;//名字
	public string strIcon;
	public Texture2D icon;
	public bool isNonsuch;
}
