using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The compass page: points the compass at a chosen landmark or at a geocoded address, measured
/// from the device's GPS position.
/// </summary>
public class PageCompass : PageBase {

	public Compass Compass;
	public Text GpsStatus;
	public GameObject PlacesSlideout;

	LatitudeLongitudeAltitude target;

	protected override void StartEx () {
		// Once the GPS runs, a target chosen before it had a position is measured again.
		StartCoroutine(LatitudeLongitudeAltitude.StartGps(GpsStatus, () => {
			if (target != null) setTarget(target);
		}));
	}

	public void FindOffset (int location) {
		setTarget(Globals.Instance.Compass.Target(location));
	}

	public void PlacesSlideoutUpdate (bool isShown) {
		PlacesSlideout.SetActive(isShown);
	}

	/// <summary>
	/// An address that is not found leaves the current target as it was.
	/// </summary>
	public void FindHome (string address) {
		StartCoroutine(new Geocode().QueryAddress(address, lla => {
			if (lla != null) setTarget(lla);
		}));
	}

	void setTarget (LatitudeLongitudeAltitude newTarget) {
		target = newTarget;
		Compass.TargetOffset = target.BearingFrom(new Vector3(Input.location.lastData.latitude, Input.location.lastData.longitude, 0));
	}
}
