/*
 * Watches how far this object moves from where it was one second after start, and dims the scene
 * once that distance passes limitDistance: the camera clears to half-transparent black and the
 * listed environment objects are hidden. Coming back inside the limit restores the camera's
 * original clear flags, sets an opaque black background and shows the objects again. The outside
 * flag makes each switch happen once per crossing.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class XRPlayingArea : MonoBehaviour
{
    public Camera mainCamera; // Assign the Main Camera in the Inspector
    public float limitDistance = 1.5f;
    private CameraClearFlags originalClearFlags;
    private Vector3 initialPosition = Vector3.zero;
    public List<GameObject> environmentObjects;
    private bool outside = false;

    IEnumerator Start()
    {
        yield return new WaitForSeconds (1);
        initialPosition = transform.position;
        originalClearFlags = mainCamera.clearFlags;
    }

    void Update()
    {
        // Vector3.zero marks a position not yet captured, so Update does nothing until Start's
        // one-second wait ends.
        if (initialPosition == Vector3.zero) {
            return ;
        }
        
        float currentDistance = Vector3.Distance(transform.position, initialPosition);

        if (currentDistance > limitDistance && outside == false)
        {
            mainCamera.clearFlags = CameraClearFlags.SolidColor;
            mainCamera.backgroundColor = new Color(0f, 0f, 0f, .5f) ;
            foreach (GameObject item in environmentObjects)
            {
                if (item != null) {
                    item.SetActive (false);
                }
            }
            outside = true;
        }

        // A distance exactly equal to limitDistance matches neither branch, so the current state
        // holds.
        if (currentDistance < limitDistance && outside == true)
        {
            // Reset the background color to fully opaque black
            mainCamera.backgroundColor = new Color(0f, 0f, 0f, 1f) ;
            // Reset the camera's clear flags to its original state
            mainCamera.clearFlags = originalClearFlags;
            foreach (GameObject item in environmentObjects)
            {
                if (item != null) {
                    item.SetActive (true);
                }
            }
            outside = false;
        }
    }
}
