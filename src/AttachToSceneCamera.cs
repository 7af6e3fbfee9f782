using UnityEngine;
using UnityEngine.SceneManagement;

public class AttachToSceneCamera : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }


    private void OnBecomeActive(){
        this.attachToCamera();
    }

    // Update is called once per frame
    void Update()
    {
        this.attachToCamera();
    }

    
    ///////////////////  PRIVATE

    private void attachToCamera(){
        GameObject cameraObject;
        if (SceneManager.GetActiveScene().name=="TerminalPillStreet" || SceneManager.GetActiveScene().name=="CrackIntro"){ 
            // only when sitting in front terminal
            cameraObject = GameObject.Find("Duplicated Camera");
        } else {
            cameraObject = GameObject.Find("Main Camera");
        }
        
        Canvas thisCanvas = this.transform.GetComponent<Canvas>();
        if(cameraObject){
            Camera camera = (Camera)cameraObject.transform.GetComponent("Camera");
            if(camera){
                thisCanvas.worldCamera = camera;
            }
        }
    }


}
