// Stand-in for the LeanTween asset-store plugin: move really moves a RectTransform's anchored
// position, linearly, over the frames of the given time.
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal RectTransform target;
    internal Vector2 from, to;
    internal float time, elapsed;
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenRunner runner;

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        if (runner == null)
        {
            tweens.Clear();
            var go = new GameObject("~LeanTween");
            Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTweenRunner>();
        }
        // The returned descriptor has no chaining methods such as setEase or setOnComplete, unlike
        // LeanTween's LTDescr.
        var tween = new LTDescr { target = rectTrans, from = rectTrans.anchoredPosition, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    internal static void update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.target == null) { tweens.Remove(tween); continue; }
            tween.elapsed += Time.deltaTime;
            float t = tween.time <= 0 ? 1f : Mathf.Clamp01(tween.elapsed / tween.time);
            tween.target.anchoredPosition = tween.from + (tween.to - tween.from) * t;
            if (t >= 1f) tweens.Remove(tween);
        }
    }
}

public class LeanTweenRunner : MonoBehaviour
{
    void Update() { LeanTween.update(); }
}
