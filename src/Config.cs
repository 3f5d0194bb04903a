/*
 * Holds the game's fixed tuning constants and its mutable static settings, and saves player
 * preferences in Unity PlayerPrefs. Saved login accounts live in PlayerManager.userNameAndPwdList
 * as entries of the form name, 0x1E, password, 0x1D. The list is kept with the most recent account
 * first and is written out as one concatenated "username" string. Many property getters write a
 * default into PlayerPrefs the first time they are read, and several setters apply their value at
 * once (quality level, hide distance, resolution, rim colours). InitSystem resolves the language
 * and loads translations before anything calls S._, and the keys built per player need
 * PlayerManager.player to be set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

public class Config
{
    #region GUI常量
    public const int PLAYER_SKILL_EQUIP = 5;
    public const int DAEMON_SKILL_EQUIP = 3;
    public const int TRY_AROUND_POS = 2;//重返失败后在原有目标点基础上 随机跑的最大范围
    public const float REQ_ROLE_DATA_INTERVAL = 5.0f;
    public const int FUBEN_RELIVE_COUNT = 3;

    public const float BOSS_BLOOD_DIS = 25f;//除野外区域外,pve角色头顶显示血条的距离

    public const int SLOW_MOTION_TIME = 4;
    public const float SLOW_MOTION_VALUE = 0.25f;
    public const int SLOW_MOTION_DIS = 5;
    public const int UI_HIDE_DIS = 15;
    public const float SCENE_SYNC_DIS = 5f;
    public const float AUTO_FIND_ENEMY = 0.33f;
    public const int MAX_PROMPT = 5;

    //配置立即复活（创建新协议）
    public const int PAY_FOR_RELIVE = 10;
    #endregion

    /// <summary>
    /// Compared with the stored "updateClientVer" in InitSystem, so it must be assigned before
    /// InitSystem runs.
    /// </summary>
    public static string ver;
    public static string clientName;
    public static string resourceVer;

    /// <summary>
    /// Parallel to SYSTEM_LANGUAGES: GetLanguage maps SYSTEM_LANGUAGES[i] to LANGUAGES[i] and reads
    /// indices 0 to 2 of both, so keep the two arrays in the same order.
    /// </summary>
    public static string[] LANGUAGES = new string[] { "zh_CN", "en_US", "th" };
    public static string[] SYSTEM_LANGUAGES = new string[] { "Chinese", "English", "Thai" };

    public static int CHANNEL_HUANJIA_HAIWAI = 38;    // 渠道号，主要用于裂变赠送
    public static int CHANNEL_EVMEDEX_HAIWAI = 38;    // 海外渠道号，宝石合成不自动找副宝石
    public static int CHANNEL_ID;
    public static string CHANNEL_NAME = string.Empty;

    public static string loginType = "http";

    public static bool enableUpdate;
    public static bool enableLogin;
    public static bool enableInstall;
    public static bool enablePay;
    public static bool enableExit;
    public static bool enableThirdScreen = false;
    public static bool enableAnySDK = false;

    //主动登录FPS优化
    public static bool enableLoginActive;

    public static string packageID = "0";
    public static string packageCode = string.Empty;

    public static string AVATAR_PATH = "/Avatar/";

    public static bool isRememberPassword = true;
    public static float viewDistance = 40.0f;
    public static float moveSyncMaxDistance = 40.0f;
    public static float moveSyncMinDistance = 20.0f;

    public static bool isMusic = true;
    public static bool isSoundEffect = true;
    public static bool isVisualAngle = false;
    public static bool isShowNames = true;

    /// <summary>
    /// Caches for the PlayerPrefs-backed properties below. Each getter reloads from PlayerPrefs, so
    /// these starting values are replaced on first read by the stored value or the getter's default
    /// (texture 0, shadow 1, nop 1, quality 3).
    /// </summary>
    static int textureValue = 1;
    static int shadowValue = 1;
    static int nopValue = 1;
    /// <summary>
    /// Indexed by NopValue after clamping to 0..3 to give SceneManager.ScenePlayerHideDistance; for
    /// example, NopValue 2 gives 20.
    /// </summary>
    static float[] PlayerDisValue = new float[] { 0, 10, 20, 30 };
    static int qualityValue = 4;
    static bool isShowLessRoleInScene = true;

    /// <summary>
    /// Appends the current player's id, so each character on the device keeps its own locked-view
    /// flag; PlayerManager.player must be non-null when this is called.
    /// </summary>
    public static string LOCKEDVISUAL_STR()
    {
        return "lockedVisualAngle" + PlayerManager.player.id;
    }
    /// <summary>
    /// Per-player key for the field-of-view index, with the same requirement that
    /// PlayerManager.player is set.
    /// </summary>
    public static string FIELDOFVIEW_STR()
    {
        return "FieldOfView1" + PlayerManager.player.id;
    }

    public static bool GetRememberPwdFlag()
    {
        return isRememberPassword;
    }

    public static void SetRememberPwdFlag(bool isRemember)
    {
        isRememberPassword = isRemember;
    }

    public static float fShowOtherRoleDis;
    public static bool isShowOtherPlayerName = true;
    static bool isHideOtherPlayerInSafeZone = false;
    public static bool isEnableTeam = true;

    public static bool isDebugLog = false;

    public static float screenRatio = 1.6f;
    public static string buildTime;
    public static string parm1;
    public static string parm2;
    public static string parm3;
    public static string parm4;
    public static string parm5;
    public static string tkID;
    public static string language;

    public static Dictionary<string, object> dict; // 记录服务端的静态表

    public static int frameRate = 30;

    public static bool isDisableShowName = false;//屏蔽开关

    public static List<string> listWithOutQuestion = new List<string>();   //免答题的list

    public static bool isCastShadow = false;

    public static float TIMING_RECOVERY_TIME = 1.0f;
    public static int CLAN_SIZE = 5;
    public static float ROLE_LIST_RADIUS = 30;
    public static float ROLE_DES_DISTANCE_SCENE = 50.0f;
    /// <summary>
    /// Built from constants, so these start at 25 (wild), 10 (business level) and 15 (business
    /// distance) unless reassigned.
    /// </summary>
    public static float ROLE_DES_DISTANCE_WILD = Config.BOSS_BLOOD_DIS;
    public static float COLLECTION_DISTANCE = 4.0f;
    public static float ACCEPT_VELOCITY = 15;
    public static float ACCEPT_DISTANCE = 10;
    public static int REQUEST_BUSINESS_LEVEL = PAY_FOR_RELIVE; // 等级
    public static int REQUEST_BUSINESS_DISTANCE = Config.UI_HIDE_DIS;
    public static float REQUEST_ATTACK_ANGLE = 30;
    public static float CLOSE_ATTACK_CORRECTION_ANGLE = 60.0f;
    public static float REMOTE_ATTACK_CORRECTION_DIS = 1.0f;

    /// <summary>
    /// Fifteen minutes expressed in seconds, giving 900.
    /// </summary>
    public static float ROLE_DELAY_TIME = 15.0f * 60;

    public static float NOTIFICATION_DELAY = 15;//切后台以后通知多长时间发一次
    public static float CORPSE_RETENTION_DROP = 90;
    public static float CORPSE_RETENTION_NOT_DROP = 30;
    public static int RONDOM_LANTERNS_NUM = PAY_FOR_RELIVE;

    public static int MAX_OWN_LANTERNS_NUM = 5;
    public static int MAX_LANTERN_GOODS = 3;

    static bool isShowOtherPlayerEffect = false;

    public static bool EXTERNAL_RES = true;

    public static void SaveUsername(string username)
    {
        SaveUserInList(username);
    }

    //以sstring+数组模式存储用户名密码 格式为：用户名+0x1E+密码+0x1D+用户名+0x1E+密码+0x1D
    public static void SaveUserInList(string username)
    {
        string userNameAndPwd = string.Empty;
        bool hasFind = false;
        int findIndex = -1;
        string lineValue = string.Empty;
        // Matches the text before the first 0x1E of each entry against username; null or empty
        // entries are skipped, and the first match wins.
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            if (PlayerManager.userNameAndPwdList[i] != null && PlayerManager.userNameAndPwdList[i].Length > 0)
            {
                string[] arr = PlayerManager.userNameAndPwdList[i].Split('\x1E');
                if (arr[0] == username)
                {
                    findIndex = i;
                    hasFind = true;
                    break;
                }
            }
        }
        // A found entry is moved to the front unchanged, so its saved password is kept. A new name
        // is inserted at the front with an empty password. For example, [B, A] saving A gives [A,
        // B].
        if (hasFind)
        {
            lineValue = PlayerManager.userNameAndPwdList[findIndex];
            PlayerManager.userNameAndPwdList.RemoveAt(findIndex);
            PlayerManager.userNameAndPwdList.Insert(0, lineValue);
        }
        else
        {
            PlayerManager.userNameAndPwdList.Insert(0, username + '\x1E' + string.Empty + '\x1D');
        }
        // Rebuilds the whole list into one string in list order; because every entry ends in 0x1D,
        // the entries stay separable.
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            userNameAndPwd += PlayerManager.userNameAndPwdList[i];
        }
        PlayerPrefs.SetString("username", userNameAndPwd);
    }

    public static void SavePassword(string username, string password)
    {
        SaveUserNameAndPasswordInList(username, password);
    }

    public static void SaveUserNameAndPasswordInList(string username, string password)
    {
        string userNameAndPwd = string.Empty;
        bool hasFind = false;
        int findIndex = -1;
        string lineValue = string.Empty;
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            if (PlayerManager.userNameAndPwdList[i] != null && PlayerManager.userNameAndPwdList[i].Length > 0)
            {
                string[] arr = PlayerManager.userNameAndPwdList[i].Split('\x1E');
                if (arr[0] == username)
                {
                    hasFind = true;
                    findIndex = i;
                    break;
                }
            }
        }
        // Unlike SaveUserInList, the matched entry is rewritten with the new password before it
        // moves to the front.
        if (hasFind)
        {
            PlayerManager.userNameAndPwdList[findIndex] = username + '\x1E' + password + '\x1D';
            lineValue = PlayerManager.userNameAndPwdList[findIndex];
            PlayerManager.userNameAndPwdList.RemoveAt(findIndex);
            PlayerManager.userNameAndPwdList.Insert(0, lineValue);
        }
        else
        {
            PlayerManager.userNameAndPwdList.Insert(0, username + '\x1E' + password + '\x1D');
        }
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            userNameAndPwd += PlayerManager.userNameAndPwdList[i];
        }
        PlayerPrefs.SetString("username", userNameAndPwd);
        // Turns remembering on globally whenever any password is saved.
        isRememberPassword = true;
    }

    public static void UnSavePassword(string username)
    {
        UnSavePasswordInList(username);
    }

    /// <summary>
    /// Blanks the matched password and moves that entry to the front. It changes only the in-memory
    /// list, so a later SaveListToPlayerPrefs or save call is needed to persist it. Removing inside
    /// the loop is fine because the loop breaks at once.
    /// </summary>
    public static void UnSavePasswordInList(string username)
    {
        string lineValue = string.Empty;
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            if (PlayerManager.userNameAndPwdList[i] != null && PlayerManager.userNameAndPwdList[i].Length > 0)
            {
                string[] arr = PlayerManager.userNameAndPwdList[i].Split('\x1E');
                if (arr[0] == username)
                {
                    PlayerManager.userNameAndPwdList[i] = username + '\x1E' + string.Empty + '\x1D';
                    lineValue = PlayerManager.userNameAndPwdList[i];
                    PlayerManager.userNameAndPwdList.RemoveAt(i);
                    PlayerManager.userNameAndPwdList.Insert(0, lineValue);
                    break;
                }
            }
        }
        // Cleared even when username is not in the list.
        isRememberPassword = false;
    }

    public static string GetUsernameString()
    {
        return GetUsernameInList();
    }

    /// <summary>
    /// Reads the front entry, which is the most recently used account. If it holds 0x1E, the name
    /// is the text before it; otherwise it is the text before 0x1D. An empty list returns an empty
    /// string.
    /// </summary>
    public static string GetUsernameInList()
    {
        string userName = string.Empty;
        if (PlayerManager.userNameAndPwdList.Count > 0)
        {
            if (PlayerManager.userNameAndPwdList[0].Contains('\x1E'.ToString()))
            {
                userName = PlayerManager.userNameAndPwdList[0].Split('\x1E')[0];
            }
            else
            {
                userName = PlayerManager.userNameAndPwdList[0].Split('\x1D')[0];
            }
        }
        return userName;
    }

    /// <summary>
    /// Persists the current in-memory list as is, for example after UnSavePasswordInList.
    /// </summary>
    public static void SaveListToPlayerPrefs()
    {
        string allNameAndPwd = string.Empty;
        for (int i = 0; i < PlayerManager.userNameAndPwdList.Count; i++)
        {
            allNameAndPwd += PlayerManager.userNameAndPwdList[i];
        }
        Debuger.Log("allNameAndPwd count: " + PlayerManager.userNameAndPwdList.Count);
        PlayerPrefs.SetString("username", allNameAndPwd);
    }

    public static string GetPasswordString()
    {
        return GetPasswordInList();
    }

    /// <summary>
    /// Takes the second 0x1E-separated field of the front entry and strips 0x1D; for example, "abc"
    /// 0x1E "xyz" 0x1D gives "xyz". An entry without 0x1E, an empty entry or an empty list gives an
    /// empty string.
    /// </summary>
    public static string GetPasswordInList()
    {
        string password = string.Empty;
        if (PlayerManager.userNameAndPwdList.Count > 0)
        {
            if (PlayerManager.userNameAndPwdList[0] != null && PlayerManager.userNameAndPwdList[0].Length > 0)
            {
                Debuger.Log("PlayerManager.userNameAndPwdList[0] length: " + PlayerManager.userNameAndPwdList[0].Length);
                if (PlayerManager.userNameAndPwdList[0].Split('\x1E').Length >= 2)
                {
                    password = PlayerManager.userNameAndPwdList[0].Split('\x1E')[1];
                    if (password.Contains('\x1D'.ToString()))
                    {
                        return password.Replace('\x1D'.ToString(), string.Empty);
                    }
                    else
                    {
                        return password;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                Debuger.Log("PlayerManager.userNameAndPwdList[0]为空");
            }
        }
        return password;
    }

    public static void SaveLastLoginServer(int server_id)
    {
        PlayerPrefs.SetInt("last_login_server_id", server_id);
    }

    /// <summary>
    /// Returns 0 if no server was ever saved.
    /// </summary>
    public static int GetLastLoginServer()
    {
        return PlayerPrefs.GetInt("last_login_server_id");
    }

    public static void SavePostVersion(int iPostVersion)
    {
        PlayerPrefs.SetInt("PostVersion", iPostVersion);
    }

    /// <summary>
    /// Returns 0 if no post version was ever saved.
    /// </summary>
    public static int GetPostVersion()
    {
        return PlayerPrefs.GetInt("PostVersion");
    }

    /// <summary>
    /// Camera field-of-view presets in degrees, selected by a stored index of 0 to 3.
    /// </summary>
    public static int MinFieldOfView = 30;
    public static int DefaultFieldOfView = 40;
    public static int BigFieldOfView = 50;
    public static int MaxFieldOfView = 60;
    /// <summary>
    /// Indices 0 to 3 apply the matching preset to the main camera at once. Any other index leaves
    /// the camera unchanged but is still stored under the per-player key.
    /// </summary>
    public static void SaveFieldOfView(int iFieldOfView)
    {
        if (iFieldOfView == 0)
            Control.sceneManager.mainCamera.fieldOfView = MinFieldOfView;
        else if (iFieldOfView == 1)
            Control.sceneManager.mainCamera.fieldOfView = DefaultFieldOfView;
        else if (iFieldOfView == 2)
            Control.sceneManager.mainCamera.fieldOfView = BigFieldOfView;
        else if (iFieldOfView == 3)
            Control.sceneManager.mainCamera.fieldOfView = MaxFieldOfView;

        PlayerPrefs.SetInt(Config.FIELDOFVIEW_STR(), iFieldOfView);
    }

    /// <summary>
    /// Returns the raw stored index (0 when unset), not degrees.
    /// </summary>
    public static int GetFieldOfView()
    {
        return PlayerPrefs.GetInt(Config.FIELDOFVIEW_STR());
    }

    /// <summary>
    /// Converts the stored index to degrees: a missing key counts as index 0 and gives 30, and a
    /// stored value outside 0..3 gives 40.
    /// </summary>
    public static int GetFieldOfView2()
    {
        int iIndex = 0;
        if (!PlayerPrefs.HasKey(Config.FIELDOFVIEW_STR()))
        {
            iIndex = 0;
        }
        else
        {
            iIndex = PlayerPrefs.GetInt(Config.FIELDOFVIEW_STR());
        }
        if (iIndex == 0)
            return MinFieldOfView;
        else if (iIndex == 1)
            return DefaultFieldOfView;
        else if (iIndex == 2)
            return BigFieldOfView;
        else if (iIndex == 3)
            return MaxFieldOfView;
        else
            return DefaultFieldOfView;
    }

    public static void SaveTableVersion(int type, int value)
    {
    }

    /// <summary>
    /// Returns 1 for every type.
    /// </summary>
    public static int GetTableVersion(int type)
    {
        return 1;
    }

    public static void RequestStaticDataTableVersionCheck()
    {
    }

    public static void ProcessDataFromServer(Message msg)
    {
    }

    //是否开启光
    public static bool ProcessLight(bool issave, bool ok)
    {
        if (issave)
        {
            int value = ok ? 1 : 0;
            PlayerPrefs.SetInt("light", value);
        }
        else
            return PlayerPrefs.GetInt("light") == 1 ? true : false;
        return false;
    }

    /// <summary>
    /// Same read/write contract as ProcessLight, under the "fog" key.
    /// </summary>
    public static bool ProcessFog(bool issave, bool ok)
    {
        if (issave)
        {
            int value = ok ? 1 : 0;
            PlayerPrefs.SetInt("fog", value);
        }
        else
            return PlayerPrefs.GetInt("fog") == 1 ? true : false;
        return false;
    }

    public static void SetGuideValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Returns 0 for a key that was never set or was removed by DeleteGuideValue.
    /// </summary>
    public static int GetGuideValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void DeleteGuideValue(string key)
    { 
        PlayerPrefs.DeleteKey(key);
    }
 
    //背景音乐
    public static bool GetIsMusic()
    {
        if (PlayerPrefs.HasKey("music"))
        {
            if (PlayerPrefs.GetInt("music") == 1)
                return isMusic = true;
            else
                return isMusic = false;
        }
        return true;
    }

    public static void SetIsMusic(bool ok)
    {
        int value = ok ? 1 : 0;
        PlayerPrefs.SetInt("music", value);
    }

    //音效
    public static bool GetIsSoundEffect()
    {
        if (PlayerPrefs.HasKey("soundeffect"))
        {
            if (PlayerPrefs.GetInt("soundeffect") == 1)
                return isSoundEffect = true;
            else
                return isSoundEffect = false;
        }
        return true;
    }

    public static void SetIsSoundEffect(bool ok)
    {
        int value = ok ? 1 : 0;
        PlayerPrefs.SetInt("soundeffect", value);
    }

    //锁定视角
    public static bool GetIsLockedVisualAngle()
    {
        if (PlayerPrefs.HasKey(Config.LOCKEDVISUAL_STR()))
        {
            if (PlayerPrefs.GetInt(Config.LOCKEDVISUAL_STR()) == 1)
                return isVisualAngle = true;
            else
                return isVisualAngle = false;
        }
        return true;
    }

    public static void SetIsLockedVisualAngle(bool ok)
    {
        int value = ok ? 1 : 0;
        PlayerPrefs.SetInt(Config.LOCKEDVISUAL_STR(), value);
    }

    //set visual angle
    public static void setVisualAngle()
    {
        bool ok = GetIsLockedVisualAngle();
        if (ok)
        {
            if (Control.sceneManager.mainCameraScript)
            {
                if (SceneManager.sceneCore.eSceneType == ESceneType.EWild)
                    Control.sceneManager.mainCameraScript.SetAngle(CameraFollow.lockAngleWild);
                else
                    Control.sceneManager.mainCameraScript.SetAngle(CameraFollow.lockAngleNormal);
            }
        }
        else
        {
            if (Control.sceneManager.mainCameraScript)
                Control.sceneManager.mainCameraScript.SetAngle(-1);
        }
    }

    //装备特效
    public static bool ShowEquipEffect
    {
        get{
            if (PlayerPrefs.HasKey("showEquipEffect"))
            {
                if (PlayerPrefs.GetInt("showEquipEffect") == 1)
                    return true;
                else
                    return false;
            }
            return true;
        }
        set
        {
            int showEquipEffect = value ? 1 : 0;
            PlayerPrefs.SetInt("showEquipEffect",showEquipEffect);
            Control.sceneManager.ResetAllUnitRimColor();
        }
    }

    //姓名
    public static bool GetIsShowNames()
    {
        if (PlayerPrefs.HasKey("shownames"))
        {
            if (PlayerPrefs.GetInt("shownames") == 1)
                return isShowNames = true;
            else
                return isShowNames = false;
        }
        return true;
    }

    public static void SetIsShowNames(bool ok)
    {
        int value = ok ? 1 : 0;
        PlayerPrefs.SetInt("shownames", value);
    }

    /// <summary>
    /// Seeds 0 on first read; the value is used as an index into TextureStrs (0 or 1). The setter
    /// does not apply quality, so set TextureValue before ShadowValue, whose setter calls
    /// SetTextureShadow.
    /// </summary>
    public static int TextureValue
    {
        get
        {
            if (!PlayerPrefs.HasKey("textureValue"))
            {
                PlayerPrefs.SetInt("textureValue", 0);
            }
            textureValue = PlayerPrefs.GetInt("textureValue");

            return textureValue;
        }
        set
        {
            textureValue = value;
            PlayerPrefs.SetInt("textureValue", textureValue);

        }
    }

    /// <summary>
    /// Seeds 1 on first read; the value is an index into ShadowStrs (0 to 3), and setting it
    /// applies the combined quality level.
    /// </summary>
    public static int ShadowValue
    {
        get{
            if (!PlayerPrefs.HasKey("shadowValue"))
            {
                PlayerPrefs.SetInt("shadowValue", 1);
            }
             shadowValue = PlayerPrefs.GetInt("shadowValue");
            
            return shadowValue;
        }
        set
        {
            shadowValue = value;
            PlayerPrefs.SetInt("shadowValue", shadowValue);
            SetTextureShadow();
        }
    }

    /// <summary>
    /// These letters build the lookup key into TextureShadowIndex.
    /// </summary>
    public static string[] TextureStrs = new string[] { "l", "h" };
    public static string[] ShadowStrs = new string[] { "o", "l", "m", "h" };

    /// <summary>
    /// Two texture levels times four shadow levels map to quality levels 0 to 7, that is texture
    /// index × 4 + shadow index.
    /// </summary>
    public static Dictionary<string, int> TextureShadowIndex = new Dictionary<string, int>()
    {
         {"Texture_l_Shadow_o", 0},
         {"Texture_l_Shadow_l", 1},
         {"Texture_l_Shadow_m",2},
         {"Texture_l_Shadow_h", 3},
         {"Texture_h_Shadow_o", 4},
         {"Texture_h_Shadow_l", 5},
         {"Texture_h_Shadow_m", 6},
         {"Texture_h_Shadow_h", 7},
    };


    /// <summary>
    /// For example, texture 1 and shadow 2 give "Texture_h_Shadow_m", which is level 6; true also
    /// applies the costly changes. A stored value outside the array ranges makes the lookup throw.
    /// </summary>
    public static void SetTextureShadow()
    {
        string Texture = TextureStrs[TextureValue];
        string Shadow = ShadowStrs[ShadowValue];
        string key = "Texture_" + Texture + "_Shadow_" + Shadow;
        QualitySettings.SetQualityLevel(TextureShadowIndex[key], true);
    }

    /// <summary>
    /// Seeds 1 on first read. The setter stores the raw value but clamps the cache before looking
    /// up the hide distance; for example, 7 is stored, 3 is used, and the distance becomes 30. The
    /// next get returns 7 again.
    /// </summary>
    public static int NopValue
    {
        get
        {
            if (!PlayerPrefs.HasKey("nopValue"))
            {
                PlayerPrefs.SetInt("nopValue", 1);
            }
            nopValue = PlayerPrefs.GetInt("nopValue");
            return nopValue;
        }
        set{
            nopValue = value;
            PlayerPrefs.SetInt("nopValue", nopValue);
            nopValue = Mathf.Clamp(nopValue, 0, PlayerDisValue.Length - 1);
            SceneManager.ScenePlayerHideDistance = PlayerDisValue[nopValue];
        }
    }

    /// <summary>
    /// Uses the key "qualityValue2" and seeds 3. The setter passes the value as EResolutionQuality
    /// to Screen.SetResolution, so it must be a valid member of that enum.
    /// </summary>
    public static int QualityValue
    {
        get{
            if (!PlayerPrefs.HasKey("qualityValue2"))
            {
                PlayerPrefs.SetInt("qualityValue2", 3);
            }
            qualityValue = PlayerPrefs.GetInt("qualityValue2");
            return qualityValue;
        }
        set{
            qualityValue = value;
            PlayerPrefs.SetInt("qualityValue2", qualityValue);
            Screen.SetResolution((EResolutionQuality)qualityValue);
        }
    }

    /// <summary>
    /// Kept only in memory, so it starts as false on each launch.
    /// </summary>
    public static bool IsHideOtherPlayerInSafeZone
    {
        get
        {
            return isHideOtherPlayerInSafeZone;
        }
        set
        {
            isHideOtherPlayerInSafeZone = value;
        }
    }

    /// <summary>
    /// Seeds 1 on first read, so teams are enabled by default, and the value is copied into
    /// isEnableTeam.
    /// </summary>
    public static bool IsEnableTeam
    {
        get
        {
            if (!PlayerPrefs.HasKey("enableteam"))
            {
                PlayerPrefs.SetInt("enableteam", 1);
            }
            isEnableTeam = PlayerPrefs.GetInt("enableteam") == 1 ? true : false;
            return isEnableTeam;
        }
        set
        {
            isEnableTeam = value;
            PlayerPrefs.SetInt("enableteam", isEnableTeam ? 1 : 0);
        }
    }

    //频道屏蔽设置 摸位
    public static int ChatMsgBannedMask
    {
        get
        {
            if (!PlayerPrefs.HasKey("ChatChannelBannedMask"))
            {
                PlayerPrefs.SetInt("ChatChannelBannedMask", 0);
            }
            return PlayerPrefs.GetInt("ChatChannelBannedMask");
        }
        set
        {
            PlayerPrefs.SetInt("ChatChannelBannedMask", value);
        }
    }

    /// <summary>
    /// Out-of-range input is replaced, not rejected: a profession outside 0..2 becomes 1 and a
    /// quality outside 1..4 becomes 4. For example, (5, 0) is stored as (1, 4).
    /// </summary>
    public static void SetExtractConfig(int iProfessor, int iMaxQuality){
        if (iProfessor < 0 || iProfessor > 2)
        {
            iProfessor = 1;
        }
        PlayerPrefs.SetInt("ExtractProfessor", iProfessor);

        if (iMaxQuality < 1 || iMaxQuality > 4)
        {
            iMaxQuality = 4;
        }
        PlayerPrefs.SetInt("ExtractQuality", iMaxQuality);
    }

    /// <summary>
    /// Returns [profession, quality]. Profession reads 0 when never saved, and a quality of 0 or
    /// less, including never saved, becomes 4.
    /// </summary>
    public static int[] GetExtractConfig(){
        int[] retIArr = new int[2];
        retIArr[0] = PlayerPrefs.GetInt("ExtractProfessor");
        retIArr[1] = PlayerPrefs.GetInt("ExtractQuality");
        if(retIArr[1] <=0)
        {
            retIArr[1] = 4;
        }
        return retIArr;
    }
    
    /// <summary>
    /// Same checks as SetExtractConfig, except an invalid quality becomes 2.
    /// </summary>
    public static void SetSellConfig(int iProfessor, int iMaxQuality){
        if (iProfessor < 0 || iProfessor > 2)
        {
            iProfessor = 1;
        }
        PlayerPrefs.SetInt("SellProfessor", iProfessor);

        if (iMaxQuality < 1 || iMaxQuality > 4)
        {
            iMaxQuality = 2;
        }
        PlayerPrefs.SetInt("SellQuality", iMaxQuality);
    }

    /// <summary>
    /// Returns [profession, quality]; an unsaved or non-positive quality becomes 2.
    /// </summary>
    public static int[] GetSellConfig(){
        int[] retIArr = new int[2];
        retIArr[0] = PlayerPrefs.GetInt("SellProfessor");
        retIArr[1] = PlayerPrefs.GetInt("SellQuality");
        if(retIArr[1] <=0)
        {
            retIArr[1] = 2;
        }
        return retIArr;
    }

    //挂机中离线时间值
    public static int HangUpReliveTime
    {
        get
        {
            if (!PlayerPrefs.HasKey("HangUpReliveTime"))
            {
                PlayerPrefs.SetInt("HangUpReliveTime", 0);
            }
            return PlayerPrefs.GetInt("HangUpReliveTime");
        }
        set
        {
            PlayerPrefs.SetInt("HangUpReliveTime", value);
        }
    }

    //挂机中自动吃药的血量百分比
    public static int HangUpHPPecent { 
        get{
            if (!PlayerPrefs.HasKey("HangUpHPPecent"))
            {
                PlayerPrefs.SetInt("HangUpHPPecent", 30);
            }
            return PlayerPrefs.GetInt("HangUpHPPecent");
        }
        set {
            PlayerPrefs.SetInt("HangUpHPPecent", value);
        }
    }

    /// <summary>
    /// Only stores the code; it takes effect the next time GetLanguage runs, for example in
    /// InitSystem.
    /// </summary>
    public static void SetupLanguage(string lang)
    {
        PlayerPrefs.SetString("SystemLanguage", lang);
    }

    /// <summary>
    /// A stored code is used only if it is in LANGUAGES. Otherwise Application.systemLanguage picks
    /// one: Chinese gives zh_CN, English gives en_US, Thai gives th, and any other language gives
    /// en_US. The choice is saved so detection runs only once. The result goes into Config.language
    /// rather than being returned.
    /// </summary>
    public static void GetLanguage()
    {
        string lang = PlayerPrefs.GetString("SystemLanguage");
        if (lang == null || lang == string.Empty || !new List<string>(LANGUAGES).Contains(lang))
        {
            lang = LANGUAGES[1];
            string systemLanguage = Application.systemLanguage.ToString();
            if (systemLanguage.Equals(SYSTEM_LANGUAGES[0]))
            {
                lang = LANGUAGES[0];
            }
            else if (systemLanguage.Equals(SYSTEM_LANGUAGES[1]))
            {
                lang = LANGUAGES[1];
            }
            else if (systemLanguage.Equals(SYSTEM_LANGUAGES[2]))
            {
                lang = LANGUAGES[2];
            }
            PlayerPrefs.SetString("SystemLanguage", lang);
        }
        Config.language = lang;
    }

    //数据初始化
    public static void InitSystem()
    {
        //语言设置
        GetLanguage();
        // Loads translations for the chosen language; this must come before the S._ call below.
        S.LoadMO(Config.language);

        //update_version升级失败
        string updateClientVer = PlayerPrefs.GetString("updateClientVer");
        if (updateClientVer != null && updateClientVer != string.Empty)
        {
            // A non-empty stored version that differs from ver switches to the install status and
            // shows an install prompt. A matching version is cleared.
            if (!updateClientVer.Equals(ver))
            {
                Control.gameStatus = Control.STATUS_INSTALL_APK;
                ShowInfoGUI msgInfoGUI = new ShowInfoGUI(S._("新版本客户端未安装，需要触发安装！"), null);
                msgInfoGUI.SetGUIEvent(new RestartClientInstall());
                Control.guiManager.OpenGUI(msgInfoGUI);
            }
            else
            {
                PlayerPrefs.SetString("updateClientVer", string.Empty);
            }
        }

        // hh holds the width and ww the height, so the ratio is width over height. For 1024×768 it
        // is 1.33, which gives 4:3 mode with guiWidth 1024 − 5120/100 = 973 and guiHeight 973/15×9
        // ≈ 583.8. For 1920×1080 it is 1.78, and the full screen is used.
        float hh = Screen.width;
        float ww = Screen.height;
        screenRatio = hh / ww;
        //开启4:3方式【当宽高比不大于1.5时，开启4:3方式，否则开启16:9方式】
        if (screenRatio <= 1.5f)
        {
            GUIManager.is43Screen = true;
            GUIManager.guiWidth = Screen.width - Screen.width * 5 / 100;
            GUIManager.guiHeight = GUIManager.guiWidth / 15.0f * 9.0f;
        }
        else
        {
            GUIManager.is43Screen = false;
            GUIManager.guiWidth = Screen.width;
            GUIManager.guiHeight = Screen.height;
        }

        //(对于Tegra设备)*总是*关闭系统自带阴影
        //(对于任何设备)*只有当设备支持系统自带阴影是* 启用系统自带阴影
        if (SystemInfo.supportsShadows)
        {
            isCastShadow = true;
            string deviceName = SystemInfo.graphicsDeviceName.ToLower();
            if (deviceName.Contains("tegra"))
            {
                isCastShadow = false;
            }
        }

        // Reading and then writing back runs the setter, so the saved value sets
        // SceneManager.ScenePlayerHideDistance at startup.
        int nopValue = Config.NopValue;
        Config.NopValue = nopValue;
    }

    /// <summary>
    /// Kept only in memory and false by default.
    /// </summary>
    public static bool ShowOtherPlayerSkillEffect
    {
        get { return isShowOtherPlayerEffect; }
        set { isShowOtherPlayerEffect = value; }
    }

    //运营政策
    public static bool IsYunyingzhengce
    {
        // Not seeded, so it reads false until it is set.
        get { return PlayerPrefs.GetInt("IsYunyinzhence") == 1 ? true : false; }
        set { PlayerPrefs.SetInt("IsYunyinzhence", value ? 1 : 0); }
    }

    //账号密码验证
    public static bool isNeedAuthentication = false;
    public static bool isAlreadyBindIDcard = false;
    public static bool isAdultAge = false;

    public static int[] aAuthTipsTime;
    public static string[] aAuthTips;
    public static int[] aAuthTipsEventFlag;
}
