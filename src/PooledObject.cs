using UnityEngine;

public class PooledObject : MonoBehaviour {
	
	public PoolableObjectsType poolableObjectType;
	/// <summary>
	/// Number of instances created up front in ObjectPool.Awake.
	/// </summary>
	public int bufferAmount = 3; //how many objects of this type should we instantiate at first
}
