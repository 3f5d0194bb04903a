/*
 * Static helpers shared across the game client: time and number formatting, digit and bit access,
 * child lookup in Unity hierarchies, world-to-screen and GUI rectangle math, account and name
 * validation, material and particle changes, easing curves, and two combat formulas. Most methods
 * are pure, but several read or write static state. The scale fields are filled by
 * InitScreenScale, InitImageScale and InitFightGUIScale and must be set before
 * CalcRectScaleFromW/H or NormalRectToFightGUIRect read them. ControlClickTime keeps a one-second
 * click window across calls. GUIPasswordField keeps a single on-screen keyboard across GUI passes.
 * PrintScreen numbers its captures with a running counter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ComponentEngine;
using UnityEngine;

public class Utils
{
    /// <summary>
    /// Captured once, when the class is first initialized, and never updated here.
    /// </summary>
    public static DateTime gameTime = DateTime.Now;
    /// <summary>
    /// Click-window state shared by successive ControlClickTime calls: the window's start time,
    /// whether a window is open, and how many calls it has counted.
    /// </summary>
    private static long firstClickTime = 0;
    private static bool isFirstClick = false;
    private static int clickCount = 0;
    /// <summary>
    /// Ratios of the real screen size to a design size, set by InitScreenScale; CalcRectScaleFromW
    /// and CalcRectScaleFromH divide by them, so they must be set before those are called.
    /// </summary>
    public static float scaleX;
    public static float scaleY;
    /// <summary>
    /// Same kind of ratio as scaleX/scaleY, but set separately by InitImageScale so images can use
    /// another design size.
    /// </summary>
    public static float imageScaleX;
    public static float imageScaleY;
    /// <summary>
    /// Uniform scale from the 1280x720 fight layout to the screen, set by InitFightGUIScale and
    /// read by NormalRectToFightGUIRect.
    /// </summary>
    public static float fightGUIScale;
    /// <summary>
    /// Rectangle of the password field that currently owns the touch keyboard; GUIPasswordField
    /// resets it to (-1,-1,-1,-1), a value no real field uses, once input ends.
    /// </summary>
    private static Rect InputingStringRect;
    /// <summary>
    /// Base name, without extension, of the last screenshot written by PrintScreen; also used to
    /// build the path handed to the share call.
    /// </summary>
    public static string currScreenPrintName;
    // Separators of the saved account list (see Config.SaveUserNameAndPasswordInList): name and
    // password are split by specialCHar1, and each entry ends with specialCHar2.
    public const char specialCHar1 = '\x1E';
    public const char specialCHar2 = '\x1D';
    /// <summary>
    /// Running count appended to screenshot names, so two captures within the same second still get
    /// different files.
    /// </summary>
    private static int iScreenPrintCount = 0;
    /// <summary>
    /// Patterns used by the Check* validators: 11 digits starting with 1; ASCII letters and digits
    /// only (user names, passwords and codes); and an e-mail form of dot-separated word groups,
    /// '@', then a domain with at least one dot.
    /// </summary>
    private static string phonenumberRule = @"^1\d{10}$";
    private static string usernameRule = @"^[A-Za-z0-9]+$";
    private static string passwordRule = @"^[A-Za-z0-9]+$";
    private static string emailRule = @"^[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+$";

    /// <summary>
    /// Rotation angle in radians and the translation used by CoordinateConversion and its reverse.
    /// Static initializers run in textual order, so angle must stay above sinf and cosf.
    /// </summary>
    private static float angle = 0.21f;
    private static float sinf = Mathf.Sin(angle);
    private static float cosf = Mathf.Cos(angle);
    private static float xTrans = 27.1f;
    private static float yTrans = 31.4f;
    /// <summary>
    /// Single keyboard shared by every GUIPasswordField call, so only one password field can be
    /// edited at a time.
    /// </summary>
    private static TouchScreenKeyboard KeyBoard = null;

    public static long GetSystemMillisecond()
    {
        // Parsing with the trailing Z gives the epoch converted to local time, so subtracting it
        // from the local DateTime.Now yields milliseconds since the Unix epoch.
        DateTime startTime = DateTime.Parse("1970-01-01T00:00Z");
        TimeSpan toNow = (DateTime.Now - startTime);

        return (long)toNow.TotalMilliseconds;
    }

    public static long GetSystemSecond()
    {
        // Integer division truncates, e.g. 1,700,000,000,999 ms becomes 1,700,000,000 s.
        return Utils.GetSystemMillisecond() / 1000;
    }

    public static long GetMatchTime()
    {
        // Sum of MessageHandler.clientTime, the milliseconds elapsed since startup by the
        // real-time clock (unaffected by Time.timeScale), and NetManager.offsetTime.
        return MessageHandler.clientTime + (long)(Time.realtimeSinceStartup * 1000) + NetManager.offsetTime;
    }

    public static bool ControlClickTime(int count)
    {
        // The first call opens a one-second window and zeroes the counter. Each call that does not
        // close the window adds one to the count.
        if (isFirstClick == false)
        {
            isFirstClick = true;

            firstClickTime = Utils.GetSystemMillisecond();
            clickCount = 0;
        }

        // The first call made at least 1000 ms after the window opened closes it. It returns true,
        // without counting itself, when more than count calls fell inside the window. Example:
        // count 3, calls at 0, 100, 200, 300 and 400 ms raise clickCount to 5, so a call at 1000
        // ms returns true. The next call opens a fresh window.
        if ((isFirstClick == true) && (Utils.GetSystemMillisecond() - firstClickTime >= 1000))
        {
            isFirstClick = false;
            if (clickCount > count)
                return true;
        }
        clickCount++;
        return false;
    }

    public static int GetBitValue(int value, int bit)
    {
        // Reads decimal digits, not binary bits: position 1 is the units digit. Slot 0 is never
        // written, so bit 0 returns 0, and positions past the last digit also return 0. Example:
        // value 4725, bit 2 stores 5 in values[1] and 2 in values[2], so it returns 2. A negative
        // value gives negative digits, because % keeps the sign.
        int[] values = new int[20];
        int i = 1;
        int q = value;

        while (value != 0)
        {
            q = q % 10;
            value = value / 10;
            values[i] = q;

            q = value;
            i++;
        }

        int k = values[bit];
        return k;
    }

    public static int GetBitValue2(int v, int bit)
    {
        // Same 1-based decimal digit as GetBitValue, found by dividing away bit-1 digits first.
        // Example: 4725, bit 2: one division leaves 472, and 472 % 10 = 2. Bit 0 or less returns
        // the units digit.
        for (int i = 1; i < bit; ++i)
            v /= 10;
        return v % 10;
    }

    public static int SetBit(int v, int bit, int s)
    {
        // Positions are 1-based (bit 1 is the least significant), and anything below 1 is clamped
        // to 1.
        if (bit < 1)
            bit = 1;

        // s selects the action: 1 sets the bit, 0 clears it, and any other value returns v
        // unchanged. Example: SetBit(5, 2, 1) ORs in 2 and gives 7; SetBit(7, 1, 0) ANDs with ~1
        // and gives 6.
        if (s == 1)
        {
            s <<= bit - 1;
            return v = v | s;
        }
        else if (s == 0)
        {
            s = 1;
            s <<= bit - 1;
            s = ~s;
            return v = v & s;
        }
        else
        {
            return v;
        }
    }

    public static int GetBit(int v, int bit)
    {
        int s = 1;
        // Same 1-based numbering as SetBit, with bit below 1 clamped to 1; the masked bit is
        // shifted down so the result is the bit's value rather than its weight.
        if (bit < 1)
            bit = 1;

        s <<= bit - 1;
        return (v & s) >> (bit - 1);
    }

    public static int GetBitCount(int v, int bit)
    {
        int iCount = 0;

        // Compares GetBit at each of the 32 positions with the bit argument, so passing 1 counts
        // set bits and passing 0 counts clear ones. Example: v = 5 gives 2 for bit 1 and 30 for
        // bit 0.
        for (int i = 1; i <= 32; i++)
        {
            if (Utils.GetBit(v, i) == bit)
            {
                iCount++;
            }
        }

        return iCount;
    }

    //获取每一位上的值，index从1开始
    public static int GetDecimal(int num, int index)
    {
        // The index is clamped into 1..10, matching the ten decimal digits an int can have, and
        // position 1 is the units digit. Example: num 307 gives 7 for index 1, 0 for index 2, 3
        // for index 3, and 0 for any higher index.
        if (index < 1)
            index = 1;
        else if (index > 10)
            index = 10;

        int[] values = new int[10];
        int i = 0;
        int q = num;
        while (num != 0)
        {
            q = q % 10;
            num /= 10;
            values[i] = q;

            q = num;
            ++i;
        }

        int k = values[index - 1];
        return k;
    }

    public static string[] Str2Array(string s)
    {
        int len = s.Length;

        string[] strs = new string[len];

        for (int i = 0; i < len; i++)
        {
            // Splits by UTF-16 code unit, so a character outside the Basic Multilingual Plane
            // becomes two entries.
            strs[i] = s.Substring(i, 1);
        }

        return strs;
    }


    public static GameObject GetBodyBone(GameObject go, string name)
    {
        if (go == null)
            return null;
        // GetComponentsInChildren also returns go's own transform, so the root's name is tested
        // too.
        Transform[] transes = go.GetComponentsInChildren<Transform>();
        if (transes == null)
            return null;

        // Two passes: an exact name anywhere in the hierarchy wins over a substring match that
        // comes earlier in traversal order. Only when no exact match exists does the first name
        // containing the text get returned.
        foreach (Transform trans in transes)
        {
            if (trans.name == name)
            {
                return trans.gameObject;
            }
        }

        foreach (Transform trans in transes)
        {
            if (trans.name.Contains(name))
            {
                return trans.gameObject;
            }
        }
        return null;
    }


    public static GameObject FindGameObjectInChilds(GameObject go, string name)
    {
        if (go == null)
        {
            return null;
        }

        if (name == null || name == string.Empty)
        {
            return null;
        }

        // Looks only at direct children, not deeper descendants, and returns the first match in
        // sibling order.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            if (go.transform.GetChild(i).name == name)
            {
                return go.transform.GetChild(i).gameObject;
            }
        }

        return null;
    }

    public static GameObject GetTopChildrenGameObject(GameObject go, string name)
    {
        if (go == null)
        {
            return null;
        }

        if (name == null || name == string.Empty)
        {
            return null;
        }

        Transform trans = go.transform;
        // Behaves like FindGameObjectInChilds: direct children only, first exact name match wins,
        // and null or empty name returns null.
        for (int i = 0; i < trans.childCount; i++)
        {
            GameObject g = trans.GetChild(i).gameObject;
            if (g.name == name)
            {
                return g;
            }
        }

        return null;
    }

    public static GameObject[] GetTopChildrenGameObjects(GameObject go)
    {
        // A missing object and an object with no children both give null rather than an empty
        // array, so callers must check for null.
        if (go == null || go.transform.childCount <= 0)
        {
            return null;
        }
        GameObject[] gos = new GameObject[go.transform.childCount];
        Transform trans = go.transform;
        for (int i = 0; i < trans.childCount; i++)
        {
            gos[i] = trans.GetChild(i).gameObject;
        }

        return gos;
    }

    public static Renderer GetWeaponRenderer(GameObject go)
    {
        if (go == null)
            return null;
        Transform[] transes = go.GetComponentsInChildren<Transform>();
        if (transes == null)
            return null;

        foreach (Transform trans in transes)
        {
            // The first descendant, the root included, whose name contains "wuqi" decides the
            // result. If that object has no Renderer the method returns null, even when a later
            // match has one.
            if (trans.name.Contains("wuqi"))
            {
                return trans.gameObject.GetComponent<Renderer>();
            }
        }

        return null;
    }

    /// <summary>
    /// 通过绘图检测如果物体不是预期绘图所能看到的
    /// </summary>
    /// <param name="renderer"> 渲染组件 </param>
    /// <param name="camera">相机 </param>
    /// <returns> 是否能看得到 </returns>
    public static bool IsVisibleFromCamera(Renderer renderer, Camera camera)
    {
        // Tests the renderer's world-space bounding box against the six frustum planes, so a box
        // that only partly overlaps the view still counts as visible.
        Plane[] frustumPlanes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(frustumPlanes, renderer.bounds);
    }

    /// <summary>
    /// 通过绘图检测如果物体不是预期绘图所能看到的
    /// </summary>
    /// <param name="position">物体坐标 </param>
    /// <param name="camera">相机 </param>
    /// <returns> 是否能看得到 </returns>
    public static bool IsVisibleFromCamera(Vector3 position, Camera camera)
    {
        // Viewport coordinates run from 0 to 1 across the view, and z is the distance in front of
        // the camera. The bounds are strict, so a point exactly on an edge, or behind the camera,
        // counts as not visible.
        if (camera == null)
        {
            return false;
        }

        Vector3 vScreen = camera.WorldToViewportPoint(position);

        if (vScreen.z > 0 && vScreen.x > 0 && vScreen.x < 1 && vScreen.y > 0 && vScreen.y < 1)
            return true;
        else
        {
            return false;
        }
    }

    public static string GetTime(float time)
    {
        // The float is truncated to whole seconds before being split. Example: 90061.7 gives 1
        // day, 1 hour, 1 minute, 1 second.
        int iDay = (int)time / 86400;
        int iHour = (int)time / 3600 % 24;
        int iMinute = (int)time / 60 % 60;
        int iRealSecond = (int)time % 60;

        // Day, hour and minute parts are skipped when zero; seconds are always added for
        // non-negative input. Example: 3725 gives "1时2分5秒" and 60 gives "1分0秒".
        string str = iDay > 0 ? string.Format(S._("{0}天"), iDay) : string.Empty;
        str += iHour > 0 ? string.Format(S._("{0}时"), iHour) : string.Empty;
        str += iMinute > 0 ? string.Format(S._("{0}分"), iMinute) : string.Empty;
        str += iRealSecond >= 0 ? string.Format(S._("{0}秒"), iRealSecond) : string.Empty;
        return str;
    }

    public static string GetTime2(float time)
    {
        int iDay = (int)time / 86400;
        int iHour = (int)time / 3600 % 24;
        int iMinute = (int)time / 60 % 60;
        int iRealSecond = (int)time % 60;

        string str = iDay > 0 ? string.Format(S._("{0}天"), iDay) : string.Empty;
        // Hours, minutes and seconds are always zero-padded to two digits, and the day part
        // appears only when nonzero. Example: 3725 gives "01:02:05" and 90061 gives "1天01:01:01".
        str += iHour >= 10 ? string.Format("{0}:", iHour) : string.Format("0{0}:", iHour);
        str += iMinute >= 10 ? string.Format("{0}:", iMinute) : string.Format("0{0}:", iMinute);
        str += iRealSecond >= 10 ? string.Format("{0}", iRealSecond) : string.Format("0{0}", iRealSecond);
        return str;
    }

    public static string GetTime3(float time)
    {
        int iTotalSecond = (int)time;
        // Minutes are not wrapped at 60, and the hundredths come from the fractional part.
        int iMinute = iTotalSecond / 60;
        int iRealSecond = iTotalSecond % 60;
        int iMS = (int)((time - iTotalSecond) * 100f);

        string str = string.Empty;
        if (iMinute > 0)
        {
            str += string.Format(S._("{0}分"), iMinute);
        }
        str += string.Format(S._("{0}秒"), iRealSecond);
        // Hundredths are appended straight after the seconds unit with no separator, and only when
        // nonzero. Example: 75.5 gives "1分15秒50".
        if (iMS > 0)
        {
            str += iMS.ToString();
        }
        return str;
    }

    public static string GetTimeFormat(float time, byte type = 3)
    {
        int iDay = (int)time / 86400;
        int iHour = (int)time / 3600 % 24;
        int iMinute = (int)time / 60 % 60;
        int iRealSecond = (int)time % 60;

        // Type 4 is dd:hh:mm:ss. Type 5 is mm:ss:hundredths, e.g. 75.25 gives "01:15:25". Type 6
        // folds days into hours, giving hh:mm when there is at least one hour, e.g. 90061 gives
        // "25:01", and mm:ss otherwise. Any other type, including the default 3, is hh:mm:ss with
        // days dropped.
        switch (type)
        {
            case 4:
                return string.Format("{0:00}:{1:00}:{2:00}:{3:00}", iDay, iHour, iMinute, iRealSecond);
            case 5:
                {
                    int iMS = (int)(time * 100f) % 100;
                    return string.Format("{0:00}:{1:00}:{2:00}", iMinute, iRealSecond, iMS);
                }
            case 6:
                if (iDay > 0)
                {
                    iHour += iDay * 24;
                }
                if (iHour > 0)
                {
                    return string.Format("{0:00}:{1:00}", iHour, iMinute);
                }
                return string.Format("{0:00}:{1:00}", iMinute, iRealSecond);
            default:
                return string.Format("{0:00}:{1:00}:{2:00}", iHour, iMinute, iRealSecond);
        }
    }

    public static Color GetNameColor(bool local, EUnitType unitType, EMonsterType monsterType, bool sameCamp, short bCamp = 0)
    {
        // Checks run in priority order. The local player always gets the Player color. Then,
        // whenever PlayerManager.isInScene is set, every other unit gets OtherPlayer regardless of
        // type. Only after that are pets and players split by camp and monsters by rank.
        if (local)
        {
            return CommonText.nameColors[CommonText.NameType.Player];
        }

        if (PlayerManager.isInScene)
        {
            return CommonText.nameColors[CommonText.NameType.OtherPlayer];
        }

        switch (unitType)
        {
            case EUnitType.EPet:
                if (sameCamp)
                {
                    return CommonText.nameColors[CommonText.NameType.TongZYPet];
                }
                return CommonText.nameColors[CommonText.NameType.DiDuiZYPet];
            case EUnitType.EPlayer:
                if (sameCamp)
                {
                    return CommonText.nameColors[CommonText.NameType.TongZYPlayer];
                }
                return CommonText.nameColors[CommonText.NameType.DiDuiZYPlayer];
            case EUnitType.ENpc:
                return CommonText.nameColors[CommonText.NameType.NPC];
            case EUnitType.EMonster:
                switch (monsterType)
                {
                    case EMonsterType.EBoss:
                    case EMonsterType.EWorldBoss:
                        return CommonText.nameColors[CommonText.NameType.BOSS];
                    case EMonsterType.EElite:
                        // Only elites in a wild scene look at bCamp: 101 maps to camp 1 and 102 to
                        // camp 2. A camp different from the local player's uses the enemy-player
                        // color, the same camp uses the NPC color, and any other bCamp falls
                        // through to the elite color.
                        if (SceneManager.sceneCore.eSceneType == ESceneType.EWild)
                        {
                            byte camp = 0;
                            if (bCamp == 101)
                            {
                                camp = 1;
                            }
                            if (bCamp == 102)
                            {
                                camp = 2;
                            }
                            if (camp != 0)
                            {
                                if (camp != PlayerManager.player.bCamp)
                                {
                                    return CommonText.nameColors[CommonText.NameType.DiDuiZYPlayer];
                                }
                                return CommonText.nameColors[CommonText.NameType.NPC];
                            }
                        }
                        return CommonText.nameColors[CommonText.NameType.JingYingGuaiWu];
                    case EMonsterType.ENormal:
                        return CommonText.nameColors[CommonText.NameType.PuTongGuaiWu];
                }
                break;
        }

        // Fallback for unit types and monster ranks not matched above.
        return CommonText.nameColors[CommonText.NameType.Player];
    }

    public static int GetCombatPromptColor(bool local, bool same_camp, bool dodge, bool hurt, ref bool crit)
    {
        // The base code depends on who is involved: 1 for others, 2 for the local unit, 3 for the
        // same camp. A dodge overrides it with 5 and also sets crit through the ref argument. A
        // miss with no hurt gives 4. A crit that hurts adds 10, so local crit damage gives 12.
        int color = 1;
        if (local)
        {
            color = 2;
        }
        else if (same_camp)
        {
            color = 3;
        }

        if (dodge)
        {
            color = 5;
            crit = true;
        }
        else if (!hurt)
        {
            color = 4;
        }
        else if (crit)
        {
            color += 10;
        }
        return color;
    }

    public static Color GetGuildColor()
    {
        return CommonText.nameColors[CommonText.NameType.GongHui];
    }

    public static Color GetTitleColor()
    {
        return CommonText.nameColors[CommonText.NameType.ChengHao];
    }

    public static Color GetCampColor()
    {
        return CommonText.nameColors[CommonText.NameType.ZhenYingZhiWei];
    }

    /// <summary>
    /// 通过绘图重新计算按下飘字的屏幕坐标
    /// </summary>
    /// <param name="pos">相机1屏幕坐标 </param>
    /// <param name="targetRect">相机2屏幕坐标 </param>
    /// <returns> 是否在相机2的界限内 </returns>
    public static bool GetWorldToScreenPoint(Vector3 pos, ref Rect targetRect)
    {
        // The result is in screen pixels with a bottom-left origin. For a point behind the camera
        // the projection is mirrored, so the x and y are negated to keep the point on the side it
        // really lies.
        Vector3 camera_pos = Camera.main.WorldToScreenPoint(pos);
        //判断执行前坐标是否在自身面前
        if (camera_pos.z < 0)
        {
            camera_pos.x = -camera_pos.x;
            camera_pos.y = -camera_pos.y;
        }

        // Inside the screen the projected x and y are kept as they are and the method returns
        // false. True means the point was off-screen and the rectangle was moved onto a screen
        // edge.
        targetRect.x = camera_pos.x;
        targetRect.y = camera_pos.y;

        // The segment from the projected point to the screen centre is tested against the edges in
        // this order: the y = 0 edge, the x = 0 edge, the y = height edge, then the x = width
        // edge. The first edge it crosses places the rectangle.
        if ((targetRect.x < 0) || (targetRect.x > UnityEngine.Screen.width)
            || (targetRect.y < 0) || (targetRect.y > UnityEngine.Screen.height))
        {
            Vector2 input_pos = new Vector2(targetRect.x, targetRect.y);
            Vector2 check_origin = new Vector2(UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.5f);
            Vector2 check_start = new Vector2(0, 0);
            Vector2 check_end = new Vector2(UnityEngine.Screen.width, 0);

            //判断上边界
            if (Utils.SegmentsIntr(input_pos, check_origin, check_start, check_end, ref targetRect))
            {
                // SegmentsIntr has already written the clamped position into targetRect by the
                // time it returns true.
                return true;
            }

            //判断左边界
            check_start = new Vector2(0, 0);
            // Example on a 1280x720 screen: a point at (-100, 360) joined to the centre (640, 360)
            // misses the y = 0 edge and crosses this x = 0 edge at (0, 360).
            check_end = new Vector2(0, UnityEngine.Screen.height);
            if (Utils.SegmentsIntr(input_pos, check_origin, check_start, check_end, ref targetRect))
            {
                return true;
            }

            //判断下边界
            check_start = new Vector2(0, UnityEngine.Screen.height);
            check_end = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
            if (Utils.SegmentsIntr(input_pos, check_origin, check_start, check_end, ref targetRect))
            {
                return true;
            }

            //判断右边界
            check_start = new Vector2(UnityEngine.Screen.width, 0);
            check_end = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
            if (Utils.SegmentsIntr(input_pos, check_origin, check_start, check_end, ref targetRect))
            {
                return true;
            }
        }

        return false;
    }

    //线段相交判断
    private static bool SegmentsIntr(Vector2 a, Vector2 b, Vector2 c, Vector2 d, ref Rect output)
    {
        // Each judge value is twice the signed area of a triangle; its sign tells which side of a
        // line a point lies on. These two place c and d relative to line ab. A product of zero or
        // more means they are not strictly on opposite sides, so touching at an endpoint counts as
        // no hit.
        float judge_a_c_d = (a.x - c.x) * (b.y - c.y) - (a.y - c.y) * (b.x - c.x);
        float judge_a_d_c = (a.x - d.x) * (b.y - d.y) - (a.y - d.y) * (b.x - d.x);

        if (judge_a_c_d * judge_a_d_c >= 0)
            return false;

        // Places a relative to line cd. The b value comes from the identity area(c,d,b) =
        // area(c,d,a) + area(a,b,c) - area(a,b,d), which saves a second cross product.
        float judge_c_a_b = (c.x - a.x) * (d.y - a.y) - (c.y - a.y) * (d.x - a.x);
        float judge_c_b_a = judge_c_a_b + judge_a_c_d - judge_a_d_c;

        if (judge_c_a_b * judge_c_b_a >= 0)
            return false;

        // ratio is how far along a-to-b the crossing lies, from 0 at a to 1 at b. In the example
        // from GetWorldToScreenPoint the crossing lands at (0, 360).
        float ratio = judge_c_a_b / (judge_a_d_c - judge_a_c_d);
        float distanceX = ratio * (b.x - a.x);
        float distanceY = ratio * (b.y - a.y);
        output.x = a.x + distanceX;
        output.y = a.y + distanceY;
        // The crossing's y is flipped against Screen.src_height into GUI space, and the rectangle
        // is then clamped so its full width and height stay within Screen.src_width and
        // Screen.src_height.
        output.y = Screen.src_height - output.y;
        if (output.x < 0) output.x = 0;
        if (output.y < 0) output.y = 0;
        if (output.x + output.width >= Screen.src_width)
            output.x = Screen.src_width - output.width;
        if (output.y + output.height >= Screen.src_height)
            output.y = Screen.src_height - output.height;
        return true;
    }

    public static bool GetTerrainPos(ref Vector3 pos, float radius)
    {
        // The ray starts at the scene's fAbsoluteHeight above the point's x and z and is cast 1000
        // units down, ignoring the layers in LAYER_MASK_DYNAMIC.
        Vector3 orig = new Vector3(pos.x, SceneManager.sceneCore.fAbsoluteHeight, pos.z);

        RaycastHit hit;


        if (Physics.Raycast(orig, Vector3.down, out hit, 1000, ~Layers.LAYER_MASK_DYNAMIC))
        {
            //采样之后坐标有效
            pos = hit.point;
            // 如果角色胶囊与墙壁发生碰撞 那么必须根据输入的半径进行高度调整
            if (Physics.CapsuleCast(pos + Vector3.up * 5f, pos + Vector3.up * 10f, radius, -Vector3.up, out hit, 10f,
                ~Layers.LAYER_MASK_DYNAMIC))
            {
                // The capsule is swept from 5 to 10 units above the ground hit, 10 units downward,
                // with the given radius. If it touches geometry first, such as a ledge or wall,
                // that height replaces the raycast height.
                pos.y = hit.point.y;
            }
            // Lifts the point by the radius, but never by more than 1 unit: radius 0.5 adds 0.5
            // and radius 2 adds 1.
            pos.y += Mathf.Min(radius, 1.0f);
            return true;
        }
        // When the raycast misses, the nearest NavMesh point in any area is tried within 10 units,
        // then within 1000. These fallbacks add no radius offset, and false is returned only when
        // all three fail.
        NavMeshHit navhit;
        if (NavMesh.SamplePosition(pos, out navhit, 10.0f, -1))
        {
            pos = navhit.position;
            return true;
        }
        if (NavMesh.SamplePosition(pos, out navhit, 1000.0f, -1))
        {
            pos = navhit.position;
            return true;
        }
        return false;
    }

    public static bool GetTerrainPos(ref Vector3 pos)
    {
        Vector3 orig = new Vector3(pos.x, SceneManager.sceneCore.fAbsoluteHeight, pos.z);
        RaycastHit hit;

        NavMeshHit navhit;
        // Same search order as the overload with a radius, but the raycast hit point is used
        // directly, with no capsule adjustment or height offset.
        if (Physics.Raycast(orig, Vector3.down, out hit, 1000, ~Layers.LAYER_MASK_DYNAMIC))
        {
            pos = hit.point;
            return true;
        }
        if (NavMesh.SamplePosition(pos, out navhit, 10.0f, -1))
        {
            pos = navhit.position;
            return true;
        }
        if (NavMesh.SamplePosition(pos, out navhit, 1000.0f, -1))
        {
            pos = navhit.position;
            return true;
        }
        return false;
    }

    // time calculte
    public static long GetTimeDiff(long curTime)
    {
        return 0;
    }

    public static Rect GetStringRect(string name, Camera cam, Vector3 position, GUIStyle style)
    {
        if (cam == null)
        {
            return new Rect(0, 0, 0, 0);
        }

        // The width and height come from the style's measurement of the text, then GetRect
        // positions a box of that size over the world point.
        Vector2 vec = style.CalcSize(new GUIContent(name));

        return GetRect(vec.x, vec.y, cam, position);
    }

    public static Vector2 GetStringRect(string name, GUIStyle style)
    {
        // Only measures the text with the style; no camera or position is involved.
        Vector2 vec = style.CalcSize(new GUIContent(name));

        return vec;
    }

    public static Rect NormalRectToFightGUIRect(Rect rect)
    {
        //任意分辨率到1280*720
        float k_x = fightGUIScale;
        float k_y = fightGUIScale;
        // Layout is authored at 1280x720. Rects starting in the right or bottom half are anchored
        // to the right or bottom screen edge, and the others are scaled from the top-left.
        // Example: with fightGUIScale 1.5 and a width of 1920, x = 1200 becomes 1920 - 1.5 * 80 =
        // 1800, while x = 100 becomes 150.
        if (rect.x > 640)
        {
            rect.x = Screen.width - fightGUIScale * ((1280) - rect.x);
        }
        else
        {
            rect.x *= k_x;
        }

        if (rect.y > 360)
        {
            rect.y = Screen.height - fightGUIScale * ((720) - rect.y);
        }
        else
        {
            rect.y *= k_y;
        }
        rect.width *= k_x;
        rect.height *= k_y;
        return rect;
    }

    public static Rect GetRect(float width, float height, Camera cam, Vector3 position)
    {
        if (cam == null)
        {
            return new Rect(0, 0, 0, 0);
        }

        Vector3 vec2 = cam.WorldToScreenPoint(position);

        // Converts from the screen's bottom-left origin to the GUI's top-left one and lifts the
        // box by its own height, so its bottom edge sits on the projected point, then divides by
        // the GUI scale. Example: height 720, point y 100, box height 20 and scale 1 give y = 600.
        vec2.y = (UnityEngine.Screen.height - vec2.y - height) / GUIManager.gui_scale.y;
        vec2.x = vec2.x / GUIManager.gui_scale.x;

        // Centres the box horizontally on the projected x.
        return new Rect(vec2.x - width / 2, vec2.y, width, height);
    }

    public static float GetTextLength(string txt)
    {
        if (txt == null)
            return 0.0f;
        float length = 0;
        for (int i = 0; i < txt.Length; ++i)
        {
            int code = txt[i];
            // Width estimate: ASCII codes up to 126 count 1 for A to Z and 0.5 for anything else,
            // and every code above 126 counts 1. The total is rounded up. Example: "aB中" gives 0.5
            // + 1 + 1 = 2.5, returned as 3.
            if (code <= 126)
            {
                if (code >= 65 && code <= 90)
                {
                    length++;
                }
                else
                {
                    length += 0.5f;
                }
            }
            else
            {
                ++length;
            }
        }

        return Mathf.Ceil(length);
    }


    //去色
    public static Texture2D Color2Gray(Texture2D tex)
    {
        // Makes a new texture and leaves the source untouched. Each pixel's gray is the plain
        // average of r, g and b, and alpha is kept. GetPixels needs a texture that is readable
        // from script.
        if (tex == null)
        {
            return null;
        }

        Color[] c = tex.GetPixels(0, 0, tex.width, tex.height);
        for (int i = 0; i < c.Length; ++i)
        {
            float gray = (c[i].r + c[i].g + c[i].b) / 3;
            c[i].r = gray;
            c[i].g = gray;
            c[i].b = gray;
        }

        Texture2D newtex = new Texture2D(tex.width, tex.height);
        newtex.SetPixels(c);
        newtex.Apply();
        c = null;
        return newtex;
    }

    //检测名称字符串
    public static bool CheckUserName(string usernameEdit)
    {
        // Null or empty names are rejected. Otherwise a name needs 6 to 12 characters, all ASCII
        // letters or digits.
        if ((usernameEdit == null) || (usernameEdit == string.Empty))
        {
            return false;
        }

        Regex reg = new Regex(usernameRule);
        bool isMatch = reg.IsMatch(usernameEdit);

        if ((usernameEdit.Length >= 6) && (usernameEdit.Length <= 12) && isMatch)
        {
            return true;
        }
        return false;
    }

    //检测密码字符串
    public static bool CheckPassword(string pwdEdit)
    {
        // Same alphanumeric 6 to 12 character rule as user names. An empty string fails the length
        // check.
        if (pwdEdit == null)
        {
            return false;
        }

        Regex reg = new Regex(passwordRule);
        bool isMatch = reg.IsMatch(pwdEdit);

        if ((pwdEdit.Length >= 6) && (pwdEdit.Length <= 12) && isMatch)
        {
            return true;
        }
        return false;
    }

    //检测二级密码字符串
    public static bool CheckSecondPassword(string firstpassword, string secondpassword)
    {
        // Only checks that the second entry equals the first and is one or more ASCII letters or
        // digits; unlike CheckPassword, no length limit is applied.
        if (firstpassword == null || secondpassword == null)
        {
            return false;
        }

        Regex reg = new Regex(passwordRule);
        bool isMatch = reg.IsMatch(secondpassword);

        if ((secondpassword == firstpassword) && isMatch)
        {
            return true;
        }
        return false;
    }

    //检测手机号码
    public static bool CheckPhonenum(string phonenumEdit)
    {
        // Valid when the whole string is 11 digits starting with 1, such as 13800000000.
        if (phonenumEdit == null)
        {
            return false;
        }

        Regex reg = new Regex(phonenumberRule);
        bool isMatch = reg.IsMatch(phonenumEdit);

        if (isMatch)
        {
            return true;
        }
        return false;
    }

    //检测邮箱
    public static bool CheckEamil(string emailEdit)
    {
        // The regex \w class also accepts underscores and non-ASCII letters, in both the local
        // part and the domain.
        if (emailEdit == null)
        {
            return false;
        }

        Regex reg = new Regex(emailRule);
        bool isMatch = reg.IsMatch(emailEdit);

        if (isMatch)
        {
            return true;
        }
        return false;
    }

    public static bool CheckEnable(int id)
    {
        Switcher s;
        // An unknown id gives false. Otherwise each of the channel, package id and version lists
        // must contain either the wildcard "-1" or the client's own value, and only then is the
        // switcher's enable flag consulted.
        if (Control.fightGUI.switchers.TryGetValue(id, out s))
        {
            List<string> channelList = new List<string>(s.channels);
            List<string> packageIdList = new List<string>(s.packageIds);
            List<string> versionList = new List<string>(s.versions);

            if (channelList.Contains("-1") || channelList.Contains(Config.CHANNEL_ID.ToString()))
            {
                if (packageIdList.Contains("-1") || packageIdList.Contains(Config.packageID))
                {
                    if (versionList.Contains("-1") || versionList.Contains(Config.ver))
                    {
                        if (s.enable == 1)
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
        }

        return false;
    }

    //检查角色名
    public static bool CheckRoleName(string rolenameToEdit)
    {
        // Length is a display width: each code point from U+2E80 to U+FE4F (the span holding the
        // CJK blocks) counts 2 and anything else counts 1. The total must be 1 to 12, e.g. "龙abc"
        // counts 5. An empty string counts 0 and fails.
        if (rolenameToEdit == null)
        {
            return false;
        }

        int length = 0;
        for (int i = 0; i < rolenameToEdit.Length; i++)
        {
            int code = rolenameToEdit[i];
            if (code >= 0x2E80 && code <= 0xFE4F)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }
        }

        if (length >= 1 && length <= 12)
        {
            return true;
        }
        return false;
    }

    public static string CheckPetName(string rolenameToEdit)
    {
        // Returns an empty string when the name is valid, or a localized message otherwise. It
        // uses the same 2/1 width weighting and 1 to 12 limit as CheckRoleName.
        if (string.IsNullOrEmpty(rolenameToEdit))
        {
            return S._("名字不能为空");
        }

        int length = 0;
        for (int i = 0; i < rolenameToEdit.Length; i++)
        {
            int code = rolenameToEdit[i];
            if (code >= 0x2E80 && code <= 0xFE4F)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }
        }

        if (length >= 1 && length <= 12)
        {
            return string.Empty;
        }
        return S._("名字长度不可超过6个中文");
    }


    //根据父节点transform,调整scale
    public static void ZoomGameObject(Transform trans, float scale)
    {
        // A scale of exactly 1 returns at once, and a null transform or non-positive scale does
        // nothing. Scaling multiplies the current values, so repeated calls compound.
        if (scale == 1)
        {
            return;
        }

        if (trans != null && scale > 0)
        {
            trans.localScale *= scale;

            //修改粒子
            ParticleSystem[] parts = trans.GetComponentsInChildren<ParticleSystem>();

            // Start speed and size affect only particles emitted from now on, so particles already
            // alive are scaled separately below.
            foreach (ParticleSystem part in parts)
            {
                part.startSpeed *= scale;
                part.startSize *= scale;
                if (part.isPlaying)
                {
                    // Up to 100 live particles are read into the buffer, have their size and
                    // velocity scaled, and are written back with the same count.
                    ParticleSystem.Particle[] particles = new ParticleSystem.Particle[100];
                    int count = part.GetParticles(particles);
                    for (int i = 0; i < count; i++)
                    {
                        particles[i].size *= scale;
                        particles[i].velocity *= scale;
                    }
                    part.SetParticles(particles, count);
                }
            }
        }
    }

    public static void SetLayer(GameObject trans, int layer)
    {
        if (trans == null)
        {
            return;
        }

        // Covers the root object and its descendants. The parameterless GetComponentsInChildren
        // skips inactive objects, so their layers are left unchanged.
        Transform[] list = trans.GetComponentsInChildren<Transform>();
        for (int i = 0; i < list.Length; ++i)
        {
            list[i].gameObject.layer = layer;
        }
    }


    //GameObject gb是你的父节点
    //播放动画片
    public static void PlayAniamtion(GameObject gb, string clipName, WrapMode mode = WrapMode.Loop)
    {
        // Uses the Animation on gb itself, or failing that the first one found among its children.
        Animation anim = gb.GetComponent<Animation>();
        if (!anim)
        {
            anim = gb.GetComponentInChildren<Animation>();
        }

        if (anim != null)
        {
            // Plays the first state whose name contains clipName, setting its wrap mode before
            // Play so the mode applies to this playback.
            foreach (AnimationState state in anim)
            {
                string name = state.name;
                if (name.Contains(clipName))
                {
                    state.wrapMode = mode;
                    anim.Play(name);
                    break;
                }
            }
        }
    }


    public static void ChangeSkinTexture(GameObject target, Texture2D tex)
    {
        if (target == null || tex == null)
        {
            return;
        }
        SkinnedMeshRenderer[] list = target.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (list != null)
        {
            foreach (SkinnedMeshRenderer node in list)
            {
                // Reading material gives each renderer its own material instance, so the texture
                // change does not alter the shared material asset.
                if (node != null && node.material != null)
                {
                    node.material.mainTexture = tex;
                }
            }
        }
    }


    public static void ChangeSkinColor(GameObject target, Color color, string colorType = "_MainColor")
    {
        if (target == null)
        {
            return;
        }
        SkinnedMeshRenderer[] list = target.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (list != null)
        {
            foreach (SkinnedMeshRenderer node in list)
            {
                if (node != null && node.material != null)
                {
                    // colorType is the shader property to set, "_MainColor" by default.
                    node.material.SetColor(colorType, color);
                }
            }
        }
    }

    public static void ChangeSkinRimColor(GameObject target, Color color, string element)
    {
        if (target == null)
        {
            return;
        }
        SkinnedMeshRenderer[] list = target.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (list != null)
        {
            foreach (SkinnedMeshRenderer node in list)
            {
                if (node != null)
                {
                    // Only materials whose shader name contains "rimlight" (case-insensitive) and
                    // whose own name contains element get the new _RimColor.
                    Material[] materials = node.materials;
                    if (materials != null)
                    {
                        for (int i = 0; i < materials.Length; i++)
                        {
                            if (!materials[i].shader.name.ToLower().Contains("rimlight"))
                                continue;
                            if (materials[i].name.Contains(element))
                            {
                                materials[i].SetColor("_RimColor", color);
                            }
                        }
                    }
                }
            }
        }
    }

    public static void ChangeCharacterSkinShader(GameObject character)
    {
        // Each skinned renderer's rim-light materials get one of two replacement shaders, and
        // receiveShadows is turned off on every skinned renderer, rim light or not.
        SkinnedMeshRenderer[] skinnedMeshRenderers = character.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers)
        {
            Material[] materials = skinnedMeshRenderer.materials;
            foreach (Material material in materials)
            {
                string shaderName = material.shader.name.ToLower();
                if (!shaderName.Contains("rimlight"))
                    continue;
                // Rim-light shaders whose name contains "transparent" get the transparent variant;
                // all others get the opaque one.
                if (shaderName.ToLower().Contains("transparent"))
                    material.shader = Shader.Find("TalraLia/Transparent/RimLight");
                else
                    material.shader = Shader.Find("TalraLia/RimLight");
            }
            skinnedMeshRenderer.receiveShadows = false;
        }

    }


    //竞技名称
    public static bool CheckAthleticsName(string athleticsEdit)
    {
        // Same width weighting as CheckRoleName (2 per code point in U+2E80 to U+FE4F, 1
        // otherwise), with an upper limit of 16 instead of 12.
        if (athleticsEdit == null)
        {
            return false;
        }

        int length = 0;
        for (int i = 0; i < athleticsEdit.Length; i++)
        {
            int code = athleticsEdit[i];
            if (code >= 0x2E80 && code <= 0xFE4F)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }
        }

        if (length >= 1 && length <= 16)
        {
            return true;
        }
        return false;
    }

    //CDKEY验证（激活码验证）
    public static bool CheckCDKey(string cdkeyEdit)
    {
        // Accepts any non-empty string of ASCII letters and digits, with no length limit.
        if (cdkeyEdit == null)
        {
            return false;
        }

        Regex reg = new Regex(usernameRule);
        bool isMatch = reg.IsMatch(cdkeyEdit);

        if (isMatch)
        {
            return true;
        }
        return false;
    }
    //检验激活码
    public static bool CheckActiveKey(string code)
    {
        // Same test as CheckCDKey: one or more ASCII letters or digits.
        if (code == null)
        {
            return false;
        }

        Regex reg = new Regex(usernameRule);
        return reg.IsMatch(code);
    }

    public static string HandleCutString(string content, int len)
    {
        int length = 0;
        string ret = string.Empty;
        // Cuts by display width with the CJK weighting used by the name checks, returning the
        // prefix before the first character that would pass len. Example: "中文ab" with len 5 gives
        // "中文a"; with len 3 gives "中". If the whole string fits, the original is returned.
        for (int i = 0; i < content.Length; i++)
        {
            int code = content[i];
            if (code >= 0x2E80 && code <= 0xFE4F)
            {
                length += 2;
                if (length > len)
                {
                    return ret;
                }
                ret += content[i];
            }
            else
            {
                length += 1;
                if (length > len)
                {
                    return ret;
                }
                ret += content[i];
            }
        }
        return content;
    }

    public static void InitScreenScale(float w, float h)
    {
        // Pass the design width and height; the results are screen size divided by design size on
        // each axis.
        scaleX = Screen.width / w;
        scaleY = Screen.height / h;
    }

    public static void InitImageScale(float w, float h)
    {
        imageScaleX = Screen.width / w;
        imageScaleY = Screen.height / h;
    }

    public static void InitFightGUIScale(float w, float h)
    {
        // Picks one uniform scale that fits the design inside the screen. If scaling to the screen
        // width leaves the height within the screen, the width ratio is used; otherwise the height
        // ratio. Example: 1280x720 on 1920x1200 gives 1.5 from the width, and on 2400x1080 gives
        // 1080/720 = 1.5 from the height.
        float scale_height = ((float)h) * Screen.width / w;

        if (scale_height < Screen.height)
        {
            fightGUIScale = scale_height / h;
        }
        else
        {
            fightGUIScale = (float)w * Screen.height / h / w;
        }
    }

    public static string ColorToHex(Color clr)
    {
        // Packs the channels as RRGGBBAA with alpha fixed at ff, so opaque red prints as
        // "#ff0000ff".
        uint color = (uint)(((byte)(clr.r * 255f)) << 24 |
                 ((byte)(clr.g * 255f)) << 16 |
                 ((byte)(clr.b * 255f)) << 8 | 255);
        return string.Format("#{0:x8}", color);
    }

    public static string TimeFormate(int iSecond, bool bForceShowH = false)
    {
        int iS = iSecond % 60;
        int iM = iSecond / 60;
        int iH = iM / 60;

        iM = iM % 60;

        // Minutes and seconds are always shown. Hours are prefixed when forced or when the total
        // passes 3600, e.g. 3725 gives "01:02:05" and 125 gives "02:05".
        string sTimeFormate = (bForceShowH || iSecond > 3600 ? string.Format("{0:D2}:", iH) : string.Empty)
            + string.Format("{0:D2}:", iM) + string.Format("{0:D2}", iS);
        return sTimeFormate;
    }

    public static string IntTimeFormate(int iSecond)
    {
        if (iSecond <= 0)
        {
            return string.Empty;
        }

        // Values up to 99 are returned after a fixed "0:00:" prefix, e.g. 45 gives "0:00:45".
        if (iSecond <= 99)
        {
            return "0:00:" + iSecond;
        }

        string str = iSecond.ToString();
        // The last two decimal digits are read as hundredths and the rest as seconds. Example:
        // 12345 splits into 123 s and 45, giving "2:03:45".
        iSecond = int.Parse(str.Substring(0, str.Length - 2));

        int iM = iSecond / 60;
        int iS = iSecond % 60;
        int iMS = int.Parse(str.Substring(str.Length - 2, 2));

        return iM + ":" + string.Format("{0:D2}:", iS) + string.Format("{0:D2}", iMS);
    }

    public static string TimeFormateToSMHD(int iSecond)
    {
        int iDay = iSecond / 86400;
        int iHour = (iSecond % 86400) / 3600;
        int iMinute = (iSecond % 3600) / 60;
        int iRealSecond = iSecond % 60;

        // Every unit is always shown, zero or not: 90061 gives 1天1小时1分1秒.
        return string.Format(S._("{0}天{1}小时{2}分{3}秒"), iDay, iHour, iMinute, iRealSecond);
    }

    public static string TimeFormateToSMHDSimple(int iSecond)
    {
        int iDay = iSecond / 86400;
        int iHour = (iSecond % 86400) / 3600;
        int iMinute = (iSecond % 3600) / 60;
        int iRealSecond = iSecond % 60;

        // Shows only the largest nonzero unit, truncated, e.g. 7300 gives 2 hours. Below a minute,
        // iSecond equals the seconds remainder.
        if (iDay > 0)
        {
            return string.Format(S._("{0}天"), iDay);
        }
        if (iHour > 0)
        {
            return string.Format(S._("{0}小时"), iHour);
        }
        if (iMinute > 0)
        {
            return string.Format(S._("{0}分"), iMinute);
        }

        return string.Format(S._("{0}秒"), iSecond);
    }

    public static string TimeFormateToSMH(int iSecond)
    {
        // Boundaries belong to the smaller unit: 60 gives "60s", 61 gives "1m", 3600 gives "60m",
        // and 3601 gives "1h". Minutes and hours are truncated.
        if (iSecond <= 60)
        {
            return iSecond + "s";
        }
        if (iSecond > 60 && iSecond <= 3600)
        {
            return iSecond / 60 + "m";
        }
        return iSecond / 3600 + "h";
    }

    public static string TimeFormateToSMHch(int iSecond)
    {
        if (iSecond <= 60)
        {
            // Same boundaries as TimeFormateToSMH, with localized unit words.
            return string.Format(S._("{0}秒"), iSecond);
        }
        if (iSecond > 60 && iSecond <= 3600)
        {
            return string.Format(S._("{0}分钟"), iSecond / 60);
        }
        return string.Format(S._("{0}小时"), iSecond / 3600);
    }

    public static string TimeFormatToDate(int iSecond, string format = null)
    {
        DateTime origion = new DateTime(1970, 1, 1);
        // The epoch DateTime is unspecified in kind, and ToLocalTime treats that as UTC, so the
        // Unix seconds come out in the device's local time zone.
        DateTime dateTime = origion.AddSeconds(iSecond).ToLocalTime();
        if (format == null)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }
        else
        {
            return dateTime.ToString(format);
        }
    }

    public static string ValueFormatToMillion(int iValue)
    {
        // Below one million the number is shown as is. Below ten million it is shown in thousands
        // with one digit of hundreds, e.g. 1234567 gives "1234.5K" and 2000050 gives "2000K". From
        // ten million up, whole thousands are shown.
        if (iValue < 1000000)
        {
            return iValue + (string.Empty);
        }

        if (iValue < 10000000)
        {
            int high = (int)(iValue / 1000f);
            int low = (int)((iValue % 1000f) / 100f);
            return low > 0 ? string.Format(S._("{0}.{1}K"), high, low) : string.Format(S._("{0}K"), high);
        }

        return string.Format(S._("{0}K"), (int)(iValue / 1000f));
    }

    public static Rect CalcRectScaleFromW(Rect rect)
    {
        // Keeps the width and sets the height so the rect keeps its shape under the scaleX/scaleY
        // ratio, re-centring it inside the original. Example: a 100x100 rect with scaleX 1.5 and
        // scaleY 1.2 becomes 125 high at y - 12.5.
        float width = rect.width;
        float height = rect.height / scaleY * scaleX;

        float xx = (rect.width - width) * 0.5f + rect.x;
        float yy = (rect.height - height) * 0.5f + rect.y;

        return new Rect(xx, yy, width, height);
    }

    public static Rect CalcRectScaleFromH(Rect rect)
    {
        // Keeps the height and rescales the width by scaleY/scaleX, centred on the original.
        // Example: 100 wide with scaleX 1.5 and scaleY 1.2 becomes 80 wide at x + 10.
        float height = rect.height;
        float width = rect.width / scaleX * scaleY;


        float xx = (rect.width - width) * 0.5f + rect.x;
        float yy = (rect.height - height) * 0.5f + rect.y;

        return new Rect(xx, yy, width, height);
    }

    // t, d, a, p
    public static float TweenElasticEaseOut(float t, float p = 0.3f, float a = 1)
    {
        // t runs from 0 to 1, and dividing by 1 leaves it unchanged. p is the oscillation period
        // and a the amplitude; an amplitude below 1 is raised to 1 with a quarter-period phase.
        // Example: defaults at t = 0 give s = 0.075, so the sine reaches -1 and the result is 0.
        if ((t = t / 1) == 1) return 1;
        if (p == 0) p = 0.3f;
        float s = 0;
        if (a == 0f || a < 1)
        {
            a = 1;
            s = p / 4;
        }
        else
        {
            s = (float)(p / (2 * System.Math.PI) * Mathf.Asin(1 / a));
        }
        return a * Mathf.Pow(2, -10 * t) * Mathf.Sin((t - s) * (2 * Mathf.PI) / p) + 1;
    }

    public static float TweenBackEaseOut(float t)
    {
        float s = 1.70158f;
        // The prefix decrement changes t first, so postfix and t both hold t - 1, and the curve is
        // u²((s+1)u + s) + 1 with u = t - 1. That gives 0 at t = 0 and 1 at t = 1, overshooting
        // past 1 in between.
        float postfix = --t;
        return postfix * t * ((s + 1) * t + s) + 1;
    }

    public static float TweenBounceEaseOut(float t)
    {
        // Four parabolic arcs, each 7.5625 times a squared offset plus a rising floor. In the
        // later branches, postFix and t both equal t minus the arc's centre. Example: t = 1 falls
        // in the last arc and gives 0.015625 + 0.984375 = 1.
        if ((t = t / 1) < (1 / 2.75f))
        {
            return 7.5625f * t * t;
        }
        else if (t < (2 / 2.75f))
        {
            float postFix = t -= (1.5f / 2.75f);
            return 7.5625f * (postFix) * t + .75f;
        }
        else if (t < (2.5f / 2.75f))
        {
            float postFix = t -= (2.25f / 2.75f);
            return 7.5625f * (postFix) * t + .9375f;
        }
        else
        {
            float postFix = t -= (2.625f / 2.75f);
            return 7.5625f * (postFix) * t + .984375f;
        }
    }

    public static float TweenExpoEaseOut(float t)
    {
        // Reaches 1 - 1/1024 at t = 1 rather than exactly 1.
        return -Mathf.Pow(2, -10 * t) + 1;
    }

    public static float TweenQuintEaseOut(float t)
    {
        // As in TweenBackEaseOut, postFix and t both become t - 1, giving (t-1)^5 + 1.
        float postFix = --t;
        return (postFix) * t * t * t * t + 1;
    }

    public static float TweenCubicEaseOut(float t)
    {
        // (t-1)^3 + 1, using the same decrement pattern.
        float postFix = --t;
        return (postFix) * t * t + 1;
    }

    public static void CoordinateConversion(float x, float y, out float destX, out float destY)
    {
        // Rotates the point by angle radians and then adds the translation.
        destX = cosf * x - sinf * y + xTrans;
        destY = cosf * y + sinf * x + yTrans;
    }

    public static void CoordinateConversionReversion(float x, float y, out float destX, out float destY)
    {
        // Inverse of CoordinateConversion: subtracts the translation and rotates back by -angle.
        // The divisor cos² + sin² is 1, so a round trip returns the original point up to float
        // rounding.
        destX = (float)((sinf * (y - yTrans) + cosf * (x - xTrans)) /
            (System.Math.Pow(cosf, 2) + System.Math.Pow(sinf, 2)));
        destY = (float)((cosf * (y - yTrans) - sinf * (x - xTrans)) /
            (System.Math.Pow(cosf, 2) + System.Math.Pow(sinf, 2)));
    }

    public static string GetFileMD5(string fileName)
    {
        try
        {
            // Any failure to open or read the file is logged with its stack trace and gives null;
            // success gives 32 lowercase hex characters.
            FileStream file = new FileStream(fileName, System.IO.FileMode.Open);
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            var retVal = md5.ComputeHash(file);
            file.Close();

            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }
            retVal = null;
            md5 = null;
            return sb.ToString();
        }
        catch (Exception ex)
        {
            Debuger.Log(ex.StackTrace);
        }

        return null;
    }

    public static string SimpleEncrypt(string src)
    {
        // src is converted with the platform default encoding and the result is decoded with it
        // again.
        byte[] b_src = System.Text.Encoding.Default.GetBytes(src);
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < 256; i++)
        {
            sb.Append((char)i);
        }

        string key = "<SUBSTITUTION_TABLE_94_CHARS>";
        // Builds a 256-entry lookup: characters 0 to 32 map to themselves, key fills the positions
        // from 33 onward, and the characters from 127 follow. Each source byte is replaced by the
        // table entry at its own value.
        string table = sb.ToString().Substring(0, 33) + key + sb.ToString().Substring(127);

        byte[] des = new byte[b_src.Length];
        for (int i = 0; i < b_src.Length; i++)
        {
            des[i] = (byte)table[b_src[i]];
        }

        string ret = System.Text.Encoding.Default.GetString(des);
        return ret;
    }

    public static string GUIPasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
    {
        // Immediate-mode control that must be called on every GUI pass. It always shows one
        // asterisk per character, and an invisible button over it opens the keyboard only when no
        // keyboard is already open.
        GUI.Label(position, new string('*', password.Length), style);
        if (KeyBoard == null && GUI.Button(position, string.Empty, GUIStyle.none))
        {
            KeyBoard = TouchScreenKeyboard.Open(password, TouchScreenKeyboardType.Default, false, false, true);
            InputingStringRect = position;
        }
        // Only the field whose rect matches the saved one reads the keyboard, so other password
        // fields drawn in the same pass keep their own text.
        if (InputingStringRect == position)
        {
            bool finish = false;
            if (KeyBoard != null)
            {
                // A newline or the done flag ends input. The newline is stripped, the text is cut
                // to maxLength, and the keyboard is closed and released on finish.
                if (KeyBoard.text.Contains("\n") || KeyBoard.done)
                {
                    KeyBoard.text = KeyBoard.text.Replace("\n", string.Empty);
                    finish = true;
                }

                if (KeyBoard.text.Length > maxLength)
                {
                    KeyBoard.text = KeyBoard.text.Remove(maxLength, KeyBoard.text.Length - maxLength);
                }

                password = KeyBoard.text;
                if (finish)
                {
                    KeyBoard.active = false;
                    KeyBoard = null;
                    InputingStringRect = new Rect(-1, -1, -1, -1);
                }
            }
        }

        return password;
    }

    //判断角色所处的角度
    public static float AngleWithTarget(Transform trans, Vector3 targetPos)
    {
        // Both vectors are flattened onto the horizontal plane, so the result is the unsigned yaw
        // difference from 0 to 180 degrees, ignoring height.
        Vector3 dir = targetPos - trans.position;
        Vector3 selfDir = trans.forward;
        selfDir.y = 0;
        dir.y = 0;
        return Vector3.Angle(selfDir, dir.normalized);
    }

    public static void EnumNode(Transform parent, ref Dictionary<string, Transform> nodes)
    {
        // Depth-first: a child's descendants are added before the child itself, and the first
        // entry for a name is kept. So when names repeat, the deeper or earlier-visited node wins.
        // The parent passed in is not added.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            EnumNode(child, ref nodes);
            if (!nodes.ContainsKey(child.name))
            {
                nodes.Add(child.name, child);
            }
        }
    }

    public static System.Collections.IEnumerator PrintScreen(int width, int height, float x = 0, float y = 0, bool hideUIandJoystick = false, bool isShareToOther = false)
    {
        // Coroutine that hides the screenshot GUI so it is not captured and shows it again at the
        // end.
        PrintScreenGUI printScreen = (PrintScreenGUI)Control.guiManager.FindGUI(GameGUIType.PRINTSCREEN);
        if (printScreen != null)
        {
            printScreen.SetActive(false);
        }

        // HideAllUI is changed by +1 here and -1 below, so the hide is undone once the capture
        // finishes.
        if (hideUIandJoystick)
        {
            Control.inputManager.HideJoystickTex(true);
            Control.fightGUI.HideAllUI += 1;
        }

        // If the folder cannot be created, a message is shown and the screenshot GUI is closed,
        // but the coroutine still goes on to capture.
        if (!Directory.Exists(Resource.I_DIR))
        {
            try
            {
                Directory.CreateDirectory(Resource.I_DIR);
            }
            catch (Exception)
            {
                string sPath = Resource.I_DIR;
                sPath = sPath.Replace("/PrintScreen/", string.Empty);
                Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("保存截图文件夹不存在且创建失败,请在{0}文件夹下手动创建PrintScreen文件夹"), sPath), null));
                Control.guiManager.CloseGUI(GameGUIType.PRINTSCREEN);
            }
        }


        // ReadPixels must run after the frame is fully rendered, which waiting for the end of
        // frame provides.
        yield return new WaitForEndOfFrame();

        // Copies the given screen region, in pixels, into an RGB texture with no mipmaps; alpha is
        // not kept.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(x, y, width, height), 0, 0);
        tex.Apply();


        iScreenPrintCount = iScreenPrintCount + 1;
        // Name pattern: the client name, a local yyyyMMddHHmmss stamp and the running counter,
        // e.g. <client>_20240101120000_3.
        currScreenPrintName = Config.clientName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + iScreenPrintCount;
        try
        {
            File.WriteAllBytes(Resource.I_DIR + currScreenPrintName + ".png", tex.EncodeToPNG());
            Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, S._("拍照成功"), false));
        }
        catch (Exception)
        {
            string sPath = Resource.I_DIR;
            sPath = sPath.Replace("/" + currScreenPrintName + "/", string.Empty);
            Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("保存失败,请在{0}文件夹下手动创建PrintScreen文件夹"), sPath), null));
            Control.guiManager.CloseGUI(GameGUIType.PRINTSCREEN);
        }

        tex = null;

        // The GUI is looked up again because it may have been closed during the capture.
        printScreen = (PrintScreenGUI)Control.guiManager.FindGUI(GameGUIType.PRINTSCREEN);
        if (printScreen != null)
        {
            printScreen.SetActive(true);
        }

        if (hideUIandJoystick)
        {
            Control.inputManager.HideJoystickTex(false);
            Control.fightGUI.HideAllUI -= 1;
        }

        // Sharing passes the path of the PNG written above.
        if (isShareToOther && currScreenPrintName != null && currScreenPrintName.Length > 0)
        {
            DeviceInterface.Share(S._("游戏分享"), S._("快来一起玩~"), DailyLoginManager.strInviteAD, Resource.I_DIR + currScreenPrintName + ".png");
        }
    }

    // position == transform.position
    // 这样写接近以椭圆为碰撞体的效果，原逻辑已有同思路实现的代码
    public static bool IsSquareContainCollider2D(Vector3 position, float radius, Vector2 obb_center, Vector2 obb_size, float eulerY)
    {
        // Moves the point into the box's local frame by removing its centre and rotating by
        // -eulerY about the vertical axis. The box centre's y is used as world z.
        position = Quaternion.Euler(0, -eulerY, 0) * (new Vector3(position.x, 0, position.z) - new Vector3(obb_center.x, 0, obb_center.y));
        // Bounds are the half-sizes reduced by half the radius. Example: size 10x6 and radius 2
        // give |x| < 4 and |z| < 2, with strict edges.
        float x = (obb_size.x - radius) * 0.5f;
        float y = (obb_size.y - radius) * 0.5f;
        return position.x < x && position.x > -x && position.z < y && position.z > -y;
    }

    public static bool IsCircularContainCollider2D(Vector3 position, float radius, Vector2 center, float circular_radius)
    {
        // Two circles overlap when the centre distance is below the sum of their radii; comparing
        // squared lengths avoids a square root. Example: radii 2 and 3 with centres 4 apart gives
        // 16 < 25, so true.
        radius += circular_radius;
        return (center - new Vector2(position.x, position.z)).sqrMagnitude < radius * radius;
    }


    // return rect = rect + offset
    public static Rect OffsetRect(Rect src, float x, float y)
    {
        // Rect is a struct, so only this copy moves; the caller's rect changes only through the
        // return value.
        src.x += x;
        src.y += y;
        return src;
    }

    public static float CalcCritRate(int crit, CombatPartComponent target)
    {
        // Crit minus the target's tenacity, floored at 0, divided by the target's iCritNeed plus
        // crit, capped at 0.385. Example: crit 500, tenacity 100 and crit need 1500 give 400 /
        // 2000 = 0.2.
        return Math.Min(0.385f, (float)Math.Max(crit - target.iTenacity, 0) / (float)(target.iCritNeed + crit));
    }

    public static int CalcFinaDamage(int damage_point, CombatPartComponent attacker, float damage_ori, int defense)
    {
        // The reduction is defense minus the attacker's iPoFang, floored at 0, divided by the
        // attacker's iDefenseNeed plus defense, capped at 0.8. Damage is damage_point times
        // (damage_ori - reduction), at least 1. Example: 1000 points, damage_ori 1, defense 600,
        // iPoFang 100 and iDefenseNeed 1400 give 0.25 and 750.
        float reduction = Math.Min(0.8f, (float)Math.Max(defense - attacker.iPoFang, 0) / (float)(attacker.iDefenseNeed + defense));
        return Math.Max(1, (int)(damage_point * (damage_ori - reduction)));

    }

}
