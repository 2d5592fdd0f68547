/*
 * While isMoving, moves the object up and down between y 0 and -1.5 at one unit per second.
 */
using UnityEngine;

public class Net : MonoBehaviour {
	public bool isMoving;
	bool goingUp;

	// Update is called once per frame
	void Update () {
		if (isMoving) {
			MoveGoals ();	
		}
	}
	
	void MoveGoals() {
		
		Vector3 pos = transform.position;
		
		// The direction flips only after a bound has been crossed, so the object can pass it
		// slightly.
		if (pos.y > 0.0f) { goingUp = false; }
		
		if (transform.position.y < -1.5f) { goingUp = true; }
		
		if (goingUp) {
			transform.Translate (Vector2.up*Time.deltaTime);
		} else {
			transform.Translate ((-Vector2.up)*Time.deltaTime);
		}
		
	}
}
