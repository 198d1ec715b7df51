using UnityEngine;

public class AddToTopBar : MonoBehaviour {

    private Transform oldParent;

	/// <summary>
	/// Moves this object under the menu's top bar; the earlier parent is kept in oldParent.
	/// </summary>
	void Start () {
        oldParent = transform.parent;
        transform.parent = Globals.Instance.Menu.TopBar;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
