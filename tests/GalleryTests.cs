/*
 * Tests of the AR screenshot and the gallery. ARScreenshot writes each picture at screen size into
 * the gal folder and a 256 by 256 thumbnail into thumb, both under persistentDataPath. The gallery
 * lists the thumbnails, opens the tapped one in a GallerySlideshow and shares its file through an
 * Android call that the test reads back from the recorded calls.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Take an AR screenshot and find it in the gallery.</summary>
public class GalleryTests : EngineTest
{
    /// <summary>
    /// Reads a saved image back and fails the test if it cannot be decoded.
    /// </summary>
    static Texture2D decode(string path)
    {
        var texture = new Texture2D(0, 0);
        Assert.True(texture.LoadImage(File.ReadAllBytes(path)));
        return texture;
    }

    [Fact]
    public void TwoScreenshotsSaveThePicturesAndTheirThumbnails()
    {
        Canvas banner = Scenes.Ui("CanvasBanner", null, typeof(Canvas)).GetComponent<Canvas>();
        CanvasGroup ad = Scenes.Ui("UiAdBanner", banner.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        Canvas ui = Scenes.Ui("CanvasUi", null, typeof(Canvas)).GetComponent<Canvas>();
        new GameObject("Veldaria");
        var shot = new GameObject("ARCamera", typeof(ARScreenshot)).GetComponent<ARScreenshot>();
        Engine.Step();

        // While the first grab runs, the UI canvas is hidden and the banner canvas stays on with
        // the ad fully visible.
        shot.EnableWatermark(true);
        shot.GrabTheScreenshot();
        Assert.False(ui.enabled);
        Assert.True(banner.enabled);
        Assert.Equal(1f, ad.alpha);
        Engine.Run(0.1f);
        // A second grab 0.1 s later gives a second file. When both are done, the UI canvas is back
        // and the ad's alpha is 0.
        shot.GrabTheScreenshot();
        Engine.Run(0.1f);

        Assert.True(ui.enabled);
        Assert.Equal(0f, ad.alpha);
        // Files are numbered from 0 in order of capture.
        foreach (string name in new[] { "0SNeedle.jpg", "1SNeedle.jpg" })
        {
            Texture2D picture = decode(Path.Combine(DataPath, "gal", name)), thumb = decode(Path.Combine(DataPath, "thumb", name));
            Assert.Equal(new[] { Screen.width, Screen.height, 256, 256 }, new[] { picture.width, picture.height, thumb.width, thumb.height });
        }
    }

    [Fact]
    public void TappingTheSecondThumbnailShowsItsPictureAndSharesIt()
    {
        // Each picture gets a distinct width, 64 or 96, so the slideshow texture's width shows
        // which file it opened.
        var sizes = new Dictionary<string, int> { { "0SNeedle.jpg", 64 }, { "1SNeedle.jpg", 96 } };
        foreach (var size in sizes)
        {
            Cache.ToFileSystem(new Texture2D(size.Value, 48).EncodeToJPG(), Cache.StorageFolder.gal, size.Key);
            Cache.ToFileSystem(new Texture2D(16, 16).EncodeToJPG(), Cache.StorageFolder.thumb, size.Key);
        }
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // The thumbnail template sits under an inactive root and is copied by the gallery for each
        // file.
        var thumbPrefab = Scenes.Ui("Thumb", prefabs.transform, typeof(TestGalleryThumb)).GetComponent<TestGalleryThumb>();
        var slideshow = Scenes.Ui("GallerySlideshow", null, typeof(GallerySlideshow)).GetComponent<GallerySlideshow>();
        slideshow.Image = Scenes.Ui("Image", slideshow.transform, typeof(RawImage)).GetComponent<RawImage>();
        slideshow.gameObject.SetActive(false);
        var gallery = Scenes.Ui("Gallery", null, typeof(TestGallery)).GetComponent<TestGallery>();
        gallery.ThumbPrefab = thumbPrefab;
        gallery.GallerySlideshow = slideshow;

        RawImage[] thumbs = null;
        // Waits until both thumbnails exist and have their textures; thumbs keeps the last array
        // found.
        Assert.True(Engine.StepUntil(() => (thumbs = gallery.GetComponentsInChildren<RawImage>()).Length == 2 && thumbs.All(t => t.texture != null)));
        // Grid cells are expected at 270 by 270.
        Assert.Equal(new Vector2(270, 270), gallery.GetComponent<GridLayoutGroup>().cellSize);
        string tapped = thumbs[1].name;
        thumbs[1].GetComponent<TestGalleryThumb>().OnClick();
        Assert.True(Engine.StepUntil(() => slideshow.Image.texture != null));

        Assert.True(slideshow.Visible);
        // The shown width matches the file named by the tapped thumbnail.
        Assert.Equal(sizes[tapped], slideshow.Image.texture.width);
        gallery.ShareImage();
        // Its second argument is the full path of the shown picture in the gal folder.
        var share = AndroidJavaObject.Calls.Single(c => c.Method == "ShareImage");
        Assert.Equal(Path.Combine(DataPath, "gal", tapped), share.Args[1]);
    }
}
