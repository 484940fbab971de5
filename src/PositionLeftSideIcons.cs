/*
 * On Start, moves this object horizontally so a row of child sprites sits distanceFromLeftSide
 * pixels from the left screen edge. It measures the row's screen width from the leftmost sprite's
 * bounds minimum to the rightmost sprite's bounds maximum, then puts the object's centre half that
 * width beyond the margin, keeping its own y.
 */
using UnityEngine;

public class PositionLeftSideIcons : MonoBehaviour {

	public Camera cam;
	public float distanceFromLeftSide = 10;
	public SpriteRenderer leftestSprite;
	public SpriteRenderer rightestSprite;
	
	Vector3 topRightScreenSpace;
	Vector3 topLeftScreenSpace;
	Vector3 size;
	
	void Start () {
		if(gameObject.transform.childCount > 0){
			if(leftestSprite == null){
				GameObject leftestChild = gameObject.transform.GetChild(0).gameObject;
				leftestSprite = leftestChild.GetComponentInChildren<SpriteRenderer>();
			}
			// Sprite bounds are relative to the sprite's pivot, so adding the transform position
			// gives world corners; the transform's scale and rotation are not included.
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
		
		// With no children, both screen points remain zero, so size is zero and the centre lands
		// on the margin itself.
		size = topRightScreenSpace - topLeftScreenSpace;
		
		// The square root of a square is the absolute z distance, used as the depth so the screen
		// point maps into this object's plane.
		float zDiff = Mathf.Sqrt(Mathf.Pow(cam.transform.position.z - transform.position.z, 2));
		Vector3 v = cam.ScreenToWorldPoint(new Vector3(distanceFromLeftSide + size.x / 2, 0, zDiff));
		v = new Vector3(v.x, gameObject.transform.position.y, v.z);
		gameObject.transform.position = v;
		
	}
	
}
