// Room life: doors, the banshee and the room's effects.
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
	[Fact]
	public void DoorsOpenAndCloseWithTheirSound()
	{
		Start();
		var door = GameObject.Find("Puerta 1").transform;
		// The 0.1 seconds let the door's sound start; one second later the door has slid from x 2
		// to 2.8 and the sound has ended, and the second click brings it back to 2.
		Run("click Puerta 1", "wait 0.1");
		Assert.True(door.GetComponent<AudioSource>().isPlaying);
		Host.Wait(1);
		Assert.Equal(2.8f, door.localPosition.x, 3);
		Assert.False(door.GetComponent<AudioSource>().isPlaying);
		Run("click Puerta 1", "wait 1");
		Assert.Equal(2f, door.localPosition.x, 3);

		var cell = GameObject.Find("Cell Door").transform;
		// Each click swings the cell door to 42 degrees about y, or back to 0, within 2 seconds.
		Run("click Cell Door", "wait 2");
		Assert.Equal(42f, cell.localEulerAngles.y, 1);
		Run("click Cell Door", "wait 2");
		Assert.Equal(0f, cell.localEulerAngles.y, 1);
	}

	[Fact]
	public void ClickedBansheeScreamsComesRisesAndVanishes()
	{
		Start();
		var banshee = Find<BansheeControl>("Banshee");
		// The camera position is read before the click, since the banshee's end point is measured
		// from it.
		var camera = Camera.main.transform.position;
		Run("click Banshee");
		Assert.Equal("ability_scream", banshee.anim.playing);
		Assert.Contains("idle", banshee.anim.queued);
		// The loop runs at most 300 frames and stops once the banshee's material becomes maton; by
		// then it must be screaming within 1.5 of a point 1.1 below the camera.
		for (int i = 0; i < 300 && banshee.bansheRenderer.material != banshee.maton; i++) Host.Frame();
		Assert.True(banshee.GetComponent<AudioSource>().isPlaying);
		Assert.True(Vector3.Distance(banshee.transform.position, camera - new Vector3(0, 1.1f, 0)) <= 1.5f);
		// Another 1.1 seconds switch the material to matoff, and 4 seconds after that the banshee
		// is gone, so Find gives null and the implicit bool is false.
		Host.Wait(1.1f);
		Assert.Equal(banshee.matoff, banshee.bansheRenderer.material);
		Host.Wait(4);
		Assert.False(GameObject.Find("Banshee"));
	}

	[Fact]
	public void BansheeSeenAndAimedAtComesItselfButNotInRelaxMode()
	{
		Start();
		var banshee = Find<BansheeControl>("Banshee");
		Host.Wait(1);
		// Left in view but not aimed at, the banshee plays nothing.
		Assert.Null(banshee.anim.playing);
		// A second banshee leaves the view while the first is still seen, not yet looked at.
		var camera = Camera.main.transform;
		var face = banshee.transform.position + new Vector3(0, 1.2f, 0);
		camera.LookAt(face);
		// Turning the camera 40 degrees keeps the face off the line of sight.
		camera.Rotate(0, 40, 0);
		var other = new GameObject("Banshee 2");
		other.AddComponent<SkinnedMeshRenderer>();
		other.AddComponent<BansheeControl>();
		// The second banshee stands 5 units in front of the camera and then 5 behind it.
		other.transform.position = camera.position + camera.forward * 5;
		Host.Wait(0.1f);
		other.transform.position = camera.position - camera.forward * 5;
		Host.Wait(0.1f);
		Assert.Null(banshee.anim.playing);
		// Aiming straight at the face makes the banshee scream within 0.1 seconds.
		camera.LookAt(face);
		Host.Wait(0.1f);
		Assert.Equal("ability_scream", banshee.anim.playing);

		Restart();
		Prefs("RelaxMode", 1);
		Start();
		Assert.False(GameObject.Find("Banshee"));
	}

	[Fact]
	public void LightsThunderGearAndFasterRender()
	{
		Start();
		var candle = Find<Light>("Candle Light");
		float first = candle.intensity;
		Host.Wait(0.5f);
		Assert.InRange(candle.intensity, 0.5f, 1.5f);
		Assert.NotEqual(first, candle.intensity);
		// Only the red channel is compared, against a grey of 0.1.
		Assert.Equal(new Color(0.1f, 0.1f, 0.1f).r, RenderSettings.ambientLight.r);

		var swing = GameObject.Find("Swing Light").transform;
		var rotation = swing.rotation;
		Host.Wait(0.5f);
		Assert.NotEqual(rotation.eulerAngles, swing.rotation.eulerAngles);

		Assert.Equal(LightShadows.None, Find<Light>("Lamp Light 1").shadows);
		Assert.False(GameObject.Find("Dust"));

		var tint = RenderSettings.skybox.GetColor("_Tint");
		bool flashed = false;
		// At most 16 × 30 = 480 frames are run, stopping once the Thunder Light exists and the
		// skybox tint differs from the one read before.
		for (int i = 0; i < 16 * 30 && !flashed; i++, Host.Frame()) flashed = GameObject.Find("Thunder Light") && RenderSettings.skybox.GetColor("_Tint") != tint;
		Assert.True(flashed);
		Assert.True(Find<AudioSource>("Thunder").isPlaying);
		Host.Wait(5);
		Assert.False(GameObject.Find("Thunder Light"));
		Assert.Equal(tint, RenderSettings.skybox.GetColor("_Tint"));

		var gear = Find<GearRotate>("Gear");
		Run("click Gear", "wait 1");
		// While the gear turns, its volume is a tenth of the effects volume, and after one second
		// it stands at 90 degrees about z; the next click silences it.
		Assert.Equal(UISettings.volumeFX * 0.1f, gear.myAudio.volume);
		Assert.Equal(90f, gear.transform.localEulerAngles.z, 0);
		Run("click Gear", "wait 0.1");
		Assert.Equal(0, gear.myAudio.volume);
	}
}
