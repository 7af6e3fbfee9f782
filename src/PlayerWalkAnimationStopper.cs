using UnityEngine;

/// <summary>
/// On the player. While ForceDisableCollider is set, the player's CircleCollider2D is kept switched off.
/// </summary>
public class PlayerWalkAnimationStopper : MonoBehaviour
{
    public bool ForceDisableCollider;

    void LateUpdate()
    {
        CircleCollider2D circleCollider = GetComponent<CircleCollider2D>();
        if (ForceDisableCollider && circleCollider != null)
        {
            circleCollider.enabled = false;
        }
    }
}
