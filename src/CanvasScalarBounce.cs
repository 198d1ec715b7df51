/*
 * Cycles the CanvasScaler's width/height match from 0 up toward 1 every 200 frames, logging each
 * value; frame 250 gives 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
public class CanvasScalarBounce : MonoBehaviour {
  CanvasScaler scaler;
  int counter;

  void Start() {
    scaler = GetComponent<CanvasScaler>();
  }

  void Update() {
    Debug.Log(counter % 200f / 200f);
    scaler.matchWidthOrHeight = counter++ % 200f / 200f;
  }
}
