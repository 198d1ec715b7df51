/*
 * Drives the AR content scripts frame by frame with Engine.Step and Engine.Run and checks what
 * they leave behind: the sleigh's orbit, fly-in, wave and return, the ellipse's points and
 * perimeter, flare brightness by distance and facing, the image effects' shader values, and a path
 * dropping a destroyed node.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Animate the AR content.</summary>
public class ArAnimationTests : EngineTest
{
    [Fact]
    public void TheSleighCirclesItsLapsFliesInFrontOfTheCameraWavesAndComesBack()
    {
        Camera cam = new GameObject("ARCamera", typeof(Camera)).GetComponent<Camera>();
        new GameObject("NoFlyAwayZone", typeof(BoxCollider)).GetComponent<Collider>().bounds = new Bounds(new Vector3(0, 0, -50), Vector3.one);
        var center = new GameObject("HomeOrbitCenter").transform;
        center.position = new Vector3(0, 0, 6);
        var root = new GameObject("SleighRoot", typeof(SleighRoot)).GetComponent<SleighRoot>();
        var align = new GameObject("Align", typeof(Animator), typeof(AlignWithCamera));
        align.transform.SetParent(root.transform);
        new GameObject("Sleigh", typeof(Sleigh)).transform.SetParent(align.transform);
        root.cam = cam;
        root.anim = align.GetComponent<Animator>();
        root.awc = align.GetComponent<AlignWithCamera>();
        root.homeOrbitCenter = center;
        root.acAway = AnimationCurve.Linear(0, 0, 1, 1);
        Engine.Step();
        // One lap is the orbit's circumference over speed; with radius 2 and speed 1 it is about
        // 12.57 s. The loops below stop after ten laps at most.
        float lap = Mathf.PI * 2 * root.homeOrbitRadius / root.speed;

        while (root.transform.parent == null && Time.time < 10 * lap) Engine.Step();
        // The loop above steps until the sleigh is parented to the camera, which must happen
        // between the second and fourth lap.
        Assert.InRange(Time.time, 2 * lap, 4 * lap);
        Assert.Equal(cam.transform, root.transform.parent);
        Assert.True(Vector3.Distance(root.transform.position, cam.transform.TransformPoint(root.inFrontPos)) < 0.2f);
        Assert.False(root.anim.IsTriggered("Waving"));
        Engine.Run(0.5f);
        // Half a second after arrival the wave is triggered; nothing in the stub Animator clears a
        // trigger by itself, so the check holds once it is set.
        Assert.True(root.anim.IsTriggered("Waving") && root.awc.align && root.transform.parent == cam.transform);

        while (root.transform.parent != null && Time.time < 10 * lap) Engine.Step();
        Assert.False(root.awc.align);
        Engine.Run(2 * lap);
        Vector3 before = root.transform.position;
        Engine.Run(lap / 4);
        // Two samples a quarter lap apart must both lie at the orbit radius from the center, to
        // two decimals.
        foreach (Vector3 p in new[] { before, root.transform.position })
            Assert.Equal(root.homeOrbitRadius, Vector3.Distance(p, center.position), 2);
    }

    [Fact]
    public void AnEllipseRunsThroughItsPointsAndItsPerimeterIsThePathLength()
    {
        var ellipse = new GameObject("Ellipse", typeof(Ellipse)).GetComponent<Ellipse>();
        Vector3 start = new Vector3(1, 2, 0), end = new Vector3(5, 2, 0);
        ellipse.SetPoints(start, end);
        // Worked numbers: start and end lie 4 apart, end sits at t = 0.5, and a perimeter of 4π is
        // that of a circle of diameter 4.
        Assert.Equal(0, Vector3.Distance(start, ellipse.GetPosition(0)), 4);
        Assert.Equal(0, Vector3.Distance(end, ellipse.GetPosition(0.5f)), 4);
        Assert.Equal(Mathf.PI * 4, ellipse.Perimeter(), 3);

        ellipse.SetAspect(0.5f);
        // With aspect 0.5 the quarter point lies 1 from the center (3,2,0), half the long radius
        // of 2, and its offset has no y part.
        Vector3 side = ellipse.GetPosition(0.25f) - new Vector3(3, 2, 0);
        Assert.Equal(1, side.magnitude, 4);
        Assert.Equal(0, side.y, 4);
        float traced = Enumerable.Range(0, 1000).Sum(i => Vector3.Distance(ellipse.GetPosition(i / 1000f), ellipse.GetPosition((i + 1) / 1000f)));
        Assert.InRange(ellipse.Perimeter() / traced, 0.97f, 1.03f);
    }

    [Fact]
    public void AFlareIsBrightestNearItsMinimumDistanceFacingTheCameraAndDarkFacingAway()
    {
        Camera cam = new GameObject("ARCamera", typeof(Camera)).GetComponent<Camera>();
        var flare = new GameObject("Flare", typeof(FlareAdjust));
        flare.GetComponent<FlareAdjust>().cam = cam;
        flare.transform.rotation = Quaternion.Euler(0, 180, 0);
        float[] brightness = new[] { 0.2f, 0.5f, 5.25f, 10f, 20f }.Select(z =>
        {
            flare.transform.position = new Vector3(0, 0, z);
            Engine.Step();
            return flare.GetComponent<LensFlare>().brightness;
        }).ToArray();
        // Worked numbers: z 0.2 and 0.5 give 1, z 10 and 20 give 0.5, and 5.25, halfway between
        // 0.5 and 10, gives 0.75, so brightness falls linearly between and holds outside.
        Assert.Equal(new[] { 1f, 1f, 0.75f, 0.5f, 0.5f }, brightness.Select(b => (float)System.Math.Round(b, 4)));

        flare.transform.rotation = Quaternion.identity;
        Engine.Step();
        Assert.Equal(0f, flare.GetComponent<LensFlare>().brightness);
    }

    [Fact]
    public void TheCameraEffectsSetTheirDistortionWhenTheCameraRenders()
    {
        var camera = new GameObject("ARCamera", typeof(Camera));
        var twirl = camera.AddComponent<TwirlEffect>();
        twirl.angle = 30;
        twirl.radius = new Vector2(0.25f, 0.35f);
        var vortex = camera.AddComponent<VortexEffect>();
        vortex.angle = -20;
        vortex.center = new Vector2(0.4f, 0.6f);
        Engine.Step();

        System.Func<ImageEffectBase, Material> material = effect =>
            (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.25f, 0.35f), material(twirl).GetVector("_CenterRadius"));
        Assert.Equal(30 * Mathf.Deg2Rad, material(twirl).GetFloat("_Angle"));
        // _CenterRadius packs center into x,y and radius into z,w: the twirl keeps the center
        // 0.5,0.5 and the vortex the radius 0.4,0.4 that were not set; angles reach the shader in
        // radians.
        Assert.Equal(new Vector4(0.4f, 0.6f, 0.4f, 0.4f), material(vortex).GetVector("_CenterRadius"));
        Assert.Equal(-20 * Mathf.Deg2Rad, material(vortex).GetFloat("_Angle"));
    }

    [Fact]
    public void ADestroyedNodeLeavesItsPath()
    {
        var pathObject = new GameObject("AirplanePath");
        pathObject.SetActive(false);
        var path = pathObject.AddComponent<AirplanePath>();
        path.nodes = Enumerable.Range(0, 3).Select(i => new GameObject("Node" + i, typeof(AirplaneNode)).GetComponent<AirplaneNode>()).ToList();
        pathObject.SetActive(true);

        Object.Destroy(path.nodes[1].gameObject);
        // The step lets the destruction take effect before the check; the remaining nodes keep
        // their order.
        Engine.Step();
        Assert.Equal(new[] { "Node0", "Node2" }, path.nodes.Select(n => n.name));
    }
}
