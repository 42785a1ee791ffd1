/*
 * Once a second, reads the indicator's target until one is found, then stops polling and keeps
 * this object facing it every frame.
 */
using UnityEngine;

public class LookAt_Target : MonoBehaviour {

	GameObject target;
	
	void OnEnable () {
		InvokeRepeating("FindEnemy",1, 1);
	}
	
	void Update () {
	    	if (target)
	    	{
			transform.LookAt(target.transform.position);
		}
	}
	
	void FindEnemy()
	{
		target = indicatorPointerAI.instance._target;
		if(target)
		{
			CancelInvoke("FindEnemy");
		}
	}
}
