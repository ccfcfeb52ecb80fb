/*
 * Drives a banshee that screams and rushes the camera. While it is on screen, a camera raycast
 * that hits it within 25 degrees of the view direction starts AnimateBanshee, and so does a click.
 * It flies to just below the camera, switches material and plays its sound for a second, then
 * rises spinning until y 8 and is destroyed. In relax mode it is destroyed at Start.
 */
using System.Collections;
using UnityEngine;
using System;

[Serializable]
public class BansheeControl:MonoBehaviour
{
	public Animation anim;
	public SkinnedMeshRenderer	bansheRenderer;

	public	Material	matoff;
	public	Material	maton;

	public	bool visible;
	private	bool animating;

	private	AudioSource myAudio;


	public virtual void	Start()
	{
		if(UISettings.relaxMode)
		{
			UnityEngine.Object.Destroy(gameObject);
		}

		myAudio=gameObject.GetComponent<AudioSource>();
	}
	
	public virtual void	Update()
	{
		RaycastHit hit=new RaycastHit();

		if(GameControl.playfinish) return;

		if(visible)
		{
			transform.LookAt(Camera.main.transform);

			Vector3 fwd=Camera.main.transform.TransformDirection(Vector3.forward) * 20;
			// The ray is aimed at a point 1.2 units above the pivot.
			Vector3 dir=(transform.position+new Vector3(0,1.2f,0))-Camera.main.transform.position;
						
			if(Physics.Raycast(Camera.main.transform.position,dir,out hit))
				if(hit.transform==transform)
					if(Vector3.Angle(fwd,dir)<25) StartCoroutine(AnimateBanshee());			
		}
	}

	
	public virtual IEnumerator	AnimateBanshee()
	{
		// Update can start this coroutine every frame; the flag lets only one run go ahead.
		if(animating) yield break;

		animating=true;
		anim.CrossFade("ability_scream");

		anim.CrossFadeQueued("idle");

		Vector3 target=Camera.main.transform.position;
		target.y-=1.1f;
		Vector3 dir=target-transform.position;
		// dir is fixed at the start and not normalized, so the approach always takes just under a
		// second, whatever the distance.
		while((transform.position-target).magnitude>1.5f)
		{
			transform.position=transform.position+dir*Time.deltaTime*1f;
			yield return null;
		}

		bansheRenderer.material=maton;

		myAudio.pitch=UnityEngine.Random.Range(0.9f, 1.05f);
		myAudio.volume=UISettings.volumeFX;
		myAudio.Play();
	
		yield return new WaitForSeconds(1);
		bansheRenderer.material=matoff;
		

		while(transform.position.y<8)
		{
			transform.position=new Vector3(transform.position.x,transform.position.y+Time.deltaTime*3,transform.position.z);
			transform.Rotate(Vector3.up*Time.deltaTime*100);
			yield return null;
		}
		
		UnityEngine.Object.Destroy(gameObject);

		animating=false;
	}

	
	public virtual void	OnMouseUp()
	{
		StartCoroutine(AnimateBanshee());
	}

	
	public virtual void	OnBecameVisible()
	{
		visible=true;
	}

	
	public virtual void	OnBecameInvisible()
	{
		visible=false;
	}

}
