/*
 * Drives a conveyor of sushi plates. Start records the left border, spreads the plates to the
 * right of plate 0 and gives each a random look. A coroutine then moves every plate right by
 * xSpeed pixels every scrollSpeedDelay seconds, and sends any plate past the table end back to
 * plate 0's start with a fresh random plate. Outside close-up, each step checks whether a fat or
 * thin plate is at its guy's marker; if so, it stores the plate index in local variable 0, plays
 * that guy's pick-up cutscene and hides the plate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using Rewired;
using AC;


public class ScrollingSushi : MonoBehaviour
{
    public GameObject[] sushiPlates;
    public int xSpeed;
    public float leftBorder;
    public float tableSize;
    public float fatGuyTriggerPoint;
    public float thinGuyTriggerPoint;
    public int xSpaceBetweenPlates;
    public float scrollSpeedDelay;
    public GameObject fatGuyMarker;
    public GameObject thinGuyMarker;
    public AC.Cutscene fatGuyPickUpCutscene;
    public AC.Cutscene thinGuyPickUpCutscene;
    public Vector3 PlateStartPosition;
    public bool isCloseup;
    public string LastPlateName;
    public int numberOfWrongPlates;


    void Start()
    {
        leftBorder = transform.position.x;
        InitPlates();
        StartCoroutine(ScrollSushi());
    }

    private void InitPlates()
    {
        for(int i=1;i<sushiPlates.Length;i++)
        {
            // Plate i is offset by i times the sum of xSpaceBetweenPlates pixels and 0.875 units,
            // so plate 2 moves twice that distance; plate 0 stays in place.
            sushiPlates[i].transform.position = new Vector3(sushiPlates[i].transform.position.x + ((i)*(xSpaceBetweenPlates*PixelTools.PIXEL_SIZE + 0.875f)), sushiPlates[i].transform.position.y, sushiPlates[i].transform.position.z);
            sushiPlates[i].GetComponent<SushiPlate>().GetRandomPlate();
        }

        // Recorded after the spacing so that recycled plates restart where plate 0 began.
        PlateStartPosition = sushiPlates[0].transform.position;
    }

    private IEnumerator ScrollSushi()
    {
        while (true)
        {
            for(int i=0;i<sushiPlates.Length;i++)
            {
                // The wrap test runs before the move, so a plate at or past leftBorder plus
                // tableSize pixels is reset and then still advances one step in the same pass.
                if(sushiPlates[i].transform.position.x>=leftBorder+(tableSize*PixelTools.PIXEL_SIZE))
                {
                    sushiPlates[i].transform.position = PlateStartPosition;
                    sushiPlates[i].GetComponent<SushiPlate>().GetRandomPlate();
                }
                sushiPlates[i].transform.position = new Vector3(sushiPlates[i].transform.position.x + (xSpeed*PixelTools.PIXEL_SIZE), sushiPlates[i].transform.position.y, sushiPlates[i].transform.position.z);
                if(!isCloseup)
                {
                    this.TryToPickUpPlate(sushiPlates[i], i);
                }

            }

            yield return new WaitForSeconds(scrollSpeedDelay);
            
        }
    }

    private void TryToPickUpPlate(GameObject plate, int plateId)
    {
        bool isFatGuyPickup = false;
        if(plate.transform.GetComponent<SushiPlate>().PlateType == "fat" && this.isPlateInRange(plate, this.fatGuyMarker) && !LocalVariables.GetBooleanValue(1))
        {
            // The fat guy takes an in-range plate with a 40% chance per step, or always when local
            // boolean 3 is set; local boolean 1 blocks him entirely.
            if(Random.Range(0f, 1f)<=0.4f  || AC.LocalVariables.GetBooleanValue(3))
            {
                AC.LocalVariables.SetIntegerValue(0, plateId);
                fatGuyPickUpCutscene.Interact();
                plate.transform.GetComponent<SushiPlate>().PickUp();
                isFatGuyPickup = true;
                
            }
        }
        
        if(plate.transform.GetComponent<SushiPlate>().PlateType == "thin" && this.isPlateInRange(plate, this.thinGuyMarker) && !LocalVariables.GetBooleanValue(2))
        {
            // With a threshold of 1 the random test always passes, so the thin guy takes every
            // visible in-range thin plate unless local boolean 2 is set.
            if(Random.Range(0f, 1f)<=1 || plate.transform.GetComponent<SushiPlate>().forcePickup)
            {
                AC.LocalVariables.SetIntegerValue(0, plateId);
                thinGuyPickUpCutscene.Interact();
                
                plate.transform.GetComponent<SushiPlate>().PickUp();

                if(plate.transform.GetComponent<SushiPlate>().forcePickup)
                {
                    AC.LocalVariables.SetBooleanValue(5, true);
                }
            }
        }
    }

    private bool isPlateInRange(GameObject plate, GameObject marker)
    {
        // In range means the plate is visible and its x lies from the marker's x to one pixel
        // beyond it.
        if(plate.transform.GetComponent<SushiPlate>().isVisible && plate.transform.position.x >= marker.transform.position.x && plate.transform.position.x <= marker.transform.position.x + (PixelTools.PIXEL_SIZE))
        {
            return true;
        }
        return false;
    }
    
    public void ChangePlateTypeToBlue()
    {
        GameObject blueTargetedPlate = GameObject.Find("plate_6");
        blueTargetedPlate.GetComponent<SushiPlate>().ForceToBluePlate();
    }
}
