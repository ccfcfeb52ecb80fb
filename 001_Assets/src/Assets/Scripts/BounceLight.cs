/*
 * Rocks the object about Z between +2 and -2 degrees by mapping a sine of time to 0 to 1 for the
 * Lerp. The random start time gives each light a different phase.
 */
using UnityEngine;
using System;

[Serializable]
public class BounceLight:MonoBehaviour
{
	Quaternion qStart;
	Quaternion qEnd;
	float startTime;

	public virtual void	Start() 
	{
		 startTime=UnityEngine.Random.Range(0f,2f);

		const float maxAngle=2;

		qStart=Quaternion.AngleAxis(maxAngle, Vector3.forward);
		qEnd=Quaternion.AngleAxis(-maxAngle, Vector3.forward);
	}

	
	public virtual void	Update() 
	{
		startTime+=Time.deltaTime;
		transform.rotation=Quaternion.Lerp(qStart,qEnd,((Mathf.Sin(startTime*1f+Mathf.PI/2)+1)/2));
	}
}
