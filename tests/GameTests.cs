/*
 * Drives the whole game from xUnit through the Program harness. Begin loads the scenes, Run
 * executes text commands such as wait, click, key and hold, and Screen lists what is drawn.
 * Console output is captured into a per-test log, and assertions search the log plus the screen as
 * plain text. Some tests skip input and call ScoreManager, RagdollController or level methods
 * directly, to check scoring and limits exactly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Obj = UnityEngine.Object;

// Each test loads the scenes through the start and drives frames and input as the start does.
public class GameTests {
    /// <summary>
    /// xUnit makes a new instance for each test, so the log starts empty per test but accumulates
    /// over every Play call within it; a later Play result can still contain text from earlier
    /// calls.
    /// </summary>
    StringWriter log = new StringWriter();

    // Runs the commands; gives the log and then the screen.
    string Play(params string[] commands) {
        // Redirected on each call so output from Program.Run lands in this instance's log.
        Console.SetOut(log);
        foreach (string c in commands) Program.Run(c);
        // The log's full text comes first, followed by the current screen lines joined with
        // newlines.
        return log + string.Join("\n", Program.Screen());
    }

    static void See(string screen, params string[] texts) {
        foreach (string t in texts) Assert.Contains(t, screen);
    }

    // The game scene at its first level, before Start is pressed.
    ScoreManager Round() {
        // A fixed seed makes random draws repeat from run to run.
        UnityEngine.Random.seed = 3;
        Program.Begin();
        // Waits past loading (the first test reaches the title after 1 second), then clicks the
        // title button that opens the game.
        Play("wait 1.1", "click 320 240");
        while (LevelNormalSkeet.instance.getCurrentLevel() != 0) LevelNormalSkeet.instance.IncrementLevel();
        Play("key r", "wait 0.1");
        return ScoreManager.instance;
    }

    [Fact]
    public void LoadingReachesTitleAndTitleButtonsWork() {
        Program.Begin();
        See(Play(), "\"Loading...\"");
        See(Play("wait 1"), "== Title");
        See(Play("click 320 192"), "== Credits");
        See(Play("click 320 96"), "== Title");
        See(Play("click 320 240"), "== Game");
        Play("key escape", "click 320 144");
        Assert.True(Application.quit);
        Application.quit = false;
    }

    [Fact]
    public void IntroShowsTheLevelAndStartLaunchesTheClowns() {
        Round();
        See(Play(), "\"Opening Night\"", "\"(Level 1)\"", "Clowns: \"1\"", "Intro Pies: \"5\"", "Intro Points: \"10\"", "Points: \"10\"", "Pies: \"5\"", "Hint: \"", "Button - Start");
        // The click at 320 96 presses Start.
        string game = Play("click 320 96", "wait 1");
        See(game, "camera Game Camera", "sound launch", "body Clown");
        Assert.DoesNotContain("Button - Start", game);
    }

    [Fact]
    public void PieHitsAClownInTheAirAndTheRoundIsWon() {
        ScoreManager sm = Round();
        Play("click 320 96", "wait 1.5");
        Transform c = ((Component)Obj.FindObjectOfType(typeof(RagdollController))).transform;
        // Leads the target by aiming where the clown will be 0.35 seconds ahead at its current
        // velocity, converted to screen pixels.
        Vector3 p = Camera.main.WorldToScreenPoint(c.position + c.rigidbody.velocity * 0.35f);
        Play("click " + (int)p.x + " " + (int)p.y);
        See(Play("wait 0.3"), "popup \"+10 Air Hit\"", "sound hit");
        // Level 1 needs 10 points, so one 10-point air hit clears it.
        Assert.Equal(0, sm.getPointsRemaining());
        See(Play("wait 1"), "texture GUI - Round Clear", "texture Button - Next Level (356, 196");
        See(Play("click 416 216"), "\"(Level 2)\"");
    }

    [Fact]
    public void OutOfPiesLosesAndResetRAndEscapeReload() {
        ScoreManager sm = Round();
        Play("click 320 96");
        // Six shots with only five pies; the count of "body Pie" below shows that the sixth fires
        // nothing.
        for (int i = 0; i < 6; ++i) Play("click 100 400");
        string lost = Play("wait 1");
        Assert.Equal(5, lost.Split("body Pie").Length - 1);
        See(lost, "texture GUI - No Pies", "texture Button - Reset Level (164, 196");
        // The reset click lands inside the button drawn at (164, 196) and blurs the camera while
        // the level reloads.
        See(Play("click 224 216"), "camera Game Camera +CameraBlur");
        See(Play("wait 1.3"), "Pies: \"5\"");
        // One pie is fired, then key r restores the full five.
        Play("click 320 96", "click 100 400", "key r");
        Assert.Equal(5, ScoreManager.instance.getPiesRemaining());
        See(Play("key escape"), "== Title");
    }

    [Fact]
    public void ClownScoresEachBonusOnce() {
        ScoreManager sm = Round();
        RagdollSpawn rs = (RagdollSpawn)Obj.FindObjectOfType(typeof(RagdollSpawn));
        // Negative x spawns a pie and positive x a clown, both at height 20, wrapped in a
        // Collision with a single contact point.
        Func<float, Collision> make = x => new Collision { gameObject = ((Transform)Obj.Instantiate(x < 0 ? rs.pie : rs.newObject, new Vector3(x, 20f, 0f), Quaternion.identity)).gameObject, contacts = new ContactPoint[1] };
        Collision a = make(10f), b = make(20f), pie1 = make(-10f), pie2 = make(-20f), pie3 = make(-30f);
        Play("wait 0.02");
        RagdollController ra = (RagdollController)a.gameObject.GetComponent(typeof(RagdollController)), rb = (RagdollController)b.gameObject.GetComponent(typeof(RagdollController));
        Transform hat = ra.hatJoint.transform;
        ra.CollidePie(pie1);
        // The same pie twice counts once, so the hat stays on; a second, different pie knocks it
        // off.
        ra.CollidePie(pie1);
        Assert.Equal(a.gameObject.transform, hat.parent);
        ra.CollidePie(pie2);
        Assert.Null(hat.parent);
        Assert.Equal(12, sm.getPoints());
        ra.CollideBackdrop(b);
        // Repeated backdrop, static and ball hits from the same objects add nothing more, so the
        // total only reaches 20.
        ra.CollideBackdrop(b);
        ra.CollideStatic(b);
        ra.CollidePie(pie3);
        ra.CollideBall(b);
        ra.CollideBall(b);
        rb.CollideStatic(a);
        rb.CollideBackdrop(a);
        Assert.Equal(20, sm.getPoints());
    }

    [Fact]
    public void ScoreAndPiesStopAtZeroAndOutOfPiesLosesOnlyShortOfTheGoal() {
        ScoreManager sm = Round();
        sm.newLevel(3, 2);
        // Counts stop at zero instead of going negative, and with the goal met, running out of
        // pies still shows the win.
        sm.firePie();
        sm.scoreEvent(Vector3.zero, 5, "+5");
        sm.firePie();
        sm.firePie();
        Assert.Equal(0, sm.getPointsRemaining());
        Assert.Equal(0, sm.getPiesRemaining());
        string won = Play();
        See(won, "texture GUI - Round Clear");
        Assert.DoesNotContain("texture GUI - No Pies", won);
        sm.newLevel(3, 1);
        sm.firePie();
        See(Play(), "texture GUI - No Pies");
    }

    [Fact]
    public void NoPieBeforeFiringIsOnOrOverAListedButton() {
        ScoreManager sm = Round();
        Play("click 100 400", "click 320 96");
        // Brings the reset button on screen, so the click after the wait hits it and fires no pie.
        GameObject.Find("Button - Reset Level").SendMessage("Fly", true);
        Play("wait 0.6", "click 224 216");
        Assert.Equal(5, sm.getPiesRemaining());
        See(Play("wait 1.3", "click 320 96", "click 100 400"), "Pies: \"4\"");
    }

    [Fact]
    public void LevelLastsAcrossReloadsAndWrapsAfterTheLast() {
        Round();
        LevelNormalSkeet.instance.IncrementLevel();
        See(Play("key r"), "\"(Level 2)\"");
        LevelNormalSkeet.instance.IncrementLevel();
        // From level 0, three increments wrap back to 0.
        LevelNormalSkeet.instance.IncrementLevel();
        Assert.Equal(0, LevelNormalSkeet.instance.getCurrentLevel());
    }

    [Fact]
    public void FadeStaysWithinZeroAndOne() {
        Round();
        GameObject banner = GameObject.Find("GUI - Round Clear");
        FadeInText fade = (FadeInText)banner.GetComponent(typeof(FadeInText));
        GUITexture gt = (GUITexture)banner.GetComponent(typeof(GUITexture));
        fade.enabled = true;
        Play("wait 2");
        Assert.Equal(1f, gt.color.a);
        // A negative speed fades back out, and alpha stays clamped at 0.
        fade.speed = -0.6f;
        Play("wait 2");
        Assert.Equal(0f, gt.color.a);
    }

    [Fact]
    public void BallRollsUnderTheArrowKeysWithDragOnlyAtRest() {
        Round();
        Transform ball = GameObject.Find("Ball").transform;
        Play("wait 0.5");
        Assert.Equal(2f, ball.rigidbody.drag);
        float x = ball.position.x;
        Play("hold right 1");
        Assert.True(ball.position.x > x + 0.5f);
        // Lifting the ball off the ground drops its drag from 2 to 0.
        ball.position += new Vector3(0f, 3f, 0f);
        Play("wait 0.04");
        Assert.Equal(0f, ball.rigidbody.drag);
    }

    [Fact]
    public void TitleBodyTwitchesAndLoadingTextThrobs() {
        Program.Begin();
        string a = Play(), b = Play("wait 0.1"), c = Play("wait 0.1");
        // Sampled 0.1 seconds apart, at least one pair of frames differs while loading.
        Assert.True(a != b || b != c);
        Assert.Matches("Twitching Clown at .* spin", Play("wait 4"));
    }

    [Fact]
    public void TimerMeasuresElapsedSeconds() {
        Timer t = new Timer();
        // Timer measures real time, not game frames, so the thread really sleeps.
        System.Threading.Thread.Sleep(100);
        Assert.InRange(t.ElapsedSeconds(), 0.09f, 1f);
        t.Reset();
        Assert.True(t.ElapsedSeconds() < 0.09f);
    }
}
