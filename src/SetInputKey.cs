using UnityEngine;

/// <summary>
/// Sits on a remap button in the controls panel: names the input the button remaps and the label
/// showing that input's name.
/// </summary>
public class SetInputKey : MonoBehaviour
{
    public string MappedInput;
    public GameObject ButtonLabel;
}
