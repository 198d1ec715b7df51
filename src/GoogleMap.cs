/*
 * Shows a map as a sprite on this object's UI Image. The image comes either from three preassigned
 * textures chosen by zoom or from a Google Static Maps request built from the center, size, type,
 * markers and paths. Awake applies the texture for the initial zoom, and setting CurrentZoom swaps
 * it. Refresh raises RefreshCompleted at once when offline; otherwise a coroutine downloads the
 * image, applies it, then raises the event. SetMapTexture also records the pixel corners and
 * degree spans that ToImageCoords needs, so ToImageCoords gives meaningful results only after an
 * accepted texture.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class GoogleMap : MonoBehaviour
{
    /// <summary>
    /// The enum name is lowercased into the maptype parameter, e.g. Hybrid becomes "hybrid".
    /// </summary>
    public enum MapType
    {
        RoadMap,
        Satellite,
        Terrain,
        Hybrid

    }

    public bool loadOnStart = true;
    public bool autoLocateCenter = true;
    public GoogleMapLocation centerLocation;
    public MapType mapType;
    public int size = 512;
    public bool doubleResolution = false;
    public GoogleMapMarker[] markers;
    public GoogleMapPath[] paths;

    public Texture2D MapZoom13;
    public Texture2D MapZoom14;
    public Texture2D MapZoom15;
    [Tooltip("When true, Google maps API isn't queried, only the mapZoom13-14 textures above are used")]
    public bool IsOnlyOfflineMap;

    public event EventHandler<EventArgs> RefreshCompleted;

    /// <summary>
    /// Map zoom between 13 and 15 - will match texture
    /// </summary>
    [SerializeField]
    private int zoom = 13;
    /// <summary>
    /// Setting the same value does nothing; 13 to 15 swap the offline texture, and other values are
    /// only stored.
    /// </summary>
    public int CurrentZoom
    {
        get { return zoom; }
        set
        {
            if (zoom == value) return;
            zoom = value;
            choseOfflineMap(value);
        }
    }

    /// <summary>
    /// Zoom levels outside 13 to 15 leave the current sprite and the spans from earlier calls
    /// untouched.
    /// </summary>
    void choseOfflineMap(int zoomLevel)
    {
        switch (zoomLevel)
        {
            case 13:
                SetMapTexture(MapZoom13);
                break;
            case 14:
                SetMapTexture(MapZoom14);
                break;
            case 15:
                SetMapTexture(MapZoom15);
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Corners of the image in local pixels around its center, and the degree spans it covers; all
    /// are written only by SetMapTexture.
    /// </summary>
    Vector2 PixelSW;
    Vector2 PixelNE;
    float latitudeRange;
    float longitudeRange;

    void Awake()
    {
        choseOfflineMap(CurrentZoom);
    }

    // Use this for initialization
    void Start()
    {
        if (loadOnStart) Refresh();
    }

    public void OnRefreshCompleted()
    {
        if (RefreshCompleted != null)
            RefreshCompleted(this, new EventArgs());
    }

    public void Refresh()
    {
        // This only logs; the refresh still proceeds.
        if (autoLocateCenter && markers.Length == 0 && paths.Length == 0)
        {
            Debug.LogError("Auto Center will only work if paths or markers are used.");
        }
        // Offline mode raises the event synchronously and does not touch the texture, since Awake
        // and the zoom setter already applied it.
        if(IsOnlyOfflineMap)
        {
            OnRefreshCompleted();
        }
        else StartCoroutine(_Refresh());
    }

    IEnumerator _Refresh()
    {
        var url = "http://maps.googleapis.com/maps/api/staticmap";
        var qs = "";

        // With autoLocateCenter no center or zoom is sent, so the service fits the view around the
        // markers and paths.
        if (!autoLocateCenter)
        {
            // A non-empty address takes priority over the coordinates.
            if (centerLocation.address != "")
                qs += "center=" + WWW.EscapeURL(centerLocation.address);
            else
                qs += "center=" + WWW.UnEscapeURL(string.Format(CultureInfo.InvariantCulture, "{0},{1}", centerLocation.latitude, centerLocation.longitude));

            qs += "&zoom=" + zoom.ToString();
        }

        // The map is always square, e.g. size 512 gives "512x512"; scale 2 doubles the returned
        // pixel dimensions.
        qs += "&size=" + WWW.UnEscapeURL(string.Format("{0}x{0}", size));
        qs += "&scale=" + (doubleResolution ? "2" : "1");
        qs += "&maptype=" + mapType.ToString().ToLower();

        var usingSensor = false;
        qs += "&sensor=" + (usingSensor ? "true" : "false");

        // Each marker becomes its own markers parameter: style fields first, then its locations
        // separated by "|". Coordinates use invariant formatting, so the decimal separator is
        // always a dot.
        foreach (GoogleMapMarker i in markers)
        {
            qs += "&markers=" + string.Format(
                "size:{0}|color:{1}|label:{2}",
                i.size.ToString().ToLower(),
                i.color,
                i.label
            );
            foreach (GoogleMapLocation loc in i.locations)
            {
                if (!string.IsNullOrEmpty(loc.address))
                    qs += "|" + WWW.EscapeURL(loc.address);
                else
                    qs += "|" + WWW.UnEscapeURL(string.Format(CultureInfo.InvariantCulture, "{0},{1}", loc.latitude, loc.longitude));
            }
        }

        foreach (GoogleMapPath i in paths)
        {
            qs += "&path=" + string.Format(
                "weight:{0}|color:{1}",
                i.weight,
                i.color
            );

            // fillcolor is sent only when fill is set, whatever fillColor holds.
            if (i.fill)
            {
                qs += "|fillcolor:" + i.fillColor;
            }

            foreach (GoogleMapLocation loc in i.locations)
            {
                if (!string.IsNullOrEmpty(loc.address))
                    qs += "|" + WWW.EscapeURL(loc.address);
                else
                    qs += "|" + WWW.UnEscapeURL(string.Format(CultureInfo.InvariantCulture, "{0},{1}", loc.latitude, loc.longitude));
            }
        }

        // The yield resumes once the download ends. The texture then goes to SetMapTexture, which
        // ignores it if it is narrower than 1024 pixels.
        var req = new WWW(url + "?" + qs);
        yield return req;
        SetMapTexture(req.texture);

        // The event is raised whether or not the texture was accepted.
        OnRefreshCompleted();
    }

    /// <summary>
    /// Returns a fixed 1024 square rect without changing the sprite or spans when the texture is
    /// null or under 1024 pixels wide. Otherwise it wraps the whole texture in a center-pivot
    /// sprite at 100 pixels per unit and recomputes the bounds used by ToImageCoords.
    /// </summary>
    Rect SetMapTexture(Texture2D texture)
    {
        if (texture == null || texture.width < 1024)
            return new Rect(0, 0, 1024, 1024);
        var rect = new Rect(0, 0, texture.width, texture.height);
        var sprite = Sprite.Create(
            texture,
            rect,
            new Vector2(0.5f, 0.5f),
            100
        );

        GetComponent<UnityEngine.UI.Image>().sprite = sprite;

        // Bounds come from the RectTransform size, not the texture: a 640x640 rect gives SW
        // (-320,-320) and NE (320,320).
        var size = GetComponent<RectTransform>().sizeDelta;
        PixelSW = new Vector2(-size.x / 2, -size.y / 2);
        PixelNE = new Vector2(size.x / 2, size.y / 2);

        // HACK: estimate global variables for zoom 14 maps
        longitudeRange = 5 * (360 / Mathf.Pow(2, zoom));
        longitudeRange *= 0.5f;
        if (zoom == 15)
        {
            latitudeRange = 0.018539429f;
        }
        else if (zoom == 14)
        {
            latitudeRange = 0.037078857f;
            longitudeRange = 0.055198670f;
        }
        else if (zoom == 13)
        {
            latitudeRange = 0.07429886f;
        }
        return rect;
    }

    /// <summary>
    /// Each offset from the center is divided by its span and shifted by 0.5, so the center maps to
    /// the middle. For example, center longitude plus a quarter span gives 0.75, which is 160 on a
    /// 640-wide rect. Mathf.Lerp clamps its factor to 0–1, so points outside the span land on the
    /// edge.
    /// </summary>
    public Vector2 ToImageCoords(float latitude, float longitude)
    {
        var longitudePercent = (longitude - centerLocation.longitude) / (longitudeRange);
        longitudePercent += 0.5f;
        var px = Mathf.Lerp(PixelSW.x, PixelNE.x, longitudePercent);

        var latitudePercent = (latitude - centerLocation.latitude) / latitudeRange;
        latitudePercent += 0.5f;
        var py = Mathf.Lerp(PixelSW.y, PixelNE.y, latitudePercent);


        return new Vector2(px, py);
    }

    public void CenterMap()
    {
        // Applies a fixed default anchored position.
        CenterMap(new Vector2(169, 180));
    }

    public void CenterMap(Vector2 centerOn)
    {
        // The as-cast gives null when the transform is not a RectTransform, so the next line
        // throws.
        var _trans = transform as RectTransform;
        _trans.anchoredPosition = centerOn;

    }
}
