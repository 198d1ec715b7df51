using System;
using UnityEngine;

/// <summary>
/// Base of the menu pages. The slide-out event is static because the menu that raises it outlives
/// every page, so a page that subscribes must unsubscribe when it is destroyed.
/// </summary>
public class PageParent : PageBase {

	public Animator anim;

	public static event EventHandler<EventArgs<bool>> SlideoutMenuShown;

	/// <summary>
	/// Called by the menu when its slide-out opens (true) or closes (false).
	/// </summary>
	public static void OnSlideoutMenuShown (object sender, bool isShown) {
		if (SlideoutMenuShown != null) SlideoutMenuShown(sender, SlideoutMenuShown.Arg(isShown));
	}
}
