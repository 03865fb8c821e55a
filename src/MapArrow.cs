using UnityEngine;

/// <summary>
/// Display an arrow on the map to locate the player
/// </summary>
[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
    RectTransform _arrowRect;

    #region Public method
    public RectTransform ArrowRect
    {
        get
        {
            if (!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                // Logged on each access while missing, and the getter then returns null.
                if (!_arrowRect)
                {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }
            }

            return _arrowRect;
        }
    }

    /// <summary>
    /// Draw the arrow to display the direction of the player
    /// </summary>
    /// <param name="quat"></param>
    public void rotate(Quaternion quat)
    {
        // Sets the world rotation, so parent rotations do not add to it.
        ArrowRect.rotation = quat;
    }
    #endregion
}
