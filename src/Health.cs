/*
 * Tracks a unit's hit points and runs its death. Start caches either an Animator or a legacy
 * Animation, chosen by type, plus any NavMeshAgent. Once Damage brings health to zero, the unit
 * stops its agent, plays its death animation and removes itself four seconds later.
 */
using UnityEngine;
using UnityEngine.AI;

public class Health : MonoBehaviour {

	/// <summary>
	/// Holds the remaining health, and Damage subtracts from it directly, so 30 with hits of 10
	/// dies on the third hit.
	/// </summary>
	public int _maximumHealth ;
	private  int _currentHealth;
	int selectedLevel ;
	int damageOneShoot;

	public GameObject coin;
	private Animator anim;
	private Animation anim2;
	public string deathAnimName;

	private NavMeshAgent agent;

	public GameObject _objectMat;
	public Texture whiteTex;

	public enum IsAnimator { Yes, No }
	public IsAnimator type;

	[Header("Sounds")]
	public AudioClip simple_hitSound;
	public AudioClip freez_hitSound;
	public AudioClip burnHitSound;
	void Start () {

		if (type == IsAnimator.Yes) {
			anim = GetComponent<Animator> ();
		} else {
			anim2 = GetComponent<Animation> ();
		}

	
			agent = GetComponent<NavMeshAgent> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Damage ( int v ){
		_maximumHealth = _maximumHealth - v;
		if(_maximumHealth <=0){
			// Clearing the tag keeps the tag-based Bot, Tank and Civilian branches in
			// BulletCollision from matching the dying unit.
			transform.root.tag = "Untagged";
			if(agent){
				_navMesh_Destroyed();
			}
			Damage_Explosion();
			MyDeath();
		}else 
		{
			print("Now"+_maximumHealth);
		}
		
	}
	void DelMe(){
		Vector3 temp = new Vector3 ( 0,-1,0 );
		Destroy(gameObject);
	}
	void playe_DeathAnimation_By_Freezing(){
	
		// Swaps in the white texture, then sets the animation speed to zero so the death pose is
		// held where it starts.
		_objectMat.GetComponent<Renderer>().material.mainTexture = whiteTex;
		if(type == IsAnimator.Yes){
			anim.SetTrigger("death");
			anim.speed = 0;

		} else {

			anim2.CrossFade(deathAnimName);
			anim2[deathAnimName].speed = 0.0f;
		}
	}
	void playe_DeathAnimation_By_SimpleArrow(){
		if(type == IsAnimator.Yes){
			anim.SetTrigger ("death");
			
		} else 
		{
			anim2.CrossFade(deathAnimName);
		}
	}
	void playe_DeathAnimation_By_BuringArrow(){
		if(type == IsAnimator.Yes){
			anim.SetTrigger ("death");
		} else 
		{
			anim2.CrossFade(deathAnimName);
		}
	}
	void _navMesh_Destroyed(){
		agent.Stop(true);
		agent.speed = 0;

	}

	void MyDeath(){
		playe_DeathAnimation_By_SimpleArrow();
		Invoke( "DelMe" , 4.0f );
		
		
	}
	void Damage_Explosion(){
	}
}
