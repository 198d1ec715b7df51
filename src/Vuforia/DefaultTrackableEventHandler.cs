/*
 * Reacts to Vuforia tracking changes for one image target. Detected, tracked or extended-tracked
 * states enable all child renderers, colliders and toggle objects and raise onFound and
 * TrackingFound. Every other state disables them and raises the lost pair. A remotely hosted
 * target downloads its asset bundle on its first detection after five seconds of play. It places
 * the first asset under the target using that asset's SerializeProps values, adds its toggle
 * objects and then reapplies the current tracking state.
 */
using UnityEngine; 
using Vuforia;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;

namespace Vuforia { 
/// <summary> 
/// A custom handler that implements the ITrackableEventHandler interface. 
/// </summary> 
public class DefaultTrackableEventHandler : MonoBehaviour,
                                            ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
 
    private TrackableBehaviour mTrackableBehaviour;

	public UnityEvent onFound;
	public UnityEvent onLost;
	public event System.EventHandler<System.EventArgs> TrackingFound;
	public event System.EventHandler<System.EventArgs> TrackingLost;

    private SerializeProps _serial;

    #endregion // PRIVATE_MEMBER_VARIABLES
   
    #region PUBLIC_MEMBER_VARIABLES

	public bool isRemoteContent;
	public string assetBundleName = string.Empty;
	/// <summary>
	/// Version passed to LoadFromCacheOrDownload; a cached copy stored under another version is
	/// downloaded again.
	/// </summary>
	private int assetVersion = 18;

    private GameObject assetContent;

    private bool hasDownloaded;

    public List<GameObject> _toggleObjects = new List<GameObject>();

    private AssetBundle _bundle;

    private TextMesh _text;

    private BravoVelContent _city;

    #endregion // PUBLIC_MEMBER_VARIABLES

    private bool isTracking;

    public GameObject _contentNav;

    #region UNTIY_MONOBEHAVIOUR_METHODS

    private TextureFlag flag;
    
	void Awake()
	{
		// Hides the inspector-assigned toggle objects before any detection; Start repeats this for
		// targets without remote content.
		ToggleObjs();
	}

	void ToggleObjs(){
		if (_toggleObjects.Count > 0) {
			for(int i = 0,j=_toggleObjects.Count;i<j;i++){
				_toggleObjects[i].SetActive(false);
			}
		} else {
		}
	}

	private IEnumerator GetRemoteContent() {

		// The Android base address is combined with the bundle name, so HandleBundles.instance
		// must already exist.
		string fullPath = Path.Combine(HandleBundles.instance.baseAndroidUrlToLoadFrom,assetBundleName);

		WWW www = WWW.LoadFromCacheOrDownload(fullPath,assetVersion);
		// Polls every 0.3 seconds so the status text stays shown while the download runs.
		while(!www.isDone){
			if(_text != null){
				_text.text = "Downloading Content...";
			}
			yield return new WaitForSeconds(.3f);
		}
		if(_text != null){
			_text.text = "Unpacking Content...";
		}
		if(www.error == null){

			_bundle = www.assetBundle;
			
			// Content is created only once, and only while the target has fewer than two children,
			// so a retry or a target that already holds content does not add a second copy.
			if(assetContent == null && transform.childCount <2){
			
				// Spawned 100 units below the origin. Without SerializeProps it keeps that world
				// position after parenting.
				assetContent = Instantiate(getMainAsset(_bundle), Vector3.up * -100,Quaternion.identity);

				assetContent.transform.parent = transform;
				
				_serial = assetContent.GetComponent<SerializeProps>();
				
				if(_serial != null){
				assetContent.transform.localScale = _serial.localScale;
				assetContent.transform.localPosition = _serial.localPos;
				assetContent.transform.localEulerAngles = _serial.localRot;
				
					for(int i =0,j=_serial.objsToToggle.Count;i<j;i++){

						_toggleObjects.Add(_serial.objsToToggle[i]);
					}

					// Only targets whose name contains "Orbiter" hand the bundle's orbiter objects
					// to BravoVelContent and show the content navigation.
					if(transform.name.Contains("Orbiter")){
						try{
							_city = GetComponent<BravoVelContent>();
							print(_serial.orbiterObjs.Count + " Orbiter Objects Found");
							_city._availContent = _serial.orbiterObjs;
						}catch{
						}
						
						_city.SetupContent();
						
						if(_contentNav != null){
							_contentNav.SetActive(true);
							
						}
					}
				}

				// The new renderers start in whatever state the prefab had, so the current
				// tracking state is applied to them and to the added toggle objects.
				if(isTracking){
					OnTrackingFound();
				}else{
					OnTrackingLost();
				}

				// Unload(false) frees the bundle itself but keeps the instantiated content.
				_bundle.Unload(false);

			}

			if(_text != null){
				_text.text = string.Empty;
			}

		}else{
			// On a download error the coroutine starts again, and it does so after each failure.
			print(www.error);
			try{
				StartCoroutine("GetRemoteContent");
			}catch{
			}
			
		}
		
		
	}
	    

