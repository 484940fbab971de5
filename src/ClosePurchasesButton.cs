/*
 * Close button for the in-app purchase panel that sits at the right screen edge and also answers
 * the phone back event. Start measures the sprite's on-screen size through the camera and moves
 * the button so its right side is 30 pixels from the screen edge, keeping y and z. A back press
 * hides the panel whenever the button is active and its collider is enabled, with no check that
 * the panel is open.
 */
using UnityEngine;

public class ClosePurchasesButton : GButton
{
	public Camera cam;

	private float screenWidth;

	private float screenHeight;

	private float btnWidth;

	private float btnHeight;

	private float distanceToSides = 30f;

	/// <summary>
	/// Assigns the camera before Start needs it for the screen conversions.
	/// </summary>
	private void Awake()
	{
		if (this.cam == null)
		{
			this.cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		}
	}

	public override void Start()
	{
		base.Start();
		this.screenWidth = (float)Screen.width;
		this.screenHeight = (float)Screen.height;
		Vector3 vector = this.SizeOfGameObject(base.gameObject);
		this.btnWidth = vector.x;
		this.btnHeight = vector.y;
		// Example: a screen 720 pixels wide and a button 100 wide give a centre at 720 - 30 - 50 =
		// 640 pixels before conversion to world x.
		base.gameObject.transform.position = new Vector3(this.cam.ScreenToWorldPoint(new Vector3(this.screenWidth - this.distanceToSides - this.btnWidth / 2f, 0f, 0f)).x, base.gameObject.transform.position.y, base.gameObject.transform.position.z);
	}

	private void OnEnable()
	{
		EventManager.StartListening(EventsInGame.PhoneBackButtonPressed, new UnityEngine.Events.UnityAction(this.PhoneBackButtonPressed));
	}

	private void OnDisable()
	{
		EventManager.StopListening(EventsInGame.PhoneBackButtonPressed, new UnityEngine.Events.UnityAction(this.PhoneBackButtonPressed));
	}

	private void PhoneBackButtonPressed()
	{
		if (base.gameObject.activeInHierarchy && this.IsActive() && base.gameObject.GetComponent<BoxCollider2D>().enabled)
		{
			Singleton<InAppPurchasePanel>.Instance.InAppPurchasePanelHide();
		}
	}

	public override void OnEventReleased(bool pointerInsideButtonArea)
	{
		base.OnEventReleased(pointerInsideButtonArea);
		if (pointerInsideButtonArea)
		{
			Singleton<InAppPurchasePanel>.Instance.InAppPurchasePanelHide();
		}
	}

	/// <summary>
	/// Measures the child sprite's bounds in pixels by projecting both corners through the camera.
	/// </summary>
	private Vector3 SizeOfGameObject(GameObject gameObj)
	{
		Sprite sprite = gameObj.GetComponentInChildren<SpriteRenderer>().sprite;
		Vector3 position = gameObj.transform.position + sprite.bounds.min;
		Vector3 position2 = gameObj.transform.position + sprite.bounds.max;
		Vector3 a = this.cam.WorldToScreenPoint(position);
		Vector3 b = this.cam.WorldToScreenPoint(position2);
		return b - a;
	}
}
