/*
 * Three components that, at Start, move their own object so that its x sits at a reference
 * sprite's half width plus an offset from the screen's left edge. Each one measures the sprite's
 * pixel width on screen, adds the offset, and converts that screen x back to world space while
 * keeping its own y and z. PositionLeftSideCredit uses the half width as measured. The other two
 * multiply it by the reference object's x scale, because the measurement leaves scale out.
 */
using UnityEngine;

public class PositionLeftSideCredit : MonoBehaviour {
	public float distanceFromLeftSide=0;
	public Camera cam;

	private Vector3 topRightScreenSpace;
	private Vector3 topLeftScreenSpace;
	private Vector3 size;
	public GameObject refObj;

	// Use this for initialization
	void Start () {

		// The camera must be assigned in the Inspector, since none of these components looks one
		// up. The sprite comes from the first SpriteRenderer in refObj's children.
		Sprite sprite = refObj.GetComponentInChildren<SpriteRenderer>().sprite;
		Vector3 pos1 = refObj.transform.position + sprite.bounds.min;
		topLeftScreenSpace = cam.WorldToScreenPoint (pos1);
		Vector3 pos2 = refObj.transform.position + sprite.bounds.max;
		topRightScreenSpace = cam.WorldToScreenPoint (pos2);

		size = topRightScreenSpace - topLeftScreenSpace;
		// Example: an offset of 10 px and a 200 px sprite place the centre at screen x 110.
		float x1 = cam.ScreenToWorldPoint (new Vector3(distanceFromLeftSide + size.x/2, 0f, 0f)).x;
		gameObject.transform.position = new Vector3 (x1, gameObject.transform.position.y, gameObject.transform.position.z);
	}
}

public class PositionLeftSideInfoPanel : MonoBehaviour {
	public float distanceFromLeftSide;
	public Camera cam;

	private Vector3 topRightScreenSpace;
	private Vector3 topLeftScreenSpace;
	private Vector3 size;
	public GameObject refObj;

	// Use this for initialization
	void Start () {

		Sprite sprite = refObj.GetComponentInChildren<SpriteRenderer>().sprite;
		Vector3 pos1 = refObj.transform.position + sprite.bounds.min;
		topLeftScreenSpace = cam.WorldToScreenPoint (pos1);
		Vector3 pos2 = refObj.transform.position + sprite.bounds.max;
		topRightScreenSpace = cam.WorldToScreenPoint (pos2);

		size = topRightScreenSpace - topLeftScreenSpace;
		// Evaluates as (size.x / 2) * scale. Example: a 200 px sprite at x scale 1.5 with a 10 px
		// offset gives screen x 160.
		float x1 = cam.ScreenToWorldPoint (new Vector3(distanceFromLeftSide + size.x/2 * refObj.transform.localScale.x, 0f, 0f)).x;
		gameObject.transform.position = new Vector3 (x1, gameObject.transform.position.y, gameObject.transform.position.z);
	}
}

/// <summary>
/// Performs the same calculation as PositionLeftSideInfoPanel, as its own component.
/// </summary>
public class PositionLeftSideOneObj : MonoBehaviour {
	public float distanceFromLeftSide;
	public Camera cam;

	private Vector3 topRightScreenSpace;
	private Vector3 topLeftScreenSpace;
	private Vector3 size;
	public GameObject refObj;

	// Use this for initialization
	void Start () {

		Sprite sprite = refObj.GetComponentInChildren<SpriteRenderer>().sprite;
		Vector3 pos1 = refObj.transform.position + sprite.bounds.min;
		topLeftScreenSpace = cam.WorldToScreenPoint (pos1);
		Vector3 pos2 = refObj.transform.position + sprite.bounds.max;
		topRightScreenSpace = cam.WorldToScreenPoint (pos2);

		size = topRightScreenSpace - topLeftScreenSpace;
		// Because of the multiplication, changing refObj's x scale moves this object farther from
		// the left edge.
		float x1 = cam.ScreenToWorldPoint (new Vector3(distanceFromLeftSide + size.x/2 * refObj.transform.localScale.x, 0f, 0f)).x;
		gameObject.transform.position = new Vector3 (x1, gameObject.transform.position.y, gameObject.transform.position.z);
	}
}
