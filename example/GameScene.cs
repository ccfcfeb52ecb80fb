// The room ("Game 1", "Game 2", "Game 3"): the things to find, the flare gun, lights and switches, the
// room's life, the two XR rigs and the HUD, named as the game's scripts name them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.Interaction.Toolkit.Interactables;

public static partial class Scenes
{
	/// <summary>
	/// A findable or usable thing gets an XR interactable, ObjectControl and its own 0.3 s sound
	/// named after it; it gets a Rigidbody only when body is true.
	/// </summary>
	static GameObject Thing(string name, GameObject parent, float x, float y, float z, bool body)
	{
		var go = Make(name, parent, x, y, z);
		go.AddComponent<XRSimpleInteractable>();
		Sound(go, 0.3f);
		go.AddComponent<ObjectControl>();
		if (body) go.AddComponent<Rigidbody>();
		return go;
	}

	/// <summary>
	/// Returns the new FixedPlacement so callers can set flags on it, such as jointed or banshee.
	/// </summary>
	static FixedPlacement Place(GameObject go, params Vector3[] places)
	{
		var fp = go.AddComponent<FixedPlacement>();
		fp.poss = places;
		// One identity rotation per position keeps rots as long as poss.
		fp.rots = places.Select(p => Quaternion.identity).ToArray();
		return fp;
	}

	/// <summary>
	/// A gun hung under a rig at offset (0.2, -0.3, 0.4), with hammer, trigger and barrel children
	/// at its origin.
	/// </summary>
	static GameObject Gun(string name, GameObject parent)
	{
		var gun = Make(name, parent, 0.2f, -0.3f, 0.4f);
		foreach (var part in new[] { "GunHammer", "GunTrigger", "GunBarrel" }) Make(part, gun);
		return gun;
	}

