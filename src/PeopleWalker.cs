using UnityEngine;
using UnityEngine.UI;
using AC;

//This script handles the behaviour of the random spawned characters.
public class PeopleWalker : MonoBehaviour
{	
	//Editor fields
	public RuntimeAnimatorController p0Controller;	
	public RuntimeAnimatorController p1Controller;
	public RuntimeAnimatorController p2Controller;
	public RuntimeAnimatorController p3Controller;
	public GameObject spriteChild;
	public GameObject landingMarker;
	public Cutscene[] conversations;
	public Cutscene[] footstepSoundsCutscenes;

	private int maxControllers = 4;
	private int previousPersonId = -1;
	
	//Functional methods
	
	//Gets a random person, and passes the person to the person individual controller
	private void GetRandomPerson ()
	{
			
		//We get a random person from the array
		int randomNumber = Random.Range(0, maxControllers);
		
		if (randomNumber == previousPersonId)
		{
			randomNumber = (randomNumber + 1) % maxControllers;	
		}
			
		previousPersonId = randomNumber;
		RuntimeAnimatorController randomController = p0Controller;
			
		switch (randomNumber)
		{
			case 0: randomController = p0Controller; break;		
			case 1: randomController = p1Controller; break;
			case 2: randomController = p2Controller; break;
			case 3: randomController = p3Controller; break;
		}
			
		Animator animator = spriteChild.GetComponent<Animator>();
		animator.runtimeAnimatorController = randomController;
        footstepSoundsCutscenes[randomNumber].Interact();
			
		//The number is stored in the 8th local variable
		LocalVariables.SetIntegerValue(7, randomNumber);
		
		if (Random.Range(0, 2) == 0)
		{
			//Boolean value if the person is coming from the right or left
			LocalVariables.SetBooleanValue(6, true);
		}
		else
		{
			LocalVariables.SetBooleanValue(6, false);
		}
	}
	
	private void PlaceMarker()
	{
		float xPosition = 5.0f;
        if (LocalVariables.GetBooleanValue(6))
        {
            xPosition *= -1;
        }
		landingMarker.transform.localPosition = new Vector3(
			transform.localPosition.x + xPosition, 
			transform.localPosition.y - 5,
			transform.localPosition.z);
	}

	private void StartConversation()
	{
		int personId = LocalVariables.GetIntegerValue(7);
        conversations[personId].Interact();
    }
}
