/*
 * Lays out the purchase buttons in a horizontal row across the screen at Start. For each button it
 * measures the sprite's on-screen width in pixels and computes a slot width that fits five slots
 * between two side margins. It then moves the button's centre to its slot and scales its x so the
 * sprite fills the slot. The margin is InAppPurchaseBackgroundPanel.distanceToSides plus 10 px,
 * which keeps the buttons inside the background panel.
 */
using UnityEngine;

public class IAPPurchaseButtons : MonoBehaviour {
	private float screenWidth;
	private float screenHeight;
	private float btnWidth;
	private float btnHeight;
	private float newBtnWidth;
	private float newBtnHeight;
	public float distanceBetweenBtns=5f;
	private float distanceToSidePanel = InAppPurchaseBackgroundPanel.distanceToSides + 10f;
	public Camera cam;
	public GameObject[] inAppPurchaseBtns;

	void Awake() {
		if (cam == null) {
			cam = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
		}
	}

	void Start() {
		// Read again in Start, so the margin reflects the panel's static value at that moment.
		distanceToSidePanel = InAppPurchaseBackgroundPanel.distanceToSides + 10f;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		for (int i = 0; i < inAppPurchaseBtns.Length; i++) {
			Vector3 btnSize = SizeOfGameObject (inAppPurchaseBtns [i]);
			btnWidth = btnSize.x;
			btnHeight = btnSize.y;
			// Example: a 1000 px screen, a 5 px gap and a 20 px margin give (1000 - 20 - 40) / 5 =
			// 188 px. Button 1 is then centred at 20 + 5 + 188 + 94 = 307 px.
			newBtnWidth = (screenWidth - 4 * distanceBetweenBtns - 2 * distanceToSidePanel)/5;
			newBtnHeight = (screenHeight - 4 * distanceBetweenBtns - 2 * distanceToSidePanel)/5;
			inAppPurchaseBtns [i].transform.position = new Vector3 (cam.ScreenToWorldPoint (new Vector3 (distanceToSidePanel + distanceBetweenBtns * i + newBtnWidth * i + newBtnWidth / 2, 0, 0)).x, inAppPurchaseBtns [i].transform.position.y, inAppPurchaseBtns [i].transform.position.z);
			// Sprite bounds exclude the transform scale, so this sets an absolute scale. For
			// example, a sprite measuring 94 px gets an x scale of 188 / 94 = 2.
			inAppPurchaseBtns [i].transform.localScale = new Vector3 (newBtnWidth / btnWidth, inAppPurchaseBtns [i].transform.localScale.y, inAppPurchaseBtns [i].transform.localScale.z);
		}
	}

	/// <summary>
	/// Returns the size in pixels between the sprite's minimum and maximum corners. Each corner is
	/// the object's position plus the sprite's local bounds, which leaves out scale and rotation.
	/// The sprite comes from the first SpriteRenderer in the object's children.
	/// </summary>
	private Vector3 SizeOfGameObject(GameObject gameObj) {
		Sprite sprite = gameObj.GetComponentInChildren<SpriteRenderer>().sprite;
		Vector3 pos1 = gameObj.transform.position + sprite.bounds.min;
		Vector3 pos2 = gameObj.transform.position + sprite.bounds.max;
		Vector3 screenPos1 = cam.WorldToScreenPoint (pos1);
		Vector3 screenPos2 = cam.WorldToScreenPoint (pos2);
		Vector3 size = screenPos2 - screenPos1;

		return size;

	}

}
