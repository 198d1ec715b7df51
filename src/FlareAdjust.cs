/*
 * Scales a lens flare's brightness every frame by its distance from a camera and by how directly
 * it faces that camera.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(LensFlare))]
public class FlareAdjust : MonoBehaviour {
	public Camera cam;
	private LensFlare lf;
	private Transform trCamera;
	
	public float minDistance = 0.5f;
	public float maxDistance = 10.0f;
	
	public float minBrightness = 0.5f;
	public float maxBrightness = 1.0f;
	
	void Start () {
		if(cam==null){
			cam = Camera.main;
		}
		trCamera = cam.transform;
		lf = GetComponent<LensFlare>();
	}
	
	void Update () {		
		float dist = (transform.position - trCamera.position).magnitude;
		// Facing factor: 1 when pointing straight at the camera, falling to 0 sideways and clamped
		// at 0 when facing away.
		float dot = Vector3.Dot(-trCamera.forward, transform.forward);
		if(dot < 0.0f)
			dot = 0.0f;
		
		float bright = 0;
		if(dist>maxDistance) {
			bright = minBrightness;
		} else if (dist<minDistance) {
			bright = maxBrightness;
		} else {
			// Linear falloff. With defaults, dist 5.25 gives 0.5, scaled to 0.75 brightness;
			// nearer than the range it stays at maxBrightness, beyond it at minBrightness.
			bright = (1.0f - (dist-minDistance)/(maxDistance-minDistance));
			bright = bright*(maxBrightness-minBrightness)+minBrightness;	
		}
		
		// A flare facing away is fully hidden whatever its distance.
		lf.brightness = bright*dot;
	}
	
	/// <summary>
	/// Editor gizmo: red cube at the flare, green ray along its facing.
	/// </summary>
	void OnDrawGizmosSelected() {
		Gizmos.color = Color.red;
		Gizmos.DrawCube(transform.position, new Vector3(.25f, .25f, .25f));
		Gizmos.color = Color.green;
		Gizmos.DrawRay(transform.position, transform.forward*2f);
	}
}
