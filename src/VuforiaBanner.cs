/*
 * Shows the attached Image, and an optional second GameObject, only while the chosen Vuforia
 * trackable handler reports its target as found. Start hides both and subscribes to TrackingFound
 * and TrackingLost, and OnDestroy unsubscribes so the handler keeps no reference to a destroyed
 * banner.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

[RequireComponent(typeof(Image))]
public class VuforiaBanner : MonoBehaviour
{
	[Tooltip("What Vuforia target should this banner turn on with")]
	public DefaultTrackableEventHandler BannerFor;

	[Tooltip("Second optional element to toggle along with this banner")]
	public GameObject child;

	private Image banner;
	void Start () {
		banner = GetComponent<Image>();
		setVisible(false);
		BannerFor.TrackingFound += BannerFor_TrackingFound;
		BannerFor.TrackingLost += BannerFor_TrackingLost;
	}
	
	void Update () {
	
	}

	void OnDestroy() 
	{
		BannerFor.TrackingFound -= BannerFor_TrackingFound;
		BannerFor.TrackingLost -= BannerFor_TrackingLost;
	}

	private void BannerFor_TrackingFound(object sender, System.EventArgs e)
	{
		setVisible(true);
	}

	private void BannerFor_TrackingLost(object sender, System.EventArgs e)
	{
		setVisible(false);
	}

	
	private void setVisible(bool isVisible)
	{
		banner.enabled = isVisible;

		// The optional child is activated or deactivated together with the banner, and skipped
		// when it is not set.
		if (child != null) child.SetActive(isVisible);
	}

}
