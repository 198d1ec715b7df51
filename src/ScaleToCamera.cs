using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sizes the rectTransform of an image to be the size of the camera's width and height.
/// The size is recalculated whenever the camera zooms.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class ScaleToCamera : MonoBehaviour
{
    /// <summary>
    /// optional if using the  pinchzoom code
    /// it has an event that it calls if the camera zooms
    /// </summary>
    public PinchZoom zoomingCamera;

    /// <summary>
    /// which cameras calculation the sprite should fit to (if sprite renderer) or pixels wide (in RectTransform)
    /// </summary>
    public Camera camera;

    /// <summary>
    /// the RectTransform that is sized to the camera
    /// </summary>
    RectTransform rectTransform;



    // Use this for initialization
    void Awake()
    {        
        // The subscription comes before the orthographic check, so the handler still runs on a
        // non-orthographic camera. There, rectTransform is never set and the handler does nothing.
        if (zoomingCamera != null)
            zoomingCamera.ZoomLevelChanged += zoomingCamera_ZoomLevelChanged;

        //if the camera is not going by a given camera's distance then set it to the main camera
        if (camera == null)
            camera = Camera.main;
        
        if (!camera.orthographic)
        { //scaling is only implemented for an orthographic camera
            Debug.Log(this.name + " is using a sprite renderer for ScaleToCamera.cs. Sprite scaling calculation is only implemented for an orthographic camera.");
            return;
        } 
                
        rectTransform = this.GetComponent<RectTransform>();
        

        if (rectTransform != null)
            scaleSprite();


        
    }

    /// <summary>
    /// occurs when the zoom event is triggered. Typically a sprite would call this to see if it needs to change its scale
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void zoomingCamera_ZoomLevelChanged(object sender, System.EventArgs e)
    {
        if (rectTransform != null)
            scaleSprite();
    }

    void OnDestroy()
    {
        if (zoomingCamera != null)
            zoomingCamera.ZoomLevelChanged -= zoomingCamera_ZoomLevelChanged;
    }


    
    /// <summary>
    /// calculates the camers height and width in order to size the sprite
    /// </summary>
    void scaleSprite()
    {
        //calculate the height of the screen in Units by using the camera's size
        var orthoSize =  camera.orthographicSize * 2;
        //calculate the width of the screen in units
        var orthoSizeWidth = orthoSize / Screen.height * Screen.width;

        rectTransform.sizeDelta = new Vector2(orthoSizeWidth, orthoSize);



    }
}
