using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu of the first scene. It is kept across scene loads, and every page reaches it through
/// Globals.Instance.Menu to switch pages and to change the top bar.
/// </summary>
public class PageContainer : MonoBehaviour {

	public Text Title;
	public Transform TopBar;
	public Image TopBarBackground;

	PageTransitionEnum transitionFrom;

	void Awake () {
		// The menu scene is loaded again for every menu page: the menu kept from the first load
		// stays the only one.
		if (Globals.Instance.Menu != null) { Destroy(gameObject); return; }
		DontDestroyOnLoad(gameObject);
		Globals.Instance.Menu = this;
	}

	public void SwitchToPage (Enum page) {
		SwitchToPage(page, PageTransitionEnum.None);
	}

	/// <summary>
	/// Out-of-app pages only open their link and leave the current page as it is. Any other page
	/// becomes the current page and its scene is loaded; OnLevelWasLoaded then sets it up.
	/// </summary>
	public void SwitchToPage (Enum page, PageTransitionEnum from) {
		PageModel model = new PageModel { PageName = page };
		if (model.OutOfAppAction(page))
			return;

		// The title is read first, so a page missing from PagesInfo throws before the history
		// changes.
		Title.text = model.Title;
		Globals.Instance.CurrentPage = model;
		transitionFrom = from;
		Application.LoadLevel(model.SceneFile.ToString());
	}

	void OnLevelWasLoaded (int level) {
		PageBase page = FindObjectOfType<PageBase>();
		if (page != null && Globals.Instance.Menu == this) {
			page.SetImages(Globals.Instance.CurrentPage.PageName);
			page.UsePageTransition(transitionFrom);
		}
	}

	/// <summary>
	/// Closes the slide-out, which shows the full menu again.
	/// </summary>
	public void HideMenuHome () {
		PageParent.OnSlideoutMenuShown(this, false);
	}

	public void SetBackgroundVisible (bool isVisible) {
		TopBarBackground.enabled = isVisible;
	}

	public void ShowDebugMsg (string msg) {
		Debug.Log(msg);
	}

	public void ShowException (Exception e) {
		Debug.LogException(e);
	}
}
