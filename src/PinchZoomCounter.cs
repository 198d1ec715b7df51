using UnityEngine;

/// <summary>
/// This script set will move an object to counter the movement of a pinch to zoom camera plugin.
/// It will also scale it to the set scale of the camera
/// 
/// </summary>
public class PinchZoomCounter : MonoBehaviour {

    public bool ScaleFromAnchor;
    float startOrthographicSize;
    PinchZoom zooming;
    Camera zoomingCamera;
    Vector2 originalAnchorPosition;
    RectTransform rectTrans;

    void Start () {
        // With no PinchZoom in the scene this component does nothing and never subscribes.
        zooming = FindObjectOfType<PinchZoom>();
        if (zooming == null)
            return;

        zoomingCamera =  zooming.GetComponent<Camera>();
        // The size at Start is the reference scale of 1. Halving the ortho size later halves the
        // scale and the anchored offset.
        startOrthographicSize = zoomingCamera.orthographicSize;
        zooming.ZoomLevelChanged += zooming_ZoomLevelChanged;

        rectTrans = GetComponent<RectTransform>();
        originalAnchorPosition = rectTrans.anchoredPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void zooming_ZoomLevelChanged(object sender, System.EventArgs e)
    {
        //scale it according to the camera scale
        float scale = zoomingCamera.orthographicSize / startOrthographicSize;
        transform.localScale = Vector3.one * scale;

        //move it away from the anchor by the same scale
        rectTrans.anchoredPosition = originalAnchorPosition * scale;
    }

    void OnDestroy()
    {
        if (zooming != null)
            zooming.ZoomLevelChanged -= zooming_ZoomLevelChanged;
    }


}
