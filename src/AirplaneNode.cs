using UnityEngine;

/// <summary>
/// Runs in edit mode so that deleting a node in the editor still tells its path.
/// </summary>
[ExecuteInEditMode]
public class AirplaneNode : MonoBehaviour
{
    /// <summary>
    /// World-space position of this node.
    /// </summary>
    public Vector3 Position
    {
        get { return transform.position; }
    }

    // This is how strong the tangent line is relative to the line between two adjacent transforms
    public float tangentStrength = 1;

    // This rotates the tangent line around a vector normal to the tangent line and the vector between two control points
    public float tangentAngleOffset;

    [HideInInspector]
    public Vector3[] controlPoints;

    [HideInInspector]
    public AirplanePath path;

    void OnDestroy()
    {
        if (path != null)
        {
            path.OnDestroyedNode(this);
        }
    }
}
