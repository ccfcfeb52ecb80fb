/*
 * In Awake, activates the visionOS rig on visionOS and the other XR rig everywhere else, then
 * points the canvas's worldCamera at the first camera under the active rig, if both exist.
 */
using UnityEngine;

public class XRSwitchRig : MonoBehaviour
{
    public GameObject RigXR;
    public GameObject RigVOS;
    public Canvas canvas;

    void Awake()
    {
        Camera camera;
        if (Application.platform == RuntimePlatform.VisionOS) {
             RigVOS.SetActive(true);
             camera = RigVOS.GetComponentInChildren<Camera>();
        }
        else {
            RigXR.SetActive(true);
            camera = RigXR.GetComponentInChildren<Camera>();   
        } 
        if (canvas && camera) {
            canvas.worldCamera = camera;
        }
    }
}
