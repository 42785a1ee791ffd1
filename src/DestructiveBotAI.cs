/*
 * Faces its tagged target and fires two bullets, from the left and right points, on a fixed
 * interval. Awake picks the interval and claims the indicator if it has no target; then, every 4
 * s, the bot claims the score script's enemy target slot whenever that slot is empty.
 */
using UnityEngine;

public class DestructiveBotAI : MonoBehaviour {

	public GameObject _target;
	public string targetTag;

	public GameObject bullet;

	public GameObject leftPoint;
	public GameObject rightPoint;

	public float force;
	public float attackRate;
	float initialRate;
	// Use this for initialization
	void Awake () {
		_target =  GameObject.FindGameObjectWithTag(targetTag);

		// Random.Range with ints excludes the maximum, so the interval is 1 or 2 seconds.
		int i = Random.Range (1, 3);
		initialRate = i;
		attackRate = initialRate;

		if(!indicatorPointerAI.instance._target)
		{
			indicatorPointerAI.instance._target = gameObject;
		}

		InvokeRepeating ("DistanceCheckerAsiigner", 1, 4);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(_target)
		{
			transform.LookAt(_target.transform.position);


					attackRate = attackRate - Time.deltaTime;
					if(attackRate<=0)
					{
						StartAttacking();
						attackRate = initialRate;
					}
		


		}
	}


	void StartAttacking()
	{
	
			GameObject bullet1 = Instantiate(bullet,leftPoint.transform.position,Quaternion.identity) as GameObject;
			GameObject bullet2 = Instantiate (bullet, rightPoint.transform.position, Quaternion.identity)as GameObject;

			// Each bullet's speed is drawn separately from force plus or minus 10 and applied
			// along its spawn point's forward axis; the bullet prefab needs a Rigidbody.
			bullet1.GetComponent<Rigidbody> ().velocity = leftPoint.transform.forward*(Random.Range(force-10f,force+10f));
			bullet2.GetComponent<Rigidbody>().velocity = rightPoint.transform.forward*(Random.Range(force-10f,force+10f));
	}


	void DistanceCheckerAsiigner()
	{
		if(!RobotControllerManager._instance.GetComponent<ScoreScript>()._enemyTargetReference)
		{
			RobotControllerManager._instance.GetComponent<ScoreScript>()._enemyTargetReference = gameObject;
		}
	}


}
