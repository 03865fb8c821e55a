/*
 * Offers left- and right-foot-down handlers whose bodies are empty.
 */
using UnityEngine;

public class PlayerEvent : MonoBehaviour {
	public void LeftFootDownEvent()
    {
    }
    public void RightFootDownEvent()
    {
    }
}
