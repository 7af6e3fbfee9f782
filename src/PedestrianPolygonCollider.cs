/*
 * Keeps one of this object's two colliders active at a time. Start caches the box and polygon
 * colliders, and each public method enables one while disabling the other.
 */
using UnityEngine;

public class PedestrianPolygonCollider : MonoBehaviour
{
    private BoxCollider2D boxCollider;
    private PolygonCollider2D polygonCollider;
    // Start is called before the first frame update
    void Start()
    {
        // Both switch methods use these cached references, so they must not run before Start.
        this.boxCollider = this.GetComponent<BoxCollider2D>();
        polygonCollider = this.GetComponent<PolygonCollider2D>();
    }

    public void EnableBoxCollider2D()
    {
        this.polygonCollider.enabled = false;
        this.boxCollider.enabled = true;
        Debug.Log("Enable box collider");
    }
    public void EnablePolygonCollider2D()
    {
        this.polygonCollider.enabled = true;
        this.boxCollider.enabled = false;
        Debug.Log("Enable Poly collider");
    }
}
