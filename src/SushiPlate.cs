/*
 * Represents one conveyor plate. Awake loads its sprite set from Resources, normal or close-up,
 * and GetRandomPlate either hides the plate or shows a random sprite. The plate is classed as thin
 * when the sprite name matches the thin guy's sprite and as fat otherwise. The chosen name is
 * stored on the Scrolling Sushi object, so two consecutive picks never reuse the same sprite.
 * Other methods hide the plate on pick-up, write its id or type into AC variables, or force it to
 * a thin blue plate.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using Rewired;
using AC;

public class SushiPlate : MonoBehaviour
{
    public string PlateType;
    public bool isVisible=true;
    private Sprite[] plateSprites;
    public bool forceInvisible;
    public bool isCloseup;
    public AC.Cutscene readPlateDescCutscene;
    public bool forcePickup;
    public string plateID;
    
    private float isVisibleChance = 0.7f;
    private string ThinGuyPlateName = "sushi3";
    private string ThinGuyPlateNameCloseup = "sushi04";
    private float isVisibleChanceInCloseup = 0.85f;
    
    void Awake()
    {
        if(!isCloseup)
        {
            plateSprites = Resources.LoadAll<Sprite>("SushiPlates");
        }
        else
        {
            plateSprites = Resources.LoadAll<Sprite>("SushiPlatesCloseup");
        }
    }

    public void GetRandomPlate()
    {
        float visibleChance = this.isVisibleChance;
        if(isCloseup)
        {
            visibleChance = isVisibleChanceInCloseup;
        }
        // A plate shows with a 70% chance, or 85% in close-up, and never when forceInvisible is
        // set.
        if(Random.Range(0f, 1f)<=visibleChance && !forceInvisible)
        {
            isVisible = true;
            transform.GetComponent<SpriteRenderer>().enabled = true;
            if(isCloseup)
            {
                transform.GetComponent<PolygonCollider2D>().enabled = true;
            }
            // The loop rerolls until the sprite name differs from ScrollingSushi.LastPlateName.
            // The type resets to fat on every try and becomes thin only for the thin guy's sprite
            // name.
            Sprite randomPlateSprite = null;
            // This prevents two or more thin plates spawning at the same moment
            while(randomPlateSprite==null || (randomPlateSprite.name == GameObject.Find("Scrolling Sushi").GetComponent<ScrollingSushi>().LastPlateName))
            {
                this.PlateType = "fat";
                randomPlateSprite = plateSprites[Random.Range(0,plateSprites.Length)];
                transform.GetComponent<SpriteRenderer>().sprite = randomPlateSprite;
                if(!isCloseup)
                {
                    if(randomPlateSprite.name == ThinGuyPlateName)
                    {
                        this.PlateType = "thin";
                    }
                }
                else
                {
                    if(randomPlateSprite.name==ThinGuyPlateNameCloseup)
                    {
                        this.PlateType = "thin";
                    }
                }
            }
            GameObject.Find("Scrolling Sushi").GetComponent<ScrollingSushi>().LastPlateName = randomPlateSprite.name;
        }
        else
        {
            isVisible = false;
            transform.GetComponent<SpriteRenderer>().enabled = false;
            if(isCloseup)
            {
                transform.GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
        // A hidden plate keeps its previous sprite, so plateID then holds the name of the last
        // sprite shown.
        plateID = transform.GetComponent<SpriteRenderer>().sprite.name;
    }

    public void PickUp()
    {
        isVisible = false;
        transform.GetComponent<SpriteRenderer>().enabled = false;
    }

    public void DescribePlate()
    {
        AC.LocalVariables.SetStringValue(0, plateID);
        readPlateDescCutscene.Interact();
    }

    public void SetPollutedPlate()
    {
        AC.GlobalVariables.SetStringValue(94, PlateType);
        AC.LocalVariables.SetStringValue(2, transform.GetComponent<SpriteRenderer>().sprite.name);
    }
    public void ForceToBluePlate()
    {
        this.isVisible = true;
        this.PlateType = "thin";
        this.forcePickup = true;
        // Uses the fourth sprite of the loaded set, so the set must hold at least four sprites.
        transform.GetComponent<SpriteRenderer>().sprite = plateSprites[3];
        transform.GetComponent<SpriteRenderer>().enabled = true;
        
    }
}
