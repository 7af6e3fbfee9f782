/*
 * Sets the sorting order of a list of sprites from one of two parallel arrays, using the high or
 * low set at Start.
 */
using UnityEngine;

public class SpritePriorityChanger : MonoBehaviour
{
    public GameObject[] spritesList;
    public int[] lowPrioritySortOrder;
    public int[] highPrioritySortOrder;
    public bool setHighPriorityOnStart = false;

    private void Start() {
        if(setHighPriorityOnStart == true){
            SetHighPriority();
        }
        else{
            SetLowPriority();
        }
    }

    public void SetHighPriority() {
        // The order arrays run in step with spritesList, so entry i goes to sprite i and each
        // array must be at least as long as the list.
        for (int i = 0; i < spritesList.Length; i++) {
                spritesList[i].transform.GetComponent<SpriteRenderer>().sortingOrder = highPrioritySortOrder[i];
        }
    }

    public void SetLowPriority() {
        for (int i = 0; i < spritesList.Length; i++) {
                spritesList[i].transform.GetComponent<SpriteRenderer>().sortingOrder = lowPrioritySortOrder[i];
        }
    }
}
