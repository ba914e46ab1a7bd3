using UnityEngine;

/// <summary>
/// Draw a point as a sphere in editor to make it visible.
/// </summary>
public class GizmoPoint : MonoBehaviour
{
    /// <summary>
    /// Point color.
    /// </summary>
    public Color color = Color.red;

    /// <summary>
    /// Draw sphere when selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = color;
        Gizmos.DrawSphere(transform.position, 0.5f);
    }
}
