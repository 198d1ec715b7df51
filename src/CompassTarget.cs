/*
 * A list button bound to one location: BindTo sets its object name and label, a click raises Click
 * with the location's enum value (so BindTo must come first), and a drag forwards Unity's pointer
 * data through Drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CompassTarget : MonoBehaviour, IDragHandler {
    public Text ButtonText;
    protected LatitudeLongitudeAltitude lla;

    public event System.EventHandler<EventArgs<LocationEnum>> Click;

    public void BindTo(LatitudeLongitudeAltitude llaData) {
        lla = llaData;
        name = llaData.DisplayName;
        ButtonText.text = llaData.DisplayName;
    }

    public void OnClick() {
        if (Click != null) {
            Click(this, Click.Arg(this.lla.Location));
        }
    }

    public event System.EventHandler<EventArgs<PointerEventData>> Drag;
    public void OnDrag(PointerEventData eventData) {
        if (Drag != null) {
            Drag(this, Drag.Arg(eventData));
        }
    }
}
