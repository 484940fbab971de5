/*
 * Pans this object along world X while the left mouse button is held, moving it each frame by the
 * viewport-scaled offset from the press point times dragSpeed.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour {

	private Vector3 dragOrigin;
	private Camera cam;

	public float dragSpeed = 2f;

	void Awake(){
		cam = GameObject.FindGameObjectWithTag ("PerspectiveCamera").GetComponent<Camera>();
	}

	void Update(){
		if (Input.GetMouseButtonDown (0)) {
			dragOrigin = Input.mousePosition;
			return;
		}

		if (!Input.GetMouseButton (0))
			return;
		// The offset is taken from the press point, not from the last frame, so the pan gets
		// faster the farther the mouse is dragged.
		Vector3 pos = cam.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
		float pos_x = pos.x * dragSpeed;
		Vector3 move = new Vector3(pos_x, 0, 0);
		transform.Translate (move, Space.World);
	}
}
