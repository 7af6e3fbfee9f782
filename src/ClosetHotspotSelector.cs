/*
 * Makes exactly one of this object's first two PolygonCollider2D components active. The choice
 * comes from an index passed in, or from local variable 3 through InitCollider.
 */
using UnityEngine;

public class ClosetHotspotSelector : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
        
    }

    public void SetCollider(int collider)
    {
        PolygonCollider2D[] colliders = gameObject.transform.GetComponents<PolygonCollider2D>();
        // Any value other than 0 selects the second collider, and the object needs at least two
        // PolygonCollider2D components for this indexing to work.
        if(collider == 0)
        {
            colliders[0].enabled = true;
            colliders[1].enabled = false;
            Debug.Log("Enabling Closet collider " + collider);
        }
        else
        {
            colliders[0].enabled = false;
            colliders[1].enabled = true;
            Debug.Log("Enabling Closet collider " + collider);
        }
        
    }

    public void InitCollider()
    {
        SetCollider(AC.LocalVariables.GetIntegerValue(3));
    }

}
