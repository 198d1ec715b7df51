using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one picture of the gallery full size, loaded from persistentDataPath/gal.
/// </summary>
public class GallerySlideshow : MonoBehaviour {

	public RawImage Image;

	public List<string> SlideFilenames { get; set; }

	public int SlideIndex { get; set; }

	/// <summary>
	/// Showing loads the picture at SlideIndex; the object is activated first because an inactive
	/// object cannot start the loading coroutine.
	/// </summary>
	public bool Visible {
		get { return gameObject.activeSelf; }
		set {
			gameObject.SetActive(value);
			if (value)
				StartCoroutine(Cache.FromFileSystemTexture(Cache.StorageFolder.gal, SlideFilenames[SlideIndex], tex => Image.texture = tex));
		}
	}
}
