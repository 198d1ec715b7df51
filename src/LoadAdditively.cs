/*
 * Starts loading a named scene additively in the background when this object wakes, keeping the
 * current scene loaded.
 */
using UnityEngine;

public class LoadAdditively : MonoBehaviour {

    void Awake()
    {
        Application.LoadLevelAdditiveAsync("SpaceSpotsViewerLoaded2");
    }
}
