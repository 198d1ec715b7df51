using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;


/// <summary>
/// Keeps GPS state and per-point distances in miles, and marks each of four AR points collected
/// once the device comes within range.
/// </summary>
public class GPSLocation : MonoBehaviour {
	//Radius of the earth in miles
	private const float earthRadiusMiles = 3961f;

	private Text _txt;
	private Image _yellow;

	//Once 1 second
	private float _updateTime = 0f;

	/// <summary>
	/// Latitude in x, longitude in y, which is the order distanceLlaOverSurface expects.
	/// </summary>
	private Vector2 _lastKnownLocation = Vector2.zero;

	//AR Locations
	private List<Vector2> ARLocations = new List<Vector2>();

	//Ferry Locations
	private List<Vector2> FerryPoints = new List<Vector2>();

	//Distances between last known and AR location
	public List<float> _distances = new List<float>();
	private List<float> _ferryDistances = new List<float>();

	/// <summary>
	/// Capture range in miles, compared against each AR distance.
	/// </summary>
	private float _minDistanceToAcquire = 0.2f;

	private List<string> CollectedItems = new List<string>();
	private float _delay;

	//GPS Started
	bool isInit;

	//Is on ferry?
	public bool isOnFerry;

	//Have Location Data
	public bool haveLocationData;


	// Use this for initialization
	private void Awake () {
		// Survives scene loads so GPS state and collected items carry across scenes.
		DontDestroyOnLoad(this);

		// Lookups sit in try blocks so a scene without these objects does not stop Awake.
		try{
		_yellow = GameObject.Find("AppStatus").GetComponent<Image>();
		_yellow.enabled =true;
		}catch{}

		try{
		_txt = GameObject.Find("debugLoc").GetComponent<Text>();
		}catch{}

		//Init AR Locations
		ARLocations.Add(new Vector2(47.60743f, -122.34300f));
		ARLocations.Add(new Vector2(47.620506f, -122.34927f));
		ARLocations.Add(new Vector2(47.609383f, -122.34197f));
		ARLocations.Add(new Vector2(47.601517f, -122.33430f));


		//Init Ferry Points
		FerryPoints.Add(new Vector2(47.602646f, -122.33795f));
		FerryPoints.Add(new Vector2(47.602364f, -122.346085f));
		FerryPoints.Add(new Vector2(47.603035f, -122.38521f));
		FerryPoints.Add(new Vector2(47.60525f, -122.44514f));

		//Init Arrays
		//Ferry
		_ferryDistances.Add(0);
		// One slot per ferry point, so the index loop in CheckIfOnFerry lines up with FerryPoints.
		_ferryDistances.Add(0);
		_ferryDistances.Add(0);
		_ferryDistances.Add(0);

		//AR Locations
		_distances.Add(0);
		// One slot per AR location; UpdateLocation loops over this count and indexes ARLocations
		// with it.
		_distances.Add(0);
		_distances.Add(0);
		_distances.Add(0);

		// One "0"/"1" flag per AR location, in the same order.
		CollectedItems.Add("0");
		CollectedItems.Add("0");
		CollectedItems.Add("0");
		CollectedItems.Add("0");

		// Spots collected in an earlier session stay collected: start from the stored flags.
		string[] storedItems = PlayerPrefs.GetString("_collect").Split(',');
		for(int i=0,j=Mathf.Min(storedItems.Length, CollectedItems.Count);i<j;i++){
			if(storedItems[i] == "1") CollectedItems[i] = "1";
		}
	}
	
	private void Start () {
		StartCoroutine("StartGPS");
	}


	//GPS COROUTINE - Start GPS on the device
	IEnumerator StartGPS(){
		if (!Input.location.isEnabledByUser){
			yield break;
		}

		Input.location.Start(1f, 1f);
		// Waits at most 20 one-second polls while the service initializes.
		int maxWait = 20;

		while(Input.location.status == LocationServiceStatus.Initializing && maxWait > 0){
			yield return new WaitForSeconds(1);
			maxWait--;
		}

		// A timeout ends the coroutine with no retry, unlike the Failed case.
		if(maxWait < 1){
			print ("Timed out");
			haveLocationData = false;
			yield break;
		}

		if(Input.location.status == LocationServiceStatus.Failed){
			print ("Unable to determine device location");
			// Failure retries by starting the coroutine again after 30 seconds.
			Invoke("TryAgain", 30);
			yield break;
		}else{
			isInit = true;

			//To save Power, look for location every 60 seconds
			haveLocationData = true;
			// Every 60 seconds; once isInit is set, Update also calls this about once a second.
			InvokeRepeating("UpdateLocation", 0, 60);
		}
	}

