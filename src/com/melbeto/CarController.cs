/*
 * Drives the car with the on-screen axes, lifts it up to initialYpos after each enable, and raises
 * or lowers it while Up or Down is held, changing the gravity of two particle systems as it moves.
 * The Rigidbody stays kinematic for the first second after each enable.
 */
using UnityEngine;

namespace com.melbeto {
public class ScriptExecReorderPlaceHolder : MonoBehaviour {
	public ScriptExecReorderPlaceHolder(){
	}
}
}
public class CarController : MonoBehaviour
{
	public float speed=10;
	public float rotationSpeed=100;
	public float initialYpos;
	public float upSpeed;
	bool isReachedAtInitialPos;
	bool isUp,isDown;

	public ParticleSystem p,p2;

	 void OnEnable () {
		isReachedAtInitialPos = false;
		transform.GetComponent<Rigidbody> ().isKinematic = true;
		Invoke ("CancelIsKin", 1);

	}

	void Start()
	{
		// Registers the car so ScoreScript measures distance from it.
		RobotControllerManager._instance.GetComponent<ScoreScript> ().currentActivePlayer = this.gameObject;

		}

	void CancelIsKin()
	{
		transform.GetComponent<Rigidbody> ().isKinematic = false;
	}
	
	void Update() {
		float translation = CnControls.CnInputManager.GetAxis("Vertical") * speed;
        float rotation = CnControls.CnInputManager.GetAxis("Horizontal") * rotationSpeed;
		
        translation *= Time.deltaTime;
        rotation *= Time.deltaTime;

        transform.Translate(0, 0, translation);
		 transform.Rotate(0, rotation, 0);

		// After each enable, rises 0.1*upSpeed units per second until it reaches initialYpos, then
		// stops checking.
		if(!isReachedAtInitialPos)
		{
			float objYpos = transform.position.y;
		Vector3 localUp = new Vector3(0,0.1f,0);
		if(objYpos < initialYpos)
		{
		transform.position +=localUp*Time.deltaTime*upSpeed;
			
		}
		else
		{
			isReachedAtInitialPos = true;
		}
		}

		// If both are held, Up wins.
		if(isUp)
		{
			CarUp();
		}
		else if(isDown)
		{
			CarDown();
		}
	}

	public void Up (bool val)
	{
		isUp = val;
	}

	public void Down(bool val)
	{
		isDown = val;
	}
	void CarUp ()
	{
		// Adds 0.01 per frame until gravity passes 3; only p is checked, and p2 changes by the
		// same step.
		if(p.gravityModifier <= 3)
		{
			p.gravityModifier = p.gravityModifier + 0.01f;
			p2.gravityModifier = p2.gravityModifier + 0.01f;
		}
		Vector3 localUp = new Vector3(0,0.1f,0);
		transform.position+=localUp*Time.deltaTime*upSpeed;

	}

	void CarDown ()
	{
		if(p.gravityModifier > 0)
		{
			
			p.gravityModifier = p.gravityModifier - 0.01f;
			p2.gravityModifier = p2.gravityModifier - 0.01f;
		}
		Vector3 localUp = new Vector3(0,0.1f,0);
		// Stops lowering at a height of 0.178.
		if(transform.position.y > 0.178f)
		{
		transform.position-=localUp*Time.deltaTime*upSpeed;
		}
	}
}
