/*
 * Captures the AR view as a JPEG with the UI hidden and also writes a thumbnail. Awake collects
 * the active canvases and creates the gal and thumb folders under persistent data. Start hides
 * some top-bar pieces, and OnDestroy restores them. GrabTheScreenshot must begin each capture: it
 * disables every canvas except CanvasBanner, and then TakePic shows the optional watermark banner,
 * reads the frame, saves it and re-enables the canvases.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
using System.Collections.Generic;

public class ARScreenshot : MonoBehaviour {

	/// <summary>
	/// Filled once in Awake, and FindObjectsOfType returns only active canvases, so a canvas
	/// enabled later is not hidden during captures.
	/// </summary>
	private Canvas[] _canvas;

	private float _timer;

	private string [] _imgFiles;




    private string fpath;

    private GameObject _topBar;

    private Image _yellow;

    private Image _back;

    public Color _color;
    private Color _origColor;

    private Texture2D testTex;

    private bool showWatermark{
        get;
        set;
    }

    private bool showBanner;

    public CanvasGroup _banner;

    private GameObject target;

    private List<GameObject> _objs = new List<GameObject>();

    private string thumbName = string.Empty;
    private string pathName = string.Empty;

    void Awake(){
		Resources.UnloadUnusedAssets();
		_canvas = FindObjectsOfType<Canvas>();

		if(_banner == null){
			_banner = GameObject.Find("UiAdBanner").GetComponent<CanvasGroup>();
		}
    		pathName = Path.Combine(Application.persistentDataPath,"gal");
    		thumbName = Path.Combine(Application.persistentDataPath,"thumb");
    		
    		if(!Directory.Exists(pathName)){
    			Directory.CreateDirectory(pathName);
    		}
    		if(!Directory.Exists(pathName)){
    			Directory.CreateDirectory(pathName);
    		}
    		
    		if(!Directory.Exists(thumbName)){
    			Directory.CreateDirectory(thumbName);
    		}

        EnableWatermark(false);

        _banner.alpha = 0;
        showWatermark = false;
    }
    void Start(){
    	target = GameObject.Find("Veldaria");
        _topBar = GameObject.Find("CanvasTopBar");

        GameObject _stat = GameObject.Find("AppStatus");

        // The top-bar changes apply only when AppStatus exists. _objs then holds ButtonHamburger
        // at index 0 and PageTitle at index 1, the order OnDestroy relies on.
        if(_stat != null){
             _yellow = _stat.GetComponent<Image>();
        	_yellow.enabled = false;

        	_objs.Add(GameObject.Find("ButtonHamburger"));
        	_objs[0].SetActive(false);

        	_objs.Add(GameObject.Find("PageTitle"));
        	_objs[1].SetActive(false);

        	_back = GameObject.Find("BackNav").transform.FindChild("Icon").GetComponent<Image>();
        	_origColor = _back.color;
        	_back.color = _color;
        }
    }
    public void EnableWatermark(bool val){
        showWatermark = val;
    }

    IEnumerator LoadTex(string path){

        testTex = new Texture2D(Screen.width,Screen.height);

        WWW www = new WWW("file://"+path);
        yield return www;

        testTex = www.textureNonReadable;

    }

    void ResetTopBar(){
		 _yellow.enabled = true;
    	_objs[0].SetActive(true);
    }

    /// <summary>
    /// Each restore has its own try, so one missing piece, as when AppStatus was absent, does not
    /// stop the rest.
    /// </summary>
    void OnDestroy(){
    	try{
    		_yellow.enabled = true;
    	}catch{
    	}
    	try{
    		_objs[0].SetActive(true);
    		_objs[1].SetActive(true);
    	}catch{
    	}

    	try{
    		_back.color = _origColor;
    	}catch{
    	}
    }

    void ScreenshotSaved(string path){

    	Debug.Log("screenshot finished saving to " + path);

    	// Keeps the folder part with its trailing slash. For a/b/0SNeedle.jpg, fi is 3 and ipath
    	// becomes a/b/. With no slash, fi is -1 and the stored path is empty.
    	int fi = path.LastIndexOf("/");

    	fpath = path.Substring(0,fi+1);

        PlayerPrefs.SetString("ipath",fpath);
    }
	public void GrabTheScreenshot () {


        for(int i = 0,j= _canvas.Length;i<j;i++){
            if(_canvas[i].name != "CanvasBanner"){
                _canvas[i].enabled = false;
            }
        }

		StartCoroutine(TakePic());
	}

	IEnumerator TakePic(){


    		string screenName = ScreenName();
    		
    		string screenshotFilename = screenName + ".jpg";

            Texture2D tx = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);

            string path = Path.Combine(pathName,screenshotFilename);
            string thumbPath = Path.Combine(thumbName,screenshotFilename);

            // The banner is shown only when the watermark is on and "Veldaria" is active.
            if(showWatermark &&target.activeSelf){
                _banner.alpha = 1;
            }

            // Waiting for the end of the frame lets ReadPixels copy the finished image, with the
            // canvases off and the banner already set.
            yield return new WaitForEndOfFrame();

            tx.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
            tx.Apply();

            if (showWatermark)
            {
                _banner.alpha = 0;
            }


            // Yielding a plain value resumes on the next frame, which spreads capture, encoding
            // and saving over several frames.
            yield return tx;

            byte [] byts = tx.EncodeToJPG();

            yield return byts;

            ScreenshotManager.SaveImage(tx, screenshotFilename,"jpg");


            ResetCanvas();

            print("Resizing thumbnail");
            // Save for the thumbnail
            TextureScale.Bilinear(tx,256,256);
            
             // tx has been passed to TextureScale.Bilinear with 256 by 256 by now, so the
             // full-size save has to come before that call.
             byte[] thumbByt = tx.EncodeToJPG();
            
            yield return thumbByt;
            
            File.WriteAllBytes(thumbPath,thumbByt);
            
            print ("Finished saving thumbnail");
            
            try{
                Destroy(tx);
            }catch{
            }
	}

	void ShowBanner(bool yaynay){
		_banner.alpha = yaynay ? 1 :0;
	}

	string ScreenName(){

		string fileName = GetImgNum()+"SNeedle";

		return fileName;

	}

	void ResetCanvas(){
		for(int i = 0,j=_canvas.Length; i< j; i++){
			try{
      		  _canvas[i].enabled = true;
			}catch{
			}
    	}
	}

	int GetImgNum(){

    		int _iMGNum = 0;
    
    		// The first call stores and returns 0. Each later call returns the stored value plus
    		// one and stores it, so the numbers run 0, 1, 2 and so on across sessions.
    		if(PlayerPrefs.HasKey("FName")){
    			_iMGNum = PlayerPrefs.GetInt("FName");
    
    			_iMGNum += 1;
    		}else{
    			PlayerPrefs.SetInt("FName",_iMGNum);
    		}
    
    		PlayerPrefs.SetInt("FName",_iMGNum);
    
    		PlayerPrefs.Save();
    
    		return _iMGNum;

	}

}
