// The engine's part: builds the scene that the game's scripts look up, as Unity would load it,
// with the inspector values that their public fields need. The art and sounds are blank
// placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>Builds the scene and the prefabs that the scripts load, then loads the scene.</summary>
    public static void Build()
    {
        Application.platform = RuntimePlatform.Android;

        GameObject canvas = Make("Canvas", null);
        canvas.AddComponent<CanvasContainer>();
        Box(Picture("top", canvas, 0, 959), 1080, 40, false);
        Box(Picture("bottom", canvas, 0, -959), 1080, 40, false);

        GameObject adPanel = Picture("adpanel", canvas);
        Press("cancel", adPanel);
        Press("buy", adPanel);
        adPanel.AddComponent<AdvertisingPanel>();

        GameObject settingPanel = Picture("settingpanel", canvas);
        Press("cancel", settingPanel);
        Picture("volume", settingPanel);
        Picture("effect", settingPanel);
        SettingPanel setting = settingPanel.AddComponent<SettingPanel>();
        setting.VolumeOpen = new Sprite { name = "VolumeOpen" };
        setting.VolumeClose = new Sprite { name = "VolumeClose" };
        setting.EffectOpen = new Sprite { name = "EffectOpen" };
        setting.EffectClose = new Sprite { name = "EffectClose" };
        settingPanel.SetActive(false);

        GameObject skinPanel = Picture("skinpanel", canvas);
        Press("return", skinPanel);
        Press("use", skinPanel);
        skinPanel.AddComponent<SkinPanel>();
        skinPanel.SetActive(false);

        for (int i = 0; i < 6; i++)
        {
            Box(Picture("spiderline" + (i + 1), canvas, Global.XSpiderPosArr[i], 1920), 10, 1800, true)
                .gameObject.AddComponent<SpiderLine>();
        }
        Press("setting", canvas);
        Press("skin", canvas);
        Button appraise = Press("appraise", canvas);

        for (int i = 1; i <= 4; i++)
        {
            Box(Make("line" + i, null, Global.XPosArr[i], 0), 10, 4000, true);
        }

        GameObject canvasPlayer = Make("CanvasPlayer", null);
        Player player = Box(Picture("player", canvasPlayer, Global.XPosArr[2], 400), 100, 150, false)
            .gameObject.AddComponent<Player>();
        player.LeftUpFrames = player.RightUpFrames = player.LeftDownFrames = player.RightDownFrames = Art(1);
        Make("score", canvasPlayer).AddComponent<Text>();

        GameObject canvasEnding = Make("CanvasEnding", null);
        Make("manager", canvasEnding).AddComponent<GameEnding>();
        Make("score", canvasEnding).AddComponent<Text>();
        Button continueButton = Press("continue", canvasEnding);
        Press("next", canvasEnding);
        canvasEnding.SetActive(false);

        GameCtr gameCtr = Picture("manager", Make("CanvasManager", null)).AddComponent<GameCtr>();
        gameCtr.EndingCanvas = canvasEnding;
        gameCtr.SettingPanel = settingPanel;
        gameCtr.SkinPanel = skinPanel;

        GameObject guide = Make("CanvasUserGuide", null);
        Picture("contenttips", guide);
        Picture("operatortips", guide).AddComponent<Animator>();
        UserGuide userGuide = Picture("manager", guide).AddComponent<UserGuide>();
        userGuide.contentTips = Art(3);
        userGuide.operatorTips = Art(1);
        PlayerGuide playerGuide = Box(Picture("PlayerGuide", guide, Global.XPosArr[2], 400), 100, 150, false)
            .gameObject.AddComponent<PlayerGuide>();
        playerGuide.LeftUpFrames = playerGuide.RightUpFrames = playerGuide.LeftDownFrames = playerGuide.RightDownFrames = Art(1);
        BeetleCommonForUserGuide beetle = Worm("beetle", guide, Global.XPosArr[2], -1200).AddComponent<BeetleCommonForUserGuide>();
        beetle.LeftRedWormFrames = beetle.LeftYellowWormFrames = beetle.LeftPurpleWormFrames = Art(1);
        GrasshopperForUserGuide grasshopper = Worm("grasshopper", guide, Global.XPosArr[1], -800).AddComponent<GrasshopperForUserGuide>();
        grasshopper.JumpLeftFrames = grasshopper.JumpRightFrames = Art(1);
        grasshopper.JumpLeftReadyFrames = grasshopper.JumpRightReadyFrames = Art(1);
        GameObject snake = Worm("snake", guide, Global.XPosArr[2], 0);
        snake.GetComponent<BoxCollider2D>().enabled = false;
        TreeSnakeForUserGuide guideSnake = snake.AddComponent<TreeSnakeForUserGuide>();
        guideSnake.LeftFrames = Art(19);
        guideSnake.DieFrames = Art(2);
        Worm("beetlehorn", guide, Global.XPosArr[4], -1200).AddComponent<BeetleHornForUserGuide>().LeftFrames = Art(1);
        Worm("spider", guide, Global.XPosArr[3], 900).AddComponent<SpiderForUserGuide>().Frames = Art(1);
        Box(Picture("spiderline", guide, Global.XPosArr[3], 1850), 10, 1800, true)
            .gameObject.AddComponent<SpiderLineForUserGuide>();

        Make("SoundManager", null).AddComponent<SoundManager>().BGAudioClip = new AudioClip();
        Make("AudioBG", null).AddComponent<AudioBG>();
        Make("CreatCoins", null).AddComponent<CreatCoins>();
        Make("Appraise", null).AddComponent<Appraise>().appraiseButton = appraise;
        Make("YomobController", null).AddComponent<YomobController>().continueButton = continueButton;

        BeetleCommon beetleCommon = Prefab("BeetleCommon", true).AddComponent<BeetleCommon>();
        beetleCommon.LeftRedWormFrames = beetleCommon.LeftYellowWormFrames = beetleCommon.LeftPurpleWormFrames = Art(1);
        Prefab("BeetleHorn", true).AddComponent<BeetleHorn>().LeftFrames = Art(1);
        Grasshopper hopper = Prefab("Grasshopper", true).AddComponent<Grasshopper>();
        hopper.JumpLeftFrames = hopper.JumpRightFrames = Art(1);
        hopper.JumpLeftReadyFrames = hopper.JumpRightReadyFrames = Art(1);
        Prefab("Bee", true).AddComponent<Bee>().Frames = Art(1);
        Prefab("Spider", true).AddComponent<Spider>().Frames = Art(1);
        TreeSnake treeSnake = Prefab("TreeSnake", true).AddComponent<TreeSnake>();
        treeSnake.LeftFrames = Art(20);
        treeSnake.DieFrames = Art(2);
        foreach (string name in new[] { "Blood2D", "coins", "ScoreAdd2", "ScoreAdd3", "ScoreAdd5" })
        {
            Prefab(name, false);
        }

        Engine.Load();
    }

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Picture(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<Image>();
        return go;
    }

    static Button Press(string name, GameObject parent)
    {
        return Picture(name, parent).AddComponent<Button>();
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A bug: a picture with a 40 by 100 trigger box.</summary>
    static GameObject Worm(string name, GameObject parent, float x, float y)
    {
        GameObject go = Picture(name, parent, x, y);
        Box(go, 40, 100, true);
        return go;
    }

    static GameObject Prefab(string name, bool worm)
    {
        GameObject go = worm ? Worm(name, null, 0, 0) : Picture(name, null);
        Engine.RegisterPrefab("Prefabs/" + name, go);
        return go;
    }

    static Sprite[] Art(int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();
    }
}
