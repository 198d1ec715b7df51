/*
 * Drives the app through its page container and checks page switching and history, out-of-app
 * pages, the Easter tap sequence, the async level loader and the phone slideout. Most tests start
 * with StartApp, call the menu or a static helper, then advance the engine with Engine.Step or
 * StepUntil before asserting, because scene loads and page changes only appear after a step.
 * Globals.Instance holds the shared current page, page stack and menu that the assertions read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Start the app and move between its pages.</summary>
public class PagesTests : EngineTest
{
    [Fact]
    public void SwitchingPagesThroughTheMenuLoadsTheSceneAndKeepsTheHistory()
    {
        PageContainer menu = StartApp();

        menu.SwitchToPage(PageModel.PageSceneEnum.Compass);
        // The step lets the Compass scene load before the next switch, so Compass ends up in the
        // history.
        Engine.Step();
        menu.SwitchToPage(PageModel.SlideshowEnum.RenteTo);
        Engine.Step();

        Assert.Equal(PageModel.SlideshowEnum.RenteTo, Globals.Instance.CurrentPage.PageName);
        Assert.Equal("Slideshow", Application.loadedLevelName);
        Assert.Equal("NEEDLE FACTS", menu.Title.text);
        // The history holds Compass followed by an entry with a null page name; RenteTo is not in
        // it because it is the current page.
        Assert.Equal(new Enum[] { PageModel.PageSceneEnum.Compass, null }, Globals.Instance.PageStack.Select(p => p.PageName));
        // Loading the Slideshow scene leaves no Compass page object behind.
        Assert.Null(UnityEngine.Object.FindObjectOfType<PageCompass>());
        // The page found in the loaded scene was given its name: the slideshow shows RenteTo's slides.
        Assert.Equal("RenteTo", UnityEngine.Object.FindObjectOfType<PageSlideshow>().SlideshowNavigation.CurrentSlide.Title.text);

        // Every menu page loads the menu scene again; the app keeps its one menu.
        menu.SwitchToPage(PageModel.MenuEnum.TicketsInformation);
        Engine.Step();
        // Passing ParentPage as the transition is what the phone page's animator records as
        // TransitionFrom 1, checked below.
        menu.SwitchToPage(PageModel.MenuEnum.AtTheNeedle, PageTransitionEnum.ParentPage);
        Engine.Step();
        // Two menu-page switches must not create a second PageContainer; Single throws on zero or
        // several.
        Assert.Same(menu, UnityEngine.Object.FindObjectsOfType<PageContainer>().Single());
        Assert.Same(menu, Globals.Instance.Menu);
        Assert.Equal("AT THE NEEDLE", menu.Title.text);
        Assert.Equal(1, UnityEngine.Object.FindObjectOfType<PagePhone>().anim.GetInteger("TransitionFrom"));
    }

    [Fact]
    public void AnOutOfAppPageOpensItsUrlAndTheCurrentPageStays()
    {
        PageContainer menu = StartApp();
        menu.SwitchToPage(PageModel.PageSceneEnum.Compass);
        Engine.Step();

        // The switch runs inside InCommaLocale, yet the expected URL below keeps period decimals.
        InCommaLocale(() => menu.SwitchToPage(PageModel.OutOfAppEnum.DirectionsToRenteTo));
        Engine.Step();

        // Exactly one URL is opened and no page change follows: the current page, title and loaded
        // level all stay Compass.
        Assert.Equal(new[] { "http://maps.google.com/maps?z=12&t=m&q=loc:47.6205+-122.34929" }, Engine.OpenedUrls);
        Assert.Equal(PageModel.PageSceneEnum.Compass, Globals.Instance.CurrentPage.PageName);
        Assert.Equal("LANDMARK COMPASS", menu.Title.text);
        Assert.Equal("Compass", Application.loadedLevelName);
    }

    [Fact]
    public void PagesInfoGivesASlideshowAnEmptyTitleAndThrowsForAPageItLacks()
    {
        PageContainer menu = StartApp();

        menu.SwitchToPage(PageModel.SlideshowEnum.MtRainer);
        Engine.Step();
        Assert.True(string.IsNullOrEmpty(menu.Title.text));
        Assert.Equal("Slideshow", Application.loadedLevelName);

        // NearTheNeedle has no page-info entry, so SwitchToPage throws KeyNotFoundException; the
        // next two asserts show the slideshow stays current and loaded.
        Assert.Throws<KeyNotFoundException>(() => menu.SwitchToPage(PageModel.PageSceneEnum.NearTheNeedle));
        Assert.Equal(PageModel.SlideshowEnum.MtRainer, Globals.Instance.CurrentPage.PageName);
        Assert.Equal("Slideshow", Application.loadedLevelName);
    }

    [Fact]
    public void EasterStartsOverOnAWrongTapAndOpensTheCompassAfterTheWholeSequence()
    {
        // easterPosition is static, so it is reset to zero to keep an earlier test's taps from
        // carrying over.
        SetStatic(typeof(Easter), "easterPosition", 0);
        StartApp();
        int[] sequence = { 0, 2, 2, 0, 3, 3, 0, 3, 2, 3, 2, 0, 1 };

        foreach (int tap in sequence.Take(12)) Easter.addEaster(tap);
        // The first twelve taps match; 2 instead of the final 1 is wrong and starts the count
        // over, and the lone 1 then doesn't match the first step either, so the menu stays loaded.
        Easter.addEaster(2);
        Easter.addEaster(1);
        Assert.Equal("MenuPhone", Application.loadedLevelName);

        // The whole thirteen-tap sequence from a fresh count switches to Compass, which shows
        // after one step.
        foreach (int tap in sequence) Easter.addEaster(tap);
        Engine.Step();
        Assert.Equal(PageModel.PageSceneEnum.Compass, Globals.Instance.CurrentPage.PageName);
        Assert.Equal("Compass", Application.loadedLevelName);
    }

    [Fact]
    public void LoadLevelAsyncRefusesASecondLoadAndDefersAQuitUntilLoaded()
    {
        // loader is only assigned when the Loading scene is built, which happens during the step
        // below.
        LoadLevelAsync loader = null;
        Engine.RegisterScene("Loading", () =>
        {
            loader = new GameObject("Loader").AddComponent<LoadLevelAsync>();
            loader.LevelToLoad = "Next";
            // OnStartLoadScene makes the loader start loading Next on its own when its scene
            // starts.
            loader.OnStartLoadScene = true;
        });
        Engine.RegisterScene("Next", () => new GameObject("NextRoot"));
        Application.LoadLevel("Loading");
        Engine.Step();

        // A second LoadLevel while Next is still loading is refused and logged as an error.
        loader.LoadLevel("Loading");
        Assert.Contains(Engine.Logged, l => l.StartsWith("Error: Call attempted to LoadLevel while a level is already in the process of loading"));
        // Quit is held back during the load; HasQuit turns true only one step after Next has
        // loaded.
        Application.Quit();
        Assert.False(Engine.HasQuit);

        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "Next", 10));
        Engine.Step();
        Assert.Equal("Next", Application.loadedLevelName);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void ALoaderInTheFirstSceneLetsTheAppQuitOnceItsLoadIsDone()
    {
        Engine.RegisterScene("Next", () => new GameObject("NextRoot"));
        // Here the loader is made directly rather than by a registered scene, and still loads Next
        // without any LoadLevel call.
        var loader = new GameObject("Loader").AddComponent<LoadLevelAsync>();
        loader.LevelToLoad = "Next";
        loader.OnStartLoadScene = true;
        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "Next", 10));
        Engine.Step();

        // With its load already done, the loader no longer holds Quit back.
        Application.Quit();
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void HidingTheMenuHomeClosesThePhoneSlideout()
    {
        PageContainer menu = StartApp();
        // The extra step lets the menu's phone page start before it is looked up.
        Engine.Step();
        var page = UnityEngine.Object.FindObjectOfType<PagePhone>();
        // Showing the slideout through PageParent's static handler sets the phone page's
        // ShowingSlideout flag; HideSlideout clears it.
        PageParent.OnSlideoutMenuShown(menu, true);
        Assert.True(page.anim.GetBool("ShowingSlideout"));

        page.HideSlideout();
        Assert.False(page.anim.GetBool("ShowingSlideout"));
    }
}
