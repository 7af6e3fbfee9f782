/*
 * Plays timed clips against the music. After InitController finds the music engine and sets
 * started, each fixed update compares the AudioSource time with timings at the current index. When
 * that time is reached, StartClip activates the clip, plays its "start" animation, runs any
 * cutscene at that index, and moves on until every clip has been used.
 */
using UnityEngine;

public class CinematicControllerSpaceTravel : MonoBehaviour
{
    public GameObject[] clips;
    bool started;
    public float[] timings;
    public int currentClip = 1;
    private bool finished;
    public AC.ActionList[] cutscenes;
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
            clips[currentClip].SetActive(true);
        }

        // Each assigned clip is expected to carry an Animator with a "start" state.
        if (clips[currentClip])
        {
            clips[currentClip].transform.GetComponent<Animator>().Play("start");
        }

        if (cutscenes[currentClip] != null)
        {
            cutscenes[currentClip].Interact();
        }
        
        // The index advances even for empty slots, so each timing entry is used once.
        currentClip++;

        if (currentClip >= clips.Length)
        {
            finished = true;
        }
    }

    public void FixedUpdate()
    {
        // Without InitController, started stays false and the sequence never begins.
        if (!started)
        {
            return;
        }
        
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
