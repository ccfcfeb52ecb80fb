/*
 * If UISettings.fasterRender is set at Start, turns off shadows on the five assigned lights and
 * deactivates the dust object. Later changes to the setting are not applied.
 */
using UnityEngine;
using System;

[Serializable]
public class FasterRender:MonoBehaviour
{
	public	Light lamp1;
	public	Light lamp2;

	public	Light flight1;
	public	Light flight2;
	public	Light flight3;

	public	GameObject dust;

	public virtual void	Start()
	{
		if(UISettings.fasterRender)
		{
			lamp1.shadows=LightShadows.None;
			lamp2.shadows=LightShadows.None;
			
			flight1.shadows=LightShadows.None;
			flight2.shadows=LightShadows.None;
			flight3.shadows=LightShadows.None;

			dust.SetActive(false);
		}
	}
}
