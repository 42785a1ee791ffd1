/*
 * Follows the player horizontally every LateUpdate while keeping its own height.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour {

	public Transform _player;
	void LateUpdate()
	{
		Vector3 temp = _player.position;
		temp.y = transform.position.y;
		transform.position = temp;
	}
}
