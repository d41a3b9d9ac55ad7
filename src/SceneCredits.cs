/*
 * Loads the title level when ButtonBack is called in the credits scene.
 */
using UnityEngine;

[AddComponentMenu("Scenes/Credits")]
public class SceneCredits : MonoBehaviour
{
    void ButtonBack () {
        Game.LoadLevel(GameLevel.Title);
    }
}
