/*
 * Places the object horizontally near the left or right screen edge, once, in Awake. It takes the
 * camera tagged MainCamera if none is set, converts a top corner and the screen centre to world
 * space, and sets only x. The y and z coordinates are kept. The object moves only if the new x
 * stays at least minDistanceFromCenter away from the centre's x.
 */
using UnityEngine;

public class AnchorGameObject : MonoBehaviour {
    public enum AnchorPosition
    {
        left, right, top, bottom
    }

    Camera cam;
    public AnchorPosition anchorPosition;
    public float prefferedDistanceFromEdge;
    public float minDistanceFromCenter;

    public bool moveAgainstAnchorPosition;

    void Awake()
    {
        if (cam == null)
        {
            // The camera is only looked up when cam is empty, so a camera assigned earlier is
            // kept.
            cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

        }

        switch (anchorPosition)
        {
            case AnchorPosition.left:


                // The top-left screen corner gives the world x of the left edge. The y value does
                // not matter, since only x is read.
                Vector3 screenPosLeft = new Vector3(0f, Screen.height, 0);
                Vector3 worldPosLeft = cam.ScreenToWorldPoint(screenPosLeft);



                Vector3 screenPosCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                Vector3 worldPosCenter = cam.ScreenToWorldPoint(screenPosCenter);


                // For example, with the edge at x -5, the centre at 0 and a preferred distance of
                // 1, the target is -4. If minDistanceFromCenter is 3, the limit is -3, so -4
                // passes and the object moves. If it is 5, the limit is -5, so the object stays
                // where it is.
                bool ok = true;
                //Check to see if we are closer that we allow to the center object, if we are, just do nothing 
                if (worldPosLeft.x + prefferedDistanceFromEdge > worldPosCenter.x - minDistanceFromCenter)
                {
                    ok = false;
                }

                if (ok)
                    transform.position = new Vector3(worldPosLeft.x + prefferedDistanceFromEdge, transform.position.y, transform.position.z);

                break;


            case AnchorPosition.right:

                Vector3 screenPosRight = new Vector3(Screen.width, Screen.height, 0);
                Vector3 worldPosRight = cam.ScreenToWorldPoint(screenPosRight);

                screenPosCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                worldPosCenter = cam.ScreenToWorldPoint(screenPosCenter);


                ok = true;
                //Check to see if we are closer that we allow to the center object, if we are, just do nothing 
                if (worldPosRight.x - prefferedDistanceFromEdge < worldPosCenter.x + minDistanceFromCenter)
                {
                    ok = false;
                }

                if (ok)
                    transform.position = new Vector3(worldPosRight.x - prefferedDistanceFromEdge, transform.position.y, transform.position.z);
                break;
        }
    }
}
