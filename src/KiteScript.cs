/*
 * Shows mKiteWind when startWind is true and mKite otherwise, never both.
 */
using UnityEngine;

public class KiteScript : MonoBehaviour {

    public GameObject mKite;
    public GameObject mKiteWind;

    public void StartWindy(bool startWind){
        mKite.SetActive(!startWind);
        mKiteWind.SetActive(startWind);
    }

}
