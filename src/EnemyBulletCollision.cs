using UnityEngine;

public class EnemyBulletCollision : MonoBehaviour
{

	public GameObject blood;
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
		// The root's tag is checked, so a hit on any child of the player counts.
		if (other.transform.root.tag == "Player")
		{
			ContactPoint contact = other.contacts[0];
			Instantiate(blood, contact.point, Quaternion.identity);

			Destroy(gameObject, 0.2f);
		}
        else
        {
            Destroy(gameObject);
        }
	}

}
