/*
 * Builds one rich-text announcement of a dig result and wraps it in a MyTextView. The text starts
 * with the player name tagged with roleID, then a phrase chosen by digFlag, then every item tagged
 * with its ID and a color picked by its quality, joined by 、. The fields must be filled before
 * BuildTextView is called. The three item arrays are read in parallel by index.
 */
using System;

public class DigNotice
{
	/// <summary>
	/// 玩家ID
	/// </summary>
	public int roleID;
	/// <summary>
	/// 玩家名称
	/// </summary>
	public string roleName;
	/// <summary>
	/// 挖宝方式
	/// </summary>
	public byte digFlag;
	/// <summary>
	/// 宝物ID
	/// </summary>
	public int[] wupinId;
	/// <summary>
	/// 宝物品质
	/// </summary>
	public byte[] wupinPinZhi;
	/// <summary>
	/// 宝物名称
	/// </summary>
	public string[] wupinName;
	/// <summary>
	/// 文本控件
	/// </summary>
	public MyTextView textView;

	public DigNotice()
	{
	}

	/// <summary>
	/// 初始化文本控件
	/// </summary>
	/// <param name="fDigMsgWidth"></param>
	public void BuildTextView(float fDigMsgWidth)
	{
		string leaveWordStr = string.Empty;
		// 玩家名称颜色
		leaveWordStr = string.Format("<Attr e{0}C{1}>[{2}]</Attr>", roleID, CommonText.strTextColors[10].Replace("#", string.Empty), roleName);
		// A digFlag of 2 gives the ten-dig phrase and 1 gives the single-dig phrase. Any other
		// value, including 0, gives the free-dig phrase.
		if (digFlag == 2)
		{
			leaveWordStr = string.Format(S._("{0}通过<Attr C{1}>[十次挖宝]</Attr>获得:"), leaveWordStr, Utils.ColorToHex(CommonText.textColors[10]).Replace("#", string.Empty));
		}
		else if (digFlag == 1)
		{
			leaveWordStr = string.Format(S._("{0}通过<Attr C{1}>[一次挖宝]</Attr>获得:"), leaveWordStr, Utils.ColorToHex(CommonText.textColors[10]).Replace("#", string.Empty));
		}
		else
		{
			leaveWordStr = string.Format(S._("{0}通过<Attr C{1}>[免费挖宝]</Attr>获得:"), leaveWordStr, Utils.ColorToHex(CommonText.textColors[10]).Replace("#", string.Empty));
		}

		// With no items, no view is created and textView keeps whatever it held before, which is
		// null if it was never built.
		if (wupinId != null && wupinId.Length > 0)
		{
			try
			{
				for (int i = 0; i < wupinId.Length; i++)
				{
					// wupinPinZhi and wupinName are read with the same index as wupinId, so a
					// shorter array throws here and the catch below takes over.
					leaveWordStr =
						string.Format("{0}<Attr e{1}C{2}>{3}</Attr>",
							leaveWordStr, wupinId[i], Utils.ColorToHex(CommonText.textColors[wupinPinZhi[i]]).Replace("#", string.Empty), wupinName[i]);
					//如果不是最后一个则需要追加分隔符
					if (i != wupinId.Length - 1)
					{
						// The separator goes only between items, so two items A and B give "A、B"
						// with nothing trailing.
						leaveWordStr = string.Format("{0}、", leaveWordStr);
					}
				}
				textView = new MyTextView(leaveWordStr, UnityEngine.Color.white, fDigMsgWidth, -1, CommonFont.Size16);
			}
			catch (Exception)
			{
				// If any lookup fails, the view is built from the text assembled up to the failing
				// item.
				textView = new MyTextView(leaveWordStr, UnityEngine.Color.white, fDigMsgWidth - 1, CommonFont.Size16, -1);
			}
		}
		else
		{
			Debuger.Log("wupinId=null || wupinId.Length <= 0");
		}
	}
}
