/*
 * Places an object a set distance inside the camera's view edges, once at Start and again every
 * frame while the menu is hidden.
 */
using UnityEngine;

public class MoveFromBorder : MonoBehaviour {


    private GameController gameController;
    public float moveFromX;
    public float moveFromY;
	// Use this for initialization
	void Start () {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	    MoveObject();
	}
	
	// Update is called once per frame
	void Update () {
	    if (gameController.menuVisible == false) {
            MoveObject();
        }
	}

    private void MoveObject() {
        // The planes come in the order left, right, bottom, top, so index 0 and index 2 give the x
        // and y edges. A positive offset measures from +distance and a negative one from
        // -distance; zero leaves that axis alone. For example, a distance of 5 with moveFromX 1
        // gives x 4, and with moveFromX -1 gives x -4.
        Plane[] cameraPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
        float x = transform.position.x;
        float y = transform.position.y;
        if (moveFromX > 0f) {
            x = cameraPlanes[0].distance - moveFromX;
        }
        if (moveFromX < 0f) {
            x = -cameraPlanes[0].distance - moveFromX;
        }

        if (moveFromY > 0f) {
            y = cameraPlanes[2].distance - moveFromY;
        }
        if (moveFromY < 0f) {
            y = -cameraPlanes[2].distance - moveFromY;
        }
        transform.position = new Vector3(x, y, transform.position.z);
    }
}
