/*
 * Opens the RenteTo slideshow from a fresh app and checks swipes, taps, spring-back, the first and
 * last slide limits, and a slide built from a plain texture. OpenRenteTo switches the menu to the
 * slideshow and steps once so the scene and its PageSlideshow exist. Swipe feeds one horizontal
 * touch and runs 0.25 s; PanelX reads the current slide's x, which is 0 once a slide has settled.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Open a landmark's slideshow and move through its slides.</summary>
public class SlideshowTests : EngineTest
{
    static SlideshowNavigation OpenRenteTo()
    {
        StartApp().SwitchToPage(PageModel.SlideshowEnum.RenteTo);
        Engine.Step();
        return Object.FindObjectOfType<PageSlideshow>().SlideshowNavigation;
    }

    static void Swipe(float dx)
    {
        Touch(new Vector2(540, 960), new Vector2(dx, 0));
        // Long enough for every swipe in these tests to settle at x 0, as each one checks
        // afterwards.
        Engine.Run(0.25f);
    }

    static float PanelX(SlideshowNavigation nav) { return ((RectTransform)nav.CurrentSlide.transform).anchoredPosition.x; }

    [Fact]
    public void ALeftSwipeShowsTheSecondSlide()
    {
        SlideshowNavigation nav = OpenRenteTo();
        float minimapX = nav.Minimap.MinimapCurrent.anchoredPosition.x;

        // After the swipe the minimap's current marker sits one thumbnail width further right.
        Swipe(-150);

        // The title stays RenteTo across slides; the description and credit are the second
        // slide's.
        Assert.Equal("RenteTo", nav.CurrentSlide.Title.text);
        Assert.StartsWith("Many concept drawings of the RenteTo", nav.CurrentSlide.Description.text);
        Assert.Equal("Photo credit: University of Washington Libraries, Special Collections, UW 166855", nav.CurrentSlide.PhotoCredit.text);
        Assert.Equal(SlideshowSlideModel.AllSlides[PageModel.SlideshowEnum.RenteTo].Count, nav.Minimap.MinimapSlides.childCount);
        float thumbWidth = nav.Minimap.MinimapSlides.GetChild(0).GetComponent<LayoutElement>().preferredWidth;
        Assert.Equal(minimapX + thumbWidth, nav.Minimap.MinimapCurrent.anchoredPosition.x, 3);
        Assert.Equal(0f, PanelX(nav), 3);
    }

    [Fact]
    public void ATapTogglesTheDescriptionOnAllSlidesAndAPanDoesNot()
    {
        SlideshowNavigation nav = OpenRenteTo();
        var slides = new[] { nav.LeftSlide, nav.CurrentSlide, nav.RightSlide };

        // Down then toggle with no pointer movement is a tap; the text starts shown, so the first
        // tap hides it and the second shows it on all three slides.
        nav.PointerDown();
        nav.ToggleDescriptionText();
        Assert.False(Globals.Instance.IsSlideshowTextShown);
        nav.PointerDown();
        nav.ToggleDescriptionText();
        Assert.True(Globals.Instance.IsSlideshowTextShown);
        Assert.All(slides, s => Assert.True(s.GetComponent<Animator>().GetBool("IsDescriptionVisible")));

        nav.PointerDown();
        // Moving the pointer 100 units between down and toggle makes it a pan, which leaves the
        // text and all three slides' flags as they were.
        Input.mousePosition = new Vector3(100, 0);
        nav.ToggleDescriptionText();
        Assert.True(Globals.Instance.IsSlideshowTextShown);
        Assert.All(slides, s => Assert.True(s.GetComponent<Animator>().GetBool("IsDescriptionVisible")));
    }

    [Fact]
    public void AShortDragSpringsBackOverAFifthOfASecond()
    {
        SlideshowNavigation nav = OpenRenteTo();
        string description = nav.CurrentSlide.Description.text;

        // Two 40-unit moves put the panel past −60 while held; released, it is partway back after
        // 0.1 s and at 0 after 0.2 s, still on the same slide.
        Touch(new Vector2(540, 960), new Vector2(-40, 0), new Vector2(-40, 0));
        Assert.True(PanelX(nav) < -60);
        Engine.Run(0.1f);
        Assert.InRange(PanelX(nav), -60f, -1f);
        Engine.Run(0.1f);
        Assert.Equal(0f, PanelX(nav), 3);
        Assert.Equal(description, nav.CurrentSlide.Description.text);
    }

    [Fact]
    public void NothingMovesPastTheFirstOrLastSlide()
    {
        SlideshowNavigation nav = OpenRenteTo();
        var slides = SlideshowSlideModel.AllSlides[PageModel.SlideshowEnum.RenteTo];

        // A right swipe on the first slide doesn't move it.
        Swipe(150);
        Assert.Equal(slides[0].Description, nav.CurrentSlide.Description.text);
        Assert.Equal(0f, PanelX(nav), 3);

        // slides.Count swipes from the first slide is one more than reaching the last needs, so
        // the final swipe hits the end.
        foreach (var _ in slides) Swipe(-150);
        Assert.Equal(slides.Last().Description, nav.CurrentSlide.Description.text);
        Assert.Equal(0f, PanelX(nav), 3);
    }

    [Fact]
    public void ASlideOfAPlainTextureShowsItAndTheSlidesAfterItKeepTheirOwn()
    {
        string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Slideshows", "Plain");
        Directory.CreateDirectory(folder);
        // A 3×2 texture is written under Resources in the test output folder, where the slide's
        // path Slideshows/Plain/Plain points.
        File.WriteAllBytes(Path.Combine(folder, "Plain.png"), new Texture2D(3, 2).EncodeToPNG());
        var slides = SlideshowSlideModel.AllSlides[PageModel.SlideshowEnum.RenteTo];
        // The shared static list gets the slide at index 1, making it the second slide; finally
        // removes it and the folder so other tests see the usual list.
        slides.Insert(1, new SlideshowSlideModel("Slideshows/Plain/Plain", "Plain", "", "A plain texture"));
        try
        {
            SlideshowNavigation nav = OpenRenteTo();
            Swipe(-150);
            // The second slide's sprite comes from the 3-pixel-wide texture.
            Assert.Equal(3, nav.CurrentSlide.HeroImage.sprite.texture.width);

            // Swiping on past the plain slide still ends on the last original slide.
            foreach (var _ in slides) Swipe(-150);
            Assert.Equal(slides.Last().Description, nav.CurrentSlide.Description.text);
        }
        finally
        {
            slides.RemoveAt(1);
            Directory.Delete(folder, true);
        }
    }
}
