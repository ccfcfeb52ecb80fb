/*
 * Holds one shared float, vosStartHeight, which starts at zero.
 */
using UnityEngine;

public class RandomCamera : MonoBehaviour
{
	public	static	float	vosStartHeight=0;
}
