using UnityEngine;
using UnityEngine.UI;

public class SendParticleSystemToObject : MonoBehaviour {

	public GameObject sendingHeartsPrefab;

	GameObject curentSendingHearts;
	
	/// <summary>
	/// Keeps only the latest instance, so a second call before the first arrives leaves the first
	/// undestroyed.
	/// </summary>
	public void sendHeartsToFish(Vector3 startPos, Vector3 endPos, float time, float delayTime){
		curentSendingHearts = Instantiate(sendingHeartsPrefab) as GameObject;
		curentSendingHearts.transform.position = startPos;
		SendObjectAtPositiopn script = curentSendingHearts.GetComponent<SendObjectAtPositiopn>();
		script.StartMovment(startPos, endPos, time, delayTime);
		script.fHasReacheFinalPos = DestroyCurentGameObj;
	}
	
	void DestroyCurentGameObj(){
		Destroy(curentSendingHearts);
	}
}
