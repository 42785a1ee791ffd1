/*
 * Drives an enemy robot that walks toward the active player form and fires paired shots once it is
 * close. A repeating check re-picks the target every second, starting 0.1 s after enable, and
 * Update does nothing until a target exists.
 */
using UnityEngine;

public class smallRobotAI : MonoBehaviour {

	public GameObject robotBullet;
	public GameObject firePointLeft;
	public GameObject firePointRight;
	private GameObject _target;
	public float force;
	private float initialFireRate;
	public float MoveSpeed = 4;
	public float MinDist;
	public float MaxDist = 10;
	public Animator anim;
	public float FireRate;


	void OnEnable(){
		initialFireRate = FireRate;
		InvokeRepeating("CheckRobotOrCarActive",0.1f,1f);
	}
	

	// Update is called once per frame
	void Update () {
		if ( _target ){
			transform.LookAt(_target.transform.position);
			// Walks while at least MinDist away, with height clamped to 2.0–2.13. Inside MinDist
			// it counts FireRate down and fires each time the countdown ends, e.g. every 2 s when
			// FireRate is 2.
			if(Vector3.Distance(transform.position , _target.transform.position) >= MinDist){
		
				transform.position += (transform.forward * MoveSpeed * Time.deltaTime);
					
				Vector3 tempPos = transform.position;
				tempPos.y = Mathf.Clamp(transform.position.y,2.0f,2.13f);
				transform.position = tempPos;
				if(anim)
					anim.SetBool("isWalk",true);
			}else {
				
				FireRate -= Time.deltaTime;
				if(FireRate <= 0){
					FireNow();
					FireRate = initialFireRate;
				}
				anim.SetBool("isWalk",false);
			}
		}
	}
	void CheckRobotOrCarActive(){
		if ( RobotControllerManager._instance.player.activeInHierarchy )
			_target = RobotControllerManager._instance.player;
		else
			_target = RobotControllerManager._instance._Car;
	}
	
	void FireNow () {
		// Only a Bot-tagged robot fires. Any other tag, such as the Untagged that Health.Damage
		// sets on a root at death, cancels a pending FireLeft.
		if(transform.tag == "Bot"){
			anim.SetTrigger("fireLeft");
			SoundPlayerScript.instance.Play_RobotFireSoundBig();
			Invoke("FireLeft",0.5f);
		}else 
			CancelInvoke("FireLeft");
		
	}
	void FireLeft(){
		GameObject bulletCreated = ( GameObject ) Instantiate ( robotBullet,firePointLeft.transform.position , Quaternion.identity );
		Invoke("NowRight" , 0.4f);
		bulletCreated.GetComponentInChildren<Rigidbody>().velocity = transform.forward *  Random.Range(force - 10, force + 10 );
		
		SoundPlayerScript.instance.Play_RobotFireSoundBig();
		// The target loses health directly at the left shot, 0.5 s after FireNow, whether or not
		// the bullets hit; the right shot follows 0.4 s later.
		if(_target.GetComponent<PlayerHealth>()){
			_target.GetComponent<PlayerHealth>().DecreasePlayerHealth(0.1f);
		}else {
			_target.GetComponent<PlayerCarHealth>().DecreasePlayerHealth(0.1f);
		}
	}
	void NowRight(){
		anim.SetTrigger("fireRight");
		GameObject bulletCreated = ( GameObject ) Instantiate ( robotBullet,firePointRight.transform.position , Quaternion.identity );
		bulletCreated.GetComponentInChildren<Rigidbody>().velocity = transform.forward *  Random.Range(force - 10, force + 10 );
	}
	
	
	
	void OnDisable(){
		CancelInvoke();
	}
}


/// <summary>
/// Nine positions that combine Top, Middle and Bottom with an optional Left or Right; their
/// declared order gives them the values 0 to 8.
/// </summary>
public enum TouchPosition {
	Top,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight
}
