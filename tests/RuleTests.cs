/*
 * Each test drives the game through the Launch and Engine helpers: it sets up a scene, sends
 * swipes, lifts and clicks to named objects, advances simulated time, then checks the static
 * Global state and scene objects. The asserts depend on that shared Global state (PlayerStatus,
 * IsPlayerDead, score, SpiderState, SnakeState) being left by the calls made before them in the
 * same test.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Path of the object that gameplay swipes and lifts are sent to.
    /// </summary>
    const string Manager = "CanvasManager/manager";

    [Fact]
    public void NoJumpPastTheEdgeLane()
    {
        Launch.Played();
        Launch.Quiet();
        // Four rightward swipes, each given 0.3 seconds, are more than the lanes allow, so the
        // asserts expect the player to stop at index 5 and be at rest.
        for (int i = 0; i < 4; i++)
        {
            Launch.Swipe(Manager, 100, 0);
            Engine.Run(0.3f);
            Launch.Lift(Manager);
        }

        Assert.Equal(5, Player.CurrentIndex);
        Assert.Equal(Global.XPosArr[5], Launch.Player.transform.position.x);
        Assert.Equal(Global.DirectionType.NotMove, Global.PlayerStatus);
    }

    [Fact]
    public void LiftingTheFingerStopsAVerticalMoveButNotAJump()
    {
        Launch.Played();
        Launch.Quiet();
        Transform panda = Launch.Player.transform;

        Launch.Swipe(Manager, 0, 100);
        Launch.Lift(Manager);
        // The y after an upward swipe and an immediate lift must not change over the next half
        // second.
        float y = panda.position.y;
        Engine.Run(0.5f);
        Assert.Equal(y, panda.position.y);

        // A sideways swipe lifted at once must still reach the next lane's x, XPosArr[3].
        Launch.Swipe(Manager, 100, 0);
        Launch.Lift(Manager);
        Engine.Run(0.5f);
        Assert.Equal(Global.XPosArr[3], panda.position.x);
    }

    [Fact]
    public void SwipesDoNothingOnceThePlayerIsDead()
    {
        Launch.Die();
        Vector3 before = Launch.Player.transform.position;

        Launch.Swipe(Manager, 0, 100);
        Engine.Run(0.5f);

        Assert.Equal(before.y, Launch.Player.transform.position.y);
    }

    /// <summary>
    /// Each row gives the bug, the y where it is placed in lane 2, and an extra wait added to the
    /// 2.5 seconds run.
    /// </summary>
    [Theory]
    [InlineData("BeetleCommon", 0f, 0f)]
    [InlineData("TreeSnake", 300f, 1f)]
    [InlineData("Grasshopper", 300f, 0f)]
    [InlineData("Bee", 0f, 0f)]
    [InlineData("Spider", 300f, 0f)]
    public void ABugTouchedWhileNotMovingDownKills(string bug, float y, float wait)
    {
        Launch.Played();
        Launch.Quiet();
        Launch.Place(bug, Global.XPosArr[2], y);

        Engine.Run(wait + 2.5f);

        Assert.True(Global.IsPlayerDead);
        Assert.False(Global.IsGamePlay);
        // A death leaves the score at 0 and opens the ending canvas.
        Assert.Equal(0, Global.score);
        Assert.NotNull(GameObject.Find("CanvasEnding"));
    }

    [Fact]
    public void AJumpingGrasshopperKillsEvenFromAbove()
    {
        Launch.Played();
        Launch.Quiet();
        Launch.Swipe(Manager, 0, -100);
        Engine.Run(2f);
        Launch.Swipe(Manager, 0, -100);
        Assert.Equal(Global.DirectionType.ToDown, Global.PlayerStatus);

        Launch.Place("Grasshopper", Global.XPosArr[1], -1100);
        Engine.Run(2.5f);

        Assert.True(Global.IsPlayerDead);
        Assert.Equal(0, Global.score);
    }

    [Theory]
    [InlineData("Spider")]
    [InlineData("TreeSnake")]
    public void NoSpiderOrHoleBugWithoutAFreeSlot(string bug)
    {
        Launch.Played();
        // A 0.2 gap makes spawns come quickly; clearing all six spider slots and nine snake slots
        // leaves the tested bug with no place, so only the bee may appear within 2.5 seconds.
        GameObject.Find(Manager).GetComponent<GameCtr>().CreateGap = 0.2f;
        for (int i = 0; i < 9; i++)
        {
            if (i < 6) Global.SpiderState[i] = false;
            Global.SnakeState[i] = false;
        }

        var seen = Launch.Seen(2.5f, "Canvas/" + bug + "(Clone)", "Canvas/Bee(Clone)");

        Assert.Equal(new[] { "Canvas/Bee(Clone)" }, seen);
    }

    [Fact]
    public void TheTutorialIgnoresSwipesUntilTheHoleBugShows()
    {
        Launch.Start();
        GameObject guide = GameObject.Find("CanvasUserGuide/manager");
        Transform panda = GameObject.Find("CanvasUserGuide/PlayerGuide").transform;
        // A press at 540,960 then a lift starts the guide; the later downward swipe must leave the
        // guide player at y 400 and the step at 1.
        Engine.PointerDown(guide, 540, 960);
        Launch.Lift("CanvasUserGuide/manager");

        Launch.Swipe("CanvasUserGuide/manager", 0, -100);
        Engine.Run(1f);

        Assert.Equal(400f, panda.position.y);
        Assert.Equal(1, UserGuide.step);
    }

    [Fact]
    public void MusicTurnedOffStaysOffAtTheNextLaunch()
    {
        Launch.Played();
        Launch.Click("Canvas/setting");
        Launch.Click("Canvas/settingpanel/volume");

        // Start(true) relaunches, and the music must still be off with the closed-volume sprite
        // shown.
        Launch.Start(true);
        Launch.Click("Canvas/setting");

        Assert.False(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("VolumeClose", GameObject.Find("Canvas/settingpanel/volume").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void TheEffectsSwitchSilencesAStomp()
    {
        Launch.Played();
        Launch.Quiet();
        Transform panda = Launch.Player.transform;
        // Places a beetle 400 below the player, swipes down, steps up to 100 frames until the
        // score changes, requires a gain of 2, and reports whether any player AudioSource is
        // playing.
        System.Func<bool> stompSounds = () =>
        {
            int score = Global.score;
            Launch.Place("BeetleCommon", Global.XPosArr[2], panda.position.y - 400);
            Launch.Swipe(Manager, 0, -100);
            for (int i = 0; i < 100 && Global.score == score; i++) Engine.Frame();
            Launch.Lift(Manager);
            Assert.Equal(score + 2, Global.score);
            return System.Array.Exists(Launch.Player.GetComponents<AudioSource>(), source => source.isPlaying);
        };
        Launch.Click("Canvas/setting");

        // The first click turns effects off and the second turns them back on.
        Launch.Click("Canvas/settingpanel/effect");
        Assert.False(stompSounds());

        Launch.Click("Canvas/settingpanel/effect");
        Assert.True(stompSounds());
    }
}
