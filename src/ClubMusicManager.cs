/*
 * Writes shared game variables for the club scene and mirrors this object's equaliser filters onto
 * the MusicEngine object. The class has no Unity callbacks, so its methods run only when invoked
 * from outside, apart from the EQ chain calling itself. AttachEqComponents adds or toggles low-
 * and high-pass filters on MusicEngine to match the ones here, and it saves their settings into
 * global floats 128 to 131. Then either CrossFadeEq starts coroutines that glide MusicEngine's
 * filters toward those saved values, or ApplyEqValuesInstant copies the values straight across.
 * RemoveEqFilters strips both filters again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AC;

public class ClubMusicManager : MonoBehaviour {

   

    /// <summary>
    /// Each flag ends its coroutine's loop once that filter matches both of its saved targets
    /// exactly.
    /// </summary>
    bool audioLowPassFinishedInterpolating;
    bool audioHighPassFinishedInterpolating;

    private void RandomizeStartOfConcert()
    {
        // Random.Range with int arguments excludes the upper bound, so global integer 120 gets a
        // value from 0 to 6923919, and global boolean 121 is set alongside it.
        GlobalVariables.SetIntegerValue(120, UnityEngine.Random.Range(0, 6923920), true);
        GlobalVariables.SetBooleanValue(121, true, true);
        Debug.Log("Randomizing start of concert to " + GlobalVariables.GetIntegerValue(120));
    }

    private void RandomizeCrowdNoise()
    {
        // Same pattern on global integer 125 and flag 126; the main-hall variant below only
        // narrows the range to below 1040000.
        GlobalVariables.SetIntegerValue(125, UnityEngine.Random.Range(0, 1100000), true);
        GlobalVariables.SetBooleanValue(126, true, true);
    }

    private void RandomizeCrowdNoiseMainHall()
    {
        GlobalVariables.SetIntegerValue(125, UnityEngine.Random.Range(0, 1040000), true);
        GlobalVariables.SetBooleanValue(126, true, true);
    }
    
    private void SetVolumeToZero()
    {
        // The current volume is kept in global float 127 before muting, because ResetVolume
        // restores from that variable and must therefore run after this method.
        float musicvolume = Options.GetMusicVolume();
        GlobalVariables.SetFloatValue(127, musicvolume, true);
        KickStarter.music.SetVolume(0);
        Debug.Log("Music volume set to 0");
    }

    private void ResetVolume(){
        KickStarter.music.SetVolume(GlobalVariables.GetFloatValue(127));
        Debug.Log("Music volume restored to " +Options.GetMusicVolume());
    }

    /*********** GAME ENGINE EQ EFFECTS *********/
    private void ApplyEq()
    {
        // The filters must exist and be enabled on MusicEngine, with their targets saved, before
        // the cross-fade, since CrossFadeEq starts a coroutine only for a filter that is enabled
        // there.
        AttachEqComponents();
        CrossFadeEq(3.6f);
    }

    private void ApplyEqInstant()
    {
        AttachEqComponents();
        ApplyEqValuesInstant();
    }

    private void ApplyEqValuesInstant()
    {
        // This object's own filters are the source. Both must be present on it, because their
        // properties are read in every branch, and an object named MusicEngine must be in the
        // scene.
        AudioLowPassFilter aLPF = transform.GetComponent<AudioLowPassFilter>();
        AudioHighPassFilter aHPF = transform.GetComponent<AudioHighPassFilter>();

        // High-pass settings are copied whenever this object's filter is enabled or MusicEngine
        // already carries one.
        if (aHPF.isActiveAndEnabled)
        {
            GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>().cutoffFrequency = aHPF.cutoffFrequency;
            GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>().highpassResonanceQ = aHPF.highpassResonanceQ;
        }
        else if (GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>())
        {
            GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>().cutoffFrequency = aHPF.cutoffFrequency;
            GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>().highpassResonanceQ = aHPF.highpassResonanceQ;
        }

        // For the low-pass, a disabled source instead zeroes the cutoff and resonance of
        // MusicEngine's filter, if that filter exists.
        if (aLPF.isActiveAndEnabled)
        {
            GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>().cutoffFrequency = aLPF.cutoffFrequency;
            GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>().lowpassResonanceQ = aLPF.lowpassResonanceQ;
        }
        else if (GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>())
        {
            GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>().cutoffFrequency = 0;
            GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>().lowpassResonanceQ = 0;
        }
        
    }

    IEnumerator InterpolateLowFilterEq(float fadeSpeed)
    {
        // Targets come from global floats 128 and 129, which SaveEqValues writes, so
        // AttachEqComponents must run before this coroutine starts.
        float cutoffFrequency = GlobalVariables.GetFloatValue(128);
        float lowPassResonanceQ = GlobalVariables.GetFloatValue(129);
        AudioLowPassFilter aLPF = GameObject.Find("MusicEngine").transform.GetComponent<AudioLowPassFilter>();

        // The loop yields once per frame. While the filter is disabled, it waits without changing
        // the values.
        while (!audioLowPassFinishedInterpolating)
        {
            if (aLPF.isActiveAndEnabled && !audioLowPassFinishedInterpolating)
            {

                // Each frame closes fadeSpeed*deltaTime of the remaining gap: with 3.6 at 60 fps
                // that is about 6 percent, so the approach slows as it nears the target.
                aLPF.cutoffFrequency = Mathf.Lerp(aLPF.cutoffFrequency, cutoffFrequency, fadeSpeed * Time.deltaTime);
                aLPF.lowpassResonanceQ = Mathf.Lerp(aLPF.lowpassResonanceQ, lowPassResonanceQ, fadeSpeed * Time.deltaTime);
                // Finishing needs exact equality. Mathf.Lerp clamps its weight and returns the
                // target itself once fadeSpeed*deltaTime reaches 1.
                if (aLPF.cutoffFrequency == cutoffFrequency && aLPF.lowpassResonanceQ == lowPassResonanceQ)
                {
                    audioLowPassFinishedInterpolating = true;
                }
            }
            yield return null;
        }
        yield return null;
    }

    IEnumerator InterpolateHighFilterEq(float fadeSpeed)
    {
        // Mirrors the low-pass coroutine, reading its targets from global floats 130 and 131.
        float cutoffFrequency = GlobalVariables.GetFloatValue(130);
        float highpassResonanceQ = GlobalVariables.GetFloatValue(131);
        AudioHighPassFilter aHPF = GameObject.Find("MusicEngine").transform.GetComponent<AudioHighPassFilter>();

        while (!audioHighPassFinishedInterpolating)
        {
            if (aHPF.isActiveAndEnabled && !audioHighPassFinishedInterpolating)
            {

                aHPF.cutoffFrequency = Mathf.Lerp(aHPF.cutoffFrequency, cutoffFrequency, fadeSpeed * Time.deltaTime);
                aHPF.highpassResonanceQ = Mathf.Lerp(aHPF.highpassResonanceQ, highpassResonanceQ, fadeSpeed * Time.deltaTime);
                if (aHPF.cutoffFrequency == cutoffFrequency && aHPF.highpassResonanceQ == highpassResonanceQ)
                {
                    audioHighPassFinishedInterpolating = true;
                }
            }
            yield return null;
        }
        yield return null;
    }

    private void AttachEqComponents()
    {
        Debug.Log("attaching component..");
        GameObject musicEngine;
        musicEngine = GameObject.Find("MusicEngine");
        // Without a MusicEngine object nothing is attached or saved, and the saved globals keep
        // their earlier values.
        if (musicEngine)
        {
            AudioLowPassFilter aLPF = transform.GetComponent<AudioLowPassFilter>();
            AudioHighPassFilter aHPF = transform.GetComponent<AudioHighPassFilter>();
            // This object's filter is the switch. When it is enabled, a matching filter is added
            // to MusicEngine if missing and then enabled. When it is disabled, an existing filter
            // there is only disabled, never removed.
            if (aLPF.isActiveAndEnabled)
            {
                if (!musicEngine.GetComponent<AudioLowPassFilter>()) { musicEngine.AddComponent(typeof(AudioLowPassFilter)); }
                musicEngine.GetComponent<AudioLowPassFilter>().enabled = true;
            }
            else if (musicEngine.GetComponent<AudioLowPassFilter>())
            {
                musicEngine.GetComponent<AudioLowPassFilter>().enabled = false;
            }

            if (aHPF.isActiveAndEnabled)
            {
                if (!musicEngine.GetComponent<AudioHighPassFilter>()) { musicEngine.AddComponent(typeof(AudioHighPassFilter)); }
                musicEngine.GetComponent<AudioHighPassFilter>().enabled = true;
            }
            else if (musicEngine.GetComponent<AudioHighPassFilter>())
            {
                musicEngine.GetComponent<AudioHighPassFilter>().enabled = false;
            }
            SaveEqValues();
        }
    }

    private void CrossFadeEq(float fadeSpeed)
    {
        GameObject musicEngine;
        musicEngine = GameObject.Find("MusicEngine");
        if (musicEngine && musicEngine.GetComponent<AudioLowPassFilter>() && musicEngine.GetComponent<AudioLowPassFilter>().enabled)
        {
            // Started by name, so these strings must match the coroutine method names for the
            // coroutine to run.
            StartCoroutine("InterpolateLowFilterEq", fadeSpeed);

        }
        if (musicEngine && musicEngine.GetComponent<AudioHighPassFilter>() && musicEngine.GetComponent<AudioHighPassFilter>().enabled)
        {
            StartCoroutine("InterpolateHighFilterEq", fadeSpeed);
        }
    }

    private void SaveEqValues()
    {
        AudioLowPassFilter aLPF = transform.GetComponent<AudioLowPassFilter>();
        AudioHighPassFilter aHPF = transform.GetComponent<AudioHighPassFilter>();

        // A disabled high-pass saves zero targets, while the low-pass branches below store this
        // object's own values either way.
        if (aHPF.isActiveAndEnabled)
        {
            GlobalVariables.SetFloatValue(130, aHPF.cutoffFrequency, true); 
            GlobalVariables.SetFloatValue(131, aHPF.highpassResonanceQ, true); 
        }
        else
        {
            GlobalVariables.SetFloatValue(130, 0f, true);
            GlobalVariables.SetFloatValue(131, 0f, true);
        }

        if (aLPF.isActiveAndEnabled)
        {
            GlobalVariables.SetFloatValue(128, aLPF.cutoffFrequency, true); 
            GlobalVariables.SetFloatValue(129, aLPF.lowpassResonanceQ, true); 
        }
        else
        {
            GlobalVariables.SetFloatValue(128, aLPF.cutoffFrequency, true);
            GlobalVariables.SetFloatValue(129, aLPF.lowpassResonanceQ, true);
        }
    }

    private void RemoveEqFilters()
    {

        Debug.Log("removing filters from Game engine..");
        GameObject musicEngine;
        musicEngine = GameObject.Find("MusicEngine");
        if (musicEngine)
        {
            // Destroy takes effect at the end of the frame, so both filters are still present on
            // MusicEngine for the rest of this frame.
            if (musicEngine.GetComponent<AudioLowPassFilter>()) { UnityEngine.Object.Destroy(musicEngine.GetComponent<AudioLowPassFilter>()); }
            if (musicEngine.GetComponent<AudioHighPassFilter>()) { UnityEngine.Object.Destroy(musicEngine.GetComponent<AudioHighPassFilter>()); }
        }
    }
}
