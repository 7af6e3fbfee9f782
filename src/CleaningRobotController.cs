/*
 * Moves a robot between marker objects on two floors by choosing random markers and starting AC
 * cutscenes. The current floor is not kept in a field: it lives in AC local integer variable 2,
 * and every floor lookup here reads it through GetCurrentFloor. MoveToNextMarker picks a new
 * marker and counts the move. Once the count passes that floor's limit, it resets the count and
 * may start the floor-change cutscene. Otherwise it places RobotNextMoveMarker on the chosen
 * marker and starts a cutscene.
 */
using UnityEngine;

public class CleaningRobotController : MonoBehaviour
{
    public GameObject[] floor0Markers;
    public GameObject[] floor1Markers;
    public GameObject currentMarker;
    public AC.Cutscene moveCutscene;
    public int currentMoves;
    public int[] maxMovesPerFloor;
    public AC.Cutscene moveFromFloor0To1Cutscene;
    public bool isMoving;
    public bool isBroken;

    public float MarkerYOffset;
    public GameObject RobotNextMoveMarker;
    public GameObject[] cutsceneMarkers;

    private GameObject randomMarker;

    void Update()
    {
    }

    private bool playerIsSpinningHarpoon()
    {
        return AC.LocalVariables.GetBooleanValue(15); //15=playerSpinningHarpoon
    }

    private void MoveToNextMarker()
    {
        //Choose a random marker to move to (make sure it's different than the current one)
        GameObject newMarker = currentMarker;
        // Markers are compared by name, so two markers that share a name count as the same one;
        // the loop keeps drawing until the name differs.
        while(newMarker.name == currentMarker.name)
        {
            newMarker = GetRandomMarker(GetCurrentFloor());
        }
        
        currentMarker = newMarker;

        // While the harpoon spins, the move is not counted; instead flag 16 is raised so the else
        // branch below starts the floor-change cutscene.
        if(playerIsSpinningHarpoon())
        {
            //make the robot go immediately to floor 1
            AC.LocalVariables.SetBooleanValue(16, true); //16=roombotGoFloor1AfterCurrentMove
        }
        else
        {
            currentMoves ++;
        }

        // The test is strictly greater, so with a limit of 3 the moves counted 1 to 3 are ordinary
        // and the fourth enters this branch, unless local booleans 1 or 14 are set.
        if (currentMoves > maxMovesPerFloor[GetCurrentFloor()] && !AC.LocalVariables.GetBooleanValue(1) && !AC.LocalVariables.GetBooleanValue(14))
        {
            
            currentMoves = 0;
            int startFloor = GetCurrentFloor();
            int nextFloor = SetNextFloor();

            //move up or down to the next floor
            if(startFloor == 0)
            {
                moveFromFloor0To1Cutscene.Interact();  
            }
        }
        else
        {
            //Set its position to the new marker
            RobotNextMoveMarker.transform.position = currentMarker.transform.position;
            // Flag 16 may come from the harpoon check above or from elsewhere; while it is set, an
            // ordinary move becomes the floor-change cutscene.
            if(!AC.LocalVariables.GetBooleanValue(16))
            {
                moveCutscene.Interact(); 
            }
            else
            {
                moveFromFloor0To1Cutscene.Interact();
            }
        }
    }

    /// <summary>
    /// Always starts on floor 0, whatever local integer 2 holds, and moves the robot's own
    /// transform directly, with no cutscene.
    /// </summary>
    private void InitToRandomPoint()
    {
        //Choose a random marker to start at
        currentMarker = GetRandomMarker(0);

        //Set its position to the new marker
        transform.position = currentMarker.transform.position;
    }

    private GameObject GetRandomMarker(int floor)
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length-1. A floor other than 0 or 1 returns the marker drawn last, or null if none was
        // drawn yet.
        if(floor == 0)
        {
            randomMarker = floor0Markers[Random.Range(0, floor0Markers.Length)];
        }
        else if(floor == 1) 
        {
            randomMarker = floor1Markers[Random.Range(0, floor1Markers.Length)];
        }
        
        return randomMarker;
    }

    public int GetCurrentFloor()
    {
        return AC.LocalVariables.GetIntegerValue(2);
    }

    public void SetCurrentFloor(int floor)
    {
        AC.LocalVariables.SetIntegerValue(2, floor);
    }

    public int SetNextFloor()
    {
        return GetCurrentFloor();
    }
}
