// Stand-in for UnityEngine.TextAsset, AssetBundle and AssetBundleRequest. A bundle is one UTF-8 text file of
// "@@asset <name> [<kind>]" lines, each followed by that asset's content; art assets come back as blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string assetText;
		byte[] assetBytes;

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			assetText = text ?? "";
		}

		internal TextAsset(string name, string text) : this(text)
		{
			this.name = name;
		}

		public string text { get { return assetText; } }

		/// <summary>
		/// Returns the UTF-8 encoding of text, without a byte-order mark, rather than the asset's
		/// stored bytes as Unity does.
		/// </summary>
		public byte[] bytes { get { return assetBytes ?? (assetBytes = new UTF8Encoding(false).GetBytes(assetText)); } }

		public override string ToString() { return assetText; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object[] assets;

		/// <summary>
		/// Always done, because LoadAssetAsync and LoadAllAssetsAsync finish loading before they
		/// build the request; in Unity the request may still be in progress.
		/// </summary>
		public override bool isDone { get { return true; } }
		public override float progress { get { return 1f; } }
		public Object asset { get { return assets.Length > 0 ? assets[0] : null; } }
		public Object[] allAssets { get { return assets; } }
	}

	public class AssetBundle : Object
	{
		struct Entry
		{
			public string Name;
			public string Kind;
			public string Content;
		}

		static readonly Type[] kinds = { typeof(TextAsset), typeof(Sprite), typeof(Texture2D), typeof(Texture), typeof(AudioClip), typeof(Font), typeof(Material), typeof(Shader), typeof(Mesh), typeof(AnimationClip), typeof(GameObject) };

		readonly List<Entry> entries = new List<Entry>();

		public static AssetBundle LoadFromFile(string path)
		{
			return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;
		}

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			if (binary == null)
			{
				return null;
			}
			string text = new UTF8Encoding(false).GetString(binary).TrimStart('\uFEFF');
			if (text.Length > 0 && !text.StartsWith("@@asset ", StringComparison.Ordinal))
			{
				return null;
			}
			if (text.EndsWith("\n", StringComparison.Ordinal))
			{
				text = text.Substring(0, text.Length - (text.EndsWith("\r\n", StringComparison.Ordinal) ? 2 : 1));
			}
			AssetBundle bundle = new AssetBundle();
			foreach (string part in Regex.Split(text, "(?:^|\r?\n)@@asset "))
			{
				if (part.Length == 0)
				{
					continue;
				}
				int eol = part.IndexOf('\n');
				string head = (eol < 0 ? part : part.Substring(0, eol)).Trim();
				string content = eol < 0 ? "" : part.Substring(eol + 1);
				int space = head.LastIndexOf(' ');
				Entry e = new Entry { Name = head, Content = content };
				if (space > 0 && KindType(head.Substring(space + 1)) != null)
				{
					e.Name = head.Substring(0, space);
					e.Kind = head.Substring(space + 1);
				}
				bundle.entries.Add(e);
			}
			return bundle;
		}

		static Type KindType(string kind)
		{
			switch (kind.ToLowerInvariant())
			{
				case "text": return typeof(TextAsset);
				case "texture": return typeof(Texture2D);
				case "audio": return typeof(AudioClip);
				case "prefab": return typeof(GameObject);
			}
			foreach (Type t in kinds)
			{
				if (string.Equals(t.Name, kind, StringComparison.OrdinalIgnoreCase))
				{
					return t;
				}
			}
			return null;
		}

		static bool Fits(Entry e, Type type)
		{
			if (e.Kind == null)
			{
				return true;
			}
			Type k = KindType(e.Kind);
			return type.IsAssignableFrom(k) || (type == typeof(Sprite) && k == typeof(Texture2D));
		}

		static Object Make(Entry e, Type type)
		{
			Type k = e.Kind == null ? null : KindType(e.Kind);
			Type t = k == null || (type == typeof(Sprite) && k == typeof(Texture2D)) ? type : k;
			if (t == typeof(Object))
			{
				t = typeof(TextAsset);
			}
			if (t == typeof(TextAsset))
			{
				return new TextAsset(e.Name, e.Content);
			}
			if (t == typeof(Sprite))
			{
				Sprite s = Sprite.Create(new Texture2D(100, 100) { name = e.Name }, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
				s.name = e.Name;
				return s;
			}
			if (t == typeof(Texture) || t == typeof(Texture2D))
			{
				return new Texture2D(100, 100) { name = e.Name };
			}
			if (t == typeof(GameObject) || !typeof(Object).IsAssignableFrom(t) || t.IsAbstract || typeof(Component).IsAssignableFrom(t))
			{
				return null;
			}
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = e.Name;
			return o;
		}

		List<Object> Collect(string name, Type type)
		{
			List<Object> found = new List<Object>();
			foreach (Entry e in entries)
			{
				if ((name == null || string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase)) && Fits(e, type))
				{
					Object o = Make(e, type);
					if (o != null)
					{
						found.Add(o);
					}
				}
			}
			return found;
		}

		static T[] Cast<T>(List<Object> list) where T : Object
		{
			T[] result = new T[list.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (T)list[i];
			}
			return result;
		}

		public Object LoadAsset(string name, Type type)
		{
			List<Object> found = Collect(name, type);
			return found.Count > 0 ? found[0] : null;
		}

		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

		public AssetBundleRequest LoadAssetAsync<T>(string name)
		{
			Object o = LoadAsset(name, typeof(T));
			return new AssetBundleRequest { assets = o == null ? new Object[0] : new Object[] { o } };
		}

		public T[] LoadAllAssets<T>() where T : Object { return Cast<T>(Collect(null, typeof(T))); }

		public AssetBundleRequest LoadAllAssetsAsync<T>() { return new AssetBundleRequest { assets = Collect(null, typeof(T)).ToArray() }; }

		/// <summary>A texture's sub-assets are the sprite entries that follow it (up to the next texture); a texture without them is one sprite.</summary>
		public Object[] LoadAssetWithSubAssets(string name, Type type)
		{
			int at = entries.FindIndex(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
			List<Object> found = new List<Object>();
			for (int i = at + 1; at >= 0 && i < entries.Count && KindType(entries[at].Kind ?? "") == typeof(Texture2D) && KindType(entries[i].Kind ?? "") == typeof(Sprite); i++)
				if (Fits(entries[i], type))
					found.Add(Make(entries[i], type));
			return found.Count > 0 ? found.ToArray() : Collect(name, type).ToArray();
		}

		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object { return Cast<T>(new List<Object>(LoadAssetWithSubAssets(name, typeof(T)))); }

		/// <summary>
		/// Ignores unloadAllLoadedObjects, so objects already loaded stay usable, unlike Unity,
		/// which destroys them when it is true; in both cases, later loads from this bundle find
		/// nothing.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			entries.Clear();
		}
	}
}
