/*
 * Runs one tree-hole worm in the main game through phases counted in fixed steps. It emerges with
 * its collider off and becomes hittable once its frame index reaches 10. It then either finishes
 * its frame sequence and removes itself, or plays its death frames after a stomp. Start finds its
 * slot by matching the spawn y against column 1 of Global.TreeSnakePos and sets that slot's
 * Global.SnakeState false; every removal path sets it back to true. A player touching it while
 * moving down scores 3, and any other touch ends the game.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TreeSnake : MonoBehaviour
{
    //树洞虫帧图片
    public Sprite[] LeftFrames;

    public Sprite[] DieFrames;

    private Image worm;

    //树洞虫是否被玩家踩扁，死掉
    private Boolean IsDead = false;

    //树洞虫动画速度
    public float AnimSpeed = 2;

    private int snakeIndex;

    //是否是从左生成
    private bool IsGenerateFromLeft = true;

    /// <summary>
    /// Fixed steps per animation frame: 4 while emerging, 8 once hittable.
    /// </summary>
    private int mod = 4;

    private BoxCollider2D collider2d;

    // 播放音频组件
    private AudioSource audioSource;

    // 音频文件
    public AudioClip audioClip;

    void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        worm = GetComponent<Image>();

        //起始生成时先暂时让碰撞体失效,出现后再使碰撞体生效
        worm.transform.GetComponent<BoxCollider2D>().enabled = false;

        // 获取树洞虫左下角y坐标,作为生成位置的区分标志
        float YPos = worm.gameObject.transform.position.y;

        Debug.Log("Snake y: " + YPos);

        // The y must equal an entry within 0.0001. Slots 1, 4 and 8 are mirrored by a negative x
        // scale; with no match, snakeIndex stays 0.
        if (Math.Abs(YPos - Global.TreeSnakePos[0, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 0;
        }
        else if (Math.Abs(YPos - Global.TreeSnakePos[1, 1]) < 0.0001)
        {
            IsGenerateFromLeft = false;
            snakeIndex = 1;
            worm.transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (Math.Abs(YPos - Global.TreeSnakePos[2, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 2;
        }
        else if (Math.Abs(YPos - Global.TreeSnakePos[3, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 3;
        }
        else if (Math.Abs(YPos - Global.TreeSnakePos[4, 1]) < 0.0001)
        {
            IsGenerateFromLeft = false;
            snakeIndex = 4;
            worm.transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (Math.Abs(YPos - Global.TreeSnakePos[5, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 5;
        }
        else if (Math.Abs(YPos - Global.TreeSnakePos[6, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 6;
        }
        else if (Math.Abs(YPos - Global.TreeSnakePos[7, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 7;
        }
        else if (Math.Abs(YPos - Global.TreeSnakePos[8, 1]) < 0.0001)
        {
            IsGenerateFromLeft = false;
            snakeIndex = 8;
            worm.transform.localScale = new Vector3(-1, 1, 1);
        }

        // False marks the slot as taken while this worm lives.
        Global.SnakeState[snakeIndex] = false;
        Debug.Log("Snake index : " + snakeIndex);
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

    // Update is called once per frame
    void Update()
    {

    }

    private int animIndex = 0;
    private int cnt = 0;
    private int cntTmp = 0;
    private int dieCnt = 0;
    private int dieCntTmp = 0;

    private void FixedUpdate()
    {
        // After game over the worm freezes, and on every step it frees its slot and stops its
        // clip.
        if (!Global.IsGamePlay)
        {
            Global.SnakeState[snakeIndex] = true;
            stopAudio();
            return;
        }

        cnt++;
        // Trace: animIndex reaches 10 at step 40. The block below then enables the collider and
        // sets mod to 8, so the next frame comes at step 48.
        if (cnt % mod == 0)
        {
            animIndex++;
        }

        // 在顶端有个出现时间，左边虫子
        if (animIndex >= 10 && cntTmp < 1)
        {
            cntTmp++;
        }

        // cntTmp goes 0, 1, 2, so the collider, the clip and the slower pace are applied once.
        if (cntTmp == 1)
        {
            mod = 8;

            playAudio();

            worm.transform.GetComponent<BoxCollider2D>().enabled = true;
            cntTmp++;
        }

        //播放一遍，然后销毁自身
        if (animIndex > LeftFrames.Length - 1)
        {
            // Past the last frame the index wraps to 0. A dead worm keeps cycling here but is
            // removed by its death frames or by DestroyWorm.
            animIndex = 0;
            // 树洞虫未被踩扁
            if (!IsDead)
            {
                Global.SnakeState[snakeIndex] = true;
                Destroy(gameObject);
            }
        }

        if (IsDead)
        {
            // dieCnt starts at 0, so the first dead step already shows DieFrames[1], and each
            // later frame follows 10 steps on. For example, a 4-frame array shows 1, 2, 3 at
            // dieCnt 0, 10, 20 and is destroyed at 20.
            if (dieCnt % 10 == 0)
            {
                dieCntTmp++;
                if (snakeIndex == 5)
                {
                    Debug.Log("dieCntTmp : " + dieCntTmp + "  snakeIndex : " + snakeIndex);
                }
                worm.sprite = DieFrames[dieCntTmp];
                if (dieCntTmp == DieFrames.Length - 1)
                {
                    Global.SnakeState[snakeIndex] = true;
                    Destroy(gameObject);
                }
            }
            dieCnt++;
        }
        else
        {
            worm.sprite = LeftFrames[animIndex];
        }
    }


    //碰撞检测回调
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Equals("player"))
        {
            Debug.Log("碰到熊猫player");

            // The player's downward movement decides between a stomp and game over.
            if (Global.PlayerStatus == Global.DirectionType.ToDown)
            {
                Debug.Log("树洞虫死掉");
                Global.score += 3;
                IsDead = true;

                // The collider is turned off so continued overlap cannot score again.
                collider2d = worm.transform.GetComponent<BoxCollider2D>();

                collider2d.enabled = false;

                // 暂停后续音效
                stopAudio();

                //增加分数
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ShowScoreAddToast(3);

                //播放碰撞蚂蚱的音效
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playCollideWormAudio();

                // Backup removal after 1 s. Whichever comes first, this or the last death frame,
                // frees the slot and destroys the worm.
                Invoke("DestroyWorm", 1f);
            }
            else
            {
                Debug.Log("玩家挂掉");
                // 游戏结束
                Global.IsGamePlay = false;
                Global.IsPlayerDead = true;
                // The slot is freed here because FixedUpdate now returns early and never reaches
                // the other removal paths.
                Global.SnakeState[snakeIndex] = true;

                //播放玩家死亡音效
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();

                //动画0.5秒后执行游戏结束界面
                Invoke("PlayDie", 0.5f);

            }
        }
    }

    private void DestroyWorm()
    {
        Debug.Log("销毁虫子");
        Global.SnakeState[snakeIndex] = true;
        Destroy(gameObject);
    }

    /// <summary>
    /// Called by name 0.5 s after the fatal hit.
    /// </summary>
    private void PlayDie()
    {
        Debug.Log("弹出结束界面");

        //弹出游戏结束的界面
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
    }

    //碰撞体退出碰撞时被调用
    void OnTriggerExit2D(Collider2D collision)
    {

    }
}
