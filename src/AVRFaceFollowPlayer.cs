/*
 * Each frame moves this object so its x follows the player's x, held between leftMargin and
 * rightMargin and then shifted left by leftPadding; e.g. a player at x 12 with margins 0 to 10 and
 * padding 2 gives x 8.
 */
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
      Vector3 position = transform.position;
      
      if(playerX < leftMargin) {
        playerX = leftMargin;
      }
      else if(playerX > rightMargin) {
        playerX = rightMargin;
      }

      position.x = playerX - leftPadding;
      transform.position = position;
   }
}
