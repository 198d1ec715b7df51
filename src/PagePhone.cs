using UnityEngine;
using System;

/// <summary>
/// Implements phone page logic for handling the phone tag
/// </summary>
public class PagePhone : PageParent {

	bool isSlideoutShowing = false; //false at start

	/// <summary>
	/// called when the Start function is run in the parent
	/// </summary>
	protected override void StartEx() {

		//register to the slideout menu events
		SlideoutMenuShown += PagePhone_SlideoutMenuShown;
	}



	/// <summary>
	/// The handler is removed so the event does not keep calling a destroyed page.
	/// </summary>
	void OnDestroy(){
		//deregister
		SlideoutMenuShown -= PagePhone_SlideoutMenuShown;
	}

	// Update is called once per frame
	void Update () {	
	}

	void PagePhone_SlideoutMenuShown (object sender, EventArgs<bool> e)
	{
		// The state is cached so that HideSlideout knows whether the full menu has to be shown
		// again.
		isSlideoutShowing = e.Data;
		anim.SetBool ("ShowingSlideout", e.Data);
	}

	public void ResetTransitionFrom(){
		anim.SetInteger ("TransitionFrom", 0);
	}

	public override void UsePageTransition (PageTransitionEnum transitionFrom)
	{
		base.UsePageTransition (transitionFrom);
		// The animator reads TransitionFrom to pick the entry animation. ResetTransitionFrom puts
		// it back to 0, meaning no transition.
		anim.SetInteger ("TransitionFrom", (int)transitionFrom);
	}

	public void HideSlideout(){
		// This does nothing while the slideout is closed, so calling it again is harmless.
		if(isSlideoutShowing){
			//when the slide out is open show the full menu again
			Globals.Instance.Menu.HideMenuHome();
		}
	}
}
