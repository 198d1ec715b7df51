/*
 * Switches the Vuforia camera between front and back by stopping, deinitializing and
 * reinitializing the CameraDevice singleton. ToggleCam counts calls and starts ToggleCamAsync,
 * which asks getNextCamera for the opposite direction; OnDestroy reinitializes again after an odd
 * number of toggles.
 */
using UnityEngine;
using System.Collections;
using Vuforia;

public class DeviceCameraSwitch : MonoBehaviour 
{
    private bool hasFrontFacingCamera;
    private bool hasChanged;
    private int toggleCount;
    // Use this for initialization
    void Start () 
    {
        hasFrontFacingCamera = WebCamTexture.devices.Length > 1;
    }

    public void ToggleCam()
    {
        toggleCount++;
        hasChanged = !hasChanged;
        StartCoroutine(ToggleCamAsync());
    }

    public IEnumerator ToggleCamAsync()
    {
        // Only the second toggle takes this branch: the count becomes 4, so both nested runs skip
        // it and each switch once, then the outer run switches too, three switches in all.
        if (toggleCount == 2)
        {
            toggleCount += 2;
            yield return StartCoroutine(ToggleCamAsync());
            yield return new WaitForSeconds(Time.deltaTime * 3);
            yield return StartCoroutine(ToggleCamAsync());
            yield return null;
        }

        CameraDevice.Instance.Stop();
        CameraDevice.Instance.Deinit();
        yield return null;
        CameraDevice.Instance.Init(getNextCamera());
        CameraDevice.Instance.Start();
        yield return null;
    }

    private CameraDevice.CameraDirection getNextCamera()
    {
        // Any direction other than front, including default, maps to front.
        switch (CameraDevice.Instance.GetCameraDirection())
        {
            case CameraDevice.CameraDirection.CAMERA_DIRECTION_DEFAULT:
            case CameraDevice.CameraDirection.CAMERA_DIRECTION_BACK:
            default:
                return CameraDevice.CameraDirection.CAMERA_DIRECTION_FRONT;
            case CameraDevice.CameraDirection.CAMERA_DIRECTION_FRONT:
                return CameraDevice.CameraDirection.CAMERA_DIRECTION_BACK;
        }
    }

    /// <summary>
    /// for future use
    /// </summary>
    /// <param name="isVisible"></param>
    public void UiVisibilty(bool isVisible)
    {
        this.gameObject.SetActive(isVisible);
    }

    void OnDestroy()
    {
        // hasChanged is true after an odd number of ToggleCam calls; the camera is reinitialized
        // with the opposite direction but not started.
        if (hasChanged)
        {
            CameraDevice.Instance.Stop();
            CameraDevice.Instance.Deinit();
            CameraDevice.Instance.Init(getNextCamera());
        }
    }
}
