using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Compute the map radius.
/// </summary>
[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
    RectTransform _innerMapRect;

    #region Public method
    public RectTransform InnerMapRect
    {
        get
        {
            // Looked up on first access, then cached.
            if (!_innerMapRect)
            {
                _innerMapRect = GetComponent<RectTransform>();
            }

            return _innerMapRect;
        }
    }

    /// <summary>
    /// Call this method to get the map radius
    /// </summary>
    /// <returns></returns>
    public float getMapRadius()
    {
        // We assume that the rectMap is square
        Vector3[] corners = new Vector3[4];

        InnerMapRect.GetLocalCorners(corners);
        float mapRadius;
        // The raycast is perpendicular to one of the image sides
        if (Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y))
        {
            mapRadius = Mathf.Abs(corners[0].x);
        }
        else
        {
            mapRadius = Mathf.Abs(corners[0].y);
        }

        return mapRadius;
    }
    #endregion
}
