using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

//Used for loading after sceneis created and animation works on load scene
public class MainSceneLoader : MonoBehaviour {

	void Start () {
        StartCoroutine(AsynchronousLoad("Sandy_beach_travel_1"));
	}

	IEnumerator AsynchronousLoad (string scene) {
		yield return null;
		AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
		// Loading stops at progress 0.9 until activation is allowed, which here happens as soon as
		// that point is reached.
		ao.allowSceneActivation = false;
		while (!ao.isDone) {
			// [0, 0.9] > [0, 1]
			if (ao.progress == 0.9f)
			{
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}
}
