using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label on a panel's label overlay. Its anchors span its line, as fractions of the overlay,
/// from the labelled point up (or down) to the text.
/// </summary>
public class PanoramaLabel : MonoBehaviour {

	public Text Label;

	public void Initialize (PanoramaLabelModel model) {
		Label.text = model.DisplayName;

		RectTransform rectTransform = transform as RectTransform;
		Vector2 point = model.PercentPositionOnPanel;
		if (model.IsLabelBelowPositionOnPanel) {
			rectTransform.anchorMin = new Vector2(point.x, point.y - model.PercentLineLength);
			rectTransform.anchorMax = point;
			rectTransform.pivot = new Vector2(0.5f, 1);
		} else {
			rectTransform.anchorMin = point;
			rectTransform.anchorMax = new Vector2(point.x, point.y + model.PercentLineLength);
			rectTransform.pivot = new Vector2(0.5f, 0);
		}
		rectTransform.anchoredPosition = Vector2.zero;
	}
}
