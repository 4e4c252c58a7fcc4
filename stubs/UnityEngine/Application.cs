// Stand-in for the Unity engine's services: Application, Time, Input, Screen, Debug, PlayerPrefs
// (kept in a plain file beside the program), QualitySettings, and WWW, which posts a form over real
// HTTP.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate = -1;

		/// <summary>Reloads a scene that the host registered, at the end of the frame.</summary>
		public static void LoadLevel(int index) => EngineHost.pendingScene = index;

		public static void OpenURL(string url) => Console.WriteLine("Opened URL: " + url);

		/// <summary>Writes a blank PNG of the screen's size; nothing is drawn.</summary>
		public static void CaptureScreenshot(string filename) {
			string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
			Directory.CreateDirectory(folder);
			var pixels = new MemoryStream();
			using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
				// Each row is a filter byte then black RGB pixels.
				var row = new byte[1 + Screen.width * 3];
				for (int y = 0; y < Screen.height; y++) {
					zlib.Write(row);
				}
			}
			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, Screen.width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Screen.height);
			header[8] = 8;
			header[9] = 2;
			using (FileStream file = File.Create(filename)) {
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				WriteChunk(file, "IHDR", header);
				WriteChunk(file, "IDAT", pixels.ToArray());
				WriteChunk(file, "IEND", new byte[0]);
			}
			Console.WriteLine("Screenshot written: " + filename);
		}

		static void WriteChunk(Stream stream, string type, byte[] data) {
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			var number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			stream.Write(number);
			stream.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
			stream.Write(number);
		}
	}

	/// <summary>Every frame lasts a fixed 1/60 s, scaled by timeScale.</summary>
	public static class Time {
		public static float timeScale = 1;
		internal static double elapsed;

		public static float deltaTime => timeScale / 60f;
		public static float time => (float)elapsed;
		public static int frameCount { get; internal set; }
	}

	/// <summary>A button or key counts as pressed only in the frame that the host presses it for.</summary>
	public static class Input {
		internal static bool mousePressed;
		internal static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed;
		public static bool GetKeyDown(KeyCode key) => keysPressed.Contains(key);
	}

	public enum KeyCode { A = 97, Q = 113 }

	public static class Screen {
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Kept in PlayerPrefs.txt beside the program, one "key TAB type:value" line a key.</summary>
	public static class PlayerPrefs {
		static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key) => Values.TryGetValue(key, out string value) && value.StartsWith("i:") ? int.Parse(value.Substring(2)) : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out string value) && value.StartsWith("s:") ? value.Substring(2) : "";
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void SetInt(string key, int value) => Set(key, "i:" + value);
		public static void SetString(string key, string value) => Set(key, "s:" + value);

		public static void DeleteAll() {
			Values.Clear();
			Save();
		}

		static void Set(string key, string value) {
			Values[key] = value;
			Save();
		}

		static void Save() => File.WriteAllLines(path, Values.Select(pair => pair.Key + "\t" + pair.Value));
	}

	public static class QualitySettings {
		static readonly string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		static int level = names.Length - 1;

		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => level = Math.Clamp(index, 0, names.Length - 1);
		public static void IncreaseLevel(bool applyExpensiveChanges) => SetQualityLevel(level + 1);
		public static void DecreaseLevel(bool applyExpensiveChanges) => SetQualityLevel(level - 1);
	}

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		/// <summary>A key may repeat; each value is sent.</summary>
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	/// <summary>Posts the form as application/x-www-form-urlencoded. Any failure or non-2xx status sets error.</summary>
	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		internal static readonly List<Task> inFlight = new List<Task>();
		volatile bool done;

		public bool isDone => done;
		public string error { get; private set; }

		public WWW(string url, WWWForm form) {
			Task post = Post(url, form);
			lock (inFlight) {
				inFlight.RemoveAll(task => task.IsCompleted);
				inFlight.Add(post);
			}
		}

		// The post's response is released when it ends, so there is nothing left to release here.
		public void Dispose() {}

		async Task Post(string url, WWWForm form) {
			try {
				using HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				if (!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			}
			done = true;
		}
	}
}
