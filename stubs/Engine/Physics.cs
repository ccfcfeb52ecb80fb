// Stand-in for UnityEngine's physics: bodies whose forces change their velocities, joints that keep
// their settings, and a ray test against sphere colliders. Nothing moves by itself.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, VelocityChange = 2 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool isKinematic;
		const float step = 0.02f;
		/// <summary>
		/// Force is spread over a fixed 0.02 s step and torque is divided by mass, unlike Unity,
		/// which uses the current fixed time step and the inertia tensor for torque.
		/// </summary>
		static Vector3 Change(Vector3 f, ForceMode mode, float mass) => mode == ForceMode.Force ? f * step / mass : f;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(force, mode, mass); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(torque, mode, mass); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider ? collider.transform : null;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public GameObject gameObject;
	}

	public static class Physics
	{
		// The nearest enabled sphere collider of an active object that the ray meets.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			var d = Vector3.Normalize(direction);
			foreach (var s in Object.FindObjectsOfType<SphereCollider>().Where(s => s.enabled))
			{
				var oc = origin - (s.transform.position + s.transform.rotation * s.center);
				float b = Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - s.radius * s.radius, disc = b * b - c;
				if (disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				// From inside a sphere the ray hits its far side, unlike Unity, which does not
				// detect colliders that contain the origin.
				if (t < 0) t = -b + (float)Math.Sqrt(disc);
				if (t >= 0 && t < hitInfo.distance) hitInfo = new RaycastHit { collider = s, point = origin + d * t, distance = t };
			}
			return hitInfo.collider;
		}
		/// <summary>
		/// Does nothing, because Raycast reads transforms directly.
		/// </summary>
		public static void SyncTransforms() { }
	}

	public enum ConfigurableJointMotion { Locked, Limited, Free }
	public enum RotationDriveMode { XYAndZ, Slerp }
	public struct JointDrive { public float positionSpring, positionDamper, maximumForce; }
	public struct SoftJointLimit { public float limit, bounciness, contactDistance; }
	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
	public struct JointLimits { public float min, max, bounciness; }

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, connectedAnchor, axis = Vector3.right;
		public bool enableCollision, enablePreprocessing = true, autoConfigureConnectedAnchor = true;
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity, massScale = 1, connectedMassScale = 1;
	}

	public class HingeJoint : Joint
	{
		public bool useSpring, useMotor, useLimits;
		public JointSpring spring;
		public JointMotor motor;
		public JointLimits limits;
	}

	public class ConfigurableJoint : Joint
	{
		public Vector3 secondaryAxis = Vector3.up, targetPosition, targetVelocity, targetAngularVelocity;
		public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
		public SoftJointLimit lowAngularXLimit, highAngularXLimit, angularYLimit, angularZLimit, linearLimit;
		public JointDrive xDrive, yDrive, zDrive, angularXDrive, angularYZDrive, slerpDrive;
		public RotationDriveMode rotationDriveMode;
		public bool configuredInWorldSpace, swapBodies;
		public Quaternion targetRotation = Quaternion.identity;
	}
}
