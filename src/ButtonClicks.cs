/*
 * Only holds isFireBtnPressed, a static flag any script can read or set.
 */
using UnityEngine;

public class ButtonClicks : MonoBehaviour {

	public static bool isFireBtnPressed;
}
