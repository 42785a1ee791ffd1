/*
 * Plays game sound effects as one-shots through the AudioSource on one assigned listener object,
 * which other code reaches through a static instance. The instance kept is the one whose Start
 * runs first, and later copies destroy their whole GameObject. Each play method fetches the
 * AudioSource anew, and one-shots overlap rather than cut each other off.
 */
using UnityEngine;

public class SoundPlayerScript : MonoBehaviour {

	public static SoundPlayerScript instance = null;

	public AudioClip buttonSound, levelApearSound, transformSound, BombExplosion, enemyBlast,playerHitsound,
	DeathSoundPlayer,enemyHitSound,JumpSound,bulletShootSound;
	public AudioClip[] punchAndKick;
	public AudioClip enemyFireSoundBigRobot,enemyFireSoundSmallRobot;
	public GameObject listnerr;

	void Start () {
		if (instance == null) {
			instance = this;
		} else {
			// Removes the entire object, not only this component, so the duplicate's other
			// components go too.
			Destroy (this.gameObject);
		}
	}
		

	void Update () {

	}

	public void Play_ExplosionSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (BombExplosion);
	}
	public void Play_RobotFireSoundBig(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (enemyFireSoundBigRobot);
	}
	public void Play_RobotFireSoundSmall(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (enemyFireSoundSmallRobot);
	}
	public void Play_LevelsApearSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (levelApearSound);
	}

	public void Play_PunChAndKickSound(){
		// Random.Range with int arguments excludes the upper bound, so any index from 0 to Length
		// minus 1 can be picked.
		listnerr.GetComponent<AudioSource> ().PlayOneShot (punchAndKick[Random.Range(0,punchAndKick.Length)]);
		} 

	public void Play_JumpSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (JumpSound);
	}

	public void PlayButtonClickSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (buttonSound);
	}

	public void Play_TransformationSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (transformSound);
	}

	public void Play_EnemyHitSound(AudioClip cl){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (cl);
	}


	public void PlayMyDeathSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (DeathSoundPlayer);
	}

	public void PlayPLayerHithSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (playerHitsound);
	}

	public void Play_EnemyHitSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (enemyHitSound);
	}


	public void Play_EnemyDeadByBlastSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (enemyBlast);
	}
	public void Play_BulletShootSound(){
		listnerr.GetComponent<AudioSource> ().PlayOneShot (bulletShootSound);
	}

	public void StopTypeWriterSound(){
		// Stop halts everything this AudioSource is playing, including one-shot clips started by
		// the methods above.
		listnerr.GetComponent<AudioSource>().Stop();
	}
}
