/*
 * Makes a virtual keyboard key that appends its current label to the input field when clicked; the
 * label switches between regular and alternate whenever VKOtherKey.shift changes.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class VKPressKey : MonoBehaviour
{
    public InputField myInput;
    public string regular;
    public string alternate;

    private Button myButton;
    private Text myText;
    private bool prevShift;

    void Start ()
    {
        // Expects the label Text on the first child; a click appends whatever that label shows, so
        // the shift state decides which character is typed.
        myText = transform.GetChild (0).GetComponent<Text> ();
        myText.text = regular;

        myButton = transform.GetComponent<Button> ();
        myButton.onClick.AddListener (KeyOnClick);
    }

    void Update ()
    {
        if (prevShift != VKOtherKey.shift) {
            if (VKOtherKey.shift) {
                myText.text = alternate;
            }
            else {
                myText.text = regular;
            }
        }
        prevShift = VKOtherKey.shift;
    }

    public void KeyOnClick ()
    {
        myInput.text = myInput.text + myText.text;
    }
}
