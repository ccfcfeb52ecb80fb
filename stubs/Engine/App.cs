// Stand-in for UnityEngine's Application, SystemInfo and PlayerPrefs: this machine's real values,
// the platform and operating system settable by the host, preferences kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, VisionOS }

	public enum SystemLanguage { Arabic, Chinese, English, French, German, Hindi, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Always false in this stub, whereas Unity gives true inside the editor.
		/// </summary>
		public static bool isEditor => false;
		public static string companyName = "DefaultCompany";
		public static string productName = "Game";
		public static SystemLanguage systemLanguage = Language(CultureInfo.CurrentUICulture);
		internal static bool quitting;

		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/');
		public static string streamingAssetsPath => dataPath + "/StreamingAssets";
		public static string persistentDataPath =>
			Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/.config/unity3d/" + companyName + "/" + productName;

		static SystemLanguage Language(CultureInfo c)
		{
			while (!c.IsNeutralCulture && !c.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
			return Enum.TryParse(c.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;
		}

		/// <summary>
		/// Only prints the URL, whereas Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		/// <summary>
		/// Only sets a flag that the host checks, whereas a Unity player closes.
		/// </summary>
		public static void Quit() => quitting = true;
		public static void CancelQuit() => quitting = false;
		public static bool isQuitting => quitting;
		public static void LoadLevel(string name) => SceneManager.LoadSceneAsync(name);
	}

	public static class SystemInfo
	{
		static string Read(string path) => File.Exists(path) ? File.ReadAllText(path).Trim() : "";
		static string OsRelease(string key) => Read("/etc/os-release").Split('\n')
			.Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1).Trim('"')).FirstOrDefault() ?? "";

		// Worded as Unity words it, for example "Linux 6.1 Debian GNU/Linux 12 (bookworm) 64bit" or "Mac OS X 10.15.7".
		public static string operatingSystem = "Linux " + string.Join(".", Environment.OSVersion.Version.ToString().Split('.').Take(2)) +
			" " + OsRelease("PRETTY_NAME") + (Environment.Is64BitOperatingSystem ? " 64bit" : "");
		public static string deviceUniqueIdentifier => Read("/etc/machine-id") is var id && id != "" ? id : Environment.MachineName;
		public static string deviceModel => Environment.MachineName;
		public static DeviceType deviceType => DeviceType.Desktop;
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		public static string graphicsDeviceName => "Null Device";
		public static int graphicsMemorySize => 0;
		public static int graphicsShaderLevel => 0;
		public static int maxTextureSize => 0;
		public static int processorCount => Environment.ProcessorCount;
		public static string processorType => Read("/proc/cpuinfo").Split('\n').Where(l => l.StartsWith("model name"))
			.Select(l => l.Split(':')[1].Trim()).FirstOrDefault() ?? System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
		/// <summary>
		/// Fixed values that ignore the machine, whereas Unity reports what the device supports.
		/// </summary>
		public static bool supportsAccelerometer => false;
		public static bool supportsGyroscope => false;
		public static bool supportsLocationService => false;
		public static bool supportsImageEffects => false;
		public static bool supportsShadows => false;
	}

	// Kept in the file "prefs" of Application.persistentDataPath, read at the first call, written by Save.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> loaded;
		static string File => Application.persistentDataPath + "/prefs";
		static Dictionary<string, string> Values => loaded ??= System.IO.File.Exists(File)
			? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]))
			: new Dictionary<string, string>();

		static string Get(string key) => Values.TryGetValue(key, out var v) ? v : null;
		public static int GetInt(string key, int defaultValue = 0) => Get(key) is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetString(string key, string value) => Values[key] = value;
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllLines(File, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
	}
}
