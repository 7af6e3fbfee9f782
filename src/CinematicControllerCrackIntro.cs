/*
 * Fires a list of cutscenes at music-timed cues. After InitController finds MusicEngine and sets
 * started, each fixed step compares the audio position with timings[currentClip]. Once a cue is
 * reached, that cutscene runs and the index moves on. The first cue used is index 1 by default,
 * and finished stops the checks after the last cutscene.
 */
using UnityEngine;

using AC;

public class CinematicControllerCrackIntro : MonoBehaviour
{
    bool started = false;
    public float[] timings;
    private bool finished;
    public ActionList[] cutscenes;
    public GameObject musicEngine;
    public int currentClip = 1;

    public void InitController() {
         musicEngine = GameObject.Find("MusicEngine");
         started=true;
    }

    public void StartClip()
    {
        // An empty slot is skipped but still advances the index, so its cue simply passes.
        if (cutscenes[currentClip] != null)
        {
            cutscenes[currentClip].Interact();
        }
        currentClip++;
        if (currentClip >= cutscenes.Length)
        {
            finished = true;
        }
    }

    public void FixedUpdate()
    {
        if (!started) {
            return;
        }

        if (!finished)
        {
            CheckForTime();
        }
    }

    private void CheckForTime()
    {
        if (musicEngine == null)
        {
            return;
        }
        AudioSource musicSource = musicEngine.transform.GetComponent<AudioSource>();
        if (musicSource.time >= timings[currentClip])
        {
            StartClip();
        }
    }
}
