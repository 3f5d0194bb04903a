/*
 * Holds the client's shared static asset state: device storage paths, loaded UI textures, and one
 * dictionary cache of icons and prefabs. Each Load* method takes a bool. True loads from Unity
 * Resources, with LoadUI trying a language folder first, and false releases or clears the fields.
 * GetIcon and GetPrefab add an allResource entry on first request and call
 * GameResource.Process(true) on later hits. FreeIcon and FreePrefab remove an entry only when
 * Process(false) returns true. Startup readers parse JSON into Config, NetworkConfig and
 * UpdateManager, and they build paths from S_DIR, so they use the device directory only after
 * CheckDir has rebuilt it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;

public class Resource
{
    //平台目录
    public static string R_DIR = "file:/mnt/sdcard/quabevel/moling/";
    //本地[需要配置]
    public static string S_DIR = "/mnt/sdcard/quabevel/moling/";

    //拍图保存目录
    public static string I_DIR;

    //切图保存目录
    public static string AI_DIR;

    //记录所有资源名对应的ID
    private static Dictionary<int, string> allResourcesName;

    //全部资源
    public static Dictionary<string, GameResource> allResource = new Dictionary<string, GameResource>();

    public static Texture2D[] loadingTexture;
    public static Material logoEffectMat;
    public static Texture2D userLoginTexture;
    public static Texture2D logoTexture;
    public static Texture2D loadingBg;
    public static Texture2D loadingBar;
    public static Texture2D loadingSign;
    public static Texture2D loadingFullScreenBG;		//进度加载整个背景
    public static string strLoadingFullScreenBG;		//进度加载整个背景
    public static Texture2D delayAniTexture;
    public static Texture2D moveHandTexture;

    public static Texture2D[] uibgTexture;
    public static Texture2D[] taskFlagTexture;
    public static Dictionary<string, Texture2D> uibaseTextureDict = new Dictionary<string, Texture2D>();


    public static WWW prefabWWW;
    public static GameObject prefabGameObject;
    public static AssetBundle prefabAssetBundle;

    public static bool isLoadCompent = false;

    public static string EFFECT_ROLE_LEVEL_UP = "ztx_shengji";

    public static List<string> aLoadingTips;

    public static string curLoadingTips = string.Empty;

    public static Texture2D loadingFubenTexture = null;
    public static Texture2D gameLevelTexture = null;


    public static void LoadAllShaders(bool is_load)
    {
        if (is_load)
        {
            // Loading every shader under Resources/Shaders first puts them in memory, so the
            // warmup call that follows covers them.
            Shader[] shaders = Resources.LoadAll<Shader>("Shaders");
            Shader.WarmupAllShaders();
        }
    }

    //获取下载或正文目录
    public static string GetDocumentsPath()
    {
        string strFillPath = "";
        // Drops the last five characters, then cuts at the last '/', then appends the cache
        // folder; e.g. "/a/b/Documents" becomes "/a/b/Docu", then "/a/b", then
        // "/a/b/Library/Caches".
        string strNewPath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
        strNewPath = strNewPath.Substring(0, strNewPath.LastIndexOf('/'));
        strFillPath = strNewPath + "/Library/Caches";
        return strFillPath;
    }

    //检测移动设备端的目录
    public static void CheckDir()
    {
        // AI_DIR is built from the new S_DIR, so it must be assigned after it; e.g. an SD dir
        // "/sd" gives R_DIR "file:/sd/quabevel/moling/" and AI_DIR "/sd/quabevel/moling/bt/".
        string strSDDir = DeviceInterface.GetSDDir();
        R_DIR = "file:" + strSDDir + "/quabevel/moling/";
        S_DIR = strSDDir + "/quabevel/moling/";
        I_DIR = strSDDir + "/quabevel/PrintScreen/";
        AI_DIR = S_DIR + "bt/";
    }

    public static void LoadLogoTexture(bool load)
    {
        if (load)
        {
            logoTexture = LoadUI("ui_logo", typeof(Texture2D));
        }
        else
        {
            Resources.UnloadAsset(logoTexture);
            logoTexture = null;
        }
    }
    /// <summary>
    /// Tries "UI/&lt;language&gt;/&lt;name&gt;" first, then "UI/&lt;name&gt;", and returns null if
    /// neither exists; the type argument is not used, and a Texture2D is always requested.
    /// </summary>
    public static Texture2D LoadUI(string strName, Type systemTypeInstance = null)
    {

        Texture2D texture = null;
        String path = "UI/" + Config.language + "/" + strName;
        texture = (Texture2D)Resources.Load(path, typeof(Texture2D));

        if (texture == null)
        {
            String path2 = "UI/" + strName;
            texture = (Texture2D)Resources.Load(path2, typeof(Texture2D));
        }
        return texture;
    }

    //载入;进度加载整个背景
    public static void LoadLodingFullScreenTexture(bool load)
    {
        if (load)
        {
            // An empty name means the bundled default texture, while a set name goes through the
            // GetIcon cache; the unload branch mirrors this choice, so the name must not change
            // between load and unload.
            if (strLoadingFullScreenBG == null || strLoadingFullScreenBG == string.Empty)
            {
                strLoadingFullScreenBG = "LodingFullScreenBG_default";
                loadingFullScreenBG = LoadUI(string.Empty + strLoadingFullScreenBG, typeof(Texture2D));
            }
            else
            {
                loadingFullScreenBG = GetIcon(strLoadingFullScreenBG, 1, 1);
            }
        }
        else
        {
            if (strLoadingFullScreenBG == null || strLoadingFullScreenBG == string.Empty)
            {
                Resources.UnloadAsset(loadingFullScreenBG);
            }
            else
            {
                FreeIcon(strLoadingFullScreenBG);
            }
            // Clearing the name makes the next load use the default unless a caller sets a new
            // name first.
            loadingFullScreenBG = null;
            strLoadingFullScreenBG = null;
        }
    }

    //载入NPC任务
    public static void LoadTaskFlagTexture(bool load = true)
    {
        if (load == false)
        {
            // Expects the array from a previous load, since it is indexed before being dropped.
            taskFlagTexture[0] = null;
            taskFlagTexture[1] = null;
            taskFlagTexture[2] = null;
            taskFlagTexture = null;
        }
        else
        {
            taskFlagTexture = new Texture2D[3];
            taskFlagTexture[0] = LoadUI("ui_npc_jinwenhao", typeof(Texture2D));
            taskFlagTexture[1] = LoadUI("ui_npc_tanhao", typeof(Texture2D));
            taskFlagTexture[2] = LoadUI("ui_npc_huiwenhao", typeof(Texture2D));
        }
    }

    //载入延时动画贴图
    public static void LoadDelayAniTexturn(bool load = true)
    {
        if (load)
        {
            // na1 and the loading sign come only from the shared UI folder, while the background
            // and bar go through LoadUI's language lookup.
            delayAniTexture = (Texture2D)Resources.Load("UI/na1", typeof(Texture2D));
            loadingBg = LoadUI("ui_jiazaiditu", typeof(Texture2D));
            loadingBar = LoadUI("ui_jiazaitiao", typeof(Texture2D));
            loadingSign = (Texture2D)Resources.Load("UI/ui_jiazai_xiaojingling", typeof(Texture2D));
        }
        else
        {
            // Only the delay texture reference is cleared; the loading background, bar and sign
            // stay assigned.
            delayAniTexture = null;
        }
    }

    public static void LoadGameLevelTexture(bool load = true)
    {
        if (load)
        {
            gameLevelTexture = LoadUI("grade_All", typeof(Texture2D));
        }
        else
        {
            // The field keeps its reference after the unload call.
            Resources.UnloadAsset(gameLevelTexture);
        }
    }

    //载入UI基类贴图
    public static void LoadUIBaseTexture(bool load = true)
    {
        if (load)
        {
            // Slots 0 to 5 and the dictionary load only from the shared UI folder; slots 6 to 9
            // use LoadUI and so may get a language-specific version.
            uibgTexture = new Texture2D[10];
            uibgTexture[0] = (Texture2D)Resources.Load("UI/sys1_beijing_001", typeof(Texture2D));
            uibgTexture[1] = (Texture2D)Resources.Load("UI/sys1_bianjiao7", typeof(Texture2D));
            uibgTexture[2] = (Texture2D)Resources.Load("UI/sys1_bianjiao9", typeof(Texture2D));
            uibgTexture[3] = (Texture2D)Resources.Load("UI/sys1_bianjiao1", typeof(Texture2D));
            uibgTexture[4] = (Texture2D)Resources.Load("UI/sys1_bianjiao3", typeof(Texture2D));
            uibgTexture[5] = (Texture2D)Resources.Load("UI/sys1_beijing_002", typeof(Texture2D));
            uibgTexture[6] = LoadUI("sys1_biankuang_18", typeof(Texture2D));
            uibgTexture[7] = LoadUI("sys1_biankuang_14", typeof(Texture2D));
            uibgTexture[8] = LoadUI("sys1_biankuang_16", typeof(Texture2D));
            uibgTexture[9] = LoadUI("sys1_biankuang_12", typeof(Texture2D));
            // A new dictionary replaces the previous one on every load.
            uibaseTextureDict = new Dictionary<string, Texture2D>();
            uibaseTextureDict["sys1_biankuang_1"] = (Texture2D)Resources.Load("UI/sys1_biankuang_1", typeof(Texture2D));
            uibaseTextureDict["sys1_biankuang_2"] = (Texture2D)Resources.Load("UI/sys1_biankuang_2", typeof(Texture2D));
            uibaseTextureDict["sys1_biankuang_3"] = (Texture2D)Resources.Load("UI/sys1_biankuang_3", typeof(Texture2D));
            uibaseTextureDict["sys1_biankuang_4"] = (Texture2D)Resources.Load("UI/sys1_biankuang_4", typeof(Texture2D));
            uibaseTextureDict["sys1_biankuang_5"] = (Texture2D)Resources.Load("UI/sys1_biankuang_5", typeof(Texture2D));
            uibaseTextureDict["sys1_biankuang_6"] = (Texture2D)Resources.Load("UI/sys1_biankuang_6", typeof(Texture2D));
            uibaseTextureDict["sys1_biankuang_7"] = (Texture2D)Resources.Load("UI/sys1_biankuang_7", typeof(Texture2D));
            uibaseTextureDict["sys1_biankuang_8"] = (Texture2D)Resources.Load("UI/sys1_biankuang_8", typeof(Texture2D));
            uibaseTextureDict["sys1_biankuang_9"] = (Texture2D)Resources.Load("UI/sys1_biankuang_9", typeof(Texture2D));
            uibaseTextureDict["sys1_neibiankuang_1"] = (Texture2D)Resources.Load("UI/sys1_neibiankuang_1", typeof(Texture2D));
            uibaseTextureDict["sys1_neibiankuang_2"] = (Texture2D)Resources.Load("UI/sys1_neibiankuang_2", typeof(Texture2D));
            uibaseTextureDict["sys1_neibiankuang_3"] = (Texture2D)Resources.Load("UI/sys1_neibiankuang_3", typeof(Texture2D));
            uibaseTextureDict["sys1_neibiankuang_4"] = (Texture2D)Resources.Load("UI/sys1_neibiankuang_4", typeof(Texture2D));
            uibaseTextureDict["sys1_neibiankuang_5"] = (Texture2D)Resources.Load("UI/sys1_neibiankuang_5", typeof(Texture2D));
            uibaseTextureDict["sys1_neibiankuang_6"] = (Texture2D)Resources.Load("UI/sys1_neibiankuang_6", typeof(Texture2D));
            uibaseTextureDict["sys1_neibiankuang_7"] = (Texture2D)Resources.Load("UI/sys1_neibiankuang_7", typeof(Texture2D));
            uibaseTextureDict["sys1_neibiankuang_8"] = (Texture2D)Resources.Load("UI/sys1_neibiankuang_8", typeof(Texture2D));
            uibaseTextureDict["sys1_neibiankuang_9"] = (Texture2D)Resources.Load("UI/sys1_neibiankuang_9", typeof(Texture2D));
        }
        else
        {
            // Only slots 0 to 3 go to UnloadAsset before the whole array is dropped.
            Resources.UnloadAsset(uibgTexture[0]);
            Resources.UnloadAsset(uibgTexture[1]);
            Resources.UnloadAsset(uibgTexture[2]);
            Resources.UnloadAsset(uibgTexture[3]);
            uibgTexture = null;
        }
    }

    /// <summary>
    /// Drops every cached icon and prefab entry at once, without the per-entry Process(false) check
    /// that FreeIcon(string) and FreePrefab apply.
    /// </summary>
    public static void FreeIcon()
    {
        allResource.Clear();
        allResource = null;
    }

    public static void LoadAllResourcesNameFromDat()
    {
        if (allResourcesName == null)
        {
            allResourcesName = new Dictionary<int, string>();
        }
        allResourcesName.Clear();
        // When ReadTable returns null, the dictionary stays empty after the Clear above.
        FileIO file = ReadTable(@"ti_sucai.dat", true);
        if (file != null)
        {
            try
            {
                // Record layout: a short count, then for each record an int ID, a second int ID
                // that is read only to advance, and a string name.
                int totalCnt = file.GetShort();
                for (int i = 0; i < totalCnt; i++)
                {
                    int resID = file.GetInt();
                    int resSecondID = file.GetInt();
                    string resName = file.GetString();
                    // On a duplicate ID the first name read is kept.
                    if (!allResourcesName.ContainsKey(resID))
                    {
                        allResourcesName.Add(resID, resName);
                    }
                }
            }
            catch (System.Exception e)
            {
                // A read error ends the loop, but entries read before it stay and the file is
                // still closed below.
                Debuger.Log(e.ToString());
            }
            file.Close();
        }
    }

    //获取资源名称
    public static string GetResourceName(int id)
    {
        // Needs LoadAllResourcesNameFromDat to have run first; -1 and unknown IDs both give an
        // empty string.
        if (id != -1 && allResourcesName.ContainsKey(id))
        {
            return allResourcesName[id];
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns a cached texture when the id is already in allResource, otherwise decodes it from
    /// disk through ImageFile and caches it. Null, empty and "-1" ids all map to "_icon", which
    /// also serves as the fallback entry for any image that fails to load. Each successful call
    /// should be paired with FreeIcon using the same id, so that Process(false) can release it.
    /// </summary>
    public static Texture2D GetIcon(string id, int w = 1, int h = 1, bool minmip = false, bool istexture = false)
    {
        if (id == null || id == string.Empty || id == "-1")
            id = "_icon";

        //已加载直接返回
        if (allResource.ContainsKey(id))
        {
            GameResource details = allResource[id];
            details.Process(true);
            return details.tex;
        }

        Texture2D tex = ImageFile(id, w, h, minmip, istexture);
        if (tex == null)
        {
            // A failed id is not cached itself, so each later request retries the disk, and
            // FreeIcon with that id finds nothing to release; e.g. GetIcon("x") with no x.i file
            // returns the "_icon" texture and caches only "_icon".
            string destId = "_icon";
            if (allResource.ContainsKey(destId))
            {
                GameResource details = allResource[destId];
                details.Process(true);
                if (details.tex == null)
                {
                    // The cached fallback has no texture, so a new blank 1x1 texture is returned
                    // and not cached.
                    return new Texture2D(1, 1);
                }
                return details.tex;
            }
            tex = ImageFile(destId, w, h, minmip, istexture);
            if (tex == null)
            {
                // When even the fallback file is missing, a blank 1x1 texture is cached under
                // "_icon" so later misses reuse it.
                tex = new Texture2D(1, 1);
            }
            GameResource defaultDetails = new GameResource(tex, GameResource.RES_TEXTURE, false);
            allResource.Add(destId, defaultDetails);
        }
        else
        {
            GameResource details = new GameResource(tex, GameResource.RES_TEXTURE, false);
            allResource.Add(id, details);
        }
        return tex;

    }

    public static void FreeIcon(string id)
    {
        // Unlike GetIcon, "-1" is not mapped to "_icon" here.
        if (id == string.Empty || id == null)
        {
            id = "_icon";
        }
        if (allResource.ContainsKey(id))
        {

            GameResource gameResource = allResource[id];
            // The entry leaves the cache only when Process(false) returns true; otherwise it stays
            // for later GetIcon hits.
            if (gameResource.Process(false))
            {
                allResource.Remove(id);
            }
        }
    }

    public static string GetLoadingTips()
    {
        if (aLoadingTips != null && aLoadingTips.Count > 0)
        {
            int max = aLoadingTips.Count;
            // The int overload of Random.Range excludes max, so the index runs from 0 to Count-1;
            // with no tips the single curLoadingTips string is returned.
            int rand = UnityEngine.Random.Range(0, max);
            return aLoadingTips[rand];
        }
        return curLoadingTips;
    }

    public static GameObject GetPrefab(string name)
    {
        if (allResource.ContainsKey(name))
        {
            GameResource gameResource = allResource[name];
            gameResource.Process(true);
            return gameResource.go;
        }
        // Loaded from Resources/Prefab/<name> and cached even when the load gives null, so later
        // calls return that same null from the cache.
        GameObject go = (GameObject)Resources.Load("Prefab/" + name, typeof(GameObject));
        GameResource details = new GameResource(go, GameResource.RES_PREFAB, false);
        allResource.Add(name, details);
        return go;
    }

    public static void FreePrefab(string name)
    {
        if (allResource.ContainsKey(name))
        {
            GameResource gameResource = allResource[name];
            if (gameResource.Process(false))
            {
                allResource.Remove(name);
            }
        }
    }



    //图片文件
    public static Texture2D ImageFile(string name, int w, int h, bool minmip = false, bool istexture = false)
    {
        // Checks <S_DIR>i/<name>.i, then the same name under a Config.language subfolder; e.g.
        // name "abc" with the default S_DIR gives /mnt/sdcard/quabevel/moling/i/abc.i.
        String spath = S_DIR + "i/" + name + ".i";
        if (!File.Exists(spath))
        {
            spath = S_DIR + "i/" + Config.language + "/" + name + ".i";
            if (!File.Exists(spath))
            {
                return null;
            }
        }
        fs = File.OpenRead(spath);
        data = new byte[fs.Length];
        // Files shorter than 8 bytes return null, because the steps below overwrite the first 8
        // bytes.
        if (data.Length < 8)
        {
            return null;
        }
        fs.Read(data, 0, (int)fs.Length);
        // The file's first eight bytes are replaced with a fixed header before decoding, so
        // whatever the file stores there is ignored.
        data[0] = 137;
        data[1] = 80;
        data[2] = 78;
        data[3] = 71;
        data[4] = 13;
        data[5] = 10;
        data[6] = 26;
        data[7] = 10;

        Texture2D image = new Texture2D(w, h, TextureFormat.ARGB32, minmip, istexture);
        // LoadImage resizes the texture to the decoded image, so w and h only set its starting
        // size.
        image.LoadImage(data);

        // fs and data are shared static fields, cleared here after each decode.
        data = null;
        if (fs != null)
        {
            fs.Flush();
            fs.Dispose();
            fs.Close();
            fs = null;
        }

        return image;
    }

    public static FileIO ReadTable(String file, bool ok = true)
    {
        // Returns null when CheckFile(Config.language) fails, so callers must test for null as
        // LoadAllResourcesNameFromDat does.
        FileIO fk = new FileIO(file, true);
        if (!fk.CheckFile(Config.language))
        {            
            return null;
        }
        return fk;
    }

    public static void ReadLanguageString()
    {
        string text = null;
        // The text is copied out before UnloadAsset, and the parsed object replaces Config.dict as
        // a whole.
        TextAsset res = (TextAsset)Resources.Load("Lang/language", typeof(TextAsset));
        text = res.text;
        Resources.UnloadAsset(res);
        res = null;
        Dictionary<string, object> dict = MicroJSON.Deserialize(text) as Dictionary<string, object>;
        Config.dict = dict;
    }

    public static void ReadConfig()
    {
        // This first reader only tests whether S_DIR/config.txt opens; any exception selects the
        // bundled Resources "config" asset instead.
        bool noExistFile = false;
        try
        {
            StreamReader sr = null;
            sr = new StreamReader(S_DIR + "config.txt");
        }
        catch (System.Exception e)
        {
            noExistFile = true;
        }
        string text = null;
        if (noExistFile)
        {
            TextAsset res = (TextAsset)Resources.Load("config", typeof(TextAsset));
            text = res.text;
            Resources.UnloadAsset(res);
            res = null;
        }
        else
        {
            string filePath = S_DIR + "config.txt";
            StreamReader sr = new StreamReader(filePath);
            if (sr != null)
            {
                text = sr.ReadToEnd();
                sr.Close();
                sr = null;
            }
        }
        // Every key below is indexed directly and cast to string, so each must exist as a JSON
        // string, and numbers are parsed from those strings; e.g. enable_pay "1" sets enablePay
        // true, while "0" or "2" sets it false.
        Dictionary<string, object> dict = MicroJSON.Deserialize(text) as Dictionary<string, object>;
        Config.ver = (string)dict["client_ver"];
        Config.clientName = (string)dict["client_name"];        
        Config.resourceVer = (string)dict["res_ver"];
        Config.buildTime = (string)dict["build_time"];

        Config.CHANNEL_ID = Int32.Parse((string)dict["channel_id"]);
        Config.CHANNEL_NAME = (string)dict["channel_name"];
        NetworkConfig.LOGIN_SERVER_HTTP = (string)dict["login_server_http"];
        string _login_server = (string)dict["login_server"];
        NetworkConfig.LOGIN_SERVER_IP = _login_server;
        string _login_server_port = (string)dict["login_server_port"];
        NetworkConfig.LOGIN_SERVER_PORT = Int32.Parse(_login_server_port);
        Config.enableUpdate = Int32.Parse((string)dict["enable_update"]) == 1 ? true : false;
        Config.enableLogin = Int32.Parse((string)dict["enable_login"]) == 1 ? true : false;
        Config.enableInstall = Int32.Parse((string)dict["enable_install"]) == 1 ? true : false;
        Config.enablePay = Int32.Parse((string)dict["enable_pay"]) == 1 ? true : false;
        Config.enableExit = Int32.Parse((string)dict["enable_exit"]) == 1 ? true : false;
        Config.enableThirdScreen = Int32.Parse((string)dict["enable_thirdscreen"]) == 1 ? true : false;
        Config.enableAnySDK = Int32.Parse((string)dict["enable_anysdk"]) == 1 ? true : false;
        UpdateManager.DOWNLOAD_URL = (string)dict["update_server"];
        UpdateManager.clientUpdateType = Int32.Parse((string)dict["update_type"]);
        UpdateManager.clientUpdateTips = (string)dict["update_tips"];
        UpdateManager.clientUpdateURL = (string)dict["update_url"];
        Config.packageID = (string)dict["package_id"];
        Config.packageCode = (string)dict["package_code"];
        Config.isDebugLog = Int32.Parse((string)dict["debug_log"]) == 1 ? true : false;
        Debuger.EnableLog = Config.isDebugLog;
        Config.tkID = (string)dict["tkid"];
        Config.parm1 = (string)dict["parm1"];
        Config.parm2 = (string)dict["parm2"];
        Config.parm3 = (string)dict["parm3"];
        Config.parm4 = (string)dict["parm4"];
        Config.parm5 = (string)dict["parm5"];

        dict = null;
        text = null;
        // Must follow the LOGIN_SERVER_IP assignment above, since the server list is split from
        // it.
        ReadLoginServerList();
    }

    public static void ReadLoginServerList()
    {
        // login_server holds '|'-separated host:port entries, and each needs a port after ':';
        // e.g. "a:7000|b:7001" gives LOGIN_SERVER_LIST {a, b} and PORT_LIST {7000, 7001}, with
        // index i matching in both arrays.
        string[] _server_list = NetworkConfig.LOGIN_SERVER_IP.Split('|');
        if (_server_list != null && _server_list.Length > 0)
        {
            NetworkConfig.LOGIN_SERVER_LIST = new string[_server_list.Length];
            NetworkConfig.PORT_LIST = new int[_server_list.Length];
            string[] _server = null;
            for (int i = 0; i < _server_list.Length; i++)
            {
                _server = _server_list[i].Split(':');
                if (_server != null && _server.Length > 0)
                {
                    NetworkConfig.LOGIN_SERVER_LIST[i] = _server[0];
                    Debuger.Log("LOGIN_SERVER_LIST=" + NetworkConfig.LOGIN_SERVER_LIST[i]);
                    NetworkConfig.PORT_LIST[i] = int.Parse(_server[1]);
                    Debuger.Log("PORT_LIST=" + NetworkConfig.PORT_LIST[i]);
                }
            }
            _server = null;
        }
        _server_list = null;
    }

    public static void ReadOtherConfig()
    {
        string text = null;
        try
        {
            // This file is optional; a missing or unreadable file leaves Config.loginType
            // unchanged, and only the login_type key is read from it.
            string filePath = S_DIR + "client/config.dat";
            StreamReader sr = new StreamReader(filePath);
            if (sr != null)
            {
                text = sr.ReadToEnd();
                sr.Close();
                sr = null;
            }
        }
        catch (System.Exception e)
        {
        }
        if (text == null)
        {
            return;
        }
        Dictionary<string, object> dict = MicroJSON.Deserialize(text) as Dictionary<string, object>;
        Config.loginType = (string)dict["login_type"];
        dict = null;
    }

    
    //IO操作
    private static FileStream fs = null;
    /// <summary>
    /// Read buffer paired with the fs stream above; only ImageFile uses them, and it sets both to
    /// null after each decode.
    /// </summary>
    private static byte[] data = null;
}
