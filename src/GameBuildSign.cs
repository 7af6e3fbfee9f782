using UnityEngine;
using UnityEngine.UI;
using AC;

public class GameBuildSign : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        Text myText = this.GetComponent<Text>();
        // The text is shown only when global boolean 86 is set. It is read from global 84 in
        // language 0 and is never translated.
        if(GlobalVariables.GetBooleanValue(86,true)){ // IsAlt == 1
            myText.text = GlobalVariables.GetStringValue(84,true,0); // language default - this is not translated, its for debugging
            myText.enabled = true;
        } else {
            myText.enabled = false;
        }
        
        
    }

}
