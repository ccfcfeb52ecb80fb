/*
 * Swings a door about its local Y axis when clicked. Animate turns it at 50 degrees per second
 * times dir toward closed (0) or open (wdt), snaps it to the target and flips open, then FadeAudio
 * fades out the swing sound.
 */
using System.Collections;
using UnityEngine;
using System;

[Serializable]
public class AnimateCellDoor:MonoBehaviour
{
	public	bool	open;
	public	float	wdt=42;
	/// <summary>
	/// The sign of dir sets the turning direction for both opening and closing.
	/// </summary>
	public	float	dir=1;
	private	AudioSource myAudio;

	public virtual void	Start()
	{
		myAudio=gameObject.GetComponent<AudioSource>();
	}

	public virtual void	OnMouseDown()
	{
		StartCoroutine(Animate());
	}

	public virtual IEnumerator	Animate()
	{
		if(open)
		{
			myAudio.volume=UISettings.volumeFX;
			myAudio.Play();
			while(open)
			{
				transform.Rotate(Vector3.up*Time.deltaTime*-50*dir);
				if(transform.localEulerAngles.y>355 || transform.localEulerAngles.y<5) { transform.localEulerAngles=new Vector3(transform.localEulerAngles.x,0,transform.localEulerAngles.z); open=false; }
				yield return null;
			}
			StartCoroutine(FadeAudio());
		}
		else
		{
			myAudio.volume=UISettings.volumeFX;
			myAudio.Play();
			while(!open)
			{
				transform.Rotate(Vector3.up*Time.deltaTime*50*dir);
				float plus=0;
				// localEulerAngles.y is reported in 0 to 360, so a negative wdt is matched at
				// wdt+360. For example, wdt -42 is detected near 318.
				if(wdt<0) plus=360;
				if(transform.localEulerAngles.y>wdt+plus-5 && transform.localEulerAngles.y<wdt+plus+5) { transform.localEulerAngles=new Vector3(transform.localEulerAngles.x,wdt,transform.localEulerAngles.z); open=true; }
				yield return null;
			}
			StartCoroutine(FadeAudio());
		}
	}

	public virtual IEnumerator	FadeAudio()
	{
		float startVolume=myAudio.volume;
		
		while(myAudio.volume>0)
		{
			myAudio.volume-=startVolume*Time.deltaTime*10f;
			yield return null;
		}
		myAudio.Stop();
		myAudio.volume=1;
	}
}
