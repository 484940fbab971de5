using System;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : UnityEngine.MonoBehaviour
    {
	
        // The target we are following
        [UnityEngine.SerializeField]
        private UnityEngine.Transform target;
        [UnityEngine.SerializeField]
        private float rotationDamping;
        [UnityEngine.SerializeField]
        private float heightDamping;

        [UnityEngine.SerializeField]
        private float distance = 10f;
        [UnityEngine.SerializeField]
        private float height  = 5f;


        private void Start() { }

        // Update is called once per frame
        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;
            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            // Height is the only part of the position that is damped separately.
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = UnityEngine.Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * UnityEngine.Time.deltaTime);

            // Damp the height
            currentHeight = UnityEngine.Mathf.Lerp(currentHeight, wantedHeight, heightDamping * UnityEngine.Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = UnityEngine.Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Placed distance units behind along the damped yaw, not the target's own yaw; at yaw
            // 0 and distance 10 the camera sits at target z minus 10.
            transform.position -= currentRotation*UnityEngine.Vector3.forward*distance;

            // Set the height of the camera
            transform.position = new UnityEngine.Vector3(transform.position.x,currentHeight,transform.position.z);
            // Always look at the target
            transform.LookAt(target);
        }
    }
}
