/*
 * Drives one spider in the main game that hangs from a line. Start compares its spawn x with
 * Global.XSpiderPosArr to get its slot index and its spiderline image. A coroutine flips the
 * up/down direction on a timed schedule with changing speeds, and FixedUpdate moves the spider and
 * its line together. Global.SpiderState[spiderIndex] is shared with the rest of the game; once it
 * is true, the coroutine stops and the spider drops off screen. Touching the player ends the game
 * and shows the ending canvas after 0.5 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spider : MonoBehaviour
{
    public bool IsDead = false;

    // 蜘蛛上下移动速度
    public float UpSpeed = 600;
    public float DownSpeed = 600;
    /// <summary>
    /// Read by FixedUpdate on every step; only the coroutine changes it.
    /// </summary>
    private bool isDown = true;

    // 蜘蛛动画速度
    public float AnimSpeed = 5;

    //蜘蛛帧图片
    public Sprite[] Frames;

    private Image worm;
    private Image line;

    //碰撞在自己身上
    private bool isCollisionOnMyself = false;

    /// <summary>
    /// Coroutine step counter, starting at 1; its value picks the speeds and the wait length.
    /// </summary>
    private int cnt = 1;

    // 状态控制标记
    private bool flag = true;

    private float waittime = 0.25f;

    private int spiderIndex;

    // Use this for initialization
    void Start()
    {
        worm = GetComponent<Image>();

        // 获取该蜘蛛左下角坐标
        float XPos = worm.gameObject.transform.position.x;

        // 根据x坐标确定spider索引,
        if (Math.Abs(XPos - Global.XSpiderPosArr[0]) < 0.0001)
        {
            // The x must equal an entry within 0.0001, and the matched line is snapped to that x
            // at y 1920. With no match, spiderIndex stays 0 and line stays null.
            spiderIndex = 0;
            line = GameObject.Find("Canvas/spiderline1").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[0], 1920, 0);
        }
        if (Math.Abs(XPos - Global.XSpiderPosArr[1]) < 0.0001)
        {
            spiderIndex = 1;
            line = GameObject.Find("Canvas/spiderline2").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[1], 1920, 0);
        }
        if (Math.Abs(XPos - Global.XSpiderPosArr[2]) < 0.0001)
        {
            spiderIndex = 2;
            line = GameObject.Find("Canvas/spiderline3").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[2], 1920, 0);
        }
        if (Math.Abs(XPos - Global.XSpiderPosArr[3]) < 0.0001)
        {
            spiderIndex = 3;
            line = GameObject.Find("Canvas/spiderline4").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[3], 1920, 0);
        }
        if (Math.Abs(XPos - Global.XSpiderPosArr[4]) < 0.0001)
        {
            spiderIndex = 4;
            line = GameObject.Find("Canvas/spiderline5").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[4], 1920, 0);
        }
        if (Math.Abs(XPos - Global.XSpiderPosArr[5]) < 0.0001)
        {
            spiderIndex = 5;
            line = GameObject.Find("Canvas/spiderline6").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[5], 1920, 0);
        }

        // 协程函数，移动状态
        StartCoroutine("SpiderBehaviorControl");
    }


    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Each pass flips direction after the wait: 300 units/s for cnt 1 to 3, 2000 at cnt 4, and 0.5
    /// s waits from cnt 5 on. cnt 9 is fast again, and cnt 10 sets 2000 and exits without flipping.
    /// Starting from isDown true, the flips give up, down, up, down, up, down, up, down, up, so the
    /// spider is left rising fast until FixedUpdate destroys it above y 1200.
    /// </summary>
    IEnumerator SpiderBehaviorControl()
    {
        while (flag)
        {
            // 如果蜘蛛已经到顶部或者已经不在游戏
            if (Global.SpiderState[spiderIndex])
            {
                // Stops the schedule as soon as the slot is marked done, for example after game
                // over.
                break;
            }
            yield return new WaitForSeconds(waittime);
            if (cnt >= 1 && cnt < 4)
            {
                DownSpeed = 300;
                UpSpeed = 300;
            }
            if (cnt >= 5 && cnt <= 8)
            {
                DownSpeed = 300;
                UpSpeed = 300;
                waittime = 0.5f;
            }
            if (cnt == 4)
            {
                DownSpeed = 2000;
                UpSpeed = 2000;
            }
            if (cnt == 9)
            {
                DownSpeed = 2000;
                UpSpeed = 2000;
            }
            if (cnt >= 10)
            {
                DownSpeed = 2000;
                UpSpeed = 2000;
                break;
            }

            if (isDown == false)
            {
                isDown = true;
            }
            else
            {
                isDown = false;
            }
            cnt++;
        }
    }

    private void FixedUpdate()
    {
        //动画
        int iter = (int)(Time.time * AnimSpeed) % Frames.Length;
        if (Global.IsGamePlay)
        {
            // A finished slot drops straight down at 1000 units/s, leaving its line in place, and
            // is removed below y -1000.
            if (Global.SpiderState[spiderIndex])
            {
                transform.Translate(Vector3.down * 1000 * Time.deltaTime);
                if (transform.position.y < -1000)
                {
                    Destroy(gameObject);
                }
            }
            else
            {
                worm.sprite = Frames[iter];
                // 上下移动
                if (isDown)
                {
                    transform.Translate(Vector3.down * DownSpeed * Time.deltaTime);
                    line.transform.Translate(Vector3.down * DownSpeed * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
                    line.transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
                }
                if (transform.position.y > 1200)
                {
                    // Destroy takes effect after the current frame, so the state write on the next
                    // line still runs.
                    Destroy(gameObject);
                    Global.SpiderState[spiderIndex] = true;
                }
            }
        }
        else
        {
            // When play stops, the slot is marked done so the coroutine exits at its next check.
            Global.SpiderState[spiderIndex] = true;
        }

    }


    //碰撞检测回调
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Ending the game here makes each spider's FixedUpdate mark its slot done on its next
        // step.
        if (collision.name.Equals("player"))
        {
            Debug.Log("玩家挂掉");
            isCollisionOnMyself = true;

            // 游戏结束
            Global.IsGamePlay = false;
            Global.IsPlayerDead = true;

            //播放玩家死亡音效
            GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();

            //动画0.5秒后执行游戏结束界面
            Invoke("PlayDie", 0.5f);
        }
    }

    /// <summary>
    /// Called by name 0.5 s after the hit, so the death sound starts before the ending canvas
    /// appears.
    /// </summary>
    private void PlayDie()
    {
        //弹出游戏结束的界面
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
        isCollisionOnMyself = false;
    }

    //碰撞体退出碰撞时被调用
    void OnTriggerExit2D(Collider2D collision)
    {
    }
}
