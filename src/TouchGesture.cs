using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Follows the first touch and reports horizontal swipes and drags through endless coroutines.
/// Each monitor decides from the touch alone, so two monitors of one instance agree on a touch
/// that is both a swipe and a drag: PriorityGesture picks which of them gives its end callback.
/// </summary>
public class TouchGesture {

	public class GestureSettings {
		/// <summary>
		/// Horizontal distance in inches a touch must pass, from where it began, to be a swipe.
		/// </summary>
		public float MinSwipeDist = 0.25f;
		public GestureEnum PriorityGesture;
	}

	public enum GestureEnum { Drag, Swipe }

	GestureSettings settings;

	public TouchGesture (GestureSettings settings) {
		this.settings = settings;
	}

	/// <summary>
	/// Calls onLeftSwipe or onRightSwipe when a touch ends past MinSwipeDist to that side. Every
	/// swipe is also a drag, so with Drag priority no swipe is reported.
	/// </summary>
	public IEnumerator MonitorHorizontalSwipes (Action onLeftSwipe, Action onRightSwipe) {
		Vector2 beginPosition = Vector2.zero;
		while (true) {
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began) {
					beginPosition = touch.position;
				} else if (isEnded(touch) && settings.PriorityGesture == GestureEnum.Swipe) {
					float inches = inchesMoved(touch, beginPosition);
					if (inches < -settings.MinSwipeDist) onLeftSwipe();
					else if (inches > settings.MinSwipeDist) onRightSwipe();
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Calls onDrag every frame the touch moves with that frame's movement in screen pixels,
	/// positive when the finger moves left. onRelease, which may be null, is called when the touch
	/// ends, except for a swipe under Swipe priority.
	/// </summary>
	public IEnumerator MonitorHorizontalDrag (Action<float> onDrag, Action onRelease) {
		Vector2 beginPosition = Vector2.zero;
		while (true) {
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began) {
					beginPosition = touch.position;
				} else if (touch.phase == TouchPhase.Moved) {
					onDrag(-touch.deltaPosition.x);
				} else if (isEnded(touch) && onRelease != null) {
					bool isSwipe = Mathf.Abs(inchesMoved(touch, beginPosition)) > settings.MinSwipeDist;
					if (!isSwipe || settings.PriorityGesture == GestureEnum.Drag) onRelease();
				}
			}
			yield return null;
		}
	}

	bool isEnded (Touch touch) {
		return touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
	}

	/// <summary>
	/// Horizontal distance in inches from where the touch began, negative when the finger moved
	/// left.
	/// </summary>
	float inchesMoved (Touch touch, Vector2 beginPosition) {
		return (touch.position.x - beginPosition.x) / Screen.dpi;
	}
}
