/*
 * Each frame, spins the object by rotationVector times speed, in degrees per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	public float speed = 4.0f;
	public Vector3 rotationVector = Vector3.one;
	
	void Update () {
		transform.Rotate( rotationVector * speed * Time.deltaTime);
	}

}
