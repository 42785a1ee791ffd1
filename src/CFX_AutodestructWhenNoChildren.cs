using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// This also destroys the object at once if it starts with no children at all.
		if(this.transform.childCount == 0)
			Destroy(this.gameObject);
	}
}
