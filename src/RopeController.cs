/*
 * Builds and drives a 2D rope of physics nodes that follows the player object. Start finds the
 * player and places the anchor. It then spawns NodesNumber node prefabs and chains each node's
 * joints to the previous node's body, pinning the first node to RopeStart and the last to
 * RopeAnchor. Every frame, RopeStart and the anchor are moved relative to the player, and node
 * colours are blended by vertical distance from FadeStart.
 */
using UnityEngine;

public class RopeController : MonoBehaviour {
	
	public GameObject[] nodes;
	public int NodesNumber = 256;
	public GameObject NodePrefab;
	public GameObject RopeContainer;
	public GameObject RopeStart;
	public GameObject ThePlayer;
	
	public float XDistance;
	public float YDistance;
	public float GravityShift;
	
	public Vector2 SubmarineAttachPointOffset;
	
	public Color    ColorA;
	public Color    ColorB;
	public GameObject FadeStart;
	
	public float FadeDistance;
	public float FadeStep;
	
	public GameObject RopeAnchor;
	private Rigidbody2D AnchorRigidBody;
	
	// Use this for initialization
	void Start () {
		// FadeDistance is taken once as the non-negative world Y of FadeStart; FadeStart at y =
		// -12 gives 12.
		FadeDistance = Mathf.Abs(FadeStart.transform.position.y);
		
		ThePlayer = GameObject.Find("The Player (Submarine)");
		// InitAnchor calls MoveAnchor, which reads ThePlayer, so the Find above must run first.
		InitAnchor();
		
		nodes = new GameObject[NodesNumber];

		// Nodes are created in order so node i can link to node i-1, which already exists.
		for (int i = 0; i < NodesNumber; i++) {
			nodes[i] = Instantiate(NodePrefab);
            
			// Every node except the first has its gravityScale lowered by GravityShift.
			if (i != 0) {
				// Changing gravity
				nodes[i].transform.GetComponent<Rigidbody2D>().gravityScale -= GravityShift;
				
				// Attaching the spring joint on the new rigibody
				nodes[i].transform.GetComponent<SpringJoint2D>().connectedBody = nodes[i - 1].transform.GetComponent<Rigidbody2D>();
				nodes[i].transform.GetComponent<DistanceJoint2D>().connectedBody = nodes[i - 1].transform.GetComponent<Rigidbody2D>();
               
				// All three joints on node i target node i-1's body.
				nodes[i].transform.GetComponent<FixedJoint2D>().connectedBody = nodes[i-  1].transform.GetComponent<Rigidbody2D>(); 
			} else {
				// Disabling spjoints 
				nodes[i].transform.GetComponent<SpringJoint2D>().enabled = false;
				
				// The first node's fixed joint sits at zero offset on both sides.
				// Auto-configuration is off so Unity keeps this connected anchor instead of
				// deriving it.
				nodes[i].transform.GetComponent<FixedJoint2D>().anchor = new Vector2(0, 0);
				nodes[i].transform.GetComponent<FixedJoint2D>().connectedAnchor = new Vector2(0, 0);
				nodes[i].transform.GetComponent<FixedJoint2D>().autoConfigureConnectedAnchor = false;
				nodes[i].transform.GetComponent<FixedJoint2D>().connectedBody = RopeStart.GetComponent<Rigidbody2D>();
				nodes[i].transform.GetComponent<FixedJoint2D>().enabled = true;
				
				// Enabling a new DJ
				nodes[i].transform.GetComponent<DistanceJoint2D>().connectedBody = RopeStart.GetComponent<Rigidbody2D>();
				nodes[i].transform.GetComponent<DistanceJoint2D>().enabled = true;
			}
		}
		
		// Managing Last Node
		GameObject lastNode   = nodes[NodesNumber - 1];
		// The last node's fixed joint, which pointed at the previous node, is retargeted to
		// RopeAnchor at the attach offset; with NodesNumber = 1 this replaces the single node's
		// RopeStart link.
		FixedJoint2D submarineHook = lastNode.transform.GetComponent<FixedJoint2D>();
		submarineHook.anchor                    = SubmarineAttachPointOffset;
		submarineHook.connectedBody             = RopeAnchor.transform.GetComponent<Rigidbody2D>();
		submarineHook.enabled                   = true;
	}

	// Update is called once per frame
	void Update () {
		// The rope start is positioned before the colours are computed and before the anchor is
		// moved.
		MoveRopeStart();
		DoGradient();
		MoveAnchor();
	}
	
	// Gradient To Black
    private void DoGradient() {
        for (int i = 0; i < nodes.Length; i++) {
	        // The blend factor is FadeStep divided by the node's vertical distance from FadeStart.
	        // With FadeStep 2, a node 8 units away gets 0.25, a quarter of the way to ColorB.
	        // Within 2 units, or at zero distance where the factor is infinite, Lerp clamps the
	        // colour to ColorB.
	        nodes[i].GetComponent<SpriteRenderer>().color = Color.Lerp(ColorA, ColorB, 1 / (Mathf.Abs(nodes[i].transform.position.y - FadeStart.transform.position.y) / FadeStep));
		}
    }

    // Starting Point is dragt towards the player
	private void MoveRopeStart() {
		Vector3 playerPosition = ThePlayer.transform.position;
		// The offset is XDistance and YDistance from the player, and the Vector3 converts to
		// Vector2 by dropping z.
		Vector2 startPosition  = new Vector3(ThePlayer.transform.position.x + XDistance, playerPosition.y + YDistance);
		// Assigning position moves the body straight away, whereas the anchor uses MovePosition on
		// the physics step.
		RopeStart.transform.GetComponent<Rigidbody2D>().position = startPosition;
	}
	
	// The anchor (moving)
	private void InitAnchor() {
		AnchorRigidBody = RopeAnchor.GetComponent<Rigidbody2D>();
		MoveAnchor();
	}
	
	private void MoveAnchor() {
		AnchorRigidBody.MovePosition(new Vector2(ThePlayer.transform.position.x, ThePlayer.transform.position.y));
	}
}
