/*
 * Builds a toast scene and checks the toast's fade timing and the video player's fallback to a
 * toast when there is no network. toastScene clears ToastUI's static instance, makes the ToastUI
 * panel with its toastMsg label and bg image, adds a ToastUI, and steps once; the fields keep the
 * panel, label and image for the checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Show a toast and play the video.</summary>
public class ToastTests : EngineTest
{
    GameObject panel;
    Text message;
    Image background;

    ToastUI toastScene()
    {
        // Clearing the static instance stops a ToastUI from an earlier test being used.
        SetStatic(typeof(ToastUI), "instance", null);
        panel = Scenes.Ui("ToastUI", null);
        message = Scenes.Label("toastMsg", panel.transform);
        background = Scenes.Ui("bg", panel.transform, typeof(Image)).GetComponent<Image>();
        var toast = Scenes.Ui("Canvas", null, typeof(ToastUI)).GetComponent<ToastUI>();
        Engine.Step();
        return toast;
    }

    void assertAlpha(float expected)
    {
        // Label and background fade together, each checked to within 0.05.
        Assert.Equal(expected, message.color.a, 0.05);
        Assert.Equal(expected, background.color.a, 0.05);
    }

    [Fact]
    public void AToastFadesInHoldsFadesOutAndHides()
    {
        ToastUI toast = toastScene();
        Assert.False(panel.activeSelf);

        toast.ShowToast("Saved");
        Assert.True(panel.activeSelf);
        Assert.Equal("Saved", message.text);
        assertAlpha(0f);
        // Alpha is 0.5 at 0.5 s, 1 while holding at 3.4 s, 0.5 again at 4.0 s with the panel still
        // shown, and 0 with the panel hidden by 4.6 s.
        Engine.Run(0.5f);
        assertAlpha(0.5f);
        Engine.Run(2.9f);
        assertAlpha(1f);
        Engine.Run(0.6f);
        assertAlpha(0.5f);
        Assert.True(panel.activeSelf);
        Engine.Run(0.6f);
        Assert.False(panel.activeSelf);
        assertAlpha(0f);
    }

    [Fact]
    public void TheVideoPlaysWithANetworkAndTheToastShowsWithoutOne()
    {
        toastScene();
        var video = Scenes.Ui("Video", null, typeof(StreamVid)).GetComponent<StreamVid>();

        // With the network reachable, ShowVideo plays the remote movie and ShowLocal the bundled
        // one, and no toast shows.
        video.ShowVideo();
        video.ShowLocal();
        Assert.Equal(new[] { "https://video-host.example/assets/SpaceViewerInstructions.mov", "SNMovie.MOV" }, Engine.PlayedMovies);
        Assert.False(panel.activeSelf);

        // Without a network ShowVideo plays nothing and shows the connection message instead.
        Application.internetReachability = NetworkReachability.NotReachable;
        video.ShowVideo();
        Assert.Equal(2, Engine.PlayedMovies.Count);
        Assert.True(panel.activeSelf);
        Assert.Equal("Unable to Connect. \nPlease try again later.", message.text);
    }
}
