/*
 * Builds each scene of the app in code as a tree of UI objects and wires the page scripts' fields
 * to the parts they use. Register pairs each scene name from PageSceneEnum with the method that
 * builds it. Every builder makes its objects through Ui, which gives each one a RectTransform and
 * parents it without moving it. Templates that scripts copy sit under an inactive holder made by
 * prefabs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes the app can open, built as the scene files would hold them (the scene files are the
/// engine's and are not written here). Templates that the scripts instantiate sit under an inactive
/// "Prefabs" object, as prefabs would sit outside the scene.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Menu returns void and is passed as it is, so the delegate returns nothing; Slideshow and
        // Compass return their page, so they are wrapped in lambdas that drop the result.
        Engine.RegisterScene(PageModel.PageSceneEnum.MenuPhone.ToString(), Menu);
        Engine.RegisterScene(PageModel.PageSceneEnum.Slideshow.ToString(), () => Slideshow());
        Engine.RegisterScene(PageModel.PageSceneEnum.Compass.ToString(), () => Compass());
        // The tutorial viewer scene is a single root object with its page script and no children.
        Engine.RegisterScene(PageModel.PageSceneEnum.TutorialViewer.ToString(), () => Ui("PageTutorialViewer", null, typeof(PageTutorialViewer)));
    }

    /// <summary>A UI object under parent, with a RectTransform and the given components.</summary>
    public static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        // There is one slot more than components so that RectTransform goes first: for {Text} the
        // array becomes {RectTransform, Text}.
        var types = new Type[components.Length + 1];
        types[0] = typeof(RectTransform);
        components.CopyTo(types, 1);
        var go = new GameObject(name, types);
        // With worldPositionStays false the local position, rotation and scale are kept as made; a
        // null parent leaves the object at the scene root.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static Text Label(string name, Transform parent)
    {
        return Ui(name, parent, typeof(Text)).GetComponent<Text>();
    }

    static Transform prefabs()
    {
        // Each call makes a new holder, so each scene that needs templates gets its own.
        var holder = new GameObject("Prefabs");
        // Children of an inactive object are inactive in the hierarchy, so the templates under it
        // are not shown and their scripts do not run.
        holder.SetActive(false);
        return holder.transform;
    }

    /// <summary>The menu scene: the PageContainer with its top bar, and the phone menu page.</summary>
    public static void Menu()
    {
        // On loads after the first, PageContainer.Awake destroys this new container, because
        // Globals.Instance.Menu is already set, and the first container stays.
        var container = Ui("PageContainer", null, typeof(PageContainer)).GetComponent<PageContainer>();
        var topBar = Ui("CanvasTopBar", container.transform);
        container.TopBar = topBar.transform;
        container.Title = Label("PageTitle", topBar.transform);
        container.TopBarBackground = Ui("TopBarBackground", topBar.transform, typeof(Image)).GetComponent<Image>();
        // The phone page is a separate root, not under the container, so the container's
        // DontDestroyOnLoad does not keep it across loads.
        var page = Ui("PagePhone", null, typeof(Animator), typeof(PagePhone)).GetComponent<PagePhone>();
        page.anim = page.GetComponent<Animator>();
    }

    /// <summary>The slideshow scene: three slides, the minimap and the navigation between them.</summary>
    public static PageSlideshow Slideshow()
    {
        var page = Ui("PageSlideshow", null, typeof(PageSlideshow)).GetComponent<PageSlideshow>();
        var navigation = Ui("SlideshowNavigation", page.transform, typeof(SlideshowNavigation)).GetComponent<SlideshowNavigation>();
        page.SlideshowNavigation = navigation;
        navigation.LeftSlide = slide("LeftSlide", navigation.transform);
        navigation.CurrentSlide = slide("CurrentSlide", navigation.transform);
        navigation.RightSlide = slide("RightSlide", navigation.transform);

        var minimapObject = Ui("Minimap", page.transform);
        var minimapRect = (RectTransform)minimapObject.transform;
        // Anchors are fractions of the parent page: the minimap spans the full width, in a strip
        // from 2% to 5% of the height.
        minimapRect.anchorMin = new Vector2(0, 0.02f);
        minimapRect.anchorMax = new Vector2(1, 0.05f);
        var minimap = minimapObject.AddComponent<SlideshowMinimap>();
        minimap.MinimapSlides = (RectTransform)Ui("MinimapSlides", minimapObject.transform, typeof(HorizontalLayoutGroup)).transform;
        minimap.MinimapCurrent = (RectTransform)Ui("MinimapCurrent", minimapObject.transform, typeof(Image)).transform;
        minimap.SlideshowMinimapSlide = (RectTransform)Ui("MinimapSlide", prefabs(), typeof(Image), typeof(LayoutElement)).transform;
        navigation.Minimap = minimap;
        return page;
    }

    static SlideshowSlide slide(string name, Transform parent)
    {
        var slide = Ui(name, parent, typeof(Animator), typeof(SlideshowSlide)).GetComponent<SlideshowSlide>();
        // Each slide gets both an Image and a RawImage for its hero picture, and its three labels
        // sit under DescriptionPanel.
        slide.HeroImage = Ui("HeroImage", slide.transform, typeof(Image)).GetComponent<Image>();
        slide.HeroImageRaw = Ui("HeroImageRaw", slide.transform, typeof(RawImage)).GetComponent<RawImage>();
        slide.DescriptionPanel = Ui("DescriptionPanel", slide.transform);
        slide.Title = Label("Title", slide.DescriptionPanel.transform);
        slide.Description = Label("Description", slide.DescriptionPanel.transform);
        slide.PhotoCredit = Label("PhotoCredit", slide.DescriptionPanel.transform);
        return slide;
    }

    /// <summary>The compass scene: the compass, the list of places and the home address panel.</summary>
    public static PageCompass Compass()
    {
        var page = Ui("PageCompass", null, typeof(PageCompass)).GetComponent<PageCompass>();
        var compass = Ui("Compass", page.transform, typeof(Compass)).GetComponent<Compass>();
        compass.MagneticNeedle = (RectTransform)Ui("MagneticNeedle", compass.transform).transform;
        compass.TargetPointer = (RectTransform)Ui("TargetPointer", compass.transform).transform;
        page.Compass = compass;
        page.GpsStatus = Label("GpsStatus", page.transform);

        page.PlacesSlideout = Ui("PlacesSlideout", page.transform, typeof(ScrollRect));
        // The target button template is built under an inactive holder with its label as a child,
        // and the list is handed its object.
        var button = Ui("TargetButton", prefabs(), typeof(CompassTarget)).GetComponent<CompassTarget>();
        button.ButtonText = Label("ButtonText", button.transform);
        var list = Ui("TargetList", page.PlacesSlideout.transform, typeof(CompassTargetList)).GetComponent<CompassTargetList>();
        list.PageRoot = page;
        list.TargetButton = button.gameObject;
        // The scroll rect is the one on PlacesSlideout, the list's parent.
        list.ParentScrollRect = page.PlacesSlideout.GetComponent<ScrollRect>();

        var findHome = Ui("FindHome", page.transform, typeof(CompassFindHome)).GetComponent<CompassFindHome>();
        findHome.InputField = Label("Address", findHome.transform);
        findHome.pageCompass = page;
        return page;
    }
}
