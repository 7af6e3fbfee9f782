/*
 * Every frame, places this object at localPositionX and localPositionY, each scaled by how the
 * "InventoryBar" rect's width and height compare with the reference size of 319.8537 by 179.8355.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoInventoryButtonPosition : MonoBehaviour {
    float inventoryBarWidth = 319.8537f;
    float inventoryBarHeight = 179.8355f;
    public float localPositionX = 111.0f;
    public float localPositionY = 31.9f;

    // Use this for initialization
    void Start()
    {
        setPosition();
    }

    void Update()
    {
        setPosition();
    }

    private void setPosition()
    {
        GameObject InvBar = GameObject.Find("InventoryBar");
        RectTransform InvBarRect = InvBar.GetComponent<RectTransform>();
        this.transform.localPosition = new Vector2(getNewCohordinateValue(inventoryBarWidth, InvBarRect.rect.width, localPositionX) , 
            getNewCohordinateValue(inventoryBarHeight, InvBarRect.rect.height, localPositionY));
    }

    /// <summary>
    /// Example: a bar twice the reference width and exactly the reference height gives x = 2 * 111
    /// = 222 and y = 31.9.
    /// </summary>
    private float getNewCohordinateValue(float oldDim, float newDim, float coord)
    {
        return newDim * coord / oldDim;
    }
}
