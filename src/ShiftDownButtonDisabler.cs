using UnityEngine;
using UnityEngine.UI;

public class ShiftDownButtonDisabler : MonoBehaviour
{
	public GameObject ShiftDownButton;
	
	private void LateUpdate()
	{
		#region Enable/Disable ShiftDown Checks
		
		CheckForEmptyInventoryItem();
		
		#endregion
	}
	
	#region Enable/Disable ShiftDown Checks
	
	/// <summary>
	/// Every child needs an Image with a sprite. Nothing here sets the button active again, and
	/// LateUpdate ignores the return value.
	/// </summary>
	public bool CheckForEmptyInventoryItem()
	{
		bool IsValueCorrect = true;
		
		//Iterate through every child inventory slot of the current object
		foreach(Transform child in transform)
		{
			//Check if the child inventory slot is an empty slot
			if (child.GetComponent<Image>().sprite.name == "EmptySlot")
			{
				//Mark a false value to be returned if a child slot is empty
				IsValueCorrect = false;
				
				//Disable the ShiftDown Button
				ShiftDownButton.SetActive(false);
				
				// One empty slot is enough, so later children are not checked.
				break;
			}
		}
		
		//return the correct corresponding value for the IsValueCorrect field
		return IsValueCorrect;
	}
	
	#endregion
}
