/*
 * Controls the game scene. Escape returns to the title, start raises LevelNormalSkeet's startFlag,
 * and next advances the level and reloads it. Reset first clears the on-screen interface, then
 * reloads the same level.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scenes/Game")]
public class SceneGame : MonoBehaviour {
    void Update() {
        if(Input.GetKeyDown("escape")) {
            Game.LoadLevel(GameLevel.Title);
        }
    }

    void ButtonStart() {
        LevelNormalSkeet.instance.startFlag = true;
    }

    void ButtonReset() {
        StartCoroutine("ClearBoard");
    }

    void ButtonNext() {
        LevelNormalSkeet.instance.IncrementLevel();

        Game.LoadLevel(GameLevel.Game);
    }

    /// <summary>
    /// Sends Fly(false) to the reset, next and bottom GUI objects, sets both banners to fade at
    /// -0.6 and hides the rest of the GUI. It then waits 1.2 seconds before the reload, so these
    /// changes have time to show.
    /// </summary>
    IEnumerator ClearBoard() {
        GameObject buttonReset = GameObject.Find("Button - Reset Level");
        buttonReset.SendMessage("Fly", false);

        GameObject buttonNext = GameObject.Find("Button - Next Level");
        buttonNext.SendMessage("Fly", false);

        GameObject guiBottom = GameObject.Find("GUI - Bottom Parent");
        guiBottom.SendMessage("Fly", false);

        GameObject flyRoundClear = GameObject.Find("GUI - Round Clear");
        FadeInText fadeRoundClear = flyRoundClear.GetComponent(typeof(FadeInText)) as FadeInText;
        fadeRoundClear.speed = -0.6f;

        GameObject flyNoPies = GameObject.Find("GUI - No Pies");
        FadeInText fadeNoPies = flyNoPies.GetComponent(typeof(FadeInText)) as FadeInText;
        fadeNoPies.speed = -0.6f;

        UpdateGUI ug = FindObjectOfType(typeof(UpdateGUI)) as UpdateGUI;
        ug.hideEverything();

        yield return new WaitForSeconds(1.2f);

        Game.LoadLevel(GameLevel.Game);
    }
}
