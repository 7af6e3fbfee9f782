/*
 * Collects up to maxDigits entered digits for a TV channel and reports the entry progress in local
 * variable 8 and the chosen channel in local variable 7.
 */
using UnityEngine;

public class AVRTVController : MonoBehaviour
{
    public int currentDigit = 0;
    public int[] chosenDigits;
    public int maxDigits = 4;

    public void Start(){
        // The array is sized at Start, and SetLazerman3000VChannel reads four entries, so
        // maxDigits must be at least 4.
        chosenDigits = new int[maxDigits];
    }

    public void SetSportsChannel(){
    }

    public void SetNewsChannel(){
    }

    public void SetLazerman3000VChannel(){
        int d1 = chosenDigits[0];
        int d2 = chosenDigits[1];
        int d3 = chosenDigits[2];
        int d4 = chosenDigits[3];
        // Digits 1, 2, 3 and 4 make channel 1234.
        int selectedChannel = d1*1000 + d2*100 + d3*10 + d4;

        AC.LocalVariables.SetIntegerValue(7, selectedChannel);
    }

     /// <summary>
     /// Only the counter and the variables are cleared; earlier digits stay in the array until they
     /// are overwritten.
     /// </summary>
     public void ResetDigits(){
        currentDigit = 0;
        AC.LocalVariables.SetIntegerValue(7, 0);
        AC.LocalVariables.SetIntegerValue(8, 0);
    }

    public void SetDigit(int digit){
        // Digits entered once the array is full are ignored.
        if(currentDigit >= chosenDigits.Length){
            return;
        }
        chosenDigits[currentDigit] = digit;
        currentDigit ++;
        AC.LocalVariables.SetIntegerValue(8, currentDigit);
    }
}
