/*
 * Stretches the panel horizontally at Start so that it spans the screen width minus
 * distanceToSides on each side. For example, a 1000 px screen gives 980 px, and a sprite measuring
 * 490 px gets an x scale of 2. The y and z scales are kept.
 */
using UnityEngine;

public class InAppPurchaseBackgroundPanel : MonoBehaviour {
	/// <summary>
	/// Static and shared: IAPPurchaseButtons adds 10 to this value for its own margins, so changing
	/// it moves the buttons too.
	/// </summary>
	public static float distanceToSides=10f;
	private float screenWidth;
	private float screenHeight;
	private float panelWidth;
	private float panelHeight;
	private float newPanelWidth;
	private float newPanelHeight;
	public Camera cam;

	void Awake() {
		if (cam == null) {
			// Used only when no camera was assigned in the Inspector.
			cam = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
		}
	}

	void Start() {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		Vector3 panelSize = SizeOfGameObject (this.gameObject);
		panelWidth = panelSize.x;
		panelHeight = panelSize.y;
		newPanelWidth = screenWidth - 2 * distanceToSides;
		newPanelHeight = screenHeight - 2 * distanceToSides;
		this.gameObject.transform.localScale = new Vector3(newPanelWidth/panelWidth, this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);
	}

	/// <summary>
	/// Measures the sprite in pixels from its local bounds offset by the position, so the current
	/// scale is not included.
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
