/*
 * A click flips every light a switch owns and raises GameControl.playswitch. The shared
 * checkLights flag makes the next Update of any switch recount all enabled lights of all switches
 * into lightsOn.
 */
using UnityEngine;

public class SwitchControl : MonoBehaviour
{
	public	static	bool	flfound=false;
	public	static	bool	checkLights=false;
	public	static	int		lightsOn=0;

	public	Light[]	lights;

	void Start()
	{
		flfound=false;
		checkLights=true;
	}

	void Update()
	{
		if(checkLights)
		{
			checkLights=false;
			lightsOn=0;
			foreach(SwitchControl sw in FindObjectsOfType<SwitchControl>())
				foreach(Light l in sw.lights)
					if(l.enabled) lightsOn++;
		}
	}

	public virtual void OnMouseDown()
	{
		foreach(Light l in lights) l.enabled=!l.enabled;
		GameControl.playswitch=true;
		checkLights=true;
	}
}
