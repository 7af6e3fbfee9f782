/*
 * Each frame, places this object at the followed object's position plus a fixed offset.
 */
using UnityEngine;


public class HoleFollowSprite : MonoBehaviour
{

    public GameObject SpriteToFollow;
    public Vector3 offset = new Vector3();

    void Update()
    {
        transform.position = SpriteToFollow.transform.position + offset;
    }
}
