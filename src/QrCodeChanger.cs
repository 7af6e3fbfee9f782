using AC;
using UnityEngine;

public class QrCodeChanger : MonoBehaviour
{
    private SpriteRenderer spriteR;
    private Sprite[] sprites;

    // Start is called before the first frame update
    void Start()
    {
        spriteR = gameObject.GetComponent<SpriteRenderer>();
        sprites = Resources.LoadAll<Sprite>("QrCodes");
    }

    private void SetTattoo()
    {
        if (GlobalVariables.GetBooleanValue(71))
        {
            return;
        }

        int previousTattooIndex = GlobalVariables.GetIntegerValue(259);
        int currentTattooIndex = GlobalVariables.GetIntegerValue(51);
        
        if (currentTattooIndex != -1)
        {
            spriteR.sprite = sprites[currentTattooIndex];
            
            if (currentTattooIndex != previousTattooIndex)
            {
                GlobalVariables.SetBooleanValue(258, true);
            }

            GlobalVariables.SetIntegerValue(259, currentTattooIndex); //store current tattoo for check if it changed and beeb button able
        }
    }
}
