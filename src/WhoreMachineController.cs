using System.Collections;
using System;
using AC;
using UnityEngine;

public class WhoreMachineController : MonoBehaviour
{

    public GameObject SkinSelected;
    Sprite[] girlSprites;
    Hashtable sortedSprites;
    SpriteRenderer spriteRenderer;
    int skinNumber = 0;

    void Start()
    {
        RefreshSkins();
    }

    void RefreshSkins()
    {
        spriteRenderer = SkinSelected.GetComponent<SpriteRenderer>();

        girlSprites = Resources.LoadAll<Sprite>("Whore Machine Girl Sprites");
        sortedSprites = new Hashtable();

        for (int i = 0; i < girlSprites.Length; i++)
        {
            sortedSprites.Add(girlSprites[i].name, girlSprites[i]);
        }

        skinNumber = girlSprites.Length; ;
        if (!GlobalVariables.GetBooleanValue(114) && !LocalVariables.GetBooleanValue(4))
        {
            LocalVariables.SetIntegerValue(0, skinNumber - 2);  //eliminate sweaty bitch skin and the last skin lenght is x .. [null]/ skin0 / skin01 / ... / skinX
        }
        else
        {
            LocalVariables.SetIntegerValue(0, skinNumber - 1);    //last skin number is ... [null]/ skin0 / skin01 / ... / skinX
        }

    }

    void NextSkin()
    {
        if (LocalVariables.GetIntegerValue(2) + 1 <= LocalVariables.GetIntegerValue(0)) //valor 3 es la variable que aumenta progresivamente
        {
            LocalVariables.SetIntegerValue(2, LocalVariables.GetIntegerValue(2) + 1); //valor 3 es la variable que aumenta progresivamente
        }
        else
        {
            LocalVariables.SetIntegerValue(2, 0); //valor 3 es la variable que aumenta progresivamente
        }
        UpdateMachineDisplay();
    }

    void PreviousSkin()
    {

        if (LocalVariables.GetIntegerValue(2) > 0) //valor 3 es la variable que aumenta progresivamente
        {
            LocalVariables.SetIntegerValue(2, LocalVariables.GetIntegerValue(2) - 1); //valor 3 es la variable que aumenta progresivamente
        }
        else
        {
            LocalVariables.SetIntegerValue(2, LocalVariables.GetIntegerValue(0));  //valor 3 es la variable que aumenta progresivamente 
        }

        UpdateMachineDisplay();
    }

    void BeepSound(){
    }

    public void UpdateMachineDisplay()
    {
        
        String sprite_id = "skin" + LocalVariables.GetIntegerValue(2);
        
        spriteRenderer.sprite = ((Sprite)sortedSprites[sprite_id]);
    }

    public void InitMachineDisplay()
    {
        LocalVariables.SetIntegerValue(2,
           GlobalVariables.GetIntegerValue(77));//SexSkin


        UpdateMachineDisplay();
    }

    void ApplyChanges()
    {

        GlobalVariables.SetIntegerValue(77, //SexSkin
                        LocalVariables.GetIntegerValue(2));
    }

}
