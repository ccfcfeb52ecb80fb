/*
 * Places an object at one of several saved poses when the scene starts, and offers helpers for
 * recording and recalling those poses. The poses live in the parallel arrays poss and rots. The
 * static r gives every instance the same index, so all placed objects move to matching slots,
 * while banshee objects pick their own random slot. An object held by a ConfigurableJoint or
 * HingeJoint has the joint copied into a backup, destroyed and re-added with the copied settings
 * after the move. addPosition, modifyPosition and loadPosition edit or apply entries of the two
 * arrays.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class FixedPlacement : MonoBehaviour
{
	/// <summary>
	/// Slot that modifyPosition overwrites; loadPosition sets it to the slot it last applied.
	/// </summary>
	public int mod;
	public Vector3[] poss;
	public Quaternion[] rots;
	/// <summary>
	/// Slot index shared by every instance; GameControl.Start draws it from 0 up to but not
	/// including its fixedLength, so each poss and rots array needs at least that many entries.
	/// </summary>
	public static int r;
	public  bool jointed;
	public bool banshee;
	

	
	private JointBackup _CJbackup;
	private HingeBackup _HJbackup;

	public virtual IEnumerator Start ()
	{
		// Waiting one frame lets every other Start of the first frame run first, including
		// GameControl's, so r holds its drawn value before it is read below.
		yield return null;

		if (banshee) {
			// Random.Range with int bounds excludes the upper bound, giving 0 to 3, so a banshee
			// object needs at least four saved poses; this choice ignores r.
			int spot=Random.Range (0,4);
			transform.position=poss[spot];
			transform.rotation=rots[spot];
		} else
		if (jointed) {
			if (gameObject.name== "Chandelier" || gameObject.name== "Crane Hook") {
				if (gameObject.name== "Chandelier") {
					// The joint is copied, removed and re-added around the move so the new joint
					// is created at the new pose; the same pattern repeats in the two branches
					// below.
					ConfigurableJoint j  =gameObject.GetComponent<ConfigurableJoint>();
					_CJbackup = new JointBackup(j);
					Destroy(j);
					transform.position=poss [r];
					transform.rotation=rots [r];
					j = gameObject.AddComponent<ConfigurableJoint>();
					_CJbackup.ApplyTo(j);

					Vector3 anchor=j.anchor;
					// Sets anchor.y so that the object's height plus anchor.y is 5.9; for example,
					// a height of 3.4 gives an anchor.y of 2.5.
					anchor.y=5.9f - transform.position.y;
					j.anchor=anchor;
				}

				if (gameObject.name== "Crane Hook") {
					HingeJoint j  =gameObject.GetComponent<HingeJoint>();
					_HJbackup = new HingeBackup(j);
					Destroy(j);
					transform.position=poss [r];
					transform.rotation=rots [r];
					j = gameObject.AddComponent<HingeJoint>();
					_HJbackup.ApplyTo(j);
					
					Vector3 anchor=j.anchor;
					// Same rule as the chandelier but with 6.3 as the sum, so a height of 4.0
					// gives an anchor.y of 2.3.
					anchor.y=6.3f - transform.position.y;
					j.anchor=anchor;
				}

			} else {
				HingeJoint j  =gameObject.GetComponent<HingeJoint>();
				_HJbackup = new HingeBackup(j);
				Destroy(j);
				transform.position=poss [r];
				transform.rotation=rots [r];
				j = gameObject.AddComponent<HingeJoint>();
				_HJbackup.ApplyTo(j);
				// The connected anchor is set to the new position after the restored settings are
				// written, so it replaces the copied value.
				j.connectedAnchor=transform.position;
			}
		} else {
			transform.position=poss [r];
			transform.rotation=rots [r];
		}
		
	}

	
	/// <summary>
	/// Holds the ConfigurableJoint settings listed here so they survive removing and re-adding the
	/// component; any setting not copied here keeps the value the new joint is created with.
	/// </summary>
	private class JointBackup
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, connectedAnchor, axis, secondaryAxis;
		public JointDrive xDrive, yDrive, zDrive, angularXDrive, angularYZDrive, slerpDrive;
		public SoftJointLimit lowAngularXLimit, highAngularXLimit, angularYLimit, angularZLimit, linearLimit;
		public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
		public RotationDriveMode rotationDriveMode;
		public bool configuredInWorldSpace, swapBodies;
		public Quaternion targetRotation;
		public Vector3 targetPosition, targetVelocity, targetAngularVelocity;
		
		public JointBackup(ConfigurableJoint j){
			connectedBody = j.connectedBody;
			anchor = j.anchor;
			connectedAnchor = j.connectedAnchor;
			axis = j.axis;
			secondaryAxis = j.secondaryAxis;
			xMotion = j.xMotion;
			yMotion = j.yMotion;
			zMotion = j.zMotion;
			angularXMotion = j.angularXMotion;
			angularYMotion = j.angularYMotion;
			angularZMotion = j.angularZMotion;
			lowAngularXLimit = j.lowAngularXLimit;
			highAngularXLimit = j.highAngularXLimit;
			angularYLimit = j.angularYLimit;
			angularZLimit = j.angularZLimit;
			linearLimit = j.linearLimit;
			xDrive = j.xDrive;
			yDrive = j.yDrive;
			zDrive = j.zDrive;
			angularXDrive = j.angularXDrive;
			angularYZDrive = j.angularYZDrive;
			slerpDrive = j.slerpDrive;
			rotationDriveMode = j.rotationDriveMode;
			configuredInWorldSpace = j.configuredInWorldSpace;
			swapBodies = j.swapBodies;
			targetRotation = j.targetRotation;
			targetPosition = j.targetPosition;
			targetVelocity = j.targetVelocity;
			targetAngularVelocity = j.targetAngularVelocity;
		}
		
		/// <summary>
		/// Writes each saved value back onto a freshly added joint, starting with the connected
		/// body.
		/// </summary>
		public void ApplyTo(ConfigurableJoint j){
			j.connectedBody = connectedBody;
			j.anchor = anchor;
			j.connectedAnchor = connectedAnchor;
			j.axis = axis;
			j.secondaryAxis = secondaryAxis;
			j.xMotion = xMotion;
			j.yMotion = yMotion;
			j.zMotion = zMotion;
			j.angularXMotion = angularXMotion;
			j.angularYMotion = angularYMotion;
			j.angularZMotion = angularZMotion;
			j.lowAngularXLimit = lowAngularXLimit;
			j.highAngularXLimit = highAngularXLimit;
			j.angularYLimit = angularYLimit;
			j.angularZLimit = angularZLimit;
			j.linearLimit = linearLimit;
			j.xDrive = xDrive;
			j.yDrive = yDrive;
			j.zDrive = zDrive;
			j.angularXDrive = angularXDrive;
			j.angularYZDrive = angularYZDrive;
			j.slerpDrive = slerpDrive;
			j.rotationDriveMode = rotationDriveMode;
			j.configuredInWorldSpace = configuredInWorldSpace;
			j.swapBodies = swapBodies;
			j.targetRotation = targetRotation;
			j.targetPosition = targetPosition;
			j.targetVelocity = targetVelocity;
			j.targetAngularVelocity = targetAngularVelocity;
		}
	}
	
	/// <summary>
	/// Same role as JointBackup for a HingeJoint, also keeping spring, motor, limits, break
	/// thresholds and mass scales.
	/// </summary>
	private class HingeBackup
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis, connectedAnchor;
		public bool useSpring, useMotor, useLimits;
		public JointSpring spring;
		public JointMotor motor;
		public JointLimits limits;
		public bool enableCollision;
		public bool enablePreprocessing;
		public bool autoConfigureConnectedAnchor;
		public float breakForce;
		public float breakTorque;
		public float massScale;
		public float connectedMassScale;

		public HingeBackup(HingeJoint j){
			connectedBody = j.connectedBody;
			anchor = j.anchor;
			axis = j.axis;
			connectedAnchor = j.connectedAnchor;
			useSpring = j.useSpring;
			useMotor = j.useMotor;
			useLimits = j.useLimits;
			spring = j.spring;
			motor = j.motor;
			limits = j.limits;
			enableCollision = j.enableCollision;
			enablePreprocessing = j.enablePreprocessing;
			autoConfigureConnectedAnchor = j.autoConfigureConnectedAnchor;
			breakForce = j.breakForce;
			breakTorque = j.breakTorque;
			massScale = j.massScale;
			connectedMassScale = j.connectedMassScale;
		}
		
		public void ApplyTo(HingeJoint j){
			j.connectedBody = connectedBody;
			j.anchor = anchor;
			j.axis = axis;
			j.connectedAnchor = connectedAnchor;
			j.useSpring = useSpring;
			j.useMotor = useMotor;
			j.useLimits = useLimits;
			j.spring = spring;
			j.motor = motor;
			j.limits = limits;
			j.enableCollision = enableCollision;
			j.enablePreprocessing = enablePreprocessing;
			j.autoConfigureConnectedAnchor = autoConfigureConnectedAnchor;
			j.breakForce = breakForce;
			j.breakTorque = breakTorque;
			j.massScale = massScale;
			j.connectedMassScale = connectedMassScale;
		}
	}
	


	
	/// <summary>
	/// Appends the current pose to both arrays by copying each into an array one longer; with three
	/// saved poses, the new one lands at index 3.
	/// </summary>
	public virtual void addPosition()
	{
		Vector3[] vec= poss;
		poss= new Vector3[vec.Length+1];
		for(int a= 0; a<vec.Length;a++) {poss[a]=vec[a];}
		poss[poss.Length-1]=transform.position;
		Quaternion[] vq= rots;
		rots= new Quaternion[vq.Length+1];
		for(int a= 0; a<vq.Length;a++) {rots[a]=vq[a];}
		rots[rots.Length-1]=transform.rotation;
	}
	
	public virtual void modifyPosition()
	{
		// Only poss is checked, so rots is expected to have the same length; valid slots run from
		// 0 to poss.Length minus 1.
		if (mod<0 || mod>poss.Length-1)
		{
			Debug.Log("Please enter a valid number in the mod value");
			return;
		}
		
		poss[mod]=transform.position;
		rots[mod]=transform.rotation;
	}
	
	public virtual void loadPosition(int xm)
	{
		if (xm<0 || xm>poss.Length-1)
		{
			Debug.Log("Please enter a valid number in the mod value");
			return;
		}
		
		transform.position=poss[xm];
		transform.rotation=rots[xm];
		// Remembering the loaded slot lets a following modifyPosition overwrite that same slot.
		mod=xm;
		
	}
}
