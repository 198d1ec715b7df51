// Stand-in for the Vuforia AR SDK. The camera's tracking is the device's part: the host sets a
// TrackableBehaviour's status, and the behaviour calls each registered ITrackableEventHandler.
// CameraDevice keeps its real state: initialised direction, started or stopped, focus mode.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND = -1, UNKNOWN, UNDEFINED, DETECTED, TRACKED, EXTENDED_TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        Status status = Status.NOT_FOUND;

        public string TrackableName { get; set; } = "";
        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

        /// <summary>What the camera sees of the target: setting it tells every handler.</summary>
        public Status CurrentStatus
        {
            get { return status; }
            set
            {
                Status previous = status;
                status = value;
                foreach (ITrackableEventHandler handler in handlers.ToArray()) handler.OnTrackableStateChanged(previous, value);
            }
        }
    }

    public class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
    public class CloudRecoAbstractBehaviour : MonoBehaviour { }

    public class CameraDevice
    {
        public enum CameraDirection { CAMERA_DIRECTION_DEFAULT, CAMERA_DIRECTION_BACK, CAMERA_DIRECTION_FRONT }
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

        static CameraDevice instance;
        static CameraDevice() { Engine.Resetting += () => instance = null; }
        public static CameraDevice Instance { get { return instance ?? (instance = new CameraDevice()); } }

        CameraDirection direction = CameraDirection.CAMERA_DIRECTION_DEFAULT;
        public bool IsInitialized { get; private set; } = true;
        public bool IsStarted { get; private set; } = true;
        public FocusMode CurrentFocusMode { get; private set; } = FocusMode.FOCUS_MODE_NORMAL;

        public bool Init(CameraDirection cameraDirection)
        {
            if (IsInitialized) return false;
            direction = cameraDirection;
            IsInitialized = true;
            return true;
        }
        public bool Deinit() { if (IsStarted) return false; IsInitialized = false; return true; }
        public bool Start() { if (!IsInitialized) return false; IsStarted = true; return true; }
        public bool Stop() { IsStarted = false; return true; }
        public CameraDirection GetCameraDirection() { return direction; }
        /// <summary>
        /// Every mode is accepted here; the Vuforia SDK returns false for a mode the device does
        /// not support.
        /// </summary>
        public bool SetFocusMode(FocusMode mode) { CurrentFocusMode = mode; return true; }
    }
}
