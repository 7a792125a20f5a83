/// <summary>
/// State shared by every script: the run, the player's move, the lanes and the bugs' slots.
/// </summary>
public static class Global {
    public enum DirectionType { ToUp, ToDown, ToLeft, ToRight, NotMove }

    public static int score = 0;
    public static bool IsGamePlay = false;
    public static bool IsPlayerDead = false;
    public static DirectionType PlayerStatus = DirectionType.NotMove;

    // 音效开关
    public static bool IsEffectOpen = true;

    // 六条跑道的x坐标，偶数跑道面向左侧
    public static float[] XPosArr = new float[] { -460f, -260f, -100f, 100f, 260f, 460f };
    public static float[] XSpiderPosArr = new float[] { -460f, -260f, -100f, 100f, 260f, 460f };

    // true 表示位置空闲
    public static bool[] SpiderState = new bool[] { true, true, true, true, true, true };
    public static bool[] SnakeState = new bool[] { true, true, true, true, true, true, true, true, true };

    // 树洞的 x, y 坐标；1、4、8 号树洞面向另一侧
    public static float[,] TreeSnakePos = new float[9, 2] {
        { -460f, 600f }, { -260f, 300f }, { -100f, 700f },
        { -460f, -200f }, { 100f, 100f }, { 260f, 500f },
        { -100f, -400f }, { 260f, -100f }, { 460f, -500f }
    };

    public static float BeetleCommonUpSpeed = 300f;
    public static float BeetleHornUpSpeed = 400f;
    // 左右跳跃速度
    public static float MoveSpeed = 2000f;

    // PlayerPrefs 的键
    public static string SoundOn = "SoundOn";
    public static string OpenUserGuide = "OpenUserGuide";

    public static bool IsNeedOpenUserGuide = true;
}
