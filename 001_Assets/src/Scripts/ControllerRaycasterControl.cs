/*
 * Hides its own object once its local position lies within proximityThreshold of its parent's
 * origin.
 */
using UnityEngine;

public class ControllerRaycasterControl : MonoBehaviour
{
    public float proximityThreshold = 0.02f;
    void Update()
    {
        if (transform.localPosition.magnitude <= proximityThreshold)
        {
            gameObject.SetActive(false);
        }
    }
}
