using UnityEngine;

/// <summary>
/// Base of the root of every page scene. After the scene loads, the menu hands the page its page
/// name through SetImages and the transition it was entered with through UsePageTransition.
/// </summary>
public abstract class PageBase : MonoBehaviour {

	void Start () {
		StartEx();
	}

	/// <summary>
	/// Start of the page; pages override this instead of Start.
	/// </summary>
	protected virtual void StartEx () {
	}

	public virtual void SetImages (System.Enum pageName) {
	}

	public virtual void UsePageTransition (PageTransitionEnum transition) {
	}

	protected void ShowMenuBackground (bool isVisible) {
		// Scenes run without the menu skip the call instead of throwing.
		if (Globals.Instance.Menu != null)
			Globals.Instance.Menu.SetBackgroundVisible(isVisible);
	}
}
