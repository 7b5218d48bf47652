// Stands in for the Unity engine's services: PlayerPrefs, Resources, Application, Debug, Screen, Random,
// and the enums SystemLanguage, NetworkReachability, KeyCode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// Kept in a plain text file, one "type<TAB>key<TAB>value" a line (type i or s), loaded lazily and
	// written on every change.
	public static class PlayerPrefs
	{
		static string filePath = Path.Combine (Path.GetTempPath (), "game-prefs.txt");
		static Dictionary<string, object> values;

		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null)
					return values;
				values = new Dictionary<string, object> ();
				if (File.Exists (filePath))
					foreach (string line in File.ReadAllLines (filePath)) {
						string[] p = line.Split ('\t');
						if (p.Length == 3)
							values[Unescape (p[1])] = p[0] == "i" ? int.Parse (p[2], CultureInfo.InvariantCulture) : (object)Unescape (p[2]);
					}
				return values;
			}
		}

		public static void Save ()
		{
			StringBuilder sb = new StringBuilder ();
			foreach (KeyValuePair<string, object> kv in Values) {
				string v = kv.Value is int ? ((int)kv.Value).ToString (CultureInfo.InvariantCulture) : Escape ((string)kv.Value);
				sb.Append (kv.Value is int ? "i\t" : "s\t").Append (Escape (kv.Key)).Append ('\t').Append (v).Append ('\n');
			}
			File.WriteAllText (filePath, sb.ToString ());
		}

		static string Escape (string s) { return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\r", "\\r").Replace ("\n", "\\n"); }

		static string Unescape (string s)
		{
			StringBuilder sb = new StringBuilder ();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					c = c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c;
				}
				sb.Append (c);
			}
			return sb.ToString ();
		}

		static void Set (string key, object value) { Values[key ?? ""] = value; Save (); }  // Unity passes a null key as ""

		static T Get<T> (string key, T defaultValue)
		{
			// Each test starts a new Session, drives it with typed commands through Do, reads the
			// printed scene through Show, and ends with NoErrors, so a logged error anywhere in
			// the run fails it.
			object v;
			return Values.TryGetValue (key ?? "", out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value); }
		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get (key, defaultValue); }

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}
	}

	public static class Resources
	{
		public static string Root = Path.Combine (AppContext.BaseDirectory, "Resources");

		static readonly string[] textExtensions = { ".csv", ".txt", ".json" };

		// Text files under Root load as TextAsset; art is a blank placeholder, since there is none.
		public static Object Load (string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof (Texture2D) || systemTypeInstance == typeof (Texture))
				return Placeholder (path);
			if (systemTypeInstance == typeof (Sprite)) {
				Texture2D tex = Placeholder (path);
				Sprite s = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
				s.name = tex.name;
				return s;
			}
			if (!systemTypeInstance.IsAssignableFrom (typeof (TextAsset)))
				return null;
			// Only these three extensions are tried, while Unity also loads .bytes, .xml and other
			// text files as TextAsset.
			foreach (string ext in textExtensions) {
				string file = Path.Combine (Root, path + ext);
				if (File.Exists (file)) {
					TextAsset t = new TextAsset (File.ReadAllText (file));
					t.name = Path.GetFileName (path);
					return t;
				}
			}
			return null;
		}

		public static Object Load (string path) { return Load (path, typeof (Object)); }

		public static T Load<T> (string path) where T : Object { return Load (path, typeof (T)) as T; }

		static Texture2D Placeholder (string path)
		{
			Texture2D tex = new Texture2D (4, 4);
			tex.name = Path.GetFileName (path);
			return tex;
		}
	}

	public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English, French, German, Portuguese, Spanish, Unknown }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback (string condition, string stackTrace, LogType type);

		// Hears every Debug message.
		public static event LogCallback logMessageReceived;

		public static int targetFrameRate = -1;

		/// <summary>
		/// Always LAN here; Unity reports the device's real connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				switch (c.TwoLetterISOLanguageName) {
				case "en": return SystemLanguage.English;
				case "es": return SystemLanguage.Spanish;
				case "pt": return SystemLanguage.Portuguese;
				case "fr": return SystemLanguage.French;
				case "de": return SystemLanguage.German;
				case "zh":
					string n = c.Name;
					bool trad = n.Contains ("Hant") || n.EndsWith ("TW") || n.EndsWith ("HK") || n.EndsWith ("MO");
					return trad ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				}
				// Languages such as Japanese or Russian give Unknown here, where Unity has values
				// of their own.
				return SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL (string url) { Host.Out.WriteLine ("OpenURL " + url); }

		public static void Quit () { Host.Quitted = true; }

		internal static void Logged (object message, LogType type)
		{
			Console.Error.WriteLine (message);
			if (logMessageReceived != null)
				logMessageReceived (Convert.ToString (message), "", type);
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Application.Logged (message, LogType.Log); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size, where Unity reports the real screen.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Random
	{
		static System.Random rng = new System.Random ();

		public static void InitState (int seed) { rng = new System.Random (seed); }

		// In [0, 1], both ends included.
		public static float value { get { return rng.Next (0, (1 << 24) + 1) / (float)(1 << 24); } }

		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }

		public static float Range (float min, float max) { return min + (max - min) * value; }
	}

	public enum KeyCode { None = 0, Escape = 27 }
}
