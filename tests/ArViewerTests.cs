/*
 * Tests of the AR viewer. Image targets are built in code with a TrackableBehaviour and a
 * DefaultTrackableEventHandler, and each test drives one by setting its tracking status. The tests
 * check what appears and disappears, when remote asset bundles and flag textures are fetched from
 * a LocalServer, and how the device camera switches. Target and Child assemble the whole hierarchy
 * before the first Engine.Step. Network tests count the requests the server records to show that a
 * download happens once or is retried.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using Status = Vuforia.TrackableBehaviour.Status;

/// <summary>Recognise a target in the AR space viewer and show its content.</summary>
public class ArViewerTests : EngineTest
{
    /// <summary>
    /// Builds a target whose GameObject carries the name as its TrackableName and adopts the given
    /// children, so the handler has them as the content it shows and hides. Both events get new
    /// UnityEvent instances so tests can add listeners to onFound and onLost.
    /// </summary>
    static DefaultTrackableEventHandler Target(string name, params GameObject[] children)
    {
        var go = new GameObject(name, typeof(TrackableBehaviour));
        go.GetComponent<TrackableBehaviour>().TrackableName = name;
        foreach (GameObject child in children) child.transform.SetParent(go.transform);
        var handler = go.AddComponent<DefaultTrackableEventHandler>();
        handler.onFound = new UnityEvent();
        handler.onLost = new UnityEvent();
        return handler;
    }

    /// <summary>
    /// Makes a GameObject with the given components under parent; used to nest content, often under
    /// an inactive prefab root.
    /// </summary>
    static GameObject Child(string name, GameObject parent, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform);
        return go;
    }

    [Fact]
    public void TrackingATargetShowsItsContentAndBannerAndLosingItHidesThem()
    {
        // The model has both a renderer and a collider, so the test can check that tracking
        // switches each of them on and off together.
        var model = new GameObject("Model", typeof(MeshRenderer), typeof(BoxCollider));
        var toggled = new GameObject("Extra");
        DefaultTrackableEventHandler target = Target("NTT Clams", model, toggled);
        // Extra is a child like the model, and is also listed in _toggleObjects, so its
        // GameObject's active state is expected to follow tracking.
        target._toggleObjects.Add(toggled);
        int found = 0;
        target.onFound.AddListener(() => found++);
        // The banner is bound to this target through BannerFor, and its Image is expected to show
        // only while the target is tracked.
        var banner = Scenes.Ui("Banner", null, typeof(VuforiaBanner)).GetComponent<VuforiaBanner>();
        banner.BannerFor = target;
        Image image = banner.GetComponent<Image>();
        Renderer renderer = model.GetComponent<Renderer>();
        Collider collider = model.GetComponent<Collider>();
        // One step lets the components start. Before any status is set, the toggled object and the
        // banner image are hidden and the camera is in continuous autofocus.
        Engine.Step();
        Assert.False(toggled.activeSelf || image.enabled);
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentFocusMode);

        // Each of the three tracked states counts as found and NOT_FOUND as lost. Going back to
        // NOT_FOUND between states makes each one a fresh find, so onFound fires three times in
        // all.
        foreach (var status in new[] { Status.DETECTED, Status.TRACKED, Status.EXTENDED_TRACKED })
        {
            target.GetComponent<TrackableBehaviour>().CurrentStatus = status;
            Assert.True(renderer.enabled && collider.enabled && toggled.activeSelf && image.enabled);
            target.GetComponent<TrackableBehaviour>().CurrentStatus = Status.NOT_FOUND;
            Assert.False(renderer.enabled || collider.enabled || toggled.activeSelf || image.enabled);
        }
        Assert.Equal(3, found);
    }

    [Fact]
    public void AnOrbiterTargetLoadsItsBundleAfterFiveSecondsOnceAndItsNavigationSelectsAnItem()
    {
        // The bundle's source content sits under an inactive root so it does not run in the scene;
        // only its instantiated clone does.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject content = Child("OrbiterContent", prefabs, typeof(SerializeProps));
        var props = content.GetComponent<SerializeProps>();
        // These SerializeProps values are what the loaded clone's local position, scale and
        // rotation are compared to later.
        props.localPos = new Vector3(0, 1, 2);
        props.localScale = Vector3.one * 2;
        props.localRot = new Vector3(0, 90, 0);
        // Four orbiter items and one toggled Label. After loading, item 1 is expected to be the
        // active item and the Label to be visible.
        props.orbiterObjs = Enumerable.Range(0, 4).Select(i => Child("Item" + i, content)).ToList();
        props.objsToToggle.Add(Child("Label", content));
        Engine.RegisterBundle("orbiter", content);

        // The navigation object is created active; after the first step it is expected to be
        // hidden until the bundle is loaded.
        new GameObject("HandleBundles", typeof(HandleBundles));
        var nav = new GameObject("ContentNav", typeof(ContentNavManager));
        // The target's only child is a Status TextMesh, so a childCount of 2 later means exactly
        // one clone was added.
        DefaultTrackableEventHandler target = Target("NTT Orbiter Pass", new GameObject("Status", typeof(TextMesh)));
        target.isRemoteContent = true;
        target.assetBundleName = "orbiter";
        target._contentNav = nav;
        // The BravoVelContent on the target is handed to the navigation manager as its active
        // city; its _availContent holds the items SelectItem switches.
        var city = target.gameObject.AddComponent<BravoVelContent>();
        nav.GetComponent<ContentNavManager>()._activeCity = new[] { city };
        var tracker = target.GetComponent<TrackableBehaviour>();
        target.transform.rotation = Quaternion.Euler(0, 0, 30);

        // Every request is answered with the same three bytes; the test checks only which paths
        // are asked for and how often.
        using (var server = new LocalServer(path => new byte[] { 1, 2, 3 }))
        {
            Engine.Step();
            Assert.False(nav.activeSelf);
            tracker.CurrentStatus = Status.TRACKED;
            // Tracking alone does not start the download: no request arrives within 60 steps.
            Assert.False(Engine.StepUntil(() => server.Requests.Count > 0, 60));
            tracker.CurrentStatus = Status.NOT_FOUND;
            // After a further 4.5 seconds, tracking again is expected to load the bundle as a
            // second child of the target.
            Engine.Run(4.5f);
            tracker.CurrentStatus = Status.TRACKED;
            Assert.True(Engine.StepUntil(() => target.transform.childCount == 2));
            // Losing and finding the target again must not ask for the bundle a second time. The
            // single recorded path shows the folder and name the request uses.
            tracker.CurrentStatus = Status.NOT_FOUND;
            tracker.CurrentStatus = Status.TRACKED;
            Assert.False(Engine.StepUntil(() => server.Requests.Count > 1, 60));
            Assert.Equal(new[] { "/assets/bundles/Android/orbiter" }, server.Requests);
        }

        // Child 0 is the Status text, so child 1 is the clone, named the way Unity names
        // instantiated copies.
        Transform loaded = target.transform.GetChild(1);
        Assert.Equal("OrbiterContent(Clone)", loaded.name);
        Assert.True(loaded.localPosition == props.localPos && loaded.localScale == props.localScale && loaded.localRotation == Quaternion.Euler(props.localRot));
        Assert.True(loaded.Find("Label").gameObject.activeSelf && nav.activeSelf);
        // After loading, only item 1 of the four is active; SelectItem(3) then makes item 3 the
        // only active one.
        Assert.Equal(new[] { false, true, false, false }, city._availContent.Select(o => o.activeSelf));

        nav.GetComponent<ContentNavManager>().SelectItem(3);
        Assert.Equal(new[] { false, false, false, true }, city._availContent.Select(o => o.activeSelf));
    }

    [Fact]
    public void AFailedBundleDownloadIsTriedAgain()
    {
        // Same inactive-root arrangement as the orbiter test, with a bundle named model.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Engine.RegisterBundle("model", Child("Model", prefabs, typeof(SerializeProps)));
        new GameObject("HandleBundles", typeof(HandleBundles));
        DefaultTrackableEventHandler target = Target("NTT Model", new GameObject("Status", typeof(TextMesh)));
        target.isRemoteContent = true;
        target.assetBundleName = "model";
        int asked = 0;

        // asked counts the answers. The first request gets null, which the server turns into a
        // 404, and every later one gets a body, so loading needs a retry.
        using (var server = new LocalServer(path => asked++ == 0 ? null : new byte[] { 1 }))
        {
            // Runs 5.5 seconds before tracking, more than the five seconds the orbiter test names,
            // so the download is expected to follow tracking directly.
            Engine.Run(5.5f);
            target.GetComponent<TrackableBehaviour>().CurrentStatus = Status.TRACKED;
            Assert.True(Engine.StepUntil(() => target.transform.childCount == 2));
            // Two requests in all: the failed one and its retry.
            Assert.Equal(2, server.Requests.Count);
        }
        // After the successful retry, the Status text is expected to be empty.
        Assert.Equal("", target.GetComponentInChildren<TextMesh>().text);
    }

    [Fact]
    public void TheCameraSwitchTurnsToTheFrontCameraAndBack()
    {
        var cameraSwitch = new GameObject("CameraSwitch", typeof(DeviceCameraSwitch)).GetComponent<DeviceCameraSwitch>();
        Engine.Step();

        // Each ToggleCam call flips the direction. After half a second the camera is expected to
        // face front, then back, and to be running again each time.
        foreach (var direction in new[] { CameraDevice.CameraDirection.CAMERA_DIRECTION_FRONT, CameraDevice.CameraDirection.CAMERA_DIRECTION_BACK })
        {
            cameraSwitch.ToggleCam();
            Engine.Run(0.5f);
            Assert.Equal(direction, CameraDevice.Instance.GetCameraDirection());
            Assert.True(CameraDevice.Instance.IsStarted);
        }
    }

    /// <summary>
    /// Builds a target holding a flag whose Cloth renderer starts with a 4x4 texture, which
    /// TextureFlag is expected to replace and later restore.
    /// </summary>
    static TrackableBehaviour FlagTarget(string name)
    {
        var flag = new GameObject("Flag");
        Child("Cloth", flag, typeof(MeshRenderer)).GetComponent<Renderer>().material.mainTexture = new Texture2D(4, 4);
        flag.AddComponent<TextureFlag>();
        return Target(name, flag).GetComponent<TrackableBehaviour>();
    }

    [Fact]
    public void AFlagDownloadsOnceWhenReachableAndPutsItsTextureBackWhenDestroyed()
    {
        // Two flags: one is tracked while the network is unreachable, the other while it is
        // reachable.
        TrackableBehaviour offline = FlagTarget("Flag Offline"), online = FlagTarget("Flag Online");
        Material offlineCloth = offline.GetComponentInChildren<Renderer>().material, cloth = online.GetComponentInChildren<Renderer>().material;
        Texture offlineStart = offlineCloth.mainTexture, start = cloth.mainTexture;
        // The server answers with a 3x2 PNG, so a cloth texture of width 3 shows that the download
        // arrived.
        using (var server = new LocalServer(path => new Texture2D(3, 2).EncodeToPNG()))
        {
            Engine.Step();
            // The offline flag is tracked while unreachable and keeps its start texture, even
            // after reachability returns.
            Application.internetReachability = NetworkReachability.NotReachable;
            offline.CurrentStatus = Status.TRACKED;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            online.CurrentStatus = Status.TRACKED;
            Assert.True(Engine.StepUntil(() => cloth.mainTexture.width == 3));
            // Losing and finding the online flag again asks for nothing more. Only one request,
            // for flag1.jpg, is made in all, so the offline flag made none.
            online.CurrentStatus = Status.NOT_FOUND;
            online.CurrentStatus = Status.TRACKED;
            Assert.False(Engine.StepUntil(() => server.Requests.Count > 1, 30));
            Assert.Equal(new[] { "/assets/flag1.jpg" }, server.Requests);
            Assert.Same(offlineStart, offlineCloth.mainTexture);
            // One step after the online target is destroyed, its cloth material is expected to
            // hold the original texture object again.
            Object.Destroy(online.gameObject);
            Engine.Step();
            Assert.Same(start, cloth.mainTexture);
        }
    }
}
