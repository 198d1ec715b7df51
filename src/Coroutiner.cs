/*
 * Runs a coroutine for code that is not a MonoBehaviour by creating a new host GameObject with a
 * CoroutinerInstance on each call.
 */
using System.Collections;
using UnityEngine;

public class Coroutiner {
  public static Coroutine StartCoroutine(IEnumerator iterationResult) {
    GameObject go = new GameObject("Coroutiner");
    CoroutinerInstance csi = go.AddComponent<CoroutinerInstance>();
    return csi.ProcessWork(iterationResult);
  }
}
