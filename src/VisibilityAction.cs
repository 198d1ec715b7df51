/*
 * Sends ToggleBanner up the hierarchy each time any camera starts or stops rendering this object.
 */
using UnityEngine;

public class VisibilityAction : MonoBehaviour {
	
	void OnBecameVisible() {
	    gameObject.SendMessageUpwards("ToggleBanner",SendMessageOptions.DontRequireReceiver);
	}
	
	void OnBecameInvisible() {
	    gameObject.SendMessageUpwards("ToggleBanner",SendMessageOptions.DontRequireReceiver);
	}
}
