/*
 * Plays the game end to end with xUnit. Each test starts through Launch, sends presses, moves,
 * lifts and clicks to objects found by path, and advances Engine by frames or seconds. It then
 * checks the scene, the static Global state, texts on screen and saved PlayerPrefs. Launch.Start
 * resets Engine, restores the game's static fields to their first values and deletes the
 * preferences file, so tests share no state. Launch.Played launches again with a saved
 * OpenUserGuide of 1, so play begins without the tutorial. Tests run one at a time because the
 * assembly turns off parallelization.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each of the game's jobs, from a launch and the player's touches.</summary>
public class JobTests
{
    /// <summary>
    /// These are the paths the swipes and lifts go to: Guide during the tutorial, Manager during
    /// play.
    /// </summary>
    const string Guide = "CanvasUserGuide/manager";
    const string Manager = "CanvasManager/manager";

    [Fact]
    public void FirstLaunchRunsTheTutorialAndHandsOverToTheGame()
    {
        // Start without keepPrefs deletes the preferences, which makes this a first launch.
        Launch.Start();
        // A press at (540, 960) and a lift with no move in between. The snake must still be absent
        // right after the lift and must appear within 3.5 seconds.
        Engine.PointerDown(GameObject.Find(Guide), 540, 960);
        Launch.Lift(Guide);
        Assert.Null(GameObject.Find("CanvasUserGuide/snake"));
        Engine.Run(3.5f);
        Assert.NotNull(GameObject.Find("CanvasUserGuide/snake"));

        GameObject panda = GameObject.Find("CanvasUserGuide/PlayerGuide");
        // Swipe presses at (540, 960), moves to (540, 860) and keeps the finger down until the
        // Lift below.
        Launch.Swipe(Guide, 0, -100);
        Engine.Run(0.2f);
        Assert.True(panda.transform.position.y < 400);
        // Seen records each path found in any frame over 2 seconds. The three toasts only have to
        // exist at some moment each, not at the same time.
        var toasts = Launch.Seen(2f, "Canvas/ScoreAdd2(Clone)", "Canvas/ScoreAdd3(Clone)", "Canvas/ScoreAdd5(Clone)");
        Assert.Equal(3, toasts.Count);
        Launch.Lift(Guide);
        Engine.Run(1f);
        Assert.Equal(2, UserGuide.step);

        // A rightward swipe of 160 ends the tutorial. OpenUserGuide is then saved as 1, the same
        // value Launch.Played sets to skip it.
        Launch.Swipe(Guide, 160, 0);
        Engine.Run(2.5f);
        Assert.Null(GameObject.Find("CanvasUserGuide"));
        Assert.True(Global.IsGamePlay);
        Assert.Equal(1, PlayerPrefs.GetInt(Global.OpenUserGuide));
    }

    [Fact]
    public void LaterLaunchSkipsTheTutorial()
    {
        Launch.Played();

        Assert.Null(GameObject.Find("CanvasUserGuide"));
        Assert.True(Global.IsGamePlay);
        Assert.Equal("0", Launch.Text("CanvasPlayer/score"));
    }

    [Fact]
    public void SwipesMoveThePanda()
    {
        Launch.Played();
        // Stopping CreateWorms keeps spawned bugs out, so only the swipes move the panda.
        Launch.Quiet();
        Transform panda = Launch.Player.transform;

        Launch.Swipe(Manager, 0, 100);
        Engine.Run(2f);
        // After 2 seconds the panda must have stopped. Its y is unchanged half a second later and
        // lies between 800 and 959.
        float top = panda.position.y;
        Engine.Run(0.5f);
        Assert.Equal(top, panda.position.y);
        Assert.InRange(top, 800f, 959f);
        Launch.Lift(Manager);

        Launch.Swipe(Manager, 0, -100);
        Engine.Run(3f);
        Assert.InRange(panda.position.y, -959f, -800f);
        Assert.Equal(Global.DirectionType.NotMove, Global.PlayerStatus);
        Launch.Lift(Manager);

        // Sideways swipes move one lane: from XPosArr[2] right to XPosArr[3], then back left to
        // XPosArr[2].
        Launch.Swipe(Manager, 100, 0);
        Engine.Run(0.5f);
        Assert.Equal(Global.XPosArr[3], panda.position.x);
        Launch.Lift(Manager);
        Launch.Swipe(Manager, -100, 0);
        Engine.Run(0.5f);
        Assert.Equal(Global.XPosArr[2], panda.position.x);
    }

    [Fact]
    public void BugsKeepAppearingWhilePlaying()
    {
        Launch.Played();
        // Setting CreateGap to 0.2 lets all six kinds appear within 2.5 seconds.
        GameObject.Find(Manager).GetComponent<GameCtr>().CreateGap = 0.2f;

        var seen = Launch.Seen(2.5f, "Canvas/BeetleCommon(Clone)", "Canvas/BeetleHorn(Clone)", "Canvas/Grasshopper(Clone)",
            "Canvas/Bee(Clone)", "Canvas/Spider(Clone)", "Canvas/TreeSnake(Clone)");

        Assert.Equal(6, seen.Count);
        // The spider's x gives its index in XSpiderPosArr. Its line is named with index plus one,
        // so index 0 is spiderline1. A y below 1920 shows the line has left the height it returns
        // to after scoring.
        int slot = System.Array.IndexOf(Global.XSpiderPosArr, GameObject.Find("Canvas/Spider(Clone)").transform.position.x);
        Assert.True(GameObject.Find("Canvas/spiderline" + (slot + 1)).transform.position.y < 1920);
    }

    /// <summary>
    /// Each row gives the bug, the y at which it is placed in the middle lane, the seconds to wait
    /// before the downward swipe, and the points expected.
    /// </summary>
    [Theory]
    [InlineData("BeetleCommon", 0f, 0f, 2)]
    [InlineData("TreeSnake", -400f, 1f, 3)]
    [InlineData("Grasshopper", 0f, 0f, 5)]
    [InlineData("Bee", 0f, 0f, 1)]
    public void LandingOnABugFromAboveScores(string bug, float y, float wait, int points)
    {
        Launch.Played();
        Launch.Quiet();
        Launch.Place(bug, Global.XPosArr[2], y);
        Engine.Run(wait);

        Launch.Swipe(Manager, 0, -100);
        var toasts = Launch.Seen(1f, "Canvas/ScoreAdd" + points + "(Clone)");

        Assert.Equal(points, Global.score);
        Assert.Equal(points.ToString(), Launch.Text("CanvasPlayer/score"));
        // For 1 point, ScoreAdd1 must not be seen. For 2, 3 and 5, the matching toast must be.
        Assert.Equal(points != 1, toasts.Count == 1);
        Assert.True(Global.IsGamePlay);
        Assert.DoesNotContain(false, Global.SnakeState);
    }

    [Fact]
    public void JumpingIntoASpiderLineScores()
    {
        Launch.Played();
        Launch.Quiet();
        // The slot's SpiderState starts false, and the line must be true after scoring. Frames run
        // until spiderline4's y is at most 1350 (900 + 450), for no more than 200 frames, before
        // the rightward swipe.
        Global.SpiderState[3] = false;
        Launch.Place("Spider", Global.XSpiderPosArr[3], 1100);
        Transform line = GameObject.Find("Canvas/spiderline4").transform;
        for (int i = 0; i < 200 && line.position.y - 900 > 450; i++) Engine.Frame();

        Launch.Swipe(Manager, 100, 0);
        Engine.Run(0.2f);

        Assert.Equal(5, Global.score);
        // Scoring sends the line back up to 1920.
        Assert.Equal(1920f, line.position.y);
        Assert.True(Global.SpiderState[3]);
    }

    [Fact]
    public void AWrongTouchKills()
    {
        // Die launches, sets the score to 7, puts a horned beetle in the middle lane and runs 1.5
        // seconds. The ending canvas must show that 7.
        Launch.Die();

        Assert.True(Global.IsPlayerDead);
        Assert.True(Launch.Player.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("7", Launch.Text("CanvasEnding/score"));
    }

    [Fact]
    public void ContinueAfterARewardedAdKeepsTheScore()
    {
        Launch.Die();
        // A Bee in lane 4 lets the test check that continuing clears every bug, including the
        // beetle that ended the run.
        Launch.Place("Bee", Global.XPosArr[4], 0);

        Launch.Click("CanvasEnding/continue");

        // The rewarded ad is only printed, and Output collects everything written to the console
        // since the launch.
        Assert.Contains("Rewarded ad plays", Launch.Output.ToString());
        Assert.Null(GameObject.Find("CanvasEnding"));
        Assert.Null(GameObject.Find("Canvas/BeetleHorn(Clone)"));
        Assert.Null(GameObject.Find("Canvas/Bee(Clone)"));
        Assert.True(Global.IsGamePlay);
        Assert.Equal(7, Global.score);
        Assert.Equal(Global.XPosArr[2], Launch.Player.transform.position.x);
    }

    [Fact]
    public void NextGameStartsFromZero()
    {
        Launch.Die();

        // Next must clear the 7 that Die set, both in Global and on screen.
        Launch.Click("CanvasEnding/next");

        Assert.Null(GameObject.Find("CanvasEnding"));
        Assert.True(Global.IsGamePlay);
        Assert.False(Global.IsPlayerDead);
        Assert.Equal(0, Global.score);
        Assert.Equal("0", Launch.Text("CanvasPlayer/score"));
    }

    [Fact]
    public void SettingsSwitchTheMusicAndClose()
    {
        Launch.Played();
        // The music switch is checked three ways: the SoundManager source's playing state, the
        // saved SoundOn value and the volume image's sprite name. Clicking twice shows it toggles.
        AudioSource music = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        Launch.Click("Canvas/setting");
        Image volume = GameObject.Find("Canvas/settingpanel/volume").GetComponent<Image>();

        Launch.Click("Canvas/settingpanel/volume");
        Assert.False(music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt(Global.SoundOn));
        Assert.Equal("VolumeClose", volume.sprite.name);
        Launch.Click("Canvas/settingpanel/volume");
        Assert.True(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt(Global.SoundOn));

        Launch.Click("Canvas/settingpanel/effect");
        Assert.Equal("EffectClose", GameObject.Find("Canvas/settingpanel/effect").GetComponent<Image>().sprite.name);

        Launch.Click("Canvas/settingpanel/cancel");
        Assert.Null(GameObject.Find("Canvas/settingpanel"));
    }

    [Theory]
    [InlineData("return")]
    [InlineData("use")]
    public void SkinPanelButtonsCloseIt(string button)
    {
        Launch.Played();
        Launch.Click("Canvas/skin");
        Assert.NotNull(GameObject.Find("Canvas/skinpanel"));

        Launch.Click("Canvas/skinpanel/" + button);

        Assert.Null(GameObject.Find("Canvas/skinpanel"));
    }

    [Theory]
    [InlineData("cancel")]
    [InlineData("buy")]
    public void AdPanelButtonsCloseIt(string button)
    {
        Launch.Played();
        // The ad panel is already open right after a launch that skips the tutorial.
        Assert.NotNull(GameObject.Find("Canvas/adpanel"));

        Launch.Click("Canvas/adpanel/" + button);

        Assert.Null(GameObject.Find("Canvas/adpanel"));
    }

    [Fact]
    public void RateTheAppOpensTheStorePage()
    {
        Launch.Played();

        Launch.Click("Canvas/appraise");

        // Only the start of the store address is checked against what the game printed.
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.", Launch.Output.ToString());
    }

    [Fact]
    public void CoinsAppearEveryOneToNineSeconds()
    {
        Launch.Played();
        // The first coin must appear between 4.9 and 5.1 seconds after the launch, and at least
        // one more within the next 9 seconds. The coin is found by name alone, with no canvas
        // path.
        Engine.Run(4.9f);
        Assert.Null(GameObject.Find("coins(Clone)"));

        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find("coins(Clone)"));
        Engine.Run(9f);
        Assert.True(Engine.Objects.Count(go => go.name == "coins(Clone)") >= 2);
    }

    [Fact]
    public void MusicPlaysFromLaunchAndKeepsAcrossSceneLoads()
    {
        Launch.Start();
        Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);

        // After the unload and a frame, Canvas is gone but SoundManager remains and its music is
        // still playing.
        Engine.UnloadScene();
        Engine.Frame();

        Assert.Null(GameObject.Find("Canvas"));
        Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BannerShowsOnceItIsReady()
    {
        Launch.Start();
        Engine.Run(1f);

        // After one second exactly one output line may start with "Banner ad shows", so the banner
        // is shown once and not every frame.
        Assert.Single(Launch.Output.ToString().Split('\n'), line => line.StartsWith("Banner ad shows"));
    }

    [Fact]
    public void AnimatorTestSetsIsUp()
    {
        // Builds a bare scene instead of the game: one object with an Animator and AnimatorTest,
        // then Load and one frame, after which isUp must be true.
        Engine.Reset();
        GameObject go = new GameObject("animated");
        Animator animator = go.AddComponent<Animator>();
        go.AddComponent<AnimatorTest>();
        Engine.Load();

        Engine.Frame();

        Assert.True(animator.GetBool("isUp"));
    }
}
