// Stand-in for the Unity engine's rendering and animation parts: Camera, Renderer, Material,
// Collider, LineRenderer, Animator, Animation, AnimationCurve, Projector, LensFlare, Gizmos,
// Graphics, TextMesh and Font. The renderer is not rebuilt: each part keeps what it is given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera of the active objects.</summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The orthographic mapping of screen pixels to world units through this camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            // The mapping is orthographic whatever orthographic and fieldOfView hold; Unity
            // projects through the perspective frustum when the camera is not orthographic.
            float unitsPerPixel = orthographicSize * 2f / Screen.height;
            var local = new Vector3((screen.x - Screen.width / 2f) * unitsPerPixel, (screen.y - Screen.height / 2f) * unitsPerPixel, screen.z);
            return transform.TransformPoint(local);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; values = new Dictionary<string, object>(source.values); }
        public Shader shader { get; set; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string name, Texture value) { values[name] = value; }
        public Texture GetTexture(string name) { object v; return values.TryGetValue(name, out v) ? v as Texture : null; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetVector(string name, Vector4 value) { values[name] = value; }
        public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public Vector4 GetVector(string name) { object v; return values.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : new Vector4(0, 0, 0, 0); }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        Material own;
        /// <summary>
        /// On first read this makes a blank Standard material and keeps it; Unity instead copies
        /// the renderer's shared material.
        /// </summary>
        public Material material { get { return own ?? (own = new Material(Shader.Find("Standard"))); } set { own = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { Vector3 p; return positions.TryGetValue(index, out p) ? p : Vector3.zero; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>The world bounds: the host sets them, as the physics engine would compute them.</summary>
        public Bounds bounds { get; set; }
    }

    public class BoxCollider : Collider { }

    /// <summary>Keeps its parameters; the animation states are the engine's part.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        /// <summary>
        /// The trigger stays set until overwritten, as no state machine consumes it; Unity resets a
        /// trigger once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        /// <summary>Whether a trigger was set and not reset.</summary>
        public bool IsTriggered(string name) { return GetBool(name); }
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip { get; set; }
        public AnimationState this[string name] { get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(); return s; } }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }
        /// <summary>Interpolates between its keys (linearly), holding the end values outside them.</summary>
        public float Evaluate(float time)
        {
            // Unity evaluates between keys through their tangents, so curves other than Linear's
            // straight segments come out differently there.
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
    }

    public class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public static class Graphics
    {
        /// <summary>Nothing is drawn: the renderer is not rebuilt.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class Font : Object { }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }
}
