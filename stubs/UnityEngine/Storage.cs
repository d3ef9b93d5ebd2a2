// Stand-in of the engine's prefs and downloads: prefs live in a file of a settable folder, and
// http(s) addresses are served from a local folder that stands in for the level server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string prefsFolder = "save";
		static Dictionary<string, string> values;

		/// <summary>
		/// Where the prefs file is kept; setting it reads that folder's prefs at the next access.
		/// </summary>
		public static string folder {
			get { return prefsFolder; }
			set { prefsFolder = value; values = null; }
		}

		static Dictionary<string, string> prefs {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					string file = Path.Combine(prefsFolder, "prefs");
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file)) values[line.Split('\t')[0]] = line.Split('\t')[1];
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return prefs.ContainsKey(key) ? int.Parse(prefs[key]) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return prefs.ContainsKey(key) ? float.Parse(prefs[key], CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { prefs[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static void Save()
		{
			Directory.CreateDirectory(prefsFolder);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in prefs) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(Path.Combine(prefsFolder, "prefs"), lines);
		}
	}

	/// <summary>
	/// A download whose bytes arrive at bytesPerSecond of real time; what was fetched is kept in the
	/// cache folder under its address and version.
	/// </summary>
	public class WWW : YieldInstruction, IDisposable
	{
		public static string serverFolder = "server", cacheFolder = "cache";
		public static float bytesPerSecond = 1000000;
		byte[] bytes;
		string failure;
		float started;
		string cacheFile;

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW { started = Time.realtimeSinceStartup };
			www.cacheFile = Path.Combine(cacheFolder, Uri.EscapeDataString(url) + "." + version);
			bool cached = File.Exists(www.cacheFile), local = url.StartsWith("file://");
			string file = cached ? www.cacheFile : local ? url.Substring(7) : Path.Combine(serverFolder, new Uri(url).AbsolutePath.TrimStart('/'));
			if (!File.Exists(file)) www.failure = "Could not connect to " + url;
			else www.bytes = File.ReadAllBytes(file);
			if (cached || local) www.started = float.NegativeInfinity;
			return www;
		}

		/// <summary>
		/// A failure shows from the next frame on, as the download ends.
		/// </summary>
		public string error { get { return Time.realtimeSinceStartup > started ? failure : null; } }

		public float progress {
			get { return bytes == null ? 0 : Mathf.Min(1, (Time.realtimeSinceStartup - started) * bytesPerSecond / Mathf.Max(1, bytes.Length)); }
		}

		public bool isDone {
			get {
				if (error == null && progress < 1) return false;
				if (bytes != null && !File.Exists(cacheFile)) {
					Directory.CreateDirectory(cacheFolder);
					File.WriteAllBytes(cacheFile, bytes);
				}
				return true;
			}
		}

		internal override bool ready { get { return isDone; } }

		public void Dispose() { bytes = null; }
	}
}
