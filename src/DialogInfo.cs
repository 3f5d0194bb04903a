/*
 * Holds one story dialogue line with speaker, side and portrait, and one parsed script command
 * with its parameters.
 */
using System.Collections.Generic;
using UnityEngine;

// 剧情对白
public class DialogInfo
{
	public int iPosition; // 0 左, 否则右
	public string strFace; // "-1" 为无头像
	public string strName;
	public string strWords;
	public Texture2D texFace;
}

// 剧情脚本的一行: func(parm,parm...)
public class Command
{
	public string func;
	public List<string> parmList;
}
