using UnityEngine;

public class PageTutorialViewer : PageBase {
    // Use this for initialization
    protected override void StartEx() {
        // The menu background is shown while the tutorial is open. The page has no images or
        // transitions of its own.
        ShowMenuBackground(true);
    }

    // Update is called once per frame
    void Update() {
    }

    public override void SetImages(System.Enum pageType) {
    }

    public override void UsePageTransition(PageTransitionEnum transition) {
    }
}
