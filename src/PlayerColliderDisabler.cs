/*
 * While this object is enabled, keeps the AC player's CircleCollider2D switched off and sets
 * ForceDisableCollider on its PlayerWalkAnimationStopper.
 */
using AC;
using UnityEngine;

public class PlayerColliderDisabler : MonoBehaviour
{
    public PlayerColliderDisabler() {}
    
    void OnEnable()
    {
        KickStarter.player.gameObject.transform.GetComponent<PlayerWalkAnimationStopper>().ForceDisableCollider = true;
        KickStarter.player.gameObject.transform.GetComponent<CircleCollider2D>().enabled = false;
    }

    /// <summary>
    /// Undoes OnEnable in reverse order: the collider is re-enabled first, then the flag is
    /// cleared.
    /// </summary>
    void OnDisable() {
        KickStarter.player.gameObject.transform.GetComponent<CircleCollider2D>().enabled = true;
        KickStarter.player.gameObject.transform.GetComponent<PlayerWalkAnimationStopper>().ForceDisableCollider = false;
    }
}
