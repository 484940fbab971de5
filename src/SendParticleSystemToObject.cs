using UnityEngine;
using UnityEngine.UI;

public class SendParticleSystemToObject : MonoBehaviour {

	public GameObject sendingHeartsPrefab;

	GameObject curentSendingHearts;
	
	/// <summary>
	/// Each instance is destroyed when it arrives, even if a later call has replaced the latest one.
	/// </summary>
	public void sendHeartsToFish(Vector3 startPos, Vector3 endPos, float time, float delayTime){
		curentSendingHearts = Instantiate(sendingHeartsPrefab) as GameObject;
		curentSendingHearts.transform.position = startPos;
		SendObjectAtPositiopn script = curentSendingHearts.GetComponent<SendObjectAtPositiopn>();
		script.StartMovment(startPos, endPos, time, delayTime);
		script.fHasReacheFinalPos = () => Destroy(script.gameObject);
	}
	
	void DestroyCurentGameObj(){
		Destroy(curentSendingHearts);
	}
}
