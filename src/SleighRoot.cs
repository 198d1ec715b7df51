/*
 * Flies a sleigh around a circular orbit and, after enough laps taken while the camera looks
 * outside a no-fly zone, runs a coroutine that carries it in front of the camera to wave before
 * flying it back into orbit. Update and FlyAway share the normalized path parameter t, the ellipse
 * and _speed, and isFlyingAway keeps Update idle while the coroutine owns them.
 */
using UnityEngine;
using System.Collections;

public class SleighRoot : MonoBehaviour {

	public Camera cam;
	public Animator anim;
	public AlignWithCamera awc;
	public Transform smokeMarker;
	public Transform homeOrbitCenter;
	public float homeOrbitRadius = 1.5f;
	public float speed = 1.5f;
	public float awayAspect = 0.6f;
	public Vector3 inFrontPos = new Vector3(0f, 0f, 1.5f);
	public AnimationCurve acAway;
	public float pauseTime = 3.25f;
	public float adjustmentSpeed = 3.5f;
	public float keepPauseRadius = 0.35f;
	public float circlesBeforeAway = 2f;
	
	private Transform trans;
	
	private float _speed;
	private int completeCircles;
	private bool isFlyingAway;
	
	private Ellipse ellipse;
	private float t;
	
	private Bounds noFlyArea;
	
	private void Awake() {
		trans = transform;
	}
	
	public void Start() {
		isFlyingAway = false;
		Vector3 f = cam.transform.forward;
		f = Vector3.forward;
		
		Vector3 start = homeOrbitCenter.position + f * homeOrbitRadius;
		Vector3 end = homeOrbitCenter.position - f * homeOrbitRadius;
		
		GameObject eGO = new GameObject();
		eGO.name = "_Ellipse";
		ellipse = eGO.AddComponent<Ellipse>();
		ellipse.SetPoints(start, end);
		ellipse.SetAspect(1f);
		
		// Dividing by the perimeter turns units per second into laps per second: with radius 1.5
		// the perimeter is about 9.42, so speed 1.5 gives about 0.16 laps per second.
		_speed = speed / ellipse.Perimeter();
		
		noFlyArea = GameObject.Find("NoFlyAwayZone").GetComponent<Collider>().bounds;
	}
	
	private void Update() {
		if (!isFlyingAway) {
			t += Time.deltaTime * _speed;
			float temp = t;
			t = t % 1f;
			
			Vector3 inFrontOfCameraPos = cam.transform.TransformPoint(inFrontPos);
			// t only drops below its unwrapped value when it passes 1, e.g. 0.99 plus 0.02 wraps
			// to 0.01, so each lap is counted once, and only if the camera's front point is
			// outside the zone.
			if (temp > t) {
				if (!noFlyArea.Contains(inFrontOfCameraPos)) {
					completeCircles++;
				}
			}
			SetSleighPosition(t);
			
			if (completeCircles >= circlesBeforeAway) {
				completeCircles = 0;
				StartCoroutine(FlyAway());
			}
		}
	}
	
	private void SetSleighPosition(float t) {
		Vector3 shieldPos = ellipse.GetPosition(t);
		trans.position = shieldPos;

		// Sampling slightly ahead on the path gives an approximate tangent, so the sleigh faces
		// its direction of travel.
		Vector3 newPos = ellipse.GetPosition(t + 0.01f);
		Vector3 tangent = newPos - shieldPos;
		trans.rotation = Quaternion.LookRotation(tangent);
	}
	
	private IEnumerator FlyAway() {
		isFlyingAway = true;
		
		Vector3 v;
		
		// wait until the sleigh is in position to fly away
		do {
			t += Time.deltaTime * _speed;
			t = t % 1f;
			SetSleighPosition(t);
			
			yield return null;
			
			// Keep orbiting until the sleigh's right axis matches the horizontal camera-to-centre
			// direction (dot at least 0.99) and the camera's front point lies outside the zone.
			v = homeOrbitCenter.position - cam.transform.position;
			v.y = 0f;
			v.Normalize();
			
		} while (Vector3.Dot(v, transform.right) < 0.99f || noFlyArea.Contains(cam.transform.TransformPoint(inFrontPos)));
		
		t = 0f;
		Vector3 currGoal = cam.transform.TransformPoint(inFrontPos);
		ellipse.SetPoints(trans.position, currGoal);
		ellipse.SetAspect(awayAspect);
		
		_speed = (speed / ellipse.Perimeter()) * 1.2f;

		// acAway reshapes the linear progress, and t stops at 0.5.
		while (t < 0.5f) {
	      t += Time.deltaTime * _speed;
			t = t % 1f;
			float tt = acAway.Evaluate(t);
	      
			SetSleighPosition(tt);
			yield return null;
		}

		// Parenting to the camera holds the sleigh in view during the wave.
		transform.parent = cam.transform;
		awc.align = true;
		
		// wait to wave
		yield return new WaitForSeconds(0.35f);
		anim.SetTrigger("Waving");
		
		// wait for pauseTime to pass
		yield return new WaitForSeconds(pauseTime);

		transform.parent = null;
		awc.align = false;

		v = homeOrbitCenter.position - trans.position;
		v.y = 0f;
		v.Normalize();
		
		// v points from the sleigh toward the centre, so this target is on the orbit's far side,
		// and t continues from about 0.5 without wrapping.
		Vector3 temp = homeOrbitCenter.position + v * homeOrbitRadius;
		ellipse.SetPoints(temp, trans.position);
		ellipse.SetAspect(awayAspect);
		_speed = speed / ellipse.Perimeter();
		
		while (t < 1f) {
	      t += Time.deltaTime * _speed;
			float tt = acAway.Evaluate(t);
	      
			SetSleighPosition(tt);
			yield return null;
		}

		v = trans.position - homeOrbitCenter.position;
		v.y = 0f;
		v.Normalize();
		
		// Starting the new circle on the sleigh's side lets t = 0 resume near where it stopped.
		Vector3 start = homeOrbitCenter.position + v * homeOrbitRadius;
		Vector3 end = homeOrbitCenter.position - v * homeOrbitRadius;
		ellipse.SetPoints(start, end);
		ellipse.SetAspect(1f);
		_speed = speed / ellipse.Perimeter();
		t = 0f;
		isFlyingAway = false;
	}
}
