/*
 * Shows which of four collectable items are collected by swapping button sprites. Awake binds the
 * Aquarium, Needle, Pike and Totem buttons in that order and seeds four "0" flags. Start applies
 * the comma-separated flags stored under _collect and mirrors them into
 * MyCollection.CollectedItemNames. CheckCollected repeats the check every five seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CollectionChecker : MonoBehaviour {

	private List<string> CollectedItems = new List<string>();
	
	private List<Image> _buttonImages = new List<Image>();

	public List<Sprite> _spritesActive = new  List<Sprite>();
	public List<Sprite> _spritesInactive = new  List<Sprite>();

	void Awake(){
		Transform _cTransform = GameObject.Find("Canvas").transform;

		_buttonImages.Add(_cTransform.FindChild("Aquarium").GetComponent<Image>());

		_buttonImages.Add(_cTransform.FindChild("Needle").GetComponent<Image>());

		_buttonImages.Add(_cTransform.FindChild("Pike").GetComponent<Image>());

		_buttonImages.Add(_cTransform.FindChild("Totem").GetComponent<Image>());

		try{
		}catch{
		}

		// The list is new at this point, so four "0" flags are always added, one per button index.
		if(CollectedItems.Count < 3){
			CollectedItems.Add("0");
			CollectedItems.Add("0");
			CollectedItems.Add("0");
			CollectedItems.Add("0");
		}
	
	}

	void Start(){
		

        if(PlayerPrefs.HasKey("_collect")){
            char[] splitChar = {','};
            string _collectionItems = PlayerPrefs.GetString("_collect");

            // For example, "1,0,0,1" marks Aquarium and Totem as collected. The stored string may
            // hold at most four entries, because each entry overwrites an existing list slot.
            string[] _itemList = _collectionItems.Split(splitChar);
            for(int i = 0, j = _itemList.Length;i<j;i++){
                CollectedItems[i] = _itemList[i];

                if(CollectedItems[i] == "1"){
                switch(i){

                    case 0:
                        // The Contains checks keep each name in the shared list at most once,
                        // however often this runs.
                        if(!MyCollection.CollectedItemNames.Contains("Aquarium"))
                            {
                        MyCollection.CollectedItemNames.Add("Aquarium");
                            }
                        break;
                    case 1:
                        if(!MyCollection.CollectedItemNames.Contains("Needle")){
                            MyCollection.CollectedItemNames.Add("Needle");
                            }
                            break;
                    case 2:
                        if(!MyCollection.CollectedItemNames.Contains("Pike")){
                        MyCollection.CollectedItemNames.Add("Pike");
                            }
                        break;
                    case 3:
                            if(!MyCollection.CollectedItemNames.Contains("Totem")){
                                MyCollection.CollectedItemNames.Add("Totem");
                            }
                            break;
                }
                }
            }
        }else{
        }

		for(int i = 0,j=CollectedItems.Count;i<j;i++){

			if(CollectedItems[i] == "1"){
				_buttonImages[i].sprite = _spritesActive[i];
			}
		}


		// The first check runs at once and then every five seconds, so a change to _collect shows
		// up while the scene stays open.
		InvokeRepeating("CheckCollected", 0,5);
	}

	void CheckCollected(){
		if(PlayerPrefs.HasKey("_collect")){
			char[] splitChar = {','};
			string _collectionItems = PlayerPrefs.GetString("_collect");
			
			string[] _itemList = _collectionItems.Split(splitChar);
			for(int i = 0, j = _itemList.Length;i<j;i++){
				CollectedItems[i] = _itemList[i];
			}

			for(int i = 0, j = CollectedItems.Count;i<j;i++){
				
				if(CollectedItems.Count > i && CollectedItems[i] == "1"){
                     // overrideSprite is drawn in place of sprite, so this takes precedence over
                     // the sprites set in Start.
                     _buttonImages[i].overrideSprite = _spritesActive[i];
				}
			}
		}


		// A button is also lit when MyCollection already names the item or flags it "1". Because
		// all four checks share one try, one failing check skips the checks after it.
		try{				if(MyCollection.CollectedItemNames.Contains("Aquarium") || MyCollection.CollectedItems[0] == "1"){
			_buttonImages[0].sprite = _spritesActive[0];

		}
		if(MyCollection.CollectedItemNames.Contains("Needle") || MyCollection.CollectedItems[1] == "1"){ 
			_buttonImages[1].sprite = _spritesActive[1];
		}
		if (MyCollection.CollectedItemNames.Contains("Pike") || MyCollection.CollectedItems[2] == "1"){
			_buttonImages[2].sprite = _spritesActive[2];
		}
		if (MyCollection.CollectedItemNames.Contains("Totem") || MyCollection.CollectedItems[3] == "1"){
				_buttonImages[3].sprite = _spritesActive[3];
			}

		}catch{}
	}

	void DebugIt(){

		try{
			}catch{
		}

	}
}
