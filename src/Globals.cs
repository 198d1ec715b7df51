/*
 * Keeps one lazily created, process-wide Globals instance that holds the shared models, the
 * current page and a history of earlier pages. Cache stores one thumbnail sprite per location and
 * reads and writes files in subfolders of the persistent data path. CompassModel builds its list
 * of compass targets once, from the locations flagged for the Compass page. Other code reaches all
 * of these through Globals.Instance, so Cache and CompassModel each exist once per Globals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;
using Object = UnityEngine.Object;

public class Cache {
    /// <summary>
    /// Member names become folder names through ToString, so renaming a member changes where files
    /// are read and written.
    /// </summary>
    public enum StorageFolder { Maps, thumb, gal }
    public Dictionary<LocationEnum, Sprite> NearNeedleThumb = new Dictionary<LocationEnum, Sprite>();

    /// <summary>
    /// On the first request for a location, builds the sprite from the first slide's image path and
    /// stores it by Location; later calls return the stored sprite. Callers must make sure
    /// SlideshowSlides has at least one entry, as MapMarker.BindTo does.
    /// </summary>
    public Sprite FirstSlide(LocationData locationData) {
        if (!Globals.Instance.Cache.NearNeedleThumb.ContainsKey(locationData.Location)) {
            Sprite thumb = Resource.ImageBytesToSprite(locationData.SlideshowSlides[0].ImagePath);
            Globals.Instance.Cache.NearNeedleThumb.Add(locationData.Location, thumb);
            return thumb;
        } else {
            return Globals.Instance.Cache.NearNeedleThumb[locationData.Location];
        }
    }

    /// <summary>
    /// Creates the folder as a side effect, so even HasInFileSystem can leave an empty directory
    /// behind; for example, Maps and "a.png" give persistentDataPath/Maps/a.png.
    /// </summary>
    public static string StoragePath(StorageFolder folder, string fileName) {
        string folderPath = Path.Combine(Application.persistentDataPath, folder.ToString());
        if (!Directory.Exists(folderPath)) 
            Directory.CreateDirectory(folderPath);

        folderPath = Path.Combine(folderPath, fileName);
        return folderPath;
    }

    public static bool HasInFileSystem(StorageFolder folder, string fileName) {
        return File.Exists(StoragePath(folder, fileName));
    }

    public static void ToFileSystem(byte[] bytes, StorageFolder folder, string fileName) {
        File.WriteAllBytes(StoragePath(folder, fileName), bytes);
    }

    /// <summary>
    /// Run this with StartCoroutine. It loads the file through a file URL, waits for it, then
    /// passes a non-readable texture on; a null callback throws only after the load has finished.
    /// </summary>
    public static System.Collections.IEnumerator FromFileSystemTexture(StorageFolder folder, string fileName, System.Action<Texture2D> callback) {
        var www = new WWW("file:///" + StoragePath(folder, fileName));
        yield return www;
        if (callback != null) callback(www.textureNonReadable);
        else throw new System.Exception("FromFileSystemTexture() needs a callback to make use of the Texture");
    }
}

public class CompassModel{
	
	private List<LatitudeLongitudeAltitude> _allTargets;
	public List<LatitudeLongitudeAltitude> AllTargets{
		get
			{
				// Filled once on first access, so later changes to LocationData.AllLocations do
				// not reach this list.
				if(_allTargets == null){
					 _allTargets = LocationData.AllLocations.Where(loc => loc.InPage(LocationData.IsIn.Compass))
						.Select(loc => new LatitudeLongitudeAltitude(loc.Location, loc.DisplayName, loc.Latitude, loc.Longitude)).ToList();
				}
				
				return _allTargets;
			}
		}

    public LatitudeLongitudeAltitude Target(int locationEnumValue){
        return Target((LocationEnum)locationEnumValue);
    }

    public LatitudeLongitudeAltitude Target(LocationEnum location) {
        // First throws if no target matches, so only locations included on the Compass page can be
        // looked up.
        return AllTargets.Where(t => t.Location == location).First();
    }
}


public class Globals {
    private Globals() {
        IsSlideshowTextShown = true;
        Page = new PagesInfo();
        Compass = new CompassModel();
        NearNeedle = new NearNeedleModel();
        Cache = new Cache();
        WebService = new WebServiceBinding();
    }
    private static readonly object _mutex = new object();
    private static volatile Globals instance = null;
    public static Globals Instance {
        get {
            // The volatile field, the lock and the second null check together make sure only one
            // Globals is built when threads race on first access.
            if (instance == null) {
                lock (_mutex) {
                    if (instance == null) {
                        instance = new Globals();
                    }
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Starts as an Error page, so the first real page assignment pushes this Error entry onto the
    /// history.
    /// </summary>
    private PageModel currentPage = new PageModel { SceneFile = PageModel.PageSceneEnum.Error };
    public PageModel CurrentPage {
        get { return currentPage; }
        set {
            // Assigning the same instance again leaves the history untouched; otherwise the
            // outgoing page is pushed before it is replaced.
            if (currentPage == value) return;
            PageStack.Push(currentPage);
            currentPage = value;
        }
    }

    public PageContainer Menu { get; set; }

    public bool IsSlideshowTextShown { get; set; }

    public Cache Cache { get; set; }

    public WebServiceBinding WebService { get; set; }

    public PagesInfo Page { get; set; }

    public CompassModel Compass { get; private set; }

    public NearNeedleModel NearNeedle { get; private set; }

    private Stack<PageModel> pageStack;
    /// <summary>
    /// Created on first access; the most recently left page is on top.
    /// </summary>
    public Stack<PageModel> PageStack {
        get {
            if (pageStack == null) pageStack = new Stack<PageModel>();
            return pageStack;
        }
    }

    

}
