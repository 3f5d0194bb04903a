/*
 * Holds one fashion outfit's id, quality, model name and loaded icon texture.
 */
using UnityEngine;

// 时装
public class Dress
{
	public int id;
	public string icon;
	public int pinzhi;
	public string modelname;
	public Texture2D iconDress;
}
