/*
 * Fills its own transform with one CompassTarget button per compass target at Start and routes
 * their events: a click sends the location's integer value to PageRoot.FindOffset and closes the
 * places slideout, and a drag scrolls ParentScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CompassTargetList : MonoBehaviour {
    public PageCompass PageRoot;
    public GameObject TargetButton;
    public ScrollRect ParentScrollRect;

    void Start() {
        foreach (LatitudeLongitudeAltitude target in Globals.Instance.Compass.AllTargets) {
            GameObject go = Instantiate(TargetButton);
            RectTransform rt = go.transform as RectTransform;
            rt.SetParent(transform);
            // SetParent keeps the world scale by default, which can change the local scale under a
            // scaled canvas, so the local scale is reset to one.
            rt.localScale = Vector3.one;

            CompassTarget compassTarget = go.GetComponent<CompassTarget>();
            compassTarget.BindTo(target);
            compassTarget.Click += new System.EventHandler<EventArgs<LocationEnum>>(compassTarget_Click);
            compassTarget.Drag += new System.EventHandler<EventArgs<PointerEventData>>(compassTarget_Drag);
        }   
    }

    void Update() {

    }

    void compassTarget_Drag(object sender, EventArgs<PointerEventData> e) {
        if (ParentScrollRect != null) {
            float ratio = ScreenMetrics.CanvasScaler.y / Screen.height;
            // The CanvasScaler.y terms cancel, so the scroll changes by delta.y / Screen.height: a
            // 50-pixel drag on a 1000-pixel screen moves the normalized position by 0.05.
            ParentScrollRect.verticalNormalizedPosition -= (e.Data.delta.y / ScreenMetrics.CanvasScaler.y) * ratio;
        }
    }

    void compassTarget_Click(object sender, EventArgs<LocationEnum> e) {
        PageRoot.FindOffset((int)e.Data);
        PageRoot.PlacesSlideoutUpdate(false);
    }
}
