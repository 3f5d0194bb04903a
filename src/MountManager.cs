/*
 * Keeps the client's list of mounts and the player's mount speed, and turns server replies about
 * mounts into updates of that list, its icons and models, and the mount GUI. Each Handle method
 * has two sides: with isReq true it sends a request, and with a reply message it reads fields in a
 * fixed wire order and applies the result code. HandleInitMountInfo fills allMount and sets the
 * static hadGetInfo flag, and later handlers and ModifyAllPropCount check that flag before
 * touching the list. Icons and models are loaded and freed in matching pairs keyed by the same
 * name strings. Remaining-time fields are counted down either by RecordMountSurTime then
 * ComputeMountSurTime, or per frame by UpdateMountSurTime.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ComponentEngine;

public class MountManager
{
    /// <summary>
    /// Raw speed as an integer; it is set only through the Speed property so that the two display
    /// strings below stay in step with it.
    /// </summary>
    private int iSpeed;

    /// <summary>
    /// Display text of the mount speed alone, written by the Speed setter.
    /// </summary>
    public string strSpeed;
    /// <summary>
    /// Display text of mount speed plus the player's fMoveSpeed, also written by the Speed setter;
    /// it is not refreshed when fMoveSpeed changes on its own.
    /// </summary>
    public string strFinalSpeed;

    /// <summary>
    /// Every mount the client knows of. HandleInitMountInfo replaces it with a new list, and
    /// HandleUseCard appends to it or edits entries in place.
    /// </summary>
    public List<Mount> allMount;

    /// <summary>
    /// Static, so it is shared by all instances; it is set true once a full mount list has arrived
    /// and cleared by FreeData. HandleUseCard and ModifyAllPropCount do nothing with the list while
    /// it is false.
    /// </summary>
    public static bool hadGetInfo = false;

    public MountManager()
    {
        allMount = new List<Mount>();
    }

    public int Speed
    {
        get { return iSpeed; }
        // Both strings scale by 0.001 and show three decimals: with value 1500 and fMoveSpeed
        // 3000, strSpeed is "1.500" and strFinalSpeed is "4.500". PlayerManager.player must
        // already exist when this runs.
        set
        {
            iSpeed = value;
            strSpeed = (iSpeed * 0.001f).ToString("F3");
            strFinalSpeed = ((iSpeed + PlayerManager.player.fMoveSpeed) * 0.001f).ToString("F3");
        }
    }

    /// <summary>
    /// Going through the Speed property instead of the field also resets both display strings.
    /// </summary>
    public void FreeData()
    {
        hadGetInfo = false;
        allMount.Clear();
        Speed = 0;
    }

    /// <summary>
    /// Stamps every mount with the current match time; ComputeMountSurTime later subtracts the time
    /// passed since this stamp.
    /// </summary>
    public void RecordMountSurTime()
    {
        if (allMount != null)
        {
            foreach (Mount mount in allMount)
            {
                mount.recordTime = Utils.GetMatchTime();
            }
        }
    }

    /// <summary>
    /// Subtracts the match time passed since recordTime from each mount's remaining time.
    /// recordTime is not updated here, so running this twice without RecordMountSurTime in between
    /// subtracts the same span twice.
    /// </summary>
    public void ComputeMountSurTime()
    {
        if (allMount != null)
        {
            foreach (Mount mount in allMount)
            {
                // Remaining times of -1 and 0 are never changed by this method.
                if (mount.fSurTime != -1 && mount.fSurTime != 0)
                {
                    // Match time is treated as 1000 times finer than fSurTime. Example: recordTime
                    // 10000, now 25000 and fSurTime 60 give 60 - 15 = 45; a result at or below
                    // zero is clamped to 0.
                    mount.fSurTime -= (Utils.GetMatchTime() - mount.recordTime) / 1000;
                    if (mount.fSurTime <= 0)
                    {
                        mount.fSurTime = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-frame countdown that subtracts Unity's Time.deltaTime in seconds; only mounts with a
    /// positive remaining time that is not -1 are changed.
    /// </summary>
    public void UpdateMountSurTime()
    {
        if (allMount != null)
        {
            foreach (Mount mount in allMount)
            {
                if (mount.fSurTime != -1 && mount.fSurTime > 0)
                {
                    mount.fSurTime -= Time.deltaTime;
                    if (mount.fSurTime <= 0)
                    {
                        mount.fSurTime = 0;
                    }
                }
            }
        }
    }

    public void CalculateFighting()
    {
    }

    /// <summary>
    /// Sums the evolution requirements that are already met over every form of every mount and
    /// shows the total as the notification number on the zuoqi button.
    /// </summary>
    public void ModifyAllPropCount()
    {
        int iNum = 0;
        // Until a full list has arrived the total stays 0, so the button count is cleared and not
        // left stale.
        if (hadGetInfo && allMount != null)
        {
            foreach (Mount mount in allMount)
            {
                iNum += ModifyMountPropCount(mount);
            }
        }
        // This runs even when allMount is null, with a count of 0.
        Control.fightGUI.SetNotifyNum(BtnFunc.zuoqi, 0, iNum);
    }

    /// <summary>
    /// Returns how many requirement entries of one mount are met, and as a side effect stores the
    /// current package count in each entry's HadCount for the GUI. Example: a form needing 3 of one
    /// item with 5 owned and 2 of another with 1 owned adds 1.
    /// </summary>
    private int ModifyMountPropCount(Mount mount)
    {
        if (mount == null || mount.visualize == null)
        {
            return 0;
        }

        int iNum = 0;
        foreach (MountVisualize visual in mount.visualize)
        {
            if (visual == null)
            {
                continue;
            }
            if (visual.evolutionNeed != null)
            {
                for (int i = 0; i < visual.evolutionNeed.Length; i++)
                {
                    // The count is read again from the package manager on every call, so the
                    // result follows the current inventory.
                    visual.evolutionNeed[i].HadCount = Control.packageManager.GetPropsMoneyCountByID(visual.evolutionNeed[i].iProp, (byte)1);
                    if (visual.evolutionNeed[i].HadCount >= visual.evolutionNeed[i].iNeedCount)
                    {
                        iNum ++;
                    }
                }
            }
        }
        return iNum;
    }

    /// <summary>
    /// Loads the mount icon, each form's icon and skin texture, and then the icons of the evolution
    /// requirements. FreeIcons releases them by the same name strings, so both methods need to run
    /// over the same list.
    /// </summary>
    public void LoadIcons()
    {
        if (allMount != null && allMount.Count > 0)
        {
            foreach (Mount mount in allMount)
            {
                // Mounts with an empty icon name get no tex, and FreeIcons skips them because it
                // checks tex.
                if (mount.strIcon != null && mount.strIcon != string.Empty)
                {
                    mount.tex = Resource.GetIcon(mount.strIcon, 60, 60, false, false);
                }
                if (mount.visualize != null)
                {
                    for (int i = 0; i < mount.visualize.Length; i++)
                    {
                        if (mount.visualize[i] == null)
                        {
                            continue;
                        }
                        // Form icons are requested at 1 by 1 here, while every other icon uses 60
                        // by 60.
                        mount.visualize[i].icon = Resource.GetIcon(mount.visualize[i].strIcon, 1, 1, false, false);
                        if (mount.visualize[i].strSkinTex != null && mount.visualize[i].strSkinTex != string.Empty)
                        {
                            mount.visualize[i].skinTex = Resource.GetIcon(mount.visualize[i].strSkinTex, 60, 60, false, false);
                        }
                    }
                }
                // LoadMountVisualIcon does not skip null entries in visualize, unlike the loop
                // above.
                LoadMountVisualIcon(mount);
            }
        }
    }

    /// <summary>
    /// 加载坐骑外观说明的Icon
    /// </summary>
    /// <param name="mount"></param>
    private void LoadMountVisualIcon(Mount mount)
    {
        if (mount == null || mount.visualize == null)
        {
            return;
        }

        foreach (MountVisualize visual in mount.visualize)
        {
            if (visual.evolutionNeed != null)
            {
                for (int i = 0; i < visual.evolutionNeed.Length; i++)
                {
                    visual.evolutionNeed[i].icon = Resource.GetIcon(visual.evolutionNeed[i].strIcon, 60, 60, false, false);
                }
            }
        }
    }

    /// <summary>
    /// Releases what LoadIcons loaded. Mount and requirement icons are freed only when their
    /// texture reference is set, and those references are then set to null.
    /// </summary>
    public void FreeIcons()
    {
        if (allMount != null && allMount.Count > 0)
        {
            foreach (Mount mount in allMount)
            {
                if (mount.tex != null)
                {
                    Resource.FreeIcon(mount.strIcon);
                    mount.tex = null;
                }
                if (mount.visualize != null)
                {
                    for (int i = 0; i < mount.visualize.Length; i++)
                    {
                        if (mount.visualize[i] == null)
                        {
                            continue;
                        }
                        // Form icons are released by name for every non-null form, whether or not
                        // its icon field is set, and the field is left as it is.
                        Resource.FreeIcon(mount.visualize[i].strIcon);
                        if (mount.visualize[i].skinTex != null)
                        {
                            Resource.FreeIcon(mount.visualize[i].strSkinTex);
                        }
                    }
                }
                // Requirement icons are freed after the mount's own icons, in the same order
                // LoadIcons loaded them.
                FreeMountVisualIcon(mount);
            }
        }
    }

    private void FreeMountVisualIcon(Mount mount)
    {
        if (mount == null || mount.visualize == null)
        {
            return;
        }

        foreach (MountVisualize visual in mount.visualize)
        {
            if (visual == null)
            {
                continue;
            }
            if (visual.evolutionNeed != null)
            {
                for (int i = 0; i < visual.evolutionNeed.Length; i++)
                {
                    if (visual.evolutionNeed[i].icon != null)
                    {
                        Resource.FreeIcon(visual.evolutionNeed[i].strIcon);
                        visual.evolutionNeed[i].icon = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Queues one model load request per non-null mount; the asset manager does the loading, and
    /// the model itself is not created here.
    /// </summary>
    public void LoadModels()
    {
        if (allMount == null || allMount.Count < 1)
        {
            return;
        }
        foreach (Mount mount in allMount)
        {
            if (mount == null)
            {
                continue;
            }
            ModelViewSync modelView = new ModelViewSync();
            // SetModelShow and its extra visual requests use the same GUI value, 1051.
            modelView.iInGUI = 1051;
            modelView.iModelId = mount.iRealId;
            modelView.strModelName = mount.strModel;
            modelView.strName = mount.strName;
            modelView.fSize = mount.fScale;
            modelView.skinColor = mount.skinColor;
            // Each request carries the mount's iRealId as the model id; SetModelShow finds the
            // mount by that same id.
            Control.assetManager.SetActorBornAsset(modelView);

        }
    }

    /// <summary>
    /// Destroys every form's preview model at once with DestroyImmediate and clears the form's
    /// extra model slots.
    /// </summary>
    public void FreeModels()
    {
        if (allMount == null || allMount.Count < 1)
        {
            return;
        }
        foreach (Mount mount in allMount)
        {
            if (mount.visualize != null)
            {
                for (int i = 0; i < mount.visualize.Length; i++)
                {
                    if (mount.visualize[i].modelShow != null)
                    {
                        UnityEngine.Object.DestroyImmediate(mount.visualize[i].modelShow);
                        mount.visualize[i].modelShow = null;
                        // The slots are only nulled here, not destroyed; they are cleared only for
                        // forms whose preview model existed.
                        for (int j = 0; j < mount.visualize[i].extraVisalModel.Length; j++)
                        {
                            mount.visualize[i].extraVisalModel[j] = null;
                        }
                    }
                }
            }
        }
    }


    #region Public方法

    /// <summary>
    /// 获取当前选中坐骑下标
    /// </summary>
    /// <returns></returns>
    public int GetCurrSelectedIndex(int guid)
    {
        // With guid at or below zero this picks the first mount being ridden, otherwise the mount
        // whose iRealId equals guid. If nothing matches it falls back to 0, and it returns -1 only
        // for a null or empty list; for example, with three mounts where only the second is ridden
        // and guid 0, it returns 1.
        int index = -1;
        if (guid <= 0)
        {
            if (allMount != null && allMount.Count > 0)
            {
                index = 0;
                for (int i = 0; i < allMount.Count; i++)
                {
                    if (allMount[i].isBattle)
                    {
                        index = i;
                        break;
                    }
                }
            }
        }
        else
        {
            // This branch skips null entries, while the ride-state branch above reads isBattle
            // without a null check.
            if (allMount != null && allMount.Count > 0)
            {
                index = 0;
                for (int i = 0; i < allMount.Count; i++)
                {
                    if (allMount[i] != null && allMount[i].iRealId == guid)
                    {
                        index = i;
                        break;
                    }
                }
            }
        }
        return index;
    }

    /// <summary>
    /// 根据下标获取坐骑
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Mount GetMount(int index)
    {
        // Out-of-range indexes, negative or at least Count, give null and not an exception.
        if (index < 0)
        {
            return null;
        }

        if (allMount == null || allMount.Count <= index)
        {
            return null;
        }

        return allMount[index];
    }

    /// <summary>
    /// 重置坐骑等级，骑乘状态数据
    /// </summary>
    public void ResetRideInfo(int guid, int level, byte type)
    {
        // Makes the mount matching guid the only possible ridden mount: every other mount is set
        // not ridden, and the matching one is ridden only when type is 1. Its form level is
        // updated whether it is mounted or dismounted.
        if (allMount != null)
        {
            foreach (Mount mount in allMount)
            {
                if (mount.iRealId == guid)
                {
                    mount.isBattle = type == 1;
                    mount.iCurrVisualizeLevel = level;
                }
                else
                {
                    mount.isBattle = false;
                }
            }
        }
    }

    /// <summary>
    /// 设置坐骑模型预览
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="model"></param>
    public void SetModelShow(int guid, GameObject model)
    {
        // Receives a loaded template model for the mount with the given iRealId, clones it once
        // per form, dresses each clone for its form, and then destroys the template.
        if (allMount == null || allMount.Count < 1)
        {
            return;
        }
        // Counts only the non-null mounts passed before the match, so it equals the list position
        // only when no null entry comes earlier.
        int index = 0;
        foreach (Mount mount in allMount)
        {
            if (mount == null)
            {
                continue;
            }
            if (mount.iRealId == guid)
            {
                // The rotation is set on the template before cloning, so every clone starts at the
                // same 315 degree yaw.
                model.transform.eulerAngles = new Vector3(0, 315, 0);
                if (mount.visualize != null)
                {
                    for (int i = 0; i < mount.visualize.Length; i++)
                    {
                        // Each form gets its own clone, so a later skin swap or part hide on one
                        // form does not show on another.
                        mount.visualize[i].modelShow = GameObject.Instantiate(model) as GameObject;
                        Utils.PlayAniamtion(mount.visualize[i].modelShow, "daiji1", WrapMode.Loop);
                        SetModelVisualize(mount.visualize[i].modelShow.transform, mount.visualize[i].skinTex, mount.visualize[i].hideVisuals);
                        if (mount.visualize[i].extraVisualName != null)
                        {
                            for (int j = 0; j < mount.visualize[i].extraVisualName.Length; j++)
                            {
                                // Each extra visual name is paired with the bone name at the same
                                // position; the loaded part comes back through SetExtraVisual with
                                // this iRealId and level.
                                MountVisualSync visual = new MountVisualSync(mount.visualize[i].extraVisualName[j]);
                                visual.strBlindBones = mount.visualize[i].extraVisualBones[j];
                                visual.iGUI = 1051;
                                visual.iReal = mount.iRealId;
                                visual.iVisualize = mount.visualize[i].iLevel;
                                visual.mount = mount.visualize[i].modelShow;
                                Control.assetManager.LoadAsset(visual, null);
                            }
                        }
                    }
                }
                // The template can be destroyed right away because each form now holds its own
                // clone.
                UnityEngine.Object.DestroyImmediate(model);
                MountGUI gui = (MountGUI)Control.guiManager.FindGUI(GUIType.Mount);
                if (gui != null)
                {
                    // The GUI is told the mount's index and refreshed only when the Mount GUI is
                    // open; otherwise the clones stay stored on the forms.
                    gui.SetModel(index, mount);
                    gui.UpdateModelView();
                }
                break;
            }
            index++;
        }
    }

    /// <summary>
    /// 设置额外挂件
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="model"></param>
    public void SetExtraVisual(int guid, int visualizeLevel, string bones, GameObject model)
    {
        // A null model is ignored, so slots keep any part they already hold.
        if (model == null)
        {
            return;
        }
        foreach (Mount mount in allMount)
        {
            if (mount == null)
            {
                continue;
            }
            if (mount.iRealId == guid)
            {
                if (mount.visualize == null)
                {
                    break;
                }
                for (int i = 0; i < mount.visualize.Length; i++)
                {
                    // Only the form whose iLevel equals visualizeLevel is updated, and every one
                    // of its slots whose bone name equals bones gets this model.
                    if (mount.visualize[i].iLevel == visualizeLevel)
                    {
                        if (mount.visualize[i].extraVisualBones != null)
                        {
                            for (int j = 0; j < mount.visualize[i].extraVisualBones.Length; j++)
                            {
                                if (mount.visualize[i].extraVisualBones[j] == bones)
                                {
                                    // Any part already in the slot is destroyed first, so a
                                    // repeated load leaves one part per slot.
                                    if (mount.visualize[i].extraVisalModel[j] != null)
                                    {
                                        UnityEngine.Object.Destroy(mount.visualize[i].extraVisalModel[j]);
                                    }
                                    mount.visualize[i].extraVisalModel[j] = model;
                                }
                            }
                        }
                    }
                }
                // The preview is refreshed once for each matching mount, even when no slot
                // matched.
                MountGUI gui = (MountGUI)Control.guiManager.FindGUI(GUIType.Mount);
                if (gui != null)
                {
                    gui.UpdateModelView();
                }
            }
        }
    }

    /// <summary>
    /// 更新模型的形象
    /// </summary>
    /// <param name="model"></param>
    /// <param name="skinTex"></param>
    /// <param name="hideVisuals"></param>
    public static void SetModelVisualize(Transform model, Texture2D skinTex, List<string> hideVisuals)
    {
        // A null hideVisuals list returns before the skin is changed, so both the skin and the
        // part visibility are left as they are.
        if (model == null || hideVisuals == null)
        {
            return;
        }

        Utils.ChangeSkinTexture(model.gameObject, skinTex);

        // Passing true also returns inactive children, and Unity's GetComponentsInChildren
        // includes the root transform, so a part hidden earlier is shown again when its name
        // leaves the list.
        Transform[] visuals = model.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < visuals.Length; i++)
        {
            // Names are compared exactly, and every transform with a listed name is hidden,
            // including the root if its name is in the list.
            if (hideVisuals.Contains(visuals[i].name))
            {
                visuals[i].gameObject.SetActive(false);
            }
            else
            {
                visuals[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 设置坐骑形象时，添加额外挂件
    /// </summary>
    /// <param name="mount"></param>
    /// <param name="visualize"></param>
    public static void SetMountExtraVisual(Mount mount, MountVisualize visualize)
    {
        // Destroys and removes every extra part attached to the mount before the new form's parts
        // are considered.
        if (mount.extraVisual != null && mount.extraVisual.Count > 0)
        {
            // The keys are copied first because removing entries while enumerating the key
            // collection would invalidate the enumerator.
            List<string> keys = new List<string>();
            foreach (string key in mount.extraVisual.Keys)
            {
                keys.Add(key);
            }
            foreach (string key in keys)
            {
                if (mount.extraVisual[key] != null)
                {
                    UnityEngine.Object.Destroy(mount.extraVisual[key]);
                }
                mount.extraVisual.Remove(key);
            }
        }

        // A form without an extra model array stops here, after the old parts have been removed.
        if (visualize.extraVisalModel == null)
        {
            return;
        }

        for (int i = 0; i < visualize.extraVisalModel.Length; i++)
        {
            if (visualize.extraVisalModel[i] == null)
            {
                continue;
            }
            string strBlindBones = visualize.extraVisualBones[i];
        }
    }

    #endregion

    #region 服务器消息处理

    /// <summary>
    /// 初始化坐骑信息
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleInitMountInfo(bool isReq, Message reMsg = null)
    {
        // The request side sends the load message with no payload; the reply comes back to this
        // method with isReq false and the message.
        if (isReq)
        {
            Message msg = new Message(MsgID.LoadMountInfo_Req);
            msg.Send();
            msg = null;
            Debuger.Log("初始化坐骑数据");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            // Reads the result code first; only 0 carries mount data, so every other code reads
            // nothing more.
            int result = reMsg.GetShort();
            Debuger.Log("初始化坐骑数据 result = " + result);

            string strError = string.Empty;
            switch (result)
            {
                case 0:
                    // The list is replaced, not merged, so a successful reply drops every mount
                    // the client held before.
                    allMount = new List<Mount>();
                    int count = reMsg.GetShort();
                    Debuger.Log(" 获取所有坐骑信息-=-=-=-==  " + count);
                    for (int i = 0; i < count; i++)
                    {
                        Mount mount = new Mount();
                        mount.iRealId = reMsg.GetInt();
                        mount.iTemplateId = reMsg.GetInt();
                        mount.iOrigionId = reMsg.GetInt();
                        // A byte of 1 leaves isHad false, and any other value sets it true.
                        mount.isHad = (reMsg.GetByte() == 1) ? false : true;
                        mount.strName = reMsg.GetString();
                        mount.bQuality = reMsg.GetByte();
                        mount.strModel = reMsg.GetString();
                        mount.fPosY = reMsg.GetFloat();
                        mount.fPosZ = reMsg.GetFloat();
                        mount.fRotY = reMsg.GetFloat();
                        mount.strIcon = reMsg.GetString();
                        mount.isBattle = reMsg.GetByte() == 1;
                        mount.Speed = reMsg.GetInt();
                        // The remaining time arrives as an integer, and recordTime is stamped
                        // right after so that ComputeMountSurTime measures from the moment of
                        // arrival.
                        mount.fSurTime = reMsg.GetInt();
                        mount.MaxTime = reMsg.GetInt();
                        mount.recordTime = Utils.GetMatchTime();
                        mount.iCurrVisualizeLevel = reMsg.GetByte();

                        // The field order below must match the server exactly; each form carries
                        // its extra visual names and bones in pairs and then its evolution
                        // requirements.
                        int vNum = reMsg.GetShort();
                        if (vNum > 0)
                        {
                            mount.visualize = new MountVisualize[vNum];

                            for (int j = 0; j < vNum; j++)
                            {
                                mount.visualize[j] = new MountVisualize();
                                mount.visualize[j].iLevel = reMsg.GetByte();
                                mount.visualize[j].strName = reMsg.GetString();
                                mount.visualize[j].isHad = reMsg.GetByte() == 1;
                                mount.visualize[j].strIcon = reMsg.GetString();
                                mount.visualize[j].strSkinTex = reMsg.GetString();
                                mount.visualize[j].InitHideSkinNames(reMsg.GetString());

                                int eNum = reMsg.GetShort();
                                mount.visualize[j].extraVisualName = new string[eNum];
                                mount.visualize[j].extraVisualBones = new string[eNum];
                                // The model slots are sized to the extra visual count so
                                // SetExtraVisual can fill them by the same position.
                                mount.visualize[j].extraVisalModel = new GameObject[eNum];
                                for (int k = 0; k < eNum; k++)
                                {
                                    mount.visualize[j].extraVisualName[k] = reMsg.GetString();
                                    mount.visualize[j].extraVisualBones[k] = reMsg.GetString();
                                }

                                int pNum = reMsg.GetShort();
                                mount.visualize[j].evolutionNeed = new MountProp[pNum];
                                for (int k = 0; k < pNum; k++)
                                {
                                    mount.visualize[j].evolutionNeed[k] = new MountProp();
                                    mount.visualize[j].evolutionNeed[k].iPropType = reMsg.GetInt();
                                    mount.visualize[j].evolutionNeed[k].iProp = reMsg.GetInt();
                                    mount.visualize[j].evolutionNeed[k].strName = reMsg.GetString();
                                    mount.visualize[j].evolutionNeed[k].strIcon = reMsg.GetString();
                                    mount.visualize[j].evolutionNeed[k].iNeedCount = reMsg.GetInt();
                                }
                            }
                        }
                        // If an earlier entry in the same reply has this iRealId it is removed, so
                        // the last copy wins and moves to the end; the loop stops right after
                        // Remove, so the list is not enumerated after it changes.
                        foreach (Mount mm in allMount)
                        {
                            if (mount.iRealId == mm.iRealId)
                            {
                                allMount.Remove(mm);
                                break;
                            }
                        }
                        allMount.Add(mount);
                    }
                    // The player's overall mount speed follows all the mount records in the
                    // message.
                    Speed = reMsg.GetInt();
                    hadGetInfo = true;
                    // Icons, models and requirement counts are loaded only while the Mount GUI is
                    // open; otherwise only the data is stored.
                    MountGUI gui = (MountGUI) Control.guiManager.FindGUI(GUIType.Mount);
                    if (gui != null)
                    {
                        LoadIcons();
                        LoadModels();
                        ModifyAllPropCount();
                        gui.InitMountInfo();
                    }
                    break;
                case -1:
                    strError = S._("初始化坐骑，操作失败，错误代码:-1");
                    break;
                case -2:
                    strError = S._("初始化坐骑，服务器错误，错误代码:-2");
                    break;
                    
                // Unlisted codes, including any other non-zero value, show nothing.
                default:
                    break;
            }
            if (strError != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strError));
            }
        }
    }
    /// <summary>
    /// 坐骑进化
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleEvolution(bool isReq, int propid, int guid, byte level, Message reMsg = null)
    {
        // The request sends the item id, mount id and target form level; the reply returns the
        // mount id and level again, and those replace the parameters.
        if (isReq)
        {
            Message msg = new Message(MsgID.MountEvolution_Req);
            msg.PutInt(propid);
            msg.PutInt(guid);
            msg.PutByte(level);
            msg.Send();
            msg = null;
            Debuger.Log("坐骑进化 ");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            int result = reMsg.GetShort();
            Debuger.Log("坐骑进化 result = " + result);
            string strError = string.Empty;
            switch (result)
            {
                case 0:
                    Statistics.UseItem(string.Format("{0}|{1}|{2}|{3}", 1, "坐骑进化", 1, "坐骑进化"));
                    // The currency type and cost are read before the mount fields, and a positive
                    // cost is subtracted from the player's matching economic value.
                    short currency = reMsg.GetShort();
                    int reduce = reMsg.GetInt();
                    if (reduce > 0)
                    {
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)currency, -reduce, 1, "坐骑进化消耗");
                    }
                    guid = reMsg.GetInt();
                    level = reMsg.GetByte();
                    // Only the form with the returned level is marked owned; a mount without forms
                    // would throw here.
                    foreach (Mount mount in allMount)
                    {
                        if (mount.iRealId == guid)
                        {
                            foreach (MountVisualize visual in mount.visualize)
                            {
                                if (visual.iLevel == level)
                                {
                                    visual.isHad = true;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case -1:
                    strError = S._("坐骑进化，操作失败，错误代码:-1");
                    break;
                case -3:
                    strError = S._("道具数量不足，无法进化");
                    break;
                case -4:
                    strError = S._("坐骑进化等级不符");
                    break;
                case -5:
                    strError = S._("该形态已进化到永久");
                    break;
                case -6:
                    strError = S._("限时坐骑无法进化");
                    break;
                // Any code not listed above, including -2, shows the generic server error text.
                default:
                    strError = S._("坐骑进化，服务器错误，错误代码:-2");
                    break;
            }
            if (strError != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strError));
            }
        }
    }
    /// <summary>
    /// With isReq true it either refuses locally when the player is dead or sends the mount id,
    /// form level and type; the reply handles ride and dismount for any character, not only the
    /// local player.
    /// </summary>
    public void HandleSummon(bool isReq, int guid, int level, byte type, Message reMsg = null)
    {
        if (isReq)
        {
            if (PlayerManager.playerState.IsDead)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("你已死亡！")));
            }
            else
            {
                Message msg = new Message(MsgID.MountSummon_Req);
                msg.PutInt(guid);
                msg.PutInt(level);
                msg.PutByte(type);
                msg.Send();
                msg = null;
                Debuger.Log("坐骑召唤");
            }
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            int result = reMsg.GetShort();
            Debuger.Log("坐骑召唤 result = " + result);
            string strError = string.Empty;
            switch (result)
            {
                case 0:
                    // The returned type takes the place of the parameter; 0 means dismount and any
                    // other value means mount.
                    type = reMsg.GetByte();
                    MountBornSync modelView = new MountBornSync();
                    modelView.lBrushCast = reMsg.GetInt();
                    modelView.id = reMsg.GetInt();
                    modelView.strModelName = reMsg.GetString();
                    modelView.fSpeed = reMsg.GetFloat();
                    modelView.strSkinTex = reMsg.GetString();
                    modelView.InitVisualNames(reMsg.GetString());
                    int count = reMsg.GetShort();
                    modelView.extraVisualName = new string[count];
                    modelView.extraVisualBones = new string[count];
                    for (int j = 0; j < count; j++)
                    {
                        modelView.extraVisualName[j] = reMsg.GetString();
                        modelView.extraVisualBones[j] = reMsg.GetString();
                    }
                    // Every field is read before any check, so the message is consumed in full
                    // whether or not the summoner is the local player.
                    byte vLevel = reMsg.GetByte();
                    // The ride flags in allMount change only when the summoner is the local
                    // player, keeping the same single-ridden-mount rule as ResetRideInfo.
                    if (modelView.lBrushCast == PlayerManager.player.id && allMount != null)
                    {
                        foreach (Mount mount in allMount)
                        {
                            if (mount.iRealId == modelView.id)
                            {
                                mount.isBattle = type == 1;
                                mount.iCurrVisualizeLevel = vLevel;
                            }
                            else
                            {
                                mount.isBattle = false;
                            }
                        }
                    }
                    // Dismounting goes straight to the scene core, while mounting hands the built
                    // description to the asset manager to spawn the model.
                    if (type == 0)
                    {
                        SceneManager.sceneCore.ModifyMountStatus(modelView.lBrushCast, 0, null, null);
                    }
                    else
                    {
                        Control.assetManager.SetActorBornAsset(modelView);
                    }
                    break;
                case -1:
                    strError = S._("召唤坐骑，操作失败，错误代码:-1");
                    break;
                case -2:
                    strError = S._("召唤坐骑，服务器错误，错误代码:-2");
                    break;
                case -3:
                    strError = S._("召唤坐骑，坐骑不存在，错误代码:-3");
                    break;
                case -4:
                    strError = S._("当前场景不能使用坐骑");
                    break;
                case -5:
                    strError = S._("召唤坐骑已经过期");
                    break;
                case -6:
                    strError = S._("坐骑尚未进化至该形态，无法召唤");
                    break;
                case -7:
                    strError = S._("没有默认坐骑,请到坐骑界面进行骑乘设置!");
                    break;
                default:
                    break;
                    
            }
            if (strError != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strError));
            }
        }
    }

    /// <summary>
    /// 使用坐骑牌
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="id"></param>
    /// <param name="reMsg"></param>
    public void HandleUseCard(bool isReq, long id, Message reMsg)
    {
        // The request sends the card item's long id; the reply describes the mount that the card
        // grants.
        if (isReq)
        {
            Message msg = new Message(MsgID.MountUseCard_Req);
            msg.PutLong(id);
            msg.Send();
            msg = null;
            Debuger.Log("使用坐骑召唤牌  " + id);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            int result = reMsg.GetShort();
            Debuger.Log("使用坐骑召唤牌 result = " + result);
            string strError = string.Empty;
            switch (result)
            {
                case 0:
                    // This reply lays out mount fields in a different order from the full load: it
                    // has no original id, ownership byte or quality, and the manager's own speed
                    // comes between the mount's speed and its remaining time.
                    Mount mount = new Mount();
                    mount.iRealId = reMsg.GetInt();
                    mount.iTemplateId = reMsg.GetInt();
                    mount.strName = reMsg.GetString();
                    mount.strModel = reMsg.GetString();
                    mount.fPosY = reMsg.GetFloat();
                    mount.fPosZ = reMsg.GetFloat();
                    mount.fRotY = reMsg.GetFloat();
                    mount.strIcon = reMsg.GetString();
                    mount.isBattle = reMsg.GetByte() == 1;
                    mount.Speed = reMsg.GetInt();
                    mount.isHad = true;
                    // Sets the player's overall mount speed, not the new mount's; reading it here
                    // keeps the message cursor in the right place.
                    Speed = reMsg.GetInt();
                    mount.fSurTime = reMsg.GetInt();
                    mount.MaxTime = reMsg.GetInt();
                    mount.recordTime = Utils.GetMatchTime();
                    mount.iCurrVisualizeLevel = reMsg.GetByte();

                    int vNum = reMsg.GetShort();
                    if (vNum > 0)
                    {
                        mount.visualize = new MountVisualize[vNum];

                        for (int j = 0; j < vNum; j++)
                        {
                            mount.visualize[j] = new MountVisualize();
                            mount.visualize[j].iLevel = reMsg.GetByte();
                            mount.visualize[j].strName = reMsg.GetString();
                            mount.visualize[j].isHad = reMsg.GetByte() == 1;
                            mount.visualize[j].strIcon = reMsg.GetString();
                            mount.visualize[j].strSkinTex = reMsg.GetString();
                            mount.visualize[j].InitHideSkinNames(reMsg.GetString());
                            int eNum = reMsg.GetShort();
                            mount.visualize[j].extraVisualName = new string[eNum];
                            mount.visualize[j].extraVisualBones = new string[eNum];
                            mount.visualize[j].extraVisalModel = new GameObject[eNum];
                            for (int k = 0; k < eNum; k++)
                            {
                                mount.visualize[j].extraVisualName[k] = reMsg.GetString();
                                mount.visualize[j].extraVisualBones[k] = reMsg.GetString();
                            }
                            int pNum = reMsg.GetShort();
                            mount.visualize[j].evolutionNeed = new MountProp[pNum];
                            for (int k = 0; k < pNum; k++)
                            {
                                mount.visualize[j].evolutionNeed[k] = new MountProp();
                                mount.visualize[j].evolutionNeed[k].iPropType = reMsg.GetInt();
                                mount.visualize[j].evolutionNeed[k].iProp = reMsg.GetInt();
                                mount.visualize[j].evolutionNeed[k].strName = reMsg.GetString();
                                mount.visualize[j].evolutionNeed[k].strIcon = reMsg.GetString();
                                mount.visualize[j].evolutionNeed[k].iNeedCount = reMsg.GetInt();
                            }
                        }
                    }

                    // Before the full list has arrived nothing is stored, and the new mount is
                    // expected to come with the later full load.
                    if (hadGetInfo)
                    {
                        // A MaxTime of zero or below updates the first entry with the same
                        // template in place and copies form ownership by position, up to the
                        // shorter of the two form arrays; if no template matches, nothing is
                        // added.
                        if (mount.MaxTime <= 0)
                        {
                            foreach (Mount mm in allMount)
                            {
                                if (mount.iTemplateId == mm.iTemplateId)
                                {
                                    mm.isHad = true;
                                    mm.iRealId = mount.iRealId;
                                    mm.isBattle = mount.isBattle;
                                    mm.Speed = mount.Speed;
                                    mm.fSurTime = mount.fSurTime;
                                    mm.MaxTime = mount.MaxTime;
                                    if (mount.visualize != null)
                                    {
                                        for (int m = 0; m < mount.visualize.Length; m++)
                                        {
                                            if (mm.visualize == null || mm.visualize.Length <= m)
                                            {
                                                continue;
                                            }
                                            mm.visualize[m].isHad = mount.visualize[m].isHad;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A mount with a positive MaxTime is always appended as a separate
                            // entry, even when another entry shares its template.
                            allMount.Add(mount);
                        }
                    }

                    // The success notice is shown through the same tip path as the errors, and the
                    // Mount GUI is opened at the new mount's iRealId.
                    strError = string.Format(S._("获得新坐骑{0}"), mount.strName);
                    Control.guiManager.OpenGUI(MountGUI.Instance(mount.iRealId));
                    break;
                case -1:
                    strError = S._("使用坐骑召唤牌，操作失败，错误代码:-1");
                    break;
                case -2:
                    strError = S._("使用坐骑召唤牌，服务器错误，错误代码:-2");
                    break;
                case -3:
                    strError = S._("使用坐骑召唤牌，道具不存在，错误代码:-3");
                    break;
                case -4:
                    strError = S._("您已经拥有该坐骑，无法重复使用");
                    break;
                // Codes not listed leave the text empty, so no tip is shown.
                case -5:
                    strError = S._("存在互斥坐骑，无法使用");
                    break;

            }
            if (strError != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strError));
            }
        }
    }

    #endregion
}
