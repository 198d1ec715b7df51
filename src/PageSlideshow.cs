using UnityEngine;

/// <summary>
/// Implements the slideshow page for the menu
/// We set up the controller to respond to swipes and to update the correct controls
/// </summary>
public class PageSlideshow : PageBase {

    public SlideshowNavigation SlideshowNavigation;

	// Use this for initialization
	protected override void StartEx () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public override void SetImages (System.Enum pageName)
	{
		// Only SlideshowEnum values are accepted. Any other page enum throws here instead of
		// loading the wrong slide set.
		if ((pageName is PageModel.SlideshowEnum) == false)
			throw new System.Exception ("must be of type SlideshowNamesEnum");
		
		PageModel.SlideshowEnum slideshowPage = (PageModel.SlideshowEnum)pageName;

		//update the up top blue background
		setTopBarBackgroundVisiblity (slideshowPage);

        //update the images
        SlideshowNavigation.LoadSlideSet(slideshowPage);
	}

	/// <summary>
	/// Left empty on purpose so this page plays no entry transition.
	/// </summary>
	public override void UsePageTransition (PageTransitionEnum transition)
	{
	}

    /// <summary>
    /// background on the top of the phone screen is always shown for the slideshow
    /// </summary>
    /// <param name="slideshowPage"></param>
    void setTopBarBackgroundVisiblity(PageModel.SlideshowEnum slideshowPage){
		// The argument is ignored, and the top bar is always shown for every slideshow.
		ShowMenuBackground (true);
	}
}
