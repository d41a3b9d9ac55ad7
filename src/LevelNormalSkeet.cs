using UnityEngine;

/// <summary>
/// Keeps the game scene's levels; the current level lasts across reloads of the scene.
/// </summary>
public class LevelNormalSkeet : MonoBehaviour {
    private static LevelNormalSkeet s_Instance = null;
    private static int currentLevel;
    public bool startFlag;

    private LevelData[] levels = {
        new LevelData("Opening Night", 1, 1.0f, 5, 10),
        new LevelData("Double Feature", 2, 1.5f, 6, 20),
        new LevelData("Pie in the Sky", 3, 1.0f, 6, 30)
    };

    public static LevelNormalSkeet instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(LevelNormalSkeet)) as LevelNormalSkeet;
                if (s_Instance == null)
                    Debug.Log("couldn't find a LevelNormalSkeet");
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Sets the round's goal and pies and shows the level's intro.
    /// </summary>
    public void startLevel() {
        LevelData level = levels[currentLevel];
        ScoreManager.instance.newLevel(level.pointsNeeded, level.pies);
        UpdateGUI ug = FindObjectOfType(typeof(UpdateGUI)) as UpdateGUI;
        ug.setupLevel(level);
    }

    // The Start button sets startFlag; the intro then gives way to the clowns.
    void Update() {
        if (startFlag) {
            startFlag = false;
            UpdateGUI ug = FindObjectOfType(typeof(UpdateGUI)) as UpdateGUI;
            ug.hideIntro();
            RagdollSpawn rs = FindObjectOfType(typeof(RagdollSpawn)) as RagdollSpawn;
            rs.StartRagdolls(levels[currentLevel].clownsTotal, levels[currentLevel].clownDelay);
        }
    }

    public void IncrementLevel() {
        currentLevel = (currentLevel + 1) % levels.Length;
    }

    public int getCurrentLevel() {
        return currentLevel;
    }
}
