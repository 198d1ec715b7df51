/*
 * Map pin UI. BindTo copies a location's name, label offset and first-slide thumbnail onto the
 * pin, and clicks on the pin or on its popup buttons are raised as events that carry the location.
 * Start hooks the optional line from the label to its map point, for the two-layer label setup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour {

    public LocationEnum MyLocation { get; set; }

    public GameObject ThumbParent;
    public Text ThumbText;
    public Image ThumbImage;
    public GameObject Popup;

    [Tooltip("set in script via MapData.LabelLocations")]
    public Vector2 LabelOffset;

    [Tooltip("Only used by 2 layer no-zoom labels. Demoed in Zoom2Layer.unity.")]
    public UiWorldLine LineToMap;

    [Tooltip("Only used by 2 layer no-zoom labels. Demoed in Zoom2Layer.unity.")]
    public Transform LocationOnMap;

    public event EventHandler<EventArgs> ClickMapMarker;
    public event EventHandler<EventArgs<LocationEnum>> ClickSlideshow;
    public event EventHandler<EventArgs<LocationEnum>> ClickDirections;

    void Start() {
        // The line target is set only when LocationOnMap is assigned; Start applies an offset from
        // the inspector, while BindTo applies one from data.
        if (LocationOnMap != null) LineToMap.LineInWorld = LocationOnMap;
        if (LabelOffset != Vector2.zero && LineToMap) LineToMap.UpdateOffset(LabelOffset);
    }

    void Update() {
    }

    public void BindTo(MapData locationData) {
        // does initial binding of datamodel to ui pin
        MyLocation = locationData.Location;
        name = locationData.DisplayName;
        ThumbText.text = locationData.DisplayName.PadBoth(20); // pad text so bubble calcs right
        // A zero offset means none, so the prefab's anchored position stays as it is.
        if (locationData.LabelOffset != Vector2.zero) {
            (ThumbParent.transform as RectTransform).anchoredPosition = locationData.LabelOffset;
            if(LineToMap) LineToMap.UpdateOffset(locationData.LabelOffset);
        }

        // FirstSlide reads slide 0, so the thumbnail is set only when slides exist.
        if (locationData.SlideshowSlides != null && locationData.SlideshowSlides.Count > 0) {
                ThumbImage.sprite = Globals.Instance.Cache.FirstSlide(locationData);
        }
    }

    public void ToggleVisibility() {
        SetVisibilityBubble(!Popup.activeSelf);
    }

    /// <summary>
    /// Hiding raises no event. Showing makes the pin the last sibling, so Unity UI draws it above
    /// the other pins.
    /// </summary>
    public void SetVisibilityBubble(bool isVisible) { 
        Popup.SetActive(isVisible);
        if (isVisible) { // tell parent only when on
            transform.SetAsLastSibling();
            if (ClickMapMarker != null) ClickMapMarker(this, new EventArgs());
        }
    }

    public void OnClickSlideshow() {
        // MyLocation tells listeners which pin's button was pressed.
        if (ClickSlideshow != null) ClickSlideshow(this, ClickSlideshow.Arg(MyLocation));
    }

    public void OnClickDirections() {
        if (ClickDirections != null) ClickDirections(this, ClickDirections.Arg(MyLocation));
    }

     
}
