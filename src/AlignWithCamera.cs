/*
 * Eases the object's rotation toward the camera's, turned 90 degrees about the camera's up axis,
 * while align is set.
 */
using UnityEngine;

public class AlignWithCamera : MonoBehaviour {
	public Transform camTrans;
	public float alignmentSpeed = 5f;
	public bool align = false;
	Transform trans;
	
	void Start () {
		trans = transform;
		if( !camTrans  &&  Camera.main) {
			camTrans = Camera.main.transform;
		}
	}
	
	void Update () {
		// Otherwise the local rotation eases back to identity, matching the parent.
		if(align)
		trans.rotation = Quaternion.Slerp(trans.rotation, Quaternion.AngleAxis(90f, camTrans.up) * camTrans.rotation, Time.deltaTime * alignmentSpeed);
		else
		trans.localRotation = Quaternion.Slerp(trans.localRotation, Quaternion.identity, Time.deltaTime * alignmentSpeed);
	}
}
