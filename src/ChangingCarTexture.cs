/*
 * Sets the material's main texture by matching a colour word in a name, using allTexture indices 0
 * to 2, so the array needs at least three entries.
 */
using UnityEngine;

public class ChangingCarTexture : MonoBehaviour {

	public Texture[] allTexture;
	public Material myMaterial;

	// Use this for initialization
	void OnEnable () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void ChangeTexture(string name)
	{
		// Blue is checked first, so it wins when a name contains both words.
		if(name.Contains("Blue"))
		{
			myMaterial.mainTexture = allTexture[1];
		}
		else if(name.Contains("Yellow"))
		{
			myMaterial.mainTexture = allTexture[2];
		}
		else
		{
			myMaterial.mainTexture = allTexture[0];
		}
	}
}