	//Try Again
	private void TryAgain(){
		StartCoroutine("StartGPS");
	}

	private void Update(){

		if(isInit){
			//Update 1/sec
			if(_updateTime < Time.time){
				// Next refresh is due one second later.
				_updateTime = Time.time + 1;

				UpdateLocation();
			}
		}
	}


	//Update the location - as the GPS updates
	private void UpdateLocation(){
		if(haveLocationData){
			if (Input.location.status == LocationServiceStatus.Running){
				try{
					_lastKnownLocation = new Vector2(Input.location.lastData.latitude, Input.location.lastData.longitude);

					//Update Distances Array
					for(int i=0,j=_distances.Count; i<j; i++){


						_distances[i] = distanceLlaOverSurface(
							new Vector3(ARLocations[i].x, ARLocations[i].y, 1.0f),
							new Vector3(_lastKnownLocation.x, _lastKnownLocation.y, 1.0f) );

						// Flags are only ever set to "1" here and never cleared, so moving away
						// keeps the item collected.
						if(_distances[i] <= _minDistanceToAcquire){
							//AR point in range!
							CollectedItems[i] = "1";
						}
					}
					CheckIfOnFerry();
					SaveItems();
				}catch{}
			}
		}
	}

	//Ferry Stuff - When near the ferry route, mark as on ferry
	private void CheckIfOnFerry(){
		for(int i=0,j=_ferryDistances.Count;i<j; i++){
			_ferryDistances[i] = distanceLlaOverSurface(new Vector3(FerryPoints[i].x, FerryPoints[i].y, 1.0f), new Vector3(_lastKnownLocation.x, _lastKnownLocation.y, 1.0f));
		}

		// Each ferry point has its own radius in miles; any one match sets isOnFerry, and it is
		// never reset here.
		if( _ferryDistances[0] <= 0.2f || _ferryDistances[1] <= 0.25f || _ferryDistances[2] <= 0.75f || _ferryDistances[3] <= 2.1f ){
 				print ("We're on the ferry");
			isOnFerry = true;
		}
	}

	private void SaveItems(){

		string collectionString = string.Empty;

		for(int i=0,j=CollectedItems.Count;i<j;i++){
			// Joins the flags with commas, with none after the last, e.g. "1,0,0,1".
			if(i <(CollectedItems.Count - 1)){
				collectionString += CollectedItems[i] + ",";
			}else{
				collectionString += CollectedItems[i];
			}
		}

		PlayerPrefs.SetString("_collect", collectionString);
		PlayerPrefs.Save();

		// Shares the same list instance rather than a copy.
		MyCollection.CollectedItems = CollectedItems;
	}


	//Calculate distance in miles
	private float distanceLlaOverSurface(Vector3 lla1, Vector3 lla2) {
		/*
		* implementation of the Haversine Formula
		* Assumes lat, lon are degrees
		* let lat1, lon1 be the lat, lon of the first point
		* Let lat2, lon2 be the lat, lon of the second point
		* a = sin²(Δlat/2) + cos(lat1) * cos(lat2) * sin²(Δlon/2)
		* c = 2 * atan2(√a, √(1−a))
		* d = R * c
		*/
		
		float lat1r;
		float lat2r;
		float deltaLat;
		float deltaLon;
		float areaUnderCurve;
		float centralAngle;
		float distanceInMiles;
		float conversionToRadiansFactor = Mathf.Deg2Rad;
		
		lat1r = lla1.x * conversionToRadiansFactor;
		lat2r = lla2.x * conversionToRadiansFactor;
		deltaLat = (lla2.x - lla1.x) * conversionToRadiansFactor;
		deltaLon = (lla2.y - lla1.y) * conversionToRadiansFactor;
		
		areaUnderCurve = Mathf.Pow(Mathf.Sin(deltaLat / 2.0f), 2.0f) + Mathf.Cos(lat1r) * Mathf.Cos(lat2r) * Mathf.Pow(Mathf.Sin(deltaLon / 2.0f), 2.0f);
		centralAngle = 2.0f * Mathf.Atan2(Mathf.Sqrt(areaUnderCurve), Mathf.Sqrt(1.0f - areaUnderCurve));
		
		// A central angle of 0.0001 rad gives about 0.396 miles.
		distanceInMiles = earthRadiusMiles * centralAngle;
		
		return distanceInMiles;
	}
}
