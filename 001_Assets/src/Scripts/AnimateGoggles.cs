/*
 * Plays the assigned animation once, on the first frame the shared animate flag is true; played
 * stops it from replaying.
 */
using UnityEngine;
using System;


[Serializable]
public class AnimateGoggles:MonoBehaviour
{
	public	static	bool animate;
	public	Animation anim;
	private	bool played=false;

	public virtual void	Update()
	{

		if(animate && played!=true)
		{
			played=true;
			
			anim.clip.wrapMode=WrapMode.Once;
			anim.Play();
		}

	}
}
