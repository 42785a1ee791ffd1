/*
 * Every LateUpdate, places the camera distance behind the target along the target's yaw, easing
 * the yaw and the height separately, and then looks at the target.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;
        [SerializeField]
        private float distance = 10f;
        [SerializeField]
        private float height = 5f;

        private void Start()
        {
        }

        private void LateUpdate()
        {
            // With no target, the camera stays where it is.
            if (!target)
                return;
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;
            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;
            // LerpAngle takes the short way around, so going from 350 to 10 degrees passes through
            // 0.
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
            transform.position = target.position;
            // Only yaw is used, so the target's pitch and roll never tilt the offset.
            transform.position -= currentRotation*Vector3.forward*distance;
            // Replaces the height with the damped value.
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
            transform.LookAt(target);	
        }
    }
}
