/*
 * Runs the tutorial as steps held in the static step. The first press moves step 0 to 1, and 3 s
 * later ShowSnake clears needWait. Update then turns vertical drags into up or down statuses.
 * popGuideThirdPage sets step 2, where only rightward drags count. PlayGame is reached through
 * PlayerGuide after its lane move; it resets shared game state, starts the main game and hides the
 * tutorial canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class UserGuide : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {

    /// <summary>
    /// Drags are ignored until ShowSnake clears this flag. It is static, so the value stays the
    /// same across scene loads.
    /// </summary>
    public static bool needWait = true;

    // 初始是0 1操作虫子上下移动  2操作虫子左右移动
    public static int step = 0;

    private Image UserTip;
    private Image OperatorTips;
    public Sprite[] contentTips;
    public Sprite[] operatorTips;

    private GameObject UserGuideCanvas;

    private Image manager;

    /// <summary>
    /// PlayerGuide sets this when its lane move ends.
    /// </summary>
    public static bool IsBeetleHornMove = false;

    private Image beetleHorn;

    bool DBG = false;

    public float XCheckRightOrLeftPos;

    bool isDown = false;

    float YLastPos = 0f;
    /// <summary>
    /// Drag distance in screen pixels that changes the status. For example, a press at y = 300
    /// dragged to y = 360 gives 60 &gt; 50, so ToUp.
    /// </summary>
    public float MoveUpGap = 50f;
    public float MoveDownGap = -50f;

    float XLastPos = 0f;

    Animator userTipsanim;

    Image snake;
    Image spider;

    void Start () {
       

        UserTip = GameObject.Find("CanvasUserGuide/contenttips").GetComponent<Image>();

        OperatorTips = GameObject.Find("CanvasUserGuide/operatortips").GetComponent<Image>();

        manager = GameObject.Find("CanvasUserGuide/manager").GetComponent<Image>();
        UserGuideCanvas = GameObject.Find("CanvasUserGuide");
        beetleHorn = GameObject.Find("CanvasUserGuide/beetlehorn").GetComponent<Image>();
        beetleHorn.gameObject.SetActive(false);

        snake = GameObject.Find("CanvasUserGuide/snake").GetComponent<Image>();
        snake.gameObject.SetActive(false);

        spider = GameObject.Find("CanvasUserGuide/spider").GetComponent<Image>();
        spider.gameObject.SetActive(false);

        Global.IsGamePlay = false;

        // contentTips needs at least three sprites, indexed by step 0–2.
        UserTip.sprite = contentTips[step];

        userTipsanim = GameObject.Find("CanvasUserGuide/operatortips").GetComponent<Animator>();
    }
	

	
	// Update is called once per frame
	void Update () {
        if (isDown) {
            // The distance is measured from the last point that changed the status, so a long drag
            // fires again every 50 px. Outside step 1 the reference point stays where it was.
            if ((Input.mousePosition.y - YLastPos) > MoveUpGap) {
                //向上移动
                if (step == 1) {
                    Global.PlayerStatus = Global.DirectionType.ToUp;
                    YLastPos = Input.mousePosition.y;
                    XLastPos = Input.mousePosition.x;
                }
                if (DBG) {
                    Debug.Log("向上 ，位置： " + Input.mousePosition.y + " ,状态 ：" + Global.PlayerStatus);
                }
                
            } else if ((Input.mousePosition.y - YLastPos) < MoveDownGap) {
                //向下移动
                if (step == 1) {
                    Global.PlayerStatus = Global.DirectionType.ToDown;
                    YLastPos = Input.mousePosition.y;
                    XLastPos = Input.mousePosition.x;
                }
                if (DBG) {
                    Debug.Log("鼠向下 ，位置： " + Input.mousePosition.y + " ,状态 ：" + Global.PlayerStatus);
                }
                
            } else if ((Input.mousePosition.y - YLastPos) < 0.0001f && (Input.mousePosition.y - YLastPos) > -0.0001f
                && (Input.mousePosition.x - XLastPos) < 0.0001f && (Input.mousePosition.x - XLastPos) > -0.0001f) {
                YLastPos = Input.mousePosition.y;
                XLastPos = Input.mousePosition.x;
                if (DBG) {
                    Debug.Log("位置静止： " + Input.mousePosition.y + " ,状态 ：" + Global.PlayerStatus);
                }
                
            } else if ((Input.mousePosition.x - XLastPos) < -50f) {

            } else if ((Input.mousePosition.x - XLastPos) > 50f) {
                // 向右移动
                if (step == 2) {
                    Global.PlayerStatus = Global.DirectionType.ToRight;
                    XLastPos = Input.mousePosition.x;
                    Debug.Log("位置： " + Input.mousePosition.x + " ,状态 ：" + Global.PlayerStatus);
                }
            }
            
        } else {
            if (DBG) {
                Debug.Log("鼠标抬起，位置：" + Input.mousePosition.y + " ,状态 ：" + Global.PlayerStatus);
            }
        }
    }

    void FixedUpdate () {

    }


    public void OnPointerDown(PointerEventData eventData) {
        // The first press only advances the tip and schedules ShowSnake in 3 s; it does not start
        // a drag.
        if (step == 0) {
            step++;
            UserTip.sprite = contentTips[step];
            userTipsanim.gameObject.SetActive(false);
            Invoke("ShowSnake", 3f);
            return;
        }
        if (needWait) {
            return;
        }
        

        Debug.Log("手指按下");
        // pressPosition is where this press began. It becomes the first reference point for
        // Update's comparisons.
        XCheckRightOrLeftPos = eventData.pressPosition.x;
        YLastPos = eventData.pressPosition.y;
        XLastPos = eventData.pressPosition.x;
        if (DBG) {
            Debug.Log("click position Y : " + YLastPos);
        }
        isDown = true;
	}
    private void ShowSnake () {
        userTipsanim.gameObject.SetActive(true);
        userTipsanim.SetBool("isTips2", true);
        snake.gameObject.SetActive(true);
        needWait = false;
    }

	public void OnPointerUp(PointerEventData eventData)
	{
        isDown = false;
        // Releasing stops vertical movement only. ToRight is kept so PlayerGuide can finish its
        // lane slide.
        if (Global.PlayerStatus == Global.DirectionType.ToUp || Global.PlayerStatus == Global.DirectionType.ToDown) {
            Global.PlayerStatus = Global.DirectionType.NotMove;
        }
	}

    /// <summary>
    /// Called by the system when pointer click is performed.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerClick(PointerEventData eventData) {
        if (DBG) {
            Debug.Log("OnPointerClick");
        }
        
    }

    
    // 弹出
    public void popGuideThirdPage () {
        // Clearing isDown and the status means a drag still in progress must be pressed again
        // under step 2.
        Debug.Log("弹出教程三界面");
        isDown = false;
        Global.PlayerStatus = Global.DirectionType.NotMove;
        step = 2;
        UserTip.sprite = contentTips[step];
        userTipsanim.SetBool("isTips3", true);
        beetleHorn.gameObject.SetActive(true);
        spider.gameObject.SetActive(true);
    }

    public void PlayGame () {
        Destroy(userTipsanim.gameObject);

        Global.IsGamePlay = true;
        Global.IsPlayerDead = false;

        // 蛇的状态
        for (int i = 0 ; i < Global.SnakeState.Length; i++) {
            // Every snake and spider slot is set to true before the main game's coroutines start.
            Global.SnakeState[i] = true;
        }
        // 蜘蛛的状态
        for (int i = 0; i < Global.SpiderState.Length; i++) {
            Global.SpiderState[i] = true;
        }

        // 虫子清除
        GameObject.Find("Canvas").GetComponent<CanvasContainer>().destroyWormsOnScreen();
        GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ResetPlayerPosition();
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().CreateCoroutines();

        // Stored through PlayerPrefs, so the value persists across runs.
        PlayerPrefs.SetInt(Global.OpenUserGuide, 1);
        Global.IsNeedOpenUserGuide = false;
        // 隐藏用户引导
        UserGuideCanvas.SetActive(false);

        // The status is reset last, so no tutorial swipe carries into the main game.
        Global.PlayerStatus = Global.DirectionType.NotMove;
    }
}
