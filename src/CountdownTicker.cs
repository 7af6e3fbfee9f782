/*
 * Shows one clip at a time in step with the music. Each fixed update compares the music
 * AudioSource time with the current index's timing. When that time is reached, it hides the
 * previous clip and shows the current one. musicEngine must be set, by InitController or in the
 * inspector, before anything moves.
 */
using UnityEngine;

public class CountdownTicker : MonoBehaviour
{
    public GameObject[] clips;
    bool started;
    public float[] timings;
    public int currentClip = 0;
    private bool finished;
    public GameObject musicEngine;

    public void InitController()
    {
        musicEngine = GameObject.Find("MusicEngine");
        started = true;
    }

    public void StartClip()
    {
        //Set the activity of the current clip.. just in case!
        if (clips[currentClip])
        {
            // At index 0 there is no previous clip to hide.
            if (currentClip != 0)
            {
                clips[currentClip-1].SetActive(false);
            }
            clips[currentClip].SetActive(true);
        }
        
        // Example: with four clips, the fourth call leaves currentClip at 4, so finished becomes
        // true and timings[4] is never read.
        currentClip++;

        if (currentClip >= clips.Length)
        {
            finished = true;
        }
    }

    public void FixedUpdate()
    {
        if (finished)
        {
            return;
        }

        CheckForTime();
    }

    void CheckForTime()
    {
        if (this.musicEngine == null)
        {
            return;
        }

        float currentMusicTime = musicEngine.transform.GetComponent<AudioSource>().time;

        if (currentMusicTime >= timings[currentClip])
        {
            StartClip();
        }
    }
}
