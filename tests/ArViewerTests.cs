using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Vuforia;
using Xunit;

/// <summary>Issue 9: recognise a target in the AR space viewer and show its content.</summary>
public class ArViewerTests : EngineTest
{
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

    [Fact]
    public void TrackingATargetShowsItsContentAndBannerAndLosingItHidesThem()
    {
        var model = new GameObject("Model", typeof(MeshRenderer), typeof(BoxCollider));
        var toggled = new GameObject("Extra");
        DefaultTrackableEventHandler target = Target("NTT Clams", model, toggled);
        target._toggleObjects.Add(toggled);
        var tracker = target.GetComponent<TrackableBehaviour>();
        int found = 0;
        target.onFound.AddListener(() => found++);
        var banner = Scenes.Ui("Banner", null, typeof(VuforiaBanner)).GetComponent<VuforiaBanner>();
        banner.BannerFor = target;
        Engine.Step();
        Assert.False(toggled.activeSelf);
        Assert.False(banner.GetComponent<Image>().enabled);
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentFocusMode);

        foreach (var status in new[] { TrackableBehaviour.Status.DETECTED, TrackableBehaviour.Status.TRACKED, TrackableBehaviour.Status.EXTENDED_TRACKED })
        {
            tracker.CurrentStatus = status;
            Assert.True(model.GetComponent<Renderer>().enabled && model.GetComponent<Collider>().enabled && toggled.activeSelf);
            Assert.True(banner.GetComponent<Image>().enabled);

            tracker.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
            Assert.False(model.GetComponent<Renderer>().enabled || model.GetComponent<Collider>().enabled || toggled.activeSelf);
            Assert.False(banner.GetComponent<Image>().enabled);
        }
        Assert.Equal(3, found);
        Assert.Contains("Log: Trackable NTT Clams lost", Engine.Logged);
    }

    [Fact]
    public void AnOrbiterTargetLoadsItsBundleAfterFiveSecondsOnceAndItsNavigationSelectsAnItem()
    {
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var content = new GameObject("OrbiterContent", typeof(SerializeProps));
        content.transform.SetParent(prefabs.transform);
        var props = content.GetComponent<SerializeProps>();
        props.localPos = new Vector3(0, 1, 2);
        props.localScale = new Vector3(2, 2, 2);
        props.localRot = new Vector3(0, 90, 0);
        for (int i = 0; i < 4; i++)
        {
            var item = new GameObject("Item" + i, typeof(MeshRenderer));
            item.transform.SetParent(content.transform);
            props.orbiterObjs.Add(item);
        }
        var label = new GameObject("Label");
        label.transform.SetParent(content.transform);
        props.objsToToggle.Add(label);
        Engine.RegisterBundle("orbiter", content);

        new GameObject("HandleBundles", typeof(HandleBundles));
        var nav = new GameObject("ContentNav", typeof(ContentNavManager));
        DefaultTrackableEventHandler target = Target("NTT Orbiter Pass", new GameObject("Status", typeof(TextMesh)));
        target.isRemoteContent = true;
        target.assetBundleName = "orbiter";
        target._contentNav = nav;
        nav.GetComponent<ContentNavManager>()._activeCity = new[] { target.gameObject.AddComponent<BravoVelContent>() };
        var tracker = target.GetComponent<TrackableBehaviour>();

        using (var server = new LocalServer(path => new byte[] { 1, 2, 3 }))
        {
            Engine.Step();
            Assert.False(nav.activeSelf);
            tracker.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.False(Engine.StepUntil(() => server.Requests.Count > 0, 60));
            tracker.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
            Engine.Run(4.5f);
            tracker.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.True(Engine.StepUntil(() => target.transform.childCount == 2));
            tracker.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
            tracker.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.False(Engine.StepUntil(() => server.Requests.Count > 1, 60));
            Assert.Equal(new[] { "/assets/bundles/Android/orbiter" }, server.Requests);
        }

        Transform loaded = target.transform.GetChild(1);
        Assert.Equal("OrbiterContent(Clone)", loaded.name);
        Assert.True(loaded.localPosition == props.localPos && loaded.localScale == props.localScale);
        Assert.True(loaded.rotation == Quaternion.Euler(props.localRot));
        Assert.True(loaded.Find("Label").gameObject.activeSelf);
        Assert.True(nav.activeSelf);
        Assert.Equal(new[] { false, true, false, false }, target.GetComponent<BravoVelContent>()._availContent.Select(o => o.activeSelf));

        nav.GetComponent<ContentNavManager>().SelectItem(3);
        Assert.Equal(new[] { false, false, false, true }, target.GetComponent<BravoVelContent>()._availContent.Select(o => o.activeSelf));
    }

    [Fact]
    public void TheCameraSwitchTurnsToTheFrontCameraAndBack()
    {
        var cameraSwitch = new GameObject("CameraSwitch", typeof(DeviceCameraSwitch)).GetComponent<DeviceCameraSwitch>();
        Engine.Step();

        cameraSwitch.ToggleCam();
        Engine.Run(0.5f);
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_DIRECTION_FRONT, CameraDevice.Instance.GetCameraDirection());
        Assert.True(CameraDevice.Instance.IsStarted);

        cameraSwitch.ToggleCam();
        Engine.Run(0.5f);
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_DIRECTION_BACK, CameraDevice.Instance.GetCameraDirection());
        Assert.True(CameraDevice.Instance.IsStarted);
    }

    static TrackableBehaviour FlagTarget(string name)
    {
        var cloth = new GameObject("Cloth", typeof(MeshRenderer));
        var flag = new GameObject("Flag");
        cloth.transform.SetParent(flag.transform);
        cloth.GetComponent<Renderer>().material.mainTexture = new Texture2D(4, 4);
        flag.AddComponent<TextureFlag>();
        return Target(name, flag).GetComponent<TrackableBehaviour>();
    }

    [Fact]
    public void AFlagDownloadsOnceWhenReachableAndPutsItsTextureBackWhenDestroyed()
    {
        TrackableBehaviour offline = FlagTarget("Flag Offline"), online = FlagTarget("Flag Online");
        Material offlineCloth = offline.GetComponentInChildren<Renderer>().material, cloth = online.GetComponentInChildren<Renderer>(true).material;
        Texture offlineStart = offlineCloth.mainTexture, start = cloth.mainTexture;
        using (var server = new LocalServer(path => new Texture2D(3, 2).EncodeToPNG()))
        {
            Engine.Step();
            Application.internetReachability = NetworkReachability.NotReachable;
            offline.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            online.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.True(Engine.StepUntil(() => cloth.mainTexture.width == 3));
            online.CurrentStatus = TrackableBehaviour.Status.NOT_FOUND;
            online.CurrentStatus = TrackableBehaviour.Status.TRACKED;
            Assert.False(Engine.StepUntil(() => server.Requests.Count > 1, 30));
            Assert.Equal(new[] { "/assets/flag1.jpg" }, server.Requests);
            Assert.Same(offlineStart, offlineCloth.mainTexture);
            Object.Destroy(online.gameObject);
            Engine.Step();
            Assert.Same(start, cloth.mainTexture);
        }
    }
}