	/// <summary>
	/// Returns the first name GetAllAssetNames lists, cast to GameObject, so a first asset of
	/// another type gives null.
	/// </summary>
	public GameObject getMainAsset(AssetBundle assetBundle) {
		// Highly unlikely we'll ever have an asset bundle with zero objects
		return assetBundle.LoadAsset(assetBundle.GetAllAssetNames()[0]) as GameObject;
	}

    void Start()
	{
		// "Continuously autofocus (if supported)."
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);


        // Flag targets keep a TextureFlag child, which each detection asks to load.
        if (transform.name.Contains("Flag"))
        {
            flag = transform.GetComponentInChildren<TextureFlag>();
        }
        // Get the Trackable behaviour and register
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
        // Toggle Tracking Banner off on start.
        ToggleBannerOff();

        try{
            _text = transform.GetComponentInChildren<TextMesh>();
            if(_text != null){
                _text.text = string.Empty;
           }

        }catch{   
        }

        if(_contentNav != null && _contentNav.activeSelf){
        	_contentNav.SetActive(false);
        }

	    if(isRemoteContent){
	    }else{
			ToggleObjs();
	    }

	}

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {


        	// hasDownloaded is set before starting, so later detections do not start a second
        	// download. A detection within the first five seconds of play starts none and leaves
        	// the download to a later detection.
        	if(isRemoteContent && !hasDownloaded && Time.time>5){
        	hasDownloaded = true;
        	StartCoroutine("GetRemoteContent");
        	}

            if (transform.name.Contains("Flag"))
            {
                flag = transform.GetComponentInChildren<TextureFlag>();
            }
            if (flag != null)
            {
                flag.LoadFlag();
            }
            OnTrackingFound();
            // GetRemoteContent reads isTracking once the content arrives, to choose between found
            // and lost.
            isTracking = true;
        }
        else
        {

            // Unload(true) also unloads the objects loaded from the bundle.
            if(_bundle != null){
            	_bundle.Unload(true);
            }
            OnTrackingLost();
            isTracking = false;
        }
    }

    #endregion // PUBLIC_METHODS



    #region TRACKINGBANNER

    public void ToggleBannerOn()
    {
        Debug.Log("Toggle Banner On");
    }

    public void ToggleBannerOff()
    {
           Debug.Log("Toggle Banner Off");
    }

    #endregion
    #region PRIVATE_METHODS

    private void OnTrackingFound()
    {
        // Passing true includes inactive children, so content under disabled objects is switched
        // too.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Enable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = true;

        // Enable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = true;


        if(_toggleObjects.Count >0){
                        for(int i = 0,j=_toggleObjects.Count;i<j;i++){
                _toggleObjects[i].SetActive(true);
            }
        }

        // If onFound is unset or one of its listeners throws, TrackingFound is skipped without
        // notice.
        try{
            onFound.Invoke();
            if(TrackingFound != null)
            {
            	TrackingFound(this,new System.EventArgs());
            }
        }catch{
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }


    private void OnTrackingLost()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
        // Disable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = false;

        // Disable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = false;

        if(_toggleObjects.Count >0){
                        for(int i = 0,j=_toggleObjects.Count;i<j;i++){
                _toggleObjects[i].SetActive(false);
            }
        }

        // As with found, a failure in onLost skips TrackingLost.
        try{
            onLost.Invoke();
            if(TrackingLost != null)
            {
            	TrackingLost(this,new System.EventArgs());
            }
        }catch{
        }
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }

    #endregion // PRIVATE_METHODS
}
} 
