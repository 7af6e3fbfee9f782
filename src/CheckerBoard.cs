/*
 * Animates a sprite every frame: it spins the sprite, pulses its scale, blends its colour between
 * color1 and color2, and swings its position along the line through targetLeft and targetRight.
 */
using UnityEngine;

public class CheckerBoard : MonoBehaviour
{
    
    public float zoomFactor;
    public GameObject childChecker;
    public GameObject targetLeft;
    public GameObject targetRight;
    public Color color1;
    public Color color2;
    public bool direction;
    public bool snapValue;
    public float speed;
    public float xDistance;
    public float rotateSpeed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0,0,this.rotateSpeed * Time.deltaTime);
        

        // Uniform x/y scale of 0.6 + zoomFactor * |cos(time)|. For example, zoomFactor 0.4 ranges
        // from 0.6 to 1.0 and repeats every π seconds.
        transform.localScale = new Vector3(0.6f + this.zoomFactor * Mathf.Abs(Mathf.Cos(Time.time)),0.6f + this.zoomFactor * Mathf.Abs(Mathf.Cos(Time.time)),1f);
        
        // PingPong goes 0 to 1 and back every 2 seconds, so the colour shifts fully to color2 and
        // returns.
        transform.GetComponent<SpriteRenderer>().color = Color.Lerp(this.color1,this.color2, Mathf.PingPong(Time.time, 1));  // flicker

        this.Swing();
    }

    private void Swing(){
        // Offset from the left target to the right target. The swing scales this offset.
        float xDist = this.targetRight.transform.position.x - this.targetLeft.transform.position.x;
        float yDist = this.targetRight.transform.position.y - this.targetLeft.transform.position.y;
        var newPos = this.transform.position;
        if(this.direction){
            // Cosine from 1 to -1 moves the sprite between targetRight and its mirror image about
            // targetLeft. The sine branch is the same motion shifted by a quarter cycle.
            // realtimeSinceStartup keeps the swing going when Time.timeScale changes.
            newPos.x = targetLeft.transform.position.x + UnityEngine.Mathf.Cos(Time.realtimeSinceStartup * speed) * xDist;
            newPos.y = targetLeft.transform.position.y + UnityEngine.Mathf.Cos(Time.realtimeSinceStartup * speed) * yDist;
        } else {
            newPos.x = targetLeft.transform.position.x + UnityEngine.Mathf.Sin(Time.realtimeSinceStartup * speed) * xDist;
            newPos.y = targetLeft.transform.position.y + UnityEngine.Mathf.Sin(Time.realtimeSinceStartup * speed) * yDist;
        }
        if(snapValue){
            // Only x is snapped to the pixel grid. y keeps its smooth value.
            newPos.x = PixelTools.SnapValue(newPos.x);
        }
        transform.position = newPos;
    }

}
