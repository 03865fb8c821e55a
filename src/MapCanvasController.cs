using UnityEngine;

/// <summary>
/// The minimap: turns its arrow to the player's heading each frame.
/// </summary>
[AddComponentMenu("MiniMap/Map canvas controller")]
public class MapCanvasController : MonoBehaviour
{
    public MapArrow arrow;

    private Transform player;

    public void Initialize(Transform player)
    {
        this.player = player;
    }

    void Update()
    {
        if (player)
        {
            // A heading turns clockwise seen from above, which is negative about the screen's z.
            arrow.rotate(Quaternion.Euler(0, 0, -player.eulerAngles.y));
        }
    }
}
