/*
 * Points this object's Canvas at a camera on Start and again every frame. It uses the object named
 * "Duplicated Camera" when that exists and ignoreDuplicatedCamera is off, and otherwise the "Main
 * Camera" object.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class AttachCanvasToLetterBoxCamera : MonoBehaviour {
    public bool ignoreDuplicatedCamera;

    void Start () {
        attachToCamera();
    }

    void Update () {
        attachToCamera();
    }

    private void attachToCamera () {
        GameObject PCPduplicatedCamera = GameObject.Find ("Duplicated Camera");
        Canvas c = GetComponent <Canvas> (); //Canvas
        // If the duplicated object exists but has no Camera, the Canvas keeps its previous camera.
        // The Main Camera fallback runs only when that object is absent or ignoreDuplicatedCamera
        // is set.
        if (PCPduplicatedCamera != null && !ignoreDuplicatedCamera) {
            if (PCPduplicatedCamera) {
                Camera duplicatedCam = (Camera) PCPduplicatedCamera.transform.GetComponent ("Camera");
                if (duplicatedCam) {
                    c.worldCamera = duplicatedCam;

                }
            }
        }
        else {
            GameObject mainCamera = GameObject.Find ("Main Camera");
            if (mainCamera) {
                Camera MainCam = (Camera) mainCamera.transform.GetComponent ("Camera");
                if (MainCam) {
                    c.worldCamera = MainCam;
                }
            }
        }
    }
}
