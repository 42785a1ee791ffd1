/*
 * Makes the sibling Image ignore clicks where pixel alpha is below AlphaThreshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlhpaChecker : MonoBehaviour
{
	public float AlphaThreshold = 0.1f;

	// Use this for initialization
	void Start ()
	{
		GetComponent <Image>().alphaHitTestMinimumThreshold = AlphaThreshold;
	}
}
