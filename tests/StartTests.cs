// Start-up and licences.
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartLoadsPreferencesLanguageAndSavedRoom()
	{
		// With no saved language, the system language picks the first language: French, index 1.
		Application.systemLanguage = SystemLanguage.French;
		Start();
		Assert.Equal("Game 1", Scene);
		// Runs counts each start and reaches 2 on the second one.
		Assert.Equal(1, PlayerPrefs.GetInt("Runs"));
		Assert.Equal(1, LanguageManager.loadedLang);
		Assert.Contains("Nouveau jeu", Show());
		Host.Quit();

		Restart();
		Application.systemLanguage = SystemLanguage.English;
		Prefs("Room", 2);
		Start();
		// Saved room 2 loads "Game 3", one above the room index.
		Assert.Equal("Game 3", Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("Runs"));
		// The language saved on the first run wins over the English system language.
		Assert.Equal(1, UISettings.defaultLanguage);
		Assert.Contains("Nouveau jeu", Show());
	}

	[Fact]
	public void WrongKeyCodeStaysLockedAndSaysSo()
	{
		Prefs("Email", "player@example.com");
		Prefs("KeyCode", "0123456789ABCDEF");
		Application.platform = RuntimePlatform.OSXPlayer;
		SystemInfo.operatingSystem = "Mac OS X 10.15.7";
		Start(2);
		Assert.Contains("The e-mail and the key code do not match.", Show());
		// After six seconds the message has gone and the game scene is loaded, but the app stays
		// locked.
		Host.Wait(6);
		Assert.Equal("Game 1", Scene);
		Assert.False(UIAbout.unlocked);
	}

	[Fact]
	public void DownloadEditionOffersNewMajorVersion()
	{
		Serve();
		Start(2);
		// With nothing on the server announcing a newer major version, no download is offered.
		Assert.DoesNotContain("Download New Version", Show());

		Restart();
		// The test expects 5 to count as a newer major version than the running one.
		File.WriteAllText(Path.Combine(data, "mayorversion.txt"), "5");
		Start(2);
		Assert.Contains("Download New Version", Show());
		Run("click Download");
		Assert.Contains("OpenURL https://www.quabetix.com/Spotter/downloads/Linux/Spotter.zip", output.ToString());
	}

	[Theory]
	[InlineData(AppSStore.Steam)]
	[InlineData(AppSStore.Oculus)]
	public void StoresNeverUnlock(AppSStore store)
	{
		// For each store, neither unlock flag is set at start.
		Scenes.store = store;
		Start();
		Assert.Equal("Game 1", Scene);
		Assert.False(UIAbout.unlocked);
		Assert.False(UIAbout.unibill);
	}
}
