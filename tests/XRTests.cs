// XR rigs and input, with the devices set as a headset would report them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR;
using UnityEngine.XR.Hands;
using UnityEngine.XR.Interaction.Toolkit;
using UnityEngine.XR.Interaction.Toolkit.Interactables;
using Xunit;

public class XRTests : GameTest
{
	/// <summary>
	/// Builds a tracked hand whose listed joints have the given positions and no rotation; joints
	/// not listed are absent from the dictionary.
	/// </summary>
	static XRHand Hand(params (XRHandJointID id, Vector3 at)[] joints)
	{
		var hand = new XRHand { isTracked = true, joints = new Dictionary<XRHandJointID, Pose>() };
		foreach (var j in joints) hand.joints[j.id] = new Pose(j.at, Quaternion.identity);
		return hand;
	}

	/// <summary>
	/// Picks up the flare gun and loads one round, so each shot test starts with rounds at 1.
	/// </summary>
	static void Armed() => Run("click FlareGun", "click FlareRound", "wait 0.1");

	[Fact]
	public void PinchesHideTheInstructionsAndShootOnVisionOS()
	{
		Application.platform = RuntimePlatform.VisionOS;
		var hands = new XRHandSubsystem();
		// The hand subsystem is registered before Start so the game can find it when it sets up
		// the rig.
		SubsystemManager.subsystems.Add(hands);
		Start();
		// On visionOS the VOS rig replaces the XR Origin, and the HUD renders through the VOS
		// camera.
		Assert.True(GameObject.Find("VOS Origin"));
		Assert.False(GameObject.Find("XR Origin"));
		Assert.Equal(Find<Camera>("VOS Camera"), Find<Canvas>("HUD").worldCamera);
		Assert.Equal(636.76f, GameObject.Find("HUD").transform.position.y, 2);
		Assert.Contains("How to play", Show());

		// Right index and thumb tips 1 cm apart form a pinch, which hides the instructions; the
		// wrist position is copied to the Right Palm's local position.
		hands.rightHand = Hand((XRHandJointID.IndexTip, new Vector3(0, 1, 0.3f)), (XRHandJointID.ThumbTip, new Vector3(0.01f, 1, 0.3f)),
			(XRHandJointID.Wrist, new Vector3(0.2f, 1.1f, 0.25f)));
		Host.Wait(0.1f);
		Assert.DoesNotContain("How to play", Show());
		Assert.Equal(new Vector3(0.2f, 1.1f, 0.25f), GameObject.Find("Right Palm").transform.localPosition);

		Armed();
		// Left tips 2 cm apart do not fire, so rounds stays 1; moving the thumb to 1 cm apart
		// fires, putting the pinch threshold between these two gaps.
		hands.leftHand = Hand((XRHandJointID.IndexTip, new Vector3(0, 1, 0.3f)), (XRHandJointID.ThumbTip, new Vector3(0, 1.02f, 0.3f)));
		Host.Wait(0.1f);
		Assert.Equal(1, FlareControl.rounds);
		hands.leftHand.joints[XRHandJointID.ThumbTip] = new Pose(new Vector3(0, 1.01f, 0.3f), Quaternion.identity);
		Host.Wait(0.1f);
		Assert.Equal(0, FlareControl.rounds);
	}

	[Fact]
	public void ThumbstickShootsAndXRSelectPicks()
	{
		Start();
		Assert.True(GameObject.Find("XR Origin"));
		Assert.Equal(Find<Camera>("XR Camera"), Find<Canvas>("HUD").worldCamera);
		Armed();
		var stick = Find<JoystickButton>("XR Origin").thumbstickInputLeft.action;
		// A stick value of 0.4 does not fire and 0.9 does, so the firing threshold lies between
		// them.
		stick.value = 0.4f;
		Host.Wait(0.1f);
		Assert.Equal(1, FlareControl.rounds);
		stick.value = 0.9f;
		Host.Wait(0.1f);
		Assert.Equal(0, FlareControl.rounds);

		int score = UISettings.score;
		// Selecting the interactable named by GameControl.toFind counts as finding it and must
		// raise the score by more than 80.
		Find<XRSimpleInteractable>(GameControl.toFind).selectEntered.Invoke(new SelectEnterEventArgs());
		Host.Wait(0.1f);
		Assert.True(UISettings.score > score + 80);
	}

	[Fact]
	public void ControllerRaysFollowTrackingOnAndroid()
	{
		Application.platform = RuntimePlatform.Android;
		// DeviceState fields can be changed mid-test to simulate a controller losing and regaining
		// tracking.
		var left = new DeviceState { characteristics = InputDeviceCharacteristics.Left | InputDeviceCharacteristics.Controller, isTracked = true };
		var right = new DeviceState { characteristics = InputDeviceCharacteristics.Right | InputDeviceCharacteristics.Controller, isTracked = true };
		// Only the left controller is connected at start, so only the left ray should exist.
		InputDevices.Connect(left);
		try
		{
			Start();
			Assert.True(GameObject.Find("Left Ray Interactor"));
			Assert.False(GameObject.Find("Right Ray Interactor"));
			// Losing tracking removes the left ray; regaining it and connecting the right
			// controller brings up both rays.
			left.isTracked = false;
			Host.Wait(0.1f);
			Assert.False(GameObject.Find("Left Ray Interactor"));
			left.isTracked = true;
			InputDevices.Connect(right);
			Host.Wait(0.1f);
			Assert.True(GameObject.Find("Left Ray Interactor"));
			Assert.True(GameObject.Find("Right Ray Interactor"));
		}
		finally
		{
			// Connected devices are held by the static InputDevices, so they are disconnected even
			// if an assert fails, keeping them out of later tests.
			InputDevices.Disconnect(left);
			InputDevices.Disconnect(right);
		}
	}

	[Fact]
	public void LeavingThePlayingAreaHidesTheRoom()
	{
		Start();
		var camera = Find<Camera>("XR Camera");
		Host.Wait(1.1f);
		// Two metres sideways is outside the playing area, so the camera clears to a
		// half-transparent solid color and the room is hidden; moving back to 0.5 m restores the
		// skybox and the room.
		camera.transform.localPosition = new Vector3(2, 1.6f, 0);
		Host.Wait(0.1f);
		Assert.Equal(CameraClearFlags.SolidColor, camera.clearFlags);
		Assert.Equal(0.5f, camera.backgroundColor.a);
		Assert.False(GameObject.Find("Room"));
		camera.transform.localPosition = new Vector3(0.5f, 1.6f, 0);
		Host.Wait(0.1f);
		Assert.Equal(CameraClearFlags.Skybox, camera.clearFlags);
		Assert.Equal(1f, camera.backgroundColor.a);
		Assert.True(GameObject.Find("Room"));

		var tip = GameObject.Find("Index Tip").transform;
		// Finger Tip must follow Index Tip's world position, and with the raycaster placed at the
		// rig origin it ends up inactive.
		tip.localPosition = new Vector3(0.1f, 1.2f, 0.4f);
		var raycaster = GameObject.Find("Controller Raycaster");
		raycaster.transform.localPosition = Vector3.zero;
		Host.Wait(0.1f);
		Assert.Equal(tip.position, GameObject.Find("Finger Tip").transform.position);
		Assert.False(raycaster.activeSelf);
	}
}
