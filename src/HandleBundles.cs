/*
 * Keeps the first instance to wake as the shared instance and holds per-platform base addresses
 * for bundle downloads.
 */
using UnityEngine;

public class HandleBundles : MonoBehaviour {

	public static HandleBundles instance{
		get;
		set;
	}
	public string baseAndroidUrlToLoadFrom = "https://content.example/assets/bundles/Android/";
	public string baseiOSUrlToLoadFrom =  "https://content.example/assets/bundles/iOS/";

	void Awake(){
		if(instance == null){
			instance = this;
		}
	}


}
