/*
 * Copies global string 154 into global string 178 when StoreLocation is invoked.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class StorePreviousBusLocation : MonoBehaviour
{

    private void StoreLocation(){

        GlobalVariables.SetStringValue(178, GlobalVariables.GetStringValue(154), true);
    }
}
