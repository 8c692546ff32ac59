// Stand-in for the Unity engine's player services: Debug, Time, Input, Screen, Application,
// PlayerPrefs, JsonUtility, Resources and the editor attributes. A phone's portrait screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
			Console.Error.WriteLine(exception);
		}
	}


	public static class Time
	{
		/// <summary>
		/// This is fixed at 1/60 s, while in Unity it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => 1f / 60f;

		public static float time { get; internal set; }
	}


	public enum KeyCode
	{
		Escape = 27,
	}


	public static class Input
	{
		internal static KeyCode? keyDown;

		/// <summary> The screen's corner, outside every element, except during a tap. </summary>
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return keyDown == key;
		}

		internal static void Reset()
		{
			keyDown = null;
			mousePosition = Vector3.zero;
		}
	}


	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
		public static float dpi => 440f;
		/// <summary>
		/// The value is only stored, while setting it in Unity changes when the device's screen
		/// dims.
		/// </summary>
		public static int sleepTimeout { get; set; }
	}


	public enum SystemLanguage
	{
		English = 10,
		German = 15,
		Unknown = 43,
	}


	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		LinuxPlayer = 13,
	}


	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		/// <summary> The folder PERSISTENT_DATA_PATH names, else one under local application data. </summary>
		public static string persistentDataPath => Folder(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppDomain.CurrentDomain.FriendlyName));

		public static string temporaryCachePath => Folder(Path.Combine(Path.GetTempPath(), AppDomain.CurrentDomain.FriendlyName));

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "de":
						return SystemLanguage.German;
					case "en":
						return SystemLanguage.English;
					default:
						return SystemLanguage.Unknown;
				}
			}
		}

		private static string Folder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}
	}


	/// <summary> Kept in a file under persistentDataPath, written at each change. </summary>
	public static class PlayerPrefs
	{
		private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		public static string GetString(string key)
		{
			return Read().TryGetValue(key, out string value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value ?? string.Empty;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
		}

		public static bool HasKey(string key)
		{
			return Read().ContainsKey(key);
		}

		/// <summary>
		/// The body is empty because each SetString already writes the file, while Unity's Save is
		/// what writes pending changes to disk.
		/// </summary>
		public static void Save()
		{
		}

		private static Dictionary<string, string> Read()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
		}
	}


	/// <summary> Public fields by name, handed on to System.Text.Json. </summary>
	public static class JsonUtility
	{
		/// <summary>
		/// With IncludeFields, System.Text.Json also writes public properties and skips private
		/// SerializeField fields, while Unity's JsonUtility writes public and SerializeField fields
		/// but no properties.
		/// </summary>
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}
	}


	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}


	/// <summary> Loads a file under Resources/ beside the program, named without its extension. </summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			string file = Directory.Exists(folder)
				? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
				: null;
			if (file == null || typeof(T) != typeof(TextAsset))
			{
				return null;
			}
			return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
	}


	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}


	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}
}
