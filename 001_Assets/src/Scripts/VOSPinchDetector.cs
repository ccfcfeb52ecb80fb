/*
 * Polls the first hand-tracking subsystem each frame and treats index and thumb tips closer than
 * 0.015 units as a pinch. A right-hand pinch hides the instructions through UIGame.showInst; a
 * left-hand pinch does the same and also sets FlareControl.shoot. Neither pinch clears those
 * flags, and without a subsystem Update does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR;
using UnityEngine.XR.Hands;

public class VOSPinchDetector : MonoBehaviour
{
    private XRHandSubsystem m_HandSubsystem;

    void Start()
    {
        m_HandSubsystem = GetHandSubsystem();
        // Start only logs when no subsystem exists; m_HandSubsystem then stays null and Update
        // skips every frame.
        if (m_HandSubsystem == null)
        {
            Debug.LogError("XRHandSubsystem not found. Hand tracking may not be enabled or supported.");
            return;
        }
    }

    void Update()
    {
        if (m_HandSubsystem != null)
        {
            // Check Right Hand Pinch
            XRHand rightHand = m_HandSubsystem.rightHand;
            XRHand leftHand = m_HandSubsystem.leftHand;
    
            // TryGetPose fails for untracked joints, so both tips need a pose before their
            // distance is measured.
            if (rightHand.GetJoint(XRHandJointID.IndexTip).TryGetPose(out Pose indexTipPose))
            {
                if (rightHand.GetJoint(XRHandJointID.ThumbTip).TryGetPose(out Pose thumbTipPose))
                {
                    float distance = Vector3.Distance(indexTipPose.position, thumbTipPose.position);
                    if (distance < 0.015f) 
                    {
                        UIGame.showInst = false;
                    }
                }     
            }
            if (leftHand.GetJoint(XRHandJointID.IndexTip).TryGetPose(out Pose indexTipPoseL))
            {
                if (leftHand.GetJoint(XRHandJointID.ThumbTip).TryGetPose(out Pose thumbTipPoseL))
                {
                    float distance = Vector3.Distance(indexTipPoseL.position, thumbTipPoseL.position);

                    if (distance < 0.015f) 
                    {
                        UIGame.showInst = false;
                        FlareControl.shoot = true;
                    }
                }
            }
        }
    }
    private XRHandSubsystem GetHandSubsystem()
    {
        // Borrows a pooled list, takes the first subsystem found and returns the list to the pool
        // before returning; with none registered the result is null.
        var subsystems = UnityEngine.Pool.CollectionPool<List<XRHandSubsystem>, XRHandSubsystem>.Get();
        SubsystemManager.GetSubsystems(subsystems);
        XRHandSubsystem subsystem = null;
        if (subsystems.Count > 0)
        {
            subsystem = subsystems[0];
        }
        UnityEngine.Pool.CollectionPool<List<XRHandSubsystem>, XRHandSubsystem>.Release(subsystems);
        return subsystem;
    }
}
