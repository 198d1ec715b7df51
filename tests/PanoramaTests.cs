/*
 * Builds a panorama of four textures on a 1920×1080 screen and checks how drags move, wrap and
 * remember its panels, where landmark labels sit, and how UiDragScroll shifts the uvRect of its
 * panos. build wires the panel and label templates under an inactive Prefabs object, sets the
 * textures and panelAspectModifier, then runs 0.1 s so the panels get laid out. xs reads each
 * panel Image's x, and overlay finds a panel's label layer by its texture's name. Panel positions
 * outlive a destroyed panorama, which the first test depends on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Spin the 360° panorama with its landmark labels.</summary>
public class PanoramaTests : EngineTest
{
    /// <summary>
    /// Static, so every build gets the same four textures named Pano0 to Pano3, the names overlay
    /// looks for.
    /// </summary>
    static readonly Texture2D[] textures = Enumerable.Range(0, 4).Select(i => new Texture2D(1930, 500) { name = "Pano" + i }).ToArray();

    static PanoramaPanels build()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        var prefabs = new GameObject("Prefabs");
        // The inactive parent keeps the templates themselves inactive.
        prefabs.SetActive(false);
        var label = Scenes.Ui("PanoramaLabel", prefabs.transform, typeof(PanoramaLabel)).GetComponent<PanoramaLabel>();
        label.Label = Scenes.Label("Label", label.transform);
        var pano = Scenes.Ui("Panorama", null, typeof(PanoramaPanels)).GetComponent<PanoramaPanels>();
        pano.PanoramaPanel = (RectTransform)Scenes.Ui("PanoramaPanel", prefabs.transform, typeof(Image)).transform;
        pano.PanoramaLabel = (RectTransform)label.transform;
        pano.PanoPanelTextures = textures;
        pano.panelAspectModifier = 1000;
        Engine.Run(0.1f);
        return pano;
    }

    static float[] xs(PanoramaPanels pano)
    {
        // Index i is the i-th panel Image found under the panorama.
        return pano.GetComponentsInChildren<Image>().Select(i => ((RectTransform)i.transform).anchoredPosition.x).ToArray();
    }

    static RectTransform overlay(PanoramaPanels pano, int i)
    {
        return (RectTransform)pano.transform.Find("Pano" + i + "Labels");
    }

    [Fact]
    public void DraggingSpinsThePanelsWhichReopenWhereTheyWereLeft()
    {
        PanoramaPanels pano = build();
        float[] start = xs(pano);
        // Panels start 559.5 apart: 840.75 − 281.25 = 559.5.
        Assert.Equal(new[] { 281.25f, 840.75f, 1400.25f, 1959.75f }, start);

        // A drag of two 1-unit moves left, then five seconds of running, ends with every panel 450
        // further left.
        Touch(new Vector2(900, 500), new Vector2(-1, 0), new Vector2(-1, 0));
        Engine.Run(5);
        float[] left = xs(pano);
        for (int i = 0; i < 4; i++) Assert.Equal(start[i] - 450, left[i], 0.01);
        // Each label overlay tracks its panel's x.
        Assert.Equal(left[1], overlay(pano, 1).anchoredPosition.x);
        Assert.DoesNotContain(Engine.Logged, line => line.StartsWith("Error"));

        // A fresh panorama built after this one is destroyed starts where the old panels were
        // left.
        Object.Destroy(pano.gameObject);
        Engine.Step();
        Assert.Equal(left, xs(build()));
    }

    [Fact]
    public void PanelsWrapRoundInOrderBothWays()
    {
        PanoramaPanels pano = build();
        // Each pass drags 30 frames at 3 units a frame: left once, then right twice.
        foreach (float step in new[] { -3f, 3f, 3f })
        {
            // Began first so the Moved deltas that follow count as one drag.
            Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
            for (int frame = 0; frame < 30; frame++)
            {
                Engine.Step();
                float[] x = xs(pano);
                int[] order = Enumerable.Range(0, 4).OrderBy(i => x[i]).ToArray();
                for (int k = 0; k < 3; k++)
                {
                    // Sorted by x, neighbours must be consecutive indices mod 4 and exactly 559.5
                    // apart; e.g. order 2,3,0,1 gives (3−2+4)%4 = 1 and (0−3+4)%4 = 1, so wrapping
                    // moves an end panel to the other end without breaking the order.
                    Assert.Equal(1, (order[k + 1] - order[k] + 4) % 4);
                    Assert.Equal(559.5, x[order[k + 1]] - x[order[k]], 0.01);
                }
                Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(step, 0) } };
            }
            // The touch ends, then the panels settle over five seconds within the range checked
            // below.
            Input.touches = new Touch[0];
            Engine.Run(5);
            Assert.All(xs(pano), v => Assert.InRange(v, -562.5, 1687.5));
        }
    }

    [Fact]
    public void ALabelStandsOnItsPanelsOverlayAtItsPoint()
    {
        RectTransform panel1 = overlay(build(), 1);
        PanoramaLabel[] labels = panel1.GetComponentsInChildren<PanoramaLabel>();
        // Mount Rainier's model, AllLabels[2], is the one expected first on panel 1's overlay.
        PanoramaLabelModel rainier = PanoramaLabelModel.AllLabels[2];
        Assert.Equal(6, labels.Length);
        Assert.Equal(rainier.DisplayName, labels[0].Label.text);
        var rect = (RectTransform)labels[0].transform;
        // From the model: x .22, y from .68 up to .88 (a height of .2), pivot at the bottom
        // middle.
        Assert.Equal(new[] { new Vector2(.22f, .68f), new Vector2(.22f, .88f), new Vector2(.5f, 0) }, new[] { rect.anchorMin, rect.anchorMax, rect.pivot });

        // The last flag hangs the label below its point: y .5 becomes the top anchor, .5 − .2 = .3
        // the bottom, and the pivot moves to the top.
        labels[0].Initialize(new PanoramaLabelModel("Below", 1, .5f, .5f, .2f, true));
        Assert.Equal("Below", labels[0].Label.text);
        Assert.Equal(new[] { new Vector2(.5f, .3f), new Vector2(.5f, .5f), new Vector2(.5f, 1) }, new[] { rect.anchorMin, rect.anchorMax, rect.pivot });
    }

    [Fact]
    public void UiDragScrollMovesItsLinkedPanos()
    {
        var drag = Scenes.Ui("Drag", null, typeof(UiDragScroll)).GetComponent<UiDragScroll>();
        drag.LinkedPanels = new List<UiPano> { Scenes.Ui("Pano0", drag.transform, typeof(UiPano)).GetComponent<UiPano>(),
                                               Scenes.Ui("Pano1", drag.transform, typeof(UiPano)).GetComponent<UiPano>() };
        // With no panels linked, a drag scrolls its own.
        GameObject own = Scenes.Ui("Own", null, typeof(UiPano));
        // Own stays inactive while UiDragScroll is added, so LinkedPanels is empty before the
        // component starts running.
        own.SetActive(false);
        own.AddComponent<UiDragScroll>().LinkedPanels = new List<UiPano>();
        own.SetActive(true);

        Touch(new Vector2(900, 500), new Vector2(-100, 0));
        Engine.Run(10);

        // One 100-unit drag leaves every pano's uvRect x at about −0.341, its own included; the
        // linked ones keep width 1.
        Assert.All(drag.LinkedPanels.Append(own.GetComponent<UiPano>()), pano => Assert.Equal(-0.341, pano.GetComponent<RawImage>().uvRect.x, 3));
        Assert.All(drag.LinkedPanels, pano => Assert.Equal(1, pano.GetComponent<RawImage>().uvRect.width));
    }
}
