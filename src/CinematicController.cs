/*
 * Plays a run of clip objects in time with the music. On each fixed step it compares the
 * MusicEngine audio position with timings[currentClip]. When that cue is reached it hides the
 * previous clip, shows and starts the next one, and fires that clip's cutscene if one is set.
 * InitController must run first, because nothing advances until MusicEngine has been found.
 */
using UnityEngine;

using AC;
using UnityEngine.SceneManagement;

public class CinematicController : MonoBehaviour
{
    
    public GameObject[] clips;
    public int currentClip = 1;
    public float[] timings;
    private bool finished;
    public ActionList[] cutscenes;
    public GameObject musicEngine;

    public void InitController() {
         musicEngine = GameObject.Find("MusicEngine");
    }

    public void StartClip(){
       if (currentClip != 0){
           // With the default start of 1, the clip at index 0 is hidden when clip 1 starts.
           clips[currentClip - 1].SetActive(false);
       }
        clips[currentClip].SetActive(true);
        clips[currentClip].transform.GetComponent<Animator>().Play("start");
        if (cutscenes[currentClip] != null){
        	cutscenes[currentClip].Interact();
        }
        currentClip++;
        // Once every clip has started, finished stops the timing checks, which also stops timings
        // from being indexed past the last clip.
        if (currentClip >= clips.Length){
            finished = true;
        }
    }

    public void FixedUpdate()
    {
		if(!finished){
			CheckForTime();
		}
    }

    private void CheckForTime(){
    	if(musicEngine == null){
			return;
    	}
		AudioSource musicSource = musicEngine.transform.GetComponent<AudioSource>();
		if(musicSource.time >= timings[currentClip]){
			StartClip();
		}
    }
}
