/*
 * Keeps the score, goal and pie count for the current level, reached through a scene singleton
 * that is looked up on first use. Each scoreEvent spawns floating text and adds points. Reaching
 * the goal shows the round-clear banner, and firing the last pie while short of the goal shows the
 * no-pies banner. newLevel sets the goal and pie count; until it runs, both are zero.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
    private static ScoreManager s_Instance = null;
    public TextScoreEvent scorePrefab;
    private int currentScore;
    private int currentGoal;
    private int piesRemaining;
    private int piesFired;

    // This defines a static instance property that attempts to find the manager object in the scene and
    // returns it to the caller.
    public static ScoreManager instance {
        get {
            if (s_Instance == null) {
                // The result is cached once found; if none exists, the getter logs and returns
                // null and searches again on the next access.
                s_Instance = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
                if (s_Instance == null)
                    Debug.Log("couldn't find a ScoreManager");
            }
            return s_Instance;
        }
    }

    // Ensure that the instance is destroyed when the game is stopped in the editor.
    void OnApplicationQuit() {
        s_Instance = null;
    }

    public void scoreEvent(Vector3 position, int points, string text) {
        // The text starts one unit along the camera's forward and one unit up from the hit point.
        TextScoreEvent tse = Instantiate(scorePrefab, position + Camera.mainCamera.transform.forward + Camera.mainCamera.transform.up, Quaternion.identity) as TextScoreEvent;
        TextMesh tm = tse.GetComponent(typeof(TextMesh)) as TextMesh;
        tm.text = text;

        addScore(points);
    }

    private void addScore(int newPoints) {
        currentScore += newPoints;

        checkWin();
    }

    private void checkWin() {
        // This check runs on every score, so once the goal is met each further point shows the
        // banner again and resends the button messages.
        if(currentScore >= currentGoal) {
            GameObject guiParent = GameObject.Find("GUI - Round Clear");
            GUITexture gt = guiParent.GetComponent(typeof(GUITexture)) as GUITexture;
            gt.enabled = true;

            FadeInText fit = guiParent.GetComponent(typeof(FadeInText)) as FadeInText;
            fit.enabled = true;

            GameObject noPies = GameObject.Find("GUI - No Pies");
            FadeInText fadeNoPies = noPies.GetComponent(typeof(FadeInText)) as FadeInText;
            fadeNoPies.speed = -0.6f;

            GameObject buttonNext = GameObject.Find("Button - Next Level");
            buttonNext.SendMessage("Fly", true);

            GameObject buttonReset = GameObject.Find("Button - Reset Level");
            buttonReset.SendMessage("Fly", false);
        }
    }

    public int getPointsRemaining() {
        int result = currentGoal - currentScore;

        // Overshooting reports 0: a goal of 50 with 57 points gives 0.
        if (result < 0)
            result = 0;

        return result;
    }

    public int getPoints() {
        return currentScore;
    }

    public int getPointsGoal() {
        return currentGoal;
    }

    public int getPiesRemaining() {
        return piesRemaining;
    }

    public void firePie() {
        piesRemaining--;

        if (piesRemaining < 0)
            piesRemaining = 0;

        // Fires only when the last pie leaves the goal unmet; if that pie later scores enough,
        // checkWin fades this banner out again.
        if (piesRemaining == 0 && getPointsRemaining() > 0) {
            GameObject guiParent = GameObject.Find("GUI - No Pies");
            GUITexture gt = guiParent.GetComponent(typeof(GUITexture)) as GUITexture;
            gt.enabled = true;

            FadeInText fit = guiParent.GetComponent(typeof(FadeInText)) as FadeInText;
            fit.enabled = true;
            fit.speed = 0.3f;

            GameObject buttonReset = GameObject.Find("Button - Reset Level");
            buttonReset.SendMessage("Fly", true);
        }
    }

    public void newLevel(int goal, int pies) {
        currentScore = 0;
        currentGoal = goal;
        Debug.Log("set goal to " + goal);
        piesRemaining = pies;
        piesFired = 0;
    }
}
