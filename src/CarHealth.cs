/*
 * Tracks a car's health: each Damage call subtracts from it, and the first time it reaches zero or
 * below, Dead spawns the death effect and destroys the object.
 */
using UnityEngine;

public class CarHealth : MonoBehaviour {


	public float totalHealth;
	public GameObject deadParticle;
	bool isDead;
	// Use this for initialization
	void OnEnable () {
		isDead = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void Damage(float v)
	{
	
		totalHealth = totalHealth - v;

		if(totalHealth<=0 && !isDead)
		{
			Dead ();
		}
		

	}

	public void Dead()
	{
			isDead = true;
			Instantiate(deadParticle,transform.position,Quaternion.identity);
		GameObject.Destroy(gameObject);
	}
}
