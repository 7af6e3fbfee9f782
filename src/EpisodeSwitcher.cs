/*
 * Steps through an episode's clip sequence: PlayEpisode must run first to load it and reset the
 * index, then each PlayNextClip publishes one clip to integer variable 11.
 */
using UnityEngine;

public partial class EpisodeSwitcher : MonoBehaviour
{
    public int[] currentEpisodeSequence;
    public int currentClip;

    // Start is called before the first frame update
    void Start()
    {
        GetEpisode(11);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PlayEpisode()
    {

        currentEpisodeSequence = GetEpisode(AC.LocalVariables.GetIntegerValue(7));
        currentClip = 0;
        AC.LocalVariables.SetBooleanValue(10, true);
    }

    public void PlayNextClip()
    {
        AC.LocalVariables.SetIntegerValue(11, currentEpisodeSequence[currentClip]);
        currentClip += 1;
        // Flag 10 goes false once the last clip is published; a further call would index past the
        // end of the array.
        if(currentClip == currentEpisodeSequence.Length){
            AC.LocalVariables.SetBooleanValue(10, false);
        }

    }


}
