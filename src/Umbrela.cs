/*
 * Switches between a still umbrella object and a windy one, keeping exactly one of them active.
 */
using UnityEngine;
using TMPro;
using GamesClasses;

public class Umbrela : MonoBehaviour
{
	public GameObject umbrela;
	
	public GameObject umbrelaWind;
	
	public void StartWindyUmbrela(bool startWind)
	{
		umbrela.SetActive(!startWind);
		umbrelaWind.SetActive(startWind);
	}
}
