// Scores: the global list from the server, the local top ten, posting a high score.
using System.IO;
using UnityEngine;
using Xunit;

public class ScoresTests : GameTest
{
	/// <summary>
	/// Starts the game with the run's final score already set, then opens the Scores tab and waits
	/// half a second before the caller reads the screen.
	/// </summary>
	static void ScoresWith(int finalScore)
	{
		Start();
		UISettings.score = finalScore;
		Run("click buttonScores", "wait 0.5");
	}

	/// <summary>
	/// Clicks each on-screen key in order with a short wait after each, so presses arrive one at a
	/// time like taps on the keyboard.
	/// </summary>
	static void Type(params string[] keys)
	{
		foreach (var key in keys) Run("click " + key, "wait 0.1");
	}

	[Fact]
	public void GlobalListFromTheServerAndLocalTopTen()
	{
		Serve();
		// Six entries are appended to the served scores file; the later asserts expect them in
		// order, with Toad and Moth separated by a blank line, alongside Ghost and 900.
		File.AppendAllText(Path.Combine(data, "scores.txt"), "Spider\t90\nRat\t80\nCrow\t70\nWolf\t60\nToad\t50\nMoth\t40\n");
		// A saved local score in slot 3 lets the test check where the new 250 lands relative to
		// it.
		Prefs("MyScore3", 400);
		ScoresWith(250);
		Assert.Contains("Top 100 Scores", Show());
		Assert.Contains("Ghost", Show());
		Assert.Contains(" Toad\n\n Moth", Show());
		Assert.Contains("900", Show());
		Run("click buttonLocal", "wait 0.1");
		Assert.Contains("Your Top 10 Scores", Show());
		// The local list reads highest first: the saved 400, this run's 250, then empty slots
		// shown as 0.
		Assert.Contains("400\n\n250\n\n0", Show());
		// 400 was saved in slot 3, yet 250 is expected in slot 8, so this pins the slot a new
		// local score is written to.
		Assert.Equal(250, PlayerPrefs.GetInt("MyScore8"));
	}

	[Fact]
	public void HighScoreIsPostedUnderANameTypedOnTheKeyboard()
	{
		Serve();
		Application.platform = RuntimePlatform.VisionOS;
		UIAbout.unlocked = true;
		ScoresWith(600);
		Assert.Contains("Your Score 600", Show());
		Assert.Contains("Enter your forum name", Show());
		// Post stays hidden until a name has been entered.
		Assert.DoesNotContain("Post", Show());
		// Eight Deletes clear any prefilled name; the expected "Pl" shows Shift applying to P and
		// not to L.
		Type("Delete", "Delete", "Delete", "Delete", "Delete", "Delete", "Delete", "Delete", "Shift", "Key P", "Shift", "Key L", "Enter");
		Assert.Equal("Pl", Find<UnityEngine.UI.InputField>("inputRegisterName").text);
		Assert.DoesNotContain("Post", Show());
		// Space followed by Delete checks that Delete removes only the last character, leaving
		// "Player".
		Type("Key A", "Space", "Delete", "Key Y", "Key E", "Key R", "Enter");
		Run("click buttonPost", "wait 1.5");
		// The post must reach the server's scores file as well as the on-screen list.
		Assert.Contains("Player", File.ReadAllText(Path.Combine(data, "scores.txt")));
		Assert.Contains("Player", Show());
		Assert.Contains("600", Show());
		Assert.True(UIScores.posted);
		// Posting sets the posted flag and stores the typed name under the Username preference.
		Assert.Equal("Player", PlayerPrefs.GetString("Username"));
	}

	[Fact]
	public void UnknownNameIsAskedToRegister()
	{
		Serve();
		UIAbout.unlocked = true;
		ScoresWith(600);
		Run("click buttonRegister");
		// Opening the registration page shows up as an OpenURL line in the captured output.
		Assert.Contains("OpenURL https://www.quabetix.com/Forums/register.html", output.ToString());
		Type("Key N", "Key O", "Key B");
		// No Shift is pressed, so the name is typed as lower-case "nob", which the server does not
		// accept.
		Run("click buttonPost", "wait 0.5");
		Assert.Contains("Register in the forum to post your score.", Show());
		Assert.DoesNotContain("nob", File.ReadAllText(Path.Combine(data, "scores.txt")));
	}

	[Fact]
	public void OfflineListAndPostSayToConnect()
	{
		// No Serve call, so the scores cannot be fetched.
		ScoresWith(600);
		Assert.Contains("Connect to the Internet to get the scores.", Show());

		// Restart resets the state before the second case.
		Restart();
		Serve();
		UIAbout.unlocked = true;
		ScoresWith(600);
		// The server is stopped after the list has loaded, so only the post fails.
		StopServer();
		Type("Key A");
		Run("click buttonPost", "wait 0.5");
		Assert.Contains("Connect to the Internet to post your score.", Show());
	}
}
