using UnityEngine;
using System.Collections;

/// <summary>
/// Spins a die about all three axes with slowly wandering speeds for a given time, then eases it
/// toward the resting rotation listed for the chosen face.
/// </summary>
public class DiceRotation : MonoBehaviour
{
	public GameObject diceIceCube;
	public float lerpSpeed = 3.0f;
	public int rotateSpeed = 250;
	
	private bool rotating = false;
	private bool lerpingToFinalPos = false;
	private Vector3 finalRotation;
	private ParticleSystem _particleSystem;
	
	/// <summary>
	/// Entry faceNr-1 holds the resting rotation for face faceNr, so faceNr must be between 1 and
	/// 6; every entry is zero by default.
	/// </summary>
	public Vector3[] diceFinalAngles = new Vector3[]{
		new Vector3(0, 0, 0),
		new Vector3(0, 0, 0),
		new Vector3(0, 0, 0),
		new Vector3(0, 0, 0),
		new Vector3(0, 0, 0),
		new Vector3(0, 0, 0)
	};

	void Awake()
    {
		_particleSystem = GetComponentInChildren<ParticleSystem>();
	}

	private float xSpeed = 1.0f;
	private float ySpeed = 0.8f;
	private float zSpeed = 0.8f;
	
	/// <summary>
	/// Target speeds that the current speeds approach each frame; Rotate picks new ones every
	/// second.
	/// </summary>
	private float newXSpeed = 1.2f;
	private float newYSpeed = 0.8f;
	private float newZSpeed = 0.8f;	

	public void StartRotation(float rotationTime, int faceNr)
	{
		StartCoroutine(startRotation(rotationTime, faceNr));
	}

	IEnumerator startRotation(float rotationTime, int faceNr){
		_particleSystem.Play();
		rotating = true;
		// The coroutine is started by name so that StopCoroutine("Rotate") can stop it later.
		StartCoroutine("Rotate");
		
		yield return new WaitForSeconds (rotationTime);
		
		StopCoroutine("Rotate");		
		rotating = false;
		lerpingToFinalPos = true;
		finalRotation = diceFinalAngles[faceNr-1];
		_particleSystem.Stop();
	}

	void Update ()
	{		
		if(rotating)
		{
			xSpeed = Mathf.Lerp(xSpeed, newXSpeed, Time.deltaTime * lerpSpeed);	
			ySpeed = Mathf.Lerp(ySpeed, newYSpeed, Time.deltaTime * lerpSpeed);	
			zSpeed = Mathf.Lerp(zSpeed, newZSpeed, Time.deltaTime * lerpSpeed);	
			
			transform.Rotate( new Vector3(xSpeed, ySpeed, zSpeed) * rotateSpeed * Time.deltaTime);		
		}
		else if(lerpingToFinalPos)
		{
			// A fixed fraction of the remaining angle is covered each frame, about 17% at 60 fps,
			// so the die approaches the face rotation smoothly and this branch keeps running.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(finalRotation), Time.deltaTime * 10f );
		}

	}

	IEnumerator Rotate()
	{
		while(true)
		{
			yield return new WaitForSeconds(1.0f);

			// New targets lie within 0.3 of the current speeds and are drawn again until X and Y
			// fall between 0.8 and 1.6 and Z is at most 1.6.
			do
			{
				newXSpeed = Random.Range(xSpeed - 0.3f, xSpeed + 0.3f);	
				newYSpeed = Random.Range(ySpeed - 0.3f, ySpeed + 0.3f);	
				newZSpeed = Random.Range(zSpeed - 0.3f, zSpeed + 0.3f);	
			
			} 
			while(newXSpeed < 0.8f || newYSpeed < 0.8 || newXSpeed > 1.6f || newYSpeed > 1.6 || newZSpeed > 1.6);
		}
	}

	public void SetFrozenDice(bool frozen){
		diceIceCube.SetActive (frozen);
	}
}
