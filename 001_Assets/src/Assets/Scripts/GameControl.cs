/*
 * Runs one round of a search game. Start sets the time limit, resets shared state and draws the
 * first target name from objs, and Update processes what other scripts report through static
 * fields: a picked name arrives in xrObjectName and sound requests arrive as play flags. A found
 * target scores points and draws the next name until ten are found or time runs out, when GameOver
 * plays a result sound and may load another scene. When the remaining count first falls to five,
 * checkPPPRegister may charge a coin, or a locked game with no coins ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class GameControl : MonoBehaviour {
		

	public int fixedLength;

	public GameObject[] objs;
		

	public static string xrObjectName="";
	public List<string> names=new List<string>();

	public static string toFind;	




	public AudioClip removeSound;		
	public AudioClip clickSound;
	public AudioClip gunSound;
	public AudioClip switchSound;
	public AudioClip flightSound;
	public AudioClip startSound;
	
	public AudioClip winSound;
	public AudioClip looseSound;

	public AudioClip zoomSound;
	
	public AudioClip koin;

	public static bool playgun=false;
	public static bool playswitch=false;
	public static bool playflight=false;

	public static bool playfinish=false;
	
	
	public static int findcount=0;
	
	public static float gameTime=0;

	public static bool zoom=false;

	private AudioSource myAudio;	

	

	private bool zoomaxis;

	private float objecttime=0;


	private int prevfindcount=0;

	

	public static bool actuateZoom=false;

	public virtual void Start ()
	{

		objecttime=0;
			
		UISettings.score=0;
		
		playfinish=false;
		
		// The time limit in seconds drops by 120 per level, so level 0 gives 420 and level 1 gives
		// 300.
		gameTime= 420-UISettings.selectionLevel*120;

		RenderSettings.ambientLight=new Color(0.1f,0.1f,0.1f);

		playgun=false;		
		findcount=10;
		prevfindcount=findcount;
					
		FixedPlacement.r= Random.Range(0,fixedLength);
		
		for (int vv=0; vv<objs.Length; vv++) {
			names.Add (objs [vv].name);
		}
		int c = Random.Range (0, names.Count);
		toFind = names [c];
		// Removing each drawn name stops a target from repeating; this draw and the nine more made
		// in Update need at least ten objects in objs.
		names.RemoveAt (c);

		myAudio = gameObject.GetComponent<AudioSource> ();
		myAudio.clip = startSound;
		myAudio.pitch = 1f;
		myAudio.volume = UISettings.volumeFX;
		myAudio.Play ();

		UIAbout.coincharged=false;

		if (UISettings.relaxMode) {
			UIScores.posted=true;
		}
		else{
			UIScores.posted=false;
		}

		
	}
	
	
	public virtual void Update ()
	{
		if (xrObjectName!="") {			
			
			
			// Names in this list never cost a point; any other pick loses one point, floored at
			// zero, and plays a click.
			if (xrObjectName==toFind || xrObjectName=="FlareGun" || xrObjectName=="FlareRound" || xrObjectName=="Switch1" || xrObjectName=="Switch2" || xrObjectName=="FlashLight" || xrObjectName=="Puerta 1" || xrObjectName=="Puerta 3" || xrObjectName=="Puerta 4" || xrObjectName=="Cell Door") {
				if (xrObjectName==toFind) {toFind="";}
			} else {
				UISettings.score--;
				if (UISettings.score<0) {UISettings.score=0;}
				myAudio.clip=clickSound;
				myAudio.pitch=Random.Range(0.9f,1.11f);
				myAudio.volume=UISettings.volumeFX;
				myAudio.Play();
			}
			
			xrObjectName="";
		}
		
		// The clock and the per-target timer stop in relax mode, once the game is finishing, and
		// when no targets remain.
		if ((findcount>0) && (!UISettings.relaxMode) && (!playfinish)) {
			gameTime-=Time.deltaTime;
			objecttime+=Time.deltaTime;
		}
		
		if  (gameTime<0) {
			// Clamping to zero keeps this branch from running again on the next frame.
			gameTime=0;
			toFind="Game Over";
			StartCoroutine (GameOver ());
		}

		if (playswitch) {
			myAudio.clip = switchSound;
			myAudio.pitch = Random.Range (0.9f, 1.11f);
			myAudio.volume = UISettings.volumeFX;
			myAudio.Play ();
			playswitch = false;
			
		}
		
		if (playflight) {
			myAudio.clip = flightSound;
			myAudio.pitch = Random.Range (0.9f, 1.11f);
			myAudio.volume = UISettings.volumeFX;
			myAudio.Play ();
			playflight = false;
			UISettings.score+=20;
			
		}


		if (playgun) {
			myAudio.clip = gunSound;
			myAudio.pitch = Random.Range (0.9f, 1.11f);
			myAudio.volume = UISettings.volumeFX;
			myAudio.Play ();
			playgun = false;
			UISettings.score+=5;
			
		}

		if (actuateZoom) {
			actuateZoom = false;
			zoom = !zoom;
			myAudio.clip = zoomSound;
			myAudio.pitch = 1f;
			myAudio.volume = UISettings.volumeFX;
			myAudio.Play ();
			Camera.main.fieldOfView = zoom ? 30 : 60;
		}


		if (toFind=="") {
			// The speed bonus is 60 minus the seconds spent on this target, never negative. A
			// target found after 45 seconds adds 15, and at level 1 the next line adds 100 more.
			UISettings.score+=(int)(Mathf.Max(0,60-objecttime));
			objecttime=0;
			UISettings.score += (UISettings.selectionLevel+1)*50;
			if (SwitchControl.lightsOn==0) {
				if (SwitchControl.flfound)
				{UISettings.score+=50;}
				else
				{UISettings.score+=50;}
			}
			findcount--;
			myAudio.clip=removeSound;
			myAudio.pitch=Random.Range (0.9f,1.11f);
			myAudio.volume=UISettings.volumeFX;
			myAudio.Play();
			
			if (findcount==0) {
				toFind="Game Over";			
				StartCoroutine(GameOver());
			} else {
				int c= Random.Range(0,names.Count);
				toFind=names[c];
				names.RemoveAt(c);
			}
			
		}

		
		if (UIAbout.unlocked || UIAbout.koins>0) {		
			
			if (!UIAbout.coincharged) {
				if (UIAbout.koins>0) {
					// Comparing against prevfindcount makes this fire only on the frame when the
					// count first drops from above five to five or below.
					if (findcount<=5 && prevfindcount>5) {
						StartCoroutine(checkPPPRegister());
					}
				}
			}
		} else {
			// Without unlock or coins the round ends here, and GameOver then clears the score and
			// loads the About scene.
			if (findcount<=5 && prevfindcount>5) {
				StartCoroutine (GameOver ());
			}
		}
		
		prevfindcount=findcount;

		
	}

	public virtual IEnumerator GameOver ()
	{
		// playfinish makes the result sound play only once, even if GameOver is started again.
		if (!playfinish) {
			playfinish = true;

			if (findcount == 0) {
				myAudio.clip = winSound;
				myAudio.pitch = 1f;
				myAudio.volume = UISettings.volumeFX;
				myAudio.Play ();

			} else {
				myAudio.clip = looseSound;
				myAudio.pitch = 1f;
				myAudio.volume = UISettings.volumeFX;
				myAudio.Play ();
				UIScores.posted=true;
			}
		}
		
		yield return new WaitForSeconds(3);
		
		// After the pause, Scores loads only on a win outside relax mode; with unlock or coins,
		// the scene otherwise stays.
		if (UIAbout.unlocked || UIAbout.koins>0) {
			if (!UISettings.relaxMode) {		
				if (findcount==0) {			
					Application.LoadLevel("Scores");
				}
			}
		}
		else{
			UISettings.score=0;
			Application.LoadLevel("About");
		}
			
	}


	
	public virtual IEnumerator checkPPPRegister ()
	{
		int koins=0;
		string id="";

		string[] themac;

		if (PlayIntroSound.mobile) {
			themac = new string[1];
		} else {
			// On mobile the list holds a single null entry, so only the device identifier can
			// match below.
			themac = MacFinder.GetMacAddress ();
		}

		
		WWWForm form;
		WWW murl;

		form=new WWWForm();
		form.AddField("id","null");
		form.AddField("Key",PlayerPrefs.GetString("KeyCode",""));
		murl= new WWW(UIAbout.thepaddress,form);

		yield return murl;

		if ( !string.IsNullOrEmpty(murl.error) ) {
			id="Error";	
		} else {
			
			id=murl.text;
			if (id!=null && id!="") {
				// The reply has "<br" removed and is split on '>', with the second piece taken as
				// the id and the third parsed as the coin count.
				id= id.Replace("<br","");
				string[] aFinal= id.Split(">"[0]);					
				id=aFinal[1];
				koins=int.Parse(aFinal[2]);
			}
		}

		// The second attempt, after two seconds, runs only if id is still null.
		if (id==null) {
			yield return new WaitForSeconds (2);
			murl= new WWW(UIAbout.thepaddress,form);

			yield return murl;
			
			if ( !string.IsNullOrEmpty(murl.error) ) {
				id="Error";	
			} else {
				
				id=murl.text;
				if (id!=null && id!="") {
					id= id.Replace("<br","");
					string[] aFinal= id.Split(">"[0]);					
					id=aFinal[1];
					koins=int.Parse(aFinal[2]);
				}
			}
		}

		if (id=="Error") {
			UIAbout.koins=0;
		}

		
		
		// The charge request is sent only when the upper-cased id matches one of the adapter
		// addresses or the id equals the device identifier, and at least one coin remains. If the
		// request succeeds, the local count drops by one and coincharged blocks further charges
		// this round.
		if (Containss (themac, id.ToUpper ()) || id == SystemInfo.deviceUniqueIdentifier) {
			if (koins<1) {
				UIAbout.koins=0;
			} else {
				form=new WWWForm();
				form.AddField("id","null");
				form.AddField("Key",PlayIntroSound.thecode);
				murl= new WWW(UIAbout.theppaddress,form);
				
				yield return murl;
				
				if ( string.IsNullOrEmpty(murl.error) )
				{
					UIAbout.koins=koins-1;
					UIAbout.coincharged=true;
					GetComponent<AudioSource>().clip=koin;
					GetComponent<AudioSource>().volume=UISettings.volumeFX;
					GetComponent<AudioSource>().Play();
				}

				
			}
		}
		
		
	}
	
	
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Returns whether any element exactly equals palabra; every element is checked, and an empty
	/// array gives false.
	/// </summary>
	public virtual bool Containss (string[] arreglo, string palabra)
	{
		bool found = false;
		for (int i = 0; i < arreglo.Length; i++) {
			
			if (arreglo [i] == palabra) {
				
				found = true;
			}
		}
		return found;
	}
	
	
	
	
	
}
