using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThunderPlayer : MonoBehaviour
{
    // different thunder sounds
    public AudioClip[] thunderSounds;
    public float minDelay = 5f; // Minimum delay between thunders
    public float maxDelay = 15f; // Maximum delay between thunders
    public AudioSource audioSource;
    public GameObject Light1;

    private Color originalTint;

    private AudioClip clipToPlay;

    private void Start()
    {
        // Captured once before any flash; every flash fades toward and ends on this tint.
        originalTint = RenderSettings.skybox.GetColor("_Tint");

        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>(); // Get the attached AudioSource
        }

        StartCoroutine(PlayThunderRoutine()); // Start the thunder routine
    }

    IEnumerator PlayThunderRoutine()
    {
        while (true) // Loop through the thunder playing process
        {
            // wait for random time between thunders
            float delay = Random.Range(minDelay, maxDelay);
            yield return new WaitForSeconds(delay);

            PlayRandomThunder();

            // activate and decrease the light intensity of the thunder
            Light1.SetActive(true); // activate the thunder light

            Color tempColor = Color.white;
            Color initLightColor = Light1.GetComponent<Light>().color;
            Color tempLightColor = initLightColor;

            // Fades for as long as the one-shot plays. Each 0.1 s step closes 5% of the remaining
            // gap, so after 10 steps the colors are about 60% of the way to their targets.
            while (audioSource.isPlaying)
            {

                RenderSettings.skybox.SetColor("_Tint", tempColor);
                tempColor = Color.Lerp(tempColor, originalTint, 0.05f);

                tempLightColor = Color.Lerp(tempLightColor, Color.black, 0.05f);
                Light1.GetComponent<Light>().color = tempLightColor;

                // wait before the next fade step
                yield return new WaitForSeconds(0.1f);
            }

            // Restore the original light and skybox
            Light1.GetComponent<Light>().color = initLightColor;
            // Resetting the color first stops fades from compounding across flashes.
            Light1.SetActive(false);

            RenderSettings.skybox.SetColor("_Tint", originalTint);
        }
    }

    void PlayRandomThunder()
    {
        // With no clips nothing plays, so unless the source is already playing, the fade loop is
        // skipped and the light only blinks.
        if (thunderSounds.Length == 0)
        {
            return;
        }

        // Roll the dice
        int randomIndex = Random.Range(0, thunderSounds.Length);
        clipToPlay = thunderSounds[randomIndex];

        // play the thunder sound
        if (clipToPlay != null && audioSource != null)
        {
            audioSource.PlayOneShot(clipToPlay);
        }

    }

}
