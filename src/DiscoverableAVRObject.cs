/*
 * Controls a group of animated objects revealed from a hotspot. The Appear coroutine plays a sound
 * action list and runs a pre-cutscene, then polls global boolean 270 every quarter second until it
 * clears. It then turns off the hotspot, plays each object's "appear" animation, arms a 20-second
 * automatic Disappear, and runs a post-cutscene the same way. Disappear hides the objects once,
 * runs an optional cutscene and turns the hotspot back on only while global boolean 271 is true.
 * The instant methods just set animation states.
 */
using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;

public class DiscoverableAVRObject : MonoBehaviour
{
    public GameObject[] AVRObjects;
    /// <summary>
    /// Appear sets this and Disappear clears it, so Disappear acts only once per appearance.
    /// </summary>
    public bool isVisible;
    public AC.Cutscene CutsceneOnDisappear;

    public void AppearInstant()
    {
        foreach (GameObject avrObject in AVRObjects)
        {
            if (avrObject.GetComponent<Animator>() != null)
            {
                Animator animator = avrObject.GetComponent<Animator>();
                // The instant and appear paths slow animators to a fifth of normal speed.
                // Disappear leaves the speed as it was last set.
                animator.speed = 0.2f;
                animator.Play("idle");
            }
            else
            {
                Debug.Log( avrObject.name + "has no animator.. mumble mumble.");
            }
        }
    }

    public void DisappearInstant()
    {
        foreach (GameObject avrObject in AVRObjects)
        {
            if (avrObject.GetComponent<Animator>() != null)
            {
                Animator animator = avrObject.GetComponent<Animator>();
                animator.speed = 0.2f;
                animator.Play("disappear");
            }
            else
            {
                Debug.Log( avrObject.name + "has no animator.. mumble mumble.");
            }
        }
    }

    private IEnumerator Appear()
    {
        isVisible = true;

        AC.ActionListAsset SfxActionListAsset;
        SfxActionListAsset = (AC.ActionListAsset)Resources.Load("AVRDrawingTool/AVRDrawingTool_SFXRandomPaintStart");
        AC.AdvGame.RunActionListAsset(SfxActionListAsset);

        RunActionList("DiscoverAVRHotspot_PreCutscene");

        // RunActionList set boolean 270 to true. The loop checks it every 0.25 seconds and waits
        // until it is false before turning the hotspot off and animating the objects.
        while (GlobalVariables.GetBooleanValue(270))
        {
            yield return new WaitForSeconds(0.25f);
        }

        DisableHotspot();
        foreach (GameObject avrObject in AVRObjects)
        {
            if (avrObject.GetComponent<Animator>() != null)
            {
                Animator animator = avrObject.GetComponent<Animator>();
                animator.speed = 0.2f;
                animator.Play("appear");
            }
            else
            {
                Debug.Log( avrObject.name + "has no animator.. mumble mumble.");
            }
        }
        
        // Stopping before starting restarts the 20-second countdown instead of running two timers;
        // both calls use the same coroutine name.
        StopCoroutine("DelayedDisappear");
        StartCoroutine("DelayedDisappear");

        RunActionList("DiscoverAVRHotspot_PostCutscene");

        // Waits again for boolean 270 to be false, so the coroutine ends only after that.
        while (GlobalVariables.GetBooleanValue(270))
        {
            yield return new WaitForSeconds(0.25f);
        }
    }

    private void RunActionList(string ActionListName)
    {
        // Raised before the list starts so the waiting loops in Appear hold until something clears
        // it.
        GlobalVariables.SetBooleanValue(270, true);
        AC.ActionListAsset actionListAsset;
        actionListAsset = (AC.ActionListAsset)Resources.Load(ActionListName);
        actionListAsset.Interact();
    }

    public void DisableHotspot()
    {
        // Needs a Hotspot component on this same object.
        transform.GetComponent<Hotspot>().TurnOff();
    }

    public void EnableHotspot()
    {
        transform.GetComponent<Hotspot>().TurnOn();
    }

    private IEnumerator DelayedDisappear()
    {
        yield return new WaitForSeconds(20f);

        Disappear();
    }

    public void Disappear(bool playAnimation = true)
    {
        // When already hidden it returns at once, so a timed call after a manual one runs no
        // cutscene and changes no hotspot.
        if (!isVisible)
        {
            return;
        }
        
        // Cancels any pending 20-second timer so it cannot fire after this call.
        StopCoroutine("DelayedDisappear");
        isVisible = false;
        if (playAnimation)
        {
            foreach (GameObject avrObject in AVRObjects)
            {
                if (avrObject.GetComponent<Animator>() != null)
                {
                    Animator animator = avrObject.GetComponent<Animator>();
                    animator.Play("disappear");
                }
                else
                {
                    Debug.Log(avrObject.name + "has no animator.. mumble mumble.");
                }
            }
        }

        if (CutsceneOnDisappear != null)
        {
            CutsceneOnDisappear.Interact();
        }

        // Boolean 271 decides whether the hotspot becomes usable again.
        if (GlobalVariables.GetBooleanValue(271))
        {
            EnableHotspot();
        }
        else
        {
             DisableHotspot();
        }
    }
}
