/*
 * A static bridge from Unity to Android Java code, looking up the current Unity activity through
 * the UnityPlayer class. OpenGallery builds a view intent for images itself, while
 * OpenGalleryFolder, batteryRemaining and ShareImage pass the activity to plugin Java objects.
 * RunPhoneNumber opens a tel URI through Unity instead. Only the unityContext property caches the
 * activity; the other methods look it up again on each call.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public static class Android {
  static AndroidJavaObject _unityContext;
  /// <summary>
  /// The activity is fetched on first read and reused afterwards; of the methods here only
  /// ShareImage reads this cached copy.
  /// </summary>
  static AndroidJavaObject unityContext {
    get {
      if(_unityContext == null) {
        using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
          _unityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
      }
      return _unityContext;
    }
  }

  /// <summary>
  /// Any platform other than Android returns early with a log line, because the Java classes used
  /// below exist only on Android.
  /// </summary>
  public static void OpenGallery() {
    if(Application.platform != RuntimePlatform.Android) {
      Debug.Log("OpenGallery() not supported on this device");
      return;
    }
    //Create intent
    AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
    AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
    intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
    AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
    AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "content://media/internal/images/media");
    intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
    intent.Call<AndroidJavaObject>("setType", "image/jpeg");

    AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
    currentActivity.Call("startActivity", intent);
  }

  /// <summary>
  /// First asks the plugin to open the gallery by folder name; only if that returns false does it
  /// retry with the folder under Application.persistentDataPath, so "Photos" becomes
  /// "&lt;persistentDataPath&gt;/Photos/".
  /// </summary>
  public static void OpenGalleryFolder(string folderName) {
    AndroidJNIHelper.debug = true;
    AndroidJavaObject currentActivity;
    using(AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
      currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
    }
    AndroidJavaObject fetcher = new AndroidJavaObject("com.teldevo.jetplugin.Gallery");
    bool didOpenGallery = fetcher.Call<bool>("OpenGalleryFromFolder", currentActivity, folderName);
    if(!didOpenGallery) {
      string path = Application.persistentDataPath + "/" + folderName + "/";
      didOpenGallery = fetcher.Call<bool>("OpenGalleryFromPathToFolder", currentActivity, path);
    }
  }

  public static void RunPhoneNumber(string number) {
    // Characters outside the regex class are removed before the tel URI is built, so "+1 (20) 3-4"
    // becomes "+12034".
    number = Regex.Replace(number, @"[^\d|\+]", string.Empty);
    Application.OpenURL("tel://" + number);
  }

  /// <summary>
  /// Each read queries the plugin again, and the empty setter discards any assignment.
  /// </summary>
  public static float BatteryRemaining {
    get { return batteryRemaining(); }
    private set { }
  }

  static float batteryRemaining() {
    AndroidJNIHelper.debug = true;
    AndroidJavaObject currentActivity;
    using(AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
      currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
    }
    AndroidJavaObject fetcher = new AndroidJavaObject("com.teldevo.jetplugin.Fetch");
    return fetcher.Call<float>("BatteryRemaining", currentActivity);
  }

  public static void ShareImage(string imageAbsolutePath, string shareMessage) {
    AndroidJavaObject shareDeliver = new AndroidJavaObject("com.teldevo.jetplugin.Deliver");
    shareDeliver.Call("ShareImage", unityContext, imageAbsolutePath, shareMessage);
  }

}
