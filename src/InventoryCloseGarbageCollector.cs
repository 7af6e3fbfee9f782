using UnityEngine;

public class InventoryCloseGarbageCollector : MonoBehaviour
{
	/// <summary>
	/// One-shot: removes CloseInventory and this object on its first frame.
	/// </summary>
	private void Start()
	{
		DeleteAllCloseCutscenes();
		
	}
	
	private void DeleteAllCloseCutscenes()
	{
		//Find the CloseInventory object and delete it
		Destroy(GameObject.Find("CloseInventory"));
		
		//Destroy ourselves
		Destroy(gameObject);
	}
}
