/*
 * Turns two UI arrows toward the device heading each frame. It uses the true heading while
 * location services run and the magnetic heading otherwise, and TargetPointer adds TargetOffset.
 */
using UnityEngine;

public class Compass : MonoBehaviour {

	/*-----------------Buttons/UI-----------------*/
	public RectTransform MagneticNeedle;
	public RectTransform TargetPointer;


	public float TargetOffset { get; set; }

	/*-----------------Start-----------------*/
	void Start () {
		Input.compass.enabled = true;
	}

	/*-----------------Update Loop-----------------*/
	void Update () {
		
		if (Input.location.status == LocationServiceStatus.Running)
		{
			SetMagneticNeedle(Input.compass.trueHeading);
		}
		else
		{
			SetMagneticNeedle(Input.compass.magneticHeading);
		}
	}
	
	public void SetMagneticNeedle(float eulerAngle) {
		float curZ = MagneticNeedle.rotation.eulerAngles.z;
		
		MagneticNeedle.rotation = lerpZ (MagneticNeedle.rotation, eulerAngle);
		TargetPointer.rotation = lerpZ (TargetPointer.rotation, eulerAngle + TargetOffset);
	}


	/// <summary>
	/// Moves Time.deltaTime of the remaining rotation each frame, about a sixtieth at 60 fps, so
	/// the arrows ease toward the heading.
	/// </summary>
	Quaternion lerpZ(Quaternion current, float moveToEulerZ)
	{
		float speed = 1.0f * Time.deltaTime;
		return Quaternion.Lerp(current, Quaternion.Euler(new Vector3(0,0,moveToEulerZ)), speed);
	}
	
}
