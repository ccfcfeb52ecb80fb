/*
 * Holds one shared flag, enableInitialization, which stays false until other code sets it.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour
{
	public	static	bool	enableInitialization=false;
}
