using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Follows the target from behind. Only yaw and height are damped, and the x-z position is
    /// rebuilt from them every frame.
    /// </summary>
    public class MainMenuCarCamera : MonoBehaviour
    {
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;
        [SerializeField]
        private float distance = 10.0f;
        [SerializeField]
        private float height = 5.0f;


        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;


            // Each frame closes rotationDamping*deltaTime of the gap, e.g. 3 at 60 fps is 0.05. A
            // damping of 0 leaves yaw or height fixed.
            float currentRotationAngle = transform.eulerAngles.y;

            float currentHeight = transform.position.y;


            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);


            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);



            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);



            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Here x-z is set from the full distance and the height is replaced afterwards. The
            // real distance therefore exceeds it, e.g. distance 10 and height 5 give about 11.2.
            transform.position -= currentRotation*Vector3.forward*distance;
            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);


            // Always look at the target
            transform.LookAt(target);
        }
    }
    

}
