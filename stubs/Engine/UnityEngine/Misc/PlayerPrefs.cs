// Stand-in for UnityEngine.PlayerPrefs: kept in persistentDataPath/PlayerPrefs.txt (one "key<TAB>kind<TAB>value" line each, escaped).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> prefs;
		static string file;

		static Dictionary<string, KeyValuePair<char, string>> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, KeyValuePair<char, string>>();
					file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 3 && parts[1].Length == 1)
							{
								prefs[Unescape(parts[0])] = new KeyValuePair<char, string>(parts[1][0], Unescape(parts[2]));
							}
						}
					}
				}
				return prefs;
			}
		}

		/// <summary>Forgets the loaded values; the next call reloads from the current persistentDataPath.</summary>
		public static void ResetForTests()
		{
			prefs = null;
			file = null;
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}

		static void Set(string key, char kind, string value)
		{
			Prefs[key] = new KeyValuePair<char, string>(kind, value);
			// Writes the whole file on every set, unlike Unity, which keeps changes in memory
			// until Save is called or the application quits normally.
			Save();
		}

		static bool TryGet(string key, char kind, out string value)
		{
			value = null;
			if (Prefs.TryGetValue(key, out KeyValuePair<char, string> v) && v.Key == kind)
			{
				value = v.Value;
				return true;
			}
			return false;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }

		public static int GetInt(string key, int defaultValue)
		{
			return TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

		public static string GetString(string key, string defaultValue)
		{
			return TryGet(key, 's', out string v) ? v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> p in Prefs)
			{
				sb.Append(Escape(p.Key)).Append('\t').Append(p.Value.Key).Append('\t').Append(Escape(p.Value.Value)).Append('\n');
			}
			File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
		}
	}
}
