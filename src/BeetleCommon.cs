using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Common beetle: dies and falls in an arc when the player lands on it moving down; any other touch
/// by "player" on a live beetle ends the run.
/// </summary>
public class BeetleCommon : MonoBehaviour
{
    //是否死亡
    public bool IsDead = false;

    //是否撞击到自己
    public bool isCollisionOnMyself = false;
    //创建两张图
    public Sprite[] LeftFrames;
    public Sprite[] LeftRedWormFrames;
    public Sprite[] LeftPurpleWormFrames;
    public Sprite[] LeftYellowWormFrames;
    private Image worm;

    //死虫子下落速度
    public float DeadDownSpeed = 1000;
    public float DownSpeed = 450;
    //虫子动画速度
    public float AnimSpeed = 5;
    private bool IsGenerateFromLeft = true;

    /// <summary>
    /// True until the first fixed step after death, which uses it to run the one-time setup (blood
    /// effect, target, starting speeds) exactly once.
    /// </summary>
    private bool IsGetDeadPos = true;
    //中间最终落点
    public Vector3 need_direction;
    /// <summary>
    /// Upward speed added during the death arc; it starts at g times t and loses g per second of
    /// fixed steps.
    /// </summary>
    public float verticalSpeed;
    private Vector3 t1;
    private Vector3 t2;
    public float g = 9.81f;
    /// <summary>
    /// Speed of the straight part of the death arc along need_direction, and the divisor that sets
    /// the arc's timing.
    /// </summary>
    private float speed = 1300f;


    void Awake()
    {
        //随机选择 图片 第1、2、3种虫子
        int index = UnityEngine.Random.Range(1, 4);
        Debug.Log("普通虫子索引");
        if (index == 1)
        {
            LeftFrames = LeftRedWormFrames;
        }
        else if (index == 2)
        {
            LeftFrames = LeftYellowWormFrames;
        }
        else if (index == 3)
        {
            LeftFrames = LeftPurpleWormFrames;
        }
    }

