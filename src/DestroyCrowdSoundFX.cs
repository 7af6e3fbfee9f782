/*
 * On start, stops and at once destroys a scene object named Crowd_AngrySFX if one exists, cutting
 * its sound off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroyCrowdSoundFX : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject angryCrowd =GameObject.Find("Crowd_AngrySFX");
		if (angryCrowd != null){
			angryCrowd.transform.GetComponent<AudioSource>().Stop();
			DestroyImmediate(angryCrowd);
		}		
	}
	
}
