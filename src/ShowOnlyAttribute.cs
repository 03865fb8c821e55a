/*
 * A memberless PropertyAttribute that can tag serialized fields for a custom property drawer.
 */
using UnityEngine;

public class ShowOnlyAttribute : PropertyAttribute
{

}
