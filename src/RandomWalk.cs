/*
 * Finds the Player-tagged object at Start and, while it is within 10 units, turns toward it and
 * moves forward every frame.
 */
using UnityEngine;

public class RandomWalk : MonoBehaviour {

	public Transform target;
	public int moveSpeed;
	public int rotationSpeed;
	 Transform myTransform;	

	void Awake()
	{
		myTransform = this.transform;
	}

	void Start () {
		GameObject Player = GameObject.FindGameObjectWithTag("Player");
		target = Player.transform;
	}

	void Update () {
	float distanceVal = 	Vector3.Distance(target.position, this.transform.position);
	Debug.Log(distanceVal);
		if(distanceVal < 10)
		{
		Debug.DrawLine(target.position, myTransform.position, Color.red);
		// A Slerp factor of rotationSpeed*deltaTime eases the turn; for example, 5 at 60 fps
		// covers about 8% of the remaining angle per frame.
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
		myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;  
		}
	}
}
