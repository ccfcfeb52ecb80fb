/*
 * Slides a door along local X or Z when clicked, at 2 units per second, between a closed point and
 * that point plus wdt. Start records the closed point. Animate moves the door until it passes the
 * target, clamps it there and flips open, then FadeAudio ramps the sound down.
 */
using System.Collections;
using UnityEngine;
using System;

[Serializable]
public class AnimateDoor:MonoBehaviour
{
	public	bool	open;
	public	bool	xaxis;

	/// <summary>
	/// Distance in local units between the closed and open positions.
	/// </summary>
	public	float	wdt=.8f;

	private float	orx;
	private	float	orz;

	private	AudioSource myAudio;

	
	public virtual void	Start()
	{
		orx=transform.localPosition.x;
		orz=transform.localPosition.z;

		// A door that starts open sits wdt past its closed point, so both stored coordinates are
		// pulled back by wdt. Only the one on the active axis is used.
		if(open) orx-=wdt;
		if(open) orz-=wdt;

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
				if(xaxis)
				{
					transform.localPosition=new Vector3(transform.localPosition.x-(Time.deltaTime*2f),transform.localPosition.y,transform.localPosition.z);
					
					if(transform.localPosition.x<orx) 
					{
						transform.localPosition=new Vector3(orx,transform.localPosition.y,transform.localPosition.z);
						open=false;
					}
				}
				else
				{
					transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z-(Time.deltaTime*2f));
					
					if(transform.localPosition.z<orz) 
					{
						transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,orz);
						open=false;
					}
				}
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
				if(xaxis)
				{
					transform.localPosition=new Vector3(transform.localPosition.x+(Time.deltaTime*2f),transform.localPosition.y,transform.localPosition.z);
					
					if(transform.localPosition.x>orx+wdt) 
					{
						transform.localPosition=new Vector3(orx+wdt,transform.localPosition.y,transform.localPosition.z);
						open=true;
					}
				}
				else
				{
					transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z+(Time.deltaTime*2f));
					
					if(transform.localPosition.z>orz+wdt) 
					{
						transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,orz+wdt);
						open=true;
					}
				}
				yield return null;
			}

			StartCoroutine(FadeAudio());
		}
	}

	
	public virtual IEnumerator	FadeAudio()
	{
		// Each frame removes startVolume times ten times deltaTime, so the sound reaches zero in
		// about 0.1 s. The volume is then reset to 1, and Animate sets it from UISettings.volumeFX
		// before each play.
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
