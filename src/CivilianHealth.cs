/*
 * Subtracts damage from health and plays the hit animation while health stays above zero; the
 * first drop to zero plays the death animation, reports a loss after 2 s and destroys the object
 * after 5 s.
 */
using UnityEngine;

public class CivilianHealth : MonoBehaviour {


	public float totalHealth;
	public Animation anim;
	public string idleAnimationName;
	public string getHitAnimationName;
	public string deathAnimationName;

	bool isDead=false;
	// Use this for initialization
	void Start () {
		isDead = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void Damage(float v)
	{
		
		totalHealth = totalHealth - v;
		
		if(totalHealth<=0)
		{
			if(!isDead)
			{
				Dead ();
			}
		}
		else
		{
			anim.CrossFade(getHitAnimationName);
		}
		
		
	}

	void Dead()
	{
		isDead = true;
		anim.CrossFade(deathAnimationName);
		Invoke ("FailedYou",2f);
		 GameObject.Destroy(gameObject,5);


	}

	void FailedYou()
	{
		RobotControllerManager._instance.GetComponent<ScoreScript>().YouLose();
	}
}
