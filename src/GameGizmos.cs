/*
 * Declares an empty component flagged to run in edit mode, plus an empty class.
 */
using UnityEngine;
[ExecuteInEditMode]
public class GameGizmos : MonoBehaviour
{

}

public class IconManager
{
}
