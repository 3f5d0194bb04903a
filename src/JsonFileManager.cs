/*
 * Loads skill assets from JSON files and supplies the Json.NET converters used to read and write
 * them. JsonFileManager.Jss bundles the four converters below. LoadSkillFromJson uses Jss to fill
 * a fresh Skill from a file and reports the result through the request's callbacks.
 * ElemShiftConverter writes a "func" property holding the runtime type name ahead of the public
 * fields. On reading, it takes that first value to pick the concrete type through Type.GetType,
 * then walks the remaining tokens by hand. Every hand-written reader here advances with a fixed
 * number of Read calls, so the JSON must keep the property order that the matching writer emits.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using Newtonsoft.Json.Schema;

public static class JsonFileManager
{
    /// <summary>
    /// The same array backs Jss, and ElemShiftConverter passes Jss when it serializes nested
    /// values, so nested vectors, colors and strings go through these converters too.
    /// </summary>
    public static readonly JsonConverter[] jsonconverts = new JsonConverter[] { new Vector3Converter(), new StringConverter(), new ColorConverter(), new ElemShiftConverter() };
    public static JsonSerializerSettings Jss = new JsonSerializerSettings { Converters = jsonconverts };

	/// <summary>
	/// This is a shallow copy: GetFields plus SetValue copy each public field's value, so
	/// reference-type fields end up shared between obj and the clone, and properties are not
	/// copied.
	/// </summary>
	public static T Clone<T> (T obj) where T : class, new ()
	{
		// The fields of T are used, so a derived instance passed as T copies only the public
		// fields that T itself has, which are then set on a plain T.
		Type type = typeof (T);
		FieldInfo [] fieldsInfo = type.GetFields ();
		T clone = new T ();
		for (int i = 0; i < fieldsInfo.Length; i++) {
			fieldsInfo[i].SetValue (clone, fieldsInfo[i].GetValue(obj));
		}
		return clone;
	}

    /// <summary>
    /// It tries "&lt;AssetName&gt;.json" first and then the bare AssetName; if AssetManager has
    /// neither, it returns without calling OnAssetLoad or OnAssetLoadFailed.
    /// </summary>
    public static void LoadSkillFromJson(SkillRequest load_req)
    {
        string skill_filename = load_req.AssetName + ".json";
        if (!AssetManager.Instance.HasFile(skill_filename))
        {
            skill_filename = load_req.AssetName;
            if (!AssetManager.Instance.HasFile(skill_filename))
            {
                return;
            }
        }

        // FullPath is stored on the request before reading, so it is set by the time either
        // callback runs.
        load_req.FullPath = Resource.S_DIR + "sk/" + skill_filename;

        // Only IOException is turned into OnAssetLoadFailed; a JSON or conversion error thrown by
        // PopulateObject propagates to the caller.
        try {
			String jsonStrptr = File.ReadAllText(load_req.FullPath);
	    	Skill skill = ScriptableObject.CreateInstance<Skill> ();
			// Unity ScriptableObjects must come from CreateInstance rather than a constructor, so
			// the JSON is populated into the existing instance instead of being deserialized into
			// a new one.
			JsonConvert.PopulateObject (jsonStrptr, skill, Jss);
			load_req.OnAssetLoad (
				new Asset () {
				asset_name = load_req.AssetName,
				main_asset = skill
			}
			);
		} catch (IOException e) {
			load_req.OnAssetLoadFailed (e.Message);
		}
    }
}

public class StringConverter : JsonConverter
{
    /// <summary>
    /// Because CanRead is false, Json.NET reads strings with its default handling, and ReadJson is
    /// never used.
    /// </summary>
    public override bool CanRead
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get { return true; }
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(string);
    }

    public override JsonSchema GetSchema()
    {
        return new JsonSchema();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        return null;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null)
           return;
        string str = (string)value;

        // Encoding.Unicode is UTF-16 little-endian, so bytes[i] is the low byte and bytes[i + 1]
        // the high byte of each code unit.
        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str);
        string outStr = string.Empty;
        for (int i = 0; i < bytes.Length; i += 2)
        {
            // Only printable ASCII (32 to 126) is written as is, with '"' (34) and '\' (92)
            // backslash-escaped. For example, A" becomes A\".
            if (bytes[i + 1] == 0 && bytes[i] >= 32 && bytes[i] <= 126)
            {
                if (bytes[i] == 34 || bytes[i] == 92)
                {
                    outStr += "\\";
                }
                outStr += (char)bytes[i];
            }
            else
            {
                outStr += "\\u" + bytes[i + 1].ToString("x").PadLeft(2, '0') + bytes[i].ToString("x").PadLeft(2, '0');
            }
        }

        writer.WriteRawValue("\"" + outStr + "\"");
    }
}

public class ElemShiftConverter : JsonConverter
{
    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanWrite
    {
        get { return true; }
    }

    public override bool CanConvert(Type objectType)
    {
        // BaseType is checked one level only, so direct subclasses of BaseElem or BaseShift match
        // but their own subclasses do not.
        return objectType == typeof(BaseElem) || objectType.BaseType == typeof(BaseElem)
            || objectType == typeof(BaseShift) || objectType.BaseType == typeof(BaseShift);
    }

    public override JsonSchema GetSchema()
    {
        return new JsonSchema();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.None || reader.TokenType == JsonToken.Null)
        {
            return null;
        }

        // The reader starts on the object's StartObject. The first Read moves to the first
        // property name and the second to its value, which must be the "func" type name.
        reader.Read();
        reader.Read();

        if (reader.Value == null)
            return null;

        string inherited_type = reader.Value.ToString();

        if (inherited_type == null)
            return null;

        // The name is resolved with Type.GetType, so it must be a name that method can find from
        // here; if it cannot, the converter returns null.
        Type type = Type.GetType(inherited_type);

        if (type == null)
        {
            return null;
        }

        object instance = Activator.CreateInstance(type);

        FieldInfo[] fieldInfo = type.GetFields();
        int field_count = fieldInfo.Length;

        // On the first pass the reader still sits on the type-name value, which is not a
        // PropertyName, so it is stepped over.
        while (reader.TokenType != JsonToken.EndObject)
        {
            if (reader.TokenType != JsonToken.PropertyName)
            {
                reader.Read();
            }
            else
            {
                string field_name = (string)reader.Value;
                // try find field
                FieldInfo field = Array.Find(fieldInfo, item => item.Name == field_name);
                if (field != null)
                {
                    // From the property name, three Reads reach StartObject, then "x", then the x
                    // value; each later pair of Reads moves past the next name to its value, and
                    // the last Read lands on the vector's EndObject. The keys must be exactly x,
                    // y, z in that order.
                    if (field.FieldType == typeof(UnityEngine.Vector3))
                    {
                        reader.Read();
                        reader.Read();
                        reader.Read();
                        float x = (float)serializer.Deserialize(reader, typeof(float));
                        reader.Read();
                        reader.Read();
                        float y = (float)serializer.Deserialize(reader, typeof(float));
                        reader.Read();
                        reader.Read();
                        float z = (float)serializer.Deserialize(reader, typeof(float));
                        reader.Read();
                        field.SetValue(instance, new UnityEngine.Vector3(x, y, z));
                    }
                    else if (field.FieldType == typeof(List<int>))
                    {
                        List<int> intlist = new List<int>();
                        reader.Read();
                        if (reader.TokenType == JsonToken.StartArray)
                        {
                            reader.Read();
                            while (reader.TokenType != JsonToken.EndArray)
                            {
                                // Json.NET's text reader reports JSON integers as Int64, so each
                                // value is unboxed as Int64 and narrowed to int. If the token
                                // after the name is not StartArray, for example null, an empty
                                // list is stored.
                                Int64 a = (Int64)reader.Value;
                                intlist.Add((int)a);
                                reader.Read();
                            }
                        }
                        // List<int> is not IConvertible, so Convert.ChangeType just returns the
                        // list as is because its type already matches.
                        field.SetValue(instance, Convert.ChangeType(intlist, field.FieldType));
                    }
                    else if (field.FieldType == typeof(List<VisualEffect>))
                    {
                        List<VisualEffect> visualeffectlist = new List<VisualEffect>();
                        reader.Read();
                        if (reader.TokenType == JsonToken.StartArray)
                        {
                            reader.Read();
                            while (reader.TokenType != JsonToken.EndArray)
                            {
                                // Deserialize consumes a whole element and leaves the reader on
                                // its last token, so the following Read moves to the next element
                                // or to EndArray.
                                visualeffectlist.Add((VisualEffect)serializer.Deserialize(reader, typeof(VisualEffect)));
                                reader.Read();
                            }
                        }
                        field.SetValue(instance, Convert.ChangeType(visualeffectlist, field.FieldType));
                    }
                    else
                    {
                        reader.Read();
                        object curr_value = reader.Value;
                        if (field != null)
                        {
                            if(field.FieldType.IsEnum)
                            {
                                // Enum.ToObject builds the enum from the raw token value, so enum
                                // fields are expected as JSON numbers.
                                field.SetValue(instance, Enum.ToObject(field.FieldType, curr_value));
                            }
                            else
                            {
                                // The raw token is converted to the field type; for example, JSON
                                // 3 arrives as Int64 3 and becomes Int32 3, and 1.5 arrives as
                                // Double and becomes float 1.5f.
                                field.SetValue(instance, Convert.ChangeType(curr_value, field.FieldType));
                            }
                        }
                    }
                }
                else
                {
                    // Properties are tried only when no public field has the name, and a property
                    // without a public setter has its value read and dropped.
                    PropertyInfo property = type.GetProperty(field_name);
                    if (property != null)
                    {
                        reader.Read();
                        object o_value = reader.Value;
                        if (property.CanWrite && property.GetSetMethod() != null)
                        {
                            property.SetValue(instance, Convert.ChangeType(o_value, property.PropertyType), null);
                        }
                    }
                }
                // This moves from the last token of the value just consumed to the next property
                // name. At the end it moves onto the object's EndObject, which ends the loop and
                // leaves the reader where Json.NET expects after a converter returns.
                reader.Read();
            }
        }
        return instance;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null)
            return;

        writer.WriteStartObject();

        // "func" must be written first because ReadJson looks for the type name at exactly two
        // Reads past StartObject. Only the short Name is written, without a namespace.
        writer.WritePropertyName("func");
        writer.WriteValue(value.GetType().Name);

        FieldInfo[] infos = value.GetType().GetFields();
        for (int i = 0; i < infos.Length; ++i)
        {
            if (infos[i].FieldType == typeof(UnityEngine.Vector3))
            {
                writer.WritePropertyName(infos[i].Name);
                // The nested value is serialized separately with Jss, and each newline gets a
                // fixed run of spaces so its lines line up under this property. WriteRawValue then
                // inserts the text as is.
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(infos[i].GetValue(value), Newtonsoft.Json.Formatting.Indented, JsonFileManager.Jss);
                string indented = json.Replace("\n", "\n                  ");
                writer.WriteRawValue(indented);
            }
            else if (infos[i].FieldType == typeof(List<int>))
            {
                writer.WritePropertyName(infos[i].Name);
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(infos[i].GetValue(value), Newtonsoft.Json.Formatting.Indented, JsonFileManager.Jss);
                string indented = json.Replace("\n", "\n                  ");
                writer.WriteRawValue(indented);
            }
            else if(infos[i].FieldType == typeof(List<VisualEffect>))
            {
                writer.WritePropertyName(infos[i].Name);
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(infos[i].GetValue(value), Newtonsoft.Json.Formatting.Indented, JsonFileManager.Jss);
                string indented = json.Replace("\n", "\n                  ");
                writer.WriteRawValue(indented);
            }
            else
            {
                writer.WritePropertyName(infos[i].Name);
                // Every other field goes through WriteValue(object), which writes it as a single
                // JSON value.
                writer.WriteValue(infos[i].GetValue(value));
            }
        }
        
        writer.WriteEndObject();
    }
}

public class Vector3Converter : JsonConverter
{
    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanWrite
    {
        get { return true; }
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(UnityEngine.Vector3);
    }

    public override JsonSchema GetSchema()
    {
        return new JsonSchema();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.None)
        {
            return null;
        }

        // Starting on StartObject, each pair of Reads steps over a key to its number, and the
        // final Read leaves the reader on EndObject. Keys must be x, y, z in that order, which is
        // the order WriteJson writes them.
        reader.Read();
        reader.Read();
        float x = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();
        reader.Read();
        float y = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();
        reader.Read();
        float z = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();

        return new UnityEngine.Vector3(x, y, z);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null)
            return;
        UnityEngine.Vector3 vector = (UnityEngine.Vector3)value;
        writer.WriteStartObject();
        writer.WritePropertyName("x");
        writer.WriteValue(vector.x);
        writer.WritePropertyName("y");
        writer.WriteValue(vector.y);
        writer.WritePropertyName("z");
        writer.WriteValue(vector.z);
        writer.WriteEndObject();
    }
}

public class ColorConverter : JsonConverter
{
    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanWrite
    {
        get { return true; }
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(UnityEngine.Color);
    }

    public override JsonSchema GetSchema()
    {
        return new JsonSchema();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.None)
        {
            return null;
        }

        // This works like the Vector3 reader, but with four components that must appear as r, g,
        // b, a, the order WriteJson below produces.
        reader.Read();
        reader.Read();
        float r = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();
        reader.Read();
        float g = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();
        reader.Read();
        float b = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();
        reader.Read();
        float a = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();

        return new UnityEngine.Color(r, g, b, a);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null)
            return;
        UnityEngine.Color color = (UnityEngine.Color)value;
        writer.WriteStartObject();
        writer.WritePropertyName("r");
        writer.WriteValue(color.r);
        writer.WritePropertyName("g");
        writer.WriteValue(color.g);
        writer.WritePropertyName("b");
        writer.WriteValue(color.b);
        writer.WritePropertyName("a");
        writer.WriteValue(color.a);
        writer.WriteEndObject();
    }
}
