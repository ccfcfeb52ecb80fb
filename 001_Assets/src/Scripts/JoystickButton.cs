/*
 * Turns a left thumbstick float action into FlareControl.shoot: whenever the read value changes,
 * shoot becomes true above 0.5 and false otherwise; an unchanged value leaves shoot alone.
 */
using UnityEngine;

public class JoystickButton : MonoBehaviour
{
    [Header("Input Action")]
    public UnityEngine.InputSystem.InputActionReference thumbstickInputLeft = null;
    private float prevInputLeft = 0.0f;

    void Update()
    {
        float moveDirection = thumbstickInputLeft.action.ReadValue<float>();
        if (prevInputLeft != moveDirection) {
            if (moveDirection > 0.5f) {        
                FlareControl.shoot = true;
            }
            else {
                FlareControl.shoot = false;
            }
        }
        prevInputLeft = moveDirection;
    }
}
