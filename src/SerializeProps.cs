/*
 * Records its transform's local position, local scale and world rotation in Start, and again on
 * the next Update while getVals is set, in edit mode as well. It also lists objects for the
 * tracking handler.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SerializeProps : MonoBehaviour {

	public Vector3 localPos;
	public Vector3 localScale;
	/// <summary>
	/// Holds world euler angles, which the tracking handler applies as localEulerAngles.
	/// </summary>
	public Vector3 localRot;

	public List<GameObject> objsToToggle = new List<GameObject>();
	
	public List<GameObject> orbiterObjs = new List<GameObject>();

	public bool getVals = true;

	void Start () {
		localPos = transform.localPosition;
		localScale = transform.localScale;
		localRot = transform.eulerAngles;
	}

	void Update () {
		if(getVals){
			localPos = transform.localPosition;
			localScale = transform.localScale;
			localRot = transform.eulerAngles;
			getVals = !getVals;
		}
	}
}
