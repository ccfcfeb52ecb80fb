// Stand-in for the XR packages: UnityEngine.XR input devices, XR Hands, the Input System's actions,
// the XR Interaction Toolkit's simple interactable and SubsystemManager. No device is here: the host or a
// test sets what the devices report.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class SubsystemManager
	{
		public static readonly List<object> subsystems = new List<object>();
		public static void GetSubsystems<T>(List<T> list) { list.Clear(); list.AddRange(subsystems.OfType<T>()); }
	}
}

namespace UnityEngine.Pool
{
	public static class CollectionPool<TCollection, TItem> where TCollection : class, ICollection<TItem>, new()
	{
		/// <summary>
		/// Every Get makes a new collection and Release only clears it, unlike Unity, which hands
		/// released collections out again.
		/// </summary>
		public static TCollection Get() => new TCollection();
		public static void Release(TCollection toRelease) => toRelease.Clear();
	}
}

namespace UnityEngine.XR
{
	[Flags]
	public enum InputDeviceCharacteristics { None = 0, Controller = 64, Left = 256, Right = 512 }

	public struct InputFeatureUsage<T>
	{
		public string name;
		public InputFeatureUsage(string name) { this.name = name; }
	}

	public static class CommonUsages
	{
		public static readonly InputFeatureUsage<bool> isTracked = new InputFeatureUsage<bool>("IsTracked");
	}

	// What a device reports; the host keeps it and changes it.
	public class DeviceState
	{
		public InputDeviceCharacteristics characteristics;
		public bool isTracked;
	}

	public struct InputDevice
	{
		internal DeviceState state;
		public bool isValid => state != null && InputDevices.devices.Contains(state);
		public InputDeviceCharacteristics characteristics => state?.characteristics ?? InputDeviceCharacteristics.None;
		public bool TryGetFeatureValue(InputFeatureUsage<bool> usage, out bool value)
		{
			// Any usage but IsTracked reads false, yet a valid device still reports success,
			// unlike Unity, which returns false for a feature the device lacks.
			value = isValid && usage.name == CommonUsages.isTracked.name && state.isTracked;
			return isValid;
		}
	}

	public static class InputDevices
	{
		internal static readonly List<DeviceState> devices = new List<DeviceState>();
		public static event Action<InputDevice> deviceConnected;
		public static void GetDevicesWithCharacteristics(InputDeviceCharacteristics wanted, List<InputDevice> list)
		{
			list.Clear();
			list.AddRange(devices.Where(d => (d.characteristics & wanted) == wanted).Select(d => new InputDevice { state = d }));
		}
		// The host connects a device.
		public static void Connect(DeviceState state)
		{
			devices.Add(state);
			deviceConnected?.Invoke(new InputDevice { state = state });
		}
		public static void Disconnect(DeviceState state) => devices.Remove(state);
	}
}

namespace UnityEngine.XR.Hands
{
	public enum XRHandJointID { Invalid, Wrist, ThumbTip, IndexTip }

	[Flags]
	public enum XRHandJointTrackingState { None = 0, Pose = 1 }

	public struct XRHandJoint
	{
		internal Pose? pose;
		public XRHandJointTrackingState trackingState => pose.HasValue ? XRHandJointTrackingState.Pose : XRHandJointTrackingState.None;
		public bool TryGetPose(out Pose p) { p = pose ?? default; return pose.HasValue; }
	}

	// A hand as the host sets it: whether it is tracked, and the poses of its tracked joints.
	public struct XRHand
	{
		public bool isTracked;
		public Dictionary<XRHandJointID, Pose> joints;
		public XRHandJoint GetJoint(XRHandJointID id) =>
			new XRHandJoint { pose = isTracked && joints != null && joints.TryGetValue(id, out var p) ? p : (Pose?)null };
	}

	public class XRHandSubsystem
	{
		public XRHand leftHand, rightHand;
	}
}

namespace UnityEngine.InputSystem
{
	public class InputAction
	{
		public object value;
		/// <summary>
		/// A value of another type, or none, gives default, unlike Unity, which throws when the
		/// type does not match.
		/// </summary>
		public T ReadValue<T>() where T : struct => value is T v ? v : default;
	}

	public class InputActionReference : Object
	{
		public InputAction action = new InputAction();
	}
}

namespace UnityEngine.XR.Interaction.Toolkit
{
	public class SelectEnterEventArgs { }
	public class SelectExitEventArgs { }
	public class SelectEnterEvent : UnityEvent<SelectEnterEventArgs> { }
	public class SelectExitEvent : UnityEvent<SelectExitEventArgs> { }
}

namespace UnityEngine.XR.Interaction.Toolkit.Interactables
{
	public class XRSimpleInteractable : MonoBehaviour
	{
		public SelectEnterEvent selectEntered { get; } = new SelectEnterEvent();
		public SelectExitEvent selectExited { get; } = new SelectExitEvent();
	}
}

namespace UnityEngine.Android
{
	public static class Permission { }
}
