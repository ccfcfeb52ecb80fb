/*
 * Logs a fixed message for poke hover and select events; the args parameter is ignored.
 */
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

public class PokeDebug : MonoBehaviour
{
    public void HoverEvent(Object args) {
        Debug.Log("POKE HOVER " );
    }

    public void SelectEvent(Object args) {
        Debug.Log("POKE SELECT " );
    }
}
