using UnityEngine;
using System;

[Serializable]
public class FixedAll:MonoBehaviour
{ 
	public	int		mod;
	Component[]		fps;
	
	public virtual void LoadPosition()
	{ 
		fps=gameObject.GetComponentsInChildren(typeof(FixedPlacement)); 
		foreach(Component fp in fps)
		{ 
			((FixedPlacement)fp).loadPosition(mod); 
		}
	}
}
