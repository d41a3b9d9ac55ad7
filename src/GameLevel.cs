/*
 * Lists four game levels; Loading, as the zero value, is the default.
 */
using UnityEngine;

public enum GameLevel
{
	Loading,
	Title,
	Credits,
	Game
}
