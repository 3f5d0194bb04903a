/*
 * Checks for and downloads game updates at startup. ConnectServer starts a background thread that
 * fetches a JSON version file and compares it with the client and resource versions kept in
 * PlayerPrefs. It then builds a download list: the client package, a full zip list, or the changed
 * and missing files named in per-section file lists. Update, called every frame, steps an integer
 * status state machine that requests each file over HTTP, writes one buffer per frame to disk,
 * checks sizes and hashes, and saves a resume checkpoint to PlayerPrefs. Zip archives are
 * extracted on a worker thread, and OnGUI draws the checking and progress screens. Result codes
 * pass to the UI through GetStatusCode, and Finish either installs the client package or saves the
 * new resource version and reloads resources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using LitJson;


public class UpdateManager : MonoBehaviour {

    /// <summary>
    /// Replaced by the version file's download_url in CheckVer; HandlerReqSendFile copies it into
    /// DOWNLOAD_URL before a client package download.
    /// </summary>
    public static string REMOTE_URL = "https://203.0.113.10/downloads/clients/";
    
    /// <summary>
    /// Set from the version file's client_url in CheckVer.
    /// </summary>
    public static string REMOTE_CLIENT_URL = "https://203.0.113.10/downloads/clients/";

    /// <summary>
    /// RequestFile prefixes every relative request path with this value. It is replaced only when a
    /// client download starts, so the version check and file lists use whatever value it already
    /// holds.
    /// </summary>
    public static string DOWNLOAD_URL;

    /// <summary>
    /// Text for the blinking label in OnGUI, fetched through S._ on each visible frame.
    /// </summary>
    static string CHECK_UPDATE_STRING = string.Empty;

    /// <summary>
    /// Read from app metadata in Start when AnySDK is enabled. When it equals UPDATE_SDK, CheckVer
    /// queues no client download, but updateType still becomes TYPE_CLIENT.
    /// </summary>
    public static int clientUpdateType;
    public static string clientUpdateTips;
    public static string clientUpdateURL;

    public string clientVer;
    public string resourceVer;
    private string serverClientVer;
    private string serverResourceVer;
    /// <summary>
    /// Current stage of the state machine that Update dispatches on. The check thread, the main
    /// thread and RequestFile all write it.
    /// </summary>
    private int status;
    /// <summary>
    /// One-shot result code. GetStatusCode returns it and resets it to STATUS_CODE_NULL.
    /// </summary>
    private int statusCode;
    private int updateType;
    private bool isSendError;
    /// <summary>
    /// True when the version check chose a client package download instead of resources. Restore,
    /// request, size checks and Finish all branch on it.
    /// </summary>
    private bool isUpdateClient;
    /// <summary>
    /// Set by ReadSingleFile when fl_0.dat is missing. The whole resource set then comes from the
    /// fl_zip.txt list and is extracted from archives.
    /// </summary>
    private bool isResourceFullUpdate;
    /// <summary>
    /// Set by RestoreReveiceFileInfo when a saved checkpoint exists. It makes NewFile keep the
    /// existing file and makes the first UpdateFile call seek to lastSendSeek; UpdateFile then
    /// clears it.
    /// </summary>
    private string clientFileName;
    private int clientFileSize;
    private string currentSendFileName;
    private string lastSendFileName;
    /// <summary>
    /// Byte offset at which to resume the current file. HandlerReqSendFile sends it as the HTTP
    /// Range start.
    /// </summary>
    private int lastSendSeek;
    /// <summary>
    /// Total bytes expected for the whole update. Progress math divides by it, and the display
    /// strings convert it to megabytes.
    /// </summary>
    private double sendMaxSize;
    private double currentSendSize;
    private int maxFileNumber;
    private int currentFileNumber;
    /// <summary>
    /// Index in serverFileInfoList of the file being downloaded. HandlerEndSendFile advances it
    /// until it reaches Count.
    /// </summary>
    private int currectFileIndex;
    /// <summary>
    /// Bytes written to the current file so far. At end of stream it is compared with the expected
    /// size.
    /// </summary>
    private int currentFileSeek;
    private float startTime;
    private Stream httpStream;
    private FileStream fileStream;
    /// <summary>
    /// Set when a finished file failed its size or hash check, or when a client download overran
    /// its size. HandlerEndSendFile then requests the same index again.
    /// </summary>
    private bool isNeedRestartSendFile;
    private string filemd5;
    public string[] sections;
    private string anysdk_channel;
    /// <summary>
    /// Passes the archive path to the worker thread, because a ThreadStart delegate takes no
    /// arguments. Each call to ExtractZipFile(string) overwrites it.
    /// </summary>
    private string zipName;
    private Thread processThread;
    private Thread zipThread;
    /// <summary>
    /// Volatile because the zip thread writes it while HandlerEndSendFile reads it on the main
    /// thread.
    /// </summary>
    private volatile bool isExtractError;
    /// <summary>
    /// True when the resource version changed only in sections that have no local list. Update then
    /// saves the server version without downloading anything.
    /// </summary>
    private bool isNeedSaveResourceVer;
    public bool isLocalFileLost;
    public bool isLocalFileLostPart;
    /// <summary>
    /// Entries read from local fl_N.dat lists, keyed by relative path. Duplicates across lists keep
    /// the first entry.
    /// </summary>
    private Dictionary<string, MyFileInfo> localFileDict = new Dictionary<string, MyFileInfo>();
    /// <summary>
    /// Keyed by relative path. It prevents duplicate download entries, and BuildUpdateFileListInfo
    /// rebuilds it to hold only the files still to fetch.
    /// </summary>
    private Dictionary<string, MyFileInfo> serverFileDict = new Dictionary<string, MyFileInfo>();
    /// <summary>
    /// Raw lines of each fetched remote list, keyed by list number. SaveFileInfoList writes them
    /// back as fl_N.dat after a successful update.
    /// </summary>
    private Dictionary<string, string[]> serverFileLists = new Dictionary<string, string[]>();
    private List<MyFileInfo> localFileInfoList = new List<MyFileInfo>();
    private List<MyFileInfo> serverFileInfoList = new List<MyFileInfo>();
    /// <summary>
    /// Reused for every HTTP read. Free sets it to null, so no download may run after Free.
    /// </summary>
    private byte[] fileBuffer = new byte[UpdateUtil.MAX_BYTE];
    public string resourceRootDir = "data";
    /// <summary>
    /// Every archive path handed to ExtractZipFile. All of them are deleted once an archive whose
    /// path contains "client" is extracted.
    /// </summary>
    private List<string> zipDelList = new List<string>();
    /// <summary>
    /// Filled recursively by GetAllDir. CheckLocalFileLost sets this and allFilesDict to null when
    /// done, so that check can run only once per instance.
    /// </summary>
    private List<string> allDirsList = new List<string>();
    private Dictionary<string, string> allFilesDict = new Dictionary<string, string>();

    /// <summary>
    /// Records the archive path for cleanup. Only names containing ".zip" or ".ZIP" start a worker
    /// thread; the thread is kept in zipThread so HandlerEndSendFile can wait for it.
    /// </summary>
    private void ExtractZipFile(string name)
    {
        zipName = Resource.S_DIR + name;
        zipDelList.Add(zipName);
        if (name.Contains(".zip") || name.Contains(".ZIP"))
        {
            Thread tr = new Thread(new ThreadStart(this.ExtractZipFile));
            zipThread = tr;
            tr.Start();
        }
    }

    /// <summary>
    /// Worker-thread body that unpacks zipName into Resource.S_DIR. It overwrites existing files,
    /// then deletes the archive. Any exception sets isExtractError, which HandlerEndSendFile turns
    /// into STATUS_CODE_FILE_ERROR.
    /// </summary>
    private void ExtractZipFile()
    {
        try
        {
            FileStream fileStreamIn = File.OpenRead(zipName);
            ZipInputStream zipInStream = new ZipInputStream(fileStreamIn);
            ZipEntry entry = zipInStream.GetNextEntry();
            while (entry != null)
            {
                // Entries whose resolved path falls outside S_DIR, for example a name starting
                // with "../", are skipped rather than written.
                if (entry.IsFile && IsInsideDir(Resource.S_DIR, Resource.S_DIR + entry.Name))
                {
                    string filename = Resource.S_DIR + entry.Name;
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                    byte[] data = new byte[4096];
                    FileStream fileStreamOut = File.Create(filename);
                    StreamUtils.Copy(zipInStream, fileStreamOut, data);
                    fileStreamOut.Close();
                    Thread.Sleep(50);
                }
                entry = zipInStream.GetNextEntry();
            }
            entry = null;
            fileStreamIn.Close();
            zipInStream.Close();
            File.Delete(zipName);
            // For a client archive, waits one second and deletes every queued archive. The one
            // just extracted is already gone, and File.Delete does not throw for a missing file.
            if (zipName.Contains("client"))
            {
                Thread.Sleep(1000);
                foreach (string name in zipDelList)
                {
                    File.Delete(name);
                }
            }
        }
        catch (Exception e)
        {
            isExtractError = true;
        }
    }

    /// <summary>
    /// Resolves both paths to absolute form and tests the prefix with an ordinal, case-sensitive
    /// match. The trailing separator stops a sibling such as "data2" from matching "data". Example:
    /// with base "/a/data", the root becomes "/a/data/"; "/a/data/../x" resolves to "/a/x" and
    /// returns false.
    /// </summary>
    private static bool IsInsideDir(string baseDir, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// PlayerPrefs returns an empty string for a missing key, so a fresh install falls back to the
    /// versions built into Config.
    /// </summary>
    void Start()
    {
        clientVer = ReadVer("clientVer");
        resourceVer = ReadVer("resourceVer");

        if (clientVer == null || clientVer == string.Empty)
        {
            clientVer = Config.ver;
        }

        if (resourceVer == null || resourceVer == string.Empty)
        {
            resourceVer = Config.resourceVer;
        }

        status = UpdateUtil.STATUS_CHECK_UPDATE;
        statusCode = UpdateUtil.STATUS_CODE_NULL;
        updateType = UpdateUtil.TYPE_NO;

        if (Config.enableAnySDK)
        {
            // int.Parse throws if the UpdateType metadata is missing or not a number.
            clientUpdateType = int.Parse(DeviceInterface.GetMetaData("UpdateType"));
            clientUpdateTips = DeviceInterface.GetMetaData("UpdateTips");
            clientUpdateURL = DeviceInterface.GetMetaData("UpdateURL");
        }
    }

    public void ConnectServer()
    {
        DoCheckVer();
    }

    /// <summary>
    /// Records startTime for the 20-second timeout in Update. It reads the channel ID on the main
    /// thread and stores it in a field for CheckVer, which runs on processThread.
    /// </summary>
    void DoCheckVer()
    {
        startTime = Time.realtimeSinceStartup;
        if (Config.enableAnySDK)
        {
            anysdk_channel = DeviceInterface.AnySDK_GetChannelID();
        }        
        processThread = new Thread(new ThreadStart(this.CheckVer));
        processThread.Start();
    }

    /// <summary>
    /// Runs on processThread. Example request path: Config.ver "1.2" and channel 7 give
    /// "client/android/7/version(1.2).txt". If the request fails, RequestFile has already set
    /// NETWORK_ERROR and STATUS_COMPLETE, and nothing else happens here.
    /// </summary>
    void CheckVer()
    {
        string fn = "version(" + Config.ver + ").txt";
        string cid = (Config.CHANNEL_ID).ToString();
        
        if (Config.enableAnySDK)
        {
            cid = anysdk_channel;
        }
        Stream sr = null;
        string req_file = null;

        string platform = "android";
        
        platform = "android";

        req_file = "client/" + platform + "/" + cid + "/" + fn;

        sr = RequestFile(req_file, 0, 0);
        if (sr != null)
        {
            // Every JSON field is read as a string; file_size goes through int.Parse, which throws
            // on a non-numeric value.
            JsonData jsonData = JsonMapper.ToObject(GetRemoteFileInfo(sr));
            serverClientVer = (string)jsonData["client_ver"];
            serverResourceVer = (string)jsonData["res_ver"];
            clientFileName = (string)jsonData["file_name"];
            clientFileSize = int.Parse((string)jsonData["file_size"]);
            filemd5 = (string)jsonData["md5"];
            REMOTE_URL = (string)jsonData["download_url"];
            REMOTE_CLIENT_URL = (string)jsonData["client_url"];
            resourceRootDir = (string)jsonData["res_dir"];
            sections = UpdateUtil.HandleSectionsString((string)jsonData["sections"]);

            // A client version mismatch takes priority, and resource versions are then not
            // compared. Off iOS, a single entry with md5 "0" is queued for the package. On iOS
            // only updateType is set, and DoUpdate goes straight to InstallClient.
            if (!clientVer.Equals(serverClientVer))
            {
                if (clientUpdateType != UpdateUtil.UPDATE_SDK)
                {
                    if (Application.platform != RuntimePlatform.IPhonePlayer)
                    {
                        isUpdateClient = true;
                        sendMaxSize = clientFileSize;
                        maxFileNumber = 1;
                        serverFileInfoList.Add(new MyFileInfo(clientFileName, "0", clientFileSize));
                    }
                    updateType = UpdateUtil.TYPE_CLIENT;
                } 
            }
            else if (!resourceVer.Equals(serverResourceVer))
            {
                // Each dot-separated part of the resource version belongs to one file list. A part
                // is compared only if a local fl_i file exists. Example: local "3.5.2", server
                // "3.6.2", local lists fl_0 and fl_1 give needUpdateList ["1"].
                List<string> clientResourceVer_split = new List<string>(resourceVer.Split('.'));
                List<string> serverResourceVer_split = new List<string>(serverResourceVer.Split('.')); 

                List<string> localFileListNums = GetLocalFileListNums();

                List<string> needUpdateList = new List<string>();

                bool isNeedUpdateResource = false;
                if (localFileListNums.Count > 0)
                {
                    for (int i = 0; i < clientResourceVer_split.Count; i++)
                    {
                        if (!localFileListNums.Contains(i.ToString()))
                        {
                            continue;
                        }
                        if (clientResourceVer_split[i] != serverResourceVer_split[i])
                        {
                            isNeedUpdateResource = true;
                            needUpdateList.Add(i.ToString());
                        }
                    }
                }
                else
                {
                    // With no local lists at all, list 0 is requested. ReadSingleFile then finds
                    // fl_0.dat missing and switches to a full update.
                    isNeedUpdateResource = true;
                    needUpdateList.Add("0");
                }


                if (!isNeedUpdateResource)
                {
                    isNeedSaveResourceVer = true;
                }

                // The local lists must be read first, because a missing fl_0.dat sets
                // isResourceFullUpdate, and ReadRemoteFilelist checks that flag to choose
                // fl_zip.txt.
                ReadLocalFilelist(needUpdateList);
                ReadRemoteFilelist(needUpdateList);

                
            }

            // Scans for deleted local files only when neither a client package nor a full archive
            // set is going to be downloaded.
            if (!isUpdateClient && !isResourceFullUpdate)
            {
                CheckLocalFileLost();
            }
            // Setting STATUS_START hands control to Update on the main thread, which turns it into
            // a prompt code.
            status = UpdateUtil.STATUS_START;
            sr.Close();
            sr = null;
        }
    }

    /// <summary>
    /// Gets the list numbers of local fl_ files in client/ from their names. Example: "fl_12.dat"
    /// gives first 2 and last 5, so the substring is "12".
    /// </summary>
    public List<string> GetLocalFileListNums()
    {
        List<string> localFileListNums = new List<string>();

        DirectoryInfo di = new DirectoryInfo(Resource.S_DIR + "client/");
        FileInfo[] arr = di.GetFiles();
        foreach (FileInfo f in arr)
        {
            if (f.Name.StartsWith("fl_"))
            {
                int first = f.Name.IndexOf("_");
                int last = f.Name.IndexOf('.');
                string num = f.Name.Substring(first+1, last-first-1);
                if (!localFileListNums.Contains(num))
                {
                    localFileListNums.Add(num);
                }
            }
        }


        return localFileListNums;
    }

    /// <summary>
    /// Returns true if any of the expected resource subdirectories under S_DIR is missing; it
    /// creates none of them.
    /// </summary>
    bool CheckDir()
    {
        bool hasNewRootDir = false;
        if (!Directory.Exists(Resource.S_DIR))
        {
            hasNewRootDir = true;
        }
        if (!Directory.Exists(Resource.S_DIR +  "ef/"))
        {
            hasNewRootDir = true;
        }
        if (!Directory.Exists(Resource.S_DIR +  "ef/cm"))
        {
            hasNewRootDir = true;
        }
        if (!Directory.Exists(Resource.S_DIR +  "ef/sk"))
        {
            hasNewRootDir = true;
        }
        if (!Directory.Exists(Resource.S_DIR +  "au/"))
        {
            hasNewRootDir = true;
        }

        if (!Directory.Exists(Resource.S_DIR +  "au/ui"))
        {
            hasNewRootDir = true;
        }
        if (!Directory.Exists(Resource.S_DIR +  "i/"))
        {
            hasNewRootDir = true;
        }

        if (!Directory.Exists(Resource.S_DIR +  "sc/"))
        {
            hasNewRootDir = true;
        }
        if (!Directory.Exists(Resource.S_DIR +  "sc/m"))
        {
            hasNewRootDir = true;
        }

        if (!Directory.Exists(Resource.S_DIR +  "a/"))
        {
            hasNewRootDir = true;
        }
        if (!Directory.Exists(Resource.S_DIR +  "d/"))
        {
            hasNewRootDir = true;
        }

        if (!Directory.Exists(Resource.S_DIR +  "o/"))
        {
            hasNewRootDir = true;
        }
        if (!Directory.Exists(Resource.S_DIR +  "s/"))
        {
            hasNewRootDir = true;
        }

        if (!Directory.Exists(Resource.S_DIR + "client/"))
        {
            hasNewRootDir = true;
        }
        if (!Directory.Exists(Resource.S_DIR + "bt/"))
        {
            hasNewRootDir = true;
        }

        if (!Directory.Exists(Resource.S_DIR + "sk/"))
        {
            hasNewRootDir = true;
        }

        return hasNewRootDir;
    }

    string ReadVer(string name)
    {
        return PlayerPrefs.GetString(name);
    }

    void SaveClientVer(string v)
    {
        PlayerPrefs.SetString("clientVer", v);
        clientVer = v;
    }

    public void SaveResourceVer(string v)
    {
        PlayerPrefs.SetString("resourceVer", v);
        resourceVer = v;
    }

    string GetRestartFile()
    {
        return PlayerPrefs.GetString("SendFile");
    }

    /// <summary>
    /// The resume checkpoint written by SaveReveiceFileInfo. GetInt returns 0 for a missing key,
    /// which reads as no checkpoint.
    /// </summary>
    int GetFileSeek()
    {
        return PlayerPrefs.GetInt("SendFileSeek");
    }

    double GetLastSendSize()
    {
        // Stored as an int, so sizes are truncated to whole bytes and limited to the int range.
        return PlayerPrefs.GetInt("SendSize");
    }

    int GetLastFileNumber()
    {
        return PlayerPrefs.GetInt("FileNumber");
    }

    /// <summary>
    /// Percentage clamped to 100. Example: 3 MB of 12 MB gives 25. With sendMaxSize 0 and some
    /// bytes received, the division gives infinity, which is clamped to 100.
    /// </summary>
    public float GetCurrentSend100()
    {
        float ret = (float)(GetCurrentSendSize() / GetMaxSendSize() * 100);
        if (ret > 100)
        {
            ret = 100;
        }
        return ret;
    }

    /// <summary>
    /// Clamps the field itself, not just the text. Example: 5242880 bytes gives "5.00".
    /// </summary>
    public string GetCurrentSendSizeString()
    {
        if (currentSendSize > sendMaxSize)
        {
            currentSendSize = sendMaxSize;
        }
        return (currentSendSize / (1024 * 1024)).ToString("f2");
    }

    public double GetCurrentSendSize()
    {
        return currentSendSize;
    }

    public string GetMaxSendSizeString()
    {
        return (sendMaxSize / (1024 * 1024)).ToString("f2");

    }

    public double GetMaxSendSize()
    {
        return sendMaxSize;
    }

    public int GetCurrentFileNum()
    {
        return currentFileNumber;
    }

    public int GetMaxFileNum()
    {
        return maxFileNumber;
    }

    public string GetCurrentSendFile()
    {
        return currentSendFileName;
    }

    /// <summary>
    /// Persists the resume checkpoint. Writing empty and zero values clears it.
    /// </summary>
    void SaveReveiceFileInfo(string file, int seek, double size, int number)
    {
        PlayerPrefs.SetString("SendFile", file);
        PlayerPrefs.SetInt("SendFileSeek", seek);
        PlayerPrefs.SetInt("SendSize", (int)size);
        PlayerPrefs.SetInt("FileNumber", number);
    }

    /// <summary>
    /// Rebuilds download position from the checkpoint; all-zero seek, size and count mean a fresh
    /// start. A resource file is restarted from byte 0 at its saved index. Example: SendSize 900,
    /// seek 300 and file "b" at index 2 give currentSendSize 600, index 2, seek 0. If the name is
    /// no longer listed, everything restarts. A client package resumes at lastSendSeek.
    /// </summary>
    void RestoreReveiceFileInfo()
    {
        lastSendFileName = GetRestartFile();
        lastSendSeek = GetFileSeek();
        currentSendSize = GetLastSendSize();
        currentFileNumber = GetLastFileNumber();

        

        if (lastSendSeek == 0 && currentSendSize == 0 && currentFileNumber == 0)
        {
            return;
        }

        isSendError = true;

        if (!isUpdateClient)
        {
            currentSendSize -= lastSendSeek;
            lastSendSeek = 0;

            currectFileIndex = -1;
            if (serverFileInfoList != null)
            {
                for (int i = 0; i < serverFileInfoList.Count; i++)
                {
                    if (serverFileInfoList[i].name.Equals(lastSendFileName))
                    {
                        currectFileIndex = i;
                        break;
                    }
                }
            }

            if (currectFileIndex < 0)
            {
                currectFileIndex = 0;
                lastSendSeek = 0;
                currentSendSize = 0;

            }
        }
        else
        {
            currectFileIndex = 0;
        }
        currentFileSeek = lastSendSeek;
    }

    public void InstallClient()
    {
        DeviceInterface.InstallClient(Resource.S_DIR + "client/" + clientFileName);
        Control.QuitGame();
    }

    /// <summary>
    /// Uses the package name that Finish saved to PlayerPrefs, so it works without running a new
    /// version check.
    /// </summary>
    public void InstallAPK()
    {
        DeviceInterface.InstallClient(Resource.S_DIR + "client/" + PlayerPrefs.GetString("clientFileName"));
        Control.QuitGame();
    }

    /// <summary>
    /// Releases the lists, buffer and HTTP stream. Any later request, read or list method would
    /// fail on the nulled fields, so this must be the last step of a run.
    /// </summary>
    void Free()
    {
        serverFileDict.Clear();
        serverFileDict = null;
        localFileDict.Clear();
        localFileDict = null;
        serverFileInfoList.Clear();
        serverFileInfoList = null;
        localFileInfoList.Clear();
        localFileInfoList = null;
        serverFileLists.Clear();
        serverFileLists = null;

        fileBuffer = null;
        if (httpStream != null)
        {
            httpStream.Close();
            httpStream = null;
        }

        processThread = null;
    }

    /// <summary>
    /// Order matters. Free closes the stream, the checkpoint is cleared so the next launch does not
    /// resume, and then the client package is installed or the new resource version is saved and
    /// the asset lists reloaded.
    /// </summary>
    void Finish()
    {
        statusCode = UpdateUtil.STATUS_CODE_FINISH;


        Free();
        SaveReveiceFileInfo(string.Empty, 0, 0, 0);

        if (isUpdateClient)
        {
            SaveClientVer(serverClientVer);

            // Saving the file name lets InstallAPK find the package on a later launch.
            PlayerPrefs.SetString("updateClientVer", serverClientVer);
            PlayerPrefs.SetString("clientFileName", clientFileName);
            InstallClient();
        }
        else
        {
            SaveResourceVer(serverResourceVer);
            AssetManager.Instance.ClearFailedAssetList();
            Control.InitAssetDir();

            Resource.LoadAllResourcesNameFromDat();
        }
    }

    /// <summary>
    /// Read-and-clear, so each result code opens its dialog only once.
    /// </summary>
    public int GetStatusCode()
    {
        int ret = statusCode;
        statusCode = UpdateUtil.STATUS_CODE_NULL;
        return ret;
    }

    public int GetStatus()
    {
        return status;
    }

    public void SetStatus(int s)
    {
        status = s;
    }

    /// <summary>
    /// Draws only during the check and download game states. GUIManager.gui_matrix scales the
    /// layout.
    /// </summary>
    void OnGUI()
    {
        if (Control.gameStatus != Control.STATUS_UPDATEVER && Control.gameStatus != Control.STATUS_CHECKVER)
        {
            return;
        }

        GUI.matrix = GUIManager.gui_matrix;

        if (Control.gameStatus == Control.STATUS_CHECKVER)
        {
            Graphics.DrawLogoImage();

            // Makes the label blink: it is visible for 250 ms of every 500 ms.
            if (Utils.GetSystemMillisecond() % 500 < 250)
            {
                CHECK_UPDATE_STRING = S._("正在检查更新...");

                MyGUI.Label(new Rect(0, 0, Screen.width, Screen.height), CHECK_UPDATE_STRING,
                    CommonText.str30middleStyles[10], 1, default(Color));
            }
        }
        else if (Control.gameStatus == Control.STATUS_UPDATEVER && currentSendSize > 0)
        {
            GUI.Label(Control.rectTips, string.Format(S._("下载：{0}M / {1}M"),
            GetCurrentSendSizeString(), GetMaxSendSizeString()), CommonText.str24middleStyles[0]);

            float percent = GetCurrentSend100();

            Graphics.DrawProcessingBar(Control.rectBG,Control.rectBar,
                Control.rectSpirit, percent,100);

            if (GetStatus() != UpdateUtil.STATUS_COMPLETE)
            {
                MyGUI.Label(Control.rectLoadPercent, (int)percent + "%",CommonText.str20middleStyles[0],1,default(Color));
            }
        }
    }

    /// <summary>
    /// First reacts to result codes according to the game state, then advances the download state
    /// machine by one step.
    /// </summary>
    void Update()
    {
        if (Control.gameStatus != Control.STATUS_CHECKVER && Control.gameStatus != Control.STATUS_UPDATEVER)
        {
            return;
        }

        if (Control.gameStatus == Control.STATUS_CHECKVER)
        {
            // Switches to the download screen once the check thread sets STATUS_START. The state
            // machine below consumes that START in the same frame.
            if (GetStatus() == UpdateUtil.STATUS_START)
            {
                Control.gameStatus = Control.STATUS_UPDATEVER;
                
            }
            else
            {
                int sc = GetStatusCode();
                if (sc <= UpdateUtil.STATUS_CODE_ERROR)
                {
                    InstallUpdateErrorQuestion quesion = new InstallUpdateErrorQuestion(sc);
                    ShowInfoGUI tipsGui = new ShowInfoGUI(string.Format(S._("检测更新失败({0})"), sc), null);
                    tipsGui.SetGUIEvent(quesion);
                    Control.guiManager.OpenGUI(tipsGui);
                }
            } 
        }
        else if (Control.gameStatus == Control.STATUS_UPDATEVER)
        {
            int sc = GetStatusCode();
            string hintText = null;
            bool isError = false;
            if (sc == UpdateUtil.STATUS_CODE_FILE_ERROR)
            {
                hintText = S._("更新失败！手机容量不足或者储存卡错误！");
                isError = true;
            }
            else if (sc == UpdateUtil.STATUS_CODE_DELAY_ERROR)
            {
                hintText = S._("更新失败！网络连接超时！");
                isError = true;
            }
            else if (sc == UpdateUtil.STATUS_CODE_NETWORK_ERROR)
            {
                hintText = S._("更新失败，不能获取版本信息！");
                isError = true;
            }
            else if (sc == UpdateUtil.STATUS_CODE_REQUIRE_ERROR)
            {
                hintText = S._("更新失败，请求文件不存在！");
                isError = true;
            }
            else if (sc == UpdateUtil.STATUS_CODE_TIPS_UPDATE_CLIENT)
            {
                // The tip text from metadata is replaced for the second and third configured
                // languages.
                if (Config.language == Config.LANGUAGES[1])
                {
                    clientUpdateTips = "Please update your game version!";
                }
                else if (Config.language == Config.LANGUAGES[2])
                {
                    clientUpdateTips = "พบกับเวอร์ชันใหม่ อัพเดทไปเลย";
                }
                UpdateClientResourceQuestion quesion = new UpdateClientResourceQuestion(true);
                ShowInfoGUI tipsGui = new ShowInfoGUI(clientUpdateTips, null);
                tipsGui.SetGUIEvent(quesion);
                Control.guiManager.OpenGUI(tipsGui);
            }
            else if (sc == UpdateUtil.STATUS_CODE_TIPS_UPDATE_RESOURCE)
            {
                UpdateClientResourceQuestion quesion = new UpdateClientResourceQuestion(false);
                string text = null;
                // Both missing-file flags show the same message; otherwise the prompt is for an
                // ordinary resource update.
                if (isLocalFileLostPart)
                {
                    text = S._("游戏资源不完整，需要更新资源！");
                }
                else if (isLocalFileLost)
                {
                    text = S._("游戏资源不完整，需要更新资源！");
                }
                else
                {
                    text = S._("有新的游戏资源可以更新哦！");
                }
                ShowInfoGUI tipsGui = new ShowInfoGUI(text, null);
                tipsGui.SetGUIEvent(quesion);
                Control.guiManager.OpenGUI(tipsGui);
            }
            else if (sc == UpdateUtil.STATUS_CODE_FINISH)
            {
                Control.gameStatus = Control.STATUS_LOGO;
            }      
            
            if (isError)
            {
                InstallUpdateErrorQuestion quesion = new InstallUpdateErrorQuestion(sc);
                ShowInfoGUI tipsGui = new ShowInfoGUI(hintText, null);
                tipsGui.SetGUIEvent(quesion);
                Control.guiManager.OpenGUI(tipsGui);
            }
        }

        //检测更新
        if (status == UpdateUtil.STATUS_CHECK_UPDATE)
        {
            // Check timeout of 20 seconds from DoCheckVer's startTime. processThread keeps
            // running, and its own later status writes can still replace this one.
            if (Time.realtimeSinceStartup - startTime > 20)
            {
                statusCode = UpdateUtil.STATUS_CODE_DELAY_ERROR;
                status = UpdateUtil.STATUS_COMPLETE;
            }
        }
        else if (status == UpdateUtil.STATUS_START)
        {
            // The download does not start here. The prompt code waits for the player, and DoUpdate
            // later sets STATUS_REQ_FILE.
            status = UpdateUtil.STATUS_COMPLETE;
            if (isNeedSaveResourceVer)
            {
                isNeedSaveResourceVer = false;
                SaveResourceVer(serverResourceVer);
            }
            if (updateType != UpdateUtil.TYPE_NO)
            {
                // Restores the resume checkpoint before the prompt, so the first request can use
                // lastSendSeek.
                RestoreReveiceFileInfo();
                if (updateType == UpdateUtil.TYPE_CLIENT)
                {
                    statusCode = UpdateUtil.STATUS_CODE_TIPS_UPDATE_CLIENT;
                }
                else if (updateType == UpdateUtil.TYPE_RESOURCE)
                {
                    statusCode = UpdateUtil.STATUS_CODE_TIPS_UPDATE_RESOURCE;
                }
            }
            else
            {
                statusCode = UpdateUtil.STATUS_CODE_FINISH;
                Free();
            }
        }

        //获取请求文件
        else if (status == UpdateUtil.STATUS_REQ_FILE)
        {
            HandlerReqSendFile();
        }
        //接受文件数据
        else if (status == UpdateUtil.STATUS_SEND_FILE)
        {
            HandlerSendFileData(); 
        }
        else if (status == UpdateUtil.STATUS_WAIT_DATA)
        {
            // STATUS_WAIT_DATA lasts one frame, so each frame reads at most one buffer.
            status = UpdateUtil.STATUS_SEND_FILE;
        }
        else if (status == UpdateUtil.STATUS_SEND_FINISH)
        {
            HandlerEndSendFile();
        }
    }

    /// <summary>
    /// Opens the local file and the HTTP stream for the entry at currectFileIndex. When resuming,
    /// start is the saved offset; end is passed too, but RequestFile uses only start.
    /// </summary>
    void HandlerReqSendFile()
    {
        string req_file = null;
        int start = 0;
        int end = 0;
        currentSendFileName = serverFileInfoList[currectFileIndex].name;
        if (lastSendSeek > 0)
        {
            start = lastSendSeek;
            end = serverFileInfoList[currectFileIndex].size;
        }

        if (isUpdateClient)//客户端更新
        {
            NewFile("client/" + clientFileName);
            if (fileStream == null)
            {
                // A null fileStream means NewFile rejected the path, and ErrorSendFile has already
                // set the error state.
                return;
            }
            // Example: channel 7 and file "game.apk" give "client/android/7/game.apk".
            req_file = "client/" + "android/" + Config.CHANNEL_ID + "/" + currentSendFileName;

            if (!DOWNLOAD_URL.Equals(REMOTE_URL))
            {
                DOWNLOAD_URL = REMOTE_URL;
            }
            
            httpStream = RequestFile(req_file, start, end);
        }
        else//资源更新
        {
            NewFile(currentSendFileName);
            if (fileStream == null)
            {
                return;
            }
            
            // Example: res_dir "data" and file "ef/cm/a.png" give "data/android/ef/cm/a.png".
            req_file = resourceRootDir + "/" +  "android/" + currentSendFileName;
            
            httpStream = RequestFile(req_file, start, end);
        }

        // A failed request leaves httpStream null. The next Read then throws, and
        // HandlerSendFileData reports STATUS_CODE_REQUIRE_ERROR through ErrorSendFile.
        status = UpdateUtil.STATUS_SEND_FILE;
    }

    void HandlerSendFileData()
    {

        int len = 0;
        try
        {
            len = httpStream.Read(fileBuffer, 0, UpdateUtil.MAX_BYTE);
        }
        catch (Exception)
        {
            ErrorSendFile(currentSendFileName);
            return;
        }

        // A read of zero bytes marks the end of the file; UpdateFile is still called so it can
        // close and verify it.
        bool end = len <= 0 ? true : false;

        UpdateFile(fileBuffer, len, end);

        // UpdateFile sets STATUS_COMPLETE on a disk write failure, and that state must not be
        // overwritten.
        if (status == UpdateUtil.STATUS_COMPLETE)
        {
            return;
        }

        if (!end)
        {
            status = UpdateUtil.STATUS_WAIT_DATA;
        }
        else
        {
            status = UpdateUtil.STATUS_SEND_FINISH;
        }
    }

    /// <summary>
    /// Order of checks: first a pending re-download, then a running zip thread (it waits a frame),
    /// then extraction failure, then overall completion. Only after these does it extract the
    /// finished archive and move to the next index. After the last file, the index equals Count and
    /// SEND_FINISH repeats, so completion runs on a later frame once any extraction has ended.
    /// </summary>
    void HandlerEndSendFile()
    {
        if (isNeedRestartSendFile)
        {
            isNeedRestartSendFile = false;
            status = UpdateUtil.STATUS_REQ_FILE;
            return;
        }

        if (zipThread != null && zipThread.IsAlive)
        {
            return;
        }

        if (isExtractError)
        {
            statusCode = UpdateUtil.STATUS_CODE_FILE_ERROR;
            status = UpdateUtil.STATUS_COMPLETE;
            return;
        }

        if (currectFileIndex >= serverFileInfoList.Count)
        {
            status = UpdateUtil.STATUS_COMPLETE;
            SaveFileInfoList();
            Finish();
            return;
        }

        if (isResourceFullUpdate)
        {
            ExtractZipFile(currentSendFileName);
        }

        currectFileIndex++;
        status = UpdateUtil.STATUS_REQ_FILE;

        if (currectFileIndex >= serverFileInfoList.Count)
        {
            status = UpdateUtil.STATUS_SEND_FINISH;
        }
    }

    /// <summary>
    /// Deletes local files listed in localFileInfoList that serverFileDict does not contain. Delete
    /// failures are ignored.
    /// </summary>
    void HandlerDelFile()
    {
        if (localFileInfoList == null)
        {
            return;
        }

        for (int i = 0; i < localFileInfoList.Count; i++)
        {
            string name = localFileInfoList[i].name;
            if (!serverFileDict.ContainsKey(name))
            {
                string file = Resource.S_DIR + name;
                try
                {
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                }
            }
        }
    }

    /// <summary>
    /// Creates the target under S_DIR, truncating any old copy unless a resume is pending.
    /// File.OpenWrite does not truncate and starts at position 0; UpdateFile seeks to the resume
    /// offset.
    /// </summary>
    void NewFile(string name)
    {
        string file = Resource.S_DIR + name;
        if (!IsInsideDir(Resource.S_DIR, file))
        {
            ErrorSendFile(name);
            return;
        }
        if (!File.Exists(file))
        {
            File.Create(file).Close();
        }
        else if (!isSendError)
        {
            File.Delete(file);
            File.Create(file).Close();
        }

        fileStream = File.OpenWrite(file);
    }

    /// <summary>
    /// Writes one chunk and updates counters. The checkpoint is saved before the write, so it
    /// records only bytes already on disk. At end of stream it closes the file and verifies its
    /// length and, for a client package, its hash.
    /// </summary>
    void UpdateFile(byte[] data, int len, bool isend)
    {
        if (isSendError)
        {
            isSendError = false;
            fileStream.Seek(lastSendSeek, SeekOrigin.Begin);
            lastSendSeek = 0;
        }

        SaveReveiceFileInfo(currentSendFileName, currentFileSeek, currentSendSize, currentFileNumber);
        if (len > 0)
        {
            try
            {
                fileStream.Write(data, 0, len);
                currentFileSeek += len;
                currentSendSize += len;
            }
            catch (Exception)
            {
                fileStream.Flush();
                fileStream.Close();
                
                statusCode = UpdateUtil.STATUS_CODE_FILE_ERROR;
                status = UpdateUtil.STATUS_COMPLETE;
                fileStream = null;
                return;
            }
        }
        
        // Receiving more bytes than the package size clears the checkpoint and counters and flags
        // a re-download. HandlerEndSendFile acts on the flag once the stream reaches its end.
        if (isUpdateClient && currentSendSize > sendMaxSize)
        {
            SaveReveiceFileInfo(string.Empty, 0, 0, 0);
            currentFileSeek = 0;
            currentSendSize = 0;
            currentFileNumber = 0;
            isNeedRestartSendFile = true;
            Control.guiManager.OpenGUI(new TipsInfoGUI(4f, S._("网络不稳定导致下载文件损坏，需要重新下载！"), false));
            
          
            return;
        }

        if (isend)
        {
            fileStream.Flush();
            fileStream.Close();
            fileStream = null;

            // md5IsRight becomes true when the computed hash differs from the version file's md5,
            // and that triggers the re-download below. Resource files are checked only by size.
            bool md5IsRight = false;

            if (isUpdateClient)
            {
                try
                {
                    string md5 = Utils.GetFileMD5(Resource.S_DIR + "client/" + clientFileName);
                    if (md5 != null)
                    {
                        md5IsRight = !filemd5.Equals(md5);
                    }

                }
                catch (Exception ex)
                {
                }
            }

            // Example: expected 2048 bytes but only 1500 written subtracts 1500 from the total and
            // flags the same index for re-download. A client package also loses its checkpoint and
            // restarts from zero.
            if ( serverFileInfoList[currectFileIndex].size != currentFileSeek ||  md5IsRight)
            {
                isNeedRestartSendFile = true;
                currentSendSize -= currentFileSeek;

                if (isUpdateClient)//客户端损坏，重新下载
                {
                    currentSendSize = 0;
                    SaveReveiceFileInfo(string.Empty, 0, 0, 0);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(4f, S._("网络不稳定导致下载文件损坏，需要重新下载！"), false));
                }
            } 
            else
            {
                currentFileNumber++;
            }

            currentFileSeek = 0;
            
        }
    }

    /// <summary>
    /// Closes any open local file and ends the run with STATUS_CODE_REQUIRE_ERROR.
    /// </summary>
    void ErrorSendFile(string name)
    {
        if (fileStream != null)
        {
            fileStream.Flush();
            fileStream.Close();
            fileStream = null;
        }

        statusCode = UpdateUtil.STATUS_CODE_REQUIRE_ERROR;
        status = UpdateUtil.STATUS_COMPLETE;
    }

    /// <summary>
    /// Reads the stream to its end in 4 KB chunks with a 20 ms pause between reads, then decodes
    /// the bytes as UTF-8.
    /// </summary>
    string GetRemoteFileInfo(Stream sr)
    {
        MemoryStream sm = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(sm);
        byte[] data = new byte[4096];
        int len = sr.Read(data, 0, data.Length);
        while (len > 0)
        {
            Thread.Sleep(20);
            bw.Write(data, 0, len);
            len = sr.Read(data, 0, data.Length);
        }
        string ret = Encoding.GetEncoding("utf-8").GetString(sm.ToArray());



        bw.Close();
        sm.Close();
        data = null;

        return ret;
    }

    /// <summary>
    /// Keeps only server entries that are missing locally or whose md5 differs. Example: server
    /// a(x), b(y) and local a(x) leave only b. It recomputes the size and count totals, replacing
    /// the sums RequestSingleFile added. It returns false when nothing needs downloading, which
    /// leaves updateType unchanged.
    /// </summary>
    bool BuildUpdateFileListInfo()
    {
        if (isResourceFullUpdate)
        {
            return true;
        }

        List<MyFileInfo> arr = new List<MyFileInfo>();
        for (int i = 0; i < serverFileInfoList.Count; i++)
        {
            string name = serverFileInfoList[i].name;
            if (localFileDict.ContainsKey(name))
            {
                string md5 = localFileDict[name].md5;
                if (!serverFileInfoList[i].md5.Equals(md5))
                {
                    arr.Add(serverFileInfoList[i]);
                }
            }
            else
            {
                arr.Add(serverFileInfoList[i]);
            }
        }
        serverFileDict.Clear();
        serverFileInfoList = arr;
        arr = null;

        
        sendMaxSize = 0;
        for (int i = 0; i < serverFileInfoList.Count; i++)
        {
            serverFileDict.Add(serverFileInfoList[i].name, serverFileInfoList[i]);
            sendMaxSize += serverFileInfoList[i].size;
        }

        maxFileNumber = serverFileInfoList.Count;
        if (maxFileNumber < 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A full update fetches the single fl_zip.txt list. Otherwise it fetches one fl_N.txt per list
    /// number, then trims the result to changed files.
    /// </summary>
    void ReadRemoteFilelist(List<string> needUpdateList)
    {
        string req_file = null;
        string platform = "android";
        
        platform = "android";

        if (isResourceFullUpdate)
        {
            req_file = resourceRootDir + "/" + platform + "/fl_zip.txt";
            RequestSingleFile(req_file);
            updateType = UpdateUtil.TYPE_RESOURCE;
        }
        else
        {
            foreach (string num in needUpdateList)
            {
                req_file = resourceRootDir + "/" + platform + "/fl_" + num + ".txt";
                RequestSingleFile(req_file, num);
            }

            if (BuildUpdateFileListInfo())
            {
                updateType = UpdateUtil.TYPE_RESOURCE;
            }
        }

    }

    /// <summary>
    /// List layout: a file count line, a total size line, then name, md5 and size lines for each
    /// file. Example: a count of 2 gives strLength 8, stored as [2, total, n1, m1, s1, n2, m2, s2].
    /// A name already queued keeps its first entry. Lines are stored for saving only when a list
    /// number is given, so fl_zip.txt is never saved.
    /// </summary>
    void RequestSingleFile(string filename, string file = "")
    {
        Stream sr = RequestFile(filename, 0, 0);
        if (sr != null)
        {
            StringReader rd = new StringReader(GetRemoteFileInfo(sr));
            string tmp = rd.ReadLine();
            maxFileNumber += int.Parse(tmp);
            string size = rd.ReadLine();
            sendMaxSize += int.Parse(size);

            int strLength = int.Parse(tmp) * 3 + 2;

            string[] pBuffer = new string[strLength];

            pBuffer[0] = tmp;
            pBuffer[1] = size;
            for (int i = 2; i < strLength; i += 3)
            {
                string name = rd.ReadLine();
                string md5 = rd.ReadLine();
                string ssize = rd.ReadLine();
                pBuffer[i] = name;
                pBuffer[i+1] = md5;
                pBuffer[i+2] = ssize;

                MyFileInfo info = new MyFileInfo(name, md5, int.Parse(ssize));
                if (!serverFileDict.ContainsKey(name))
                {
                    serverFileInfoList.Add(info);
                    serverFileDict.Add(name, info);
                }

            }
            rd.Close();
            rd = null;
            sr.Close();
            sr = null;


            if (!file.Equals(string.Empty))
            {
                serverFileLists.Add(file, pBuffer);
            }
        }
    }

    void ReadLocalFilelist(List<string> needUpdateList)
    {
        foreach (string num in needUpdateList)
        {
            ReadSingleFile(Resource.S_DIR + "client/fl_" + num + ".dat", num);
        }
    }

    /// <summary>
    /// Reads a local list in the same layout, following triples to the end of the file rather than
    /// trusting the count line. Only a missing fl_0.dat triggers a full update; other missing lists
    /// are skipped.
    /// </summary>
    void ReadSingleFile(string localfile, string fileIndex)
    {
        if (File.Exists(localfile))
        {
            string[] tbuffers = File.ReadAllLines(localfile);

            int fileHeadLength = 2;
            int fileNumbers = int.Parse(tbuffers[0]);
            for (int i = fileHeadLength; i < tbuffers.Length; i += 3)
            {
                string name = tbuffers[i];
                string md5 = tbuffers[i + 1];
                int size = int.Parse(tbuffers[i + 2]);
                MyFileInfo info = new MyFileInfo(name, md5, size);
                if (!localFileDict.ContainsKey(name))
                {

                    localFileInfoList.Add(info);
                    localFileDict.Add(name, info);
                }
            }
        }
        else if(fileIndex == "0")
        {
            isResourceFullUpdate = true;
        }
    }

    /// <summary>
    /// 检测本地资源文件，是否丢失散列文件
    /// </summary>
    void CheckLocalFileLost()
    {
        //检测本地资源文件 
        GetAllDir(Resource.S_DIR);
       
        isLocalFileLost = false;
        isLocalFileLostPart = false;
        
        //获取本地版本信息列表
        List<string> localFileListNums = GetLocalFileListNums();
        // List 0 is always included, so a missing fl_0.dat still forces a full update here.
        if(!localFileListNums.Contains("0")){
            localFileListNums.Add("0");
        }
        // Cleared because CheckVer may already have read some local lists into them.
        localFileInfoList.Clear();
        localFileDict.Clear();
        ReadLocalFilelist(localFileListNums);

        // With fl_0.dat missing, the whole zip set is queued instead of individual files.
        if (isResourceFullUpdate)
        {
            List<string> needUpdateList = new List<string>();
            needUpdateList.Add("0");
            ReadRemoteFilelist(needUpdateList);
            isLocalFileLost = true;
            return;
        }
        
        for (int i = 0, count = allDirsList.Count; i < count; i++ )
        {
            string[] files = Directory.GetFiles(allDirsList[i]);
            for (int j = 0, length = files.Length; j < length; j++ )
            {
                // Turns an absolute path into the list key form. Example: S_DIR + "ef\cm\a.png"
                // becomes "ef/cm/a.png". Only subdirectories are scanned, so files directly in
                // S_DIR are never found.
                string key = files[j].Replace(Resource.S_DIR, string.Empty);
                key = key.Replace("\\", "/");
                if (!allFilesDict.ContainsKey(key))
                {
                    allFilesDict.Add(key, key);
                }
            }
        }
        List<int> needIndex = new List<int>();

        for (int i = 0; i < localFileInfoList.Count; i++)
        {
            
            // Every listed file not found on disk adds its size and one file to the totals, and is
            // marked for re-download.
            if (!allFilesDict.ContainsKey(localFileInfoList[i].name))
            {
                sendMaxSize += localFileInfoList[i].size;
                maxFileNumber++;
                needIndex.Add(i);
            }
        }

        allDirsList.Clear();
        allDirsList = null;
        allFilesDict.Clear();
        allFilesDict = null;

        if (needIndex.Count < 1)
        {
            needIndex.Clear();
            needIndex = null;
            return;
        }

        //资源不完整则替换部分资源
        isLocalFileLostPart = true;

        foreach (int i in needIndex)
        {
            string name = localFileInfoList[i].name;
            string md5 = localFileInfoList[i].md5;
            int size = localFileInfoList[i].size;
            // Queues missing files with their local md5 unless they are already queued. They are
            // appended after the list built by BuildUpdateFileListInfo.
            if (!serverFileDict.ContainsKey(name))
            {
                serverFileInfoList.Add(new MyFileInfo(name, md5, size));
                serverFileDict.Add(name, new MyFileInfo(name, md5, size));
            }
        }

        needIndex.Clear();
        needIndex = null;     

        updateType = UpdateUtil.TYPE_RESOURCE;
    }

    /// <summary>
    /// Recursively collects every subdirectory below dir. The Contains check keeps each path once.
    /// </summary>
    void GetAllDir(string dir)
    {
        string[] subs = Directory.GetDirectories(dir);
        if (subs != null)
        {
            for (int i = 0, len = subs.Length; i < len; i++)
            {
                if (!allDirsList.Contains(subs[i]))
                {
                    allDirsList.Add(subs[i]);
                    GetAllDir(subs[i]);
                }
            }
        }
    }


    /// <summary>
    /// A full update only records a build time. Otherwise each remote list fetched in this run
    /// overwrites its fl_N.dat, so the next check compares against the new md5 values.
    /// </summary>
    void SaveFileInfoList()
    {
        if (isResourceFullUpdate)
        {
            Control.installManager.SaveBuildTime();
            return;
        }

        if (isUpdateClient || isResourceFullUpdate)
        {
            return;
        }

        if (serverFileLists == null || serverFileLists.Count <= 0)
        {
            return;
        }

        foreach (KeyValuePair<string, string[]> kvp in serverFileLists)
        {
            List<string> filedata = new List<string>();
            for (int i = 0; i < kvp.Value.Length; i++)
            {
                filedata.Add(kvp.Value[i]);
            }

            string writeFile = Resource.S_DIR + "client/fl_" + kvp.Key + ".dat";
            if (File.Exists(writeFile))
            {
                File.Delete(writeFile);
            }

            File.WriteAllLines(writeFile, filedata.ToArray());

            filedata.Clear();
            filedata = null;
        }
    }

    /// <summary>
    /// Returns the response stream or null. Spaces become %20, and a positive start adds a Range
    /// header from that byte to the end. A failed request, including any HTTP error status that
    /// GetResponse throws for, sets STATUS_CODE_NETWORK_ERROR and STATUS_COMPLETE.
    /// </summary>
    Stream RequestFile(string filename, int start, int end)
    {
        Stream sr = null;

        string address = DOWNLOAD_URL + filename;
        try
        {
            address = address.Replace(" ", "%20");
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(address);
            req.Method = "GET";
            if (start > 0)
            {
                req.AddRange(start);
            }
            HttpWebResponse reqst = (HttpWebResponse)req.GetResponse();
            sr = reqst.GetResponseStream();
        }
        catch (Exception)
        {
            statusCode = UpdateUtil.STATUS_CODE_NETWORK_ERROR;
            status = UpdateUtil.STATUS_COMPLETE;
            if (sr != null)
            {
                sr.Close();
                sr = null;
            }
        }

        return sr;
    }

    /// <summary>
    /// Starts the download once the player agrees. Without WiFi, and unless skip is set, it shows a
    /// confirmation question instead. A client update on iOS skips downloading and calls
    /// InstallClient directly.
    /// </summary>
    public void DoUpdate(bool isclient, bool skip = false)
    {
        if (!skip && !DeviceInterface.GetWifiConnect())
        {
            QuestionGUI question = new QuestionGUI(S._("检测到设备当前没有WIFI连接，推荐使用WIFI下载，是否继续更新？"), new UseWifiDownloadQuestion(isclient), false, -1f, true);
            Control.guiManager.OpenGUI(question);
            return;
        }

        if (!isclient)
        {
            SetStatus(UpdateUtil.STATUS_REQ_FILE);
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                InstallClient();
            }
            else
            {
                SetStatus(UpdateUtil.STATUS_REQ_FILE);
            }
        }
    }
}
