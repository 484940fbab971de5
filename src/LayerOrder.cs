/*
 * On Start, applies the inspector's order-in-layer to this object's Renderer and records that
 * Renderer's sorting layer id; layerNames maps SortingLayerState values to sorting layer name
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class LayerOrder : MonoBehaviour {

	public static Dictionary<SortingLayerState, string> layerNames = new Dictionary<SortingLayerState, string>(){
		{SortingLayerState.Cube, "Cubes"},
		{SortingLayerState.BackCube, "CubesBack"},
		{SortingLayerState.FrontCube, "CubesFront"},
		{SortingLayerState.WinAnimation, "FruitsAnimations"},
		{SortingLayerState.WinAnimationSpecial, "FruitsAnimationsFrontLayer"},
		{SortingLayerState.Foreground, "Foreground"}
	};

	public int orderInLayer;
	public int sortingLayerId;

	void Start () {
		//change sort layer
		GetComponent<Renderer>().sortingOrder = orderInLayer;
		// Read back rather than applied, so the Renderer keeps whatever sorting layer it already
		// has.
		sortingLayerId = GetComponent<Renderer>().sortingLayerID;
	}

}
