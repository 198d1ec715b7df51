/*
 * Forwards a chosen index to the first two content sets that have more than one child. Separate
 * tries keep a failure in one from skipping the other.
 */
using UnityEngine;

public class ContentNavManager : MonoBehaviour {

	public BravoVelContent[] _activeCity;

	void Start () {
	
	}

	public void SelectItem(int indx){

		print("Select Item: " + indx);

		if(_activeCity.Length > 0){
			try{
				if(_activeCity[0] != null && _activeCity[0].transform.childCount > 1){
					_activeCity[0].SelectItem(indx);
				}
			}catch{
			}
			try{
				if(_activeCity[1] != null && _activeCity[1].transform.childCount > 1){
					_activeCity[1].SelectItem(indx);
				}
			}catch{
			}
		}
	}
}
