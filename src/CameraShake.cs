/*
 * Shakes the main camera by setting its local position to a random point around a stored rest
 * position, with an amplitude that shrinks linearly toward zero while the shake timer runs down,
 * then puts the camera back at rest.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public float shakeIntesity = 0.02f;
	public float shakeDuration = 0.6f;
	public float decreaseFactor = 1.0f;

	public Transform camTransform;
	public float shake;
	private float shakeAmount;
	private float shakeDamping;
	private bool activateShakingCondition;
	
	
	private Vector3 originalPos;


	void Start() 
	{
		activateShakingCondition = false;
		camTransform = Camera.main.transform;
		originalPos = camTransform.localPosition;

	}

	
	private void ActivateShaking()
	{
		camTransform = Camera.main.transform;
		// The rest position is captured again on each activation, so the shake settles wherever
		// the camera is at that moment.
		originalPos = camTransform.localPosition;
		activateShakingCondition = true;
		shakeAmount = shakeIntesity;
		shake = shakeDuration;
		// Amplitude lost per second: with 0.02 over 0.6 s it falls by about 0.033 per second,
		// reaching zero as the timer ends when decreaseFactor is 1.
		shakeDamping = shakeAmount/shakeDuration;
	}

	private void DeactivateShaking()
	{
		shakeAmount = 0f;
		shake = 0f;
		activateShakingCondition = false;
	}

	void Update()
	{
		if(activateShakingCondition)
		{
			if(shake > 0f)
			{
				shakeAmount -= shakeDamping * Time.deltaTime;
				camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
				shake -= Time.deltaTime * decreaseFactor;
			}
			else
			{
				shake = 0f;
				camTransform.localPosition = originalPos;
				activateShakingCondition = false;
			}
			
			
		}
	}
}
