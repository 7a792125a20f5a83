using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
    [Fact]
    public void NoJumpPastTheLastLane()
    {
        Engine.Reset();
        GameObject go = new GameObject("player");
        go.transform.position = new Vector3(Global.XPosArr[5], 0, 0);
        go.AddComponent<Player>();
        Engine.Load();
        Player.CurrentIndex = 5;
        Global.IsGamePlay = true;
        Global.PlayerStatus = Global.DirectionType.ToRight;

        Engine.Frame();

        Assert.Equal(5, Player.CurrentIndex);
        Assert.Equal(Global.XPosArr[5], go.transform.position.x);
        Assert.Equal(Global.DirectionType.NotMove, Global.PlayerStatus);
    }
}
