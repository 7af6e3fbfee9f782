/*
 * Sets CalibrationWindowOpened on the InterfaceTranslator's ControlMapperTranslator to mirror
 * whether this component is enabled.
 */
using UnityEngine;

public class CalibrationConsoleSignaler : MonoBehaviour
{
	public void OnEnable()
    {
        // The lookup runs on every enable and disable.
        GameObject.Find("InterfaceTranslator").transform.GetComponent<ControlMapperTranslator>().CalibrationWindowOpened = true;
    }

    public void OnDisable()
    {
        GameObject.Find("InterfaceTranslator").transform.GetComponent<ControlMapperTranslator>().CalibrationWindowOpened = false;
    }
}
