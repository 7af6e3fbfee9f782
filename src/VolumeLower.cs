/*
 * Keeps the music quieter by a set percentage. Unless mantainLoweredVolume is on, Start stores the
 * player's music volume in global float 319. Every frame that value is cut by
 * volumeDecreasePercentage, converted to decibels and written to the "musicVolume" mixer
 * parameter. When not keeping the lowered volume, the result also goes to global float 320.
 * VolumeUp restores the stored volume through the music manager.
 */
using UnityEngine;
using UnityEngine.Audio;
using AC;

public class VolumeLower : MonoBehaviour
{
    public float sceneVolume;
    public float currentVolume;
    public float volumeDecreasePercentage;
    public bool mantainLoweredVolume;

    void Start()
    {
        if (!mantainLoweredVolume)
        {
            SaveInitialVolume();
        }
    }

    // Update is called once per frame
    void Update()
    {
        sceneVolume = GetInitialVolume();

        // Example: a stored 0.8 with 25 percent gives 0.6, which becomes about -4.4 dB.
        float newVolume = sceneVolume - ((sceneVolume / 100.0f) * volumeDecreasePercentage);
        newVolume = LinearToDecibel(newVolume);
        currentVolume = newVolume;
        GameObject musicEngine = GameObject.Find("MusicEngine");
        if (musicEngine != null)
        {
            var mixer = musicEngine.GetComponent<AudioSource>().outputAudioMixerGroup.audioMixer;
            mixer.SetFloat("musicVolume", newVolume);
            if (!mantainLoweredVolume)
            {
                GlobalVariables.SetFloatValue(320, currentVolume); //get the current Controlled volume for return to the initial volume when leaving scene
            }
        }
    }

    float LinearToDecibel(float linear)
    {
        float dB;
        
        // 20 times log10 turns a linear level into decibels; zero would give negative infinity, so
        // -144 dB is used instead.
        if (linear != 0)
            dB = 20.0f * Mathf.Log10(linear);
        else
            dB = -144.0f;

        return dB;
    }

    void SaveInitialVolume()
    {
        GlobalVariables.SetFloatValue(319, Options.GetMusicVolume()); //handles the initial "default" value of the volume
    }

    float GetInitialVolume()
    {
        return GlobalVariables.GetFloatValue(319);
    }


    public void VolumeUp()
    {
        KickStarter.music.SetVolume(GetInitialVolume());
    }
}
