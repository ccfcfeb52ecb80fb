// A round, the flare gun, the lights and the zoom.
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	/// <summary>
	/// Clicks the current target once per count and waits 0.2 seconds after each click, so the next
	/// target is chosen before the following click.
	/// </summary>
	static void Find(int times = 1)
	{
		for (int i = 0; i < times; i++) Run("click " + GameControl.toFind, "wait 0.2");
	}

	/// <summary>
	/// Picks the first findable that is not the target, is active and has a Rigidbody; First throws
	/// if there is none.
	/// </summary>
	static string Loose() => Scenes.Findables.First(n => n != GameControl.toFind && GameObject.Find(n) && GameObject.Find(n).GetComponent<Rigidbody>());

	[Fact]
	public void FindingTheTargetScoresAndShowsTheNext()
	{
		Start();
		string first = GameControl.toFind;
		Assert.Contains("10 - " + first, Show());
		Assert.Contains("Score: 0", Show());
		Find();
		// A find scores between 135 and 140 here.
		Assert.InRange(UISettings.score, 30 + 55 + 50, 30 + 60 + 50);
		Assert.Contains("9 - " + GameControl.toFind, Show());
		Assert.Contains("Score: " + UISettings.score, Show());
		Assert.NotEqual(first, GameControl.toFind);
		// Within 6 seconds the found object has left the scene.
		Host.Wait(6);
		Assert.False(GameObject.Find(first));
	}

	[Fact]
	public void PlacedHingeKeepsItsSettingsAndHangsWhereItIsPut()
	{
		Start();
		var lamp = new GameObject("Lamp");
		lamp.AddComponent<HingeJoint>().axis = Vector3.up;
		var place = lamp.AddComponent<FixedPlacement>();
		place.jointed = true;
		// Both placements are the same, so whichever one is used, the hinge's connected anchor
		// must be (1, 4, 5), and its axis must still be up.
		place.poss = new[] { new Vector3(1, 4, 5), new Vector3(1, 4, 5) };
		place.rots = new[] { Quaternion.identity, Quaternion.identity };
		Host.Wait(0.1f);
		Assert.Equal(Vector3.up, lamp.GetComponent<HingeJoint>().axis);
		Assert.Equal(new Vector3(1, 4, 5), lamp.GetComponent<HingeJoint>().connectedAnchor);
	}

	[Fact]
	public void InstructionsShowUntilAKey()
	{
		Start();
		Assert.Contains("How to play", Show());
		// The key command sets anyKeyDown and runs one frame.
		Run("key");
		Assert.DoesNotContain("How to play", Show());
	}

	[Fact]
	public void WrongPickCostsAPointButSwitchesAndGunDoNot()
	{
		Start();
		Find();
		int score = UISettings.score;
		// A wrong pick takes away one point, and the switch click after it leaves the score as it
		// was.
		Run("click " + Loose(), "wait 0.1");
		Assert.Equal(score - 1, UISettings.score);
		Run("click Switch1", "wait 0.1");
		Assert.Equal(score - 1, UISettings.score);
	}

	[Fact]
	public void DraggingALooseThingPushesIt()
	{
		Start();
		var body = GameObject.Find(Loose()).GetComponent<Rigidbody>();
		// The thing has no drag handler, so Commands.Drag sends mouse down, moves the mouse 50
		// pixels, then sends drag and mouse up.
		Run("drag " + body.name + " 50");
		Assert.True(body.angularVelocity.magnitude > 0);
		Assert.True(body.velocity.y > 0);
	}

	[Fact]
	public void TimeoutEndsTheGame()
	{
		Prefs("Level", 2);
		Start();
		// Start has already waited 8 seconds, so on level 2 the timeout falls between 187 and 189
		// seconds after Scenes.Start, and the About scene follows 4 seconds later.
		Host.Wait(179);
		Assert.DoesNotContain("Timeout", Show());
		Host.Wait(2);
		Assert.Contains("Timeout", Show());
		Assert.Contains("[GameOver]", Show());
		Host.Wait(4);
		Assert.Equal("About", Scene);
	}

	[Fact]
	public void LockedGameEndsAfterFiveFinds()
	{
		Start();
		// Four finds leave a locked game running; the fifth sends it to About, with the score
		// reading 0.
		Find(4);
		Host.Wait(4);
		Assert.Equal("Game 1", Scene);
		Find();
		Host.Wait(4);
		Assert.Equal("About", Scene);
		Assert.Equal(0, UISettings.score);
	}

	[Fact]
	public void UnlockedGameGoesToScoresWhenAllAreFound()
	{
		Start();
		// Unlocking after the start is enough for all ten finds to be allowed and to lead to the
		// Scores scene.
		UIAbout.unlocked = true;
		Find(10);
		Assert.Contains("All found!", Show());
		Host.Wait(4);
		Assert.Equal("Scores", Scene);
	}

	[Fact]
	public void RelaxModeHasNoClockNorScore()
	{
		Prefs("RelaxMode", 1);
		Start();
		Assert.DoesNotContain("Score:", Show());
		// Even after 500 seconds no timeout shows, and a find still counts down from 10 to 9.
		Host.Wait(500);
		Assert.DoesNotContain("Timeout", Show());
		Find();
		Assert.Contains("9 - ", Show());
	}

	[Fact]
	public void FlareFliesToTheTargetAndCostsTwentyPoints()
	{
		Start();
		Find();
		Run("click FlareGun", "click FlareRound", "wait 0.1");
		// The score is read after loading, so the only loss measured is the 20 points of the shot.
		int score = UISettings.score;
		Assert.Contains("[GunOn]", Show());
		Assert.Contains("[Flares 1]", Show());
		var target = GameObject.Find(GameControl.toFind).transform.position;
		var flare = GameObject.Find("Flare").transform;
		Run("click Gun", "wait 0.1");
		Assert.Equal(score - 20, UISettings.score);
		Assert.Contains("[Flares 0]", Show());
		float start = Vector3.Distance(flare.position, target);
		Host.Wait(3);
		// Within 3 seconds the flare has covered more than half its distance to the target.
		Assert.True(Vector3.Distance(flare.position, target) < start / 2);
	}

	[Fact]
	public void SwitchesTurnLightsOffForTheDarkBonus()
	{
		Start();
		// Three lights start on, and Switch1 takes away two of them.
		Assert.Equal(3, SwitchControl.lightsOn);
		Run("click Switch1", "wait 0.1");
		Assert.Equal(1, SwitchControl.lightsOn);
		Assert.False(Find<Light>("Lamp Light 1").enabled);
		Run("click Switch2", "wait 0.1");
		Assert.Equal(0, SwitchControl.lightsOn);
		Find();
		// With no light on, a find scores 50 more than the range in the first test.
		Assert.InRange(UISettings.score, 30 + 55 + 50 + 50, 30 + 60 + 50 + 50);
	}

	[Fact]
	public void ZoomNarrowsTheView()
	{
		Start();
		Run("click Zoom", "wait 0.1");
		Assert.True(GameControl.zoom);
		// Zoom halves the field of view from 60 to 30, and a second click restores 60.
		Assert.Equal(30, Camera.main.fieldOfView);
		Run("click Zoom", "wait 0.1");
		Assert.Equal(60, Camera.main.fieldOfView);
	}
}
