/*
 * Turns a bullet's first collision into damage and a hit effect, choosing the victim by the tag on
 * the struck object's root and otherwise by a HealthEnemyBots on the struck object itself. Every
 * branch destroys the bullet.
 */
using UnityEngine;

public class BulletCollision : MonoBehaviour {

	public	GameObject blood;
	public  GameObject bloodCiviliand;
	public GameObject effectWithTank;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Branches are tested in order, so a tagged root wins over the component check. Effects spawn
	/// at the first contact point, and Bot hits keep the bullet 0.2 s longer than Tank or Civilian
	/// hits.
	/// </summary>
	void OnCollisionEnter ( Collision other){
		if ( other.transform.root.tag == "Bot" ){
			other.transform.root.GetComponent<HealthEnemyBots>().Damage(10);
				ContactPoint cp = other.contacts[0];
				Instantiate(blood,cp.point,Quaternion.identity);
				Destroy (this.gameObject,0.2f);
		} else if ( other.transform.root.tag == "Tank" )
		{
		other.transform.root.GetComponent<HealthEnemyBots>().Damage(10);
		ContactPoint cp = other.contacts[0];
		Instantiate(effectWithTank,cp.point,Quaternion.identity);
		   Destroy (this.gameObject);
		} else if ( other.transform.root.tag == "Civilian" )
		{
			other.transform.root.GetComponent<CivilianHealth>().Damage(10);
			ContactPoint cp = other.contacts[0];
			Instantiate(bloodCiviliand,cp.point,Quaternion.identity);
			Destroy (this.gameObject);
		}
		else if ( other.gameObject.transform.GetComponent<HealthEnemyBots>() ){
			other.gameObject.transform.GetComponent<HealthEnemyBots>().Damage(10);
			ContactPoint cp = other.contacts[0];
			Instantiate(blood,cp.point,Quaternion.identity);
			Destroy (this.gameObject,0.2f);
		} 
		
		else {
		Destroy (this.gameObject);
		}
	}
}
