using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Gathers the phone and tablet confirmation objects by name.
/// </summary>
public class ConfirmScaler : MonoBehaviour {
	
	private List<GameObject> confirmItems = new List<GameObject>();

	// Use this for initialization
	void Start () {
		// Find returns null when no active object has this name.
		confirmItems.Add(GameObject.Find("CONFIRMPhone"));
		confirmItems.Add(GameObject.Find("CONFIRMTablet"));

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
