/*
 * Tests of the compass page, opened through the app's menu from a fixed location fix. Tapping a
 * landmark or geocoding a home address sets Compass.TargetOffset, and a geocoder answer with no
 * results leaves it unchanged. The GPS status text explains a missing position, and the needle
 * follows true or magnetic heading. Geocoding answers come from a LocalServer, whose recorded
 * requests show the query that was sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Point the compass at a landmark or at home.</summary>
public class CompassTests : EngineTest
{
    /// <summary>
    /// The fix every compass test opens from; the expected bearings below are measured from it.
    /// </summary>
    static readonly LocationInfo needle = new LocationInfo { latitude = 47.6205f, longitude = -122.34929f };
    /// <summary>
    /// A geocoder answer with an empty result list, used for the no-location path.
    /// </summary>
    const string noLocation = "{\"results\": [], \"status\": \"ZERO_RESULTS\"}";

    /// <summary>
    /// Sets the last location before the app starts, switches to the compass page and runs one
    /// second so the page has started before it is looked up.
    /// </summary>
    static PageCompass openCompass()
    {
        Input.location.lastData = needle;
        StartApp().SwitchToPage(PageModel.PageSceneEnum.Compass);
        Engine.Run(1f);
        return Object.FindObjectOfType<PageCompass>();
    }

    [Fact]
    public void TappingALandmarkTurnsThePointerToItsBearingFromTheFix()
    {
        Input.location.isEnabledByUser = true;
        Input.location.status = LocationServiceStatus.Running;
        PageCompass page = openCompass();

        // Exactly one CompassTarget must have this name, or Single throws.
        Object.FindObjectsOfType<CompassTarget>().Single(t => t.name == "Mt. Rainier").OnClick();

        // The expected bearing from the fix to the landmark, within 0.01. After the tap the places
        // list closes and the status reads Loading....
        Assert.Equal(-151.736, page.Compass.TargetOffset, 0.01);
        Assert.False(page.PlacesSlideout.activeSelf);
        Assert.Equal("Loading...", page.GpsStatus.text);
    }

    [Fact]
    public void AHomeAddressFromTheGeocoderBecomesTheTarget()
    {
        PageCompass page = openCompass();
        var findHome = Object.FindObjectOfType<CompassFindHome>();
        // Spaces in the address are expected to be sent as plus signs in the query string.
        findHome.InputField.text = "400 Broad St";
        using (var server = new LocalServer(path => "{\"geometry\": {\"location\": {\"lat\": 47.61, \"lng\": -122.2}}}"))
        {
            findHome.FindHome();
            // TargetOffset starts at 0 here, so any change means the geocoded home has been
            // applied.
            Assert.True(Engine.StepUntil(() => page.Compass.TargetOffset != 0));
            Assert.Contains("address=400+Broad+St", server.Requests.Single());
        }
        Assert.Equal(-95.901, page.Compass.TargetOffset, 0.01);
        Assert.False(findHome.gameObject.activeSelf);
    }

    [Fact]
    public void AnAnswerWithoutALocationGivesNullAndKeepsTheTarget()
    {
        PageCompass page = openCompass();
        // A known landmark first gives a target that the failed lookup must leave as it is.
        page.FindOffset((int)LocationEnum.GumWall);
        float before = page.Compass.TargetOffset;
        // Starts non-null, so the null check below proves the callback ran and passed null.
        var answer = new LatitudeLongitudeAltitude("unset", 0, 0);
        bool answered = false;
        using (var server = new LocalServer(path => noLocation))
        {
            page.FindHome("Nowhere");
            Assert.True(Engine.StepUntil(() => server.Requests.Count == 1));
            // The server answers in turn, so this query is answered after the page's.
            Coroutiner.StartCoroutine(new Geocode().QueryAddress("Nowhere", lla => { answer = lla; answered = true; }));
            Assert.True(Engine.StepUntil(() => answered));
        }
        // A null answer, an unchanged target and an empty log: a ZERO_RESULTS answer is not
        // treated as an error.
        Assert.Null(answer);
        Assert.Equal(before, page.Compass.TargetOffset);
        Assert.Empty(Engine.Logged);
    }

    [Fact]
    public void StartGpsShowsWhyItHasNoPosition()
    {
        // Each call sets the location service state, builds a fresh compass scene and runs 25
        // seconds before reading the status text.
        string status(bool enabled, LocationServiceStatus state)
        {
            Input.location.isEnabledByUser = enabled;
            Input.location.status = state;
            PageCompass page = Scenes.Compass();
            Engine.Run(25f, 1f);
            return page.GpsStatus.text;
        }
        // Being disabled by the user wins over a running service. Stopped, a start still
        // Initializing after the run, and Failed each get their own text.
        Assert.Equal("GPS disabled", status(false, LocationServiceStatus.Running));
        Assert.Equal("No signal", status(true, LocationServiceStatus.Stopped));
        Assert.Equal("Timed Out", status(true, LocationServiceStatus.Initializing));
        Assert.Equal("Unable to determine location", status(true, LocationServiceStatus.Failed));
    }

    [Fact]
    public void TheNeedleFollowsTrueHeadingWhileLocationRunsElseMagnetic()
    {
        Input.compass.trueHeading = 90;
        Input.compass.magneticHeading = 30;
        Input.location.status = LocationServiceStatus.Running;
        Compass compass = Scenes.Compass().Compass;
        // With a 45-degree target offset, the pointer is expected at heading plus offset: 90 + 45
        // = 135.
        compass.TargetOffset = 45;

        Engine.Step(1f);
        Assert.Equal(90, compass.MagneticNeedle.rotation.eulerAngles.z, 0.01);
        Assert.Equal(135, compass.TargetPointer.rotation.eulerAngles.z, 0.01);

        // With the service stopped, the needle falls back to the magnetic heading of 30.
        Input.location.status = LocationServiceStatus.Stopped;
        Engine.Step(1f);
        Assert.Equal(30, compass.MagneticNeedle.rotation.eulerAngles.z, 0.01);
    }
}
