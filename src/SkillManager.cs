/*
 * Caches visual, sound and shock settings from ti_visual.dat, and loads skill data and effect
 * assets. Start creates the collections, so the loaders work only after Unity has run Start.
 * LoadSkillInfosFromDat walks ti_zhiye_skill.dat and passes each id to LoadSkillVisual, which
 * requests that skill's JSON once. FinishLoadSkillResData registers a Skill it receives with
 * FightManager and requests the assets named by its actions. ReadElem and ReadJson map JSON text
 * onto the public fields and properties of a type found by name, using reflection.
 */
using UnityEngine;
using System;
using System.Text;

using System.Collections.Generic;
using LitJson;
using System.Reflection;

public class SkillManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by the visual id in ti_visual.dat; when an id repeats, the first row is kept.
    /// </summary>
    Dictionary<int, EffectBundle> allVisuals;
    Dictionary<int, ComponentEngine.SkillData> allSkillData;
    /// <summary>
    /// Holds the skill ids whose JSON has already been requested. It is a List, so each Contains
    /// check scans every entry.
    /// </summary>
    List<int> skillsHadLoadedVisuals;


    /// <summary>
    /// The collections are created here rather than where they are declared, so any loader called
    /// before Start finds them null.
    /// </summary>
    void Start()
    {
        allVisuals = new Dictionary<int, EffectBundle>();
        allSkillData = new Dictionary<int, ComponentEngine.SkillData>();
        skillsHadLoadedVisuals = new List<int>();
    }


    void Update()
    {

    }

    /// <summary>
    /// Clears only the requested-id record, so the next LoadSkillVisual call requests each skill
    /// again; allVisuals stays filled.
    /// </summary>
    public void FreeSkillDatas()
    {
        skillsHadLoadedVisuals.Clear();
    }

    public void LoadSkillInfosFromDat()
    {
        string finish = string.Empty;
        LoadPlayerSkillFromData(ref finish);
    }

    private void LoadPlayerSkillFromData(ref string finish)
    {
        string fileName = "ti_zhiye_skill.dat";
        FileIO file = Resource.ReadTable(fileName, true);
        if (file != null)
        {
            try
            {
                short size = file.GetShort();
                // Each row holds an id and four more fields. Only the id is used, but all five are
                // read so the next row starts at the right place.
                for (int i = 0; i < size; ++i)
                {
                    int id = file.GetInt();
                    int gongzhonglei = file.GetInt();
                    byte skillType = file.GetByte();
                    short zhiye = file.GetShort();
                    string key = file.GetString();
                    LoadSkillVisual(id);
                }
                   
            }
            catch (Exception ex)
            {
                finish = S._("读取ti_jineng_xiaoguo时出错");
            }
            // Runs after the catch, so the file is closed even when a row fails to parse.
            file.Close();
        }
    }

    /// <summary>
    /// Each row holds an id, then the visual values (two strings, four floats), then the sound
    /// values (asset, probability, two floats, loop byte), then four shock floats.
    /// </summary>
    public void LoadAllVisualsFromDat()
    {
        string fileName = "ti_visual.dat";
        FileIO file = Resource.ReadTable(fileName, true);
        if (file != null)
        {
            try
            {
                short size = file.GetShort();
                for (int i = 0; i < size; ++i)
                {
                    int id = file.GetInt();

                    EffectBundle bundle = new EffectBundle();
                    bundle.visual = new VisualEffect();
                    bundle.sound = new SoundEffect();
                    bundle.shock = new ShockEffect();

                    bundle.visual.asset = file.GetString();
                    bundle.visual.binding = file.GetString();
                    bundle.visual.start_point = file.GetFloat();
                    bundle.visual.valid_time = file.GetFloat();
                    bundle.visual.scale = file.GetFloat();
                    bundle.visual.binding_time = file.GetFloat();

                    bundle.sound.asset = file.GetString();
                    bundle.fSoundProbability = file.GetFloat();
                    bundle.sound.start_point = file.GetFloat();
                    bundle.sound.valid_time = file.GetFloat();
                    // Only a byte of exactly 1 turns looping on; 0, 2 or any other value gives
                    // false.
                    bundle.sound.is_loop = file.GetByte() == 1 ? true : false;

                    bundle.shock.start_point = file.GetFloat();
                    bundle.shock.valid_time = file.GetFloat();
                    bundle.shock.shock_rate = file.GetFloat();
                    bundle.shock.shock_range = file.GetFloat();

                    // A duplicate id is skipped, but its row has already been read, so the rows
                    // that follow stay aligned. Calling this again never replaces an entry that is
                    // already cached.
                    if (!allVisuals.ContainsKey(id))
                    {
                        allVisuals.Add(id, bundle);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            file.Close();
        }
    }

    public void LoadSkillVisual(int skill)
    {
        // -1 stands for "no skill" and is never requested.
        if (skill == -1)
            return;

        if (skillsHadLoadedVisuals.Contains(skill))
        {
            return;
        }       
        // The skill id in decimal is the asset name under the sk/ directory, e.g. skill 1203
        // requests "1203", a JSON file that JsonFileManager reads into a Skill (no bundle holds one).
        JsonFileManager.LoadSkillFromJson(new SkillRequest(skill.ToString()));
        // The id is recorded as soon as the request is made rather than when it finishes, so a
        // skill already in flight is not requested twice.
        skillsHadLoadedVisuals.Add(skill);
    }

    //read text into class obj
    //class_name : class type name
    //reader : text content
    public static object ReadElem(string class_name, string reader)
    {
        // Returns null when there is no class name, or when the text is empty or "-1".
        if (class_name == null || class_name == string.Empty)
            return null;
        if (reader == null || reader == string.Empty || reader == "-1")
            return null;

        // An object with no keys, such as "{}", also returns null.
        JsonData obj = LitJson.JsonMapper.ToObject(reader);
        if (obj == null || obj.Keys.Count < 1)
            return null;
        // A name that is not assembly-qualified is looked up only in the calling assembly and
        // mscorlib, so class_name must name a type that lives there.
        Type classType = Type.GetType(class_name);
        if (classType == null)
            return null;

        // The type needs a public parameterless constructor, or CreateInstance throws.
        object _object = Activator.CreateInstance(classType);
        FieldInfo[] fields = classType.GetFields();
        foreach (string key in obj.Keys)
        {
            // Matches public fields by exact, case-sensitive name.
            FieldInfo res = Array.Find(fields, (FieldInfo item) => { return item.Name == key; });
            if (res != null)
            {
                if (res.FieldType == typeof(Vector3))
                {
                    // A Vector3 is built by ReadJson, which finds the type in the UnityEngine
                    // assembly.
                    res.SetValue(_object, ReadJson("Vector3", obj[key]));
                }
                else if (res.FieldType == typeof(List<int>))
                {
                    List<int> list = new List<int>();
                    for (int i = 0; i < obj[key].Count; ++i)
                    {
                        // Each element must be a JSON int, or the explicit cast throws.
                        list.Add((int)obj[key][i]);
                    }

                    // The list already has the field's type, so ChangeType returns it unchanged.
                    res.SetValue(_object, Convert.ChangeType(list, res.FieldType));
                }
                else if (res.FieldType == typeof(List<VisualEffect>))
                {
                    List<VisualEffect> list = new List<VisualEffect>();
                    for (int i = 0; i < obj[key].Count; ++i)
                    {
                        list.Add((VisualEffect)ReadJson("VisualEffect", obj[key][i]));
                    }

                    res.SetValue(_object, Convert.ChangeType(list, res.FieldType));
                }
                else
                {
                    // Other values go through their string form. For example, JSON 3 becomes "3",
                    // which Convert.ToInt32 turns into the enum member with value 3 or which
                    // ChangeType turns into the field's type.
                    object val = obj[key].ToString();

                    if (res.FieldType.IsEnum)
                        res.SetValue(_object, Enum.ToObject(res.FieldType, Convert.ToInt32(val)));
                    else
                        res.SetValue(_object, Convert.ChangeType(val, res.FieldType));
                }
            }
            else
            {
                // When no field matches, a writable property with a public setter is used; keys
                // that match neither a field nor a property are ignored.
                PropertyInfo res1 = classType.GetProperty(key);
                if (res1 != null)
                {
                    object val = obj[key];
                    if (res1.CanWrite && res1.GetSetMethod() != null)
                        res1.SetValue(_object, Convert.ChangeType(val, res1.PropertyType), null);
                }
            }
        }

        return _object;
    }

    /// <summary>
    /// Maps JSON onto a type in the same way as ReadElem, but with no special case for lists, so
    /// every non-Vector3 field is filled from a string.
    /// </summary>
    static object ReadJson(string TypeName, JsonData reader)
    {
        if (TypeName == null || TypeName == string.Empty)
            return null;
        if (reader == null || reader.Keys.Count < 1)
            return null;

        Type classType = Type.GetType(TypeName);
        object _object = null;
        if (classType == null)
        {
            // Falls back to the UnityEngine assembly, so "Vector3" resolves to
            // UnityEngine.Vector3.
            Assembly uniAssembly = Assembly.Load("UnityEngine");
            classType = uniAssembly.GetType(string.Format("UnityEngine.{0}", TypeName));
            if (classType == null)
                return null;
        }
        // For a struct such as Vector3 this returns a boxed default value. SetValue changes that
        // box, so the object that is returned carries the values that were set.
        _object = Activator.CreateInstance(classType);
        FieldInfo[] fields = classType.GetFields();
        foreach (string key in reader.Keys)
        {
            FieldInfo res = Array.Find(fields, (FieldInfo item) => { return item.Name == key; });
            if (res != null)
            {
                if (res.FieldType == typeof(Vector3))
                {
                    res.SetValue(_object, Convert.ChangeType(ReadJson("Vector3", reader[key]), res.FieldType));
                }
                else
                {
                    object val = reader[key].ToString();

                    if (res.FieldType.IsEnum)
                        res.SetValue(_object, Enum.ToObject(res.FieldType, Convert.ToInt32(val)));
                    else
                        res.SetValue(_object, Convert.ChangeType(val, res.FieldType));
                }
            }
            else
            {
                PropertyInfo res1 = classType.GetProperty(key);
                if (res1 != null)
                {
                    object val = reader[key];
                    if (res1.CanWrite && res1.GetSetMethod() != null)
                        res1.SetValue(_object, Convert.ChangeType(val, res1.PropertyType), null);
                }
            }
        }

        return _object;
    }

    public void FinishLoadSkillResData(int skillId, Skill sk)
    {
        if (sk == null)
            return;
        // CheckSkill runs only when both attack distances are zero, before the skill is
        // registered.
        if(sk.min_attack_dis == 0 && sk.max_attack_dis == 0)
        {
            Skill.CheckSkill(sk);
        }
        
        // The skill is registered before its action assets are requested.
        ComponentEngine.FightManager.Instance.AddSkill(skillId, sk);

        if (sk.actions != null)
        {
            foreach (Action action in sk.actions)
            {
                LoadActionVisual(action);
            }
        }
    }

    /// <summary>
    /// Requests every vfx asset of the action, plus the warning, visual and sound assets of each
    /// bullet suit; suits with no bullet are skipped.
    /// </summary>
    protected void LoadActionVisual(Action action)
    {
        if (action == null)
            return;

        if (action.vfx != null && action.vfx.Count > 0)
        {
            foreach (VisualEffect ef in action.vfx)
            {
                LoadVisual(ef.asset);
            }
        }


        foreach (BulletSuit suit in action.bullet_suits)
        {
            if (suit == null || suit.bullet == null)
                continue;

            if (suit.bullet.warn_effect != null)
                LoadVisual(suit.bullet.warn_effect.asset);

            if (suit.bullet.visual_effect != null)
                LoadVisual(suit.bullet.visual_effect.asset);

            // The sound asset is requested through the same path as the visual assets.
            if (suit.bullet.sound != null)
                LoadVisual(suit.bullet.sound.asset);
        }
    }

    public void LoadVisual(int visual)
    {
        // Ignores -1 and ids that are not in the cache. The bundle's shock settings have no asset
        // to load.
        if (visual == -1 || !allVisuals.ContainsKey(visual))
            return;
        LoadVisual(allVisuals[visual].visual.asset);
        LoadVisual(allVisuals[visual].sound.asset);
    }

    protected void LoadVisual(string visual)
    {
        // Skips a null name, an empty name or "-1"; the load is requested with no callback.
        if (visual == null || visual == string.Empty || visual == "-1")
            return;

        Control.assetManager.LoadAsset(new VisualRequest(visual), null);
    }

    /// <summary>
    /// Returns the cached instance itself, so any change a caller makes to it is seen by every
    /// later lookup. An unknown id returns null.
    /// </summary>
    public EffectBundle GetVisualEffect(int id)
    {
        if (allVisuals.ContainsKey(id))
        {
            return allVisuals[id];
        }

        return null;
    }
}
