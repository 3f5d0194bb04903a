/*
 * Unpacks resources bundled inside the app into the local resource directory, one step per frame,
 * and then records what was installed. Install reads the allres_N index assets into a flat file
 * list and a snapshot of files already on disk, then sets the status that Update dispatches on.
 * From there the packed blob is loaded once, and each listed file is cut out of it, written to
 * disk and the index advanced until the list is done. The blob offset is the running total of
 * bytes written, so index entries must follow the blob's byte order. Finish then removes
 * leftovers, writes the fl_N lists and the build stamp that makes later Install calls return
 * false.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class InstallManager : MonoBehaviour
{
    int STATUS_READZIP = 1;
    int STATUS_WAITING = 2;
    int STATUS_READ = 3;
    /// <summary>
    /// Left at its default of 0, which no branch in Update handles, so both Start and a write
    /// failure leave the state machine idle here.
    /// </summary>
    int STATUS_INIT;
    int STATUS_WRITE = 4;
    int STATUS_NEXT = 5;
    /// <summary>
    /// Public so other code can compare GetStatus against the finished state.
    /// </summary>
    public static int STATUS_FINISH = 6;

    int status;

    // 文件信息
    List<MyFileInfo> fileInfo = new List<MyFileInfo>();
    /// <summary>
    /// Keyed by the N of each allres_N asset; Finish uses these keys to copy the matching fl_N
    /// list.
    /// </summary>
    Dictionary<int, string[]> allFileLists = new Dictionary<int, string[]>();

    int currentFileIndex;
    /// <summary>
    /// Bytes written so far; it doubles as the read offset into zipFileData for the next file.
    /// </summary>
    int currentInstallSize;
    /// <summary>
    /// Sum of the size headers of all index assets, used as the denominator of the progress bar.
    /// </summary>
    int maxInstallSize;
    int lengthStr;
    /// <summary>
    /// 总文件的长度
    /// </summary>
    int sizeStr;
    List<string> allDirsList = new List<string>();
    /// <summary>
    /// Relative paths of files found before install, with key and value the same string; whatever
    /// is still listed when Finish runs gets deleted.
    /// </summary>
    Dictionary<string, string> oldFileDic = new Dictionary<string, string>();
    // zip总数据
    byte[] zipFileData;
    // 单个文件数据
    byte[] fileData;
    TextAsset asset;

    Control control;
    public void SetControl(Control control)
    {
        this.control = control;
        return;
    }

    /// <summary>
    /// 开始安装
    /// </summary>
    void Start()
    {
        status = STATUS_INIT;
    }

    void Update()
    {

        // Each frame advances at most one step, so reading and writing one file takes two frames.
        if (Control.gameStatus != Control.STATUS_INSTALL)
            return;

        if (status == STATUS_READZIP)
        {
            HandlerReadZipFile();
        }
        else if (status == STATUS_READ)
        {
            HandlerReadFile();
        }
        else if (status == STATUS_WRITE)
        {
            HandlerWriteFile();
        }
        else if (status == STATUS_NEXT)
        {
            HandlerNextFile();
        }
        else if (status == STATUS_FINISH)
        {
            // Called on every frame while the status stays finished and the game is still in the
            // install phase.
            control.CheckUpdate();
        }
        return;
    }

    void OnGUI()
    {
        if (Control.gameStatus == Control.STATUS_INSTALL)
        {
            GUI.matrix = GUIManager.gui_matrix;

            if (status == STATUS_READZIP || status == STATUS_WAITING)
            {
                MyGUI.Label(Control.rectTips, S._("正在解压资源，不会产生网络流量，请稍候..."), CommonText.str24middleStyles[0], 1);
            }
            else
            {
                MyGUI.Label(Control.rectTips, string.Format(S._("正在解压资源，不会产生网络流量. 安装：{0}M / {1}M"),
                    GetCurrentInstallSizeString(),
                    GetMaxInstallSizeString()), CommonText.str24middleStyles[0], 1);

                // Both getters return double, so the ratio is not truncated: 5242880 of 10485760
                // bytes gives 50.
                float percent = (float)(GetCurrentInstallSize() / GetMaxInstallSize() * 100);
                Graphics.DrawProcessingBar(Control.rectBG, Control.rectBar, Control.rectSpirit, percent, 100.0f);
                MyGUI.Label(Control.rectLoadPercent, (int)percent + "%", CommonText.str20middleStyles[0], 1);
            }
        }
        return;
    }

    /// <summary>
    /// 解压
    /// </summary>
    public bool Install()
    {
        // A build stamp equal to Config.buildTime means this build is already unpacked; false
        // tells the caller nothing was started.
        if (IsInstalled())
            return false;

        bool ok = true;
        int index = 0;
        // Loads allres_0, allres_1 and so on up to the first missing index, so the numbering must
        // have no gaps.
        while (ok)
        {
            string fileName = "AllRes/allres_" + index;
            TextAsset f = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
            if (f == null)
            {
                ok = false;
                continue;
            }
            // Layout is file count, total byte size, then a name, path and size triple per file.
            // With a trailing newline, nine parts give 8 slots and triples at 2 and 5.
            string[] cont = f.text.Split('\n');
            string[] infos = new string[cont.Length - 1];
            string countString = cont[0].Trim();
            lengthStr += int.Parse(countString);
            string sizeString = cont[1].Trim();
            sizeStr += int.Parse(sizeString);

            maxInstallSize = sizeStr;

            infos[0] = countString;
            infos[1] = sizeString;
            for (int i = 2; i < cont.Length - 1; i += 3)
            {
                string filename = cont[i].Trim();
                string path = cont[i + 1].Trim();
                string size = cont[i + 2].Trim();
                infos[i] = filename;
                infos[i + 1] = path;
                infos[i + 2] = size;

                // The size tells HandlerReadFile how many bytes to take from the blob.
                fileInfo.Add(new MyFileInfo(filename, path, int.Parse(size)));
            }

            // free
            cont = null;
            Resources.UnloadAsset(f);
            f = null;

            allFileLists.Add(index, infos);

            index++;
        }

        currentFileIndex = 0;
        currentInstallSize = 0;

        // The snapshot is taken before any write, so newly written files never enter it.
        ReadAllLocalFiles();

        status = STATUS_READZIP;
        return true;
    }

    void ReadAllLocalFiles()
    {
        // GetAllDir collects only subdirectories, so files lying directly in the resource
        // directory are not recorded and Finish never deletes them.
        GetAllDir(Resource.S_DIR);
        for (int i = 0; i < allDirsList.Count; i++)
        {
            string[] paths = Directory.GetFiles(allDirsList[i]);
            for (int j = 0; j < paths.Length; j++)
            {
                // Strips the directory prefix and normalises separators so keys are relative paths
                // with forward slashes.
                string path = paths[j].Replace(Resource.S_DIR, string.Empty);
                path = path.Replace("\\", "/");
                oldFileDic.Add(path, path);
            }
        }
    }

    /// <summary>
    /// Depth-first walk that appends every nested directory to allDirsList; the starting directory
    /// itself is not added.
    /// </summary>
    void GetAllDir(string dir)
    {
        string[] paths = Directory.GetDirectories(dir);
        if (paths != null)
        {
            for (int i = 0; i < paths.Length; i++)
            {
                allDirsList.Add(paths[i]);
                GetAllDir(paths[i]);
            }
        }
    }

    /// <summary>
    /// Switches to waiting at once so later frames do not start the coroutine again; LoadZipFile
    /// itself sets the read status.
    /// </summary>
    void HandlerReadZipFile()
    {
        StartCoroutine(LoadZipFile());
        status = STATUS_WAITING;
    }

    IEnumerator LoadZipFile()
    {
        string fileName = "AllRes/AllRes";
        asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
        // The whole blob stays in memory until Finish clears it, while the asset is unloaded as
        // soon as its bytes are taken.
        zipFileData = asset.bytes;
        Resources.UnloadAsset(asset);
        asset = null;
        // Resumes on a later frame, so the read step starts no earlier than the frame after the
        // blob is loaded.
        yield return null;
        status = STATUS_READ;
    }

    void HandlerReadFile2()
    {
        string fileName = "AllRes/";
        fileName += fileInfo[currentFileIndex].name;
        asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
        fileData = asset.bytes;
        fileName = null;
        status = STATUS_WRITE;
    }

    void HandlerReadFile()
    {
        // The slice starts at currentInstallSize: with sizes 100 and 50, file 0 takes bytes 0-99
        // and file 1 bytes 100-149. A blob shorter than that sum makes Array.Copy throw.
        fileData = new byte[fileInfo[currentFileIndex].size];
        Array.Copy(zipFileData, currentInstallSize, fileData, 0, fileData.Length);
        status = STATUS_WRITE;
    }

    void HandlerWriteFile()
    {
        string fileName = Resource.S_DIR + fileInfo[currentFileIndex].name;
        try
        {

            // Deleting first matters because OpenWrite does not truncate a longer existing file;
            // the name is also dropped from oldFileDic so Finish keeps the file.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
                oldFileDic.Remove(fileInfo[currentFileIndex].name);
            }

            FileStream s1 = File.OpenWrite(fileName);
            s1.Write(fileData, 0, fileData.Length);
            s1.Flush();
            s1.Close();
            // Advanced only after a successful write, keeping the offset aligned with the next
            // file.
            currentInstallSize += fileData.Length;

            fileData = null;
            status = STATUS_NEXT;
        }
        catch (System.Exception)
        {
            // Any exception in the write stops the state machine and shows a dialog whose handler
            // quits the game.
            status = STATUS_INIT;
            InstallUpdateErrorQuestion quest = new InstallUpdateErrorQuestion(0);
            ShowInfoGUI info = new ShowInfoGUI(S._("安装失败！手机容量不足或者储存卡错误！"));
            info.SetGUIEvent(quest);
            Control.guiManager.OpenGUI(info);
        }
        return;
    }

    void HandlerNextFile()
    {
        currentFileIndex++;
        // Finish runs once, before the status becomes finished.
        if (currentFileIndex >= fileInfo.Count)
        {
            Finish();
            status = STATUS_FINISH;
        }
        else
        {
            status = STATUS_READ;
        }
        return;
    }

    public int GetStatus()
    {
        return status;
    }

    public String GetCurrentInstallSizeString()
    {
        // Bytes to megabytes with two decimals, for example 5242880 gives "5.00".
        return (currentInstallSize / 1048576.0f).ToString("f2");
    }

    public double GetCurrentInstallSize()
    {
        return currentInstallSize;
    }

    public String GetMaxInstallSizeString()
    {
        return (maxInstallSize / 1048576.0f).ToString("f2");
    }

    public double GetMaxInstallSize()
    {
        return maxInstallSize;
    }

    bool IsInstalled()
    {
        return CheckBuildTime();
    }

    void Finish()
    {
        // Removes files recorded before install that were not overwritten by it.
        foreach (var item in oldFileDic)
        {
            string filev = Resource.S_DIR + item.Key;
            if (File.Exists(filev))
                File.Delete(filev);
        }

        AssetManager.Instance.ClearFailedAssetList();

        // -------存储文件目录------------
        Control.InitAssetDir();
        // ------------------------------

        Resource.LoadAllResourcesNameFromDat();

        if (allFileLists == null || allFileLists.Count <= 0)
            return;

        foreach (var item in allFileLists)
        {
            // Each fl_N asset is written line for line to client/fl_N.dat, replacing any existing
            // copy.
            List<string> list = new List<string>(((TextAsset)Resources.Load("AllRes/fl_" + item.Key, typeof(TextAsset))).text.Split('\n'));
            string filePath = Resource.S_DIR + "client/fl_" + item.Key + ".dat";
            if (System.IO.File.Exists(filePath))
                System.IO.File.Delete(filePath);
            System.IO.File.WriteAllLines(filePath, list.ToArray());
            list.Clear();
            list = null;
        }

        // Written after the lists, so if Finish stops earlier there is no matching stamp and the
        // next Install runs again.
        SaveBuildTime();

        Control.updateManager.SaveResourceVer(Config.resourceVer);


        // Drops the large buffers and lists once install is complete.
        fileInfo = null;
        fileData = null;
        allDirsList = null;
        oldFileDic = null;
        zipFileData = null;
    }

    public void SaveBuildTime()
    {
        string file = Resource.S_DIR + "client/build.dat";
        if (File.Exists(file))
            File.Delete(file);

        string[] ss = new string[1];
        ss[0] = Config.buildTime;
        File.WriteAllLines(file, ss);
    }

    /// <summary>
    /// True only when build.dat exists and its first line, trimmed, equals Config.buildTime; an
    /// empty file reads null and gives false.
    /// </summary>
    bool CheckBuildTime()
    {
        string file = Resource.S_DIR + "client/build.dat";
        if (!File.Exists(file))
        {
            return false;
        }
        StreamReader rd = new StreamReader(file);
        if (rd != null)
        {
            string str = rd.ReadLine();
            rd.Close();
            rd = null;
            return str != null && str.Trim().Equals(Config.buildTime);
        }
        return false;
    }
}

public class InstallUpdateErrorQuestion:IGUIEvent
{
    int error;

    public InstallUpdateErrorQuestion(int error)
    {
        this.error = error;
    }

    /// <summary>
    /// OK and Cancel both close the dialog and quit the game.
    /// </summary>
    void Do()
    {
        Control.guiManager.CloseGUI();

        // 安装错误
        Control.QuitGame();
        return;
    }

    public void ProcessOK()
    {
        Do();
        return;
    }

    public void ProcessCancel()
    {
        Do();
        return;
    }
}

public class UpdateClientResourceQuestion : IGUIEvent
{

    bool isClient;

    public UpdateClientResourceQuestion(bool isclient)
    {
        this.isClient = isclient;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();

        // Client prompts with the tips type quit, and with the URL type they open the remote URL
        // and quit. The enableAnySDK branch is reached only when neither of those matched, and
        // then downloads like every other prompt, which goes to DoUpdate.
        if (UpdateManager.clientUpdateType == UpdateUtil.UPDATE_TIPS && isClient)
        {
            Control.QuitGame();
        }
        else if (UpdateManager.clientUpdateType == UpdateUtil.UPDATE_URL && isClient)
        {
            DeviceInterface.CallURL(UpdateManager.REMOTE_CLIENT_URL);
            Control.QuitGame();
        }
        else if (Config.enableAnySDK && isClient)
        {
            if (UpdateManager.clientUpdateType == UpdateUtil.UPDATE_TIPS)
            {
                Control.QuitGame();
            }
            else if (UpdateManager.clientUpdateType == UpdateUtil.UPDATE_URL)
            {
                DeviceInterface.CallURL(UpdateManager.clientUpdateURL);
            }
            else
            {
                Control.updateManager.DoUpdate(isClient);
            }
        }
        else
        {
            Control.updateManager.DoUpdate(isClient);
        }
        return;
    }

    /// <summary>
    /// Cancel returns without closing the dialog.
    /// </summary>
    public void ProcessCancel()
    {
        return;
    }
}