	/// <summary>
	/// Game 1, 2 and 3 are all registered with this builder, so all three rooms start with
	/// identical objects.
	/// </summary>
	static void Game()
	{
		var room = Make("Room");
		room.AddComponent<FixedAll>();
		var objs = new List<GameObject>();
		// Spreads the findables by index. For i = 7 (Lantern) this gives x = -3 + 4.2 = 1.2, y =
		// 0.5 + 1 * 0.5 = 1 and z = 3 + 3 = 6, with no Rigidbody because 7 is odd and not below 5.
		// Indices 0 to 4 always get a body.
		for (int i = 0; i < Findables.Length; i++)
			objs.Add(Thing(Findables[i], room, -3 + i * 0.6f, 0.5f + i % 3 * 0.5f, 3 + i % 4, i % 2 == 0 || i < 5));
		// objs keeps Findables' order and is handed to GameControl, so index 0 here is Broom, 3
		// Chandelier and 4 Crane Hook.
		Place(objs[0], new Vector3(-2, 0.5f, 4), new Vector3(2, 0.5f, 5));
		objs[3].AddComponent<ConfigurableJoint>();
		// Chandelier and Crane Hook each get a joint before their FixedPlacement is marked
		// jointed.
		Place(objs[3], new Vector3(0, 4, 5), new Vector3(1, 4, 6)).jointed = true;
		objs[4].AddComponent<HingeJoint>();
		Place(objs[4], new Vector3(-1, 4, 6), new Vector3(-2, 4, 5)).jointed = true;
		// The flare gun, its two rounds and the flashlight are Things without a body and stay out
		// of objs.
		Thing("FlareGun", room, 1, 1, 2, false);
		Thing("FlareRound", room, 1.5f, 1, 2, false);
		Thing("FlareRound", room, -1.5f, 1, 2, false);
		Thing("FlashLight", room, 0, 0.5f, 2, false);

		var lights = new[] { "Lamp Light 1", "Lamp Light 2", "Lamp Light 3" }.Select(n => Add<Light>(n, room)).ToArray();
		// Switch1 toggles lamp lights 1 and 2 (Take(2)), and Switch2 only lamp light 3 (Skip(2)).
		// The first two also go to FasterRender.
		Thing("Switch1", room, 3, 1.2f, 1, false).AddComponent<SwitchControl>().lights = lights.Take(2).ToArray();
		Thing("Switch2", room, -3, 1.2f, 1, false).AddComponent<SwitchControl>().lights = lights.Skip(2).ToArray();

		var control = Make("GameControl");
		Sound(control, 1);
		var game = control.AddComponent<GameControl>();
		game.objs = objs.ToArray();
		game.fixedLength = 2;
		// Clip lengths are in seconds at 44100 samples a second, so the 0.5 s remove clip holds
		// 22050 samples.
		game.removeSound = Clip("remove", 0.5f); game.clickSound = Clip("click", 0.1f); game.gunSound = Clip("gun", 0.5f);
		game.switchSound = Clip("switch", 0.2f); game.flightSound = Clip("flight", 0.5f); game.startSound = Clip("start", 1);
		game.winSound = Clip("win", 2); game.looseSound = Clip("loose", 2); game.zoomSound = Clip("zoom", 0.3f); game.koin = Clip("koin", 0.5f);

		// The room's life.
		var door = Make("Puerta 1", room, 2, 0, 7).AddComponent<AnimateDoor>();
		door.xaxis = true;
		Sound(door.gameObject, 2);
		Sound(Make("Cell Door", room, -2, 0, 7), 2).gameObject.AddComponent<AnimateCellDoor>();
		var banshee = Make("Banshee", room);
		// The banshee's FixedPlacement gets four positions and the banshee flag.
		Place(banshee, new Vector3(-4, 0, -6), new Vector3(4, 0, -6), new Vector3(0, 0, -8), new Vector3(-2, 0, -7)).banshee = true;
		var bc = banshee.AddComponent<BansheeControl>();
		bc.anim = banshee.AddComponent<Animation>();
		bc.bansheRenderer = banshee.AddComponent<SkinnedMeshRenderer>();
		// The chained assignment puts the same Material in both the renderer and matoff, so the
		// banshee starts with its off look.
		bc.bansheRenderer.material = bc.matoff = Mat("Banshee Off");
		bc.maton = Mat("Banshee On");
		var scream = banshee.AddComponent<SphereCollider>();
		scream.center = new Vector3(0, 1.2f, 0);
		Sound(banshee, 1.5f);
		var lamp = Make("Lamp", room, 1, 2, 3);
		lamp.AddComponent<MeshRenderer>().material = Mat("Lamp");
		var candle = Add<Light>("Candle Light", lamp).gameObject.AddComponent<CandleLight>();
		candle.minIntensity = 0.5f; candle.maxIntensity = 1.5f; candle.perlinX = 0.3f;
		Add<Light>("Swing Light", room).gameObject.AddComponent<BounceLight>();
		RenderSettings.skybox = Mat("Skybox");
		// RenderSettings.skybox now holds the material just made, so the tint lands on it.
		RenderSettings.skybox.SetColor("_Tint", new Color(0.2f, 0.2f, 0.3f));
		var thunder = Make("Thunder", room).AddComponent<ThunderPlayer>();
		thunder.thunderSounds = new[] { Clip("thunder 1", 3), Clip("thunder 2", 4) };
		thunder.Light1 = Add<Light>("Thunder Light", room).gameObject;
		thunder.Light1.SetActive(false);
		thunder.gameObject.AddComponent<AudioSource>();
		var gear = Make("Gear", room, 3, 2, 6).AddComponent<GearRotate>();
		// Sound both adds the gear's AudioSource and hands it to GearRotate as myAudio, which is
		// then set to loop.
		gear.myAudio = Sound(gear.gameObject, 2);
		gear.myAudio.loop = true;
		gear.rotRate = 90;
		var faster = room.AddComponent<FasterRender>();
		faster.lamp1 = lights[0]; faster.lamp2 = lights[1];
		faster.flight1 = Add<Light>("Flash Light 1", room); faster.flight2 = Add<Light>("Flash Light 2", room); faster.flight3 = Add<Light>("Flash Light 3", room);
		faster.dust = Make("Dust", room);
		faster.dust.AddComponent<ParticleSystem>();
		var goggles = Make("Goggles", room, 0, 1, 4);
		goggles.AddComponent<AnimateGoggles>().anim = goggles.AddComponent<Animation>();
		goggles.GetComponent<Animation>().clip = new AnimationClip { name = "goggles" };
		goggles.AddComponent<BackToOrigin>();

		// The two rigs, one of which XRSwitchRig wakes, and the HUD.
		var hud = Make("HUD");
		var canvas = hud.AddComponent<Canvas>();
		hud.AddComponent<XRCanvasHeightVOS>();
		var xr = Make("XR Origin");
		var vos = Make("VOS Origin");
		foreach (var rig in new[] { xr, vos })
		{
			// Both rigs start inactive, so none of their scripts wake until one rig is switched
			// on.
			rig.SetActive(false);
			var cam = Add<Camera>(rig == xr ? "XR Camera" : "VOS Camera", rig);
			// Each rig's camera sits 1.6 above its rig. Its XRPlayingArea points back at that
			// camera and lists the room as its environment.
			cam.transform.localPosition = new Vector3(0, 1.6f, 0);
			var area = cam.gameObject.AddComponent<XRPlayingArea>();
			area.mainCamera = cam;
			area.environmentObjects = new List<GameObject> { room };
		}
		var rigs = Make("XR Switch").AddComponent<XRSwitchRig>();
		rigs.RigXR = xr; rigs.RigVOS = vos; rigs.canvas = canvas;
		// Ray interactors, joystick input, raycaster, fingertip and poke parts go on the XR rig
		// only. The palms and the pinch detector go on the VOS rig.
		var monitor = xr.AddComponent<XRControllerTrackingMonitor>();
		monitor.leftRayInteractorObject = Make("Left Ray Interactor", xr);
		monitor.rightRayInteractorObject = Make("Right Ray Interactor", xr);
		xr.AddComponent<JoystickButton>().thumbstickInputLeft = new UnityEngine.InputSystem.InputActionReference();
		Make("Controller Raycaster", xr, 0.1f).AddComponent<ControllerRaycasterControl>();
		var tip = Make("Index Tip", xr);
		tip.AddComponent<IndexTipAwaker>();
		Make("Finger Tip", xr).AddComponent<FollowFingerTip>().tipToFollow = tip.transform;
		Make("Poke Interactor", xr).AddComponent<PokeDebug>();
		Make("Left Palm", vos).AddComponent<XRFollowPalm>();
		Make("Right Palm", vos).AddComponent<XRFollowPalm>().righthand = true;
		vos.AddComponent<VOSPinchDetector>();

		// The flare sits at scene root, outside both rigs, and its light starts off.
		var flare = Make("Flare").AddComponent<FlareControl>();
		flare.gameObject.AddComponent<ParticleSystem>();
		flare.gameObject.AddComponent<Light>().enabled = false;
		Sound(flare.gameObject, 1);
		// FlareControl holds one gun per rig, named FlareGun XR and FlareGun VOS.
		flare.flaregunXR = Gun("FlareGun XR", xr).transform;
		flare.flaregunVOS = Gun("FlareGun VOS", vos).transform;

		var ui = hud.AddComponent<UIGame>();
		ui.toRotate = (RectTransform)Make("Dial", hud).transform;
		ui.orangeImage = Add<Image>("Orange", hud);
		ui.beigeImage = Add<Image>("Beige", hud);
		ui.textObject = Label("Object", hud);
		ui.textObjectBlack = Label("ObjectShadow", hud);
		ui.textScore = Label("Score", hud);
		ui.textScoreBlack = Label("ScoreShadow", hud);
		ui.gunOnImage = Add<Image>("GunOn", hud);
		ui.flaresImage = Enumerable.Range(0, 3).Select(i => Add<Image>("Flares " + i, hud)).ToArray();
		ui.panelInstructions = Make("Instructions", hud);
		ui.textGuideTitle = Label("GuideTitle", ui.panelInstructions);
		ui.textInstructions = Label("InstructionsText", ui.panelInstructions);
		ui.gameoverImage = Add<RawImage>("GameOver", hud);
		ui.gameoverImage.gameObject.SetActive(false);
		// One 1x1 placeholder per langNames entry, in the same order, named for instance Game Over
		// French.
		ui.gameovers = LanguageManager.langNames.Select(n => new Texture2D(1, 1) { name = "Game Over " + n }).ToArray();
		MakeButton("Gun", hud, ui.OnGunButton);
		MakeButton("Zoom", hud, ui.OnZoomButton);
		// No main camera here, because each rig carries its own. The scene name starts with Game,
		// so Navigation wires the Game tab to OnClickButtonNewGame.
		Navigation(false);
	}
}
