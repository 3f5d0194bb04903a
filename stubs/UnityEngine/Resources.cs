// Stand-in for the Unity engine: assets read from disk (Resources, TextAsset, textures, Font, AssetBundle), PlayerPrefs and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] textExts = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly string[] imageExts = { ".png" };
		static readonly string[] audioExts = { ".ogg", ".wav", ".mp3" };
		static readonly string[] fontExts = { ".ttf", ".otf" };
		static readonly string[] prefabExts = { ".prefab" };
		static readonly string[] materialExts = { ".mat" };

		public static Object Load(string path) => Load(path, typeof(Object));

		// The asset at path (no extension) under EngineHost.ResourcesPath, or null when there is none of that type.
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(EngineHost.ResourcesPath, path);
			foreach (string ext in textExts.Concat(imageExts).Concat(audioExts).Concat(fontExts).Concat(prefabExts).Concat(materialExts))
			{
				if (!File.Exists(file + ext)) continue;
				Object o = FromFile(file + ext, type);
				if (o != null) return o;
			}
			return null;
		}

		static Object FromFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object o = null;
			// Only text and PNG files are read from disk here; audio, prefab, material and font
			// assets are blank objects, whatever the file holds, while Unity imports their
			// contents.
			if (textExts.Contains(ext)) { if (type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(File.ReadAllBytes(file)); }
			else if (imageExts.Contains(ext)) { if (type.IsAssignableFrom(typeof(Texture2D))) o = Texture2D.FromPng(File.ReadAllBytes(file)); }
			else if (audioExts.Contains(ext)) { if (type.IsAssignableFrom(typeof(AudioClip))) o = new AudioClip(); }
			else if (prefabExts.Contains(ext)) { if (type.IsAssignableFrom(typeof(GameObject))) o = Prefab(); }
			else if (materialExts.Contains(ext)) { if (type.IsAssignableFrom(typeof(Material))) o = new Material((Shader)null); }
			else if (type.IsAssignableFrom(typeof(Font))) o = new Font();
			if (o != null) o.name = Path.GetFileNameWithoutExtension(file);
			return o;
		}

		// A prefab is a blank mesh (a GameObject with a MeshRenderer) kept out of the scene; Instantiate puts copies in it.
		static GameObject Prefab()
		{
			GameObject g = new GameObject();
			PlayerLoop.objects.Remove(g);
			g.AddComponent<MeshRenderer>();
			return g;
		}

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(EngineHost.ResourcesPath, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => FromFile(f, typeof(T)) as T).Where(o => o != null).ToArray();
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() { data = new byte[0]; }
		internal TextAsset(byte[] data) { this.data = data; }
		public byte[] bytes => data;
		public string text => new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
		public override string ToString() => text;
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

		internal static Texture2D FromPng(byte[] data)
		{
			var t = new Texture2D(2, 2);
			return t.LoadImage(data) ? t : null;
		}

		// Reads the size from the PNG header; pixels are not decoded.
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is accepted in this stub, so JPG data gives false, while Unity's
			// LoadImage also decodes JPG and fills in the pixels.
			if (data == null || data.Length < 24 || data[0] != 137 || data[1] != 80 || data[12] != 'I' || data[13] != 'H') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			pixels = null;
			return true;
		}

		Color[] Pixels => pixels ?? (pixels = new Color[width * height]);
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? Pixels[y * width + x] : default;
		public Color[] GetPixels() => (Color[])Pixels.Clone();

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}

		public void SetPixels(Color[] colors) => Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length));
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		// There is no frame buffer: the read gives black pixels.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
		}

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color32 c = GetPixel(x, y);
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", BE(width).Concat(BE(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BE(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in td)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			s.Write(BE(data.Length));
			s.Write(td);
			s.Write(BE((int)~crc));
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public void Release() { }
	}

	public class Font : Object { }

	// Bundles cannot be read here: a bundle loads as one holding no assets but its main asset, a blank model
	// (a GameObject with the SkinnedMeshRenderer and Animation a character model's root has, and for a character's
	// bundle, one from the a/ folder, its CharacterController), kept out of the scene.
	public class AssetBundle : Object
	{
		GameObject model;
		internal bool character;

		public Object mainAsset
		{
			get
			{
				if (model != null) return model;
				model = new GameObject(name);
				PlayerLoop.objects.Remove(model);
				model.AddComponent<SkinnedMeshRenderer>();
				model.AddComponent<Animation>();
				if (character)
					model.AddComponent<CharacterController>().center = Vector3.up;
				return model;
			}
		}

		public Object Load(string name) => null;
		public Object Load(string name, Type type) => null;
		public Object[] LoadAll() => new Object[0];
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		// One key a line: type letter, escaped key, escaped value.
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File))
					{
						string[] p = line.Split(' ');
						if (p.Length != 3) continue;
						string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						prefs[k] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
					}
				return prefs;
			}
		}

		public static void Save()
		{
			if (prefs == null) return;
			var lines = prefs.Select(kv =>
				(kv.Value is int ? "i " : kv.Value is float ? "f " : "s ") + Uri.EscapeDataString(kv.Key) + " " +
				Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString()));
			System.IO.File.WriteAllLines(File, lines);
		}

		/// <summary>
		/// Each change is written to disk at once in this stub, while Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Prefs[key] = value; Save(); }
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
	}

	// file: URLs are read from disk, http(s): URLs fetched with HttpClient, both off the main thread.
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		volatile bool done;
		byte[] data;
		string m_error;

		public WWW(string url)
		{
			this.url = url;
			Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
						data = System.IO.File.ReadAllBytes(url.Substring(url.StartsWith("file://") ? 7 : 5));
					else
					{
						using (HttpResponseMessage r = await http.GetAsync(url))
						{
							data = await r.Content.ReadAsByteArrayAsync();
							if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
						}
					}
				}
				catch (Exception e) { m_error = e.Message; }
				done = true;
			});
		}

		public string url { get; }
		public bool isDone => done;
		public float progress => done ? 1f : 0f;
		public string error => done ? m_error : null;
		public byte[] bytes => done ? data ?? new byte[0] : null;
		public string text => done && data != null ? new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF') : "";
		/// <summary>
		/// Data that is not a PNG gives a blank 8×8 texture in this stub, while Unity gives a small
		/// question-mark image.
		/// </summary>
		public Texture2D texture => done ? Texture2D.FromPng(data) ?? new Texture2D(8, 8) : null;

		public AssetBundle assetBundle =>
			done && data != null && data.Length > 5 && Encoding.ASCII.GetString(data, 0, 5) == "Unity" ? new AssetBundle { name = Path.GetFileName(url), character = Path.GetFileName(Path.GetDirectoryName(url)) == "a" } : null;

		public void Dispose() { }
	}
}
