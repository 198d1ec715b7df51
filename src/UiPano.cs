using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A panorama on a RawImage that scrolls sideways by moving the texture's uv rect.
/// </summary>
[RequireComponent(typeof(RawImage))]
public class UiPano : MonoBehaviour {

	private RawImage _image;
	private RawImage image {
		get {
			if (_image == null) _image = GetComponent<RawImage>();
			return _image;
		}
	}

	/// <summary>
	/// The texture's horizontal offset in texture widths; 1 is one full turn when the texture
	/// wraps.
	/// </summary>
	public float ScrollPosition {
		get { return image.uvRect.x; }
		set {
			Rect uvRect = image.uvRect;
			uvRect.x = value;
			image.uvRect = uvRect;
		}
	}
}
