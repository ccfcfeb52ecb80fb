/*
 * On Android, shows each ray interactor object only while its controller reports being tracked,
 * and hides it when the device is invalid or gives no tracking value. Start finds the first left
 * and right controllers and listens for newly connected ones; on other platforms the component
 * disables itself. Update then checks both sides every frame.
 */
using UnityEngine;
using UnityEngine.XR;
using System.Collections.Generic;

public class XRControllerTrackingMonitor : MonoBehaviour
{
    [Header("Ray Interactors to Control")]
    public GameObject leftRayInteractorObject;
    public GameObject rightRayInteractorObject;

    private InputDevice leftController;
    private InputDevice rightController;

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android) {
            InitializeDevices();
            // Subscribe to events for when controllers connect/disconnect
            InputDevices.deviceConnected += OnDeviceConnected;
        }
        else {
            // disable script
            this.enabled = false;            
        }
    }

    void OnDestroy()
    {
        // deviceConnected is a static event, so without this the destroyed component would still
        // be called; removing a handler that was never added, as on other platforms, does nothing.
        InputDevices.deviceConnected -= OnDeviceConnected;
    }

    private void InitializeDevices()
    {
        List<InputDevice> leftHandedControllers = new List<InputDevice>();
        List<InputDevice> rightHandedControllers = new List<InputDevice>();

        InputDevices.GetDevicesWithCharacteristics(InputDeviceCharacteristics.Left | InputDeviceCharacteristics.Controller, leftHandedControllers);
        InputDevices.GetDevicesWithCharacteristics(InputDeviceCharacteristics.Right | InputDeviceCharacteristics.Controller, rightHandedControllers);

        // An empty list leaves the field at its default InputDevice, whose isValid is false, so
        // UpdateInteractorState hides that ray.
        if (leftHandedControllers.Count > 0) leftController = leftHandedControllers[0];
        if (rightHandedControllers.Count > 0) rightController = rightHandedControllers[0];
    }

    /// <summary>
    /// A device needs both the hand flag and the Controller flag; any later matching connection
    /// replaces the stored device.
    /// </summary>
    private void OnDeviceConnected(InputDevice device)
    {
        // For simplicity, we'll just re-check if it's a left or right controller.
        if ((device.characteristics & InputDeviceCharacteristics.Left) != 0 && (device.characteristics & InputDeviceCharacteristics.Controller) != 0)
        {
            leftController = device;
        }
        if ((device.characteristics & InputDeviceCharacteristics.Right) != 0 && (device.characteristics & InputDeviceCharacteristics.Controller) != 0)
        {
            rightController = device;
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android) {
            UpdateInteractorState(leftController, leftRayInteractorObject);
            UpdateInteractorState(rightController, rightRayInteractorObject);
        }
    }

    private void UpdateInteractorState(InputDevice device, GameObject interactorObject)
    {
        if (!device.isValid)
        {
            interactorObject?.SetActive(false);
            return;
        }

        // Check the device's tracking state
        if (device.TryGetFeatureValue(CommonUsages.isTracked, out bool isTracked))
        {
            if (interactorObject != null) interactorObject.SetActive(isTracked);
        }
        else {
            interactorObject?.SetActive(false);
        }
    }
}
