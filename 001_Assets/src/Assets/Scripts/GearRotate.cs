/*
 * A click toggles the static animate flag shared by all gears. While it is set, each gear turns
 * about its local z at rotRate degrees per second, with its sound at a tenth of the effects
 * volume.
 */
using UnityEngine;

public class GearRotate : MonoBehaviour {

	
	public AudioSource myAudio;
	
	public float rotRate;

	public static bool animate=false;



		
	public virtual void OnMouseDown ()
	{	
		animate=!animate;
	}	
	// Update is called once per frame
	void Update () {
		if (animate) {
			transform.Rotate(0f,0f,rotRate*Time.deltaTime);	
			myAudio.volume=UISettings.volumeFX*0.1f;
		} else {
			myAudio.volume=0;
		}
	}
}
