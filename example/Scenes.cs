using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code, as the engine would load them from the scene files, with
/// blank placeholder art: GUITextures are named rectangles and AudioClips a name only.
/// </summary>
public static class Scenes {
    public static void Loading() {
        View("Main Camera", new Vector3(0f, 2f, -10f));
        new GameObject("Scene").AddComponent<SceneLoading>();
        Text("Loading", 0.5f, 0.5f, "Loading...").gameObject.AddComponent<TextThrob>();
    }

    public static void Title() {
        View("Main Camera", new Vector3(0f, 2f, -10f));
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<SceneTitle>();
        Button("Button - Play", 0.5f, 0.5f, scene, "ButtonPlay");
        Button("Button - Credits", 0.5f, 0.4f, scene, "ButtonCredits");
        Button("Button - Quit", 0.5f, 0.3f, scene, "ButtonQuit");
        Box(Make("Floor", 0f, -0.5f, 5f), 20f, 1f, 20f);
        GameObject clown = Make("Twitching Clown", 3f, 1f, 5f);
        Box(clown, 1f, 2f, 1f);
        clown.AddComponent<RandomTwitch>();
        clown.transform.rigidbody.drag = 1f;
    }

    public static void Credits() {
        View("Main Camera", new Vector3(0f, 2f, -10f));
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<SceneCredits>();
        Text("Heading", 0.5f, 0.8f, "Credits");
        Button("Button - Back", 0.5f, 0.2f, scene, "ButtonBack");
    }

    public static void Game() {
        Vector3 view = new Vector3(0f, 4f, -12f);
        Camera camGame = View("Game Camera", view);
        camGame.enabled = false;
        Camera camIntro = View("Intro Camera", view);
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<SceneGame>();
        scene.AddComponent<LevelNormalSkeet>();

        ScoreManager sm = scene.AddComponent<ScoreManager>();
        GameObject popup = Make("Score Popup", 0f, 0f, 0f);
        popup.active = false;
        popup.AddComponent<TextMesh>();
        sm.scorePrefab = popup.AddComponent<TextScoreEvent>();
        SoundManager sounds = scene.AddComponent<SoundManager>();
        sounds.soundsHit = Clips("hit", 3);
        sounds.soundsLaunch = Clips("launch", 2);

        GameObject ground = Make("Ground", 0f, -0.5f, 5f);
        ground.tag = "Ground";
        Collider[] groundOnly = { Box(ground, 60f, 1f, 40f) };
        GameObject backdrop = Make("Backdrop", 0f, 5f, 2.5f);
        backdrop.tag = "Backdrop";
        Box(backdrop, 60f, 12f, 1f);
        GameObject ball = Make("Ball", 4f, 0.5f, 0f);
        ball.tag = "Ball";
        Box(ball, 1f, 1f, 1f);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<RollAround>();

        // The clown prefab: a body launched from under the stage, with a hat held by a joint.
        GameObject clown = Make("Clown", 0f, 0f, 0f);
        clown.active = false;
        Box(clown, 1f, 2f, 1f);
        clown.AddComponent<Rigidbody>().mass = 2f;
        clown.AddComponent<AudioSource>();
        RagdollController rc = clown.AddComponent<RagdollController>();
        GameObject hat = Make("surface_hat", 0f, 1.25f, 0f, clown.transform);
        Box(hat, 0.6f, 0.5f, 0.6f);
        hat.AddComponent<Rigidbody>();
        rc.hatJoint = hat.AddComponent<Joint>();
        GameObject splat = Make("Pie Splat", 0f, 0f, 0f);
        splat.active = false;
        rc.particlesPie = splat.AddComponent<ParticleEmitter>();

        GameObject pie = Make("Pie", 0f, 0f, 0f);
        pie.active = false;
        pie.tag = "Pie";
        Box(pie, 0.4f, 0.4f, 0.4f);
        pie.AddComponent<Rigidbody>().mass = 0.5f;
        pie.AddComponent<DeliciousPie>();

        GameObject bottom = Make("GUI - Bottom Parent", 0f, 0f, 0f);
        bottom.AddComponent<GUIFly>().offset = new Vector3(0f, -0.2f, 0f);
        Fader("GUI - Round Clear");
        Fader("GUI - No Pies");
        GUITexture reset = Button("Button - Reset Level", 0.35f, 0.45f, scene, "ButtonReset");
        GUITexture next = Button("Button - Next Level", 0.65f, 0.45f, scene, "ButtonNext");
        foreach (GUITexture b in new[] { reset, next }) {
            GUIFly fly = b.gameObject.AddComponent<GUIFly>();
            fly.shown = false;
            fly.offset = new Vector3(0f, -0.7f, 0f);
        }
        GUITexture start = Button("Button - Start", 0.5f, 0.2f, scene, "ButtonStart");

        RagdollSpawn rs = scene.AddComponent<RagdollSpawn>();
        rs.newObject = clown.transform;
        rs.spawnPosition = Make("Spawn Point", 0f, -1f, 0f).transform;
        rs.pie = pie.transform;
        rs.pieInitialIgnore = groundOnly;
        rs.clownInitialIgnore = groundOnly;
        rs.pieClickIgnore = new GUIElement[] { reset, next, start };

        UpdateGUI ug = scene.AddComponent<UpdateGUI>();
        ug.guiPoints = Text("Points", 0.1f, 0.05f, "", bottom.transform);
        ug.guiPies = Text("Pies", 0.9f, 0.05f, "", bottom.transform);
        ug.guiLevelName = Text("Level Name", 0.5f, 0.9f, "");
        ug.guiLevelDetails = Text("Level Details", 0.5f, 0.84f, "");
        ug.cameraBlur = camGame.gameObject.AddComponent<CameraBlur>();
        ug.camIntro = camIntro;
        ug.camGame = camGame;
        ug.introClowns = Text("Intro Clowns", 0.3f, 0.65f, "");
        ug.introPies = Text("Intro Pies", 0.5f, 0.65f, "");
        ug.introPoints = Text("Intro Points", 0.7f, 0.65f, "");
        ug.introHint = Text("Intro Hint", 0.5f, 0.45f, "");
        ug.introHide = new[] { ug.introClowns.gameObject, ug.introPies.gameObject, ug.introPoints.gameObject, ug.introHint.gameObject, start.gameObject };
    }

