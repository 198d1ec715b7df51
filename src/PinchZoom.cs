using UnityEngine;
using UnityEngine.UI;

public class PinchZoom : MonoBehaviour  
{
	[Tooltip("Allow the scroll wheel to be used to trigger zooming")]
	public bool captureScrollWheel;

	[Tooltip("A pannable object will conflict with a pinch zoom since the pinch zoom has milliseconds of a single finger when finalizing the zoom")]
	public ScrollRect Pannable;

	bool isInZoom = false;
	public float perspectiveZoomSpeed = 0.5f; 
	public float orthoZoomSpeed = 0.5f;        

	[Range(0.1f, 10000f)]
	public float orthoMinZoom = 1f;

	[Range(0.1f, 10000f)]
	public float orthoMaxZoom = 1f;


    public event System.EventHandler ZoomLevelChanged;


    void Update() {
		
		var delta = 0f;

		// Two fingers turn off panning, because a single finger during the pinch would otherwise
		// pan the ScrollRect. Panning turns back on only once every finger is lifted.
		if (Input.touchCount == 2) { //we want to enable/disable
			Pannable.enabled = false;
			isInZoom = true;
			delta = getPinchMagnitude();
		} else if (captureScrollWheel && Mathf.Abs(Input.GetAxis ("Mouse ScrollWheel")) >= .05) {
			// The scroll wheel value is scaled by 200 so that it gets past the dead zone of 5 used
			// for pinch deltas.
			delta = Input.GetAxis ("Mouse ScrollWheel") * 200;
		}
		else if (isInZoom && Input.touchCount == 0) {
			Pannable.enabled = true;
			isInZoom = false;
		}
		

		// Changes under 5 are ignored, so small jitter neither zooms nor raises ZoomLevelChanged.
		if (Mathf.Abs (delta) < 5)
			return;
	
		zoomWithCamera (delta);
		if (ZoomLevelChanged != null)
			ZoomLevelChanged(this, new System.EventArgs());
        

    }

	/// <summary>
	/// The result is positive when the fingers move closer together. That makes the ortho size or
	/// field of view larger, which zooms out.
	/// </summary>
	float getPinchMagnitude(){ 
		
		// Store both touches.
		Touch touchZero = Input.GetTouch(0);
		Touch touchOne = Input.GetTouch(1);

		// Find the position in the previous frame of each touch.
		Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
		Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

		// Find the magnitude of the vector (the distance) between the touches in each frame.
		float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
		float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

		// Find the difference in the distances between each frame.
		return prevTouchDeltaMag - touchDeltaMag;
	}


    void zoomWithCamera(float deltaMagnitudeDiff){
       
        if (GetComponent<Camera>().orthographic)
        {
            // ... change the orthographic size based on the change in distance between the touches.
			GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

            // Keep the orthographic size between the min and max zoom.
			GetComponent<Camera>().orthographicSize = Mathf.Clamp(GetComponent<Camera>().orthographicSize, orthoMinZoom, orthoMaxZoom);
        }
        else
        {
			GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
			// The field of view is kept between 0.1 and 179.9 degrees.
			GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, 0.1f, 179.9f);
        }
    }

    
	

}
