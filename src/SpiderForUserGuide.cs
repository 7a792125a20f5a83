/*
 * Drives the single guide-screen spider. It cycles its frames and slides down together with the
 * CanvasUserGuide/spiderline image until it is below y -100, then hangs there animating. Calling
 * SetSpiderIsDead makes it fall away and be destroyed. Touching PlayerGuide marks the game over
 * and plays the death sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpiderForUserGuide : MonoBehaviour
{
    public bool IsDead = false;

    // 蜘蛛上下移动速度
    public float UpSpeed = 1000;
    public float DownSpeed = 1000;
    private bool isDown = true;

    // 蜘蛛动画速度
    public float AnimSpeed = 5;

    //蜘蛛帧图片
    public Sprite[] Frames;

    private Image worm;
    private Image line;

    //碰撞在自己身上
    private bool isCollisionOnMyself = false;

    private int cnt = 1;

    // 状态控制标记
    private bool flag = true;

    private float waittime = 0.25f;

    private int spiderIndex;

    private bool IsSpiderDead = false;
    // Use this for initialization
    void Start()
    {
        worm = GetComponent<Image>();
        line = GameObject.Find("CanvasUserGuide/spiderline").GetComponent<Image>();
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The only place IsSpiderDead changes; true switches FixedUpdate to the fall branch on its
    /// next step.
    /// </summary>
    public void SetSpiderIsDead(Boolean isDead)
    {
        IsSpiderDead = isDead;
    }

    private void FixedUpdate()
    {
        //动画
        int iter = (int)(Time.time * AnimSpeed) % Frames.Length;
        if (IsSpiderDead)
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
            // Below -100 the descent stops, but the sprite keeps animating because the frame is
            // set before this return.
            if (transform.position.y < -100)
            {
                return;
            }
            // 向下移动
            transform.Translate(Vector3.down * DownSpeed * Time.deltaTime);
            line.transform.Translate(Vector3.down * DownSpeed * Time.deltaTime);

            if (transform.position.y > 1200)
            {
                Destroy(gameObject);
            }
        }
    }


    //碰撞检测回调
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Sets the global game-over flags and plays the sound, but schedules no ending canvas
        // here.
        if (collision.name.Equals("PlayerGuide"))
        {
            Debug.Log("玩家挂掉");
            isCollisionOnMyself = true;

            // 游戏结束
            Global.IsGamePlay = false;
            Global.IsPlayerDead = true;

            //播放玩家死亡音效
            GameObject.Find("CanvasUserGuide/PlayerGuide").GetComponent<PlayerGuide>().playDieAudio();
        }
    }

    //碰撞体退出碰撞时被调用
    void OnTriggerExit2D(Collider2D collision)
    {
    }
}
