using UnityEngine;

/// <summary>
/// Loads the scene of a screen; scene indices follow GameLevel's order.
/// </summary>
public class Game {
    public static void LoadLevel(GameLevel level) {
        Application.LoadLevel((int)level);
    }
}
