/*
 * Every frame, eases the camera toward a point height above and distance behind the target, in the
 * target's local space, and turns it to face the target using the target's up.
 */
using UnityEngine;

public class SmoothFollowAdvanced : MonoBehaviour
{

    public Transform	target;
    public float			distance = 3.0f;
    public float			height = 3.0f;
    public float			damping = 5.0f;
    public bool			smoothRotation = true;
    public float			rotationDamping = 10.0f;
    void Update()
    {
	    Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
	    // Lerping by deltaTime*damping covers a fraction of the gap each frame; for example, 5 at
	    // 50 fps closes 10%.
	    transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
		
	    if (smoothRotation) {
		    Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
		    transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
	    }
	    
	    else transform.LookAt(target, target.up);

    }

    public void SetTarget(GameObject g)
    {
        target = g.transform;
    }
}
