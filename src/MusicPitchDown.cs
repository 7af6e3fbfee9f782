/*
 * After PitchDown is called, glides the MusicEngine audio pitch from 1 to -0.1 and leaves it
 * there; RestorePitch sets it back to 1. Start caches MusicEngine, so that object must exist
 * before PitchDown runs.
 */
using UnityEngine;

public class MusicPitchDown : MonoBehaviour
{
    bool isPitchingDown = false;
    GameObject musicEngine;

    float normalPitch = 1f;
    float lowPitch = -0.1f;
    public float time = 1.0f;
    float t = 0f;

    void Start()
    {
        musicEngine = GameObject.Find("MusicEngine");
    }

    public void PitchDown() {

        isPitchingDown = true;
    }

    void Update()
    {
        if (isPitchingDown) {
            AudioSource artistAudio = musicEngine.transform.GetComponent<AudioSource>();
            artistAudio.pitch = Mathf.Lerp(normalPitch, lowPitch, t);
            // time is the rate of the glide: at 1.0 it lasts about one second, and at 2.0 about
            // half a second.
            t += time * Time.deltaTime;

            if(t > 1f) {
                isPitchingDown = false;
            }
        }
    }

    void RestorePitch()
    {

        AudioSource artistAudio = musicEngine.transform.GetComponent<AudioSource>();
        artistAudio.pitch = normalPitch;

    }
}
