/*
 * Handles a tank shell's impact. A Player-tagged root loses 0.01 from PlayerHealth, or from
 * PlayerCarHealth if it has no PlayerHealth. Any collision plays the blast sound, spawns the
 * effect at the first contact and destroys the shell 0.2 s later.
 */
using UnityEngine;

public class TankBulletCollisionDetector : MonoBehaviour {

	public	GameObject effect;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter ( Collision other){
		if ( other.transform.root.tag == "Player"  ){
			if(other.transform.root.GetComponent<PlayerHealth>())
			other.transform.root.GetComponent<PlayerHealth>().DecreasePlayerHealth(0.01f);
			else other.transform.root.GetComponent<PlayerCarHealth>().DecreasePlayerHealth(0.01f);
			Destroy (this.gameObject,0.2f);
		} 

	
		SoundPlayerScript.instance.Play_EnemyDeadByBlastSound();
		ContactPoint cp = other.contacts[0];
		Instantiate(effect,cp.point,Quaternion.identity);
		Destroy (this.gameObject,0.2f);
	}
}
