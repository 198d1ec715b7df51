using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// A place on the earth defined by latitude, longitude and altitude
public class LatitudeLongitudeAltitude {
  private const float earthRadiusMiles = 3961;
  private const float earthRadiusKilo = 6373;

  public LatitudeLongitudeAltitude(LocationData locationData)
    : this(locationData.Location, locationData.DisplayName, locationData.Latitude, locationData.Longitude) { }

  public LatitudeLongitudeAltitude(LocationEnum location, string displayName, float latitude, float longitude) {
    Location = location;
    DisplayName = displayName;
    // Latitude is stored in x and longitude in y; altitude in z is always 0 here.
    PositionLla = new Vector3(latitude, longitude, 0);
  }

  public LatitudeLongitudeAltitude(string displayName, float latitude, float longitude) {
    DisplayName = displayName;
    PositionLla = new Vector3(latitude, longitude, 0);
  }
  
  /// <summary>
  /// Casts by numeric value, so the two enums must keep matching values.
  /// </summary>
  public PageModel.SlideshowEnum Slideshow { get { return (PageModel.SlideshowEnum)Location; } }
  public LocationEnum Location { get; set; }

  public string DisplayName { get; set; }
  public float Latitude { get { return PositionLla.x; } }
  public float Longitude { get { return PositionLla.y; } }
  public Vector3 PositionLla { get; set; }

  /// <summary>
  /// Calculates the distance between two LatitudeLongitudeAltitudes for the
  /// purpose of relative direction, NOT A METRIC THAT ACCOUNTS FOR REFRACTION
  /// e.i. this is a bad metric for a real world expeirence, but a good 
  /// metric for spatial awareness. Do NOT use this metric to measure the 
  /// distance between two lat-longs or adjust the Unity Hierarchy(world space) 
  /// geospacially to another location in the real world.
  /// </summary>
  public float DistanceFrom(Vector3 lla) {
    return distanceLlaOverSurface(lla, PositionLla);
  }

  /// <summary>
  /// Calculates the bearing between two LatitudeLongitudeAltitudes for the
  /// purpose of precisely matching the direction, NOT A METRIC THAT ACCOUNTS
  /// FOR REFRACTION e.i. this is a bad metric for a real world expeirence, but
  /// a good metric for spatial awareness. Do NOT use this metric to adjust the
  /// Unity Hierarchy(world space) geospacially to another location in the real
  /// world.
  /// </summary>
  public float BearingFrom(Vector3 start) {
    return initialBearing(start, PositionLla);
  }

  /// <summary>
  /// https://www.movable-type.co.uk/scripts/latlong.html
  /// </summary>
  private float distanceLlaOverSurface(Vector3 lla1, Vector3 lla2) {
      float lat1Rad = lla1.x * Mathf.Deg2Rad,
                lat2Rad = lla2.x * Mathf.Deg2Rad,
                latDeltaRad = (lla2.x - lla1.x) * Mathf.Deg2Rad,
                longDeltaRad = (lla2.y - lla1.y) * Mathf.Deg2Rad;

      // Haversine: a is the square of half the chord and c is the central angle in radians.
      float dlat2sin = Mathf.Pow(Mathf.Sin(latDeltaRad / 2), 2),
                dlon2sin = Mathf.Pow(Mathf.Sin(longDeltaRad / 2), 2),
                a = dlat2sin + Mathf.Cos(lat1Rad) * Mathf.Cos(lat2Rad) * dlon2sin,
                c = 2 * Mathf.Atan2(Mathf.Sqrt(a), Mathf.Sqrt(1 - a));
      // Result is in miles. Points 1° of latitude apart give c ≈ 0.01745 and about 69.1 miles.
      return earthRadiusMiles * c;
  }

  /// <summary>
  /// https://www.movable-type.co.uk/scripts/latlong.html
  /// </summary>
  private float initialBearing(Vector3 start, Vector3 end) {
    float startLat = start.x * Mathf.Deg2Rad,
              endLat = end.x * Mathf.Deg2Rad,
              startLong = start.y * Mathf.Deg2Rad,
              endLong = end.y * Mathf.Deg2Rad;

    float y = Mathf.Sin(endLong - startLong) * Mathf.Cos(endLat),
              x = Mathf.Cos(startLat) * Mathf.Sin(endLat) - Mathf.Sin(startLat) * Mathf.Cos(endLat) * Mathf.Cos(endLong - startLong),
              brng = -1 * Mathf.Atan2(y, x) * Mathf.Rad2Deg;
    return brng;
  }

  public static IEnumerator StartGps(Text statusText, Action callbackOnSuccess) {
    if(!Input.location.isEnabledByUser) {
        statusText.text = "GPS disabled";
        yield break;
    }

    // Desired accuracy and update distance, both in meters.
    Input.location.Start(.1f,.1f); // meters, meters
    // Waits one frame so the service status can leave its initial state before it is read.
    yield return null;
    if (Input.location.status == LocationServiceStatus.Stopped) {
        statusText.text = "No signal";
        yield break;
    }

    // Allows about 20 seconds, checked once a second.
    int maxWait = 20;
    while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) {
        statusText.text = "Initializing...";
        yield return new WaitForSeconds(1);
        maxWait--;
    }

    if (maxWait < 1) {
        statusText.text = "Timed Out";
        yield break;
    }

    if (Input.location.status == LocationServiceStatus.Failed) {
        statusText.text = "Unable to determine location";
        yield break;
    }

    statusText.text = "Loading...";
    // The callback runs only on this success path. Every failure path returns with an error left
    // in statusText.
    callbackOnSuccess();
  } 
}
