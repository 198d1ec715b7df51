using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// Handles the timing and activiation of asynchronous unity scene loads.
// Including:
// -Preventing unity from crashing when a scene is quit while loading 
// asynchronously .
// -Initializing unity's loading of a new scene
// -Holding a reference to and pausing a scene that stopped loading at 90% 
// completion
// -Activating a scene pre-loaded to 90% completion
public class LoadLevelAsync : MonoBehaviour {
  public string LevelToLoad;

  [Tooltip("Async should be turned on when only 1 level, LevelToLoad, is being loaded in this scene. Async will cause unity to crash if another Application.LoadLevel is called after an async load has started")]
  public bool OnStartLoadScene;

  public Slider ProgressBar;

  private AsyncOperation levelLoader;
  private bool quitAfterCurrentLoad;
  private bool isBirthScene;

  void Awake() {
    isBirthScene = true;
    // Kept across the load so this object can hold the scene back or quit once the load completes.
    DontDestroyOnLoad(gameObject);
  }

  void Start() {
    if(OnStartLoadScene) LoadLevel(LevelToLoad);
  }

  public void LoadLevel(bool isManual) {
    LoadLevel(LevelToLoad, isManual);
  }

  public void LoadLevel(string level, bool isManual = false) {
    // The guard checks the LevelToLoad field, not the level argument, so an empty field blocks
    // every load.
    if(string.IsNullOrEmpty(LevelToLoad))
      return;

    // A manual request starts nothing here. With no loader, ActivateLoadedLevel later starts one
    // with isManual false.
    if(isManual)
      return;

    // A second load during a load is refused rather than queued.
    if(Application.isLoadingLevel) {
      Debug.LogError("Call attempted to LoadLevel while a level is already in the process of loading; ignoring the load request...");
      return;
    }

    levelLoader = Application.LoadLevelAsync(level);
    
    if (null == levelLoader)
      return;

    levelLoader.allowSceneActivation = true;

    // Speeds up background loading at the cost of frame rate until the priority is changed.
    Application.backgroundLoadingPriority = ThreadPriority.High;

    // Unity documentation states:
    //   progress:
    //     The loading progress of the scene. (Read Only)
    //     When allowSceneActivation is set to false, the load will stop and progress will stall at 0.89.
    //     When allowSceneActivation is true, this changes to a value between 0 and 1.
    //   https://docs.unity3d.com/ScriptReference/AsyncOperation-progress.html
    if(isManual)
      StartCoroutine(stopLoadingAt88percent());
  }

  IEnumerator stopLoadingAt88percent() {
    // Stops before 0.89 so the check still passes while progress is stalled there.
    while(!levelLoader.isDone && levelLoader.progress < .88f) {
      yield return null;
    }
      
    // Holds the loaded scene back until ActivateLoadedLevel sets this to true again.
    levelLoader.allowSceneActivation = false;
    Globals.Instance.Menu.ShowDebugMsg("loading paused at " + levelLoader.progress + levelLoader.allowSceneActivation);
    yield break;
  }

  public void ActivateLoadedLevel() {
    if(null != levelLoader) { 
      Globals.Instance.Menu.ShowDebugMsg("manual load at " + levelLoader.progress + levelLoader.allowSceneActivation);
      levelLoader.allowSceneActivation = true;
    } else {
      LoadLevel(LevelToLoad);
    }
  }

  IEnumerator OnLevelWasLoaded(int level) {

    // Skips the first load callback this object receives.
    if(isBirthScene) {
      isBirthScene = false;
      yield break;
    }

    // Waits while activation is held back so this object is not destroyed before the held scene is
    // used.
    while(null != levelLoader && !levelLoader.allowSceneActivation) {
      yield return null;
    }
    levelLoader = null; // The load is over, so OnApplicationQuit no longer defers the quit.

    if(quitAfterCurrentLoad)
      Application.Quit();
    else
      Destroy(gameObject); // There can be only one
  }

  // catches attempts to quit while the game is making an async scene load; without
  // catching this, unity will crash if the app is quit before the scene reaches 
  // ~90% load status
  void OnApplicationQuit() {
    // A quit during any load is deferred and carried out from OnLevelWasLoaded.
    if(null != levelLoader && !levelLoader.isDone) {
      quitAfterCurrentLoad = true;
      Application.CancelQuit();
      Debug.Log("OnApplicationQuit : CancelQuit! Attempting to quit while a scene is loading; quitting after scene load finishes. Called from: " + name);
    } else {
      Debug.Log("OnApplicationQuit : Shutting down. Called from: " + name);
    }
  }
}
