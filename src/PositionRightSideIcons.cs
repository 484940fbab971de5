/*
 * On Start, moves this object horizontally so a row of child sprites ends distanceFromRightSide
 * pixels from the right screen edge. The row width is measured in screen space from the leftmost
 * sprite's bounds minimum to the rightmost sprite's bounds maximum; the object's y is kept.
 */
using UnityEngine;

public class PositionRightSideIcons : MonoBehaviour {

	public Camera cam;
	public float distanceFromRightSide = 10;
	public SpriteRenderer leftestSprite;
	public SpriteRenderer rightestSprite;
	
	Vector3 topRightScreenSpace;
	Vector3 topLeftScreenSpace;
	Vector3 size;

	/// <summary>
	/// Awake runs before Start, so the camera found by the "MainCamera" tag is set before Start
	/// uses it.
	/// </summary>
	void Awake () {
		if(cam == null)
			cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}

	void Start () {
		if(gameObject.transform.childCount > 0){
			if(leftestSprite == null){
				GameObject leftestChild = gameObject.transform.GetChild(0).gameObject;
				leftestSprite = leftestChild.GetComponentInChildren<SpriteRenderer>();
			}
			Vector3 topLeft = leftestSprite.transform.position + leftestSprite.sprite.bounds.min;
			topLeftScreenSpace = cam.WorldToScreenPoint(topLeft);
			if(rightestSprite == null){
				if(gameObject.transform.childCount > 1){
					GameObject rightestChild = gameObject.transform.GetChild(gameObject.transform.childCount - 1).gameObject;
					rightestSprite = rightestChild.GetComponentInChildren<SpriteRenderer>();
				}else{
					rightestSprite = leftestSprite;
				}
			}
			Vector3 topRight = rightestSprite.transform.position + rightestSprite.sprite.bounds.max;
			topRightScreenSpace = cam.WorldToScreenPoint(topRight);
		}
		
		// With no children, both screen points remain zero and size is zero.
		size = topRightScreenSpace - topLeftScreenSpace;

		float zDiff = Mathf.Sqrt(Mathf.Pow(cam.transform.position.z - transform.position.z, 2));
		// Example: on a 1080-pixel-wide screen with margin 10 and a 200-pixel row, the centre goes
		// to screen x 1080 - 10 - 100 = 970.
		Vector3 v = cam.ScreenToWorldPoint(new Vector3(Screen.width - distanceFromRightSide - size.x/2, 0, zDiff));
		v = new Vector3(v.x, gameObject.transform.position.y, v.z);
		gameObject.transform.position = v;

	}

}
