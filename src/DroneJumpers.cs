/*
 * Runs a jumper-switch puzzle on AC variables. Local booleans 0 to 5 are plain on/off jumpers.
 * Pairs (7,8), (9,10) and (11,12) each form a three-state jumper. Global integer 90 counts the
 * jumpers the player holds. ToggleSwitch changes the switch named by local integer 6 and moves a
 * jumper between the board and the player. After a valid change, ValidateConfiguration matches the
 * board against six fixed patterns and writes the matching index to global integer 92.
 * InitSwitches copies global 92 into local integer 15.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;

public class DroneJumpers : MonoBehaviour
{
    public GameObject[] droneJumpers;
    public ActionList initSwitches;
    public ActionList noMoreJumpersLeft;
    public ActionList addJumperToInventoryCutscene;
    public ActionList removeJumperFromInventoryCutscene;
    public Cutscene warnAboutOverheatCutscene;
    public Cutscene playPlaceSoundCutscene;
    public Cutscene playRemoveSoundCutscene;

    public int maxJumpers;

    public void InitSwitches()
    {
        Debug.Log("init switches");
        ValidateConfiguration();
        AC.LocalVariables.SetIntegerValue(15, AC.GlobalVariables.GetIntegerValue(92));
    }

    public void ToggleSwitch()
    {
        // Once global boolean 111 is set, every toggle plays only the warning cutscene and changes
        // nothing.
        if (GlobalVariables.GetBooleanValue(111)) //WarnedAboutDroneOverheat
        {
            warnAboutOverheatCutscene.Interact();
            return;
        }

        var jumperTypeFromVar = AC.LocalVariables.GetIntegerValue(6);
        var toggleSuccess = true;
        var validModification = true;
        // Ids above 5 take the three-state branch, where only 7, 8 and 9 are handled; 6 and
        // anything above 9 fail and play noMoreJumpersLeft.
        if(jumperTypeFromVar > 5)
        {
            toggleSuccess = false;
        }

        if(toggleSuccess)
        {
            // A plain jumper can always be pulled when it is on, but an off jumper can be placed
            // only while the player holds at least one.
            if((!AC.LocalVariables.GetBooleanValue(jumperTypeFromVar) && IsCarryingJumper()) || AC.LocalVariables.GetBooleanValue(jumperTypeFromVar))
            {
                AC.LocalVariables.SetBooleanValue(jumperTypeFromVar, !AC.LocalVariables.GetBooleanValue(jumperTypeFromVar));
                // The flag has just been flipped, so off here means it was removed: the player
                // gains a jumper and the remove sound plays.
                if(!AC.LocalVariables.GetBooleanValue(jumperTypeFromVar))
                {
                    AddJumperToInventory();
                    playRemoveSoundCutscene.Interact();
                }
                else
                {
                    RemoveJumperFromInventory();
                    playPlaceSoundCutscene.Interact();
                }
            }
            else
            {
                validModification = false;
            }
        }
        else
        {
            validModification = false;
            if(jumperTypeFromVar == 7)
            {
                validModification = ToggleTriStateJumper(7, 8);
            }
            if(jumperTypeFromVar == 8)
            {
                validModification = ToggleTriStateJumper(9, 10);
            }
            if(jumperTypeFromVar == 9)
            {
                validModification = ToggleTriStateJumper(11, 12);
            }
        }

        // The configuration is checked again only after a successful change, then initSwitches
        // runs so the switches match the new state.
        if(validModification)
        {
            ValidateConfiguration();
            initSwitches.Interact();  
        }
        else
        {
            noMoreJumpersLeft.Interact();
        }

    }

    /// <summary>
    /// Cycles one jumper through empty, position A and position B, then back to empty. Empty to A
    /// uses a held jumper, and B to empty returns it. A to B keeps the count unchanged. If both
    /// flags were set, the A branch clears A and leaves B on.
    /// </summary>
    private bool ToggleTriStateJumper(int jumperVarA, int jumperVarB)
    {
        bool success = false;
        // From empty with no held jumper, nothing changes and false goes back, so the caller plays
        // noMoreJumpersLeft.
        if(!AC.LocalVariables.GetBooleanValue(jumperVarA) && !AC.LocalVariables.GetBooleanValue(jumperVarB) && !IsCarryingJumper())
        {
            return false;
        }
        
        if(!AC.LocalVariables.GetBooleanValue(jumperVarA) && !AC.LocalVariables.GetBooleanValue(jumperVarB))
        {
            playPlaceSoundCutscene.Interact();
            AC.LocalVariables.SetBooleanValue(jumperVarA, true);
            RemoveJumperFromInventory();
            success = true;
        }
        else if(AC.LocalVariables.GetBooleanValue(jumperVarA))
        {            
            playPlaceSoundCutscene.Interact();
            AC.LocalVariables.SetBooleanValue(jumperVarA, false);
            AC.LocalVariables.SetBooleanValue(jumperVarB, true);
            success = true;
        }
        else
        {
            playRemoveSoundCutscene.Interact();
            AC.LocalVariables.SetBooleanValue(jumperVarA, false);
            AC.LocalVariables.SetBooleanValue(jumperVarB, false);
            AddJumperToInventory();
            success = true;
        }

        return success;
    }


    /// <summary>
    /// Local integer 13 moves opposite to global 90, so each add or remove keeps their sum
    /// unchanged.
    /// </summary>
    private void AddJumperToInventory()
    {
        AC.LocalVariables.SetIntegerValue(13, AC.LocalVariables.GetIntegerValue(13) - 1);
        AC.GlobalVariables.SetIntegerValue(90, AC.GlobalVariables.GetIntegerValue(90) + 1);
        addJumperToInventoryCutscene.Interact();
    }
    private void RemoveJumperFromInventory()
    {
        AC.LocalVariables.SetIntegerValue(13, AC.LocalVariables.GetIntegerValue(13) + 1);
        AC.GlobalVariables.SetIntegerValue(90, AC.GlobalVariables.GetIntegerValue(90) - 1);
        removeJumperFromInventoryCutscene.Interact();
    }



    private bool IsCarryingJumper()
    {
        return AC.GlobalVariables.GetIntegerValue(90) > 0; //90 is GlobalVariable jumpersOwned
    }



    /// <summary>
    /// Builds a 9-slot picture of the board and compares it with each pattern. Slots 0 to 5 are 1
    /// when the matching local boolean is on. Slots 6 to 8 read their pair as 0 for neither, 1 for
    /// the first and 2 for the second; the first wins if both are set.
    /// </summary>
    public void ValidateConfiguration()
    {
        var jumperMap = new Dictionary<string, int[]>();
        int[] s75 = {1,1,0,0,0,1,2,1,0};
        jumperMap.Add("75mhz", s75);
        int[] s90 = {1,0,1,0,1,0,2,0,2};
        jumperMap.Add("90mhz", s90);
        int[] s120 = {1,1,0,1,1,0,0,0,1};
        jumperMap.Add("120mhz", s120);
        int[] s160 = {0,1,1,0,0,1,0,1,1};
        jumperMap.Add("160mhz", s160);
        int[] s190 = {1,0,1,0,1,0,1,0,2};
        jumperMap.Add("190mhz", s190);
        int[] s200 = {1,1,0,0,1,1,1,2,0};
        jumperMap.Add("200mhz", s200);

        // Example: booleans 0, 1 and 5 on, plus 8 and 9 on, give {1,1,0,0,0,1,2,1,0}. That equals
        // the "75mhz" row, so global 92 gets that row's position in the foreach order.
        int[] actualJumpers = new int[9];
        
        for (var x = 0; x <= 5; x++)
        {
            if(AC.LocalVariables.GetBooleanValue(x))
            {
                actualJumpers[x] = 1;
            }
            else
            {
                actualJumpers[x] = 0;
            }

            actualJumpers[6] = 0;
            if(AC.LocalVariables.GetBooleanValue(7))
            {
                actualJumpers[6] = 1;
            }
            else if(AC.LocalVariables.GetBooleanValue(8))
            {
                actualJumpers[6] = 2;
            }

            actualJumpers[7] = 0;
            if(AC.LocalVariables.GetBooleanValue(9))
            {
                actualJumpers[7] = 1;
            }
            else if(AC.LocalVariables.GetBooleanValue(10))
            {
                actualJumpers[7] = 2;
            }

            actualJumpers[8] = 0;
            if(AC.LocalVariables.GetBooleanValue(11))
            {
                actualJumpers[8] = 1;
            }
            else if(AC.LocalVariables.GetBooleanValue(12))
            {
                actualJumpers[8] = 2;
            }

            // The six rows all differ, so at most one matches; with no match, global 92 is set to
            // -1.
            var upgradeType = -1;
            var counter = 0;
            foreach(KeyValuePair<string, int[]> droneType in jumperMap)
            {
                var allRight = true;
                for(var y=0;y<droneType.Value.Length;y++)
                {
                    if(droneType.Value[y] != actualJumpers[y])
                    {
                        allRight = false;
                    }
                }
                if(allRight)
                {
                    upgradeType = counter;
                    Debug.Log(droneType.Key);
                }
                counter++;
            }

            GlobalVariables.SetIntegerValue(92, upgradeType);

        }
    }
}
