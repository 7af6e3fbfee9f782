/*
 * At Start, copies the assigned MainCamera's viewport rect onto this object's own Camera.
 */
using UnityEngine;

public class MainCameraCloner : MonoBehaviour
{
    public GameObject MainCamera;
    void Start() {
       var cameraClone =  GetComponent<Camera>();
        var defaultCameraRect = MainCamera.GetComponent<Camera>().rect;
        cameraClone.rect = defaultCameraRect;
    }
}
