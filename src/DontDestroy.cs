/*
 * Marks its GameObject to survive scene loads as soon as it awakes.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public DontDestroy() {}
    
    void Awake() {
        DontDestroyOnLoad(this.gameObject);
    }
}
