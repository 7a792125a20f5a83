using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The game's start and its runs: opens the tutorial or a run at launch, reads the swipes on its
/// full-screen object, spawns the bugs while playing, and shows the ending.
/// </summary>
public class GameCtr : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    // 隐藏的界面，在编辑器中指定
    public GameObject EndingCanvas;
    public GameObject SettingPanel;
    public GameObject SkinPanel;

    public float MoveUpGap = 50f;
    public float MoveDownGap = -50f;

    // 生成虫子的间隔
    public float CreateGap = 1f;

    bool isDown = false;
    float YLastPos = 0f;
    float XLastPos = 0f;

    GameObject Canvas;

    // 轮流生成的虫子
    string[] Worms = new string[] { "BeetleCommon", "BeetleHorn", "Grasshopper", "Bee", "Spider", "TreeSnake" };
    int wormIndex = 0;

    void Awake () {
        Canvas = GameObject.Find("Canvas");
        // 教程已完成过，不再显示
        if (PlayerPrefs.GetInt(Global.OpenUserGuide) == 1) {
            Global.IsNeedOpenUserGuide = false;
            GameObject.Find("CanvasUserGuide").SetActive(false);
        }
    }

    void Start () {
        UGUIEventListener.Get(GameObject.Find("Canvas/setting")).OnClick += (go) => {
            SettingPanel.SetActive(true);
        };
        UGUIEventListener.Get(GameObject.Find("Canvas/skin")).OnClick += (go) => {
            SkinPanel.SetActive(true);
        };
        // 否则由教程的 UserGuide.PlayGame 开始游戏
        if (!Global.IsNeedOpenUserGuide) {
            RestartGame();
            CreateCoroutines();
        }
    }

    void Update () {
        if (!isDown || !Global.IsGamePlay) {
            return;
        }
        // A sideways jump runs to its lane before another move is taken.
        if (Global.PlayerStatus == Global.DirectionType.ToLeft || Global.PlayerStatus == Global.DirectionType.ToRight) {
            return;
        }
        // A swipe counts after more than 50 pixels from the last anchor.
        float dy = Input.mousePosition.y - YLastPos;
        float dx = Input.mousePosition.x - XLastPos;
        if (dy > MoveUpGap) {
            Global.PlayerStatus = Global.DirectionType.ToUp;
        } else if (dy < MoveDownGap) {
            Global.PlayerStatus = Global.DirectionType.ToDown;
        } else if (dx < -50f) {
            Global.PlayerStatus = Global.DirectionType.ToLeft;
        } else if (dx > 50f) {
            Global.PlayerStatus = Global.DirectionType.ToRight;
        } else {
            return;
        }
        YLastPos = Input.mousePosition.y;
        XLastPos = Input.mousePosition.x;
    }

    public void OnPointerDown (PointerEventData eventData) {
        YLastPos = eventData.pressPosition.y;
        XLastPos = eventData.pressPosition.x;
        isDown = true;
    }

    public void OnPointerUp (PointerEventData eventData) {
        isDown = false;
        // 松开手指停止上下移动
        if (Global.PlayerStatus == Global.DirectionType.ToUp || Global.PlayerStatus == Global.DirectionType.ToDown) {
            Global.PlayerStatus = Global.DirectionType.NotMove;
        }
    }

    /// <summary>
    /// Starts a run: used at launch without the tutorial, to continue and for the next game.
    /// </summary>
    public void RestartGame () {
        for (int i = 0; i < Global.SnakeState.Length; i++) {
            Global.SnakeState[i] = true;
        }
        for (int i = 0; i < Global.SpiderState.Length; i++) {
            Global.SpiderState[i] = true;
        }
        Canvas.GetComponent<CanvasContainer>().destroyWormsOnScreen();
        GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ResetPlayerPosition();
        EndingCanvas.SetActive(false);

        Global.IsPlayerDead = false;
        Global.PlayerStatus = Global.DirectionType.NotMove;
        Global.IsGamePlay = true;
    }

    public void CreateCoroutines () {
        StartCoroutine("CreateWorms");
    }

    IEnumerator CreateWorms () {
        while (true) {
            yield return new WaitForSeconds(CreateGap);
            if (Global.IsGamePlay) {
                CreateWorm(Worms[wormIndex]);
                wormIndex = (wormIndex + 1) % Worms.Length;
            }
        }
    }

    /// <summary>
    /// Beetles and bees start below the screen on a random lane, grasshoppers on lanes 1 to 4,
    /// spiders and hole bugs in a free slot.
    /// </summary>
    void CreateWorm (string name) {
        float x = Global.XPosArr[UnityEngine.Random.Range(0, Global.XPosArr.Length)];
        float y = -1100f;
        if (name == "Grasshopper") {
            x = Global.XPosArr[UnityEngine.Random.Range(1, 5)];
            y = -800f;
        } else if (name == "Spider") {
            int slot = FreeSlot(Global.SpiderState);
            if (slot < 0) {
                return;
            }
            Global.SpiderState[slot] = false;
            x = Global.XSpiderPosArr[slot];
            y = 1100f;
        } else if (name == "TreeSnake") {
            int slot = FreeSlot(Global.SnakeState);
            if (slot < 0) {
                return;
            }
            x = Global.TreeSnakePos[slot, 0];
            y = Global.TreeSnakePos[slot, 1];
        }
        GameObject worm = Instantiate((GameObject)Resources.Load("Prefabs/" + name));
        worm.transform.parent = Canvas.transform;
        worm.transform.position = new Vector3(x, y, 0);
    }

    // 随机选一个空闲位置，没有则返回 -1
    int FreeSlot (bool[] state) {
        int start = UnityEngine.Random.Range(0, state.Length);
        for (int i = 0; i < state.Length; i++) {
            int slot = (start + i) % state.Length;
            if (state[slot]) {
                return slot;
            }
        }
        return -1;
    }

    public void setEndingCanvasShow () {
        EndingCanvas.SetActive(true);
    }
}
