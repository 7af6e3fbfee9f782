/*
 * Resets every discoverable object in the scene. On Start it fills AVRObjects from the
 * "DiscoverableAVRObject" tag when the inspector list is empty. Both on Start and on destroy, it
 * then locks the "DisableDrawMode (UI)" menu, makes each object disappear, turns off its hotspot
 * and clears global boolean 271. EnableAll turns each object's hotspot on again.
 */
using AC;
using UnityEngine;

public class DiscoverableAVRObjectController : MonoBehaviour
{
    public GameObject[] AVRObjects;

    public void Start()
    {
        LoadObjects();
        DestroyAll();
    }

    private void OnDestroy()
    {
        DestroyAll();
    }
    
    public void DestroyAll()
    {
        Debug.Log("Disabling Draw mode...");
        Menu menuButton = PlayerMenus.GetMenuWithName("DisableDrawMode (UI)");
        if (menuButton != null && !menuButton.isLocked)
        {
            menuButton.isLocked = true;
        }

        foreach (GameObject avrObject in AVRObjects)
        {
            if (avrObject.GetComponent<DiscoverableAVRObject>() != null)
            {
                 avrObject.GetComponent<DiscoverableAVRObject>().Disappear();
                 // Disappear can re-enable the hotspot while boolean 271 is still true, so the
                 // hotspot is turned off explicitly afterwards.
                 avrObject.GetComponent<DiscoverableAVRObject>().DisableHotspot();
            }
            else
            {
                Debug.Log(avrObject.name + " is tagged as DiscoverableAVRObject but has no DiscoverableAVRObject component");
            }
        }
        
        // This is cleared only after the loop, so each Disappear call still saw the earlier value
        // of 271.
        GlobalVariables.SetBooleanValue(271, false);
    }

    public void EnableAll()
    {
        foreach (GameObject avrObject in AVRObjects)
        {
            if (avrObject.GetComponent<DiscoverableAVRObject>() != null)
            {
                avrObject.GetComponent<DiscoverableAVRObject>().EnableHotspot();
            }
            else
            {
                Debug.Log(avrObject.name + " is tagged as DiscoverableAVRObject but has no DiscoverableAVRObject component");
            }
        }
    }

    private void LoadObjects()
    {
        // A tag search happens only when the inspector array is empty; a filled array is used as
        // it is.
        if (AVRObjects.Length == 0)
        {
            AVRObjects = GameObject.FindGameObjectsWithTag("DiscoverableAVRObject");
        }
    }
}
