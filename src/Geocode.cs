/*
 * Queries the Google Maps Geocoding JSON endpoint for an address inside a Unity coroutine and
 * hands a LatitudeLongitudeAltitude to a callback. The response is not parsed as JSON: firstNodeOf
 * cuts out the first "location" object up to its closing brace, and getLatLongFromJson pulls every
 * number from that snippet with a regex, taking the first as latitude and the second as longitude.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

// get the latitude and longitude of an address from www.google.com/maps
public class Geocode {
    private const string GoogleMapsApiKey = "YOUR_GOOGLE_MAPS_API_KEY";

    public IEnumerator QueryAddress(string address, System.Action<LatitudeLongitudeAltitude> action) {
        // An empty or null address ends the coroutine without ever invoking the callback.
        if (string.IsNullOrEmpty(address))
            yield break;

        string parameters = string.Format("address={0}&key={1}", WWW.EscapeURL(address), GoogleMapsApiKey);
        string geocodeUrl = string.Format("https://maps.googleapis.com/maps/api/geocode/{0}?{1}", "json", parameters);
        WWW response = new WWW(geocodeUrl);
        yield return response;
        List<float> latLong = getLatLongFromJson(response.text);
        // The callback receives null when the response has no location node.
        LatitudeLongitudeAltitude lla = latLong != null
                                                  ? new LatitudeLongitudeAltitude(address, latLong[0], latLong[1])
                                                  : null;
       
        action(lla);

        yield return null;
    }

    private List<float> getLatLongFromJson(string json) {
        string latLong = firstNodeOf(json, "location");

        if (latLong == null)
            return null;

        Regex regex = new Regex(@"-*[0-9]+\.*[0-9]*");
        Match match = regex.Match(latLong);

        List<float> latLongList = new List<float>();
        while (match.Success) {
            latLongList.Add(float.Parse(match.Value, CultureInfo.InvariantCulture));
            match = match.NextMatch();
        }
        return latLongList;
    }

    private string firstNodeOf(string source, string key) {
        key = string.Format("\"{0}\"", key);
        var first = source.IndexOf(key);

        if (first <= 0)
            return null;

        var begin = source.Substring(first);
        // Cuts at the first closing brace after the key, e.g. "location" : { "lat" : 1.5, "lng" :
        // -2.25 } yields that text, which the regex then splits into 1.5 and -2.25.
        first = begin.IndexOf("}") + 1;
        return begin.Substring(0, first);
    }
}
