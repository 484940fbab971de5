/*
 * In Awake, copies the inspector-assigned colliders and ground plane into static fields so they
 * can be reached without an instance; the fields stay unset until this Awake runs.
 */
using UnityEngine;

public class Utils : Singleton<Utils> {

	public static Collider CubeColliderFront;
	public static Collider CubeColliderBack;
	public static GameObject GroundColiderPlane;

	public Collider mCubeColliderFront;
	public Collider mCubeColliderBack;
	public GameObject mGroundColiderPlane;

	public override void Awake ()
	{
		base.Awake ();
		
		CubeColliderFront = mCubeColliderFront;
		CubeColliderBack = mCubeColliderBack;
		GroundColiderPlane = mGroundColiderPlane;
	}
}
