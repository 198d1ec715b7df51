/*
 * Writes Version.bundle into the attached Text when the object starts.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Text))]
public class VersionOfBundle : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		var text = GetComponent<Text>();
		if (text != null) {
		    text.text = Version.bundle;
		}
	}

}
