/*
 * Provides screen helpers: IsSmallScreen computes and caches whether the diagonal is at most 6
 * inches, and MonitorOrientation is an endless coroutine that calls back whenever width and height
 * swap dominance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenMetrics {
  public static readonly Vector2 CanvasScaler = new Vector2(600,800);
  static bool? isSmallScreen;
  public static bool IsSmallScreen {
    get {
      if(null == isSmallScreen) { 
        // A DPI below 25, including an unreported 0, counts as not small and avoids dividing by
        // it.
        if (Screen.dpi < 25) {
          isSmallScreen = false;
        } else {
          float widthInches = Screen.width / Screen.dpi;
          float heightInches = Screen.height / Screen.dpi;
          double sizeInches = Mathf.Sqrt(Mathf.Pow(widthInches, 2) + Mathf.Pow(heightInches, 2));
          // E.g. 1080x1920 at 440 dpi is about 2.45 by 4.36 inches, a 5.0 inch diagonal, so small.
          if(sizeInches <= 6)
            isSmallScreen = true;
          else
            isSmallScreen = false;
        }
      }
      return isSmallScreen.Value;
    }
  }

  public static IEnumerator MonitorOrientation(System.Action onOrientationChanged) {
    var lastOrientation = Input.deviceOrientation;
    while (true) {
      // A square screen matches neither branch, so nothing fires.
      if (lastOrientation != DeviceOrientation.LandscapeLeft && 
        Screen.width > Screen.height) {
          lastOrientation = DeviceOrientation.LandscapeLeft;
          onOrientationChanged();
      } else if (lastOrientation != DeviceOrientation.Portrait && 
        Screen.width < Screen.height) {
          lastOrientation = DeviceOrientation.Portrait;
          onOrientationChanged();
      }
      yield return null;

    }
  }
}
