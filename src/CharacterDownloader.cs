/*
 * Loads character assets through AssetManager into three static caches shared by every instance
 * (base models, animation object sets, and element assets keyed by bundle name), then builds a
 * GameObject from them. A caller first runs DownloadCharacter or DownloadElements to record the
 * current base, animations and element configuration and to queue loads that are not yet cached.
 * It then polls IsDone until the nested request classes' callbacks have filled those caches.
 * Finally it calls GetCurrCharacterObject once to instantiate the base, merge skinned elements
 * into one mesh through Generate, and attach non-skinned elements under body bones through
 * GenerateModel. The static helpers also build and copy element configurations and pass element
 * changes on to Control.assetManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// 角色下载器
/// </summary>
public class CharacterDownloader
{
    /// <summary>
    /// Position and Euler angles given to DownloadCharacter, used when GetCurrCharacterObject
    /// instantiates the base.
    /// </summary>
    private Vector3 bornPos;
    private Vector3 bornDir;
    private GameObject instGameObject;

    // 当前角色基础
    private string currentCharacterBase;

    // 当前角色动作
    private List<string> currentCharacterAnimation = new List<string>();

    // 当前角色配制
    private Dictionary<string, CharacterElement> currentConfiguration = new Dictionary<string, CharacterElement>();

    // 角色基础资源集
    static private Dictionary<string, UnityEngine.Object> characterBase = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// 所有动作
    /// </summary>
    static private Dictionary<string, UnityEngine.Object[]> characterAnimation = new Dictionary<string, UnityEngine.Object[]>();

    /// <summary>
    /// 元素集
    /// </summary>
    static private Dictionary<string, ElementAsset> characterElementAssets = new Dictionary<string, ElementAsset>();

    /// <summary>
    /// 释放资源
    /// </summary>
    public void FreeData()
    {
        // Clears the static caches, which every CharacterDownloader shares, so later requests load
        // from AssetManager again; this instance's current base, animation list and configuration
        // are left as they are.
        characterBase.Clear();
        characterAnimation.Clear();
        characterElementAssets.Clear();
    }

    /// <summary>
    /// 下载角色
    /// </summary>
    public bool DownloadCharacter(string baseModel, List<string> animations, Dictionary<string, CharacterElement> elements, Vector3 pos = new Vector3(), Vector3 dir = new Vector3())
    {
        // An empty, null or "-1" base name rejects the request before any state changes; the
        // literal "null" is allowed and handled below.
        if (baseModel == null || baseModel == string.Empty || baseModel == "-1")
        {
            return false;
        }

        // status holds the latest LoadAsset result; only the base-model request uses it to decide
        // the return value.
        bool status = true;

        currentCharacterBase = baseModel;
        currentCharacterAnimation.Clear();
        bornPos = pos;
        bornDir = dir;
        // The caller's dictionary is kept by reference, so IsDone and GetCurrCharacterObject see
        // later edits to it, and the NotFoundAsset flags set below are written into the caller's
        // CharacterElement objects.
        currentConfiguration = elements;
        if (currentConfiguration != null && currentConfiguration.Count > 0)
        {
            foreach (KeyValuePair<string, CharacterElement> temp in elements)
            {
                // Lookup is by bundle name, so elements under different keys that share a bundle
                // reuse one cached ElementAsset.
                if (!characterElementAssets.ContainsKey(temp.Value.strAssetBundleName))
                {
                    string filePath = Resource.S_DIR + "a/";
                    // Elements under the key "xy" load from the ef/sk/ subdirectory; every other
                    // key uses the a/ directory shared with bases and animations.
                    if (temp.Key == "xy")
                    {
                        filePath = Resource.S_DIR + "ef/sk/";
                    }
                    status = AssetManager.Instance.LoadAsset(new CharacterElementAssetRequest(temp.Value.strMaterialName, temp.Value.strAssetBundleName, temp.Value.isSkinElement), filePath);
                    if (!status)
                    {
                        // A refused request marks the element so that IsDone stops waiting for it
                        // and Generate and GenerateModel skip it.
                        temp.Value.NotFoundAsset = true;
                    }
                }
            }
        }

        // A base already in the cache is not requested again, even if its value is the null stored
        // by a failed load.
        if (!characterBase.ContainsKey(currentCharacterBase))
        {
            // The name "null" gets an empty GameObject as its base and the method returns at once,
            // so any animations passed in are neither recorded nor requested.
            if (currentCharacterBase == "null")
            {
                characterBase.Add("null", new GameObject());
                return true;
            }
            // The asset name and the directory argument are both the base name; the callback
            // stores the result under that name.
            status = AssetManager.Instance.LoadAsset(new CharacterBaseAssetRequest(currentCharacterBase, currentCharacterBase), Resource.S_DIR + "a/");
            if (!status)
            {
                // Only a refused base request makes the method return false; element and animation
                // refusals do not.
                return false;
            }
        }

        if (animations != null)
        {
            foreach (string temp in animations)
            {
                // Every name is recorded even when cached, so CurrentCharacterAnimationDone checks
                // the full list.
                currentCharacterAnimation.Add(temp);
                if (!characterAnimation.ContainsKey(temp))
                {
                    status = AssetManager.Instance.LoadAsset(new CharacterAnimationAssetRequest(temp, temp), Resource.S_DIR + "a/");
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 下载角色元素
    /// </summary>
    /// <param name="elements"></param>
    public bool DownloadElements(Dictionary<string, CharacterElement> elements)
    {
        bool status = true;
        // Replaces the current configuration without touching the base or the animation list, so a
        // later IsDone or GetCurrCharacterObject uses these elements with the base set earlier;
        // the loading rules per element match DownloadCharacter.
        currentConfiguration = elements;
        if (currentConfiguration != null && currentConfiguration.Count > 0)
        {
            foreach (KeyValuePair<string, CharacterElement> temp in elements)
            {
                if (!characterElementAssets.ContainsKey(temp.Value.strAssetBundleName))
                {
                    string filePath = Resource.S_DIR + "a/";
                    if (temp.Key == "xy")
                    {
                        filePath = Resource.S_DIR + "ef/sk/";
                    }
                    status = AssetManager.Instance.LoadAsset(new CharacterElementAssetRequest(temp.Value.strMaterialName, temp.Value.strAssetBundleName, temp.Value.isSkinElement), filePath);
                    if (!status)
                    {
                        temp.Value.NotFoundAsset = true;
                    }
                }
            }
        }
        // Returns true whatever LoadAsset returned; refusals show only as NotFoundAsset on the
        // elements.
        return true;
    }

    /// <summary>
    /// 当前角色基础是否下载完成
    /// </summary>
    private bool CurrentCharacterBaseDone
    {
        get
        {
            // No current base counts as done, whether it was never set or was cleared by
            // GetCurrCharacterObject.
            if (currentCharacterBase == null || currentCharacterBase == string.Empty)
            {
                return true;
            }
            // Presence of the key is enough. A failed load stores null under it, so a failed base
            // also counts as done, and GetCurrCharacterObject then returns null.
            if (characterBase.ContainsKey(currentCharacterBase))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 当前角色动作下载是否完
    /// </summary>
    private bool CurrentCharacterAnimationDone
    {
        get
        {
            if (currentCharacterAnimation == null || currentCharacterAnimation.Count == 0)
            {
                return true;
            }
            foreach (string str in currentCharacterAnimation)
            {
                // Keys filled by either callback count as done, including the null stored on
                // failure.
                if (!characterAnimation.ContainsKey(str))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// 判断当前看看是否全部下载完成
    /// </summary>
    public bool IsDone()
    {
        if (!CurrentCharacterBaseDone)
        {
           return false;
        }
        if (!CurrentCharacterAnimationDone)
        {
            return false;
        }
        // Elements flagged NotFoundAsset are skipped, and every other element must have a cache
        // entry. The failure callback also creates one, so a failed bundle ends the wait too.
        // Example: with one flagged element and one whose bundle is cached, the result is true
        // once the base and animations are done.
        if (currentConfiguration != null && currentConfiguration.Count > 0)
        {
            foreach (CharacterElement element in currentConfiguration.Values)
            {
                if (!element.NotFoundAsset)
                {
                    if (!characterElementAssets.ContainsKey(element.strAssetBundleName))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 获取当前角色
    /// </summary>
    public GameObject GetCurrCharacterObject(int realId)
    {
        // Returns null when no base is current, which includes a second call after a successful
        // one, because the end of this method clears the base.
        if (currentCharacterBase == null || currentCharacterBase == string.Empty)
        {
            return null;
        }
        // A "null" base whose cached object is null is replaced with a new empty GameObject.
        if (currentCharacterBase == "null" && characterBase[currentCharacterBase] == null)
        {
            characterBase[currentCharacterBase] = new GameObject();
        }
        // A real base whose load failed has null in the cache, so nothing is instantiated.
        if (characterBase[currentCharacterBase] == null)
        {
            return null;
        }
        // Instantiates a copy of the cached base at bornPos, with rotation from bornDir as Euler
        // angles; the cached original stays available for later characters.
        GameObject instGameObject = GameObject.Instantiate(characterBase[currentCharacterBase], bornPos, Quaternion.Euler(bornDir)) as GameObject;

        // Adds an empty child named "xy" at the root's origin. GetBonesName skips children with
        // that name, so it never joins the bones Generate matches against.
        GameObject ikTurn = new GameObject("xy");
        ikTurn.transform.parent = instGameObject.transform;
        ikTurn.transform.localPosition = Vector3.zero;
        ikTurn.transform.localRotation = Quaternion.identity;
        SkinnedMeshRenderer smr = instGameObject.GetComponent<SkinnedMeshRenderer>();
        // Set on the same renderer whose mesh Generate replaces next, so the merged character
        // keeps updating while off screen.
        if (smr != null) smr.updateWhenOffscreen = true;

        // Skinned elements are merged into the root's mesh first; non-skinned elements are
        // attached afterwards in the loop below.
        Generate(instGameObject, currentConfiguration);

        Utils.PlayAniamtion(instGameObject, "daiji1", WrapMode.Loop);

        if (currentConfiguration != null)
        {
            foreach (CharacterElement element in currentConfiguration.Values)
            {
                if (!element.isSkinElement)
                {
                    // No unit is passed, so for a "cb" element GenerateModel plays an animation on
                    // the new object instead of calling SetWingStatus.
                    GenerateModel(null,instGameObject, element);
                }
            }
        }
        // Clearing these makes a repeated call return null until the next DownloadCharacter.
        currentCharacterBase = string.Empty;
        currentConfiguration = null;
        return instGameObject;
    }

    #region 元素集合处理
    // 复制角色配制
    public static void CopyCharacterElement(ref Dictionary<string, CharacterElement> configuration, Dictionary<string, CharacterElement> target)
    {
        // A null source leaves configuration untouched. Otherwise its entries are removed and
        // replaced by clones, so later edits to the copy do not reach the source elements;
        // configuration itself must not be null.
        if (target == null)
        {
            return;
        }
        configuration.Clear();
        foreach (KeyValuePair<string, CharacterElement> temp in target)
        {
            configuration.Add(temp.Key, CharacterElement.Clone(temp.Value));
        }
    }

    /// <summary>
    /// 更换角色元素
    /// </summary>
    public static void ChangeCharacterElement(DomeUnitCore unit,GameObject parent, Dictionary<string, CharacterElement> currentConfiguration, string category = "all",ModifyElementsSync.Finsih finish = null)
    {
        if ((parent == null))
        {
            return;
        }
        // The work is handed to Control.assetManager through SetActorBornAsset; this method loads
        // nothing itself, and the configuration dictionary is passed by reference.
        ModifyElementsSync temp = new ModifyElementsSync();
        temp.elements = currentConfiguration;
        temp.root = parent;
        temp.strCategory = category;
        temp.unit = unit;
        temp.finish = finish;
        Control.assetManager.SetActorBornAsset(temp);
    }

    /// <summary>
    /// 修改角色元素
    /// </summary>
    public static void ModifyCharacterElement(ref Dictionary<string, CharacterElement> configuration, string material, string _category = "")
    {
        string category       = string.Empty;
        string assetBundleName = string.Empty;
        string strBlindName    = string.Empty;

        if (_category == string.Empty)
        {
            // Names containing "_cb_" or "_xy_" use the whole name as the bundle and bind to the
            // bone of that same name.
            if (material.Contains("_cb_"))
            {
                category = "cb";
                assetBundleName = material;
                strBlindName = "cb";
            }
            else if (material.Contains("_xy_"))
            {
                category = "xy";
                assetBundleName = material;
                strBlindName = "xy";
            }
            else
            {
                if (material == string.Empty)
                {
                    return;
                }
                // Other names need at least three underscore parts. For example, "a_b_c-2" gives
                // bundle "a_b_c-2" and category "c" (the text before the first '-' in the third
                // part), while "a_b_c_d" gives bundle "a_b_c", dropping later parts. Fewer than
                // three parts changes nothing.
                string[] temp = material.Split('_');
                if (temp.Length < 3)
                {
                    return;
                }
                string materialName = string.Format("{0}_{1}", temp[0], temp[1]);
                string tempName = temp[2];

                category = tempName.Split('-')[0];
                assetBundleName = materialName + "_" + tempName;
            }
        }
        else
        {
            // With an explicit category, "xy" and "cb" keep the whole material as the bundle name;
            // any other category only trims the material to its first three underscore parts and
            // leaves the bone name empty.
            category = _category;
            assetBundleName = material;

            if (category == "xy")
            {
                strBlindName = "xy";
            }
            else if (category == "cb")
            {
                strBlindName = "cb";
            }
            else
            {
                string[] temp = material.Split('_');
                if (temp.Length < 3)
                {
                    return;
                }
                string materialName = string.Format("{0}_{1}", temp[0], temp[1]);
                string tempName = temp[2];

                assetBundleName = materialName + "_" + tempName;
            }
        }
        // The new element replaces any existing one of its category, and the replaced bundle name
        // is kept as strOldAsset so that GenerateModel can remove the old attached object.
        CharacterElement element = new CharacterElement(category, material, assetBundleName);
        element.strBlindName = strBlindName;
        if (configuration.ContainsKey(category))
        {
            element.strOldAsset = configuration[category].strAssetBundleName;
            configuration[category] = element;
        }
        else
        {
            configuration.Add(category, element);
        }
    }
    #endregion

    #region 生成
    /// <summary>
    /// 根据角色元型材料集合生成角色
    /// </summary>
   public static void Generate(GameObject root
        , Dictionary<string, CharacterElement> configuration)
    {
        // Returns without touching the root's renderer when there is nothing to merge; otherwise
        // the root's SkinnedMeshRenderer receives the merged mesh.
        if (configuration == null || configuration.Count < 1)
        {
            return;
        }

        // 所有可合并网格数据
        List<CombineInstance> combines = new List<CombineInstance>();
        // 所有可合并网格的用材料列表,要求最终列表中没有重复的材料引用
        List<Material> materials = new List<Material>();
        // 要保留的骨骼列表
        List<Transform> bones = new List<Transform>();
        // 取得骨骼
        List<Transform> curBones = new List<Transform>();
        // Collects the root and all its descendants, except subtrees named "cb" or "xy", as
        // candidates for matching bone names.
        GetBonesName(root.transform, ref curBones);
        // 把装备拼接成一个网格数据
        foreach (CharacterElement entry in configuration.Values)
        {
            if (entry.NotFoundAsset)
            {
                continue;
            }
            if (!entry.isSkinElement)
                continue;
            // Skin elements must have a cache entry here, which IsDone waits for; entries from
            // failed loads are skipped.
            if (characterElementAssets[entry.strAssetBundleName].NotFountAsset)
            {
                continue;
            }
            // 取得装备
            SkinnedMeshRenderer smr = characterElementAssets[entry.strAssetBundleName].GetSkinnedMeshRenderer(entry.strMaterialName);
            // Materials and submeshes are appended in the same order, and mergeSubMeshes is false
            // below, so submesh i of the merged mesh uses material i.
            materials.AddRange(smr.materials);
            for (int i = 0; i < smr.sharedMesh.subMeshCount; i++)
            {
                CombineInstance combineInstance;
                combineInstance = new CombineInstance();
                combineInstance.mesh = smr.sharedMesh;
                combineInstance.subMeshIndex = i;
                combines.Add(combineInstance);
            }

            // Bone names stored in the bundle are matched by name against the instance's
            // transforms, and each name takes the first match found.
            string[] guys = characterElementAssets[entry.strAssetBundleName].GetBoneNames();

            foreach (string str in guys)
            {
                foreach (Transform bone in curBones)
                {
                    if (bone.name != str)
                    {
                        continue;
                    }
                    bones.Add(bone);
                    break;
                }
            }
            // Destroy is deferred to the end of the frame, so the shared mesh is still usable by
            // CombineMeshes below.
            UnityEngine.Object.Destroy(smr.gameObject);
        }
        // 得到动态合成的网格
        SkinnedMeshRenderer smrR = root.GetComponent<SkinnedMeshRenderer>();
        smrR.sharedMesh = new Mesh();
        // With mergeSubMeshes false, each combine entry stays a separate submesh; with useMatrices
        // false, transforms are ignored and vertices keep each source mesh's own space.
        smrR.sharedMesh.CombineMeshes(combines.ToArray(), false, false);
        smrR.bones = bones.ToArray();
        smrR.materials = materials.ToArray();

        // 更改shader
        if (smrR.materials != null)
        {
            for (int i = 0; i < smrR.materials.Length; i++)
            {
                // Material names containing "transparent", in any letter case, get the transparent
                // rim-light shader; all others get the plain one.
                if (smrR.materials[i].name.ToLower().Contains("transparent"))
                {
                    smrR.materials[i].shader = Shader.Find("TalraLia/Transparent/RimLight");
                }
                else
                {
                    smrR.materials[i].shader = Shader.Find("TalraLia/RimLight");
                }
            }
        }
    }

    /// <summary>
    /// 取得骨骼
    /// </summary>
    private static void GetBonesName(Transform tran, ref List<Transform> names)
    {
        // Walks depth-first, adding each parent before its children; a null list is created here,
        // which is why the list is passed by ref.
        if (tran == null)
        {
            return;
        }
        if (names == null)
        {
            names = new List<Transform>();
        }
        names.Add(tran);
        for (int i = 0; i < tran.childCount; ++i)
        {
            Transform child = tran.GetChild(i);
            // Skipping these children also skips everything attached beneath them.
            if (child.name.Equals("cb") || child.name.Equals("xy")) continue;
            GetBonesName(child, ref names);
        }
    }

    /// <summary>
    /// 生成模型
    /// </summary>

    public static void GenerateModel(DomeUnitCore unit, GameObject root, CharacterElement element)
    {
        // Skinned elements are handled by Generate, so only non-skinned ones are attached here.
        if ((root == null) || (element == null) || (element.isSkinElement))
        {
            return;
        }

        // The attach point is the body bone named by strBlindName; without such a bone nothing
        // happens, not even removal of the old object.
        GameObject parent = Utils.GetBodyBone(root, element.strBlindName);
        if (parent == null)
        {
            return;
        }

        // Records the outcome: 0 means nothing removed or attached, -1 means the old object was
        // removed, 1 means a new object was attached; only 1 selects the alternate animation
        // below.
        int isGrabWeapon = 0;

        // 挂载非蒙皮元素
        if (element.strOldAsset != null && element.strOldAsset != string.Empty)
        {
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                // The first child whose name contains the old bundle name is destroyed. The match
                // is by substring, so a shorter name can also match a longer one.
                if (parent.transform.GetChild(i).name.Contains(element.strOldAsset))
                {
                    isGrabWeapon = -1;
                    UnityEngine.Object.Destroy(parent.transform.GetChild(i).gameObject);
                    break;
                }
            }
        }

        GameObject weapon = null;
        if ((!element.NotFoundAsset) && (characterElementAssets.ContainsKey(element.strAssetBundleName)) && (characterElementAssets[element.strAssetBundleName] != null))
        {
            ElementAsset ea = characterElementAssets[element.strAssetBundleName];
            // A failed bundle returns before the "cb" handling below, and any removal done above
            // stays in place.
            if (ea.NotFountAsset)
            {
                return;
            }
            weapon = ea.GetElementModel();

            Renderer[] rends = weapon.GetComponents<Renderer>();
            if (rends != null && rends.Length > 0)
            {
                for (int i = 0; i < rends.Length; i++)
                {
                    rends[i].receiveShadows = false;
                    // Shadow receiving is always off; shadow casting follows Config.isCastShadow.
                    rends[i].castShadows = Config.isCastShadow;
                }
            }

            //武器图层调整到UI层
            Utils.SetLayer(weapon, LayerMask.NameToLayer("UI"));

            if (weapon != null)
            {
                weapon.transform.parent = parent.transform;
                weapon.transform.localPosition = Vector3.zero;
                weapon.transform.localRotation = Quaternion.identity;
                weapon.transform.localScale = Vector3.one;
                isGrabWeapon = 1;
            }
        }

        // For "cb" elements, a given unit receives the attached object, or null if none was
        // attached. Otherwise the root plays a looping animation chosen by whether attachment
        // succeeded.
        if (element.strCategory == "cb")
        {
            if (unit != null)
                unit.SetWingStatus(weapon);
            else
                Utils.PlayAniamtion(root, isGrabWeapon == 1 ? "cbdj" : "daiji1", WrapMode.Loop);
        }
    }
    #endregion

    #region 请求类
    /// <summary>
    /// 角色基本资源请求
    /// </summary>
    private class CharacterBaseAssetRequest : IAssetEvent
    {
        /// <summary>
        /// Cache key under which the callbacks store the loaded base.
        /// </summary>
        private string strAssetName;
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="dir"></param>
        public CharacterBaseAssetRequest(string assetName, string dir)
            : base(dir)
        {
            strAssetName = assetName;
        }

        /// <summary>
        /// 资源加载完成
        /// </summary>
        /// <param name="asset"></param>
        public override bool OnAssetLoad(Asset asset)
        {
            // Stores the bundle's main asset, replacing any earlier entry with the same name.
            characterBase[strAssetName] = asset.main_asset;
            return true;
        }

        /// <summary>
        /// 资源加载失败
        /// </summary>
        /// <param name="error"></param>
        public override void OnAssetLoadFailed(string error)
        {
            // Null marks a finished but failed load; CurrentCharacterBaseDone treats it as done,
            // and GetCurrCharacterObject returns null for it.
            characterBase[strAssetName] = null;
        }
    }

    /// <summary>
    /// 角色动画资源请求
    /// </summary>
    private class CharacterAnimationAssetRequest : IAssetEvent
    {
        private string strAssetName;
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="dir"></param>
        public CharacterAnimationAssetRequest(string assetName, string dir)
            : base(dir)
        {
            strAssetName = assetName;
        }

        /// <summary>
        /// 资源加载完成
        /// </summary>
        /// <param name="asset"></param>
        public override bool OnAssetLoad(Asset asset)
        {
            // All objects in the bundle are stored under the animation name;
            // CurrentCharacterAnimationDone waits for this key. The failure callback stores a null
            // entry, so a missing animation still counts as done.
            characterAnimation[strAssetName] = asset.assset_bundle.LoadAll();
            return true;
        }

        public override void OnAssetLoadFailed(string error)
        {
            characterAnimation[strAssetName] = null;
        }
    }

    /// <summary>
    /// 角色元素资源请求
    /// </summary>
    private class CharacterElementAssetRequest : IAssetEvent
    {
        public bool isSkinElement;
        public string strAssetName;
        private Dictionary<string, CharacterElement> currConfiguration;

        /// <summary>
        /// 构造A
        /// </summary>
        public CharacterElementAssetRequest(string material, string bundleName, bool skinElement = true)
            : base(bundleName)
        {
            // The material argument is not stored. Only the bundle name keys the cache, and
            // skinElement decides how the bundle is unpacked.
            strAssetName = bundleName;
            isSkinElement = skinElement;
        }

        public override bool OnAssetLoad(Asset asset)
        {
            ElementAsset temp = new ElementAsset(isSkinElement);
            if (isSkinElement)
            {
                // Skinned bundles supply a renderer object, a "bonenames" text asset that Generate
                // reads, and the materials found among all loaded objects, keyed by name with the
                // first of each name kept.
                temp.rendererObject = asset.assset_bundle.Load("rendererobject", typeof(GameObject));
                StringHolder text = asset.assset_bundle.Load("bonenames", typeof(StringHolder)) as StringHolder;
                temp.bonenames = text.content;
                temp.materials = new Dictionary<string, Material>();

                UnityEngine.Object[] materials = asset.assset_bundle.LoadAll();
                foreach (UnityEngine.Object item in materials)
                {
                    if (item is Material && !temp.materials.ContainsKey(item.name))
                    {
                        temp.materials.Add(item.name, item as Material);
                    }
                }
            }
            else
            {
                // Non-skinned bundles keep only their main asset, which GenerateModel reaches
                // through GetElementModel.
                temp.rendererObject = asset.main_asset;
            }
            // A later completion for the same bundle replaces the earlier entry;
            // DownloadCharacter and DownloadElements only check whether the key is already
            // present, not whether a load is still pending.
            characterElementAssets[strAssetName] = temp;
            return true;
        }

        public override void OnAssetLoadFailed(string error)
        {
            // A flagged entry is stored rather than none, so IsDone stops waiting and Generate and
            // GenerateModel skip the bundle. Because the bundle is now in the cache, it is not
            // requested again until FreeData.
            ElementAsset temp = new ElementAsset(isSkinElement);
            temp.NotFountAsset = true;
            characterElementAssets[strAssetName] = temp;
        }
    }
    #endregion
}
