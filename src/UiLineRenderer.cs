/*
 * Draws lines as UI mesh quads between Points, given as fractions of the rect, either as one
 * connected polyline or as separate pairs. OnPopulateMesh maps each point into local rect space,
 * builds one quad per segment with CreateLineSegment, and SetVbo gives every vertex the graphic's
 * color and a UV. On Start, an optional EndAtTransform resizes the rect and moves the second point
 * to the matching corner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiLineRenderer : MaskableGraphic
{
    public float LineThickness = 2;

    public bool UseMargins;

    public Vector2 Margin;

    public Vector2[] Points;

    public RectTransform EndAtTransform;

    public bool LineList;

    private static readonly Vector2 UV_TOP_CENTER = new Vector2(0.5f, 0);
    private static readonly Vector2 UV_BOTTOM_CENTER = new Vector2(0.5f, 1);

    /// <summary>
    /// U stays at 0.5 and V runs 0 to 1 across the thickness, so the texture's vertical axis spans
    /// the line's width.
    /// </summary>
    private static readonly Vector2[] middleUvs = { UV_TOP_CENTER, UV_BOTTOM_CENTER, UV_BOTTOM_CENTER, UV_TOP_CENTER };

    private RectTransform _thisTransform;

    private RectTransform thisTransform
    {
        get
        {
            if (_thisTransform == null)
            {
                _thisTransform = transform as RectTransform;
            }
            return _thisTransform;
        }
    }

    protected override void Start()
    {
        // Runs once, so later moves of EndAtTransform do not resize the rect.
        sizeToMatchEndAtTransform();
    }

    // The simple version of creating quads
    // While this works fine, it doesn't do miter creation for very nice joints
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // Without points, the previous mesh is left as it was.
        if (Points == null)
        {
            return;
        }
        var originalPoints = Points;

        float width = rectTransform.rect.width;
        float height = rectTransform.rect.height;

        // takes into account the rect needing to shift and scale depending on the pivot
        float xOffset = -rectTransform.pivot.x * rectTransform.rect.width;
        float yOffset = -rectTransform.pivot.y * rectTransform.rect.height;

        // The margin is removed from the size, and half of it is added to the offset, so the line
        // is inset equally on both sides.
        if (UseMargins)
        {
            width -= Margin.x;
            height -= Margin.y;

            xOffset += Margin.x / 2;
            yOffset += Margin.y / 2;
        }

        vh.Clear();
        var quads = new List<UIVertex[]>();

        if (LineList)
        {
            // Points are used as independent pairs (0,1), (2,3) and so on; an odd last point is
            // left out.
            for (int i = 1; i < originalPoints.Length; i += 2)
            {
                var start = originalPoints[i - 1];
                var end = originalPoints[i];

                // With a 200x100 rect, a centred pivot and no margin, the point (0.25, 1) maps to
                // (50-100, 100-50) = (-50, 50).
                start = new Vector2(start.x * width + xOffset, start.y * height + yOffset);
                end = new Vector2(end.x * width + xOffset, end.y * height + yOffset);

                quads.Add(CreateLineSegment(start, end));
            }
        }
        else
        {
            // Each point joins the one before it, so n points give n-1 segments.
            for (int i = 1; i < originalPoints.Length; i++)
            {
                var start = originalPoints[i - 1];
                var end = originalPoints[i];

                start = new Vector2(start.x * width + xOffset, start.y * height + yOffset);
                end = new Vector2(end.x * width + xOffset, end.y * height + yOffset);

                quads.Add(CreateLineSegment(start, end));
            }
        }

        for (int i = 0; i < quads.Count; i++)
        {
            if (!LineList && i < quads.Count - 1)
            {
                Vector3 directionOfLineStart = quads[i][1].position - quads[i][2].position;
                Vector3 directionOfLineEnd = quads[i + 1][2].position - quads[i + 1][1].position;

                // since the joint angle bisects the lines direction, the angle between the line segment and a parallel line segment of the same width is the joint angle / 2
                float directionOfLineStartDegrees = Vector2.Angle(directionOfLineStart, directionOfLineEnd) * Mathf.Deg2Rad;
                float windingDirection = Mathf.Sign(Vector3.Cross(directionOfLineStart.normalized, directionOfLineEnd.normalized).z);

                float lengthOutsideOfLine = LineThickness / (2f * Mathf.Tan(directionOfLineStartDegrees / 2f));

                Vector3 outsidePoint = (quads[i][2].position - directionOfLineStart.normalized * lengthOutsideOfLine * windingDirection);
                Vector3 insidePoint = (quads[i][3].position + directionOfLineStart.normalized * lengthOutsideOfLine * windingDirection);
            }
            vh.AddUIVertexQuad(quads[i]);
        }
    }

    private UIVertex[] CreateLineSegment(Vector2 start, Vector2 end)
    {
        Vector2[] uvs = middleUvs;

        // calculate the direction to the other side of the line
        var side = new Vector2(start.y - end.y, end.x - start.x).normalized * LineThickness / 2;

        // Vertices go round the quad: v1 and v2 at the start, v3 and v4 at the end. From (0,0) to
        // (10,0) with thickness 2, side is (0,1), giving (0,-1), (0,1), (10,1), (10,-1).
        var v1 = start - side;
        var v2 = start + side;
        var v3 = end + side;
        var v4 = end - side;

        return SetVbo(new[] { v1, v2, v3, v4 }, uvs);
    }

    // Set the verticies and texture uvs -- https://forum.unity.com/threads/drawing-a-line-using-ui-unity-5-6-0f-proper-uvs.514569
    protected UIVertex[] SetVbo(Vector2[] vertices, Vector2[] uvs)
    {
        // The quad is always four vertices, so vertices and uvs are expected to hold four entries
        // each.
        UIVertex[] vbo = new UIVertex[4];
        for (int i = 0; i < vertices.Length; i++)
        {
            var vert = UIVertex.simpleVert;
            vert.color = color;
            vert.position = vertices[i];
            vert.uv0 = uvs[i];
            vbo[i] = vert;
        }
        return vbo;
    }

    // http://answers.unity3d.com/answers/1362156/view.html
    public Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles)
    {
        // Offsets from the pivot are rotated by the Euler angles in degrees, then the pivot is
        // added back.
        Vector3 dir = point - pivot;
        dir = Quaternion.Euler(angles) * dir;
        point = dir + pivot;
        return point;
    }

    private void sizeToMatchEndAtTransform()
    {
        if (EndAtTransform == null)
        {
            return;
        }
        var endAnchoredPosition = EndAtTransform.anchoredPosition;

        // The rect is twice the end's anchored offset, so an end at (-50, 30) gives a size of
        // (100, 60) and Points[1] becomes (0, 1), the corner nearest the end. Points must already
        // have at least two entries.
        thisTransform.sizeDelta = new Vector2(Mathf.Abs(endAnchoredPosition.x * 2), Mathf.Abs(endAnchoredPosition.y * 2));

        // set to start on one corner of the rect to the other
        Points[1].x = Mathf.Sign(endAnchoredPosition.x) < 0 ? 0 : 1;
        Points[1].y = Mathf.Sign(endAnchoredPosition.y) < 0 ? 0 : 1;
    }
}
