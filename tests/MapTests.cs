/*
 * Tests of the map screens. GoogleMap shows an offline texture or a static map requested from the
 * server, and MapMarker places labelled markers for the NearNeedle targets. GoogleMapGrid
 * downloads grid cells once and then reads them from the Maps cache. PinchZoom changes an
 * orthographic camera's size within bounds, and UiWorldLine links canvas labels to world pins.
 * Requests go to a LocalServer, and two tests run under a comma-decimal locale to check that
 * numbers in URLs still use dots.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Show the landmarks near the needle on the map.</summary>
public class MapTests : EngineTest
{
    /// <summary>
    /// A 1024 by 1024 PNG that every server answer returns, so a width of 1024 shows that a
    /// download arrived.
    /// </summary>
    static readonly byte[] png = new Texture2D(1024, 1024).EncodeToPNG();

    /// <summary>
    /// The GameObject stays inactive while GoogleMap's fields are set, so its Awake and OnEnable
    /// run only once the size, center and empty marker and path lists are in place.
    /// </summary>
    static GoogleMap buildMap(bool offline)
    {
        var go = Scenes.Ui("Map", null, typeof(Image));
        go.SetActive(false);
        ((RectTransform)go.transform).sizeDelta = new Vector2(1024, 1024);
        var map = go.AddComponent<GoogleMap>();
        map.IsOnlyOfflineMap = offline;
        map.MapZoom13 = new Texture2D(1024, 1024);
        map.centerLocation = new GoogleMapLocation { latitude = 47.6205f, longitude = -122.34929f };
        map.markers = new GoogleMapMarker[0];
        map.paths = new GoogleMapPath[0];
        go.SetActive(true);
        return map;
    }

    [Fact]
    public void MarkersOfTheNearNeedleTargetsAreLabelledAndPlacedOnTheOfflineMap()
    {
        GoogleMap map = buildMap(true);
        // With autoLocateCenter off, the center stays at the fix set in buildMap.
        map.autoLocateCenter = false;
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // The marker template sits under an inactive root. Its thumb parent starts at (0, 40), and
        // its line ends at the thumb text.
        var template = Scenes.Ui("Marker", prefabs.transform, typeof(MapMarker)).GetComponent<MapMarker>();
        template.ThumbParent = Scenes.Ui("ThumbParent", template.transform);
        ((RectTransform)template.ThumbParent.transform).anchoredPosition = new Vector2(0, 40);
        template.ThumbText = Scenes.Label("ThumbText", template.ThumbParent.transform);
        template.ThumbImage = Scenes.Ui("ThumbImage", template.ThumbParent.transform, typeof(Image)).GetComponent<Image>();
        template.Popup = Scenes.Ui("Popup", template.transform);
        template.LineToMap = Scenes.Ui("Line", template.transform, typeof(UiWorldLine)).GetComponent<UiWorldLine>();
        template.LineToMap.LineInCanvas = (RectTransform)template.ThumbText.transform;
        // An orthographic camera with PinchZoom, used below to turn label screen positions into
        // world points.
        var camera = new GameObject("Camera", typeof(Camera), typeof(PinchZoom)).GetComponent<Camera>();
        camera.orthographic = true;

        // One marker per NearNeedle target: each is bound to its target, placed at the target's
        // image coordinates, and given a world pin at those coordinates divided by 50.
        var markers = Globals.Instance.NearNeedle.AllTargets.Select(target =>
        {
            MapMarker marker = UnityEngine.Object.Instantiate(template);
            marker.transform.SetParent(map.transform, false);
            marker.BindTo(target);
            ((RectTransform)marker.transform).anchoredPosition = map.ToImageCoords(target.Latitude, target.Longitude);
            marker.LocationOnMap = new GameObject(target.DisplayName + " Pin").transform;
            marker.LocationOnMap.position = (Vector3)(map.ToImageCoords(target.Latitude, target.Longitude) / 50);
            return marker;
        }).ToList();
        // A marker with no line and with a label offset, to check that neither causes a logged
        // error.
        MapMarker lineless = UnityEngine.Object.Instantiate(template);
        lineless.transform.SetParent(map.transform, false);
        lineless.LineToMap = null;
        lineless.LabelOffset = new Vector2(10, 0);
        Engine.Step();

        Assert.DoesNotContain(Engine.Logged, line => line.StartsWith("Error"));
        // In offline mode, MapZoom13 is shown as the map sprite.
        Assert.Same(map.MapZoom13, map.GetComponent<Image>().sprite.texture);
        Assert.Equal(11, markers.Count);
        // There are eleven targets, ending with these three in this order.
        Assert.Equal(new[] { "Emerald City Trolley", "Pacific Science Center", "RenteTo" }, markers.Skip(8).Select(m => m.name));
        MapMarker renteTo = markers[10], siff = markers.Single(m => m.name == "SIFF"), mohai = markers.Single(m => m.name == "MOHAI");
        // RenteTo's text is padded with six ordinary spaces before and seven non-breaking spaces
        // after. Its thumb parent moves to (50, -80), while SIFF keeps the template's (0, 40).
        Assert.Equal(new string(' ', 6) + "RenteTo" + new string('\u00A0', 7), renteTo.ThumbText.text);
        Assert.NotNull(renteTo.ThumbImage.sprite);
        Assert.Equal(new Vector2(50, -80), ((RectTransform)renteTo.ThumbParent.transform).anchoredPosition);
        Assert.Equal(new Vector2(0, 40), ((RectTransform)siff.ThumbParent.transform).anchoredPosition);
        Assert.Equal(Vector2.zero, ((RectTransform)renteTo.transform).anchoredPosition);
        Vector2 at = ((RectTransform)mohai.transform).anchoredPosition;
        // MOHAI's image position relative to the map center, within half a unit.
        Assert.Equal(118.05, at.x, 0.5);
        Assert.Equal(96.9, at.y, 0.5);

        // Each marker's line runs from its own pin to its own label.
        Engine.Step();
        foreach (MapMarker marker in new[] { renteTo, mohai })
        {
            LineRenderer line = marker.LineToMap.GetComponent<LineRenderer>();
            Vector3 labelEnd = camera.ScreenToWorldPoint(marker.ThumbText.transform.position);
            // Both ends of the line sit at z = -1: the pin position plus Vector3.back, and the
            // label's world point from the camera with its z replaced.
            Assert.Equal(marker.LocationOnMap.position + Vector3.back, line.GetPosition(0));
            Assert.Equal(new Vector3(labelEnd.x, labelEnd.y, -1), line.GetPosition(1));
        }
    }

    [Fact]
    public void AGridCellIsDownloadedOnceAndThenReadFromTheCache()
    {
        using (var server = new LocalServer(path => png))
        {
            Func<GoogleMapGrid> grid = () =>
            {
                var g = Scenes.Ui("Grid", null, typeof(GoogleMapGrid)).GetComponent<GoogleMapGrid>();
                // A single 1 by 1 grid over 47.5 to 48 and -122.5 to -122, so its one cell is
                // centred at the midpoints 47.75 and -122.25.
                g.GridSize = new GridPosition(1, 1);
                g.EdgesMin = new LatLong(47.5, -122.5);
                g.EdgesMax = new LatLong(48, -122);
                return g;
            };
            GoogleMapGrid first = grid();
            // Under a comma locale, the cell is still requested with dots and is saved as
            // Maps/map00.png.
            InCommaLocale(() => Assert.True(Engine.StepUntil(() => File.Exists(Path.Combine(DataPath, "Maps", "map00.png")))));
            Assert.Equal(1024, first.GetComponentInChildren<RawImage>().texture.width);
            Assert.Contains("center=47.75,-122.25&zoom=16", server.Requests.Single());

            // A new grid made after the first is destroyed reads the saved file, and the server
            // still has only one request.
            UnityEngine.Object.Destroy(first.gameObject);
            GoogleMapGrid second = grid();
            Engine.Step();
            RawImage cell = second.GetComponentInChildren<RawImage>();
            Assert.True(Engine.StepUntil(() => cell.texture != null));
            Assert.Equal(1024, cell.texture.width);
            Assert.Single(server.Requests);
        }
    }

    [Fact]
    public void OnlineRefreshRequestsTheStaticMapOfItsMarkersAndPaths()
    {
        using (var server = new LocalServer(path => png))
        {
            GoogleMap map = buildMap(false);
            // With doubleResolution, the 1024 by 1024 image is requested as size 512x512 with
            // scale=2.
            map.doubleResolution = true;
            // With no offline texture, the shown sprite must come from the download.
            map.MapZoom13 = null;
            map.markers = new[] { new GoogleMapMarker { size = GoogleMapMarker.GoogleMapMarkerSize.Mid, color = GoogleMapColor.red, label = "R",
                locations = new[] { new GoogleMapLocation { latitude = 47.6205f, longitude = -122.34929f } } } };
            map.paths = new[] { new GoogleMapPath { weight = 3, color = GoogleMapColor.blue, fill = true, fillColor = GoogleMapColor.yellow,
                locations = new[] { new GoogleMapLocation { address = "5th Ave N & Broad St" }, new GoogleMapLocation { latitude = 47.62f, longitude = -122.35f } } } };
            bool completed = false;
            map.RefreshCompleted += (s, e) => completed = true;

            InCommaLocale(() => Assert.True(Engine.StepUntil(() => completed)));
            string request = server.Requests.Single();
            Assert.StartsWith("/maps/api/staticmap?&size=512x512&scale=2&maptype=roadmap&sensor=false&markers=", request);
            var query = System.Web.HttpUtility.ParseQueryString(request.Substring(request.IndexOf('?')));
            // Marker parameters are joined with bars in size, color, label, location order. The
            // path puts weight, color and fill color before its locations, with an address as text
            // and a point as latitude,longitude.
            Assert.Equal("size:mid|color:red|label:R|47.6205,-122.34929", query["markers"]);
            Assert.Equal("weight:3|color:blue|fillcolor:yellow|5th Ave N & Broad St|47.62,-122.35", query["path"]);
            Assert.Equal(1024, map.GetComponent<Image>().sprite.texture.width);
        }
    }

    [Fact]
    public void APinchZoomsWithinItsBoundsWithPanningOff()
    {
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.orthographic = true;
        var zoom = camera.gameObject.AddComponent<PinchZoom>();
        // Zoom bounds: 1 is the smallest orthographic size a pinch can reach and 10 the largest.
        zoom.orthoMinZoom = 1;
        zoom.orthoMaxZoom = 10;
        zoom.Pannable = Scenes.Ui("Map", null, typeof(ScrollRect)).GetComponent<ScrollRect>();
        // A UiWorldLine destroyed before pinching, so the zoom runs with a removed line; its
        // renderer's width is read afterwards.
        var removedLine = Scenes.Ui("Line", null, typeof(UiWorldLine)).GetComponent<UiWorldLine>();
        removedLine.LineWidths = Vector2.one;
        removedLine.LineInCanvas = (RectTransform)removedLine.transform;
        LineRenderer removedRenderer = removedLine.GetComponent<LineRenderer>();
        Engine.Step();
        UnityEngine.Object.Destroy(removedLine.gameObject);
        // Two touches move apart horizontally by spread each, from 300 and 700 at y 500; a
        // negative spread brings them together. Returns the camera size after one frame.
        Func<float, float> pinch = spread =>
        {
            Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(300 - spread, 500), deltaPosition = new Vector2(-spread, 0) },
                                    new Touch { phase = TouchPhase.Moved, position = new Vector2(700 + spread, 500), deltaPosition = new Vector2(spread, 0) } };
            Engine.Step();
            return camera.orthographicSize;
        };

        // Spreads of 1 and 3 give sizes 5 and 2. A spread of 100 hits the minimum of 1 and -100
        // the maximum of 10, and panning is off while two fingers move.
        Assert.Equal(5, pinch(1));
        Assert.Equal(2, pinch(3));
        Assert.Equal(1, pinch(100));
        Assert.False(zoom.Pannable.enabled);
        Assert.Equal(10, pinch(-100));
        // With no touches, panning is on again.
        Input.touches = new Touch[0];
        Engine.Step();
        Assert.True(zoom.Pannable.enabled);
        // The removed line's renderer width is expected at 0.
        Assert.Equal(0, removedRenderer.startWidth);

        // A backdrop sized to a perspective camera is left as it is.
        camera.orthographic = false;
        GameObject backdrop = Scenes.Ui("Backdrop", null);
        backdrop.SetActive(false);
        // ScaleToCamera is added while the backdrop is inactive, so its zoomingCamera is set
        // before it starts.
        backdrop.AddComponent<ScaleToCamera>().zoomingCamera = zoom;
        backdrop.SetActive(true);
        pinch(3);
        Assert.DoesNotContain(Engine.Logged, line => line.StartsWith("Error"));
    }

    [Fact]
    public void AWorldLineWithoutAZoomMovesItsLabelWithItsTargetFromWhereTheLabelStood()
    {
        new GameObject("Camera", typeof(Camera));
        var label = (RectTransform)Scenes.Ui("Label", null).transform;
        // The label starts at (300, 200) before the line has a world end.
        label.position = new Vector3(300, 200, 0);
        var line = Scenes.Ui("Line", null, typeof(UiWorldLine)).GetComponent<UiWorldLine>();
        line.LineInCanvas = label;
        Engine.Step();

        // The pin is 5 units along x, and with no PinchZoom in the scene the label is expected to
        // move by the same 5 units, to (305, 200).
        line.LineInWorld = new GameObject("Pin").transform;
        line.LineInWorld.position = new Vector3(5, 0, 0);
        Engine.Step();

        Assert.Equal(new Vector3(305, 200, 0), label.position);
        Assert.DoesNotContain(Engine.Logged, l => l.StartsWith("Error"));
    }
}
