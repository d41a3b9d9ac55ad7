/*
 * Shows the loading scene for one second, then loads the title level.
 */
using UnityEngine;

[AddComponentMenu("Scenes/Loading")]
public class SceneLoading : MonoBehaviour
{
    void Start () {
        Invoke("Continue", 1f);
    }

    void Continue () {
        Game.LoadLevel (GameLevel.Title);
    }
}
