using System.Collections;
using UnityEngine;
using AC;

/// <summary>
/// Each frame, places this object at the followed sprite plus shiftOffset and copies its sprite. In
/// alternative mode, it uses the same-named sprite from the shadow folder instead.
/// </summary>
public class FakeShadow : MonoBehaviour
{
    public GameObject spriteObject;
    private Sprite[] shadowSprites;
    private Hashtable sortedSprites;

    public bool isPlayer;
    public bool useAlternativeShadows;
    public string shadowedSpritesDirectory;
    public Vector3 shiftOffset;
    public bool alternativeOffsetEnabled;
    public int alternativeOffsetValue;

    // Start is called before the first frame update
    void Start()
    {
        // Both the player and an empty directory use the player's shadow folder. The player case
        // always follows the object named Guy.
        string spriteDir = "ThePlayer_walking_shadows";
        if(this.isPlayer == false){
            if(this.shadowedSpritesDirectory.Length == 0){
                Debug.Log("Fake Shadow: invalid shadow directory! Defaulting to player..");
            }else{
                spriteDir = this.shadowedSpritesDirectory;
            }
        }else{
            this.spriteObject = GameObject.Find("Guy");
        }
        shadowSprites       = Resources.LoadAll<Sprite>(spriteDir); // so it loads before scene starts
        this.sortedSprites  = new Hashtable();
        for(int i = 0; i < this.shadowSprites.Length; i++){
            // Hashtable.Add throws on a repeated key, so sprite names in the folder must be
            // unique.
            this.sortedSprites.Add(this.shadowSprites[i].name, this.shadowSprites[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Global boolean 75 turns shadows on. When it is off, the renderer is hidden and no sprite
        // is copied; when it is back on, the renderer shows again.
        if(GlobalVariables.GetBooleanValue(75,true)){
            this.transform.GetComponent<SpriteRenderer>().enabled = true;
            transform.position   = spriteObject.transform.position + this.shiftOffset;
            this.CopySprite();
        }else{
            this.transform.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    protected void CopySprite()
    {
        var sRenderer = spriteObject.GetComponent<SpriteRenderer>();
        
        if(this.useAlternativeShadows){
            // A frame with no matching shadow sprite keeps the previous shadow.
            if(this.sortedSprites.ContainsKey(sRenderer.sprite.name)==true){
                this.transform.GetComponent<SpriteRenderer>().sprite = (Sprite)this.sortedSprites[sRenderer.sprite.name];
            }
        }else{
            transform.GetComponent<SpriteRenderer>().sprite = sRenderer.sprite;
        }
    }
}
