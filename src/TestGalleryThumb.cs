/*
 * Shows one thumbnail loaded asynchronously from the thumb cache folder, and raises Click with the
 * file name that BindToImage also stores as the object's name.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(RawImage))]
public class TestGalleryThumb : MonoBehaviour {
	public event EventHandler<EventArgs<string>> Click;

	private RawImage _image;
	private RawImage image {
		get {
			if (_image == null) _image = GetComponent<RawImage>();
			return _image;
		}
	}
	void Start () {
	
	}

	void Update () {
	
	}

	public void BindToImage (string fileName)
	{

		name = Path.GetFileName(fileName);
		StartCoroutine(Cache.FromFileSystemTexture(Cache.StorageFolder.thumb, fileName, result => {
			image.texture = result;
			
		}));
	}

	public void OnClick() {
		// Click carries the GameObject name, which is the file name set in BindToImage.
		if (Click != null) Click(this, Click.Arg(name));
	}
	}
