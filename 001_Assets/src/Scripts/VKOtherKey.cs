/*
 * Handles the virtual keyboard's special keys on a shared InputField: shift flips a static flag
 * that every VKPressKey watches, delete drops the last character and space appends one.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class VKOtherKey : MonoBehaviour
{
    public static bool shift = false;
    public InputField myInput;
    public GameObject keyboard;
    public GameObject postButton;

    public void OnPressShiftKey ()
    {
        shift = !shift;
    }

    public void OnPressDeleteKey ()
    {
        if (myInput.text.Length > 0) {
            myInput.text = myInput.text.Substring (0, myInput.text.Length - 1);
        }
    }

    public void OnPressEntereKey ()
    {
        // Enter needs at least three characters; the post button then appears and the keyboard
        // hides.
        if (myInput.text.Length > 2) {
            postButton.SetActive (true);
            keyboard.SetActive (false);
        }
    }

    public void OnPressSpaceKey ()
    {
        myInput.text = myInput.text + " ";
    }

}
