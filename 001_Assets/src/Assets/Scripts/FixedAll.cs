/*
 * LoadPosition calls loadPosition(mod) on every FixedPlacement found on this object and its active
 * children.
 */
using UnityEngine;
using System;

[Serializable]
public class FixedAll:MonoBehaviour
{ 
	public	int		mod;
	Component[]		placements;
	
	public virtual void LoadPosition()
	{ 
		placements=gameObject.GetComponentsInChildren(typeof(FixedPlacement)); 
		foreach(Component fp in placements)
		{ 
			((FixedPlacement)fp).loadPosition(mod); 
		}
	}
}
