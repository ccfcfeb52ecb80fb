/*
 * Makes a scene object respond to mouse clicks or XR selection in an object-finding game, with XR
 * select events routed into the same press and release handlers as the mouse. A press first checks
 * whether the object is the current target; if so it adds points and spins the object away.
 * Otherwise the flare gun, flare round and flashlight set static flags and are destroyed, and any
 * other object with a Rigidbody is armed for a flick. Dragging flicks it with force and torque,
 * while releasing without a drag pushes it away from the camera. Collision sounds and the broom's
 * freeze stay off while mute is set, which only the end of DelayedStop clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR.Interaction.Toolkit;
using UnityEngine.XR.Interaction.Toolkit.Interactables;

[System.Serializable]
public class ObjectControl : MonoBehaviour
{
    /// <summary>
    /// When set, DelayedStop turns the object toward a fixed point 0.2 s after start.
    /// </summary>
    public bool corrector;
    /// <summary>
    /// Added to the score when this object is found as the target.
    /// </summary>
    public int points = 30;
    Rigidbody rigBod;
    bool grabbed;
    Vector3 initpos, mousepos;
    AudioSource myAudio;
    /// <summary>
    /// Cleared only at the end of DelayedStop, which exits early without a Rigidbody, so such
    /// objects stay muted.
    /// </summary>
    bool mute;

    XRSimpleInteractable xRSimple;
    void Awake()
    {
        // Requires an XRSimpleInteractable on the same object, since the listeners are added to it
        // directly.
        xRSimple = GetComponent<XRSimpleInteractable>();
        xRSimple.selectEntered.AddListener(OnSimpleSelectEntered);
        xRSimple.selectExited.AddListener(OnSimpleSelectExited);
    }
    void OnDestroy()
    {
        if (xRSimple != null)
        {
            xRSimple.selectEntered.RemoveListener(OnSimpleSelectEntered);
            xRSimple.selectExited.RemoveListener(OnSimpleSelectExited);
        }
    }
    /// <summary>
    /// XR select and release reuse the mouse handlers, so both inputs follow one path.
    /// </summary>
    void OnSimpleSelectEntered(SelectEnterEventArgs args) { OnMouseDown(); }
    void OnSimpleSelectExited(SelectExitEventArgs args) { OnMouseUp(); }
    public virtual IEnumerator Start()
    {
        mute = true;
        myAudio = gameObject.GetComponent<AudioSource>();
        rigBod = gameObject.GetComponent<Rigidbody>();
        StartCoroutine(DelayedStop());
        // At selection level 0 the flashlight is counted as found and removed one frame after
        // start.
        if (gameObject.name == "FlashLight" && UISettings.selectionLevel == 0)
        {
            yield return null;
            SwitchControl.flfound = true; Destroy(gameObject);
        }
    }
    public virtual IEnumerator DelayedStop()
    {
        if (!rigBod) yield break;
        yield return new WaitForSeconds(0.2f);
        if (corrector) transform.LookAt(new Vector3(0, 1.5f, 0), Vector3.up); // corrects object slope a bit
        yield return new WaitForSeconds(0.3f);
        // After 0.5 s the candles get a sideways push.
        if (gameObject.name == "Candle 1" || gameObject.name == "Candle 2") // special case fr candles
        {
            rigBod.AddForce(Vector3.right * 50);
        }
        // The object is unmuted 3.5 s after start.
        yield return new WaitForSeconds(3f);
        mute = false;
    }
    public virtual void OnCollisionStay()
    {
        if (!mute && gameObject.name == "Broom")
        {
            // Once unmuted, any ongoing contact freezes the broom's physics.
            rigBod.isKinematic = true;
        }

    }
    public virtual void OnMouseDown()
    {
        UIGame.showInst = false;
        // showInst is cleared even when the click lands on UI and is then ignored.
        if (EventSystem.current.IsPointerOverGameObject()) // EXIT IF IN OBJ LIST
        {
            return;
        }
        GameControl.xrObjectName = gameObject.name;
        // The target check runs before the pickup cases, so a pickup that is the target scores and
        // animates instead.
        if (gameObject.name == GameControl.toFind) // SUCCESS FIND 
        {
            UISettings.score += points;
            StartCoroutine(AnimateOut());
            return;
        }
        if (gameObject.name == "FlareGun") // GUN
        {
            GameControl.playgun = true;
            FlareControl.gun = true;
            Destroy(gameObject);
            SwitchControl.checkLights = true;
            return;
        }
        if (gameObject.name == "FlareRound") // ROUND
        {
            GameControl.playgun = true;
            FlareControl.rounds++;
            Destroy(gameObject);
            return;
        }
        if (gameObject.name == "FlashLight") // FLASH
        {
            GameControl.playflight = true;
            SwitchControl.flfound = true;
            Destroy(gameObject);
            return;
        }
        // initpos records the press point so a drag can be measured from it.
        if (rigBod) // MAKE CONTROLLABLE IF HAS RIGIDBODY
        {
            initpos = Input.mousePosition;
            grabbed = true;
        }
    }
    public virtual void OnMouseDrag()
    {
        if (rigBod && grabbed)
        {
            mousepos = Input.mousePosition;
            // Moves under 10 pixels do nothing; grabbed is cleared afterwards, so each press
            // flicks at most once.
            if ((mousepos - initpos).magnitude > 10)
            {
                // Both points are projected 10 units in front of the camera.
                mousepos.z = 10;
                initpos.z = 10;
                Vector3 mousevec = Camera.main.ScreenToWorldPoint(mousepos);
                Vector3 iposvec = Camera.main.ScreenToWorldPoint(initpos);
                rigBod.AddForce(Vector3.up * 20);
                // calc torque, use initial mouse as origin
                Vector3 rotateVec = Vector3.Cross(Vector3.Normalize(mousevec - iposvec), Vector3.Normalize(transform.position - Camera.main.transform.position));
                // A 30-pixel drag scales the torque by 60000, times the cross product's length (at
                // most 1).
                rigBod.AddTorque(rotateVec * (mousepos - initpos).magnitude * 2000, ForceMode.VelocityChange);
                grabbed = false;
            }
        }
    }
    public virtual void OnMouseUp()
    {
        // Reached only when no flick happened, since a flick clears grabbed.
        if (rigBod && grabbed)
        {
            // APPLY DRAG FORCE
            Vector3 dragpath = transform.position - Camera.main.transform.position;
            // The push grows with distance from the camera; at 4 units it is 120.
            rigBod.AddForce(dragpath * 30);
            grabbed = false;
        }
    }
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (myAudio && !myAudio.isPlaying && !mute)
        {
            myAudio.pitch = Random.Range(0.9f, 1.11f);
            // An impact of 5 m/s with volumeFX at 1 gives volume 0.5.
            myAudio.volume = collision.relativeVelocity.magnitude * 0.1f * UISettings.volumeFX;
            myAudio.Play();
        }
    }
    public virtual IEnumerator AnimateOut() // SPIN FOUND OBJECT AWAY AND DESTROY IT
    {
        // The direction to the camera is taken once, so later camera movement does not steer the
        // object.
        Vector3 gocenter = Camera.main.transform.position - transform.position;
        Vector3 goup = Vector3.zero;
        HingeJoint hinge1 = gameObject.GetComponent<HingeJoint>();
        if (hinge1)
        {
            Destroy(hinge1);
        }
        ConfigurableJoint joint1 = gameObject.GetComponent<ConfigurableJoint>();
        if (joint1)
        {
            Destroy(joint1);
        }
        if (rigBod) Destroy(rigBod);
        // goup grows by 0.001 each frame, so the climb speeds up until y reaches 7.
        while (transform.position.y < 7)
        {
            yield return null;
            transform.Rotate(Vector3.up * Time.deltaTime * 200, Space.World);
            goup += new Vector3(0, 0.001f, 0);
            transform.Translate((gocenter * 0.01f + goup) * Time.deltaTime * 20, Space.World);
        }
        Destroy(gameObject);
    }
}
