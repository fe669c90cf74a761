using UnityEngine;

public class FadeMusic : MonoBehaviour
{
    public AudioSource musicSource;
    public float fadeDuration = 3f;
    private float targetVolume = 1.0f;
    private float currentVolume;
    private float fadeStartTime;

    void Start()
    {
        // Ensure musicSource is assigned
        if (musicSource == null)
        {
            // Falls back to an AudioSource on this same object.
            musicSource = GetComponent<AudioSource>();
        }

        StartFadeIn();
    }

    void Update()
    {
        // Calculate the elapsed time since the start of the fade-in
        float elapsed = Time.time - fadeStartTime;

        if (elapsed < fadeDuration)
        {
            // Gradually increase the volume over the specified duration
            currentVolume = Mathf.Lerp(0f, targetVolume, elapsed / fadeDuration);
            musicSource.volume = currentVolume;
        }
        else
        {
            // Ensure volume is at the target level after the fade duration
            musicSource.volume = targetVolume;
        }
    }

    // Start the fade-in process
    void StartFadeIn()
    {
        fadeStartTime = Time.time;
        musicSource.volume = 0f;
    }
}
