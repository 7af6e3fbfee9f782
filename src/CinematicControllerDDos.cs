/*
 * Steps through clip objects in time with the music. Each fixed update reads the playback time of
 * the AudioSource on the object that InitController finds. Once that time reaches the timing for
 * the current index, it activates that clip, plays its "start" animation and runs its matching
 * cutscene. Nothing advances until musicEngine is set.
 */
using UnityEngine;

public class CinematicControllerDDos : MonoBehaviour
{
    public GameObject[] clips;
    public float[] timings;
    /// <summary>
    /// With the default of 1, index 0 of clips, timings and cutscenes is skipped.
    /// </summary>
    public int currentClip = 1;
    private bool finished;
    public AC.ActionList[] cutscenes;
    public GameObject musicEngine;

    public void InitController()
    {
        musicEngine = GameObject.Find("MusicEngine");
    }

    public void StartClip()
    {
        // The previous clip is hidden only from index 6 onward, so clips 1 to 5 stay active.
        if (currentClip > 5)
        {
            clips[currentClip-1].SetActive(false);
        }
        
        clips[currentClip].SetActive(true);
        clips[currentClip].transform.GetComponent<Animator>().Play("start");
        
        if (cutscenes[currentClip] != null)
        {
            cutscenes[currentClip].Interact();
        }
        
        currentClip++;

        // After the last clip, finished stops FixedUpdate before timings is read past its end.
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
