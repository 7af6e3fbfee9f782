using UnityEngine;

public class AVRFaceFollowPlayer: MonoBehaviour {

   public float leftMargin;
   public float rightMargin;
   public float leftPadding;
   
   void Start() {

   }

   // Update is called once per frame
   void Update() {

      float playerX = AC.KickStarter.player.transform.position.x;
      Vector3 v = transform.position;
      
      if(playerX < leftMargin) {
        playerX = leftMargin;
      }
      else if(playerX > rightMargin) {
        playerX = rightMargin;
      }

      v.x = playerX - leftPadding;
      transform.position = v;
   }
}
