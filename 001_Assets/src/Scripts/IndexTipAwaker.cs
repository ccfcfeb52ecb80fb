/*
 * Calls Physics.SyncTransforms about every 0.25 seconds of level time, so physics catches up with
 * recently moved transforms.
 */
using UnityEngine;

public class IndexTipAwaker : MonoBehaviour
{
    private float lastTime = 0f;
    void Start()
    {
        lastTime = 0f;
    }

    void Update()
    {
        if (Time.timeSinceLevelLoad > lastTime + 0.25f)
        {
            Physics.SyncTransforms();
            lastTime = Time.timeSinceLevelLoad;
        }
    }
}
