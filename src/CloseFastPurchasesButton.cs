/*
 * Close button for the fast purchase panel that sits at the right screen edge and also answers the
 * phone back event. Start measures the sprite's on-screen size through the camera and moves the
 * button so its right side is 30 pixels from the screen edge, keeping its y and z. A release
 * inside the button hides the panel. A back press hides it only while the button is active, its
 * collider is enabled and the panel reports itself open.
 */
using UnityEngine;

public class CloseFastPurchasesButton : GButton
{
	public Camera cam;

	private float screenWidth;

	private float screenHeight;

	private float btnWidth;

	private float btnHeight;

	private float distanceToSides = 30f;

	/// <summary>
	/// Falls back to the camera tagged MainCamera when none was assigned; Awake runs before Start,
	/// which needs the camera for its conversions.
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
		// Example: on a 1080 pixel wide screen with a 120 pixel wide button, the target centre is
		// 1080 - 30 - 60 = 990 pixels, which is then converted to a world x.
		Vector3 vector = this.SizeOfGameObject(base.gameObject);
		this.btnWidth = vector.x;
		this.btnHeight = vector.y;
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
		if (base.gameObject.activeInHierarchy && this.IsActive() && base.gameObject.GetComponent<BoxCollider2D>().enabled && FastInAppPurchasePanel.IsOppened)
		{
			Singleton<FastInAppPurchasePanel>.Instance.InAppPurchasePanelHide();
		}
	}

	public override void OnEventReleased(bool pointerInsideButtonArea)
	{
		base.OnEventReleased(pointerInsideButtonArea);
		if (pointerInsideButtonArea)
		{
			Singleton<FastInAppPurchasePanel>.Instance.InAppPurchasePanelHide();
		}
	}

	/// <summary>
	/// Projects the min and max world corners of the first child sprite's bounds to the screen and
	/// subtracts them, so x is the width and y the height in pixels.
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
