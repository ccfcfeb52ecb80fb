/*
 * Flickers a light between minIntensity and maxIntensity using Perlin noise over time, and tints
 * the parent renderer's material to match.
 */
using System;
using UnityEngine;

[Serializable]
public class CandleLight:MonoBehaviour
{

	private Light myLight;
	
	public float minIntensity;
	public float maxIntensity;
	
	public float perlinX;

	private	Material lampMat;
	
	public virtual void	Start()
	{ 
		myLight=gameObject.GetComponent<Light>();
	}

	public virtual void	Update()
	{
		if(myLight==null) return;

		if(!myLight.enabled) return;

		if(lampMat==null) lampMat=transform.parent.GetComponent<Renderer>().material;


		float noise=Mathf.PerlinNoise(perlinX,Time.time);
		if(noise>1) noise=1;
		if(noise<0) noise=0;
		myLight.intensity=minIntensity+(maxIntensity-minIntensity)*noise;

		// Maps noise to the range min/max to 1. For min 1 and max 2, noise 0 gives 0.5 and noise 1
		// gives 1.
		float rimnoise=(minIntensity/maxIntensity)+(1-(minIntensity/maxIntensity))*noise;

		lampMat.SetColor ("_AlbedoColor", new Color (rimnoise, rimnoise*0.88f, rimnoise*0.26f));
	}
}
