using UnityEngine;
using System.Collections.Generic;

// Pools game objects to avoid instantiation and destruction
// as often as possible.
public class ObjectPool : Singleton<ObjectPool> {

	public PooledObject[] objectPrefabs;

	/// <summary>
	/// One list of inactive instances per pool type; keys come only from objectPrefabs, so each
	/// type must appear there once or Add throws.
	/// </summary>
	private Dictionary<PoolableObjectsType, List<PooledObject>> pooledObjects = new Dictionary<PoolableObjectsType, List<PooledObject>>();
	
	protected GameObject containerPooledObjects = null; //where we want to hold all the pooled objects
	[HideInInspector]
	public GameObject containerInUseObjects = null;

	public override void Awake() {
		base.Awake();

		//we need 2 containers for managing pooled and in use objects
		containerPooledObjects = new GameObject("ObjectPool");
		// Objects created on demand are parented here, separate from the idle ones under
		// ObjectPool.
		containerInUseObjects = new GameObject("InUseObjects");

		containerPooledObjects.transform.parent = this.gameObject.transform;
		containerInUseObjects.transform.parent = this.gameObject.transform;

		// for every object type we create a list that will hold the pooled object
		foreach (PooledObject obj in objectPrefabs) {

			// add a new entry to the dictionary with the prefab type as key
			pooledObjects.Add(obj.poolableObjectType, new List<PooledObject>());
			
			int bufferAmount = obj.bufferAmount;
			
			for (int i = 0; i < bufferAmount; i++) {
				GameObject newObj = GameObject.Instantiate(obj.gameObject) as GameObject;
				// Keeps the prefab name so pooled copies do not get the "(Clone)" suffix.
				newObj.name = obj.name;
				PoolObject(newObj);
			}
		}
	}

	/// <summary>
	/// Returns an active instance; with onlyPooled true and an empty pool, null is returned instead
	/// of a new instance.
	/// </summary>
	public GameObject GetObjectForType(PoolableObjectsType objectType, bool onlyPooled=false) {
		GameObject obj = null;
		List<PooledObject> pooledObjList = null;

		//we choose the desired pooled objects list with the provided key data type
		pooledObjects.TryGetValue(objectType, out pooledObjList);

		//we remove the first from the pooling and we activate it again
		if (pooledObjList.Count > 0) {
			obj = pooledObjList[0].gameObject;
			pooledObjList.RemoveAt(0);
			obj.SetActive(true);
		}
		else if (!onlyPooled) { // we don't have object in the pool so we must instantiate a new one
			foreach (PooledObject pooledObj in objectPrefabs) {
				if (pooledObj.poolableObjectType == objectType) {
					obj = (GameObject)GameObject.Instantiate(pooledObj.gameObject);
					obj.transform.parent = containerInUseObjects.transform;
					obj.SetActive(true);
					break;
				}
			}
		}
		
		//return the activated object
		return obj;
	}


	/// <summary>
	/// Always instantiates, ignoring what is in the pool; returns null if no prefab has this type.
	/// </summary>
	public GameObject GetNewObjectForType(PoolableObjectsType objectType) {
		GameObject obj = null;
		List<PooledObject> pooledObjList = null;
		
		//we choose the desired pooled objects list with the provided key data type
		pooledObjects.TryGetValue(objectType, out pooledObjList);
		

		// we don't have object in the pool so we must instantiate a new one
		foreach (PooledObject pooledObj in objectPrefabs) {
			if (pooledObj.poolableObjectType == objectType) {
				obj = (GameObject)GameObject.Instantiate(pooledObj.gameObject);
				obj.transform.parent = containerInUseObjects.transform;
				obj.SetActive(true);
				break;
			}
		}
		
		//return the activated object
		return obj;
	}

	/// <summary>
	/// The object must carry a PooledObject whose type was registered in Awake, otherwise the
	/// lookup leaves the list null.
	/// </summary>
	public void PoolObject(GameObject obj) {
		//we deactivate it, and we add it back into the pooling queue
		obj.gameObject.SetActive(false);
		obj.transform.parent = containerPooledObjects.transform;
		PooledObject ptype = obj.GetComponent<PooledObject>();
		List<PooledObject> pooledObjList = null;

		//we choose the desired pooled objects list with the provided key data type
		pooledObjects.TryGetValue(ptype.poolableObjectType, out pooledObjList);
		
		//we add the desactivated object back to the list
		pooledObjList.Add(ptype);
	}
}
