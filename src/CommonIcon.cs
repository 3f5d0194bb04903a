/*
 * Loads and releases shared UI textures held in static fields: a full-screen background, a set of
 * profession icons and a set of currency icons. The two icon sets are reference-counted. A call
 * with true increments the set's counter and fetches textures only when the counter was zero. A
 * call with false decrements it, and once the counter drops below one it frees the icons and nulls
 * the array. Load drives all three together, so load and unload calls should stay paired.
 */
using UnityEngine;

public class CommonIcon
{
	public static Texture2D FullScreenBGTexture;

	public static Texture2D[] ProfessorIcon;
	/// <summary>
	/// Counts outstanding load requests; ProfessorIcon is filled only while this is above zero.
	/// </summary>
	public static int professorIconCount=0;
	
	public static Texture2D[] EconomicIcon; //货币数组
	public static int economicIconCount=0;

	/// <summary>
	/// The background is not counted: each true call loads the texture again and each false call
	/// unloads it through Unity's Resources.
	/// </summary>
	public static void LoadFullScreenBGTexture(bool load)
	{
		if(load)
		{
			FullScreenBGTexture = Resource.LoadUI("UI_FullScreenBG",typeof(Texture2D)) ;
		}
		else
		{
			Resources.UnloadAsset(FullScreenBGTexture);
		}
	}
    //加载职业图标
	public static void LoadProfessorIcon(bool load)
	{
		if(load)
		{
			// Only the first of several nested loads fetches textures; for example, two callers
			// passing true leave the count at 2 with a single fetch.
			if(professorIconCount==0)
			{
				ProfessorIcon = new Texture2D[9];
				ProfessorIcon[0] = Resource.GetIcon("_icon",1,1,false,false); //默认的空图表
				ProfessorIcon[1] = Resource.GetIcon("Icon_yx_qishi",1,1,false,false);//骑士图标
				ProfessorIcon[2] = Resource.GetIcon("Icon_yx_zhanshi",1,1,false,false);//战士图标
				ProfessorIcon[3] = Resource.GetIcon("Icon_yx_fashi",1,1,false,false);//法师图标
				ProfessorIcon[4] = Resource.GetIcon("Icon_yx_mushi",1,1,false,false);//牧师图标
				ProfessorIcon[5] = Resource.GetIcon("Icon_yx_lieren",1,1,false,false);//猎人图标
				ProfessorIcon[6] = Resource.GetIcon("Icon_yx_cike",1,1,false,false);//刺客图标
			}

			professorIconCount ++;
		}
		else
		{
			professorIconCount--;

			// Clamping to zero keeps an extra release from leaving the count negative, which would
			// make the next load skip fetching.
			if(professorIconCount <1)
			{
				professorIconCount = 0; 

				// Icons are freed by the same names used to fetch them, so this list must match
				// the loads above.
				Resource.FreeIcon("_icon");
				Resource.FreeIcon("Icon_yx_qishi");
				Resource.FreeIcon("Icon_yx_zhanshi");
				Resource.FreeIcon("Icon_yx_fashi");
				Resource.FreeIcon("Icon_yx_mushi");
				Resource.FreeIcon("Icon_yx_lieren");
                Resource.FreeIcon("Icon_yx_cike");
				
				ProfessorIcon = null;
			}
		}
	}

	//加载货币图标
	public static void LoadEconomicIcon(bool load)
	{
		if(load)
		{
			if(economicIconCount==0)
			{
				// Slots 0, 8 and 9 all hold the blank icon fetched under the name _icon.
				EconomicIcon = new Texture2D[15];

				EconomicIcon[0] = Resource.GetIcon("_icon",1,1,false,false); //默认的空图表
				EconomicIcon[1] = Resource.GetIcon("ui_huobi_exp",1,1,false,false);//经验
				EconomicIcon[2] = Resource.GetIcon("ui_huobi_shengwang",1,1,false,false);//声望
				EconomicIcon[3] = Resource.GetIcon("ui_huobi_jifen",1,1,false,false);//积分
				EconomicIcon[4] = Resource.GetIcon("ui_huobi_gongxian",1,1,false,false); //公贡献
				EconomicIcon[5] = Resource.GetIcon("ui_huobi_rongyu",1,1,false,false); //荣誉
				EconomicIcon[6] = Resource.GetIcon("ui_huobi_lingqi",1,1,false,false); //灵气
				EconomicIcon[7] = Resource.GetIcon("ui_huobi_jingjiexp",1,1,false,false); //竞技
				EconomicIcon[8] = Resource.GetIcon("_icon",1,1,false,false); //等级图标暂时放空图标
				EconomicIcon[9] = Resource.GetIcon("_icon",1,1,false,false); //VIP等级图标暂时放空图标
				EconomicIcon[10] = Resource.GetIcon("ui_huobi_tili",1,1,false,false); //体力
				EconomicIcon[11] = Resource.GetIcon("ui_huobi_zuanshi",1,1,false,false); //钻石
				EconomicIcon[12] = Resource.GetIcon("ui_huobi_jinbi",1,1,false,false); //金币
				EconomicIcon[13] = Resource.GetIcon("ui_huobi_yinbi",1,1,false,false); // 银币
				EconomicIcon[14] = Resource.GetIcon("ui_huobi_xingbi",1,1,false,false); // 星币
			}
			
			economicIconCount ++;
		}
		else
		{
			economicIconCount--;
			
			// The last release frees every name loaded above and nulls the array, as with the
			// profession icons.
			if(economicIconCount <1)
			{
				economicIconCount = 0; 
				
				Resource.FreeIcon("_icon");
				Resource.FreeIcon("ui_huobi_exp");
				Resource.FreeIcon("ui_huobi_shengwang");
				Resource.FreeIcon("ui_huobi_jifen");
				Resource.FreeIcon("ui_huobi_gongxian");
				Resource.FreeIcon("ui_huobi_rongyu");
				Resource.FreeIcon("ui_huobi_lingqi");
				Resource.FreeIcon("ui_huobi_jingjiexp");
				Resource.FreeIcon("_icon");
				Resource.FreeIcon("_icon");
				Resource.FreeIcon("ui_huobi_tili");
				Resource.FreeIcon("ui_huobi_zuanshi");
				Resource.FreeIcon("ui_huobi_jinbi");
				Resource.FreeIcon("ui_huobi_yinbi");
				Resource.FreeIcon("ui_huobi_xingbi");
				
				EconomicIcon = null;
			}
		}
	}
	

	/// <summary>
	/// One Load(true) needs one matching Load(false) to bring both icon counters back to zero.
	/// </summary>
	public static void Load(bool isLoad)
	{
		LoadProfessorIcon(isLoad);
		LoadEconomicIcon(isLoad);
		LoadFullScreenBGTexture(isLoad);
	}
}
