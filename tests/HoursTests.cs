/*
 * Tests of GetBusinessHours. It fills the DeckHours and RestaurantHours texts from the
 * /api/1/hours answer when its Status is ok in any letter case, and stores the values in
 * PlayerPrefs. When the service fails or is not ok, it falls back to the stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Show the opening hours from the web service.</summary>
public class HoursTests : EngineTest
{
    /// <summary>
    /// Sets both texts to before, asks the web service once and waits until DeckHours changes; in
    /// the fallback tests, the stored value is what changes it.
    /// </summary>
    static Dictionary<string, Text> hoursFrom(Func<string, string> answer)
    {
        var texts = new[] { "DeckHours", "RestaurantHours" }.ToDictionary(key => key, key => Scenes.Label(key, null));
        foreach (Text text in texts.Values) text.text = "before";
        using (var server = new LocalServer(answer))
        {
            Globals.Instance.WebService.GetBusinessHours(texts);
            Assert.True(Engine.StepUntil(() => texts["DeckHours"].text != "before"));
            Assert.Equal("/api/1/hours", server.Requests.Single());
        }
        return texts;
    }

    [Fact]
    public void AnOkAnswerFillsTheTextsAndStoresThem()
    {
        Dictionary<string, Text> texts = hoursFrom(path => "{\n  \"Status\": \"ok\",\n  \"DeckHours\": \"9:30 AM - 11 PM\",\n  \"RestaurantHours\": \"11 AM - 2 PM\"\n}");

        Assert.Equal("9:30 AM - 11 PM", texts["DeckHours"].text);
        Assert.Equal("11 AM - 2 PM", texts["RestaurantHours"].text);
        Engine.Step();
        // One step after the answer, the coroutine host object is gone.
        Assert.Null(UnityEngine.Object.FindObjectOfType<CoroutinerInstance>());
        // PlayerPrefs are read after an engine reset, so the stored hours outlast it.
        Engine.Reset();
        Assert.Equal("9:30 AM - 11 PM", PlayerPrefs.GetString("DeckHours"));
        Assert.Equal("11 AM - 2 PM", PlayerPrefs.GetString("RestaurantHours"));
    }

    [Fact]
    public void WithTheServiceOffTheStoredValuesAreShown()
    {
        PlayerPrefs.SetString("DeckHours", "10 AM - 9 PM");
        // A 404 and a non-ok status both show the stored DeckHours and leave RestaurantHours,
        // which has nothing stored, untouched.
        foreach (string answer in new[] { null, "{\n  \"Status\": \"closed\",\n  \"DeckHours\": \"new\"\n}" })
        {
            Dictionary<string, Text> texts = hoursFrom(path => answer);

            Assert.Equal("10 AM - 9 PM", texts["DeckHours"].text);
            Assert.Equal("before", texts["RestaurantHours"].text);
        }
    }

    [Fact]
    public void StatusInAnyCaseAnEscapedNewlineAndAMissingKey()
    {
        Dictionary<string, Text> texts = hoursFrom(path => "{\n  \"Status\": \"OK\",\n  \"DeckHours\": \"9 AM\\n10 PM\"\n}");

        // The escaped newline in the JSON becomes a real line break, and the missing
        // RestaurantHours key gives an empty text.
        Assert.Equal("9 AM" + Environment.NewLine + "10 PM", texts["DeckHours"].text);
        Assert.True(string.IsNullOrEmpty(texts["RestaurantHours"].text));
    }
}
