/*
 * Shows a downloaded flag texture for the selected FlagEnum on the renderer of the first child,
 * which stays hidden until a download succeeds. LoadFlag starts at most one request, and only when
 * the network is reachable. loadTexture just creates the WWW request, and Update polls it each
 * frame until it is done, then applies the texture or logs the error. OnDestroy puts the
 * material's original texture back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextureFlag : MonoBehaviour {
  public enum FlagEnum { Customer, Internal, External }
  public FlagEnum FlagToUse;
  GameObject _flagObj;

  static Dictionary<FlagEnum, String> textureUrl = new Dictionary<FlagEnum, string> {
    {FlagEnum.Customer, "https://flags.example/assets/flag1.jpg"},
    {FlagEnum.Internal, "https://flags.example/assets/flag2.jpg"},
    {FlagEnum.External,"https://www.i2clipart.com/cliparts/8/1/6/1/clipart-domino-set-7-256x256-8161.png"  }
  };

  Renderer _renderer;
  Texture startingTexture;
  FlagEnum lastFlagToUse;
  WWW texWWW;
  string url;

  bool isLoading = false;
  bool alreadyChecked = false;

  void Awake() {
    // Requires a first child with a Renderer. Its starting texture is saved so that OnDestroy can
    // restore it.
    _renderer = transform.GetChild(0).GetComponent<Renderer>();
		startingTexture = _renderer.material.mainTexture;
    _renderer.enabled = false;
  }

  void Start() {
  }

  public void LoadFlag() {
    // alreadyChecked makes every later call a no-op, even when the first call found no network.
    if(!alreadyChecked) {
      alreadyChecked = true;
      if(Application.internetReachability == NetworkReachability.NotReachable) {
        _renderer.enabled = false;
      } else {
        StartCoroutine(loadTexture());
      }
    }
  }

  void OnDestroy() {
		_renderer.material.mainTexture = startingTexture;
  }

  IEnumerator loadTexture() {
    url = textureUrl[FlagToUse];
    texWWW = new WWW(url);
    isLoading = true;
    yield return null;
  }

  void Update() {
    if(isLoading && texWWW != null && texWWW.isDone) {
      // On success the renderer is shown and the non-readable texture assigned; an error hides the
      // renderer instead. Either way, clearing isLoading stops further polling.
      if(string.IsNullOrEmpty(texWWW.error)) {
        _renderer.enabled = true;
        if(_renderer.material.mainTexture != texWWW.texture) {
          _renderer.material.mainTexture = texWWW.textureNonReadable;
        }
      } else {
        _renderer.enabled = false;
        Debug.LogError("TextureFlag.cs failed to retrieve a texture for "
          + FlagToUse + " from " + url + Environment.NewLine + texWWW.error);
      }
      isLoading = false;
    }
  }

  /// <summary>
  /// Checks for a FlagEnum change every number of seconds
  /// </summary>
  IEnumerator checkForFlagChange(float everySeconds) {
    // Reloads only when FlagToUse differs from the last value seen; lastFlagToUse starts as
    // Customer, the enum's default, so a Customer flag is not loaded by this loop on its first
    // pass.
    while(true) {
      if(Application.internetReachability == NetworkReachability.NotReachable) {
        yield return new WaitForSeconds(everySeconds);
      } else {
        if(FlagToUse != lastFlagToUse) {
          lastFlagToUse = FlagToUse;
          StartCoroutine(loadTexture());
        }
        yield return new WaitForSeconds(everySeconds);
      }
      yield return new WaitForSeconds(everySeconds);
    }
  }
}
