/*
 * Loads one shared Font from Resources and rescales the static sizes by Utils.scaleX. Load(false)
 * only drops the font reference, so a later Load(true) loads it again, while the sizes keep their
 * last scaled values.
 */
using System;
using UnityEngine;

public class CommonFont
{
	public static Font commonFont;

	public static int Size30 = 30;
	public static int Size28 = 28;
	public static int Size26 = 26;
	public static int Size24 = 24;
	public static int Size22 = 22;
	public static int Size20 = 20;
	public static int Size18 = 18;
	public static int Size16 = 16;
	public static int Size14 = 14;

	public static void Load(bool isLoad = true)
	{
		if(isLoad)
		{
			// Unity's bool test on an Object is false for null or a destroyed font, so a font that
			// is already loaded is kept and not reloaded.
			if(!commonFont)
			{
				commonFont = (Font)Resources.Load("Font/Font", typeof(Font));
				if(commonFont == null)
				{
					// Fallback when the language-neutral path gives no font: a folder named by
					// Config.language.
					commonFont = (Font)Resources.Load("Font/" + Config.language + "/Font", typeof(Font));
				}
			}

			// The sizes are scaled from their design values, so a second Load(true) gives the same
			// sizes, e.g. scaleX 1.5 turns 30 into 45 each time.
			Size30 = (int)(Utils.scaleX * 30);
			Size28 = (int)(Utils.scaleX * 28);
			Size26 = (int)(Utils.scaleX * 26);
			Size24 = (int)(Utils.scaleX * 24);
			Size22 = (int)(Utils.scaleX * 22);
			Size20 = (int)(Utils.scaleX * 20);
			Size18 = (int)(Utils.scaleX * 18);
			Size16 = (int)(Utils.scaleX * 16);
			Size14 = (int)(Utils.scaleX * 14);
			Debuger.Log(String.Format("Size30:{0}, Size28:{1}, Size26:{2}, Size24:{3}, Size22:{4}, Size20:{5}, Size18:{6}, Size16:{7}, Size14:{8}", Size30,Size28,Size26,Size24,Size22,Size20,Size18,Size16,Size14));
		}
		else
		{
			commonFont = null;
		}
	}
}
