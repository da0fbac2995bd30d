// Stand-in for the Unity engine's PlayerPrefs: typed keys (int, string) kept in a text
// file whose path the player program sets, saved on each change, one key a line with its type.
// As in the engine, GetInt of a key saved as a string gives the default, and the other way round.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, KeyValuePair<char, string>> _keys = new Dictionary<string, KeyValuePair<char, string>>();
		static string _path;

		/// <summary>The file the keys are kept in; null keeps them in memory only. Setting it loads the file.</summary>
		public static string FilePath
		{
			get { return _path; }
			set
			{
				_path = value;
				_keys.Clear();
				if (_path == null || !File.Exists(_path)) return;
				foreach (string _line in File.ReadAllLines(_path))
				{
					string[] _p = _line.Split('\t');
					if (_p.Length == 3) _keys[Unescape(_p[0])] = new KeyValuePair<char, string>(_p[1][0], Unescape(_p[2]));
				}
			}
		}

		public static bool HasKey(string key) { return _keys.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key) { return Get(key, 's', out string v) ? v : ""; }

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

		static bool Get(string key, char type, out string value)
		{
			value = null;
			if (!_keys.TryGetValue(key, out KeyValuePair<char, string> e) || e.Key != type) return false;
			value = e.Value;
			return true;
		}

		static void Set(string key, char type, string value)
		{
			_keys[key] = new KeyValuePair<char, string>(type, value);
			Save();
		}

		static void Save()
		{
			if (_path == null) return;
			StringBuilder _sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> k in _keys.OrderBy(k => k.Key, System.StringComparer.Ordinal))
				_sb.Append(Escape(k.Key)).Append('\t').Append(k.Value.Key).Append('\t').Append(Escape(k.Value.Value)).Append('\n');
			File.WriteAllText(_path, _sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			StringBuilder _sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { _sb.Append(s[i]); continue; }
				char c = s[++i];
				_sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c);
			}
			return _sb.ToString();
		}
	}
}
