/*
 * Three button handlers play a full-screen movie on handheld devices with a black background, and
 * any input cancels playback. Each one shows an empty toast instead when the device reports no
 * network. ShowLocal and ShowLocalVideo play the same bundled file, and ShowVideo streams from a
 * remote address. The connectivity check also gates the bundled file.
 */
using UnityEngine;

public class StreamVid : MonoBehaviour 
{
    public void ShowLocal()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable) 
        {
            ToastUI.instance.ShowToast(string.Empty);
        }
        else 
        {
            Handheld.PlayFullScreenMovie("SNMovie.MOV", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
    }

    public void ShowVideo()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable) 
        {
            ToastUI.instance.ShowToast(string.Empty);
        }
        else
        {
            Handheld.PlayFullScreenMovie("https://video-host.example/assets/SpaceViewerInstructions.mov", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
    }

    public void ShowLocalVideo()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ToastUI.instance.ShowToast(string.Empty);
        }
        else
        {
            Handheld.PlayFullScreenMovie("SNMovie.MOV", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
    }
}
