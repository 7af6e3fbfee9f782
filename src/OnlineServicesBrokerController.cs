/*
 * Swaps the SpriteRenderer's material between a standard material and a glitch material, turning
 * the glitch look on or off.
 */
using UnityEngine;

public class OnlineServicesBrokerController : MonoBehaviour
{
    public Material StandardMaterial;
    public Material GlitchMaterial;

    public void GlitchOn()
    {
        gameObject.transform.GetComponent<SpriteRenderer>().material = GlitchMaterial;
    }
    public void GlitchOff()
    {
        gameObject.transform.GetComponent<SpriteRenderer>().material = StandardMaterial;
    }
}
