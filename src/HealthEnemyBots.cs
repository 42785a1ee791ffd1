/*
 * Tracks an enemy's health, mirrors it on the shared enemy health bar held by
 * RobotControllerManager, and removes the enemy at zero. Damage lowers health and calls Dead once
 * health is at or below zero; Dead spawns effects, destroys the object and hides the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthEnemyBots : MonoBehaviour {

	public float totalHealth;

	public GameObject deadParticle;
    public GameObject destroyedTank;
    private bool isDead;
	public Animator anim;

	float initialHealthVal;

	/// <summary>
	/// The starting health is stored so the bar can show what fraction remains.
	/// </summary>
	void Awake() {
		initialHealthVal = totalHealth;
	}
    void Start()

    {
        isDead = false;
    }

	void Update () {
	
	}

	public void Damage (float v)
	{
		totalHealth -= v;

		RobotControllerManager._instance.enemyHealthBarBG.SetActive (true);


        RobotControllerManager._instance.enemyHealthBarFiller.gameObject.SetActive (true);

		print ("Now " + totalHealth/initialHealthVal);

		// With 100 starting health, a 25 hit leaves 75 and sets the fill to 0.75.
		RobotControllerManager._instance.enemyHealthBarFiller.fillAmount = totalHealth/initialHealthVal;

		if (totalHealth <= 0)
			
		{
			SoundPlayerScript.instance.Play_EnemyDeadByBlastSound ();
			Dead ();
		} 
		else
		{
			// An enemy that survives the hit turns toward the player when its root is tagged Tank.
			if (transform.root.tag == "Tank")
				transform.root.GetComponent<TankAI> ().RotateTowardsPlayer ();
		}

	}

	public void Dead ()

	{
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        // With the tag cleared, the object no longer appears in tag searches such as the level win
        // checks.
        transform.tag = "Untagged";

        //destroy if tank

        if (destroyedTank && !isDead)
        {
            SoundPlayerScript.instance.Play_ExplosionSound();
            Instantiate(destroyedTank, transform.position, transform.rotation);
            Destroy(gameObject);
            isDead = true;
        }
        if (anim)
        {
            anim.SetTrigger("Death");
            Destroy(gameObject, 10f);
        }


        else
        {
            Destroy(gameObject);

		}

		RobotControllerManager._instance.enemyHealthBarBG.SetActive (false);


		RobotControllerManager._instance.enemyHealthBarFiller.gameObject.SetActive (false);
	}

}
