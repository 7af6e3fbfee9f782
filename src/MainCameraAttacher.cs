/*
 * All three methods have empty bodies, so the component has no effect.
 */
using UnityEngine;
 
public class MainCameraAttacher : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    private void DisableMe()
    {
    }
}
