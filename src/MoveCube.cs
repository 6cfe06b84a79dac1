using UnityEngine;

public class MoveCube : MonoBehaviour {

	float moveSpeed 					= 5f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime makes the speed 5 units per second at full axis input, independent
		// of frame rate.
		transform.position 							+= transform.right		*moveSpeed*Input.GetAxis("Horizontal") *Time.deltaTime;
		transform.position 							+= transform.forward	*moveSpeed*Input.GetAxis("Vertical") *Time.deltaTime;
		
	}
}
