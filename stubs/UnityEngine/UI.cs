// Stand-in for Unity's UI: Canvas and CanvasGroup (UnityEngine), the UnityEngine.UI graphics,
// layout and controls, UnityEngine.EventSystems and UnityEngine.Events. The parts keep what they are
// given; a Graphic's mesh is built by its OnPopulateMesh at the end of a frame in which it is dirty.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{


    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;
        public static UIVertex simpleVert { get { return new UIVertex { normal = Vector3.back, color = new Color32(255, 255, 255, 255) }; } }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void OnDestroy() { }
    }

    public interface IEventSystemHandler { }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        public int pixelDragThreshold { get; set; } = 5;
        /// <summary>Whether the pointer is over a UI object: the host sets it.</summary>
        public bool pointerOverGameObject { get; set; }
        public bool IsPointerOverGameObject() { return pointerOverGameObject; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped; Unity keeps it on the event data.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 delta { get; set; }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static readonly List<Graphic> dirty = new List<Graphic>();
        static Graphic() { Engine.EndOfFrame += rebuildDirty; Engine.Resetting += dirty.Clear; }

        Color graphicColor = Color.white;
        /// <summary>
        /// Every set marks the graphic dirty, even with the same color; Unity only marks it when
        /// the value changes.
        /// </summary>
        public Color color { get { return graphicColor; } set { graphicColor = value; SetVerticesDirty(); } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        /// <summary>The vertices of the last rebuild.</summary>
        public VertexHelper mesh { get; private set; }

        protected override void Awake() { SetVerticesDirty(); }

        public void SetVerticesDirty() { if (!dirty.Contains(this)) dirty.Add(this); }

        public void Rebuild()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            mesh = vh;
        }

        static void rebuildDirty()
        {
            foreach (Graphic g in dirty.ToArray())
                if (g && g.isActiveAndEnabled) { dirty.Remove(g); g.Rebuild(); }
            dirty.RemoveAll(g => !g);
        }

        /// <summary>The default mesh: one quad over the rect.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = rectTransform.rect;
            var quad = new UIVertex[4];
            Vector2[] corners = { new Vector2(r.xMin, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMin) };
            for (int i = 0; i < 4; i++) { quad[i] = UIVertex.simpleVert; quad[i].position = corners[i]; quad[i].color = color; }
            vh.AddUIVertexQuad(quad);
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    /// <summary>
    /// Image draws the default quad here, ignoring sprite and preserveAspect; Unity builds its mesh
    /// from the sprite.
    /// </summary>
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public bool preserveAspect { get; set; }
    }

    /// <summary>
    /// The default quad ignores uvRect; Unity's RawImage maps its UVs from it.
    /// </summary>
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
    }

    /// <summary>
    /// Text draws the default single quad whatever its text; Unity builds a quad for each glyph
    /// from the font.
    /// </summary>
    public class Text : MaskableGraphic
    {
        string value = string.Empty;
        public string text { get { return value; } set { this.value = value; SetVerticesDirty(); } }
        public Font font { get; set; }
        public FontStyle fontStyle { get; set; }
    }

    public class Selectable : UIBehaviour { }

    public class Slider : Selectable { }

    public class ScrollRect : UIBehaviour
    {
        public float verticalNormalizedPosition { get; set; }
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1;
        public float minHeight { get; set; } = -1;
        public float preferredWidth { get; set; } = -1;
    }

    public abstract class LayoutGroup : UIBehaviour { }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
    }

    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public int currentVertCount { get { return vertices.Count; } }
        public int currentIndexCount { get { return indices.Count; } }
        public void Clear() { vertices.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) { vertices.Add(v); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        public void AddUIVertexQuad(UIVertex[] quad)
        {
            int start = vertices.Count;
            for (int i = 0; i < 4; i++) AddVert(quad[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
    }
}
