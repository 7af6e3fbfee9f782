using UnityEngine;

/// <summary>
/// Per-scene offset values. This class has no logic of its own.
/// </summary>
public class DialogueYOffset : MonoBehaviour
{
    public float yOffsetAmount; // adjust per scene
    public float xOffsetAmount;
    public float shrinkAdjustment;
    public float yBase;  // bttm of scene

    
}
