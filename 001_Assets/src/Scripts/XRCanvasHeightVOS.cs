/*
 * On a visionOS device build, raises this object to a fixed height plus
 * RandomCamera.vosStartHeight a tenth of a second after start; elsewhere, including the editor, it
 * stays where it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;

public class XRCanvasHeightVOS : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(AlignWorldToHeadset());
    }

    IEnumerator AlignWorldToHeadset()
    {
        yield return new WaitForSeconds(0.1f);

        if (Application.platform == RuntimePlatform.VisionOS && !Application.isEditor) {
            transform.position = new Vector3(transform.position.x, 636.76f+RandomCamera.vosStartHeight, transform.position.z);  
        }
    }
}
