/*
 * Client-side store and network handler for the player's pets. It keeps the pet list, pet
 * equipment, cultivation items and the summoned pet's level and experience in static fields that
 * every instance shares, and drives icons, models and red-dot counters from them. Most Handle
 * methods play two roles chosen by isReq: true builds and sends a request message, and false
 * parses the matching server reply field by field and updates the shared state. HandleGetAllPet
 * has to run first, because it fills allPets, petEquipment, petProps and lockPetGoods, which the
 * other handlers, LoadIcons and ModifyPetRealAttr read. Each reply parser reads in a fixed order,
 * so a reordered or dropped read shifts every value after it.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

/// <summary>
/// 宠物管理
/// </summary>
public class PetManager
{
    /// <summary>
    /// 宠物最大技能数
    /// </summary>
    public const int MAX_SKILL_COUNT = 8;

    /// <summary>
    /// 宠物数组的长度
    /// </summary>
    public const int MAX_PET_COUNT = 8;

    /// <summary>
    /// 宠物装备属性最大数量
    /// </summary>
    public const int MAX_EQUIPMENT_PROP = 4;

    /// <summary>
    /// 宠物装备的最大数量
    /// </summary>
    public const int MAX_PET_EQUIPMENT = 6;

    /// <summary>
    /// 当前宠物数量
    /// </summary>
    public static int iCurrPetCount = 0;

    /// <summary>
    /// 当前宠物等级
    /// </summary>
    public static int iCurrPetLevel = 1;

    /// <summary>
    /// 当前宠物升级经验
    /// </summary>
    public static int iCurrPetUpExp = 1;

    /// <summary>
    /// 宠物评价表
    /// </summary>
    public class PetScoreInfo
    {
        /// <summary>
        /// 等级
        /// </summary>
        public int iLevel;
        /// <summary>
        /// 最小评分
        /// </summary>
        public float fMinScore;
        /// <summary>
        /// 最大评分
        /// </summary>
        public float fMaxScore;
        /// <summary>
        /// 评分对应的头像
        /// </summary>
        public string strIcon;
    };

    /// <summary>
    /// 所有宠物列表
    /// </summary>
    public static List<Pet> allPets;
    /// <summary>
    /// 是否已经获取了宠物信息
    /// </summary>
    public static bool isHadGetInfo = false;
    /// <summary>
    /// 所有的可用宠物道具
    /// </summary>
    public static PetProp[] petProps = null;
    /// <summary>
    /// 宠物的最高等级
    /// </summary>
    public static int iMaxLevel;
    /// <summary>
    /// 宠物的最高品质
    /// </summary>
    public static int iMaxQuality;
    /// <summary>
    /// 当前宠物的ID
    /// </summary>
    public static int iCurrPetId;
    /// <summary>
    /// 当前宠物的经验
    /// </summary>
    public static int iCurrPetExp;
    /// <summary>
    /// 资质最大波动比例
    /// </summary>
    public static float fMaxAptitudeRatio = 0;
    /// <summary>
    /// 资质最小波动比例
    /// </summary>
    public static float fMinAptitudeRatio = 0;
    /// <summary>
    /// 宠物装备
    /// </summary>
    public static PetEquipment[] petEquipment = null;
    /// <summary>
    /// 宠物寿命最小值
    /// </summary>
    public static int iMinLife = 0;

    /// <summary>
    /// 宠物GUI
    /// </summary>
    public PetGUI petGUI;

    /// <summary>
    /// 宠物信息
    /// </summary>
    private static DomeUnitCore currPetState;

    /// <summary>
    /// 锁定宠物所需道具
    /// </summary>
    public static PetProp lockPetGoods;
    /// <summary>
    /// 最大点亮数量
    /// </summary>
    public static int iMaxLightUp;
    /// <summary>
    /// 当前点亮数量
    /// </summary>
    public static int iCurrLightUp;

    /// <summary>
    /// 当前宠物信息
    /// </summary>
    public static DomeUnitCore CurrPetState
    {
        get { return PetManager.currPetState; }
        set
        {
            PetManager.currPetState = value;
            // Assigning null clears the state object but leaves iCurrPetId at its old value. Only
            // a recall in HandleCallPet resets that id, to -1.
            if (currPetState != null)
            {
                // Keeping iCurrPetId in step lets HandleGetExpe and HandleCallPet match incoming
                // pet ids against the current pet without going through the state object.
                iCurrPetId = currPetState.iBaseId;
            }
        }
    }

    /// <summary>
    /// 宠物评价表
    /// </summary>
    public static List<PetScoreInfo> listScoreInfo;
    /// <summary>
    /// 宠物评价表初始化
    /// </summary>
    public void InitPetScoreTable()
    {
        // The list is replaced rather than cleared, so a missing table file leaves an empty list
        // instead of rows from an earlier load.
        listScoreInfo = new List<PetScoreInfo>();

        // Table layout is a short row count, then for each row a byte level, the minimum and
        // maximum score as floats, and an icon string. The reads below must keep exactly that
        // order.
        FileIO theFile = Resource.ReadTable("ti_chongwu_pingfen.dat", true);

        if (null != theFile)
        {
            short count = theFile.GetShort();
            Debuger.Log("InitPetScoreTable【宠物评分表】 = " + count);

            // A count of 0 or a negative short skips the loop and gives an empty table.
            for (int i = 0; i < count; ++i)
            {
                PetScoreInfo tempInfo = new PetScoreInfo();
                tempInfo.iLevel = theFile.GetByte();
                tempInfo.fMinScore = theFile.GetFloat();
                tempInfo.fMaxScore = theFile.GetFloat();
                tempInfo.strIcon = theFile.GetString();
                listScoreInfo.Add(tempInfo);
            }
            // Close is reached only when ReadTable returned a file, so nothing is closed on the
            // null path.
            theFile.Close();
        }
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void FreeData()
    {
        // The list object is kept and emptied; HandleGetAllPet reuses an existing list and
        // allocates one only when allPets is null.
        if (null != allPets)
        {
            allPets.Clear();
        }
        // With isHadGetInfo false, ModifyAllPropCount stops checking items and sends 0 to the
        // fight GUI until the next full pet list sets the flag again.
        isHadGetInfo = false;
        // Null arrays make LoadIcons, FreeIcons and ModifyPetRealAttr skip equipment and items.
        // lockPetGoods, listScoreInfo and the current-pet statics are left as they are.
        petEquipment = null;
        petProps = null;
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    public void LoadIcons()
    {
        // Each collection is null-checked on its own, so this can run before any pet data arrived
        // and then loads only what exists.
        if (null != allPets)
        {
            foreach (Pet p in allPets)
            {
                LoadIcon(p);
            }
        }
        if (petEquipment != null)
        {
            // Every icon is requested at 60 by 60 and keyed by its strIcon. FreeIcons releases by
            // that same key, so strIcon must not change between loading and freeing.
            foreach (PetEquipment pEquipment in petEquipment)
            {
                pEquipment.icon = Resource.GetIcon(pEquipment.strIcon, 60, 60, false, false);
                // Level-up items are nested per equipment and load with it. HandleLevelUpEquipment
                // replaces them later and loads their icons itself.
                if (pEquipment.upProps != null)
                {
                    foreach (PetEquipment.LevelUpProp lup in pEquipment.upProps)
                    {
                        lup.icon = Resource.GetIcon(lup.strIcon, 60, 60, false, false);
                    }
                }
            }
        }
        if (petProps != null)
        {
            foreach (PetProp prop in petProps)
            {
                prop.icon = Resource.GetIcon(prop.strIcon, 60, 60, false, false);
            }
        }

        // The lock item is a single object rather than an array, so it is handled apart from
        // petProps.
        if (lockPetGoods != null)
        {
            lockPetGoods.icon = Resource.GetIcon(lockPetGoods.strIcon, 60, 60, false, false);
        }
    }

    /// <summary>
    /// 计算宠物技能红点显示数量
    /// </summary>
    private int ComputePetSkillCount()
    {
        // Asks the bag for items whose big, second and third type come from EnumManager tables at
        // fixed indexes. Finding any such item is enough for the skill marker.
        Props[] props = Control.packageManager.GetPoppsWithType(EnumManager.iEnumPropsBigType[3], EnumManager.iEnumDaoJuSecondType[7]
            , EnumManager.iEnumPetThirdType[3]);

        // A null result and an empty array both count as none and give 0.
        if (null != props && props.Length > 0)
        {
            // The tab marker is switched only when a pet GUI is attached, but the 0 or 1 result is
            // returned either way so the badge total stays right without the GUI.
            if (petGUI != null)
            {
                petGUI.SetShowTips(S._("技能"), true);
            }
            return 1;
        }
        else
        {
            if (petGUI != null)
            {
                petGUI.SetShowTips(S._("技能"), false);
            }
            return 0;
        }
    }

    /// <summary>
    /// 计算重置资质显示数量
    /// </summary>
    private int ModifyPetResetAptitudeCount(Pet pet)
    {
        // Refreshes HaveCount from the bag as a side effect, then compares it with the required
        // amount. For example, HaveCount 3 against iNeedCount 3 returns 1, and HaveCount 2 returns
        // 0. A pet without an aptitude reset item gives 0.
        if (pet != null && pet.resetAptitudeGoods != null)
        {
            pet.resetAptitudeGoods.HaveCount = Control.packageManager.GetPropsMoneyCountByID(pet.resetAptitudeGoods.iGoods, 1);

            if (pet.resetAptitudeGoods.HaveCount >= pet.resetAptitudeGoods.iNeedCount)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 计算重置技能显示数量
    /// </summary>
    private int ModifyPetResetSkillCount(Pet pet)
    {
        // Same rule as the aptitude check, applied to the skill reset item: refresh HaveCount,
        // then return 1 only when stock covers iNeedCount.
        if (pet != null && pet.resetSkillGoods != null)
        {
            pet.resetSkillGoods.HaveCount = Control.packageManager.GetPropsMoneyCountByID(pet.resetSkillGoods.iGoods, 1);
            if (pet.resetSkillGoods.HaveCount >= pet.resetSkillGoods.iNeedCount)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }

    }

    /// <summary>
    /// 计算宠物属性道具显示数量
    /// </summary>
    private int ModifyPetPropCount()
    {
        // Counts items that have any stock but reports at most 1. With three items holding 0, 2
        // and 5, iCount becomes 2, the attribute tab marker is switched on, and the method returns
        // 1.
        int iCount = 0;
        if (petProps != null)
        {
            foreach (PetProp prop in petProps)
            {
                // HaveCount is refreshed on every item, not only on the first one with stock, so
                // each item's stored count matches the bag after this call.
                prop.HaveCount = Control.packageManager.GetPropsMoneyCountByID(prop.iGoods, 1);
                iCount += (prop.HaveCount > 0 ? 1 : 0);
            }
        }
        if (petGUI != null)
        {
            petGUI.SetShowTips(S._("属性"), iCount > 0);
        }
        return (iCount > 0 ? 1 : 0);
    }

    /// <summary>
    /// 计算真实的宠物属性值
    /// </summary>
    public void ModifyPetRealAttr()
    {
        // Rebuilds every pet's real stats from scratch: first copy the base stats, then add each
        // equipment's current bonuses. Because it starts from the base each time, calling it
        // repeatedly does not stack bonuses.
        if (null == allPets || allPets.Count <= 0)
        {
            return;
        }
        foreach (Pet pet in allPets)
        {
            pet.iRealAttack = pet.iAttack;
            pet.iRealMaxHP = pet.iMaxHP;
            pet.iRealMaxEnergy = pet.iMaxEnergy;
            pet.iRealDefense = pet.iDefense;
            pet.iRealDodge = pet.iDodge;
            pet.iRealPoFang = pet.iPoFang;
            pet.iRealCrit = pet.iCrit;
            pet.iRealTenacity = pet.iTenacity;
            pet.iRealHit = pet.iHit;
            // CalculateZhanLi is called at this point, while each pet's real stats still equal its
            // base stats.
            pet.CalculateZhanLi();
        }
        // Without equipment data, every pet keeps its base values as its real values.
        if(petEquipment == null)
        {
            return;
        }
        foreach (PetEquipment pEquipment in petEquipment)
        {
            // Equipment with missing or empty current bonuses adds nothing. HandleGetAllPet leaves
            // currAffectAttr unassigned for an item that has no affect entries.
            if (pEquipment == null || pEquipment.currAffectAttr == null || pEquipment.currAffectAttr.Length == 0)
            {
                continue;
            }
            AddEquipmentAttrToPet(pEquipment);
        }
    }

    /// <summary>
    /// 将宠物装备属性添加到宠物身上
    /// </summary>
    private void AddEquipmentAttrToPet(PetEquipment pe)
    {
        // Equipment bonuses apply to every pet in allPets. currAffectAttr and currAffectValue are
        // parallel arrays built together, so index i pairs an attribute code with its value. Codes
        // outside 3 to 11 match no case and are ignored. Example: codes {5, 4} with values {30,
        // 200} add 30 to iRealAttack and 200 to iRealMaxHP of each pet. allPets is non-null here
        // because ModifyPetRealAttr returns early when it is null.
        for (int i = 0; i < pe.currAffectAttr.Length; i++)
        {
            switch (pe.currAffectAttr[i])
            {
                case 3:
                    foreach (Pet pet in allPets)
                    {
                        pet.iRealMaxEnergy += pe.currAffectValue[i];
                    }
                    break;
                case 4:
                    foreach (Pet pet in allPets)
                    {
                        pet.iRealMaxHP += pe.currAffectValue[i];
                    }
                    break;
                case 5:
                    foreach (Pet pet in allPets)
                    {
                        pet.iRealAttack += pe.currAffectValue[i];
                    }
                    break;
                case 6:
                    foreach (Pet pet in allPets)
                    {
                        pet.iRealDefense += pe.currAffectValue[i];
                    }
                    break;
                case 7:
                    foreach (Pet pet in allPets)
                    {
                        pet.iRealPoFang += pe.currAffectValue[i];
                    }
                    break;
                case 8:
                    foreach (Pet pet in allPets)
                    {
                        pet.iRealCrit += pe.currAffectValue[i];
                    }
                    break;
                case 9:
                    foreach (Pet pet in allPets)
                    {
                        pet.iRealTenacity += pe.currAffectValue[i];
                    }
                    break;
                case 10:
                    foreach (Pet pet in allPets)
                    {
                        pet.iRealHit += pe.currAffectValue[i];
                    }
                    break;
                case 11:
                    foreach (Pet pet in allPets)
                    {
                        pet.iRealDodge += pe.currAffectValue[i];
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// 计算宠物装备可升级道具
    /// </summary>
    private int ModifyAllEquipmentPropCount()
    {
        return 0;
    }

    /// <summary>
    /// 计算显示数量
    /// </summary>
    public void ModifyAllPropCount()
    {
        // The badge total is the skill-book flag plus the cultivation-item flag, each 0 or 1, plus
        // the equipment count that ModifyAllEquipmentPropCount returns as 0. The fight GUI
        // therefore receives 0, 1 or 2.
        int iCount = 0;
        // Before the first full pet list, or after FreeData, nothing is computed and 0 is sent,
        // which clears the pet badge.
        if (isHadGetInfo)
        {
            iCount += ComputePetSkillCount();//宠物洗炼技能道具
            iCount += ModifyPetPropCount();//宠物资质技能道具
            iCount += ModifyAllEquipmentPropCount();//宠物装备

            if (null != allPets)
            {
                foreach (Pet pet in allPets)
                {
                    // The return values are dropped here. These calls only refresh each pet's
                    // HaveCount for its two reset items, and the badge total ignores them.
                    ModifyPetResetAptitudeCount(pet);//宠物重置
                    ModifyPetResetSkillCount(pet);//宠物重置
                }
            }
            if (lockPetGoods != null)
            {
                // The lock item's stock is refreshed the same way but does not add to the badge.
                lockPetGoods.HaveCount = Control.packageManager.GetPropsMoneyCountByID(lockPetGoods.iGoods, 1);
            }
        }
        // Called even when isHadGetInfo is false, so the badge is always overwritten with the
        // current total.
        Control.fightGUI.SetNotifyNum(BtnFunc.chongwu, 0, iCount);
    }

    /// <summary>
    /// 读取宠物头像
    /// </summary>
    private void LoadIcon(Pet pet)
    {
        if (pet == null)
        {
            return;
        }
        // Loads the portrait, every learned skill icon and both reset-item icons. FreeIcon
        // releases exactly this set.
        pet.icon = Resource.GetIcon(pet.strIcon, 60, 60, false, false);
        LoadPetSkillIcon(pet);

        // Each reset item may be absent when the server sent fewer than two reset entries, so each
        // one is checked on its own.
        if (pet.resetAptitudeGoods != null)
        {
            pet.resetAptitudeGoods.icon = Resource.GetIcon(pet.resetAptitudeGoods.strIcon, 60, 60, false, false);
        }
        if (pet.resetSkillGoods != null)
        {
            pet.resetSkillGoods.icon = Resource.GetIcon(pet.resetSkillGoods.strIcon, 60, 60, false, false);
        }
    }
    
    /// <summary>
    /// 释放资源图片
    /// </summary>
    public void FreeIcons()
    {
        if (null != petEquipment)
        {
            foreach (PetEquipment pe in petEquipment)
            {
                // For equipment, items, pets and skills, each free is guarded by a non-null icon
                // and followed by nulling it. Running FreeIcons twice therefore does not release
                // those keys twice.
                if (null != pe.icon)
                {
                    Resource.FreeIcon(pe.strIcon);
                    pe.icon = null;
                }
                if (pe.upProps != null)
                {
                    foreach (PetEquipment.LevelUpProp lup in pe.upProps)
                    {
                        if (lup.icon != null)
                        {
                            Resource.FreeIcon(lup.strIcon);
                            lup.icon = null;
                        }
                    }
                }
            }
        }
        if (petProps != null)
        {
            foreach (PetProp prop in petProps)
            {
                if (prop.icon != null)
                {
                    Resource.FreeIcon(prop.strIcon);
                    prop.icon = null;
                }
            }
        }
        // Pet icons go through FreeIcon, which also releases skill and reset-item icons.
        if (null != allPets)
        {
            foreach (Pet p in allPets)
            {
                FreeIcon(p);
            }
        }
        if (lockPetGoods != null)
        {
            Resource.FreeIcon(lockPetGoods.strIcon);
        }
    }

    /// <summary>
    /// 释放自己的技能资源
    /// </summary>
    private void FreePetSkillIcon(Pet pet)
    {
        if (pet != null && pet.skills != null)
        {
            foreach (PetSkill ski in pet.skills)
            {
                // Uses the same skip rule as LoadPetSkillIcon for null entries and non-positive
                // ids, and additionally skips skills whose icon is not loaded.
                if (ski == null || ski.iSkillId <= 0 || ski.icon == null) continue;
                Resource.FreeIcon(ski.strIcon);
                ski.icon = null;
            }
        }
    }

    /// <summary>
    /// 读取自己的技能资源
    /// </summary>
    private void LoadPetSkillIcon(Pet pet)
    {
        if (pet != null && pet.skills != null)
        {
            foreach (PetSkill ski in pet.skills)
            {
                // Non-positive skill ids get no icon, and FreePetSkillIcon skips them the same
                // way, so loading and freeing stay symmetric.
                if (null == ski || ski.iSkillId <= 0)
                {
                    continue;
                }
                ski.icon = Resource.GetIcon(ski.strIcon, 60, 60, false, false);
            }
        }
    }

    /// <summary>
    /// 释放资源图片
    /// </summary>
    private void FreeIcon(Pet pet)
    {
        // Frees by strIcon only when an icon is set, then clears the reference so later calls skip
        // it.
        if (pet.icon != null)
        {
            Resource.FreeIcon(pet.strIcon);
            pet.icon = null;
        }
        //释放技能图片
        FreePetSkillIcon(pet);

        if (pet.resetAptitudeGoods != null && pet.resetAptitudeGoods.icon != null)
        {
            Resource.FreeIcon(pet.resetAptitudeGoods.strIcon);
            pet.resetAptitudeGoods.icon = null;
        }
        if (pet.resetSkillGoods != null && pet.resetSkillGoods.icon != null)
        {
            Resource.FreeIcon(pet.resetSkillGoods.strIcon);
            pet.resetSkillGoods.icon = null;
        }
    }

    /// <summary>
    /// 加载宠物模型
    /// </summary>
    public void LoadPetModels()
    {
        // Null and empty lists both return early; otherwise one model request is made per pet.
        if (null == allPets || allPets.Count < 1)
        {
            return;
        }
        foreach (Pet pet in allPets)
        {
            LoadPetModel(pet);
        }
    }

    /// <summary>
    /// 加载宠物模型
    /// </summary>
    private void LoadPetModel(Pet pet)
    {
        if (pet == null)
        {
            return;
        }
        // Describes the model to spawn. iModelId carries the pet's iRealId, and SetModelShow
        // matches its guid parameter against that same field. iInGUI is set to 751, the value
        // SetModelShow compares guiEvent with before passing the model to PetGUI.
        ModelViewSync mvs = new ModelViewSync();

        mvs.iInGUI = 751;
        mvs.iModelId = pet.iRealId;
        mvs.strModelName = pet.strModel;
        mvs.strName = pet.strName;
        mvs.fSize = pet.fScale;
        mvs.skinColor = pet.skinColor;

        // The spawn goes through the asset manager rather than being built here. The resulting
        // object reaches the pet only when SetModelShow assigns it to modelShow.
        Control.assetManager.SetActorBornAsset(mvs);
    }

    /// <summary>
    /// 释放宠物模型
    /// </summary>
    public void FreePetModels()
    {
        if (null == allPets || allPets.Count < 1)
        {
            return;
        }
        foreach (Pet pet in allPets)
        {
            FreePetModel(pet);
        }
    }

    /// <summary>
    /// 释放宠物模型
    /// </summary>
    private void FreePetModel(Pet pet)
    {
        if (pet == null)
        {
            return;
        }
        // Unity's bool test on a GameObject treats both an unassigned and an already destroyed
        // object as false, so Destroy runs only on a live model.
        if (pet.modelShow)
        {
            GameObject.Destroy(pet.modelShow);
            pet.modelShow = null;
        }
    }

    /// <summary>
    /// 模型展示
    /// </summary>
    public void SetModelShow(int guid, GameObject model, int guiEvent)
    {
        if (null == allPets || allPets.Count < 1)
        {
            return;
        }
        // index counts only the non-null pets passed before the match, so it is the pet's position
        // among non-null entries. For [A, null, B] with guid matching B, index is 1.
        int index = 0;
        foreach (Pet pet in allPets)
        {
            if (pet == null)
            {
                continue;
            }
            if (pet.iRealId == guid)
            {
                // The model is stored on the pet for any guiEvent. Only the PetGUI placement
                // depends on guiEvent being 751.
                pet.modelShow = model;
                if (guiEvent == 751)
                {
                    PetGUI petg = (PetGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetGUI);
                    if (petg != null)
                        petg.SetModel(index, pet.modelShow, pet.fPosY, pet.fPosZ, pet.fRotY);
                }
                // Stops at the first pet with this id; later pets are not examined.
                break;
            }
            else
            {
                index++;
            }
        }
    }

    /// <summary>
    /// 处理获取所有宠物
    /// </summary>
    public void HandleGetAllPet(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            //请求宠物列表

            Message msg = new Message((short)2900);
            // The full-list request has no body. The reply arrives later through the isReq false
            // path with the same method.
            msg.Send();
            msg = null;

            Debuger.Log("获取所有宠物信息");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            // Every reply starts with a short result code; the rest of the layout depends on it.
            int iResult = reMsg.GetShort();
            Debuger.Log("获取所有宠物信息 result = " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    // The existing list is reused, not cleared. A pet whose id is already present
                    // is replaced below, and pets missing from this message stay in the list.
                    if (null == allPets)
                    {
                        allPets = new List<Pet>();
                    }

                    // The minimum life is a single value sent before the pet entries, not part of
                    // each pet.
                    iMinLife = reMsg.GetInt();

                    int count = reMsg.GetShort();
                    // iCurrLightUp is recounted from the isLightUp flags below, so after this
                    // reply it equals the number of lit pets in the message.
                    iCurrLightUp = 0;
                    string petName = string.Empty;
                    Debuger.Log(" 获取所有宠物信息-=-=-=-==  " + count);
                    for (int i = 0; i < count; i++)
                    {
                        Pet pet = new Pet();
                        pet.iRealId = reMsg.GetInt();
                        // A byte of 1 makes isNormalPet false; any other value, including 0, makes
                        // it true.
                        pet.isNormalPet = (reMsg.GetByte() == 1) ? false : true;
                        pet.fScale = reMsg.GetFloat();
                        pet.strName = reMsg.GetString();
                        // petName ends up holding the last pet's name, which the tip uses when
                        // iResult is not 0.
                        petName = pet.strName;
                        pet.strModel = reMsg.GetString();
                        pet.strIcon = reMsg.GetString();
                        pet.iLevel = reMsg.GetInt();
                        pet.isBattleState = (reMsg.GetByte() == 1);
                        pet.isInBattle = (reMsg.GetByte() == 1);
                        pet.isLightUp = (reMsg.GetByte() == 1);
                        if (pet.isLightUp)
                        {
                            iCurrLightUp++;
                        }
                        pet.iLife = reMsg.GetInt();
                        pet.iMaxLife = reMsg.GetInt();

                        // Cost type and amount for refilling life. HandleCallPet's -4 branch reads
                        // a cost from its own reply instead.
                        pet.iFullLifeCostType = reMsg.GetByte();
                        pet.iFullLifeCostValue = reMsg.GetInt();//寿命价格

                        pet.iCurExpe = reMsg.GetInt();
                        pet.iUpdateExpe = reMsg.GetInt();
                        pet.iMaxHP = reMsg.GetInt();
                        pet.iRecoveryHP = reMsg.GetInt();
                        pet.iMaxEnergy = reMsg.GetInt();
                        pet.iRecoveryEnergy = reMsg.GetInt();
                        pet.iAttack = reMsg.GetInt();
                        pet.iDefense = reMsg.GetInt();
                        pet.iPoFang = reMsg.GetInt();
                        pet.iHit = reMsg.GetInt();
                        pet.iDodge = reMsg.GetInt();
                        pet.iCrit = reMsg.GetInt();
                        pet.iTenacity = reMsg.GetInt();
                        pet.fMoveSpeed = reMsg.GetFloat();
                        // These values are read and thrown away to keep the read position aligned
                        // with the server layout. Removing any of these reads would shift every
                        // later field.
                        reMsg.GetFloat();//pet.fAttackProc 
                        reMsg.GetInt();//pet.fAttackSpeed;
                        reMsg.GetFloat();//pet.fSkinColorR;
                        reMsg.GetFloat();//pet.fSkinColorG;
                        reMsg.GetFloat();//pet.fSkinColorB;
                        reMsg.GetFloat();//pet.fSkinColorA;

                        // Colour channels arrive as ints on a 0 to 255 scale. C# evaluates the
                        // arguments left to right, so the order is R, G, B, A. Example: 255, 128,
                        // 0, 255 gives (1, about 0.502, 0, 1).
                        pet.skinColor = new Color(reMsg.GetInt() / 255.0f, reMsg.GetInt() / 255.0f, reMsg.GetInt() / 255.0f, reMsg.GetInt() / 255.0f);

                        pet.fPosY = reMsg.GetFloat();
                        pet.fPosZ = reMsg.GetFloat();
                        pet.fRotY = reMsg.GetFloat();
                        // Read before the skill count because it precedes the skill list in the
                        // layout.
                        pet.iMaxActiveSkillsCount = reMsg.GetByte();
                        int skillCount = reMsg.GetShort();
                        pet.skills = new List<PetSkill>();
                        pet.passivitySkills = new List<PetSkill>();
                        pet.activeSkills = new List<PetSkill>();
                        // Each skill goes into skills and into exactly one of passivitySkills or
                        // activeSkills, based on its type byte. A type of 0 sets isNormal and
                        // marks the skill passive; any other value makes it active. The same
                        // PetSkill object sits in both lists, so changes to it show in both.
                        for (int j = 0; j < skillCount; j++)
                        {
                            PetSkill s = new PetSkill();
                            s.iSkillId = reMsg.GetInt();
                            //==0为被动技能，1为主动技能
                            s.isNormal = reMsg.GetByte() == 0;
                            s.strName = reMsg.GetString();
                            s.strIcon = reMsg.GetString();
                            s.Quality = reMsg.GetByte();
                            s.strDes = reMsg.GetString();
                            s.iBookID = reMsg.GetInt();
                            if (s.isNormal)
                                pet.passivitySkills.Add(s);//被动技能
                            else
                                pet.activeSkills.Add(s);

                            pet.skills.Add(s);
                        }
                        //资质
                        int proCount = reMsg.GetShort();
                        // Each aptitude entry is a byte, three ints and a trailing byte, all
                        // passed straight to SetAptitude. Argument evaluation order matches the
                        // read order.
                        for (int m = 0; m < proCount; m++)
                        {
                            pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetByte());
                        }
                        //洗炼需要的道具
                        int goodsCount = reMsg.GetShort();
                        // Reset items are positional. Entry 0 is the aptitude reset item, entry 1
                        // is the skill reset item, and any further entries are read and dropped.
                        // With goodsCount 0 or 1, the missing items are not assigned here.
                        for (int j = 0; j < goodsCount; j++)
                        {
                            if (j == 0)//资质洗炼
                            {
                                pet.resetAptitudeGoods = new PetProp();
                                pet.resetAptitudeGoods.iGoods = reMsg.GetInt();
                                pet.resetAptitudeGoods.strIcon = reMsg.GetString();
                                pet.resetAptitudeGoods.strName = reMsg.GetString();
                                pet.resetAptitudeGoods.iNeedCount = reMsg.GetInt();
                            }
                            else if (j == 1)//技能洗炼
                            {
                                pet.resetSkillGoods = new PetProp();
                                pet.resetSkillGoods.iGoods = reMsg.GetInt();
                                pet.resetSkillGoods.strIcon = reMsg.GetString();
                                pet.resetSkillGoods.strName = reMsg.GetString();
                                pet.resetSkillGoods.iNeedCount = reMsg.GetInt();
                            }
                            else
                            {
                                reMsg.GetInt();//prop.iGoods
                                reMsg.GetString();//prop.strIcon
                                reMsg.GetString();//prop.strName
                                reMsg.GetInt();//prop.iNeedCount
                            }
                        }

                        // Remove inside the foreach is followed at once by break, so the loop ends
                        // before the List enumerator, which rejects a changed list, advances
                        // again.
                        foreach (Pet p in allPets)
                        {
                            if (pet.iRealId == p.iRealId)
                            {
                                allPets.Remove(p);
                                break;
                            }
                        }

                        // The new object is always appended, so an updated pet moves to the end of
                        // the list. The index SetModelShow computes follows this order.
                        allPets.Add(pet);
                    }
                    int equipmentCount = reMsg.GetShort();
                    // The equipment array is rebuilt from scratch. Its length is whatever the
                    // server sends and is not capped by MAX_PET_EQUIPMENT.
                    petEquipment = new PetEquipment[equipmentCount];
                    for (int i = 0; i < equipmentCount; i++)
                    {
                        petEquipment[i] = new PetEquipment();
                        petEquipment[i].iType = reMsg.GetByte();
                        petEquipment[i].strName = reMsg.GetString();
                        petEquipment[i].strIcon = reMsg.GetString();
                        petEquipment[i].iLevel = reMsg.GetInt();
                        petEquipment[i].iNextLevel = reMsg.GetInt();
                        petEquipment[i].needPlayerLevel = reMsg.GetInt();
                        // Each affect entry carries an attribute code, its current bonus and its
                        // next-level bonus, always read as one triple.
                        int affectCount = reMsg.GetShort();
                        List<byte> currAffect = new List<byte>();
                        List<byte> nextAffect = new List<byte>();
                        List<int> currAffectValue = new List<int>();
                        List<int> nextAffectValue = new List<int>();
                        petEquipment[i].strCurrAffect = string.Empty;
                        petEquipment[i].strNextAffect = string.Empty;
                        int currIndex = 0;
                        int nextIndex = 0;
                        for (int j = 0; j < affectCount; j++)
                        {
                            byte attr = reMsg.GetByte();
                            int curr = reMsg.GetInt();
                            int next = reMsg.GetInt();
                            // Clamp keeps the code inside strEnumAttrName. With 20 names, a code
                            // of 25 becomes 19 and a code of 0 stays 0. The clamped code is also
                            // what goes into the affect arrays and what AddEquipmentAttrToPet
                            // later switches on.
                            attr = (byte)Mathf.Clamp(attr, 0, EnumManager.strEnumAttrName.Count - 1);
                            // A bonus appears in the current list only when its value is positive.
                            // Zero or negative values are left out of both the array and the text.
                            if (curr > 0)
                            {
                                currAffect.Add(attr);
                                currAffectValue.Add(curr);
                                // Entries are joined by two spaces, and a newline follows every
                                // second entry. Bonuses A +5, B +3 and C +2 give "A +5  B +3", a
                                // newline, then "  C +2", because the separator is still added
                                // after the newline.
                                if (petEquipment[i].strCurrAffect != string.Empty)
                                {
                                    petEquipment[i].strCurrAffect += "  ";
                                }
                                petEquipment[i].strCurrAffect += string.Format("{0} +{1}", EnumManager.strEnumAttrName[attr], curr);
                                currIndex++;
                                if (currIndex % 2 == 0)
                                {
                                    petEquipment[i].strCurrAffect += "\n";
                                }
                            }
                            // The next-level text follows the same rules with its own counter, so
                            // current and next lines can break at different entries.
                            if (next > 0)
                            {
                                nextAffect.Add(attr);
                                nextAffectValue.Add(next);
                                if (petEquipment[i].strNextAffect != string.Empty)
                                {
                                    petEquipment[i].strNextAffect += "  ";
                                }
                                petEquipment[i].strNextAffect += string.Format("{0} +{1}", EnumManager.strEnumAttrName[attr], next);
                                nextIndex++;
                                if (nextIndex % 2 == 0)
                                {
                                    petEquipment[i].strNextAffect += "\n";
                                }
                            }
                            // The arrays are rebuilt from the lists on every pass, so after the
                            // loop they hold every bonus. With affectCount 0 the loop never runs,
                            // so neither the arrays nor the max-level text are assigned here.
                            petEquipment[i].currAffectAttr = currAffect.ToArray();
                            petEquipment[i].currAffectValue = currAffectValue.ToArray();
                            petEquipment[i].nextAffectAttr = nextAffect.ToArray();
                            petEquipment[i].nextAffectValue = nextAffectValue.ToArray();
                            // A negative iNextLevel replaces the next-level text with the
                            // max-level label.
                            if (petEquipment[i].iNextLevel < 0)
                            {
                                petEquipment[i].strNextAffect = S._("已满级");
                            }
                        }

                        int upPropsCount = reMsg.GetShort();
                        // Level-up items are rebuilt for each equipment, and their icons stay
                        // unloaded until LoadIcons runs.
                        petEquipment[i].upProps = new PetEquipment.LevelUpProp[upPropsCount];
                        for (int j = 0; j < upPropsCount; j++)
                        {
                            petEquipment[i].upProps[j] = new PetEquipment.LevelUpProp();
                            petEquipment[i].upProps[j].iProp = reMsg.GetInt();
                            petEquipment[i].upProps[j].strIcon = reMsg.GetString();
                            petEquipment[i].upProps[j].strName = reMsg.GetString();
                            petEquipment[i].upProps[j].iNeedCount = reMsg.GetInt();
                        }
                    }

                    int propCount = reMsg.GetShort();
                    // A propCount of 0 still gives an empty, non-null array, so ModifyPetPropCount
                    // loops zero times and reports 0.
                    petProps = new PetProp[propCount];
                    if (propCount > 0)
                    {
                        for (int i = 0; i < propCount; i++)
                        {
                            petProps[i] = new PetProp();
                            // The int is cast directly to EPetAttribute, so a value outside the
                            // enum is stored as it is.
                            petProps[i].AffectType = (EPetAttribute)reMsg.GetInt();
                            petProps[i].AffectAptitude = reMsg.GetByte();
                            petProps[i].iGoods = reMsg.GetInt();
                            petProps[i].strName = reMsg.GetString();
                            petProps[i].strIcon = reMsg.GetString();
                            petProps[i].iUseCount = reMsg.GetInt();
                            petProps[i].iAffectValue = reMsg.GetInt();
                        }
                    }
                    // The minimum ratio comes before the maximum in the layout.
                    fMinAptitudeRatio = reMsg.GetFloat();
                    fMaxAptitudeRatio = reMsg.GetFloat();

                    // The lock item is replaced on every full reply. Note its read order: name
                    // before icon, the reverse of the reset items above.
                    lockPetGoods = new PetProp();
                    lockPetGoods.iGoods = reMsg.GetInt();
                    lockPetGoods.strName = reMsg.GetString();
                    lockPetGoods.strIcon = reMsg.GetString();
                    lockPetGoods.iQuality = reMsg.GetByte();
                    lockPetGoods.iNeedCount = reMsg.GetInt();
                    // One trailing byte is read and dropped before the light-up limit.
                    reMsg.GetByte();

                    iMaxLightUp = reMsg.GetByte();
                    //获取宠物表里的数量
                    if (0 == iResult)
                    {
                        // Marks data as loaded, which enables the counts in ModifyAllPropCount,
                        // and asks an open PetGUI to load models and icons.
                        isHadGetInfo = true;

                        PetGUI petgui = (PetGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetGUI);
                        if(petgui != null)
                            petgui.LoadPetResource();//加载所有宠物模型，icon

                        // A result of 0 sets the count to this message's pet count. Any other
                        // value that reaches this case adds count to the total and shows the last
                        // pet's name in a tip.
                        iCurrPetCount = count;
                    }
                    else
                    {
                        iCurrPetCount += count;
                        strInfo = string.Format(S._("获得宠物 {0}"), petName);
                    }
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("获取所有宠物数据,操作失败! (错误码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("获取所有宠物数据,服务器错误!(错误码 : -2)");
                    break;
            }
            // Only the error branches and the non-zero success branch fill strInfo; an empty
            // string means no tip is shown.
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理改名
    /// </summary>
    public void HandleChangeName(bool isReq, int guid, string newName, Message reMsg = null)
    {
        if (isReq)
        {
            //改名

            Message msg = new Message((short)2908);

            // The request carries the pet id, then the new name. The success reply echoes the id
            // before the accepted name.
            msg.PutInt(guid);
            msg.PutString(newName);

            msg.Send();
            msg = null;

            Debuger.Log("宠物改名 " + newName);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            // Without a pet list the reply is dropped completely, including any error tip.
            if (null == allPets)
            {
                return;
            }
            int iResult = reMsg.GetShort();
            Debuger.Log("宠物改名回复 result = " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    //修改
                    int _guid = reMsg.GetInt();

                    foreach (Pet pet in allPets)
                    {
                        if (pet != null && pet.iRealId == _guid)
                        {
                            // The name is read only when a matching pet is found; nothing follows
                            // it in the reply, so no later read depends on it.
                            pet.strName = reMsg.GetString();
                            // The in-world display of the current pet is renamed too, matched by
                            // iBaseId against the reply id.
                            if (CurrPetState != null && CurrPetState.iBaseId == _guid)
                            {
                                CurrPetState.Draw.ModifyName(pet.strName);
                            }
                            break;
                        }
                    }
                    strInfo = S._("宠物改名成功!");
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("获宠物改名,操作失败! (错误码:-1)");
                    break;
                case -3:
                    strInfo = S._("宠物不存在");
                    break;
                case -4:
                    strInfo = S._("存在非法字符,请重试!");
                    break;
                // Any result not matched above shows the generic server-error tip.
                default:
                    strInfo = S._("宠物改名,服务器错误! (错误码:-2)");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }


    /// <summary>
    /// 处理获取经验
    /// </summary>
    public void HandleGetExpe(bool isReq, Message reMsg)
    {
        if (reMsg == null)
        {
            return;
        }
        int iResult = reMsg.GetShort();
        Debuger.Log("获得经验回复 result = " + iResult);
        string strInfo = string.Empty;

        switch (iResult)
        {
            case (int)EGS_RESULT.eSUCCEED:
                int guid = reMsg.GetInt();
                int level = reMsg.GetShort();
                int iCurExpe = reMsg.GetInt();
                int iUpExpe = reMsg.GetInt();
                int iNewLife = reMsg.GetInt();
                // The summoned pet's static level and experience are updated only when the id
                // matches iCurrPetId, which HandleCallPet sets to -1 on recall.
                if (guid == iCurrPetId)
                {
                    iCurrPetLevel = level;
                    iCurrPetExp = iCurExpe;
                    iCurrPetUpExp = iUpExpe;
                }
                if (null == allPets)
                {
                    // Without a list, the statics above are still updated; only the per-pet update
                    // is skipped.
                    break;
                }
                foreach (Pet pet in allPets)
                {
                    if (pet != null && pet.iRealId == guid)
                    {
                        // CurrPetState gets the new level only when the level really changed and
                        // the state belongs to this pet.
                        if (pet.iLevel != level && CurrPetState != null && CurrPetState.iBaseId == guid)
                        {
                            CurrPetState.iLevel = level;
                        }                        
                        // Life is compared before it is overwritten. The tip appears only on a
                        // strict increase, for example from 40 to 55, and not from 55 to 55.
                        if (pet.iLife < iNewLife)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(1, S._("宠物寿命增加！"), false));
                        }
                        pet.iLife = iNewLife;
                        // Example: iLife 30 with iMaxLife 120 gives fLifeRatio 0.25.
                        pet.fLifeRatio = (float)pet.iLife / (float)pet.iMaxLife;
                        pet.iLevel = level;
                        pet.iCurExpe = iCurExpe;
                        pet.iUpdateExpe = iUpExpe;
                        // The pet panel refresh runs after all fields are set, so it sees the new
                        // level, life and experience together.
                        if (petGUI != null)
                        {
                            petGUI.ModifyCurrPetInfo();
                        }
                        break;
                    }
                }
                break;
            case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                strInfo = S._("宠物获得经验同步,操作失败!(错误代码:-1)");
                break;
            case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                strInfo = S._("宠物获得经验同步,服务器错误!(错误代码:-2)");
                break;
            case -3:
                strInfo = S._("道具不足!");
                break;
            case -5:
                strInfo = S._("该宠物等级已达上限");
                break;
            case -4:
                strInfo = S._("宠物等级无法超过玩家等级");
                break;
            case -6:
                strInfo = S._("寿命已满！");
                break;
            case -7:
                strInfo = S._("资质已满！");
                break;
            case -8:
                strInfo = S._("道具可用次数已用完！");
                break;
        }
        if (strInfo != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
        }
    }

    /// <summary>
    /// 处理资质洗炼
    /// </summary>
    public void HandleResetAptitude(bool isReq, int guid, Message reMsg = null)
    {
        if (isReq)
        {
            //洗炼

            Message msg = new Message((short)2901);

            msg.PutInt(guid);

            msg.Send();
            msg = null;

            Debuger.Log("宠物资质洗炼  = " + guid);
            MessageHandler.EnableSendingStatus(12901);

        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            if (null == allPets)
            {
                return;
            }

            int iResult = reMsg.GetShort();
            Debuger.Log("宠物资质洗炼 result = " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    Statistics.UseItem(string.Format("{0}|{1}|{2}|{3}", 1, "宠物资质洗炼", 1, "宠物资质洗炼"));

                    // Reply layout: pet id, eleven base stats in the same order as the full list,
                    // then the aptitude entries.
                    int guid2 = reMsg.GetInt();
                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == guid2)
                        {
                            // Only base stats are written here; the real stats are rebuilt by
                            // ModifyPetRealAttr after the loop.
                            pet.iMaxHP = reMsg.GetInt();
                            pet.iRecoveryHP = reMsg.GetInt();
                            pet.iMaxEnergy = reMsg.GetInt();
                            pet.iRecoveryEnergy = reMsg.GetInt();
                            pet.iAttack = reMsg.GetInt();
                            pet.iDefense = reMsg.GetInt();
                            pet.iPoFang = reMsg.GetInt();
                            pet.iHit = reMsg.GetInt();
                            pet.iDodge = reMsg.GetInt();
                            pet.iCrit = reMsg.GetInt();
                            pet.iTenacity = reMsg.GetInt();
                            int proCount = reMsg.GetShort();
                            for (int j = 0; j < proCount; j++)
                            {
                                // This reply carries four fields per aptitude, so the fifth
                                // SetAptitude argument is fixed at 0, while the full list and
                                // HandleUseProp read it from the message.
                                pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetInt(), 0);
                            }
                            if (petGUI != null)
                            {
                                // Skill icons and the panel are refreshed only when a PetGUI is
                                // attached.
                                LoadPetSkillIcon(pet);
                                petGUI.ModifyCurrPetInfo();
                            }
                            break;
                        }
                    }
                    // Recomputes real stats for all pets, because equipment bonuses are added on
                    // top of the new base values.
                    ModifyPetRealAttr();
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("宠物资质洗炼,操作失败(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("宠物资质洗炼,服务器错误(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("洗炼道具不足！");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理技能洗炼
    /// </summary>
    public void HandleResetSkill(bool isReq, int guid, Message reMsg = null)
    {
        if (isReq)
        {
            //洗炼

            Message msg = new Message((short)2916);

            msg.PutInt(guid);

            msg.Send();
            msg = null;

            Debuger.Log("宠物主动技能洗炼  = " + guid);
            MessageHandler.EnableSendingStatus(12916);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            if (null == allPets)
            {
                return;
            }
            int iResult = reMsg.GetShort();
            Debuger.Log("宠物洗炼 result = " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    Statistics.UseItem(string.Format("{0}|{1}|{2}|{3}", 1, "宠物技能洗炼", 1, "宠物技能洗炼"));

                    int guid2 = reMsg.GetInt();
                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == guid2)
                        {
                            // Old skill icons are freed before the lists are emptied, because
                            // FreePetSkillIcon walks pet.skills and would find nothing afterwards.
                            FreePetSkillIcon(pet);//释放自己原来的技能
                            pet.skills.Clear();
                            
                            int skillCount = reMsg.GetShort();
                            pet.skills.Clear();
                            pet.passivitySkills.Clear();
                            pet.activeSkills.Clear();
                            // Skill entries in this reply have no book id field, unlike the full
                            // list, so iBookID of these skills is not set here. The passive or
                            // active split follows the same type-byte rule.
                            for (int j = 0; j < skillCount; j++)
                            {
                                PetSkill s = new PetSkill();
                                s.iSkillId = reMsg.GetInt();
                                //==0为被动技能，1为主动技能
                                s.isNormal = reMsg.GetByte() == 0;
                                s.strName = reMsg.GetString();
                                s.strIcon = reMsg.GetString();
                                s.Quality = reMsg.GetByte();
                                s.strDes = reMsg.GetString();

                                if (s.isNormal)
                                    pet.passivitySkills.Add(s);//被动技能
                                else
                                    pet.activeSkills.Add(s);

                                pet.skills.Add(s);
                            }
                            // New skill icons load only with an attached PetGUI. Otherwise they
                            // stay unloaded until LoadIcons runs.
                            if (petGUI != null)
                            {
                                LoadPetSkillIcon(pet);
                                petGUI.ModifyCurrPetInfo();
                            }
                            break;
                        }
                    }
                    // The success tip is opened directly rather than through strInfo, so it shows
                    // with the short tip style.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1, S._("洗炼成功！"), false));
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("宠物技能洗炼,操作失败(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("宠物技能洗炼,服务器错误(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("洗炼道具不足！");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理设置状态
    /// </summary>
    public void HandleSetState(bool isReq, int guid, byte battle, Message reMsg = null)
    {
        if (isReq)
        {
            // Being dead blocks only a request to go into battle (battle 1). A request to rest is
            // still sent.
            if (PlayerManager.playerState.IsDead && battle == 1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("你已死亡！"), false));
            }
            else
            {
                Message msg = new Message((short)2905);

                msg.PutInt(guid);
                msg.PutByte(battle);

                msg.Send();
                msg = null;

                Debuger.Log("设置宠物出战（1:出战 0 :休息）：设置为：" + battle);
            }

        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            if (null == allPets)
            {
                return;
            }
            int iResult = reMsg.GetShort();
            Debuger.Log("设置宠物出战回复 result = " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    int guid2 = reMsg.GetInt();
                    //设置状态成功

                    bool isBattle = (reMsg.GetByte() == 1);
                    // A rest reply changes only the named pet. A battle reply sets the named pet
                    // to battle and every other pet to rest, so at most one pet has isBattleState
                    // true afterwards.
                    if (!isBattle)

                    {
                        foreach (Pet pet in allPets)
                        {
                            if (pet.iRealId == guid2)
                            {
                                //设置为休息状态
                                pet.isBattleState = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (Pet pet in allPets)
                        {
                            if (pet.iRealId == guid2)
                            {
                                //设置为出战状态
                                pet.isBattleState = true;
                            }
                            else
                            {
                                //其他宠物为休息状态
                                pet.isBattleState = false;
                            }
                        }
                    }

                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("设置宠物出战状态,操作失败!(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("设置宠物出战状态,服务器错误!(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("宠物不存在!");
                    break;
                case -4:
                    strInfo = S._("请先将宠物召回!");
                    break;
                case -5:
                    strInfo = S._("宠物寿命值不足，无法参战!");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理放生宠物
    /// </summary>
    public void HandleRealesePet(bool isReq, int guid, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)2909);

            msg.PutInt(guid);

            msg.Send();
            msg = null;

            Debuger.Log("放生宠物");

        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            if (null == allPets)
            {
                return;
            }

            // This handler opens its tips directly in each branch instead of collecting them in
            // strInfo.
            int iResult = reMsg.GetShort();
            Debuger.Log("放生宠物 result = " + iResult);

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    int guid2 = reMsg.GetInt();
                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == guid2)
                        {
                            // The model and icons are freed before removal so that no loaded
                            // resource stays on a pet that is no longer in the list.
                            FreePetModel(pet);//释放模型资源
                            FreeIcon(pet);//释放icon资源
                            allPets.Remove(pet);
                            // The pet count is kept in step with the removal. The break right
                            // after it ends the loop before the changed list is enumerated again.
                            --iCurrPetCount;
                            PetGUI petgui = (PetGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetGUI);
							if(petgui != null)
                            petgui.ReleasePet(guid2);
                            break;
                        }
                    }
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("宠物放生，操作失败!(错误代码:-1)"), CommonText.textColors[7], false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("背包空间不足，无法放生!"), false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("锁定状态的宠物不能放生!"), false));
                    break;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("已召唤出来的宠物不能放生!"), false));
                    break;
                // Any result not matched above, including the server-error code, shows the generic
                // server-error tip.
                default:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("宠物放生，服务器错误!(错误代码:-2)"), CommonText.textColors[7], false));
                    break;
            }
        }
    }

    /// <summary>
    /// 处理点亮宠物
    /// </summary>
    public void HandleLightUp(bool isReq, int guid, byte type, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)2914);
            // The request carries the pet id and a type byte, which the reply answers with the
            // resulting lit state.
            msg.PutInt(guid);
            msg.PutByte(type);

            msg.Send();
            msg = null;

            Debuger.Log("点亮");
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            if (null == allPets)
            {
                return;
            }
            int iResult = reMsg.GetShort();
            Debuger.Log("点亮 result = " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    int guid2 = reMsg.GetInt();
                    bool isLight = (reMsg.GetByte() == 1);
                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == guid2)
                        {
                            // iCurrLightUp changes only on a real flip: lit to unlit decrements
                            // it, and unlit to lit increments it. A reply that repeats the current
                            // state leaves both the flag and the counter unchanged.
                            if (pet.isLightUp)
                            {
                                if (!isLight)
                                {
                                    --iCurrLightUp;
                                    pet.isLightUp = isLight;
                                }
                            }
                            else
                            {
                                if (isLight)
                                {
                                    ++iCurrLightUp;
                                    pet.isLightUp = isLight;
                                }
                            }
                        }
                    }
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("点亮宠物,操作失败!(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("点亮宠物,服务器错误!(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("点亮宠物超过最大值!");
                    break;
                case -4:
                    strInfo = S._("不能点亮同种宠物!");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }
    /// <summary>
    /// 点亮属性同步
    /// </summary>
    public void HandleLightUpAttrSync(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)2915);
            msg.Send();
            msg = null;
            Debuger.Log("点亮属性同步");
        }
        else
        {
            // Only success is handled; any other result is ignored without a tip.
            int iResult = reMsg.GetShort();
            if (iResult == (int)EGS_RESULT.eSUCCEED)
            {
                iMaxLightUp = reMsg.GetByte();
                short count = reMsg.GetShort();
                Dictionary<string, int> dic = new Dictionary<string, int>();
                for (int i = 0; i < count; i++)
                {
                    byte type = reMsg.GetByte();
                    int value = reMsg.GetInt();
                    float percent = reMsg.GetFloat();
                    // percent is a fraction shown times 100, so 0.25 gives a label such as
                    // "name：(25%)". Dictionary.Add throws on a repeated key, so two entries with
                    // the same attribute and percent in one reply raise an exception.
                    string info = string.Format("{0}：({1}%)", EnumManager.strEnumAttrName[type], percent * 100);
                    dic.Add(info, value);
                }
                PetLightAttrGUI petLight = (PetLightAttrGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetLightAttrGUI);
                if (petLight != null)
                {
                    petLight.InitAttrAdded(dic);
                }
                // The dictionary is cleared after InitAttrAdded returns, so the GUI has to copy
                // what it needs during that call.
                dic.Clear();
                dic = null;
            }
        }
    }

    /// <summary>
    /// 处理锁住
    /// </summary>
    public void HandleLockPet(bool isReq, short guid, byte type, Message reMsg)
    {

    }

    /// <summary>
    /// 处理使用宠物蛋
    /// </summary>
    public void HandleUseEgg(bool isReq, long propId, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)2910);

            // The egg is identified by a long item id, unlike the int pet ids used elsewhere.
            msg.PutLong(propId);
            msg.Send();
            Debuger.Log("使用宠物蛋 id= " + propId);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            int iResult = reMsg.GetShort();
            Debuger.Log("使用宠物蛋 result = " + iResult);
            string strInfo = string.Empty;

            // A success code, like any unlisted code, matches no case here and shows nothing.
            switch (iResult)
            {
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("宠物孵化，操作失败!(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("宠物孵化，服务器错误!(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("角色等级不足！");
                    break;
                case -4:
                    strInfo = S._("角色携带宠物已达上限！");
                    break;
                case -5:
                    strInfo = S._("物品不存在！");
                    break;            
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 宠物使用道具
    /// </summary>
    public void HandleUseProp(bool isReq, int guid, int propid, short number, Message reMsg = null)
    {
        if (isReq)
        {
            // The request carries the pet id, the item id and a short count of items to use.
            Message msg = new Message((short)2903);
            msg.PutInt(guid);
            msg.PutInt(propid);
            msg.PutShort(number);

            msg.Send();
            Debuger.Log("使用道具  type = " + propid + " number=" + number);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            if (null == allPets)
            {
                return;
            }

            int iResult = reMsg.GetShort();
            Debuger.Log("使用道具 result = " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    int guid2 = reMsg.GetInt();
                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == guid2)
                        {
                            pet.iMaxHP = reMsg.GetInt();
                            pet.iRecoveryHP = reMsg.GetInt();
                            pet.iMaxEnergy = reMsg.GetInt();
                            pet.iRecoveryEnergy = reMsg.GetInt();
                            pet.iAttack = reMsg.GetInt();
                            pet.iDefense = reMsg.GetInt();
                            pet.iPoFang = reMsg.GetInt();
                            pet.iHit = reMsg.GetInt();
                            pet.iDodge = reMsg.GetInt();
                            pet.iCrit = reMsg.GetInt();
                            pet.iTenacity = reMsg.GetInt();
                            int proCount = reMsg.GetShort();
                            for (int j = 0; j < proCount; j++)
                            {
                                // Unlike the reset reply, this reply carries the trailing aptitude
                                // byte, so five fields are read per entry.
                                pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetByte());
                            }
                            if (petGUI != null)
                            {
                                petGUI.ModifyCurrPetInfo();
                            }
                        }
                    }
                    // Real stats for all pets are rebuilt after the base stats change.
                    ModifyPetRealAttr();
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("培养宠物,操作失败!(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("培养宠物,服务器错误!(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("培养需求道具不足！");
                    break;
                case -4:
                    strInfo = S._("等级不能超过角色等级！");
                    break;
                case -5:
                    strInfo = S._("宠物已满级！");
                    break;
                case -6:
                    strInfo = S._("寿命已满！");
                    break;
                case -7:
                    strInfo = S._("资质已满！");
                    break;
                case -8:
                    strInfo = S._("道具可用次数已用完！");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 宠物寿命补满
    /// </summary>
    public void FullLife(bool isReq, int petID, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)2917);
            msg.PutInt(petID);
            msg.Send();
            Debuger.Log("请求为宠物补满寿命  petID = " + petID);
        }
        else
        {
            if (reMsg == null)
            {
                return;
            }

            int iResult = reMsg.GetShort();
            Debuger.Log("补满寿命 result = " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    int petId = reMsg.GetInt();
                    Debuger.Log("补满寿命 petId = " + petId);
                    int needMoneyType = reMsg.GetByte();
                    int needMoneyValue = reMsg.GetInt();
                    // The cost comes from the reply and is deducted locally as a negative amount.
                    // Type 2 with value 50 becomes AddOrReduceEconomicValue(type 2, -50, ...).
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)needMoneyType, -needMoneyValue, 1, "补满宠物寿命");//扣钱
                    // A summon request with type 1 is then sent at once through the shared
                    // PetManager on PlayerManager, so refilling life leads straight into
                    // summoning. If the player is dead, that request shows the death tip instead
                    // of sending.
                    PlayerManager.petManager.HandleCallPet(true, 1, null);
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("培养宠物,操作失败!(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("培养宠物,服务器错误!(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("需求货币不足！");
                    break;
                case -4:
                    strInfo = S._("寿命已满！");
                    break;   
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 处理宠物属性同步
    /// </summary>
    /// <param name="reMsg"></param>
    public void HandleAttrSync(Message reMsg)
    {
        // Only result 0 is handled: it announces a newly obtained pet. Other results are ignored.
        int iResult = reMsg.GetShort();
        if (iResult == 0)
        {
            //获得了新宠物
            Pet pet = new Pet();
            pet.iRealId = reMsg.GetInt();
            pet.isNormalPet = (reMsg.GetByte() == 1) ? false : true;
            pet.fScale = reMsg.GetFloat();
            pet.strName = reMsg.GetString();
            pet.strModel = reMsg.GetString();
            pet.strIcon = reMsg.GetString();
            pet.iLevel = reMsg.GetInt();
            pet.isBattleState = (reMsg.GetByte() == (byte)1);
            pet.isInBattle = (reMsg.GetByte() == (byte)1);
            // The layout differs from the full list: iMinLife comes here after the two battle
            // flags, and there is no light-up byte. The two parsers cannot share code without
            // allowing for this.
            iMinLife = reMsg.GetInt();
            pet.iLife = reMsg.GetInt();
            pet.iMaxLife = reMsg.GetInt();

            pet.iFullLifeCostType = reMsg.GetByte();
            pet.iFullLifeCostValue = reMsg.GetInt();//寿命价格

            pet.iCurExpe = reMsg.GetInt();
            pet.iUpdateExpe = reMsg.GetInt();
            pet.iMaxHP = reMsg.GetInt();
            pet.iRecoveryHP = reMsg.GetInt();
            pet.iMaxEnergy = reMsg.GetInt();
            pet.iRecoveryEnergy = reMsg.GetInt();
            pet.iAttack = reMsg.GetInt();
            pet.iDefense = reMsg.GetInt();
            pet.iPoFang = reMsg.GetInt();
            pet.iHit = reMsg.GetInt();
            pet.iDodge = reMsg.GetInt();
            pet.iCrit = reMsg.GetInt();
            pet.iTenacity = reMsg.GetInt();
            pet.fMoveSpeed = reMsg.GetFloat();
            reMsg.GetFloat();//pet.fAttackProc 
            reMsg.GetInt();//pet.fAttackSpeed;
            reMsg.GetFloat();//pet.fSkinColorR;
            reMsg.GetFloat();//pet.fSkinColorG;
            reMsg.GetFloat();//pet.fSkinColorB;
            reMsg.GetFloat();//pet.fSkinColorA;

            pet.skinColor = new Color(reMsg.GetInt() / 255.0f, reMsg.GetInt() / 255.0f, reMsg.GetInt() / 255.0f, reMsg.GetInt() / 255.0f);

            pet.fPosY = reMsg.GetFloat();
            pet.fPosZ = reMsg.GetFloat();
            pet.fRotY = reMsg.GetFloat();
            pet.iMaxActiveSkillsCount = reMsg.GetByte();
            int skillCount = reMsg.GetShort();
            pet.skills = new List<PetSkill>();
            pet.passivitySkills = new List<PetSkill>();
            pet.activeSkills = new List<PetSkill>();
            for (int j = 0; j < skillCount; j++)
            {
                PetSkill s = new PetSkill();
                s.iSkillId = reMsg.GetInt();
                //==0为被动技能，1为主动技能
                s.isNormal = reMsg.GetByte() == 0;
                s.strName = reMsg.GetString();
                s.strIcon = reMsg.GetString();
                s.Quality = reMsg.GetByte();
                s.strDes = reMsg.GetString();
                s.iBookID = reMsg.GetInt();
                if (s.isNormal)
                    pet.passivitySkills.Add(s);//被动技能
                else
                    pet.activeSkills.Add(s);

                pet.skills.Add(s);
            }
            int proCount = reMsg.GetShort();
            for (int j = 0; j < proCount; j++)
            {
                // Four fields per aptitude as in the reset reply, with the fifth SetAptitude
                // argument fixed at 0.
                pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), reMsg.GetInt(), reMsg.GetInt(), 0);
            }
            int goodsCount = reMsg.GetShort();
            for (int j = 0; j < goodsCount; j++)
            {
                if (j == 0)//资质洗炼
                {
                    pet.resetAptitudeGoods = new PetProp();
                    pet.resetAptitudeGoods.iGoods = reMsg.GetInt();
                    pet.resetAptitudeGoods.strIcon = reMsg.GetString();
                    pet.resetAptitudeGoods.strName = reMsg.GetString();
                    pet.resetAptitudeGoods.iNeedCount = reMsg.GetInt();
                }
                else if (j == 1)//技能洗炼
                {
                    pet.resetSkillGoods = new PetProp();
                    pet.resetSkillGoods.iGoods = reMsg.GetInt();
                    pet.resetSkillGoods.strIcon = reMsg.GetString();
                    pet.resetSkillGoods.strName = reMsg.GetString();
                    pet.resetSkillGoods.iNeedCount = reMsg.GetInt();
                }
                else
                {
                    reMsg.GetInt();//prop.iGoods
                    reMsg.GetString();//prop.strIcon
                    reMsg.GetString();//prop.strName
                    reMsg.GetInt();//prop.iNeedCount
                }
            }
            // If the list was never created the pet is not stored, but the badge and the tip below
            // still appear.
            if (null != allPets)
            {
                foreach (Pet p in allPets)
                {
                    if (pet.iRealId == p.iRealId)
                    {
                        allPets.Remove(p);
                        break;
                    }
                }
                allPets.Add(pet);
            }

            // Icons, model, reset counts and real stats are updated only with an attached PetGUI.
            // fLifeRatio uses 0 when iMaxLife is 0 to avoid a meaningless ratio.
            if (petGUI != null)
            {
                LoadIcon(pet);
                LoadPetModel(pet);

                ModifyPetResetAptitudeCount(pet);
                ModifyPetResetSkillCount(pet);
                ModifyPetRealAttr();
                if (pet.iMaxLife == 0)
                {
                    pet.fLifeRatio = 0;
                }
                else
                {
                    pet.fLifeRatio = (float)pet.iLife / (float)pet.iMaxLife;
                }
                if (null != allPets)
                {
                    // The new pet was appended last, and a pet with the same id was removed first,
                    // so allPets[Count - 1] is always the pet just parsed.
                    petGUI.SetCurrPetInfo(allPets[allPets.Count - 1], allPets.Count - 1);
                }
            }
            // The badge is set to 1 directly, without checking stock as ModifyAllPropCount does.
            Control.fightGUI.SetNotifyNum(BtnFunc.chongwu, 0, 1);
            //获得新宠物
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format(S._("获得新宠物{0}"), pet.strName), false));
        }
    }

    /// <summary>
    /// 查看宠物接口
    /// </summary>
    public void HandleCheckPet(bool isReq, int role, int guid, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)2913);
            msg.PutInt(role);
            msg.PutInt(guid);
            msg.Send();
            msg = null;
            Debuger.Log("查看宠物");
        }
        else
        {
            // Builds a pet for display only. It is never added to allPets and its icons are not
            // loaded here.
            int iResult = reMsg.GetShort();
            string strInfo = string.Empty;
            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    Pet pet = new Pet();
                    pet.iRealId = reMsg.GetInt();
                    pet.isNormalPet = (reMsg.GetByte() == 1) ? false : true;
                    pet.fScale = reMsg.GetFloat();
                    pet.strName = reMsg.GetString();
                    // Model and icon arrive as resource ids and are turned into names with
                    // Resource.GetResourceName, unlike the string fields in the player's own pet
                    // replies.
                    pet.strModel = Resource.GetResourceName(reMsg.GetInt());
                    pet.strIcon = Resource.GetResourceName(reMsg.GetInt());
                    pet.iLevel = reMsg.GetInt();
                    pet.iLife = reMsg.GetInt();
                    pet.iMaxLife = reMsg.GetInt();
                    pet.iMaxHP = reMsg.GetInt();
                    pet.iRecoveryHP = reMsg.GetInt();
                    pet.iMaxEnergy = reMsg.GetInt();
                    pet.iRecoveryEnergy = reMsg.GetInt();
                    pet.iAttack = reMsg.GetInt();
                    pet.iDefense = reMsg.GetInt();
                    pet.iPoFang = reMsg.GetInt();
                    pet.iHit = reMsg.GetInt();
                    pet.iDodge = reMsg.GetInt();
                    pet.iCrit = reMsg.GetInt();
                    pet.iTenacity = reMsg.GetInt();
                    pet.fMoveSpeed = reMsg.GetFloat();
                    reMsg.GetFloat();//pet.fAttackProc 
                    reMsg.GetInt();//pet.fAttackSpeed;
                    reMsg.GetFloat();//pet.fSkinColorR;
                    reMsg.GetFloat();//pet.fSkinColorG;
                    reMsg.GetFloat();//pet.fSkinColorB;
                    reMsg.GetFloat();//pet.fSkinColorA;
                    // Real stats are set equal to base stats because no equipment bonuses are
                    // applied to a pet that is only being viewed.
                    pet.iRealAttack = pet.iAttack;
                    pet.iRealMaxHP = pet.iMaxHP;
                    pet.iRealMaxEnergy = pet.iMaxEnergy;
                    pet.iRealDefense = pet.iDefense;
                    pet.iRealDodge = pet.iDodge;
                    pet.iRealPoFang = pet.iPoFang;
                    pet.iRealCrit = pet.iCrit;
                    pet.iRealTenacity = pet.iTenacity;
                    pet.iRealHit = pet.iHit;

                    pet.skinColor = new Color(reMsg.GetInt() / 255.0f, reMsg.GetInt() / 255.0f, reMsg.GetInt() / 255.0f, reMsg.GetInt() / 255.0f);

                    pet.fPosY = reMsg.GetFloat();
                    pet.fPosZ = reMsg.GetFloat();
                    pet.fRotY = reMsg.GetFloat();
                    int skillCount = reMsg.GetShort();
                    pet.skills = new List<PetSkill>();
                    pet.passivitySkills = new List<PetSkill>();
                    pet.activeSkills = new List<PetSkill>();
                    for (int j = 0; j < skillCount; j++)
                    {
                        PetSkill s = new PetSkill();
                        s.iSkillId = reMsg.GetInt();
                        //==0为被动技能，1为主动技能
                        s.isNormal = reMsg.GetByte() == 0;
                        s.strName = reMsg.GetString();
                        s.strIcon = reMsg.GetString();
                        s.Quality = reMsg.GetByte();
                        s.strDes = reMsg.GetString();
                        if (s.isNormal)
                            pet.passivitySkills.Add(s);//被动技能
                        else
                            pet.activeSkills.Add(s);

                        pet.skills.Add(s);
                    }
                    int proCount = reMsg.GetShort();
                    for (int j = 0; j < proCount; j++)
                    {
                        // Only two ints are read per aptitude entry here, so the third and fifth
                        // SetAptitude arguments are 0.
                        pet.SetAptitude(reMsg.GetByte(), reMsg.GetInt(), 0, reMsg.GetInt(), 0);
                    }
                    if (pet.iMaxLife == 0)
                    {
                        pet.fLifeRatio = 0;
                    }
                    else
                    {
                        pet.fLifeRatio = (float)pet.iLife / (float)pet.iMaxLife;
                    }
                    Control.guiManager.OpenGUI(PetViwerGUI.Instance(pet));
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("查看宠物失败,错误代码:-1");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("查看宠物失败,错误代码:-2");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, false));
            }
        }
    }

    /// <summary>
    /// 宠物学习技能
    /// </summary>
    public void HandleLearnSkill(bool isReq, int guid, int skill, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)2911);
            msg.PutInt(guid);
            msg.PutInt(skill);
            msg.Send();
            msg = null;
            Debuger.Log("宠物学习技能 = " + guid);

        }
        else
        {
            if (reMsg == null)
            {
                return;
            }
            if (null == allPets)
            {
                return;
            }

            int iResult = reMsg.GetShort();
            Debuger.Log("宠物学习技能 result = " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    Statistics.UseItem(string.Format("{0}|{1}|{2}|{3}", 1, "宠物学习技能", 1, "宠物学习技能"));

                    int guid2 = reMsg.GetInt();

                    foreach (Pet pet in allPets)
                    {
                        if (pet.iRealId == guid2)
                        {
                            // The skill parameter is reused for the id of the skill being
                            // replaced, as sent in the reply. A value of 0 or less means the new
                            // skill is appended instead.
                            skill = reMsg.GetInt();
                            PetSkill s = new PetSkill();
                            s.iSkillId = reMsg.GetInt();
                            s.isNormal = reMsg.GetByte() == 0;
                            s.strName = reMsg.GetString();
                            s.strIcon = reMsg.GetString();
                            s.Quality = reMsg.GetByte();
                            s.strDes = reMsg.GetString();
                            // The new skill's icon loads at once, so it appears without another
                            // LoadIcons pass.
                            s.icon = Resource.GetIcon(s.strIcon, 60, 60, false, false);
                            s.iBookID = reMsg.GetInt();
                            if (skill > 0)
                            {
                                // The same replacement is made in skills and in passivitySkills.
                                // The old icon is freed by its key before the entry is swapped.
                                for (int i = 0; i < pet.skills.Count; i++)
                                {
                                    if (pet.skills[i].iSkillId == skill)
                                    {
                                        if (pet.skills[i] != null && pet.skills[i].icon != null)
                                        {
                                            Resource.FreeIcon(pet.skills[i].strIcon);
                                        }
                                        pet.skills[i] = s;
                                        break;
                                    }
                                }
                                for (int i = 0; i < pet.passivitySkills.Count; i++)
                                {
                                    if (pet.passivitySkills[i].iSkillId == skill)
                                    {
                                        pet.passivitySkills[i] = s;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                pet.skills.Add(s);
                                pet.passivitySkills.Add(s);
                            }

                        }
                    }

                    // Refreshes the skill-book marker, since learning uses up a book. The return
                    // value is not added to the badge here.
                    ComputePetSkillCount();
                    if (petGUI != null)
                    {
                        petGUI.SetSelectSkill(null);
                    }
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("学习成功！"), false));
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("学习技能，操作失败!(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("学习技能，服务器错误!(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("该技能书不存在！");
                    break;
                case -4:
                    strInfo = S._("无法学习该专属技能！");
                    break;
                case -5:
                    strInfo = S._("该技能已学习!");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 宠物合成
    /// </summary>
    public void HandleComposePet(bool isReq, int guid, int otherGuid, int lock_id, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)2904);
            // The request carries both pet ids and the lock id.
            msg.PutInt(guid);
            msg.PutInt(otherGuid);
            msg.PutInt(lock_id);

            msg.Send();
            msg = null;
            Debuger.Log("宠物合成 = " + guid);

        }
        else
        {
            int iResult = reMsg.GetShort();
            Debuger.Log("宠物合成回复= " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    // Both pet ids in the reply are removed from the list, each with its GUI
                    // entry, icons and model. Each removal breaks out of its own loop before the
                    // changed list is enumerated again.
                    guid = reMsg.GetInt();
                    otherGuid = reMsg.GetInt();
                    //删除宠物
                    if (allPets != null)
                    {
                        foreach (Pet pet in allPets)
                        {
                            if (pet.iRealId == guid)
                            {
                                if (petGUI != null)
                                {
                                    petGUI.ReleasePet(pet.iRealId);
                                }
                                FreeIcon(pet);//释放icon资源
                                FreePetModel(pet);//释放模型资源
                                allPets.Remove(pet);
                                break;
                            }
                        }
                        foreach (Pet pet in allPets)
                        {
                            if (pet.iRealId == otherGuid)
                            {
                                if (petGUI != null)
                                {
                                    petGUI.ReleasePet(pet.iRealId);
                                }
                                FreeIcon(pet);//释放icon资源
                                FreePetModel(pet);//释放模型资源
                                allPets.Remove(pet);
                                break;
                            }
                        }
                    }
                    // The preview is closed, both compose slots are cleared and the main tab is
                    // set back to 0, whether or not the pets were found.
                    Control.guiManager.CloseGUI(GUIDef.GUI_PetSynthesisPreviewGUI);
                    if (petGUI != null)
                    {
                        petGUI.SetComposePet(1, null);
                        petGUI.SetComposePet(2, null);
                        petGUI.ChangeCurrMainTab(0);
                    }
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("合成宠物,操作失败!(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("合成宠物,服务器错误!(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("合成宠物,宠物不存在!(错误代码:-3)");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 宠物升级装备
    /// </summary>
    public void HandleLevelUpEquipment(bool isReq, byte type, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)2902);
            msg.PutByte(type);

            msg.Send();
            msg = null;

            Debuger.Log("宠物升级装备 = " + type);
        }
        else
        {
            int iResult = reMsg.GetShort();
            Debuger.Log("宠物升级装备回复= " + iResult);
            string strInfo = string.Empty;

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    type = reMsg.GetByte();
                    if (petEquipment != null)
                    {
                        foreach (PetEquipment pe in petEquipment)
                        {
                            // Equipment is matched by its type byte. The fields after it follow
                            // the same layout as the equipment part of the full list.
                            if (pe.iType == type)
                            {
                                pe.iLevel = reMsg.GetInt();
                                pe.iNextLevel = reMsg.GetInt();
                                pe.needPlayerLevel = reMsg.GetInt();
                                int affectCount = reMsg.GetShort();
                                pe.strCurrAffect = string.Empty;
                                pe.strNextAffect = string.Empty;
                                List<byte> currAffectAttr = new List<byte>();
                                List<byte> nextAffectAttr = new List<byte>();
                                List<int> currAffectValue = new List<int>();
                                List<int> nextAffectValue = new List<int>();
                                int currIndex = 0;
                                int nextIndex = 0;
                                for (int j = 0; j < affectCount; j++)
                                {
                                    byte attr = reMsg.GetByte();
                                    int curr = reMsg.GetInt();
                                    int next = reMsg.GetInt();
                                    attr = (byte)Mathf.Clamp(attr, 0, EnumManager.strEnumAttrName.Count - 1);
                                    if (curr > 0)
                                    {
                                        currAffectAttr.Add(attr);
                                        currAffectValue.Add(curr);
                                        if (pe.strCurrAffect != string.Empty)
                                        {
                                            pe.strCurrAffect += "  ";
                                        }
                                        pe.strCurrAffect += string.Format("{0} +{1}", EnumManager.strEnumAttrName[attr], curr);
                                        currIndex++;
                                        if (currIndex % 2 == 0)
                                        {
                                            pe.strCurrAffect += "\n";
                                        }
                                    }
                                    if (next > 0)
                                    {
                                        nextAffectAttr.Add(attr);
                                        nextAffectValue.Add(next);
                                        if (pe.strNextAffect != string.Empty)
                                        {
                                            pe.strNextAffect += "  ";
                                        }
                                        pe.strNextAffect += string.Format("{0} +{1}", EnumManager.strEnumAttrName[attr], next);
                                        nextIndex++;
                                        if (nextIndex % 2 == 0)
                                        {
                                            pe.strNextAffect += "\n";
                                        }
                                    }

                                }
                                // The arrays are assigned after the loop here, so an upgrade with
                                // no affect entries leaves empty arrays, and the max-level label
                                // check still applies.
                                pe.currAffectAttr = currAffectAttr.ToArray();
                                pe.currAffectValue = currAffectValue.ToArray();
                                pe.nextAffectAttr = nextAffectAttr.ToArray();
                                pe.nextAffectValue = nextAffectValue.ToArray();
                                if (pe.iNextLevel < 0)
                                {
                                    pe.strNextAffect = S._("已满级");
                                }
                                // Old level-up item icons are freed and their slots nulled before
                                // the array is replaced, so no loaded icon is left behind.
                                if (pe.upProps != null)
                                {
                                    for (int j = 0; j < pe.upProps.Length; j++)
                                    {
                                        if (pe.upProps[j] != null && pe.upProps[j].icon != null)
                                        {
                                            Resource.FreeIcon(pe.upProps[j].strIcon);
                                        }
                                        pe.upProps[j] = null;
                                    }
                                }
                                int upPropsCount = reMsg.GetShort();
                                pe.upProps = new PetEquipment.LevelUpProp[upPropsCount];
                                for (int j = 0; j < upPropsCount; j++)
                                {
                                    pe.upProps[j] = new PetEquipment.LevelUpProp();
                                    pe.upProps[j].iProp = reMsg.GetInt();
                                    pe.upProps[j].strIcon = reMsg.GetString();
                                    pe.upProps[j].strName = reMsg.GetString();
                                    pe.upProps[j].iNeedCount = reMsg.GetInt();
                                    // Icons for the new level-up items are loaded here because the
                                    // new array starts without any.
                                    pe.upProps[j].icon = Resource.GetIcon(pe.upProps[j].strIcon, 60, 60, false, false);
                                }
                                ModifyAllEquipmentPropCount();
                                // Real stats for all pets are rebuilt, since equipment bonuses
                                // apply to every pet.
                                ModifyPetRealAttr();
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("宠物装备升级成功!"), CommonText.textColors[1], false));
                                break;
                            }
                        }
                    }
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("宠物装备升级,操作失败!(错误代码:-1)");
                    break;
                case (int)EGS_RESULT.GS_ERR_SERVERERROR:
                    strInfo = S._("宠物装备升级,服务器错误!(错误代码:-2)");
                    break;
                case -3:
                    strInfo = S._("材料不足，无法升级！");
                    break;
                case -4:
                    strInfo = S._("宠物装备等级不能超过角色等级！");
                    break;
                case -5:
                    strInfo = S._("玩家等级不足");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 召唤
    /// </summary>
    public void HandleCallPet(bool isReq, byte type, Message reMsg)
    {
        if (isReq)
        {
            // Being dead blocks only a summon (type 1). Other types are still sent.
            if (PlayerManager.playerState.IsDead && type == 1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("你已死亡！"), false));
            }
            else
            {
                Message msg = new Message((short)2302);
                msg.PutByte(type);
                // The second byte is always 0, so this request never summons with an item.
                msg.PutByte(0);//0：不带物品召唤  1：带物品召唤

                msg.Send();
                msg = null;
                MessageHandler.EnableSendingStatus(12302);
                Debuger.Log("召唤");
            }
        }
        else
        {
            if (reMsg == null) { return; }
            int iResult = reMsg.GetShort();
            Debuger.Log("召唤回复 result = " + iResult);
            string strInfo = string.Empty;

            // All fields after the result are read before the switch, so the reply carries them
            // whatever the result. moneyType and moneyValue are used only by the -4 branch.
            int isCall = reMsg.GetByte();
            reMsg.GetInt();
            int petID = reMsg.GetInt();
            reMsg.GetInt();
            reMsg.GetByte();
            reMsg.GetFloat();
            reMsg.GetString();
            reMsg.GetInt();
            reMsg.GetInt();
            int currLevel = reMsg.GetInt();
            int currExp = reMsg.GetInt();
            int needExp = reMsg.GetInt();
            int moneyType = reMsg.GetByte();
            int moneyValue = reMsg.GetInt();
             

            switch (iResult)
            {
                case (int)EGS_RESULT.eSUCCEED:
                    if (isCall == 0)//召回
                    {
                        // Recall sets the id to -1, so no pet matches the current-pet checks in
                        // HandleGetExpe until the next summon.
                        iCurrPetId = -1;
                    }
                    else//召唤
                    {
                        // Level and experience are taken when no state object exists yet, or when
                        // the summoned id equals the known current id.
                        if(currPetState == null || petID == iCurrPetId)
                        {
                            iCurrPetLevel = currLevel;
                            iCurrPetExp = currExp;
                            iCurrPetUpExp = needExp;
                        }
                    }
                    break;
                case (int)EGS_RESULT.GS_ERR_LOGICERROR:
                    strInfo = S._("召唤宠物,操作失败!(错误代码:-1)");
                    break;
                case -3:
                    strInfo = S._("请先设置出战宠物，再进行召唤！");
                    Control.fightGUI.SwitchModule(2, true);
                    break;
                case -4:
                    string question = S._("宠物寿命不足，是否立即喂养？");
                    string info2 = string.Empty;
                    // The cost line is added only for money types from 1 up to Count - 1 of
                    // strEnumEconomicValue. Type 0 or an out-of-range type gives the question
                    // without a cost line.
                    if (moneyType >= 1 && moneyType < EnumManager.strEnumEconomicValue.Count)
                    {
                        info2 = string.Format(S._("消耗：{0} x{1}"), EnumManager.strEnumEconomicValue[moneyType], moneyValue);
                    }
                    // The question handler receives the pet id from the reply. Answering it is
                    // handled there, not here.
                    FeedPetShouMingQuestion fPSM = new FeedPetShouMingQuestion();
                    fPSM.SetData(petID);
                    Control.guiManager.OpenGUI(new QuestionGUI(question + "\n" + info2, fPSM, false, -1f, true));
                    break;
                case -5:
                    strInfo = S._("宠物已召唤！");
                    break;
                case -6:
                    strInfo = S._("当前场景不能携带宠物！");
                    break;
                default:
                    strInfo = S._("召唤宠物,服务器错误!(错误代码:-2)");
                    break;
            }
            if (strInfo != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, strInfo, CommonText.textColors[7], false));
            }
        }
    }

    /// <summary>
    /// 资源释放
    /// </summary>
    public void Rest()
    {
        // Only the score table is dropped. InitPetScoreTable builds a new list, while pet data is
        // reset separately by FreeData.
        listScoreInfo = null;
    }
}
