/*
 * Picks a random drone appearance and starts its run. GetRandomDrone asks GetNextDrone for an
 * index from 0 to 18 that is not listed in excludedDronesId, then assigns the matching one of the
 * nineteen controller fields to spriteChild's Animator. It writes the index, a random path number
 * and a random delay into global variables 66, 67 and 69, then triggers StartTimerActionList.
 * previousDroneId remembers the last pick so the next one is moved away from it.
 */
using AC;
using UnityEngine;

public class RandomizedDrone : MonoBehaviour
{
    public GameObject[] path = new GameObject[10];
    public ActionList StartTimerActionList;
    public GameObject spriteChild;

    /// <summary>
    /// This is the exclusive upper bound for drone indices; at 19 it covers d0Controller through
    /// d18Controller.
    /// </summary>
    private int maxControllers = 19;
    public int maxPaths = 2;
    public int minDelay;
    public int maxDelay = 30;
    private int previousDroneId = -1;
    public int[] excludedDronesId;
    

    public RuntimeAnimatorController d0Controller;
    public RuntimeAnimatorController d1Controller;
    public RuntimeAnimatorController d2Controller;
    public RuntimeAnimatorController d3Controller;
    public RuntimeAnimatorController d4Controller;
    public RuntimeAnimatorController d5Controller;
    public RuntimeAnimatorController d6Controller;
    public RuntimeAnimatorController d7Controller;
    public RuntimeAnimatorController d8Controller;
    public RuntimeAnimatorController d9Controller;
    public RuntimeAnimatorController d10Controller;
    public RuntimeAnimatorController d11Controller;
    public RuntimeAnimatorController d12Controller;
    public RuntimeAnimatorController d13Controller;
    public RuntimeAnimatorController d14Controller;
    public RuntimeAnimatorController d15Controller;
    public RuntimeAnimatorController d16Controller;
    public RuntimeAnimatorController d17Controller;
    public RuntimeAnimatorController d18Controller;
    


    private void GetRandomDrone()
    {
        // d0Controller stays the default if the switch matches no case.
        RuntimeAnimatorController chosenAnimator = d0Controller;
        int chosenIndex = GetNextDrone();
        // The index is stored before the switch so that the next GetNextDrone call sees this pick.
        previousDroneId = chosenIndex;
        switch (chosenIndex)
        {
            case 0:
                chosenAnimator = d0Controller;
                break;
            case 1:
                chosenAnimator = d1Controller;
                break;
            case 2:
                chosenAnimator = d2Controller;
                break;
            case 3:
                chosenAnimator = d3Controller;
                break;
            case 4:
                chosenAnimator = d4Controller;
                break;
            case 5:
                chosenAnimator = d5Controller;
                break;
            case 6:
                chosenAnimator = d6Controller;
                break;
            case 7:
                chosenAnimator = d7Controller;
                break;
            case 8:
                chosenAnimator = d8Controller;
                break;
            case 9:
                chosenAnimator = d9Controller;
                break;
            case 10:
                chosenAnimator = d10Controller;
                break;
            case 11:
                chosenAnimator = d11Controller;
                break;
            case 12:
                chosenAnimator = d12Controller;
                break;
            case 13:   
                chosenAnimator = d13Controller;
                break;
            case 14:    
                chosenAnimator = d14Controller;
                break;
            case 15:    
                chosenAnimator = d15Controller;
                break;
            case 16:    
                chosenAnimator = d16Controller;
                break;
            case 17:
                chosenAnimator = d17Controller;
                break;
            case 18:    
                chosenAnimator = d18Controller;
                break;

        }
        Animator animator = spriteChild.GetComponent<Animator>();
        animator.runtimeAnimatorController = chosenAnimator;
        AC.GlobalVariables.SetIntegerValue(66, chosenIndex);
        // Random.Range with int arguments excludes the maximum, so maxPaths 2 yields 0 or 1, and
        // the delay falls from minDelay to maxDelay-1, for example 0 to 29 by default.
        AC.GlobalVariables.SetIntegerValue(67, Random.Range(0, maxPaths));
        AC.GlobalVariables.SetIntegerValue(69, Random.Range(minDelay, maxDelay));
        StartTimerActionList.Interact();
    }

    private int GetNextDrone()
    {
        int chosenIndex = 0;
        bool isFound = false;
        // Loops until an allowed id turns up, so if every id from 0 to 18 is excluded the loop
        // never ends.
        while(!isFound)
        {
            chosenIndex = Random.Range(0, maxControllers);

            // A repeat of the previous id is shifted to the next id rather than rerolled, wrapping
            // 18 to 0. The shifted id still has to pass the exclusion check.
            if(chosenIndex == previousDroneId)
            {
                chosenIndex=(chosenIndex+1) % maxControllers;
            }

            isFound = IsAllowedDrone(chosenIndex);
        }

        return chosenIndex;
    }

    private bool IsAllowedDrone(int droneId)
    {
        // A linear scan over the excluded ids; an empty array allows every drone.
        for(int i = 0; i < excludedDronesId.Length; i++)
        {
            if(excludedDronesId[i] == droneId)
            {
                return false;
            }
        }
        return true;
    }
}
