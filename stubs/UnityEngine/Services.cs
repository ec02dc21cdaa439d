// Stand-in for the Unity engine: time, logging, application, PlayerPrefs (kept in a file), scene
// loading, coroutine waits, WWW (a real HTTP GET through the http_proxy setting), screen, quality
// and the device's movie player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, unscaledNow;
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
		public static float unscaledTime { get { return (float)unscaledNow; } }
	}

	public enum LogType { Error, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }

		public static void LogError(object message) { Write(message, LogType.Error); }

		/// <summary>
		/// Draws nothing in this stub; Unity draws the ray as a line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		internal static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(text);
			// Listeners always get an empty stack trace here, unlike Unity, which passes the trace
			// captured for the message.
			Application.RaiseLog(text, type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		// There is no browser: the address is logged.
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(index); }

		internal static void RaiseLog(string text, LogType type)
		{
			if (logMessageReceived != null)
				logMessageReceived(text, "", type);
		}

		internal static void ClearLog() { logMessageReceived = null; }
	}

	public static class PlayerPrefs
	{
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify), ".local", "share", "unity-standin", "PlayerPrefs.json");
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
					Load(file);
				return values;
			}
		}

		// Each entry is saved as its type letter and its text.
		internal static void Load(string path)
		{
			file = path;
			values = new Dictionary<string, object>();
			if (!File.Exists(path))
				return;
			foreach (KeyValuePair<string, string[]> entry in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)))
			{
				string text = entry.Value[1];
				values[entry.Key] = entry.Value[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
					: entry.Value[0] == "f" ? (object)float.Parse(text, CultureInfo.InvariantCulture) : text;
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file, JsonSerializer.Serialize(Values.ToDictionary(e => e.Key,
				e => new[] { e.Value is int ? "i" : e.Value is float ? "f" : "s", Convert.ToString(e.Value, CultureInfo.InvariantCulture) })));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T found ? found : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
	}

	public class AsyncOperation
	{
		internal int scene;
		public bool allowSceneActivation = true;

		public bool isDone { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWW
	{
		readonly Task<KeyValuePair<byte[], string>> request;

		public WWW(string url) { request = Get(url); }

		static async Task<KeyValuePair<byte[], string>> Get(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
			using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
			{
				try
				{
					using (HttpResponseMessage response = await client.GetAsync(url))
					{
						byte[] body = await response.Content.ReadAsByteArrayAsync();
						return new KeyValuePair<byte[], string>(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
					}
				}
				catch (Exception e)
				{
					return new KeyValuePair<byte[], string>(new byte[0], e.Message);
				}
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return request.Result.Value; } }
		byte[] bytes { get { return request.Result.Key; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// Takes the PNG's size from its header; the pixels are not kept.
		public void LoadImageIntoTexture(Texture2D tex)
		{
			byte[] png = bytes;
			// Only a PNG body resizes the texture. A JPEG body leaves it unchanged here, although
			// Unity decodes JPEG data as well.
			if (png.Length >= 24 && Encoding.ASCII.GetString(png, 1, 3) == "PNG")
				tex.Resize(BigEndian(png, 16), BigEndian(png, 20));
		}

		static int BigEndian(byte[] data, int at) { return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 here, whatever the window; Unity reports the current
		/// screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Handheld
	{
		// There is no screen: the movie is logged.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Handheld.PlayFullScreenMovie " + path);
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene is built at the end of the frame, as in Unity.
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
	}
}
