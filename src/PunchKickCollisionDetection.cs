using UnityEngine;

public class PunchKickCollisionDetection : MonoBehaviour {

	public GameObject RecoilPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision other)
	{
		// The root's tag is checked, so a hit on any child of a Bot counts; the prefab spawns at
		// the first contact point.
		if(other.transform.root.tag == "Bot")
		{
			ContactPoint cp = other.contacts[0];

			Instantiate(RecoilPrefab, cp.point,Quaternion.identity);
		}
	}
}
