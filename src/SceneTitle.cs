/*
 * Button handlers for the title scene: play loads the game level, credits loads the credits level,
 * and quit closes the application.
 */
using UnityEngine;

[AddComponentMenu("Scenes/Title")]
public class SceneTitle : MonoBehaviour
{
    void ButtonPlay () {
        Game.LoadLevel (GameLevel.Game);
    }

    void ButtonCredits () {
        Game.LoadLevel (GameLevel.Credits);
    }

    void ButtonQuit () {
        Application.Quit ();
    }
}
