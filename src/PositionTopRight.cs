/*
 * On Start, sets this object's x so that refObj's first child sprite, measured in screen space,
 * ends distanceFromRightSide pixels from the right edge; y and z are kept.
 */
using UnityEngine;

public class PositionTopRight : MonoBehaviour {

	public Camera cam;
	public float distanceFromRightSide = 10;
	public GameObject refObj;

	Vector3 topRightScreenSpace;
	Vector3 topLeftScreenSpace;
	Vector3 size;

	void Awake () {
		if(cam == null)
			cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}

	void Start () {
		Sprite sp = refObj.GetComponentInChildren<SpriteRenderer>().sprite;
		
		Vector3 topLeft = refObj.transform.position + sp.bounds.min;
		topLeftScreenSpace = cam.WorldToScreenPoint(topLeft);

		Vector3 topRight = refObj.transform.position + sp.bounds.max;
		topRightScreenSpace = cam.WorldToScreenPoint(topRight);
		
		size = topRightScreenSpace - topLeftScreenSpace;

		// Converted at zero depth, unlike the side-icon scripts; with an orthographic camera the
		// resulting x does not depend on depth.
		float sth = cam.ScreenToWorldPoint(new Vector3(Screen.width - distanceFromRightSide - size.x/2, 0, 0)).x;
		gameObject.transform.position = new Vector3(sth, gameObject.transform.position.y , gameObject.transform.position.z);

	}

}
