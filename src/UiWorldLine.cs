/*
 * Draws a LineRenderer from a world-space anchor to a UI element, and moves that element by
 * however far the anchor has moved in the world since tracking began. Each frame it sets both line
 * points and repositions the label. When a PinchZoom exists, its zoom event rescales the line
 * width in proportion to the camera's orthographic size.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class UiWorldLine : MonoBehaviour {

  [Tooltip("x is start width, y is end width")]
  public Vector2 LineWidths;

  public RectTransform LineInCanvas;

  [SerializeField]
  [Tooltip("Set in script. Only set manually for testing")]
  Transform _LineInWorld;
  public Transform LineInWorld {
    get { return _LineInWorld; }
    set {
      // A new transform resets the tracking origin, so the label does not jump by the distance
      // between the old and new anchors.
      if(_LineInWorld == value) { return; }
      _LineInWorld = value;
      // reset position trackers
      if(_LineInWorld) { startWorldPos = lineInWorld; }
    }
  }

  Vector3 lineInWorld {
    // Offset one unit along -z; this point is used both as the line's start and for tracking.
    get { return LineInWorld.position + Vector3.back; }
  }

  LineRenderer uiLine;
  float startOrthographicSize;
  Camera zoomingCamera;
  Vector3 startWorldPos;
  Vector3 startCanvasPos;

  void Start() {
    uiLine = GetComponent<LineRenderer>();
    PinchZoom zooming = FindObjectOfType<PinchZoom>();
    if(LineInWorld) {
      startWorldPos = lineInWorld;
    }
    // A zero start position counts as unset, so an offset applied by UpdateOffset before Start is
    // kept.
    if(startCanvasPos == Vector3.zero) {
      startCanvasPos = LineInCanvas.position;
    }
    // Without a PinchZoom the setup below does not run, and line width does not follow zoom.
    if(zooming == null) { return; }
    zoomingCamera = zooming.GetComponent<Camera>();
    startOrthographicSize = zoomingCamera.orthographicSize;
    zooming.ZoomLevelChanged += zooming_ZoomLevelChanged;
    updateLinePosition();
  }

  void OnDestroy() {
    if(zoomingCamera) { zoomingCamera.GetComponent<PinchZoom>().ZoomLevelChanged -= zooming_ZoomLevelChanged; }
  }

  void Update() {
    updateLinePosition();
    updateLabelPosition();
  }

  public void UpdateOffset(Vector2 offset) {
    // Before a base has been stored, the offset is applied to the current canvas position instead.
    if(startCanvasPos == Vector3.zero) {
      startCanvasPos = LineInCanvas.position + (Vector3)offset;
    } else {
      startCanvasPos += (Vector3)offset;
    }
  }

  void zooming_ZoomLevelChanged(object sender, System.EventArgs e) {
    // Starting size 5 zoomed out to 10 doubles the widths, so (0.1, 0.2) becomes (0.2, 0.4).
    float orthoFactor = zoomingCamera.orthographicSize / startOrthographicSize;
    Vector2 modWidth = LineWidths * orthoFactor;
    uiLine.SetWidth(modWidth.x, modWidth.y);
  }

  void updateLinePosition() {
    if(LineInWorld == null) { return; }
    uiLine.SetPosition(0, lineInWorld);
    // The UI position is read as a screen point for the main camera, and z is copied from the
    // world end so both points share one plane.
    Vector3 endPosition = Camera.main.ScreenToWorldPoint(LineInCanvas.position);
    endPosition.z = lineInWorld.z;
    uiLine.SetPosition(1, endPosition);
  }

  void updateLabelPosition() {
    if(LineInWorld == null) { return; }
    // The world displacement is added directly to the canvas position, so a one-unit world move
    // shifts the label by one unit of its position.
    Vector3 worldDiff = lineInWorld - startWorldPos;
    LineInCanvas.position = startCanvasPos + worldDiff;
  }
}
