// Stand-in for Unity 3.x's time, input, application, PlayerPrefs, Debug, SystemInfo, the iPhone
// keyboard and WWW. Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Unsmoothed here: it equals deltaTime, whereas Unity averages it over recent frames.
		/// </summary>
		public static float smoothDeltaTime => deltaTime;
		public static int frameCount { get; private set; }
		/// <summary>Scales time, deltaTime, Invoke and WaitForSeconds; 0 freezes them.</summary>
		public static float timeScale = 1f;

		internal static void Reset() { time = 0f; deltaTime = 0f; frameCount = 0; timeScale = 1f; }
		internal static void Advance(float step) { deltaTime = step * timeScale; time += deltaTime; frameCount++; }
	}

	public enum KeyCode { Space }

	public static class Input
	{
		internal static bool held, up;
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can report held here; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		internal static void EndFrame() { up = false; keysUp.Clear(); }
		internal static void Reset() { held = false; EndFrame(); mousePosition = Vector3.zero; }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>The folder named by the setting GAME_DATA_PATH (a host or test may name its own); ./gamedata when unset.</summary>
		public static string persistentDataPath => Engine.dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.GetFullPath("gamedata");
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		/// <summary>
		/// Records and prints the address instead of opening it, as Unity would.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.OpenedUrls.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log.Add(message?.ToString());
			if (!Engine.Quiet) Console.WriteLine(message);
		}
		public static void LogWarning(object message) => Log("Warning: " + message);
	}

	/// <summary>Kept in PlayerPrefs.json in the data folder, written by Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, object> Prefs => prefs ??= Read();

		static Dictionary<string, object> Read()
		{
			if (!File.Exists(FilePath)) return new Dictionary<string, object>();
			return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
				.ToDictionary(p => p.Key, p => p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString());
		}

		internal static void Forget() => prefs = null;
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void SetString(string key, string value) => Prefs[key] = value;
		public static void DeleteKey(string key) => Prefs.Remove(key);
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}

	public static class SystemInfo
	{
		/// <summary>Stable for this machine: a hash of its machine id, or of its name where it has none.</summary>
		public static readonly string deviceUniqueIdentifier = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(
			File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName))).ToLowerInvariant();
	}

	public enum iPhoneKeyboardType { ASCIICapable }

	public class iPhoneKeyboard
	{
		internal static iPhoneKeyboard last;
		public string text;
		/// <summary>
		/// Ignores every argument but text and shows no keyboard, unlike Unity, which opens the
		/// on-screen keyboard.
		/// </summary>
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) =>
			last = new iPhoneKeyboard { text = text };
	}

	public sealed class WaitForSeconds
	{
		internal readonly float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	/// <summary>A real HTTP GET. HttpClient honours the standard http_proxy setting.</summary>
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		readonly Task request;
		public string error { get; private set; }
		public string data { get; private set; } = "";

		public WWW(string url) { request = Fetch(url); }

		async Task Fetch(string url)
		{
			try
			{
				using HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
				data = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		internal void Wait() => request.Wait();
		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}
}
