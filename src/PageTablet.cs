/*
 * Tablet page that allows landscape auto-rotation, sends buttons to menu pages and toggles a
 * drop-up whose open state is held in the animator's "ShowingDropUp" integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageTablet : PageParent {

    public RectTransform SubPageButtons;

	protected override void StartEx () {
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;

    }

    // Update is called once per frame
    void Update () {

	}

	public void GoToTickets(){
		Globals.Instance.Menu.SwitchToPage (PageModel.OutOfAppEnum.Tickets);
	}

	public void GoToGallery(){
		Globals.Instance.Menu.SwitchToPage (PageModel.PageSceneEnum.Gallery);
    }

    public void ToggleDropUpVision()
    {
        // Only the x anchors move, placing the button strip over 0 to 0.6 of the parent width; the
        // y anchors are kept.
        SubPageButtons.anchorMin = new Vector2(0, SubPageButtons.anchorMin.y);
        SubPageButtons.anchorMax = new Vector2(0.6f, SubPageButtons.anchorMax.y);
        ToggleDropUp(PageModel.MenuEnum.TicketsInformation);
    }

    public void ToggleDropUpAbout()
    {        
        SubPageButtons.anchorMin = new Vector2(0.25f, SubPageButtons.anchorMin.y);
        SubPageButtons.anchorMax = new Vector2(0.85f, SubPageButtons.anchorMax.y);

        ToggleDropUp(PageModel.MenuEnum.AtTheNeedle);
    }

    void ToggleDropUp(PageModel.MenuEnum toShow)
    {
        // Casting the animator integer back to MenuEnum shows which drop-up is open; the 0 that
        // HideDropUp sets means none is.
        var current = (PageModel.MenuEnum)anim.GetInteger("ShowingDropUp");
        // Pressing the open drop-up's button again hides it; any other button opens its own
        // drop-up and switches the menu page.
        if (current != toShow)
        {
            anim.SetInteger("ShowingDropUp", (int)toShow);
            Globals.Instance.Menu.SwitchToPage(toShow);
        }
        else
            HideDropUp();
    }

    public void HideDropUp()
    {
        anim.SetInteger("ShowingDropUp", 0);
    }
}
