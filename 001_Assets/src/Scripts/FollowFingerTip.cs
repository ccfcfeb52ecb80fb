using UnityEngine;

public class FollowFingerTip : MonoBehaviour
{
    public Transform tipToFollow;

    // Update is called once per frame
    void Update()
    {
        // Unity's null check skips both unassigned and destroyed targets. Only the position is
        // copied.
        if (tipToFollow)
        {
            transform.position = tipToFollow.position;
        }

    }
}
