/*
 * Copies the wrist pose of the chosen hand onto this object each frame, as world rotation and
 * local position, so the parent transform places the tracking-space position in the scene. The
 * hand comes from the first XRHandSubsystem found at start; without one, or while the hand or
 * wrist is untracked, the object keeps its last pose.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.Hands;

public class XRFollowPalm : MonoBehaviour
{
    public bool righthand;
    private XRHandSubsystem m_HandSubsystem;

    void Start()
    {
        m_HandSubsystem = GetHandSubsystem();
        if (m_HandSubsystem == null)
        {
            Debug.LogError("XR Hand Subsystem not found.");
        }
    }

    void Update()
    {
        if (m_HandSubsystem == null)
        {
            return;
        }

        XRHand hand ;

        if (righthand) {
            hand = m_HandSubsystem.rightHand;
        }
        else {
            hand = m_HandSubsystem.leftHand;
        }

        // Three checks gate the copy: the hand is tracked, the wrist tracking state is not None,
        // and TryGetPose succeeds.
        if (hand.isTracked)
        {
            XRHandJoint wristJoint = hand.GetJoint(XRHandJointID.Wrist);
            if (wristJoint.trackingState != XRHandJointTrackingState.None)
            {
                // Gets the position and rotation of the wrist joint
                if (wristJoint.TryGetPose(out Pose wristPose))
                {
                    transform.rotation = wristPose.rotation;
                    
                    transform.localPosition = wristPose.position;
                }
            }
        }
    }

    /// <summary>
    /// Same pooled lookup as elsewhere: the first subsystem, or null when none exist.
    /// </summary>
    private XRHandSubsystem GetHandSubsystem()
    {
        var subsystems = UnityEngine.Pool.CollectionPool<List<XRHandSubsystem>, XRHandSubsystem>.Get();
        SubsystemManager.GetSubsystems<XRHandSubsystem>(subsystems);
        XRHandSubsystem subsystem = null;
        if (subsystems.Count > 0)
        {
            subsystem = subsystems[0];
        }
        UnityEngine.Pool.CollectionPool<List<XRHandSubsystem>, XRHandSubsystem>.Release(subsystems);
        return subsystem;
    }
}
