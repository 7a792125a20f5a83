/*
 * Tutorial version of the common beetle. It runs only while UserGuide.step is 1. It starts at
 * XPosArr[2] and InitPosY, rises until it passes EndPosY and then waits there. A downward
 * PlayerGuide touch kills it, shows a +2 toast and plays the hit sound, without changing
 * Global.score. The death arc uses the same rule as the play version, without blood, and the dead
 * beetle is removed two seconds after it leaves the bottom trigger.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BeetleCommonForUserGuide : MonoBehaviour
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

    private bool IsGetDeadPos = true;
    //中间最终落点
    public Vector3 need_direction;
    public float verticalSpeed;
    private Vector3 t1;
    private Vector3 t2;
    public float g = 9.81f;
    private float speed = 1300f;
    /// <summary>
    /// Chooses the sprite set when Awake runs: 1 is red, 2 yellow and 3 purple. Any other value,
    /// including the default 0, falls back to red.
    /// </summary>
    public int random;
    /// <summary>
    /// Start moves the beetle to this y, replacing its spawn position.
    /// </summary>
    public float InitPosY = -1200f;
    /// <summary>
    /// Once the beetle's y is above this value, it stops rising and waits to be stomped.
    /// </summary>
    public float EndPosY = -300f;
    void Awake()
    {
        //选择 图片 第1、2、3种虫子
        Debug.Log("普通虫子索引");
        if (random == 1)
        {
            LeftFrames = LeftRedWormFrames;
        }
        else if (random == 2)
        {
            LeftFrames = LeftYellowWormFrames;
        }
        else if (random == 3)
        {
            LeftFrames = LeftPurpleWormFrames;
        }else
        {
            LeftFrames = LeftRedWormFrames;
        }
    }

    void Start()
    {
        worm = GetComponent<Image>();
        // With x taken from XPosArr[2], the beetle falls in the unmirrored group and, on death,
        // aims at the lane-2 landing point (-190, -1200).
        this.transform.position = new Vector3(Global.XPosArr[2], this.InitPosY, 0);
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
        // Outside tutorial step 1 the beetle neither animates nor moves, and a dead one hangs
        // where it is.
        if (UserGuide.step != 1)
        {
            return;
        }

        //确定动画效果
        int index = (int)(Time.time * AnimSpeed) % LeftFrames.Length;
        worm.sprite = LeftFrames[index];
        //如果死掉，动物要往下落
        if (IsDead)
        {
            // The first dead step computes the arc only, using t = distance / speed / 2 and
            // verticalSpeed = g * t. For example, distance 1300 gives t = 0.5 and verticalSpeed ≈
            // 4.9.
            if (IsGetDeadPos)
            {
                float x = worm.gameObject.transform.position.x;
                t1 = worm.gameObject.transform.position;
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

        }
        else
        {
            //向上移
            //根据条件可以设置向上移动
            if (transform.position.y > EndPosY)
            {
                //嵌入小动物的不动
                return;
            }
            // The rise uses Global.BeetleCommonUpSpeed, so changing that value also changes the
            // tutorial beetle. Inside FixedUpdate, Time.deltaTime equals the fixed step.
            transform.Translate(Vector3.up * Global.BeetleCommonUpSpeed * Time.deltaTime);
        }

    }
    /// <summary>
    /// 当碰撞发生的时候
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only a downward PlayerGuide touch counts. No branch ends the tutorial on a touch from
        // another direction, and the IsDead check blocks a second stomp.
        if (collision.name.Equals("PlayerGuide") && !IsDead)
        {
            if (Global.PlayerStatus == Global.DirectionType.ToDown)
            {
                Debug.Log("虫子死掉");
                IsDead = true;
                // The toast shows 2, but no score is added in the tutorial.
                GameObject.Find("CanvasUserGuide/PlayerGuide").GetComponent<PlayerGuide>().ShowScoreAddToast(2);
                GameObject.Find("CanvasUserGuide/PlayerGuide").GetComponent<PlayerGuide>().playCollideWormAudio();
                Debug.Log("random is :" + random);
            }
        }
    }

    /// <summary>
    /// 当碰撞完成后退出
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name.Equals("top"))
        {
            Debug.Log("已经离开了界面顶部 name : " + collision.name);
            //停止 动画播放
            Destroy(gameObject);
        }
        if (collision.name.Equals("bottom"))
        {
            if (IsDead)
            {
                Debug.Log("已经离开了界面底部 name : " + collision.name);
                // The dead beetle lives on for two seconds after passing the bottom trigger, while
                // a top exit still destroys it at once.
                Invoke("DestroyDelay", 2f);
            }
        }
    }
    //延迟删除该对象
    private void DestroyDelay()
    {
        Destroy(gameObject);
    }
}
