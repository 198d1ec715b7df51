/*
 * Bobs the object on a sine wave each frame and, each physics step, banks it around its local z
 * axis by how far its heading turned over recent steps.
 */
using UnityEngine;

public class Sleigh : MonoBehaviour {
	Transform trans;
	public float updnAmount = 1.5f;
	public float updnSpeed = 1.25f;
	
	// rotation parameters
	public float speedRot = 6f;
	public float bankingFactor = 3.5f;
	
	int iCurrForward = 0; 
	float maxBankAngle = 35;
	Vector3[] forwards = new Vector3[6];
	int iPrevForward = 1;
	
	void Start () {
		for(int i=0; i<forwards.Length; i++) {
			forwards[i] = transform.forward;
		}
		trans = transform;
	}
	
	void Update () {
		Vector3 pos = transform.localPosition;
		pos.y = Mathf.Sin(Time.time*updnSpeed)*updnAmount;
		trans.localPosition = pos;
	}
	
	void FixedUpdate() {
		// Compares against the oldest of six stored headings, saved six steps earlier; a 4-degree
		// turn times 3.5 banks 14 degrees, capped at 35.
		float delta_angle = Vector3.Angle(forwards[iPrevForward], trans.forward);
		
		// moving arrays forward
		iPrevForward = (iPrevForward+1) % forwards.Length;
		iCurrForward = (iCurrForward+1) % forwards.Length;
		forwards[iCurrForward] = trans.forward;
		
		delta_angle = Mathf.Clamp(delta_angle*bankingFactor, 0, maxBankAngle);
		
		Quaternion bankRot = Quaternion.Euler(0, 0, delta_angle);
		
		transform.localRotation = Quaternion.Slerp(trans.localRotation, bankRot, Time.deltaTime*speedRot);
	}

}
