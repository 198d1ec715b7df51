// Stand-in for the device and the host's settings: Application, Screen, Input (touches, mouse,
// axes, orientation, compass, location service), Handheld and WebCamTexture. The host (the example
// or a test) sets what the phone would report; the scripts read it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Holds what the phone and host would report, such as platform, screen, touches, axes,
    /// compass, location and webcams. The host sets these values directly and the scripts read
    /// them. Application.reset puts them back to a portrait 1080 by 1920 phone with no touches and
    /// one back camera.
    /// </summary>
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static bool quitCancelled;
        public static RuntimePlatform platform { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>The setting PERSISTENT_DATA_PATH, else a folder under the system's temporary folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                // Unlike Unity, which gives a fixed folder for each app, this stub reads the
                // PERSISTENT_DATA_PATH setting or falls back to a temporary folder.
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "tower-app-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            // Opens nothing, unlike Unity: it only records the URL in Engine.OpenedUrls and prints
            // it.
            Engine.OpenedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        public static bool isLoadingLevel { get { return Engine.isLoading; } }
        public static void LoadLevel(string name) { Engine.loadScene(name, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.loadSceneAsync(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.loadSceneAsync(name, true); }
        public static void Quit() { Engine.quit(); }
        public static void CancelQuit() { quitCancelled = true; }

        internal static void reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            loadedLevel = -1;
            loadedLevelName = null;
            Screen.width = 1080; Screen.height = 1920; Screen.dpi = 440; Screen.orientation = ScreenOrientation.Portrait;
            Input.reset();
            WebCamTexture.devices = new[] { new WebCamDevice { name = "back" } };
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 440;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude { get; set; }
        public float longitude { get; set; }
        public float altitude { get; set; }
    }

    /// <summary>The phone's location service: the host sets whether the user allows it, its status and its last fix.</summary>
    public class LocationService
    {
        public bool isEnabledByUser { get; set; }
        public LocationServiceStatus status { get; set; }
        public LocationInfo lastData { get; set; }
        public bool isStarted { get; private set; }
        public void Start() { isStarted = true; }
        /// <summary>
        /// Both arguments are ignored in this stub. Unlike Unity, where starting moves status
        /// through Initializing to Running, status stays whatever the host set.
        /// </summary>
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { Start(); }
        public void Stop() { isStarted = false; status = LocationServiceStatus.Stopped; }
    }

    /// <summary>The phone's compass: the host sets its headings.</summary>
    public class Compass
    {
        public bool enabled { get; set; }
        public float magneticHeading { get; set; }
        public float trueHeading { get; set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>The touches of this frame, as the host sets them.</summary>
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// An axis never set gives 0 here, while Unity throws an ArgumentException for an axis that
        /// is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static DeviceOrientation deviceOrientation { get; set; }
        public static Compass compass { get; private set; } = new Compass();
        public static LocationService location { get; private set; } = new LocationService();

        internal static void reset()
        {
            touches = new Touch[0];
            mousePosition = Vector3.zero;
            axes.Clear();
            deviceOrientation = DeviceOrientation.Portrait;
            compass = new Compass();
            location = new LocationService();
        }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            // Plays nothing and returns true; the path is only recorded in Engine.PlayedMovies and
            // printed.
            Engine.PlayedMovies.Add(path);
            Console.WriteLine("PlayFullScreenMovie: " + path);
            return true;
        }
    }

    public struct WebCamDevice
    {
        public string name { get; set; }
    }

    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices { get; set; } = new[] { new WebCamDevice { name = "back" } };
    }
}