    static GameObject Make(string name, float x, float y, float z, Transform parent = null) {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static Collider Box(GameObject o, float x, float y, float z) {
        Collider c = o.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        return c;
    }

    static Camera View(string name, Vector3 position) {
        GameObject o = Make(name, position.x, position.y, position.z);
        o.transform.LookAt(position + new Vector3(0f, 0f, 1f));
        o.AddComponent<GUILayer>();
        return o.AddComponent<Camera>();
    }

    static GUIText Text(string name, float x, float y, string text, Transform parent = null) {
        GUIText t = Make(name, x, y, 0f, parent).AddComponent<GUIText>();
        t.text = text;
        return t;
    }

    static GUITexture Button(string name, float x, float y, GameObject target, string message) {
        GUITexture t = Make(name, x, y, 0f).AddComponent<GUITexture>();
        t.pixelInset = new Rect(-60f, -20f, 120f, 40f);
        GUIButton b = t.gameObject.AddComponent<GUIButton>();
        b.target = target;
        b.message = message;
        return t;
    }

    // A hidden banner that FadeInText fades in once the scripts enable it.
    static void Fader(string name) {
        GUITexture t = Make(name, 0.5f, 0.7f, 0f).AddComponent<GUITexture>();
        t.pixelInset = new Rect(-120f, -30f, 240f, 60f);
        t.color = new Color(1f, 1f, 1f, 0f);
        t.enabled = false;
        t.gameObject.AddComponent<FadeInText>().enabled = false;
    }

    static AudioClip[] Clips(string name, int count) {
        return Enumerable.Range(1, count).Select(i => new AudioClip { name = name + i }).ToArray();
    }
}
