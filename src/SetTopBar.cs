using UnityEngine;

/// <summary>
/// handles showing and hiding the menubackground
/// like the top bar the main menu sits on and the logo a visual indicator that we're in the pod menu area
/// </summary>
public class SetTopBar : MonoBehaviour {


    /// <summary>
    /// the image we're setting should remain opaque?
    /// </summary>
    public bool IsOpaque = false;


    void Start () {
        // The inspector flag decides whether the background is visible when this object starts.
        ShowMenuBackground(IsOpaque);
    }

    /// <summary>
    /// helps show or hide it from mainmenu page
    /// Also set to be opaque or not
    /// </summary>
    /// <param name="isVisible"></param>
    public void ShowMenuBackground(bool isVisible)
    {
        // When no menu exists, for example in a scene without it, the call is skipped instead of
        // throwing.
        if(Globals.Instance.Menu != null)
            Globals.Instance.Menu.SetBackgroundVisible(isVisible);
    }
}