    void Start()
    {
        // Caches the Image whose sprite FixedUpdate swaps. Lanes are matched by exact x within
        // 0.0001, so a beetle placed off every XPosArr value takes the else branch and is
        // mirrored.
        worm = GetComponent<Image>();
        float x = worm.gameObject.transform.position.x;
        if (Math.Abs(x - Global.XPosArr[0]) < 0.0001 || Math.Abs(x - Global.XPosArr[2]) < 0.0001 || Math.Abs(x - Global.XPosArr[4]) < 0.0001)
        {
            IsGenerateFromLeft = true;
        }
        else
        {
            IsGenerateFromLeft = false;
            //缩放X轴
            worm.transform.localScale = new Vector3(-1, 1, 1);
        }

    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        //确定动画效果
        int index = (int)(Time.time * AnimSpeed) % LeftFrames.Length;
        // When play stops, nothing moves and the sprite stays on its last frame, so the beetle
        // freezes during the game-over delay.
        if (Global.IsGamePlay)
        {
            worm.sprite = LeftFrames[index];
            //如果死掉，动物要往下落
            if (IsDead)
            {

                // The setup step moves nothing; the arc starts on the next fixed step.
                if (IsGetDeadPos)
                {
                    float x = worm.gameObject.transform.position.x;
                    t1 = worm.gameObject.transform.position;
                    //播放流血特效
                    UnityEngine.Object objPrefab = Resources.Load("Prefabs/Blood2D");
                    if (objPrefab != null)
                    {
                        GameObject obj = UnityEngine.Object.Instantiate(objPrefab) as GameObject;
                        GameObject parent = GameObject.Find("Canvas");
                        //设置对象的父节点是Canvas
                        obj.transform.parent = parent.transform;
                        //设置出现的位置 
                        obj.transform.position = new Vector3(worm.transform.position.x, worm.transform.position.y - 60f, 0f);
                        //销毁该特效对象 0.6秒后销毁该特效
                        UnityEngine.Object.Destroy(obj, 0.6f);
                    }
                    // Each lane has its own fixed landing point at y -1200, chosen with the same
                    // exact-x test as in Start.
                    if (Math.Abs(x - Global.XPosArr[0]) < 0.0001)
                    {
                        t2 = new Vector3(-510f, -1200f, 0f);
                    }
                    else if (Math.Abs(x - Global.XPosArr[1]) < 0.0001)
                    {
                        t2 = new Vector3(-100f, -1200f, 0f);
                    }
                    else if (Math.Abs(x - Global.XPosArr[2]) < 0.0001)
                    {
                        t2 = new Vector3(-190f, -1200f, 0f);
                    }
                    else if (Math.Abs(x - Global.XPosArr[3]) < 0.0001)
                    {
                        t2 = new Vector3(220f, -1200f, 0f);
                    }
                    else if (Math.Abs(x - Global.XPosArr[4]) < 0.0001)
                    {
                        t2 = new Vector3(120f, -1200f, 0f);
                    }
                    else if (Math.Abs(x - Global.XPosArr[5]) < 0.0001)
                    {
                        t2 = new Vector3(510f, -1200f, 0f);
                    }
                    float distance = Vector3.Distance(t1, t2);
                    Debug.Log("Distance : " + distance);
                    need_direction = (t2 - t1).normalized;
                    // t is half the time the straight motion needs to cover the distance, and g *
                    // t is the upward speed that gravity cancels after t. Example: t1 (-510, 200,
                    // 0) to t2 (-510, -1200, 0) gives distance 1400, t = 1400 / 1300 / 2 ≈ 0.54
                    // and verticalSpeed ≈ 5.3.
                    float t = distance / this.speed / 2;
                    this.verticalSpeed = this.g * t;
                    IsGetDeadPos = false;
                }
                else
                {
                    // 设定垂直速度
                    this.verticalSpeed -= g * Time.fixedDeltaTime;
                    // Uses fixedDeltaTime, so the arc advances by the same amount on each physics
                    // step.
                    transform.Translate(need_direction * speed * Time.fixedDeltaTime, Space.Self);
                    // verticalSpeed starts positive, so moving along up lifts first and sinks
                    // once gravity turns it negative.
                    transform.Translate(Vector3.up * verticalSpeed * Time.fixedDeltaTime, Space.Self);
                }

            }
            else
            {
                //向上移
                transform.Translate(Vector3.up * Global.BeetleCommonUpSpeed * Time.deltaTime);
            }
        }
        else
        {
        }

    }
    /// <summary>
    /// 当碰撞发生的时候
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerEnter2D(Collider2D collision)
    {
        // The IsDead check stops a beetle that is already falling from scoring again or killing
        // the player.
        if (collision.name.Equals("player") && !IsDead)
        {
            // Only a player moving down stomps the beetle; a touch in any other direction counts
            // as a hit on the player.
            if (Global.PlayerStatus == Global.DirectionType.ToDown)
            {
                Debug.Log("虫子死掉");
                Global.score += 2;
                IsDead = true;
                // Both calls look up CanvasPlayer/player by path each time, so that object must
                // exist and carry a Player component.
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ShowScoreAddToast(2);
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playCollideWormAudio();
            }
            else
            {
                Debug.Log("玩家挂掉");
                isCollisionOnMyself = true;
                //玩游戏暂停
                //将游戏状态 暂停
                Global.IsGamePlay = false;
                // With IsGamePlay false, this class's FixedUpdate stops moving the beetle; the
                // ending screen comes one second later from PlayDie through Invoke.
                Global.IsPlayerDead = true;
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();
                Invoke("PlayDie", 1f);
            }
        }
    }

    void PlayDie()
    {
        // Reached only through the delayed Invoke from OnTriggerEnter2D.
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
        //重置判断条件
        isCollisionOnMyself = false;
    }
    /// <summary>
    /// 当碰撞完成后退出
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving the top edge means a live beetle rose off screen; it is destroyed with no score
        // change.
        if (collision.name.Equals("top"))
        {
            Debug.Log("已经离开了界面顶部 name : " + collision.name);
            //停止 动画播放
            Destroy(gameObject);
        }
        if (collision.name.Equals("bottom"))
        {
            // A live beetle crossing the bottom trigger on its way up is kept; only a dead,
            // falling one is destroyed here.
            if (IsDead)
            {
                Debug.Log("已经离开了界面底部 name : " + collision.name);
                //停止 动画播放
                Destroy(gameObject);
            }
        }
    }
}
