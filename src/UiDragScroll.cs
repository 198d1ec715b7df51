/*
 * Scrolls the linked UiPano panels from horizontal drags, falling back to the UiPano on this
 * object when none are linked, and keeps coasting after a drag through a decaying inertia.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiDragScroll : MonoBehaviour {
  public List<UiPano> LinkedPanels;
  TouchGesture touch;
  TouchGesture.GestureSettings gestureSetting = new TouchGesture.GestureSettings();
  float inertia;

	void Start () {
    if(LinkedPanels == null || LinkedPanels.Count == 0) {
      LinkedPanels = new List<UiPano> { GetComponent<UiPano>()};
    }
    touch = new TouchGesture(gestureSetting);
    StartCoroutine(touch.MonitorHorizontalDrag(delta => { movePanelsBy(delta); }, null));
	}

  void Update() {
    if(inertia != 0) {
      movePanelsBy(inertia);
      inertia = Mathf.Lerp(inertia, 0, Time.deltaTime * 2);
    }
  }

  void movePanelsBy(float factor) {
    inertia = factor;
    // The delta is scaled by screen density and negated; dpi 400 with delta 100 gives -0.01 added
    // to each panel's ScrollPosition.
    factor *= Screen.dpi / -4000000;
    foreach(var uiPano in LinkedPanels) {
      uiPano.ScrollPosition += factor;
    }
  }
}
