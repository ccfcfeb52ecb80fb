// Each test starts the game as a new process would: a fresh engine, an empty home folder for the player's
// preferences and logs, the game's statics as the first start finds them, and no web host unless it serves one.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Read once, so each test starts from the real value even after another test changes it.
	/// </summary>
	static readonly string os = SystemInfo.operatingSystem;
	protected readonly string home = Directory.CreateTempSubdirectory("spotter").FullName;
	protected string data;
	WebApplication server;
	readonly TextWriter console = Console.Out;
	readonly CultureInfo culture = CultureInfo.CurrentCulture;
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("HOME", home);
		// With no web host set, the game runs offline until Serve sets one.
		Environment.SetEnvironmentVariable("UNITY_WEB_HOST", null);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.systemLanguage = SystemLanguage.English;
		SystemInfo.operatingSystem = os;
		Scenes.store = AppSStore.NONE;
		Console.SetOut(output);
		Restart();
	}

	// What a new process starts with.
	protected static void Restart()
	{
		// Gives a fresh engine. The home folder is kept, so preferences and queued files carry
		// over.
		Host.Reset();
		// Statics survive between tests in one process, so the ones the game relies on are set
		// back here.
		UIAbout.unlocked = false;
		UIAbout.koins = 0;
		UIScores.posted = false;
		UISettings.startNewGame = false;
		VKOtherKey.shift = false;
		GearRotate.animate = false;
		GameControl.zoom = false;
		GameControl.xrObjectName = "";
		FlareControl.shoot = FlareControl.firing = false;
		SubsystemManager.subsystems.Clear();
		Input.mousePosition = Vector3.zero;
	}

	// The README's start: the Intro, then the seconds given.
	protected static void Start(float seconds = 8)
	{
		Scenes.Start();
		Host.Wait(seconds);
	}

	protected static void Run(params string[] lines)
	{
		foreach (var line in lines) Commands.Run(line);
	}

	protected static string Show() => Commands.Show();
	protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	protected static void Prefs(string key, object value)
	{
		if (value is int i) PlayerPrefs.SetInt(key, i);
		else if (value is float f) PlayerPrefs.SetFloat(key, f);
		else PlayerPrefs.SetString(key, (string)value);
		PlayerPrefs.Save();
	}

	// The web stand-in on a free port of 127.0.0.1, with a copy of its shipped data.
	protected void Serve()
	{
		if (data == null)
		{
			data = Directory.CreateDirectory(Path.Combine(home, "server")).FullName;
			foreach (var f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"))) File.Copy(f, Path.Combine(data, Path.GetFileName(f)));
		}
		// Port 0 makes the system pick a free port, which the server then binds.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = SpotterServer.Create(port, data);
		server.StartAsync().Wait();
		Environment.SetEnvironmentVariable("UNITY_WEB_HOST", "http://127.0.0.1:" + port);
	}

	protected void StopServer()
	{
		server.StopAsync().Wait();
		server = null;
	}

	/// <summary>
	/// Serve must have run first, since data is null before it.
	/// </summary>
	protected string Analytics => File.Exists(Path.Combine(data, "analytics.log")) ? File.ReadAllText(Path.Combine(data, "analytics.log")) : "";

	public void Dispose()
	{
		Console.SetOut(console);
		CultureInfo.CurrentCulture = culture;
		if (server != null) StopServer();
		Environment.SetEnvironmentVariable("UNITY_WEB_HOST", null);
		// Removes the player's preferences, logs and server data along with the folder.
		Directory.Delete(home, true);
	}
}
