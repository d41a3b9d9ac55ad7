using UnityEngine;

public enum GameLevel
{
	/// <summary>
	/// Values follow the order the game moves through its screens.
	/// </summary>
	Loading,
	Title,
	Credits,
	Game
}
