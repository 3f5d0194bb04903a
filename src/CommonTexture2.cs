/*
 * Caches shared UI textures in static fields so any screen can draw them without loading its own
 * copy. Most groups are reference counted. A Load… call with true loads the assets only when the
 * group's counter is below one and then increments it. A call with false decrements the counter
 * and unloads the assets once it falls below one, so each true call must be balanced by one false
 * call. LoadTexture holds this logic for single textures, while the array groups repeat it inline.
 * The notify, frame, reward, fight and map loaders keep no counter and act on every call, and Load
 * runs every loader once with true and makes the transparent texture that VipIcon hands out when
 * VIP display is off.
 */
using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;
using Debug = Debuger;

public class CommonTexture2
{
	/// <summary>
	/// One-pixel ARGB32 texture without mipmaps, made transparent by Load through SetPixel and
	/// Apply. Every slot of _vipIcon_fake points at this one object, so changing its pixel changes
	/// all of those slots at once.
	/// </summary>
	public static Texture2D clear_texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);

	public static Texture2D PropsBGSquare;
	/// <summary>
	/// Each ...Count field beside a texture or array is its reference counter: zero means not
	/// loaded, and n means n true calls not yet matched by false calls. For example, two loads and
	/// one unload leave 1, and the texture stays in place.
	/// </summary>
	public static int propsBGSquareCount;

	public static Texture2D NumBG;
	public static int numBGCount;

	public static Texture2D PropsBGLockSquare;
	public static int propsBGLockSquareCount;

	/// <summary>
	/// Nine quality backgrounds, indices 0 to 8, filled by LoadPropsColorBGSquare; the array is
	/// null while its counter is zero.
	/// </summary>
	public static Texture2D[] PropsColorBGSquare;
	public static int propsColorBGSquareCount;

	/// <summary>
	/// Filled together with PropsColorBGSquare and cleared when that array is released. It maps
	/// four career types onto indices 0, 3, 4 and 5 of that array, so its values are the same
	/// texture objects, not separate loads.
	/// </summary>
	public static Dictionary<EMonsterType, Texture2D> MonsterColorBGSquare = new Dictionary<EMonsterType, Texture2D>();

	public static Texture2D[] PropsColorBGCircle;
	public static int propsColorBGCircleCount;

	/// <summary>
	/// Same mapping as MonsterColorBGSquare, built from PropsColorBGCircle and released with it.
	/// </summary>
	public static Dictionary<EMonsterType, Texture2D> MonsterColorBGCircle = new Dictionary<EMonsterType, Texture2D>();

	public static Texture2D SelectFrameSquare;
	public static int selectFrameSquareCount;

	public static Texture2D SelectFrameCircle;
	public static int selectFrameCircleCount;
	public static Texture2D SelectFrameCircle2;
	public static int selectFrameCircleCount2;

	public static Texture2D SelectFrameWidth;
	public static int selectFrameWidthCount;

	public static Texture2D SelectFrameHeight;
	public static int selectFrameHeightCount;

	public static Texture2D RedCoverSquare;
	public static int redCoverSquareCount;

	public static Texture2D CannotUseSquare;
	public static int cannotUseSquareCount;

	/// <summary>
	/// Fifteen currency icons at fixed slots; slots 0, 8 and 9 all load the same resource name.
	/// </summary>
	public static Texture2D[] EconomicIcon;
	public static int economicIconCount;

	public static Texture2D[] CampIcon;
	public static int campIconGount;

	/// <summary>
	/// Sized for 14 entries, but LoadStarsIcon fills only indices 0 to 8, so 9 to 13 stay null.
	/// </summary>
	public static Texture2D[] StarsIcon;
	public static int starsIconCount;

	public static Texture2D[] MissionComplete;
	public static int missionCompleteCount;

	public static Texture2D GuideTagBgTex;
	public static int guidTagBgCount = 0;

	public static Texture2D RotateCameraGuid;
	public static int rotateCameraGuidCount;
	public static Texture2D ScaleCameraGuid;
	public static int scaleCameraGuidCount;

    /// <summary>
    /// 根据特效开关得到应该显示的VIP等级
    /// </summary>
    public static Texture2D[] VipIcon
    {
        // Returns the real VIP textures when FightGUI.isNeedShowVIP is true, otherwise the array
        // whose every slot is the transparent clear_texture. Callers can therefore index either
        // array the same way and draw nothing visible when VIP display is off. Both arrays are
        // null until LoadVIPIcon(true) first runs.
        get 
        {
            if (FightGUI.isNeedShowVIP)
            {
                return _vipIcon;
            }
            else
            {
                return _vipIcon_fake;
            }
        }
    }

	/// <summary>
	/// The VIP arrays get iVipMaxLevel + 1 slots, 21 for a value of 20, so levels 0 through 20
	/// index directly. A change here only takes effect at the next load that finds vipIconCount
	/// below one.
	/// </summary>
	public static int iVipMaxLevel = 20;
	/// <summary>
	/// Real VIP icons, where the index equals the level; reached from outside only through VipIcon.
	/// </summary>
	static Texture2D[] _vipIcon;

	//特效开关
	static Texture2D[] _vipIcon_fake;

	/// <summary>
	/// Reference counter shared by both VIP arrays; they are created together when it is below one.
	/// </summary>
	public static int vipIconCount;

	public static Texture2D[] RGBTex;
	public static int rgbTexCount;

	/// <summary>
	/// notifyBG, frameTex and rewardTex have no counter. Each true call reloads the texture and
	/// overwrites the field, and the first false call unloads it and nulls the field no matter how
	/// many users loaded it.
	/// </summary>
	public static Texture2D notifyBG;

	public static Texture2D frameTex ;

	public static Texture2D rewardTex ;

	public static Texture2D[] NumberStyle5;
	public static int numberStyle5Count;

	public static Texture2D[] NumberStyle6;
	public static int numberStyle6Count;

	public static Texture2D[] NumberStyle7;
	public static int numberStyle7Count;

	public static Texture2D[] NumberStyleZhanli;
	public static int numberStyleZhanliCount;

	public static Texture2D TipsInfoBG;
	public static int tipsInfoBGCount;

	/// <summary>
	/// Four health-bar textures set at fixed indices by LoadFightTexture, which keeps no counter
	/// for them.
	/// </summary>
	public static Texture2D[] militaryHpTexture;

	/// <summary>
	/// Digit sprites for combat numbers, indexed by digit 0 to 9. Cure, SCritHit, FCritHit and
	/// CritDamage have an eleventh texture at index 10. Every LoadFightTexture(true) replaces them
	/// with new arrays.
	/// </summary>
	public static Texture2D[] NumberStyleCure;
	public static Texture2D[] NumberStyleSCritHit;
	public static Texture2D[] NumberStyleSHit;
	public static Texture2D[] NumberStyleFCritHit;
	public static Texture2D[] NumberStyleFHit;
	public static Texture2D[] NumberStyleCritDamage;
	public static Texture2D[] NumberStyleDamage;

	/// <summary>
	/// Minimap icons loaded together by LoadMapTexture. Several fields load the same resource name;
	/// for example, otherPlayerLogo, teamLogo, campLogo and neutralLogo all use one name.
	/// </summary>
	public static Texture2D playerLogo;
	public static Texture2D otherPlayerLogo;
	public static Texture2D teamLogo;
	public static Texture2D enemyLogo;
	public static Texture2D campLogo;
	public static Texture2D enemyCampLogo;
	public static Texture2D neutralLogo;
	public static Texture2D normalNpcLogo;
	public static Texture2D functionNpcLogo;
	public static Texture2D[] taskNpcLogo;
	public static Texture2D normalMonsterLogo;
	public static Texture2D eliteMonsterLogo;
	public static Texture2D bossLogo;
	public static Texture2D collectLogo;
	public static Texture2D migrateLogo;
	public static Texture2D worldBossLogo;
	public static Texture2D towerLogo;
	public static Texture2D fishingSpotLogo;
	public static Texture2D pathDotLogo;

	/// <summary>
	/// Icon sizes in GUI units, computed once by CaclWidthHeight when the map textures load. They
	/// keep their values after unload and do not follow later changes to Utils.fightGUIScale until
	/// the next map load.
	/// </summary>
	public static float playerLogoWidth;
	public static float playerLogoHeight;
	public static float otherPlayerLogoWidth;
	public static float otherPlayerLogoHeight;
	public static float teamLogoWidth;
	public static float teamLogoHeight;
	public static float enemyLogoWidth;
	public static float enemyLogoHeight;
	public static float campLogoWidth;
	public static float campLogoHeight;
	public static float enemyCampLogoWidth;
	public static float enemyCampLogoHeight;
	public static float neutralLogoWidth;
	public static float neutralLogoHeight;
	public static float normalNpcLogoWidth;
	public static float normalNpcLogoHeight;
	public static float functionNpcLogoWidth;
	public static float functionNpcLogoHeight;
	public static float taskNpcLogoWidth_0;
	public static float taskNpcLogoHeight_0;
	public static float taskNpcLogoWidth_1;
	public static float taskNpcLogoHeight_1;
	public static float normalMonsterLogoWidth;
	public static float normalMonsterLogoHeight;
	public static float eliteMonsterLogoWidth;
	public static float eliteMonsterLogoHeight;
	public static float bossLogoWidth;
	public static float bossLogoHeight;
	public static float collectLogoWidth;
	public static float collectLogoHeight;
	public static float migrateLogoWidth;
	public static float migrateLogoHeight;
	public static float worldBossLogoWidth;
	public static float worldBossLogoHeight;
	public static float towerLogoWidth;
	public static float towerLogoHeight;
	public static float fishingSpotWidth;
	public static float fishingSpotHeight;
	public static float pathDotWidth;
	public static float pathDotHeight;

	/// <summary>
	/// Shared reference-counting step for single textures. The caller passes its field and counter
	/// both as input values and as the out targets, so the method reads the old values and writes
	/// the new ones back into the same fields.
	/// </summary>
	static void LoadTexture(bool load, string file,Texture2D tex1,out Texture2D tex2,int count1,out int count2)
	{
		// Because the out parameters alias the caller's fields, these lines briefly set the field
		// to null and the counter to 0. The originals survive because tex1 and count1 are copies
		// taken when the call began, and they are written back at the end.
		tex2 = null;
		count2 = 0;
		if (load)
		{
			// Only the first holder loads. A counter of 0 loads the asset and becomes 1; a second
			// call finds 1, skips loading and becomes 2.
			if (count1 < 1)
			{
				tex1 = Resource.LoadUI("" + file, typeof(Texture2D));
			}
			count1 ++;
		}

		else
		{
			// A counter of 2 becomes 1 and the texture stays; a counter of 1 becomes 0 and the
			// asset is unloaded. A call at 0 drops to -1 and is clamped back to 0 instead of
			// staying negative.
			count1 --;
			if (count1 < 1)
			{
				count1 = 0;
				Resources.UnloadAsset(tex1);
			}
		}
		// Hands the texture and counter back to the caller's fields through the out parameters.
		tex2 = tex1;
		count2 = count1;
	}
	#region Props

	/// <summary>
	/// 属性选择框1
	/// </summary>
	/// <param name="load"></param>
	public static void LoadPropsBGSquare(bool load)
	{

		// Like the other single-texture wrappers below, this only names the resource and the field
		// pair; all counting happens in LoadTexture.
		LoadTexture(load, "ui_zhuangbeikuang1", PropsBGSquare, out PropsBGSquare, propsBGSquareCount, out propsBGSquareCount);
	}

	/// <summary>
	/// 数字背景
	/// </summary>
	/// <param name="load"></param>
	public static void LoadNumBG(bool load)
	{
		LoadTexture(load, "ui_number_bg", NumBG, out NumBG, numBGCount, out numBGCount);
	}

	/// <summary>
	/// 属性锁住框1
	/// </summary>
	/// <param name="load"></param>
	public static void LoadPropsBGLockSquare(bool load)
	{

		LoadTexture(load, "ui_suo", PropsBGLockSquare, out PropsBGLockSquare, propsBGLockSquareCount, out propsBGLockSquareCount);
	}

	/// <summary>
	/// 属性框1不同品质背景
	/// </summary>
	/// <param name="load"></param>
	public static void LoadPropsColorBGSquare(bool load)
	{
		// Array form of the LoadTexture pattern. The nine-texture set and the MonsterColorBGSquare
		// map are built together on the first true call and released together when the counter
		// drops below one.
		if (load)
		{
			if (propsColorBGSquareCount < 1)
			{
				// Resets the counter before the increment below, so the first load always leaves
				// it at 1.
				propsColorBGSquareCount = 0;
				PropsColorBGSquare = new Texture2D[9];
				PropsColorBGSquare[0] = Resource.LoadUI("ui_biankuang_bai", typeof(Texture2D));
				PropsColorBGSquare[1] = Resource.LoadUI("ui_biankuang_lv", typeof(Texture2D));
				PropsColorBGSquare[2] = Resource.LoadUI("ui_biankuang_lan", typeof(Texture2D));
				PropsColorBGSquare[3] = Resource.LoadUI("ui_biankuang_zi", typeof(Texture2D));
				PropsColorBGSquare[4] = Resource.LoadUI("ui_biankuang_cheng", typeof(Texture2D));
				PropsColorBGSquare[5] = Resource.LoadUI("ui_biankuang_jin", typeof(Texture2D));
				PropsColorBGSquare[6] = Resource.LoadUI("ui_biankuang_fen", typeof(Texture2D));
				PropsColorBGSquare[7] = Resource.LoadUI("ui_biankuang_hong", typeof(Texture2D));
				PropsColorBGSquare[8] = Resource.LoadUI("ui_biankuang_hei", typeof(Texture2D));

				// Dictionary.Add throws on a key that is already present. This step relies on the
				// map being empty whenever the counter is below one, which the Clear in the
				// release branch keeps true.
				MonsterColorBGSquare.Add(EMonsterType.MALE_MELEE_CAREER, PropsColorBGSquare[0]);
				MonsterColorBGSquare.Add(EMonsterType.MALE_MAGIC_CAREER, PropsColorBGSquare[3]);
				MonsterColorBGSquare.Add(EMonsterType.FEMALE_MELEE_CAREER, PropsColorBGSquare[4]);
				MonsterColorBGSquare.Add(EMonsterType.FEMALE_MAGIC_CAREER, PropsColorBGSquare[5]);
			}
			propsColorBGSquareCount++;
		}
		else
		{
			// A false call with no earlier true call still reaches the release loop. That loop
			// reads PropsColorBGSquare.Length, so the array must already exist.
			propsColorBGSquareCount--;
			if (propsColorBGSquareCount < 1)
			{
				propsColorBGSquareCount = 0;
				// Clears the map before the loop below unloads its textures, so it keeps no
				// entries that point at unloaded assets.
				MonsterColorBGSquare.Clear();
				for (int i = 0; i < PropsColorBGSquare.Length; ++i)
				{
					Resources.UnloadAsset(PropsColorBGSquare[i]);
				}
				PropsColorBGSquare = null;
			}
		}
	}

	/// <summary>
	/// 属性框2不同品质背景
	/// </summary>
	/// <param name="load"></param>
	public static void LoadPropsColorBGCircle(bool load)
	{
		// Same pattern as LoadPropsColorBGSquare, for the round frames and MonsterColorBGCircle,
		// with the same four career-to-index pairs.
		if (load)
		{
			if (propsColorBGCircleCount < 1)
			{
				propsColorBGCircleCount = 0;
				PropsColorBGCircle = new Texture2D[9];
				PropsColorBGCircle[0] = Resource.LoadUI("ui_yuan_bai", typeof(Texture2D));
				PropsColorBGCircle[1] = Resource.LoadUI("ui_yuan_lv", typeof(Texture2D));
				PropsColorBGCircle[2] = Resource.LoadUI("ui_yuan_lan", typeof(Texture2D));
				PropsColorBGCircle[3] = Resource.LoadUI("ui_yuan_zi", typeof(Texture2D));
				PropsColorBGCircle[4] = Resource.LoadUI("ui_yuan_chen", typeof(Texture2D));
				PropsColorBGCircle[5] = Resource.LoadUI("ui_yuan_jin", typeof(Texture2D));
				PropsColorBGCircle[6] = Resource.LoadUI("ui_yuan_fen", typeof(Texture2D));
				PropsColorBGCircle[7] = Resource.LoadUI("ui_yuan_hong", typeof(Texture2D));
				PropsColorBGCircle[8] = Resource.LoadUI("ui_yuan_hei", typeof(Texture2D));

				MonsterColorBGCircle.Add(EMonsterType.MALE_MELEE_CAREER, PropsColorBGCircle[0]);
				MonsterColorBGCircle.Add(EMonsterType.MALE_MAGIC_CAREER, PropsColorBGCircle[3]);
				MonsterColorBGCircle.Add(EMonsterType.FEMALE_MELEE_CAREER, PropsColorBGCircle[4]);
				MonsterColorBGCircle.Add(EMonsterType.FEMALE_MAGIC_CAREER, PropsColorBGCircle[5]);
			}
			propsColorBGCircleCount++;
		}
		else
		{
			propsColorBGCircleCount--;
			if (propsColorBGCircleCount < 1)
			{
				propsColorBGCircleCount = 0;
				MonsterColorBGCircle.Clear();
				for (int i = 0; i < PropsColorBGCircle.Length; ++i)
				{
					Resources.UnloadAsset(PropsColorBGCircle[i]);
				}
				PropsColorBGCircle = null;
			}
		}
	}

	/// <summary>
	/// 属性选择框2
	/// </summary>
	/// <param name="load"></param>
	public static void LoadSelectFrameSquare(bool load)
	{

		LoadTexture(load, "ui_guangxiao15", SelectFrameSquare, out SelectFrameSquare, selectFrameSquareCount, out selectFrameSquareCount);
	}

	/// <summary>
	/// 属性选择框3
	/// </summary>
	/// <param name="load"></param>
	public static void LoadSelectFrameCircle(bool load)
	{
		LoadTexture(load, "ui_guangxiao11", SelectFrameCircle, out SelectFrameCircle, selectFrameCircleCount, out selectFrameCircleCount);
	}

	public static void LoadSelectFrameCircle2(bool load)
	{
		LoadTexture(load, "ui_guangxiao17", SelectFrameCircle2, out SelectFrameCircle2, selectFrameCircleCount2, out selectFrameCircleCount2);
	}

	public static void LoadSelectFrameWidth(bool load)
	{
		LoadTexture(load, "ui_guangxiao6", SelectFrameWidth, out SelectFrameWidth, selectFrameWidthCount, out selectFrameWidthCount);
	}

	public static void LoadSelectFrameHeight(bool load)
	{

		LoadTexture(load, "ui_tafang_daojuditu_liangbian", SelectFrameHeight, out SelectFrameHeight, selectFrameHeightCount, out selectFrameHeightCount);
	}

	/// <summary>
	/// 禁用格子
	/// </summary>
	/// <param name="load"></param>
	public static void LoadRedCoverSquare(bool load)
	{
		LoadTexture(load, "ui_zhuangbei_mengtu", RedCoverSquare, out RedCoverSquare, redCoverSquareCount, out redCoverSquareCount);
	}

	/// <summary>
	/// 不可用
	/// </summary>
	/// <param name="load"></param>
	public static void LoadCannotUseSquare(bool load)
	{
		LoadTexture(load, "ui_wupin_bukeyong", CannotUseSquare, out CannotUseSquare, cannotUseSquareCount, out cannotUseSquareCount);
	}
	#endregion

    /// <summary>
    /// 加载镜头引导的贴图
    /// </summary>
    /// <param name="load"></param>
    public static void LoadCameraGuidTex( bool load)
    {
        // The two camera-guide textures share one call but keep separate counters. Their counters
        // stay equal only while they are loaded and released through this method alone.
        LoadTexture(load, "ui_xuanzhuan_camera", RotateCameraGuid, out RotateCameraGuid, rotateCameraGuidCount, out rotateCameraGuidCount);
        LoadTexture(load, "ui_suofang_camera", ScaleCameraGuid, out ScaleCameraGuid, scaleCameraGuidCount, out scaleCameraGuidCount);
    }

	#region Economic

	public static void LoadEconomicIcon(bool load)
	{
		if (load)
		{
			if (economicIconCount < 1)
			{
				// All fifteen slots are filled here, so the release loop only visits loaded
				// entries.
				EconomicIcon = new Texture2D[15];
				EconomicIcon[0] = Resource.LoadUI("_icon", typeof(Texture2D));
				EconomicIcon[1] = Resource.LoadUI("ui_huobi_exp", typeof(Texture2D));
				EconomicIcon[2] = Resource.LoadUI("ui_huobi_shengwang", typeof(Texture2D));
				EconomicIcon[3] = Resource.LoadUI("ui_huobi_jifen", typeof(Texture2D));
				EconomicIcon[4] = Resource.LoadUI("ui_huobi_gongxian", typeof(Texture2D));
				EconomicIcon[5] = Resource.LoadUI("ui_huobi_rongyu", typeof(Texture2D));
				EconomicIcon[6] = Resource.LoadUI("ui_huobi_lingqi", typeof(Texture2D));
				EconomicIcon[7] = Resource.LoadUI("ui_huobi_jingjiexp", typeof(Texture2D));
				EconomicIcon[8] = Resource.LoadUI("_icon", typeof(Texture2D));
				EconomicIcon[9] = Resource.LoadUI("_icon", typeof(Texture2D));
				EconomicIcon[10] = Resource.LoadUI("ui_huobi_tili", typeof(Texture2D));
				EconomicIcon[11] = Resource.LoadUI("ui_huobi_zuanshi", typeof(Texture2D));
				EconomicIcon[12] = Resource.LoadUI("ui_huobi_jinbi", typeof(Texture2D));
				EconomicIcon[13] = Resource.LoadUI("ui_huobi_yinbi", typeof(Texture2D));
				EconomicIcon[14] = Resource.LoadUI("ui_huobi_xingbi", typeof(Texture2D));
			}
			economicIconCount++;
		}
		else
		{
			economicIconCount--;
			if (economicIconCount < 1)
			{
				economicIconCount = 0;
				for (int i = 0; i < EconomicIcon.Length; ++i)
				{
					Resources.UnloadAsset(EconomicIcon[i]);
				}
				// Setting the array to null marks the group unloaded; the next true call at
				// counter zero allocates a fresh array.
				EconomicIcon = null;
			}
		}
	}
	#endregion

	#region Camp

	public static void LoadCampIcon(bool load)
	{
		if (load)
		{
			if (campIconGount < 1)
			{
				// Three camp icons; index 0 uses the same resource name as slots 0, 8 and 9 of
				// EconomicIcon.
				CampIcon = new Texture2D[3];
				CampIcon[0] = Resource.LoadUI("_icon", typeof(Texture2D));
				CampIcon[1] = Resource.LoadUI("yingtian", typeof(Texture2D));
				CampIcon[2] = Resource.LoadUI("jitian", typeof(Texture2D));
			}
			campIconGount++;
		}
		else
		{
			campIconGount--;
			if (campIconGount < 1)
			{
				campIconGount = 0;
				for (int i = 0; i < CampIcon.Length; ++i)
				{
					Resources.UnloadAsset(CampIcon[i]);
				}
				CampIcon = null;
			}
		}
	}
	#endregion

	#region Stars

	public static void LoadStarsIcon(bool load)
	{
		if (load)
		{
			if (starsIconCount < 1)
			{
				StarsIcon = new Texture2D[14];
				StarsIcon[0] = Resource.LoadUI("ui_xingxing_bai", typeof(Texture2D));
				StarsIcon[1] = Resource.LoadUI("ui_xingxing_lv", typeof(Texture2D));
				StarsIcon[2] = Resource.LoadUI("ui_xingxing_lan", typeof(Texture2D));
				StarsIcon[3] = Resource.LoadUI("ui_xingxing_zi", typeof(Texture2D));
				StarsIcon[4] = Resource.LoadUI("ui_xingxing_cheng", typeof(Texture2D));
				StarsIcon[5] = Resource.LoadUI("ui_xingxing_jin2", typeof(Texture2D));
				StarsIcon[6] = Resource.LoadUI("ui_xingxing_fen", typeof(Texture2D));
				StarsIcon[7] = Resource.LoadUI("ui_xingxing_hong", typeof(Texture2D));
				StarsIcon[8] = Resource.LoadUI("ui_xingxing_hei", typeof(Texture2D));
			}
			starsIconCount++;
		}
		else
		{
			starsIconCount--;
			if (starsIconCount < 1)
			{
				starsIconCount = 0;
				for (int i = 0; i < StarsIcon.Length; ++i)
				{
					Resources.UnloadAsset(StarsIcon[i]);
				}
				StarsIcon = null;
			}
		}
	}
	#endregion

	#region Path

	public static void LoadMissionComplete(bool load)
	{
		if (load)
		{
			if (missionCompleteCount < 1)
			{
				// Index i loads the resource whose number is i + 1; for example, index 0 is
				// ui_renwu1 and index 11 is ui_renwu12.
				MissionComplete = new Texture2D[12];
				MissionComplete[0] = Resource.LoadUI("ui_renwu1", typeof(Texture2D));
				MissionComplete[1] = Resource.LoadUI("ui_renwu2", typeof(Texture2D));
				MissionComplete[2] = Resource.LoadUI("ui_renwu3", typeof(Texture2D));
				MissionComplete[3] = Resource.LoadUI("ui_renwu4", typeof(Texture2D));
				MissionComplete[4] = Resource.LoadUI("ui_renwu5", typeof(Texture2D));
				MissionComplete[5] = Resource.LoadUI("ui_renwu6", typeof(Texture2D));
				MissionComplete[6] = Resource.LoadUI("ui_renwu7", typeof(Texture2D));
				MissionComplete[7] = Resource.LoadUI("ui_renwu8", typeof(Texture2D));
				MissionComplete[8] = Resource.LoadUI("ui_renwu9", typeof(Texture2D));
				MissionComplete[9] = Resource.LoadUI("ui_renwu10", typeof(Texture2D));
				MissionComplete[10] = Resource.LoadUI("ui_renwu11", typeof(Texture2D));
				MissionComplete[11] = Resource.LoadUI("ui_renwu12", typeof(Texture2D));
			}
			missionCompleteCount++;
		}
		else
		{
			missionCompleteCount--;
			if (missionCompleteCount < 1)
			{
				missionCompleteCount = 0;
				for (int i = 0; i < MissionComplete.Length; ++i)
				{
					Resources.UnloadAsset(MissionComplete[i]);
				}
				MissionComplete = null;
			}
		}
	}
	#endregion

	public static void LoadGuidTagBgTexture(bool load)
	{
		if (load)
		{
			if (guidTagBgCount < 1)
			{
				// Counted in the same way as LoadTexture, but the release below also sets
				// GuideTagBgTex to null.
				GuideTagBgTex = Resource.LoadUI("ui_yingdaodikuang", typeof(Texture2D));
			}
			guidTagBgCount++;
		}
		else
		{	
			guidTagBgCount--;
			if (guidTagBgCount < 1)
			{
				guidTagBgCount = 0;
				Resources.UnloadAsset(GuideTagBgTex);
				GuideTagBgTex = null;
			}
		}
	}

	#region VIP

	public static void LoadVIPIcon(bool load)
	{
		if (load)
		{
			if (vipIconCount < 1)
			{
				// Both arrays are created together with iVipMaxLevel + 1 slots, so VipIcon returns
				// arrays of equal length whichever flag is set.
				_vipIcon = new Texture2D[iVipMaxLevel + 1];
                _vipIcon_fake = new Texture2D[iVipMaxLevel + 1];
				for (int i = 0; i < _vipIcon.Length; ++i)
				{
					// Unlike the other loaders, this calls Resources.Load directly with a path
					// under UI/; for example, i = 7 formats UI/ui_vip7. The result is cast to
					// Texture2D.
					_vipIcon[i] = (Texture2D)Resources.Load(string.Format("UI/ui_vip{0}", i), typeof(Texture2D));
                    // Every fake slot refers to the same clear_texture object, so nothing is
                    // loaded for these slots.
                    _vipIcon_fake[i] = clear_texture;
				}
			}
			vipIconCount++;
		}
		else
		{
			vipIconCount--;
			if (vipIconCount < 1)
			{
				vipIconCount = 0;
				// Unloads each real VIP texture; the array is rebuilt from scratch on the next
				// load at counter zero.
				for (int i = 0; i < _vipIcon.Length; ++i)
				{
					Resources.UnloadAsset(_vipIcon[i]);
				}
				_vipIcon = null;
			}
		}
	}
	#endregion

	//========================================================================================================
	public static void LoadRGBTex(bool load)
	{
		if (load)
		{
			if (rgbTexCount < 1)
			{
				// Four single-colour textures at fixed indices, in the order their resource names
				// give: red 0, green 1, blue 2, black 3.
				RGBTex = new Texture2D[4];
				RGBTex[0] = Resource.LoadUI("red_pixel", typeof(Texture2D));
				RGBTex[1] = Resource.LoadUI("green_pixel", typeof(Texture2D));
				RGBTex[2] = Resource.LoadUI("blue_pixel", typeof(Texture2D));
				RGBTex[3] = Resource.LoadUI("black_pixel", typeof(Texture2D));
			}
			rgbTexCount++;
		}
		else
		{
			rgbTexCount--;
			if (rgbTexCount < 1)
			{
				rgbTexCount = 0;
				for (int i = 0; i < RGBTex.Length; ++i)
				{
					Resources.UnloadAsset(RGBTex[i]);
				}
				RGBTex = null;
			}
		}
	}

	public static void LoadNotifyBG(bool load)
	{
		if (load)
		{
			// No counter here. A second true call reloads over the first reference, and one false
			// call unloads for every caller; the null check makes repeated false calls do nothing.
			notifyBG = Resource.LoadUI("ui_zhujiemian_jinengjiadian", typeof(Texture2D));
		}
		else
		{
			if (notifyBG != null)
			{
				Resources.UnloadAsset(notifyBG);
				notifyBG = null;
			}
		}
	}

	public static void LoadFrameTex(bool load)
	{
		if (load)
		{
			frameTex = Resource.LoadUI("ui_txyuan_8x8", typeof(Texture2D));
		}
		else
		{
			if (frameTex != null)
			{
				Resources.UnloadAsset(frameTex);
				frameTex = null;
			}
		}
	}

	public static void LoadRewardTex(bool load)
	{
		if (load)
		{
			rewardTex = Resource.LoadUI("ui_txfang_4x4", typeof(Texture2D));
		}
		else
		{
			if (rewardTex != null)
			{
				Resources.UnloadAsset(rewardTex);
				rewardTex = null;
			}
		}
	}

	#region 数字

	public static void LoadNumberStyle5(bool load)
	{
		if (load)
		{
			//Textures are: ui_shuzi5_0 - ui_shuzi5_9
			if (numberStyle5Count < 1)
			{
				// Each index matches the digit at the end of the resource name; for example, index
				// 4 loads ui_shuzi5_4.
				NumberStyle5 = new Texture2D[10];
				NumberStyle5[0] = Resource.LoadUI("ui_shuzi5_0", typeof(Texture2D));
				NumberStyle5[1] = Resource.LoadUI("ui_shuzi5_1", typeof(Texture2D));
				NumberStyle5[2] = Resource.LoadUI("ui_shuzi5_2", typeof(Texture2D));
				NumberStyle5[3] = Resource.LoadUI("ui_shuzi5_3", typeof(Texture2D));
				NumberStyle5[4] = Resource.LoadUI("ui_shuzi5_4", typeof(Texture2D));
				NumberStyle5[5] = Resource.LoadUI("ui_shuzi5_5", typeof(Texture2D));
				NumberStyle5[6] = Resource.LoadUI("ui_shuzi5_6", typeof(Texture2D));
				NumberStyle5[7] = Resource.LoadUI("ui_shuzi5_7", typeof(Texture2D));
				NumberStyle5[8] = Resource.LoadUI("ui_shuzi5_8", typeof(Texture2D));
				NumberStyle5[9] = Resource.LoadUI("ui_shuzi5_9", typeof(Texture2D));
			}
			numberStyle5Count++;
		}
		else
		{
			numberStyle5Count--;
			if (numberStyle5Count < 1)
			{
				numberStyle5Count = 0;
				for (int i = 0; i < NumberStyle5.Length; ++i)
				{
					Resources.UnloadAsset(NumberStyle5[i]);
				}
				NumberStyle5 = null;
			}
		}
	}

	public static void LoadNumberStyle6(bool load)
	{
		if (load)
		{
			//Textures are: ui_shuzi6_0 - ui_shuzi6_9
			if (numberStyle6Count < 1)
			{
				NumberStyle6 = new Texture2D[10];
				NumberStyle6[0] = Resource.LoadUI("ui_shuzi6_0", typeof(Texture2D));
				NumberStyle6[1] = Resource.LoadUI("ui_shuzi6_1", typeof(Texture2D));
				NumberStyle6[2] = Resource.LoadUI("ui_shuzi6_2", typeof(Texture2D));
				NumberStyle6[3] = Resource.LoadUI("ui_shuzi6_3", typeof(Texture2D));
				NumberStyle6[4] = Resource.LoadUI("ui_shuzi6_4", typeof(Texture2D));
				NumberStyle6[5] = Resource.LoadUI("ui_shuzi6_5", typeof(Texture2D));
				NumberStyle6[6] = Resource.LoadUI("ui_shuzi6_6", typeof(Texture2D));
				NumberStyle6[7] = Resource.LoadUI("ui_shuzi6_7", typeof(Texture2D));
				NumberStyle6[8] = Resource.LoadUI("ui_shuzi6_8", typeof(Texture2D));
				NumberStyle6[9] = Resource.LoadUI("ui_shuzi6_9", typeof(Texture2D));
			}
			numberStyle6Count++;
		}
		else
		{
			numberStyle6Count--;
			if (numberStyle6Count < 1)
			{
				numberStyle6Count = 0;
				for (int i = 0; i < NumberStyle6.Length; ++i)
				{
					Resources.UnloadAsset(NumberStyle6[i]);
				}
				NumberStyle6 = null;
			}
		}
	}

	public static void LoadNumberStyle7(bool load)
	{
		if (load)
		{
			//Textures are: ui_shuzi7_0 - ui_shuzi7_9
			if (numberStyle7Count < 1)
			{
				NumberStyle7 = new Texture2D[10];
				NumberStyle7[0] = Resource.LoadUI("ui_shuzi7_0", typeof(Texture2D));
				NumberStyle7[1] = Resource.LoadUI("ui_shuzi7_1", typeof(Texture2D));
				NumberStyle7[2] = Resource.LoadUI("ui_shuzi7_2", typeof(Texture2D));
				NumberStyle7[3] = Resource.LoadUI("ui_shuzi7_3", typeof(Texture2D));
				NumberStyle7[4] = Resource.LoadUI("ui_shuzi7_4", typeof(Texture2D));
				NumberStyle7[5] = Resource.LoadUI("ui_shuzi7_5", typeof(Texture2D));
				NumberStyle7[6] = Resource.LoadUI("ui_shuzi7_6", typeof(Texture2D));
				NumberStyle7[7] = Resource.LoadUI("ui_shuzi7_7", typeof(Texture2D));
				NumberStyle7[8] = Resource.LoadUI("ui_shuzi7_8", typeof(Texture2D));
				NumberStyle7[9] = Resource.LoadUI("ui_shuzi7_9", typeof(Texture2D));
			}
			numberStyle7Count++;
		}
		else
		{
			numberStyle7Count--;
			if (numberStyle7Count < 1)
			{
				numberStyle7Count = 0;
				for (int i = 0; i < NumberStyle7.Length; ++i)
				{
					Resources.UnloadAsset(NumberStyle7[i]);
				}
				NumberStyle7 = null;
			}
		}
	}

	public static void LoadNumberStyleZhanli(bool load)
	{
		if (load)
		{
			//Textures are: ui_zhanli_0 - ui_zhanli_9
			if (numberStyleZhanliCount < 1)
			{
				NumberStyleZhanli = new Texture2D[10];
				NumberStyleZhanli[0] = Resource.LoadUI("ui_zhanli_0", typeof(Texture2D));
				NumberStyleZhanli[1] = Resource.LoadUI("ui_zhanli_1", typeof(Texture2D));
				NumberStyleZhanli[2] = Resource.LoadUI("ui_zhanli_2", typeof(Texture2D));
				NumberStyleZhanli[3] = Resource.LoadUI("ui_zhanli_3", typeof(Texture2D));
				NumberStyleZhanli[4] = Resource.LoadUI("ui_zhanli_4", typeof(Texture2D));
				NumberStyleZhanli[5] = Resource.LoadUI("ui_zhanli_5", typeof(Texture2D));
				NumberStyleZhanli[6] = Resource.LoadUI("ui_zhanli_6", typeof(Texture2D));
				NumberStyleZhanli[7] = Resource.LoadUI("ui_zhanli_7", typeof(Texture2D));
				NumberStyleZhanli[8] = Resource.LoadUI("ui_zhanli_8", typeof(Texture2D));
				NumberStyleZhanli[9] = Resource.LoadUI("ui_zhanli_9", typeof(Texture2D));
			}
			numberStyleZhanliCount++;
		}
		else
		{
			numberStyleZhanliCount--;
			if (numberStyleZhanliCount < 1)
			{
				numberStyleZhanliCount = 0;
				for (int i = 0; i < NumberStyleZhanli.Length; ++i)
				{
					Resources.UnloadAsset(NumberStyleZhanli[i]);
				}
				NumberStyleZhanli = null;
			}
		}
	}
	#endregion


	public static void LoadTipsInfoBG(bool load)
	{
		LoadTexture(load, "ui_tishiditu", TipsInfoBG, out TipsInfoBG, tipsInfoBGCount, out tipsInfoBGCount);
	}

	public static void LoadFightTexture(bool load)
	{
		if (load)
		{
			// No counter here: every true call builds new arrays and loads every digit again,
			// replacing what earlier calls stored.
			NumberStyleCure = new Texture2D[11];
			NumberStyleSCritHit = new Texture2D[11];
			NumberStyleSHit = new Texture2D[10];
			NumberStyleFCritHit = new Texture2D[11];
			NumberStyleFHit = new Texture2D[10];
			NumberStyleCritDamage = new Texture2D[11];
			NumberStyleDamage = new Texture2D[10];
			// Loads digits 0 to 9 for all seven styles in one pass. For example, i = 3 appends 3
			// to each prefix, giving ui_shuzi8_3 for NumberStyleCure.
			for (var i = 0; i < 10; i ++)
			{
				//cure
				NumberStyleCure[i] = Resource.LoadUI("ui_shuzi8_" + i, typeof(Texture2D));
				NumberStyleSCritHit[i] = Resource.LoadUI("ui_shuzi1_" + i, typeof(Texture2D));
				NumberStyleSHit[i] = Resource.LoadUI("ui_shuzi2_" + i, typeof(Texture2D));
				NumberStyleFCritHit[i] = Resource.LoadUI("ui_shuzi3_" + i, typeof(Texture2D));
				NumberStyleFHit[i] = Resource.LoadUI("ui_shuzi4_" + i, typeof(Texture2D));
				NumberStyleCritDamage[i] = Resource.LoadUI("ui_shuzi9_" + i, typeof(Texture2D));
				NumberStyleDamage[i] = Resource.LoadUI("ui_shuzi10_" + i, typeof(Texture2D));
			}
			// Only the four arrays sized for eleven get index 10. The other three hold ten slots,
			// so writing index 10 to them would throw IndexOutOfRangeException.
			NumberStyleCure[10] = Resource.LoadUI("ui_shuzi8_10", typeof(Texture2D));
			NumberStyleSCritHit[10] = Resource.LoadUI("ui_shuzi1_10", typeof(Texture2D));
			NumberStyleFCritHit[10] = Resource.LoadUI("ui_shuzi3_10", typeof(Texture2D));
			NumberStyleCritDamage[10] = Resource.LoadUI("ui_shuzi9_10", typeof(Texture2D));

			militaryHpTexture = new Texture2D[4];
			militaryHpTexture[0] = Resource.LoadUI("ui_xueliangtiao_ditu", typeof(Texture2D));
			militaryHpTexture[1] = Resource.LoadUI("ui_xueliangtiao", typeof(Texture2D));
			militaryHpTexture[2] = Resource.LoadUI("ui_xueliangtiao_youjun", typeof(Texture2D));
			militaryHpTexture[3] = Resource.LoadUI("ui_xsbh", typeof(Texture2D));
		}
		else
		{
			// The release branch drops militaryHpTexture references without calling UnloadAsset;
			// the number-style arrays are not touched here.
			for (var j = 0; j < 2; j++)
			{
				militaryHpTexture[j] = null;
			}
			militaryHpTexture = null;
		}

	}
	#region MapRelativity
	public static void LoadMapTexture(bool load)
	{
		if (load)
		{
			// No counter here: each true call reloads every icon and recomputes the sizes, and a
			// false call unloads them all at once.
			playerLogo = Resource.LoadUI("minimap/sys_map_wanjia", typeof(Texture2D));
			otherPlayerLogo = Resource.LoadUI("minimap/sys_map_duiyou", typeof(Texture2D));
			teamLogo = Resource.LoadUI("minimap/sys_map_duiyou", typeof(Texture2D));
			enemyLogo = Resource.LoadUI("minimap/sys_map_diren", typeof(Texture2D));
			campLogo = Resource.LoadUI("minimap/sys_map_duiyou", typeof(Texture2D));
			enemyCampLogo = Resource.LoadUI("minimap/sys_map_diren", typeof(Texture2D));
			neutralLogo = Resource.LoadUI("minimap/sys_map_duiyou", typeof(Texture2D));
			normalNpcLogo = Resource.LoadUI("minimap/sys_map_npcdian", typeof(Texture2D));
			functionNpcLogo = Resource.LoadUI("minimap/sys_map_npcdian", typeof(Texture2D));
			// Two task NPC icons. CaclWidthHeight reads both indices, so both must be loaded
			// before it runs.
			taskNpcLogo = new Texture2D[2];
			taskNpcLogo[0] = Resource.LoadUI("minimap/jt", typeof(Texture2D));
			taskNpcLogo[1] = Resource.LoadUI("minimap/ht", typeof(Texture2D));
			normalMonsterLogo = Resource.LoadUI("minimap/monsterlogo", typeof(Texture2D));
			eliteMonsterLogo = Resource.LoadUI("minimap/elitemonsterlogo", typeof(Texture2D));
			bossLogo = Resource.LoadUI("minimap/boss", typeof(Texture2D));
			collectLogo = Resource.LoadUI("minimap/sys_map_caiji", typeof(Texture2D));
			migrateLogo = Resource.LoadUI("minimap/migrate", typeof(Texture2D));
			worldBossLogo = Resource.LoadUI("minimap/worldboss", typeof(Texture2D));
			towerLogo = Resource.LoadUI("minimap/towerlogo", typeof(Texture2D));
			fishingSpotLogo = Resource.LoadUI("minimap/sys_map_diaoyu", typeof(Texture2D));
			pathDotLogo = Resource.LoadUI("minimap/sys_map_dot", typeof(Texture2D));
			// Must come after every logo above is assigned, because it reads width and height from
			// each one; a null logo would throw there.
			CaclWidthHeight();
		}
		else
		{
			// Each field is released on its own, even where several fields hold textures loaded
			// under the same name, such as teamLogo and campLogo.
			if (playerLogo != null)
			{
				Resources.UnloadAsset(playerLogo);
				playerLogo = null;
			}
			if (otherPlayerLogo != null)
			{
				Resources.UnloadAsset(otherPlayerLogo);
				otherPlayerLogo = null;
			}
			if (teamLogo != null)
			{
				Resources.UnloadAsset(teamLogo);
				teamLogo = null;
			}
			if (enemyLogo != null)
			{
				Resources.UnloadAsset(enemyLogo);
				enemyLogo = null;
			}
			if (campLogo != null)
			{
				Resources.UnloadAsset(campLogo);
				campLogo = null;
			}
			if (enemyCampLogo != null)
			{
				Resources.UnloadAsset(enemyCampLogo);
				enemyCampLogo = null;
			}
			if (neutralLogo != null)
			{
				Resources.UnloadAsset(neutralLogo);
				neutralLogo = null;
			}
			if (normalNpcLogo != null)
			{
				Resources.UnloadAsset(normalNpcLogo);
				normalNpcLogo = null;
			}
			if (functionNpcLogo != null)
			{
				Resources.UnloadAsset(functionNpcLogo);
				functionNpcLogo = null;
			}
			// Reading taskNpcLogo.Length needs the array to exist, so a false call needs an
			// earlier true call. Its entries are dropped by reference without UnloadAsset.
			for (var task = 0; task < taskNpcLogo.Length; task++)
			{
				taskNpcLogo[task] = null;
			}
			taskNpcLogo = null;
			if (normalMonsterLogo != null)
			{
				Resources.UnloadAsset(normalMonsterLogo);
				normalMonsterLogo = null;
			}
			if (eliteMonsterLogo != null)
			{
				Resources.UnloadAsset(eliteMonsterLogo);
				eliteMonsterLogo = null;
			}
			if (bossLogo != null)
			{
				Resources.UnloadAsset(bossLogo);
				bossLogo = null;
			}
			if (collectLogo != null)
			{
				Resources.UnloadAsset(collectLogo);
				collectLogo = null;
			}
			if (migrateLogo != null)
			{
				Resources.UnloadAsset(migrateLogo);
				migrateLogo = null;
			}
			if (worldBossLogo != null)
			{
				Resources.UnloadAsset(worldBossLogo);
				worldBossLogo = null;
			}
			if (towerLogo != null)
			{
				Resources.UnloadAsset(towerLogo);
				towerLogo = null;
			}
			if (fishingSpotLogo != null)
			{
				Resources.UnloadAsset(fishingSpotLogo);
				fishingSpotLogo = null;
			}
			if (pathDotLogo != null)
			{
				Resources.UnloadAsset(pathDotLogo);
				pathDotLogo = null;
			}
		}
	}

	private static void CaclWidthHeight()
	{

		// Each size is the pixel size times Utils.fightGUIScale. For example, a 32-pixel-wide icon
		// with a scale of 1.5 gives a playerLogoWidth of 48. The int width is promoted to float in
		// the multiplication.
		playerLogoWidth = playerLogo.width * Utils.fightGUIScale;
		playerLogoHeight = playerLogo.height * Utils.fightGUIScale;
		otherPlayerLogoWidth = otherPlayerLogo.width * Utils.fightGUIScale;
		otherPlayerLogoHeight = otherPlayerLogo.height * Utils.fightGUIScale;
		teamLogoWidth = teamLogo.width * Utils.fightGUIScale;
		teamLogoHeight = teamLogo.height * Utils.fightGUIScale;
		enemyLogoWidth = enemyLogo.width * Utils.fightGUIScale;
		enemyLogoHeight = enemyLogo.height * Utils.fightGUIScale;
		campLogoWidth = campLogo.width * Utils.fightGUIScale;
		campLogoHeight = campLogo.height * Utils.fightGUIScale;
		enemyCampLogoWidth = enemyCampLogo.width * Utils.fightGUIScale;
		enemyCampLogoHeight = enemyCampLogo.height * Utils.fightGUIScale;
		neutralLogoWidth = neutralLogo.width * Utils.fightGUIScale;
		neutralLogoHeight = neutralLogo.height * Utils.fightGUIScale;
		normalNpcLogoWidth = normalNpcLogo.width * Utils.fightGUIScale;
		normalNpcLogoHeight = normalNpcLogo.height * Utils.fightGUIScale;
		functionNpcLogoWidth = functionNpcLogo.width * Utils.fightGUIScale;
		functionNpcLogoHeight = functionNpcLogo.height * Utils.fightGUIScale;
		taskNpcLogoWidth_0 = taskNpcLogo[0].width * Utils.fightGUIScale;
		taskNpcLogoHeight_0 = taskNpcLogo[0].height * Utils.fightGUIScale;
		taskNpcLogoWidth_1 = taskNpcLogo[1].width * Utils.fightGUIScale;
		taskNpcLogoHeight_1 = taskNpcLogo[1].height * Utils.fightGUIScale;
		normalMonsterLogoWidth = normalMonsterLogo.width * Utils.fightGUIScale;
		normalMonsterLogoHeight = normalMonsterLogo.height * Utils.fightGUIScale;
		eliteMonsterLogoWidth = eliteMonsterLogo.width * Utils.fightGUIScale;
		eliteMonsterLogoHeight = eliteMonsterLogo.height * Utils.fightGUIScale;
		bossLogoWidth = bossLogo.width * Utils.fightGUIScale;
		bossLogoHeight = bossLogo.height * Utils.fightGUIScale;
		collectLogoWidth = collectLogo.width * Utils.fightGUIScale;
		collectLogoHeight = collectLogo.height * Utils.fightGUIScale;
		migrateLogoWidth = migrateLogo.width * Utils.fightGUIScale;
		migrateLogoHeight = migrateLogo.height * Utils.fightGUIScale;
		worldBossLogoWidth = worldBossLogo.width * Utils.fightGUIScale;
		worldBossLogoHeight = worldBossLogo.height * Utils.fightGUIScale;
		towerLogoWidth = towerLogo.width * Utils.fightGUIScale;
		towerLogoHeight = towerLogo.height * Utils.fightGUIScale;
		fishingSpotWidth = fishingSpotLogo.width * Utils.fightGUIScale;
		fishingSpotHeight = fishingSpotLogo.height * Utils.fightGUIScale;
		pathDotWidth = pathDotLogo.width * Utils.fightGUIScale;
		pathDotHeight = pathDotLogo.height * Utils.fightGUIScale;
	}

	/// <summary>
	/// Texture and counter for LoadCollectIcon, kept with the map fields.
	/// </summary>
	public static Texture2D CollectIcon;
	public static int CollectIconCount = 0;
	#endregion
	/// <summary>
	/// Same count logic as LoadTexture, written inline so that the release also sets CollectIcon to
	/// null.
	/// </summary>
	public static void LoadCollectIcon(bool load)
	{
		if (load)
		{
			if (CollectIconCount < 1)
			{
				CollectIcon = Resource.LoadUI("ui_sho",typeof(Texture2D));
			}
			CollectIconCount++;
		}
		else
		{
			CollectIconCount--;
			if (CollectIconCount < 1)
			{
				CollectIconCount = 0;
				Resources.UnloadAsset(CollectIcon);
				CollectIcon = null;
			}
		}
	}

	/// <summary>
	/// Calls every loader once with true. Each counted group gains one reference per Load call and
	/// needs one matching false call before it is released.
	/// </summary>
	public static void Load(bool isLoad = true)
	{
		// Sets the single pixel of clear_texture to fully transparent, and Apply uploads the
		// change. Since every _vipIcon_fake slot references this object, those slots draw as
		// transparent once this has run.
		clear_texture.SetPixel(0, 0, Color.clear);
		clear_texture.Apply();
		//属性选择框1
		LoadPropsBGSquare(true);
		//数字背景
		LoadNumBG(true);
		//属性锁住框1
		LoadPropsBGLockSquare(true);
		//属性框1不同品质背景
		LoadPropsColorBGSquare(true);
		//属性选择框2
		LoadSelectFrameSquare(true);
		//属性选择框3
		LoadSelectFrameCircle(true);
		LoadSelectFrameCircle2(true);
		//属性选择框4
		LoadSelectFrameHeight(true);
		//属性选择框5
		LoadSelectFrameWidth(true);
		//禁止格子
		LoadRedCoverSquare(true);
		//不可用
		LoadCannotUseSquare(true);
		//经济类图标
		LoadEconomicIcon(true);
		//阵营节点图标
		LoadCampIcon(true);
		//星星等级图标
		LoadStarsIcon(true);
		//VIP图标
		LoadVIPIcon(true);
		//任务完成按钮图标
		LoadMissionComplete(true);
		//rgb贴图
		LoadRGBTex(true);

		LoadNotifyBG(true);

		LoadFrameTex(true);
		LoadRewardTex(true);

		LoadTipsInfoBG(true);

		LoadNumberStyle5(true);
		LoadNumberStyle6(true);
		LoadNumberStyle7(true);
		LoadNumberStyleZhanli(true);

		// LoadFightTexture and LoadMapTexture keep no counter, so an extra Load call reloads them
		// instead of adding a reference.
		LoadFightTexture(true);
		LoadPropsColorBGCircle(true);
        
        // Reads Utils.fightGUIScale through CaclWidthHeight, so that scale needs its intended
        // value before Load runs.
        LoadMapTexture(true);
		LoadGuidTagBgTexture(true);
		LoadCollectIcon(true);
		//镜头引导贴图加载
        LoadCameraGuidTex(true);
	}
}
