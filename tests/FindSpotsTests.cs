/*
 * Tests of collecting find spots by position. A GPSLocation reads Input.location, and when the fix
 * comes near one of four spots, that spot's flag in the comma-separated PlayerPrefs key _collect
 * turns to 1. The MyCollection lists are filled, and a CollectionChecker gives the matching Find
 * Spots button its active sprite. The tests also check the ferry-route flag and how starting the
 * GPS times out and retries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Collect the find spots by walking to them.</summary>
public class FindSpotsTests : EngineTest
{
    /// <summary>
    /// MyCollection's lists are static, so each test starts them empty.
    /// </summary>
    public FindSpotsTests()
    {
        MyCollection.CollectedItems = new List<string>();
        MyCollection.CollectedItemNames = new List<string>();
    }

    /// <summary>
    /// Enables location, sets its status and a first fix, then creates a GPSLocation and steps once
    /// so it starts with that state.
    /// </summary>
    static GPSLocation startGps(LocationServiceStatus status, float latitude = 47.65f, float longitude = -122.30f)
    {
        Input.location.isEnabledByUser = true;
        Input.location.status = status;
        moveTo(latitude, longitude);
        var gps = new GameObject("GPS", typeof(GPSLocation)).GetComponent<GPSLocation>();
        Engine.Step();
        return gps;
    }

    static void moveTo(float latitude, float longitude)
    {
        Input.location.lastData = new LocationInfo { latitude = latitude, longitude = longitude };
    }

    /// <summary>The Find Spots page: its four buttons under the Canvas and the CollectionChecker.</summary>
    static Image[] findSpotsPage(out CollectionChecker checker)
    {
        // Buttons are named and ordered like the four flags in _collect: Aquarium, Needle, Pike,
        // Totem. Each button gets a 4x4 active sprite at the same index.
        Transform canvas = Scenes.Ui("Canvas", null).transform;
        Image[] buttons = new[] { "Aquarium", "Needle", "Pike", "Totem" }.Select(n => Scenes.Ui(n, canvas, typeof(Image)).GetComponent<Image>()).ToArray();
        checker = new GameObject("Checker", typeof(CollectionChecker)).GetComponent<CollectionChecker>();
        checker._spritesActive = buttons.Select(b => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero)).ToList();
        return buttons;
    }

    [Fact]
    public void WalkingOntoAnArPointCollectsStoresAndShowsIt()
    {
        CollectionChecker checker;
        Image[] buttons = findSpotsPage(out checker);
        GPSLocation gps = startGps(LocationServiceStatus.Running);
        Engine.Run(2);
        // Before any spot is reached, every flag is stored as 0.
        Assert.Equal("0,0,0,0", PlayerPrefs.GetString("_collect"));

        // A fix close to the Needle spot. Six seconds later flag 1 is set, giving 0,1,0,0, and
        // only button 1 shows sprite 1.
        moveTo(47.620506f, -122.34927f);
        Engine.Run(6);

        Assert.Equal("0,1,0,0", PlayerPrefs.GetString("_collect"));
        Assert.Equal(new[] { "0", "1", "0", "0" }, MyCollection.CollectedItems);
        Assert.Same(checker._spritesActive[1], buttons[1].overrideSprite);
        Assert.Same(checker._spritesActive[1], buttons[1].sprite);
        Assert.Null(buttons[0].overrideSprite);
        Assert.False(gps.isOnFerry);
    }

    [Fact]
    public void SpotsCollectedInAnEarlierSessionStayCollected()
    {
        // Flags saved by an earlier session, with Needle and Totem collected.
        PlayerPrefs.SetString("_collect", "0,1,0,1");
        startGps(LocationServiceStatus.Running);
        Engine.Run(2);
        Assert.Equal("0,1,0,1", PlayerPrefs.GetString("_collect"));

        CollectionChecker checker;
        Image[] buttons = findSpotsPage(out checker);
        Engine.Step();
        Assert.Same(checker._spritesActive[1], buttons[1].overrideSprite);
        // Names come from the flags in button order: indexes 1 and 3 give Needle and Totem.
        Assert.Equal(new[] { "Needle", "Totem" }, MyCollection.CollectedItemNames);

        // Just north of Pike, out of the Aquarium's range.
        moveTo(47.6115f, -122.3415f);
        Engine.Run(2);
        // Pike, index 2, is added while the earlier flags are kept.
        Assert.Equal("0,1,1,1", PlayerPrefs.GetString("_collect"));
    }

    [Fact]
    public void BeingOnTheFerryRouteIsTold()
    {
        GPSLocation gps = startGps(LocationServiceStatus.Running);
        Engine.Run(2);
        Assert.False(gps.isOnFerry);

        // A fix on the ferry route turns isOnFerry on within two seconds.
        moveTo(47.603035f, -122.38521f);
        Engine.Run(2);

        Assert.True(gps.isOnFerry);
    }

    [Fact]
    public void StartingGpsTimesOutAfter20SecondsAndRetriesAFailureAfter30()
    {
        // A service that never leaves Initializing: no timeout at 19.5 seconds, a logged Timed out
        // by 20.5, and no location data.
        GPSLocation waiting = startGps(LocationServiceStatus.Initializing);
        Engine.Run(19.5f);
        Assert.DoesNotContain("Log: Timed out", Engine.Logged);
        Engine.Run(1);
        Assert.Contains("Log: Timed out", Engine.Logged);
        Assert.False(waiting.haveLocationData);
        // After stopping, 40 more seconds pass without a restart, so a timeout is not retried.
        Input.location.Stop();
        Engine.Run(40);
        Assert.False(Input.location.isStarted);

        // A Failed start is retried. 29.5 seconds after stopping, the service is still off; by
        // 30.5 it has started again, and with the status now Running, data arrives.
        GPSLocation failing = startGps(LocationServiceStatus.Failed);
        Assert.True(Input.location.isStarted);
        Input.location.Stop();
        Input.location.status = LocationServiceStatus.Running;
        Engine.Run(29.5f);
        Assert.False(Input.location.isStarted);
        Engine.Run(1);
        Assert.True(Input.location.isStarted);
        Assert.True(failing.haveLocationData);
    }
}
