// Stand-in for Unity's Resources and assets (not Unity): TextAsset loads from Engine.ResourcesFolder (Name.txt,
// Name.json, Name.bytes ... loaded as "Name"); sprites, textures and audio clips load as blank placeholders.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Type[] placeholders = { typeof(Sprite), typeof(Texture2D), typeof(Texture), typeof(AudioClip) };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Find(path);
			if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return Text(file);
			var p = placeholders.FirstOrDefault(t => systemTypeInstance == t);
			// Sprite, Texture2D, Texture and AudioClip requests always get a new blank
			// placeholder, even when no file matches, unlike Unity, which returns null for a
			// missing asset.
			if (p != null) return Placeholder(p, Path.GetFileName(path));
			return null;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		/// The text assets in the folder (and its subfolders) at path.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(Engine.ResourcesFolder, path);
			// Sprites and other non-text types give an empty array here, while Unity returns the
			// folder's assets of that type.
			if (!Directory.Exists(dir) || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return new Object[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).Select(f => (Object)Text(f)).ToArray();
		}

		static string Find(string path)
		{
			string full = Path.Combine(Engine.ResourcesFolder, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
		}
		static TextAsset Text(string file) { return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) }; }
		internal static Object Placeholder(Type t, string name)
		{
			if (!placeholders.Contains(t)) return null;
			Object o = t == typeof(Sprite) ? Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f))
				: t == typeof(AudioClip) ? (Object)new AudioClip() : new Texture2D(1, 1);
			o.name = name;
			return o;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] bytes) { data = bytes; }
		public byte[] bytes { get { return data; } }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? "" : texture.name };
		}
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	/// The stand-in bundle format: UTF-8 text, one asset name per line; each asset loads as a blank placeholder of the asked type.
	public class AssetBundle : Object
	{
		string[] names;
		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			if (binary == null || binary.Length == 0) return null;
			return new AssetBundle { names = Encoding.UTF8.GetString(binary).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() };
		}
		public AssetBundleRequest LoadAllAssetsAsync<T>()
		{
			var r = new AssetBundleRequest { allAssets = names.Select(n => Resources.Placeholder(typeof(T), n)).Where(o => o != null).ToArray() };
			r.Complete();
			return r;
		}
		/// <summary>
		/// The flag is ignored and placeholders already loaded stay, while in Unity true also
		/// destroys the objects loaded from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object[] allAssets { get; internal set; }
		public Object asset { get { return allAssets.FirstOrDefault(); } }
	}
}
