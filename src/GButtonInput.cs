using UnityEngine;

/// <summary>
/// Turns the first touch, or the mouse where there is no touch, into GButton events: pressed on the
/// button whose enabled BoxCollider2D (else BoxCollider) is under the pointer, moved while held, and released with whether
/// the pointer is still over that button.
/// </summary>
public class GButtonInput : MonoBehaviour
{
	private GButton pressedButton;
	private Vector2 lastPosition;

	void Update()
	{
		Vector2 position;
		bool down, held, up;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			position = touch.position;
			down = touch.phase == TouchPhase.Began;
			up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
			held = !down && !up;
		}
		else
		{
			position = Input.mousePosition;
			down = Input.GetMouseButtonDown(0);
			up = Input.GetMouseButtonUp(0);
			held = Input.GetMouseButton(0);
		}

		if (down)
		{
			pressedButton = ButtonAt(position);
			if (pressedButton != null)
			{
				pressedButton.OnEventPressed();
			}
		}
		else if (held && pressedButton != null && position != lastPosition)
		{
			pressedButton.OnEventMoved(position - lastPosition);
		}

		if (up && pressedButton != null)
		{
			GButton released = pressedButton;
			pressedButton = null;
			released.OnEventReleased(ButtonAt(position) == released);
		}
		lastPosition = position;
	}

	private GButton ButtonAt(Vector2 screenPosition)
	{
		Camera cam = Camera.main;
		if (cam == null)
		{
			return null;
		}
		Vector3 point = cam.ScreenToWorldPoint(screenPosition);
		foreach (Collider2D hit in Physics2D.OverlapPointAll(point))
		{
			GButton button = hit.GetComponent<GButton>();
			if (button != null && hit is BoxCollider2D)
			{
				return button;
			}
		}
		// The bonus board's steps take their touches on the 3D box that they switch on and off.
		foreach (BoxCollider box in FindObjectsOfType<BoxCollider>())
		{
			Bounds bounds = box.bounds;
			GButton button = box.GetComponent<GButton>();
			if (button != null && box.enabled && point.x >= bounds.min.x && point.x <= bounds.max.x && point.y >= bounds.min.y && point.y <= bounds.max.y)
			{
				return button;
			}
		}
		return null;
	}
}
