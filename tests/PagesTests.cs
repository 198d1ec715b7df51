using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 3: start the app and move between its pages.</summary>
public class PagesTests : EngineTest
{
    [Fact]
    public void SwitchingPagesThroughTheMenuLoadsTheSceneAndKeepsTheHistory()
    {
        PageContainer menu = StartApp();

        menu.SwitchToPage(PageModel.PageSceneEnum.Compass);
        Engine.Step();
        menu.SwitchToPage(PageModel.SlideshowEnum.RenteTo);
        Engine.Step();

        Assert.Equal(PageModel.SlideshowEnum.RenteTo, Globals.Instance.CurrentPage.PageName);
        Assert.Equal("Slideshow", Application.loadedLevelName);
        Assert.Equal("NEEDLE FACTS", menu.Title.text);
        Assert.Equal(new Enum[] { PageModel.PageSceneEnum.Compass, null }, Globals.Instance.PageStack.Select(p => p.PageName));
        Assert.Null(UnityEngine.Object.FindObjectOfType<PageCompass>());
        // The page found in the loaded scene was given its name: the slideshow shows RenteTo's slides.
        Assert.Equal("RenteTo", UnityEngine.Object.FindObjectOfType<PageSlideshow>().SlideshowNavigation.CurrentSlide.Title.text);
    }
}
