/*
 * On contact, spawns an explosion effect at the first contact point, damages the hit object
 * according to its root's tag, and then destroys the grenade 0.2 seconds later whatever it hit.
 */
using UnityEngine;

public class GrenadeCollision : MonoBehaviour
{
    public GameObject explisionEffect;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter(Collision other)
    {
        print(other.transform.name);
        ContactPoint contact = other.contacts[0];
        Instantiate(explisionEffect, contact.point, Quaternion.identity);
        if (other.transform.root.tag == "Bot")
        {
            other.transform.root.GetComponent<HealthEnemyBots>().Dead();
        }
        else if (other.transform.root.tag == "Tank")
        {
            other.transform.root.GetComponent<HealthEnemyBots>().Dead();
        }
        else if (other.transform.root.tag == "Civilian")
        {
            other.transform.root.GetComponent<CivilianHealth>().Damage(100);
        }
        else if (other.transform.root.tag != "BossEnemy" && other.transform.GetComponent<HealthEnemyBots>() != null)
        {
            other.transform.GetComponent<HealthEnemyBots>().Dead();
        }
        else if (other.transform.root.tag == "BossEnemy")
        {
            other.transform.root.GetComponent<HealthEnemyBots>().Damage(20);
        }

        Destroy(gameObject, 0.2f);
    }
}
