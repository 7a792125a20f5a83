/*
 * Drives one grasshopper on the user-guide screen. Start compares the spawn x with Global.XPosArr
 * to choose the pair of positions it hops between and its first direction, and a coroutine sets
 * IsJumping after a one-second wait. While IsJumping is set, FixedUpdate animates the sprite and
 * moves the object toward the opposite position at height JumpY. Hitting the line1 to line4
 * colliders ends the hop and sets the next direction. A hit from PlayerGuide while the player
 * moves down sets IsDead, adds score and schedules the next guide page; FixedUpdate then throws
 * the body along an arc, and exit triggers destroy it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GrasshopperForUserGuide : MonoBehaviour
{
    /// <summary>
    /// Set true only by the player hit in this class. Once true, FixedUpdate runs the fall arc
    /// instead of the jump logic, and later player hits are ignored.
    /// </summary>
    public bool IsDead = false;

    public float DeadDownSpeed = 1000;

    /// <summary>
    /// Frames per second for all four sprite cycles: index = (int)(Time.time * AnimSpeed) % length.
    /// For example, 5 at Time.time 2.7 gives 13 % 12 = 1.
    /// </summary>
    public float AnimSpeed = 5;

    //蚂蚱帧图片 1-12
    public Sprite[] JumpLeftFrames;

    public Sprite[] JumpRightFrames;

    public Sprite[] JumpLeftReadyFrames;

    public Sprite[] JumpRightReadyFrames;

    /// <summary>
    /// Image on this same GameObject, so worm.transform and transform move the same object.
    /// </summary>
    private Image worm;

    //是否在A，B区域之间跳
    private bool IsJumpBetweenAB = false;

    //蚂蚱是否在起跳
    private bool IsJumping = false;

    //蚂蚱是否起跳后向左跳，在跳之前由起始生成位置决定
    private bool NextJumpToLeft = false;

    //是否是从左生成
    private bool IsGenerateFromLeft = true;

    //蚂蚱起跳的高度
    private float JumpY = 0;

    //两个区域之间的y高度之差，决定蚂蚱起跳弧度
    public float HeightGap = 300;

    //蚂蚱用于适上gap所用停留的时间
    public float StayTime = 1;

    // 掉落位置是否已经获得
    private Boolean IsGetDeadPos = true;

    // 自由落体运动的初速度
    public Vector3 need_direction;
    // 重力加速度
    public float g = 9.81f;
    public float verticalSpeed;
    // 移动速度
    private float speed = 1300;

    /// <summary>
    /// Death start point and landing point, worked out once while IsGetDeadPos is still true.
    /// </summary>
    private Vector3 t1, t2;

    //碰撞在自己身上
    private bool isCollisionOnMyself = false;

    // 播放音频组件
    private AudioSource audioSource;

    private bool isNeedPlayAudio = true;
    private bool isNeedPauseAudio = true;

    // 音频文件
    public AudioClip audioClip;

    /// <summary>
    /// The AudioSource is added in Awake so it exists before Start or any FixedUpdate can call
    /// playAudio.
    /// </summary>
    void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        worm = GetComponent<Image>();

        // 获取自身左下角坐标
        float XPos = transform.gameObject.transform.position.x;

        //根据自身所在的x坐标放置跳跃后的落点y坐标
        JumpY = transform.gameObject.transform.position.y + HeightGap;
        // The spawn x must equal an XPosArr entry within 0.0001. Entries 1 and 2 form the A/B
        // pair: from entry 1 the first hop goes right toward entry 2, and from entry 2 it goes
        // left toward entry 1.
        if ((Math.Abs(XPos - Global.XPosArr[1]) < 0.0001) || (Math.Abs(XPos - Global.XPosArr[2]) < 0.0001))
        {
            IsJumpBetweenAB = true;
            if (Math.Abs(XPos - Global.XPosArr[1]) < 0.0001)
            {
                IsGenerateFromLeft = false;
                NextJumpToLeft = false;
            }
            else
            {
                IsGenerateFromLeft = true;
                NextJumpToLeft = true;
            }
        }
        else
        {
            // Outside the A/B pair both branches set NextJumpToLeft false, so the first hop heads
            // right toward XPosArr[4].
            IsJumpBetweenAB = false;
            if (Math.Abs(XPos - Global.XPosArr[3]) < 0.0001)
            {
                IsGenerateFromLeft = false;
                NextJumpToLeft = false;
            }
            else
            {
                IsGenerateFromLeft = true;
                NextJumpToLeft = false;
            }
        }

        // Started by name, so StopCoroutine with the same string in OnTriggerExit2D can stop it.
        StartCoroutine("GrasshopperBehaviorControl");
    }

    private void playAudio()
    {
        if (!Global.IsEffectOpen) return;
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    private void stopAudio()
    {
        if (!Global.IsEffectOpen) return;
        audioSource.clip = audioClip;
        audioSource.Stop();
    }

    //蚂蚱跳跃逻辑
    IEnumerator GrasshopperBehaviorControl()
    {
        // The grasshopper shows its ready frames for this first second before the hop starts.
        yield return new WaitForSeconds(1);
        while (true)
        {
            //idle状态下等待这段时长，才开始起跳
            if (!IsJumping)
            {
                Debug.Log("蚂蚱开始处于idle状态");
                // The loop exits after this first start, so the coroutine launches one hop.
                // Landing on a line clears IsJumping, and no code in this class sets it true
                // again.
                IsJumping = true;
                isNeedPlayAudio = true;
                break;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    // Update is called once per frame
    private int cnt = 0;
    private void Update()
    {

    }

    private void FixedUpdate()
    {
        // While the guide is waiting, nothing here moves or animates, including a falling body.
        if (UserGuide.needWait) return;
        if (IsDead)
        {
            // 是否获取到掉落点的坐标
            if (IsGetDeadPos)
            {
                // The fall target depends on which XPosArr entry lies within 30 of the current x.
                // If none does, t2 keeps its earlier value, which is Vector3.zero on the first
                // death.
                float worm_x = transform.gameObject.transform.position.x;
                t1 = gameObject.transform.position;
                Debug.Log("蚂蚱死亡位置 ：x:" + t1.x + " , y:" + t1.y);

                // 根据蚂蚱左下角x坐标确定掉落时的x坐标
                if (Math.Abs(worm_x - Global.XPosArr[1]) < 30)
                {
                    // 左边区域1
                    t2 = new Vector3(-100, -1200, 0);
                }
                else if (Math.Abs(worm_x - Global.XPosArr[2]) < 30)
                {
                    // 左边区域2
                    t2 = new Vector3(-190, -1200, 0);
                }
                else if (Math.Abs(worm_x - Global.XPosArr[3]) < 30)
                {
                    // 右边区域1
                    t2 = new Vector3(220, -1200, 0);
                }
                else if (Math.Abs(worm_x - Global.XPosArr[4]) < 30)
                {
                    // 右边区域2
                    t2 = new Vector3(120, -1200, 0);
                }

                // 垂直方向上的初速度
                Debug.Log("蚂蚱掉落位置 ：x:" + t2.x + " , y:" + t2.y);
                float dist = Vector3.Distance(t1, t2);
                Debug.Log("Distance : " + dist);
                need_direction = (t2 - t1).normalized;

                // Half of the straight-line travel time. For example, dist 2600 at speed 1300
                // takes 2 s, so fTime is 1, verticalSpeed starts at 9.81 and reaches zero after 1
                // s, halfway along the path.
                float fTime = dist / speed / 2;
                verticalSpeed = g * fTime;

                // Cleared so the target is worked out only on the first dead step; later steps
                // integrate the arc.
                IsGetDeadPos = false;
            }
            else
            {

                // 垂直方向设置自由落体运动
                verticalSpeed -= g * Time.fixedDeltaTime;
                // Straight-line motion toward t2 at speed. The vertical term added next integrates
                // to about zero over the full travel time, so the body passes near t2 and keeps
                // moving past it.
                transform.Translate(need_direction * speed * Time.fixedDeltaTime, Space.World);
                // verticalSpeed is subtracted by gravity and then applied along up, so the body
                // lifts first and sinks once gravity turns it negative.
                transform.Translate(Vector3.up * verticalSpeed * Time.fixedDeltaTime, Space.World);

            }
        }
        else
        {
            // 正常跳跃状态
            if (IsJumping)
            {
                // isNeedPlayAudio makes the jump clip start once per hop rather than on every
                // fixed step.
                if (isNeedPlayAudio)
                {
                    playAudio();
                    isNeedPlayAudio = false;
                }

                if (NextJumpToLeft)
                {
                    Debug.Log("蚂蚱左跳跃");

                    // The frame index comes from global time, not from hop progress. A zero-length
                    // frame array makes the int modulo throw DivideByZeroException.
                    int iter = (int)(Time.time * AnimSpeed) % JumpLeftFrames.Length;
                    worm.sprite = JumpLeftFrames[iter];

                    if (IsJumpBetweenAB)
                    {
                        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the hop
                        // moves up to 1000 units per second, and MoveTowards stops at the target
                        // without overshooting.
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

                    int iter = (int)(Time.time * AnimSpeed) % JumpRightFrames.Length;
                    worm.sprite = JumpRightFrames[iter];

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
                // Between hops the ready frames face the direction of the next jump.
                if (NextJumpToLeft)
                {
                    int iter = (int)(Time.time * AnimSpeed) % JumpLeftReadyFrames.Length;
                    worm.sprite = JumpLeftReadyFrames[iter];
                }
                else
                {
                    int iter = (int)(Time.time * AnimSpeed) % JumpRightReadyFrames.Length;
                    worm.sprite = JumpRightReadyFrames[iter];
                }

            }
        }
    }

    // 界面切换到下一页
    private void PopGuideThirdPage()
    {
        // Resets the guide player, then asks the UserGuide manager for its next page. Both objects
        // are found by hierarchy path, and the method is called by name from the hit handler.
        GameObject.Find("CanvasUserGuide/PlayerGuide").GetComponent<PlayerGuide>().resetPosition();
        GameObject.Find("CanvasUserGuide/manager").GetComponent<UserGuide>().popGuideThirdPage();
    }

    //碰撞检测回调
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Equals("PlayerGuide") && !IsDead && Global.PlayerStatus == Global.DirectionType.ToDown)
        {
            Debug.Log("蚂蚱死掉");

            stopAudio();
            IsDead = true;

            //增加分数
            GameObject.Find("CanvasUserGuide/PlayerGuide").GetComponent<PlayerGuide>().ShowScoreAddToast(5);

            //播放碰撞蚂蚱的音效
            GameObject.Find("CanvasUserGuide/PlayerGuide").GetComponent<PlayerGuide>().playCollideWormAudio();

            // 蚂蚱死亡后一段时间之后显示引导4
            Invoke("PopGuideThirdPage", 1f);
        }
        // Each landing line sets JumpY to the current height plus HeightGap for the next hop and
        // picks its direction: line1 and line3 go right, line2 and line4 go left. Clearing
        // IsJumping switches FixedUpdate to the ready frames.
        if (collision.name.Equals("line1"))
        {
            Debug.Log("跳到line1");

            JumpY = transform.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = false;
            IsJumping = false;
            isNeedPauseAudio = true;
        }
        if (collision.name.Equals("line2"))
        {
            Debug.Log("跳到line2");

            JumpY = transform.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = true;
            IsJumping = false;
            isNeedPauseAudio = true;
        }
        if (collision.name.Equals("line3"))
        {
            Debug.Log("跳到line3");

            JumpY = transform.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = false;
            IsJumping = false;
            isNeedPauseAudio = true;
        }
        if (collision.name.Equals("line4"))
        {
            Debug.Log("跳到line4");

            JumpY = transform.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = true;
            IsJumping = false;
            isNeedPauseAudio = true;
        }

    }

    private void PlayDie()
    {
        //弹出游戏结束的界面
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
        isCollisionOnMyself = false;
    }

    //碰撞体退出碰撞时被调用
    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving the top collider stops the hop coroutine and removes the object after 3 s.
        if (collision.name.Equals("top"))
        {
            Debug.Log("已经离开了界面 name : " + collision.name);
            stopAudio();
            StopCoroutine("GrasshopperBehaviorControl");
            Invoke("destroy", 3f);
        }

        // A live grasshopper crossing the bottom collider is kept; only a dead one is destroyed.
        if (collision.name.Equals("bottom") && IsDead)
        {
            stopAudio();
            Invoke("destroy", 3f);
        }
    }

    /// <summary>
    /// Called by name from OnTriggerExit2D.
    /// </summary>
    private void destroy()
    {
        // 销毁对象
        Destroy(gameObject);
    }
}
