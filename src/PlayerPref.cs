/*
 * Syncs string preferences with a web service result. Each listed key's value is read from the
 * JSON with JsonParse, passed to the update callback and stored in PlayerPrefs; when the result is
 * empty, previously stored values are replayed to the callback instead, skipping keys never saved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerPref {
    public const string KeyPanoramaPosition = "KeyPanoramaPosition";

    public static void JsonToUpdateStrings(List<string> keys, string webserviceResult, Action<string,string> updateAction) {
      if(string.IsNullOrEmpty(webserviceResult)) {
        foreach(string key in keys)
          ActionIfExists(key, updateAction);
        return;
      }

      foreach(string key in keys) {
        var value = JsonParse.StringFirstValue(webserviceResult, key);
        updateAction(key, value);
        PlayerPrefs.SetString(key, value);
      }
      // Persists all the SetString writes at once, after the loop.
      PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns whether the key exists; the callback runs only when it does, with the value read as
    /// a float.
    /// </summary>
    public static bool ActionIfExists(string key, Action<string, float> updateAction) {
      var hasKey = PlayerPrefs.HasKey(key);
      if(hasKey)
        updateAction(key, PlayerPrefs.GetFloat(key));
      return hasKey;
    }

    static bool ActionIfExists(string key, Action<string, string> updateAction) {
      var hasKey = PlayerPrefs.HasKey(key);
      if(hasKey)
        updateAction(key, PlayerPrefs.GetString(key));
      return hasKey;
    }
}
