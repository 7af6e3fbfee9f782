/*
 * Logs, every frame, the length of the Animator's current state on layer 0.
 */
using UnityEngine;

public class CheckLen : MonoBehaviour
{
    public CheckLen() {}

    void Start() {}

    void Update() {
        Debug.Log("DONGO " + this.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
    }
}
