/*
 * Drives a grasshopper that hops between a pair of lanes: XPosArr indices 1 and 2, or 3 and 4. A
 * coroutine lets it idle for StayTime and then sets IsJumping. FixedUpdate moves it toward the
 * other lane of its pair at JumpY. A line1–line4 trigger ends the hop, picks the next direction
 * and rebases JumpY HeightGap above the grasshopper. A downward player touch while it idles kills
 * it for 5 points; a touch mid-hop, or from any other direction, ends the run. Once dead, it falls
 * along the same arc rule as the common beetle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Grasshopper : MonoBehaviour
{
    //是否死亡
    public bool IsDead = false;
    //创建两张图
    public Sprite[] JumpLeftFrames;
    public Sprite[] JumpRightFrames;
    public Sprite[] JumpLeftReadyFrames;
    public Sprite[] JumpRightReadyFrames;
    private Image worm;

    private bool IsJumpBetweenAB; //判断是否在 AB或者 CD 中间跳跃 true表示兵蚁AB之间
    private bool IsJumping; //判断蚂蚱现在处于of跳跃或者等待状态的变量
    private bool NextJumpToLeft; //判断下一个跳跃的方向是否为左边（条件为 false = 向右跳跃 true = 向左跳；）
    /// <summary>
    /// Target height of the current hop: HeightGap above the y where the grasshopper spawned or
    /// last touched a line trigger.
    /// </summary>
    private float JumpY;

    public Vector3 need_direction;
    public float verticalSpeed;
    private Vector3 t1;
    private Vector3 t2;

    private bool isCollisionOnMyself = false;

    private AudioSource audioSource;
    public AudioClip audioClip;
    private int cnt;
    //死虫子下落速度
    public float DeadDownSpeed = 1000;
    //虫子动画速度
    public float AnimSpeed = 5;
    private bool IsGenerateFromLeft = true;
    //跳跃的高度差
    public float HeightGap = 300;
    //停留时间
    public float StayTime = 1.0f;
    /// <summary>
    /// True until the first dead step computes the fall arc; it is then cleared so that setup runs
    /// once.
    /// </summary>
    private bool IsGetDeadPos = true;
    public float g = 9.81f;
    private float speed = 1300f;
    //播放音频 停止音频的标志位
    private bool isNeedPlayAudio = true;
    private bool isNeedPauseAudio = true;
    void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        worm = GetComponent<Image>();
        float x = worm.gameObject.transform.position.x;
        //计算跳跃的高度
        JumpY = worm.gameObject.transform.position.y + HeightGap;

        //开始选择 需要生成从哪块地方跳
        if (System.Math.Abs(x - Global.XPosArr[1]) < 0.0001 || System.Math.Abs(x - Global.XPosArr[2]) < 0.0001)
        {
            //从一台或者二台进行生成
            IsJumpBetweenAB = true;
            //是面向左侧
            if (System.Math.Abs(x - Global.XPosArr[1]) < 0.0001)
            {
                // From lane 1 the first hop goes right, to lane 2; from lane 2 it goes left, to
                // lane 1.
                IsGenerateFromLeft = false;
                NextJumpToLeft = false;
            }
            //是面向右侧
            else
            {
                IsGenerateFromLeft = true;
                NextJumpToLeft = true;
            }
        }
        else
        {
            //从三台或者四台进行生成
            IsJumpBetweenAB = false;
            //是面向左侧
            if (System.Math.Abs(x - Global.XPosArr[3]) < 0.0001)
            {
                // From lane 3 the first hop goes right, toward lane 4.
                IsGenerateFromLeft = false;
                //更新判断信号
                NextJumpToLeft = false;
            }
            //是面向右侧
            else
            {
                IsGenerateFromLeft = true;
                NextJumpToLeft = false;
            }
        }

        //开启协程
        StartCoroutine("GrasshopperBehaviorControl");
    }

    void playAudio()
    {
        //从全局变量中判断是否需要播放音频
        if (!Global.IsEffectOpen)
        {
            return;
        }
        audioSource.clip = audioClip;
        // The AudioSource added in Awake is not set to loop, so each hop plays the clip once.
        audioSource.Play();
    }

    void stopAudio()
    {
        if (!Global.IsEffectOpen)
        {
            return;
        }
        audioSource.clip = audioClip;
        audioSource.Stop();
    }

    IEnumerator GrasshopperBehaviorControl()
    {
        // With this one-second delay, the grasshopper waits 1 + StayTime seconds before its first
        // hop.
        yield return new WaitForSeconds(1);
        while (true)
        {
            //开始主动跳跃
            if (!IsJumping)
            {
                Debug.Log("蚂蚱开始处于idle状态");
                //停留一段时间
                yield return new WaitForSeconds(StayTime);
                //开始跳跃 并且跳跃从下一个方向开始跳跃
                IsJumping = true;
                //开始播放音频
                isNeedPlayAudio = true;
            }
            // Polls every half second. While a hop runs it only waits, so the pause after a line
            // trigger clears IsJumping is StayTime plus up to 0.5 s.
            yield return new WaitForSeconds(0.5f);
        }
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        // When play stops, the grasshopper freezes and stopAudio runs on each fixed step. The
        // coroutine keeps running, so IsJumping can still turn true in the meantime.
        if (Global.IsGamePlay)
        {
            //如果死掉，动物要往下落
            if (IsDead)
            {

                if (IsGetDeadPos)
                {
                    float x = worm.gameObject.transform.position.x;
                    t1 = worm.gameObject.transform.position;
                    Debug.Log("蚂蚱死亡位置 ：x:" + t1.x + " , y:" + t1.y);
                    // Lanes are matched within 30 units rather than exactly, because the
                    // grasshopper can die between lanes; hops only target lanes 1–4.
                    if (Math.Abs(x - Global.XPosArr[1]) < 30)
                    {
                        t2 = new Vector3(-100f, -1200f, 0f);
                    }
                    else if (Math.Abs(x - Global.XPosArr[2]) < 30)
                    {
                        t2 = new Vector3(-190f, -1200f, 0f);
                    }
                    else if (Math.Abs(x - Global.XPosArr[3]) < 30)
                    {
                        t2 = new Vector3(220f, -1200f, 0f);
                    }
                    else if (Math.Abs(x - Global.XPosArr[4]) < 30)
                    {
                        t2 = new Vector3(120f, -1200f, 0f);
                    }
                    Debug.Log("蚂蚱掉落位置 ：x:" + t2.x + " , y:" + t2.y);
                    float distance = Vector3.Distance(t1, t2);
                    Debug.Log("Distance : " + distance);
                    need_direction = (t2 - t1).normalized;
                    // Same timing rule as the beetles: distance 1300 at speed 1300 gives t = 0.5
                    // and verticalSpeed = 9.81 × 0.5 ≈ 4.9, which reaches zero after 0.5 s of
                    // fixed steps.
                    float t = distance / this.speed / 2;
                    this.verticalSpeed = this.g * t;
                    IsGetDeadPos = false;
                }
                else
                {
                    // 设定垂直速度
                    this.verticalSpeed -= g * Time.fixedDeltaTime;
                    transform.Translate(need_direction * speed * Time.fixedDeltaTime, Space.Self);
                    transform.Translate(Vector3.up * verticalSpeed * Time.fixedDeltaTime, Space.Self);
                }
                // The return skips the hop and idle animation, so a dead grasshopper keeps the
                // sprite it had when hit.
                return;
            }

            //跳
            if (IsJumping)
            {
                // The flag gates the call, so the clip starts on the first hopping step rather
                // than restarting on every step.
                if (isNeedPlayAudio)
                {
                    playAudio();
                    isNeedPlayAudio = false;
                }
                // Left hops target lane 1 in the AB pair or lane 3 in CD; right hops target lane 2
                // or lane 4.
                if (NextJumpToLeft)
                {
                    Debug.Log("蚂蚱左跳跃");
                    //确定动画效果
                    int index = (int)(Time.time * AnimSpeed) % JumpLeftFrames.Length;
                    worm.sprite = JumpLeftFrames[index];
                    //使用差值移动值为 a b
                    if (IsJumpBetweenAB)
                    {
                        // MoveTowards moves at most 1000 × deltaTime per step and never
                        // overshoots; with a 0.02 s step that is 20 units along the straight line
                        // to (lane x, JumpY). At the target it stays until a line trigger ends the
                        // hop.
                        worm.transform.position = Vector3.MoveTowards(transform.position, new Vector3(Global.XPosArr[1], JumpY, 0), Time.deltaTime * 1000);
                    }
                    else
                    {
                        worm.transform.position = Vector3.MoveTowards(transform.position, new Vector3(Global.XPosArr[3], JumpY, 0), Time.deltaTime * 1000);
                    }
                }
                else
                {
                    Debug.Log("蚂蚱右跳跃");
                    //确定动画效果
                    int index = (int)(Time.time * AnimSpeed) % JumpRightFrames.Length;
                    worm.sprite = JumpRightFrames[index];
                    //使用差值移动 移动到对应的位置上面
                    if (IsJumpBetweenAB)
                    {
                        worm.transform.position = Vector3.MoveTowards(transform.position, new Vector3(Global.XPosArr[2], JumpY, 0), Time.deltaTime * 1000);
                    }
                    else
                    {
                        worm.transform.position = Vector3.MoveTowards(transform.position, new Vector3(Global.XPosArr[4], JumpY, 0), Time.deltaTime * 1000);
                    }
                }
            }
            else
            {
                //play ready
                //播放等待点的 蚂蚱等待动画
                if (NextJumpToLeft)
                {
                    //确定动画效果
                    int index = (int)(Time.time * AnimSpeed) % JumpLeftReadyFrames.Length;
                    // While idle, only the ready frames for the next hop's direction play, and the
                    // grasshopper does not move.
                    worm.sprite = JumpLeftReadyFrames[index];
                }
                else
                {
                    //确定动画效果
                    int index = (int)(Time.time * AnimSpeed) % JumpRightReadyFrames.Length;
                    worm.sprite = JumpRightReadyFrames[index];
                }
            }
        }
        else
        {
            stopAudio();
        }

    }
    /// <summary>
    /// 当碰撞发生的时候
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerEnter2D(Collider2D collision)
    {
        // The IsDead check keeps a falling grasshopper harmless and stops it scoring twice.
        if (collision.name.Equals("player") && !IsDead)
        {
            //只有在不跳跃的情况下才能实现帽子
            if (IsJumping || Global.PlayerStatus != Global.DirectionType.ToDown)
            {
                // A hopping grasshopper kills the player even when the player moves down; only a
                // downward touch on an idle one is a stomp.
                Debug.Log("玩家挂掉");
                stopAudio();
                isCollisionOnMyself = true;
                //玩游戏暂停
                //将游戏状态 暂停
                Global.IsGamePlay = false;
                Global.IsPlayerDead = true;
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();
                // PlayDie runs half a second later and shows the ending canvas.
                Invoke("PlayDie", 0.5f);
            }
            else if (Global.PlayerStatus == Global.DirectionType.ToDown)
            {
                Debug.Log("蚂蚱死掉");
                stopAudio();
                IsDead = true;
                // Five points here against two for a common beetle, matching the +5 toast below.
                Global.score += 5;
                //显示分值 + 5
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ShowScoreAddToast(5);
                //播放音频
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playCollideWormAudio();
            }

        }

        //蚂蚱碰到 line1.2.3.4 改变判断信号
        if (collision.name.Equals("line1"))
        {
            // Each line trigger ends the hop: clearing IsJumping lets the coroutine start the next
            // idle period. line1 and line3 send the next hop right, line2 and line4 send it left.
            // These checks run for any collider name, dead or alive.
            Debug.Log("跳到line1");
            //以蚂蚱自己为起跳值
            JumpY = worm.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = false;

            //在init的基础上新添加了 蚂蚱的 判断等待
            IsJumping = false;

            //暂停音频
            isNeedPauseAudio = true;
        }
        if (collision.name.Equals("line2"))
        {
            Debug.Log("跳到line2");
            //如果蚂蚱碰到line2 left 切换right
            JumpY = worm.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = true;
            //在init的基础上新添加了 蚂蚱的 判断等待
            IsJumping = false;
            isNeedPauseAudio = true;
        }
        if (collision.name.Equals("line3"))
        {
            Debug.Log("跳到line3");
            //如果蚂蚱碰到line3 right 切换 left
            JumpY = worm.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = false;

            //在init的基础上新添加了 蚂蚱的 判断等待
            IsJumping = false;
            isNeedPauseAudio = true;
        }
        if (collision.name.Equals("line4"))
        {
            Debug.Log("跳到line4");
            //如果蚂蚱碰到line4 right left
            JumpY = worm.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = true;
            //在init的基础上新添加了 蚂蚱的 判断等待
            IsJumping = false;
            isNeedPauseAudio = true;
        }

    }

    void PlayDie()
    {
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
        if (collision.name.Equals("top"))
        {
            Debug.Log("已经离开了界面 name : " + collision.name);
            stopAudio();
            //停止 动画播放
            StopCoroutine("GrasshopperBehaviorControl");
            Destroy(gameObject);
        }
        if (collision.name.Equals("bottom"))
        {
            // A live grasshopper crossing the bottom trigger stays; only a dead one is removed,
            // and its coroutine ends with the destroyed object.
            if (IsDead)
            {
                stopAudio();
                Destroy(gameObject);
            }
        }
    }
}
