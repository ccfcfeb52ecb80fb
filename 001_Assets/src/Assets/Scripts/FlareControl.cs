/*
 * Drives a flare gun. Each frame it reads the static shoot flag set elsewhere and poses the hammer
 * and trigger. When a gun is held, rounds remain and the game is not over, it starts a shot that
 * costs 20 points. AnimateGun launches the flare from the barrel toward the object named by
 * GameControl.toFind, and Update steers it there, stops the particles after 5 seconds, and after 6
 * seconds hides the light and returns the flare to the barrel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlareControl : MonoBehaviour {

	public Transform flaregunXR;
	public Transform flaregunVOS;

	private Transform hammer;
	private Transform trigger;
	private Transform barrel;

	
	private Vector3 initSpeed;
	private bool show=false;
	private Vector3 target;
	private Vector3 lineTarget;
	private float mult;
	private float start;

	private ParticleSystem ps;
	private Light lt;

	public static bool gun=false;
	public static int rounds=0;
	public static bool firing=false;

	private AudioSource myAudio;


	private float initDistance;
	public static bool shoot=false;

	public virtual void Start ()
	{		
		gun=false;
		rounds=0;

		myAudio = gameObject.GetComponent<AudioSource> ();

		ps= GetComponent<ParticleSystem>();
		lt= GetComponent<Light>();

		Transform thegun;


		// The gun model is chosen by platform, and its hammer, trigger and barrel are found as
		// named children.
		if (Application.platform == RuntimePlatform.VisionOS) {
			thegun=flaregunVOS;
		} else {
			thegun=flaregunXR;
		}



		hammer=thegun.Find("GunHammer");
		trigger=thegun.Find("GunTrigger");
		barrel=thegun.Find("GunBarrel");
	}


	public virtual void Update ()
	{

		
		if (show) {
			transform.position= transform.position+ initSpeed*Time.deltaTime*10;
			lineTarget= Vector3.Lerp(lineTarget,target, Time.deltaTime*0.5f);
			// mult is the remaining distance over the launch distance, capped at 1. From 10 units
			// away, 4 left gives 0.4, so 40 percent of the old velocity is kept and 1 percent of
			// the offset to the lagging lineTarget is added.
			mult=(target-transform.position).magnitude/initDistance;
			if (mult>1) {mult=1;}
			initSpeed= initSpeed*mult+(lineTarget-transform.position)*0.01f;
			if (initSpeed.magnitude<0.1f) {
				initSpeed*=2;
			}
			
			if (Time.time>(start+5)) {
				ps.Stop();
				
			}
			if (Time.time>(start+6)) {
				lt.enabled=false;
				transform.position=barrel.position;
				show=false;
				firing=false;
			}
		}
		
		if (shoot) {
			shoot=false;
			// While a flare is in flight, further shots are ignored until Update clears firing.
			if (firing) {return;}

			Vector3 e= hammer.localEulerAngles;
			e.x=0;
			hammer.localEulerAngles=e;			
			e= trigger.localEulerAngles;
			e.x=-25f;
			trigger.localEulerAngles=e;

			if (gun && rounds>0 && GameControl.toFind!="Game Over") {
				StartCoroutine(AnimateGun());
				UISettings.score-=20;
				if (UISettings.score<0) {UISettings.score=0;}
			}

		} else {
			Vector3 e= hammer.localEulerAngles;
			e.x=50f;
			hammer.localEulerAngles=e;			
			e= trigger.localEulerAngles;
			e.x=0;
			trigger.localEulerAngles=e;
		}


	}
	
	public virtual IEnumerator AnimateGun ()
	{

		firing=true;

		rounds--;
		show=true;
		transform.position=barrel.position;
		target= GameObject.Find(GameControl.toFind).transform.position;
		lineTarget=transform.position;

		
		initSpeed=-barrel.forward*0.5f;
		initDistance= (target-transform.position).magnitude;
		mult=1;
		start = Time.time;
		ps.Play ();
		lt.enabled=true;		
		myAudio.volume=UISettings.volumeFX;
		myAudio.Play ();
		
		yield return new WaitForSeconds (0.3f);
		
		
	}
	
}
