/*
 * Runs a four-rune code entry. Start loads the rune sprites from the Resources folder "runes" into
 * a table keyed by sprite name, then blanks the slots. Each KeyPress reads local variable 0 as the
 * rune number, stores it and shows sprite "rune<n>" in the current slot. After the fourth press
 * the slot index wraps to zero and the entry is compared with local variables 1 to 4, running the
 * matching cutscene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RuneKeyboardDisplay : MonoBehaviour {
	public GameObject[] slots;
	
	public int currentSlot;
	public int[] slotValues = new int[4];
	
	private Sprite[] charsetSprites;
	private Hashtable charset;
	
	public AC.Cutscene WrongCombinationCutscene;
	public AC.Cutscene CorrectCombinationCutscene;
	
	// Use this for initialization
	void Start () {
		charsetSprites = Resources.LoadAll<Sprite>("runes");
		
		charset = new Hashtable();
		
		for (int i = 0; i < charsetSprites.Length;i++) {
			charset.Add(charsetSprites[i].name, charsetSprites[i]);
		}
		
		ResetKeys();
		
	}
	
	public void KeyPress() {
		// Get the value of the variable
		int spriteValue = AC.LocalVariables.GetIntegerValue(0);
		
		// A number with no matching sprite gives a null lookup, so the slot shows nothing while
		// the value is still stored.
		Sprite sprite = (Sprite)charset["rune"+spriteValue];
		
		// Store the value
		slotValues[currentSlot] = spriteValue;
		
		// Set the sprite given
		slots[currentSlot++].GetComponent<SpriteRenderer>().sprite = sprite;
		
		// Check if we are to check the code
		if (currentSlot == 4) {
			// Stored values are not cleared here; the next entry overwrites them one slot at a
			// time.
			currentSlot = 0;
			
			CheckCombination();
		}
	}
	
	public void CheckCombination() {
		
		if (
			slotValues[0] == AC.LocalVariables.GetIntegerValue(1)  &&
			slotValues[1] == AC.LocalVariables.GetIntegerValue(2)  &&
			slotValues[2] == AC.LocalVariables.GetIntegerValue(3) &&
			slotValues[3] == AC.LocalVariables.GetIntegerValue(4)
		) {
			// Opening the gate!
			CorrectCombinationCutscene.Interact();
		} else {
			// Succ it again!
			WrongCombinationCutscene.Interact();
		}
	}
	
	public void ResetKeys() {
		for (int i = 0; i < slots.Length; i++) {
			slots[i].transform.GetComponent<SpriteRenderer>().sprite = (Sprite)charset["rune0"];
			
			slotValues[i] = 0;
		}
	}
}
