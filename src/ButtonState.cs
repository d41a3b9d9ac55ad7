/*
 * Names three button states; normal, as the zero value, is the enum default.
 */
using UnityEngine;

public enum ButtonState
{
	normal,
	hover,
	armed
}
