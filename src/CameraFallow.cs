using UnityEngine;

/// <summary>
/// The treasure hunt camera: while a roll is in progress it eases sideways after the fish, keeping the
/// distance to it that it had at the start. Between rolls it leaves the camera where the player drags
/// it, and after the shark's bite it stays put.
/// </summary>
public class CameraFallow : Singleton<CameraFallow>
{
	/// <summary>
	/// About the time the camera takes to catch up with the fish.
	/// </summary>
	public float smoothTime = 0.5f;

	// Closer than this the camera counts as centered on the fish.
	private const float CenteredDistance = 0.1f;

	private bool followPlayer = true;
	private float offsetX;
	private Vector3 velocity = Vector3.zero;

	void Start () {
		offsetX = transform.position.x - Singleton<BonusSceneController>.Instance.fishController.transform.position.x;
	}

	void LateUpdate () {
		if (followPlayer && Singleton<BonusSceneController>.Instance.rollInProgress) {
			Vector3 targetPosition = new Vector3 (TargetX (), transform.position.y, transform.position.z);
			transform.position = Vector3.SmoothDamp (transform.position, targetPosition, ref velocity, smoothTime);
		}
	}

	private float TargetX () {
		return Singleton<BonusSceneController>.Instance.fishController.transform.position.x + offsetX;
	}

	public bool IsCameraCenteredOnTheFish () {
		return Mathf.Abs (transform.position.x - TargetX ()) < CenteredDistance;
	}

	public void StopFollowingPlayer () {
		followPlayer = false;
	}
}
