/*
 * Holds a set of content objects and keeps one of them active, chosen by SetupContent or
 * SelectItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class BravoVelContent : MonoBehaviour {

	public List<GameObject> _availContent = new List<GameObject>();

	private GPSLocation _gps;

	private GameObject _activeContent;

	private float _timer;

	private bool somethingInRange;

	void Start () {
	}

	/// <summary>
	/// Acts only when the object has two or more children: it hides everything and shows entry 1 as
	/// the default.
	/// </summary>
	public void SetupContent(){
		if(transform.childCount>1){
			DisableContent();
			
			if(_availContent.Count >1){
				_activeContent = _availContent[1];
				_activeContent.SetActive(true);
			}
		}
	}

	private void DisableContent(){
		for(int i = 0,j=_availContent.Count;i<j;i++){
			_availContent[i].SetActive(false);
		}
	}

	/// <summary>
	/// Does nothing with fewer than four entries. Otherwise it hides all entries and shows indx,
	/// which must be in range.
	/// </summary>
	public void SelectItem(int indx){
		
		if(_availContent.Count >=4)
		{
			DisableContent();

			if(_activeContent != null){
				_activeContent.SetActive(false);
			}
			print("index: " +indx);
			if(_availContent[indx] != null){
			_activeContent = _availContent[indx];
			_activeContent.SetActive(true);	
			}
			
		}
	}

}
