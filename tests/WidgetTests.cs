/*
 * Checks UI widgets and extension helpers: Underline's generated sibling text, UiLineRenderer's
 * mesh in strip and pair modes, ScreenMetrics' small-screen result, and the string and int
 * extensions. Static caches such as isSmallScreen are reset through SetStatic so each check
 * computes afresh. vertices reads back the positions a graphic wrote into its mesh.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>UI widgets and helpers.</summary>
public class WidgetTests : EngineTest
{
    [Fact]
    public void UnderlineAddsASiblingOfUnderscoresPlacedAndStyled()
    {
        var panel = Scenes.Ui("Panel", null).transform;
        // Adds a text label under panel with an Underline of the given width correction.
        Func<string, string, int, Underline> underlined = (name, text, correction) =>
        {
            Text label = Scenes.Label(name, panel);
            label.text = text;
            var underline = label.gameObject.AddComponent<Underline>();
            underline.WidthCorrection = correction;
            return underline;
        };
        Underline title = underlined("Title", "Hi!", 0);
        title.VerticalAdjustment = 5;
        title.ForceBold = true;
        var rect = (RectTransform)title.transform;
        rect.anchoredPosition = new Vector2(10, 20);
        rect.sizeDelta = new Vector2(200, 40);
        rect.localScale = new Vector3(2, 2, 1);
        underlined("Wide", "Hi!", 2);
        underlined("Narrow", "Hi!\nyou", -1);
        // Two steps pass before the underline siblings are looked up.
        Engine.Step();
        Engine.Step();

        Func<string, Text> under = name => panel.Find(name + "Underline").GetComponent<Text>();
        Text titleUnder = under("Title");
        // "Hi!" gives three underscores, with correction +2 five, and "Hi!\nyou" with −1 two then
        // three, keeping the line break.
        Assert.Equal("___", titleUnder.text);
        Assert.Equal("_____", under("Wide").text);
        Assert.Equal("__\n___", under("Narrow").text);
        // Three labels plus one underline sibling each.
        Assert.Equal(6, panel.childCount);
        // The sibling has no Underline of its own, so it doesn't spawn another.
        Assert.Null(titleUnder.GetComponent<Underline>());
        Assert.Equal(FontStyle.Bold, titleUnder.fontStyle);
        Assert.Equal(FontStyle.Normal, under("Wide").fontStyle);
        Assert.Equal(new Vector3(2, 2, 1), titleUnder.transform.localScale);
        // The underline shares the label's rect except the top edge, lowered by VerticalAdjustment
        // 5.
        Assert.Equal(rect.offsetMax - new Vector2(0, 5), titleUnder.rectTransform.offsetMax);
        Assert.Equal(rect.offsetMin, titleUnder.rectTransform.offsetMin);
        Assert.Equal("Hi!", title.GetComponent<Text>().text);
    }

    static Vector2[] vertices(Graphic graphic)
    {
        var vertex = new UIVertex();
        // PopulateUIVertex by index reads the vertices in mesh order.
        return Enumerable.Range(0, graphic.mesh.currentVertCount)
            .Select(i => { graphic.mesh.PopulateUIVertex(ref vertex, i); return (Vector2)vertex.position; }).ToArray();
    }

    [Fact]
    public void UiLineRendererDrawsAStripOrPairsInsideItsMargins()
    {
        var line = Scenes.Ui("Line", null, typeof(UiLineRenderer)).GetComponent<UiLineRenderer>();
        line.EndAtTransform = (RectTransform)Scenes.Ui("End", null).transform;
        line.EndAtTransform.anchoredPosition = new Vector2(100, -50);
        line.Points = new[] { new Vector2(0, 0), new Vector2(0.5f, 0.5f), new Vector2(1, 1) };
        Engine.Step();

        // End at (100, −50) sizes the rect to 200×100 and the middle point becomes (1, 0); points
        // map onto −100..100 by −50..50, so (0,0)→(−100,−50), (1,0)→(100,−50), (1,1)→(100,50),
        // each segment a 2-unit-thick quad.
        Assert.Equal(new Vector2(200, 100), line.rectTransform.sizeDelta);
        Assert.Equal(new Vector2(1, 0), line.Points[1]);
        Assert.Equal(new[] {
            new Vector2(-100, -51), new Vector2(-100, -49), new Vector2(100, -49), new Vector2(100, -51),
            new Vector2(101, -50), new Vector2(99, -50), new Vector2(99, 50), new Vector2(101, 50) }, vertices(line));
        // Two segments, two quads of six indices each.
        Assert.Equal(12, line.mesh.currentIndexCount);

        line.LineList = true;
        line.UseMargins = true;
        line.Margin = new Vector2(20, 10);
        line.SetVerticesDirty();
        Engine.Step();

        // In pair mode points 0 and 1 make the only segment; margins 20 and 10 shrink the area to
        // 180×90, so x runs −90..90 and the line sits at y −45 ± 1.
        Assert.Equal(new[] { new Vector2(-90, -46), new Vector2(-90, -44), new Vector2(90, -44), new Vector2(90, -46) }, vertices(line));
    }

    [Fact]
    public void ASmallScreenHasADiagonalOfSixInchesOrLessAndAKnownDpi()
    {
        SetStatic(typeof(ScreenMetrics), "isSmallScreen", null);
        // Small under the default screen; then 1536×2048 at 264 dpi is a 2560-pixel diagonal,
        // about 9.7 inches, but the cached answer stays true until it is reset.
        Assert.True(ScreenMetrics.IsSmallScreen);
        Screen.width = 1536; Screen.height = 2048; Screen.dpi = 264;
        Assert.True(ScreenMetrics.IsSmallScreen);

        SetStatic(typeof(ScreenMetrics), "isSmallScreen", null);
        Assert.False(ScreenMetrics.IsSmallScreen);

        // 480×800 with dpi 0 counts as not small; the final reset leaves no cached value for later
        // tests.
        Screen.width = 480; Screen.height = 800; Screen.dpi = 0;
        SetStatic(typeof(ScreenMetrics), "isSmallScreen", null);
        Assert.False(ScreenMetrics.IsSmallScreen);
        SetStatic(typeof(ScreenMetrics), "isSmallScreen", null);
    }

    [Fact]
    public void StringAndIntHelpers()
    {
        // With the default, "menu Phone" matches MenuPhone despite the space and case; the false
        // flag makes lower-case "menuphone" miss and return the given default, as do an unknown
        // name and an empty string.
        Assert.Equal(PageModel.PageSceneEnum.MenuPhone, "menu Phone".ToEnum<PageModel.PageSceneEnum>());
        Assert.Equal(PageModel.PageSceneEnum.Hours, "menuphone".ToEnum(false, PageModel.PageSceneEnum.Hours));
        Assert.Equal(PageModel.PageSceneEnum.Hours, "Nowhere".ToEnum(true, PageModel.PageSceneEnum.Hours));
        Assert.Equal(PageModel.PageSceneEnum.Hours, "".ToEnum(true, PageModel.PageSceneEnum.Hours));
        // A numeric string maps by value; int isn't an enum, so ToEnum<int> throws
        // ArgumentException.
        Assert.Equal(PageModel.PageSceneEnum.Compass, "9".ToEnum<PageModel.PageSceneEnum>());
        Assert.Throws<ArgumentException>(() => "1".ToEnum<int>());

        // A space goes before each capitalised word and before digits, while a capital run like
        // HTML stays together.
        Assert.Equal("Progress Bar", "ProgressBar".CamelToFriendly());
        Assert.Equal("Level 2", "Level2".CamelToFriendly());
        Assert.Equal("My HTML Parser", "MyHTMLParser".CamelToFriendly());
        Assert.Equal("Compass", "Compass".CamelToFriendly());

        // Padding splits front and back, ordinary spaces in front and no-break spaces behind:
        // length 3 to 7 gives two and two, 2 to 5 gives one and two; a longer string comes back
        // unchanged.
        Assert.Equal("  abc\u00A0\u00A0", "abc".PadBoth(7));
        Assert.Equal(" ab\u00A0\u00A0", "ab".PadBoth(5));
        Assert.Equal("toolong", "toolong".PadBoth(4));

        // Wraps into 0..4: 7→2, 5→0, −1→4, −7→3, −10→0.
        Assert.Equal(new[] { 2, 0, 4, 3, 0 }, new[] { 7, 5, -1, -7, -10 }.Select(i => i.CircleIntoSize(5)));
    }
}
