// Stand-in for the ITweenMagic package's UI mover: it moves its element between its start and end
// positions with iTween.
using UnityEngine;

public class ITweenMagic : MonoBehaviour
{
    public Vector3 startPosition, endPosition;
    public float time = 0.5f;

    public void PlayForwardUIMovement() => iTween.MoveTo(gameObject, endPosition, time);
    public void PlayReverseUIMovement() => iTween.MoveTo(gameObject, startPosition, time);
}
