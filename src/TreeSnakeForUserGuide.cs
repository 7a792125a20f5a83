/*
 * Guide-screen version of the tree-hole worm. The same fixed-step counter drives its emergence,
 * but once hittable it advances every 12 steps, and after reaching frame 19 it loops frames 16 to
 * 18. Any PlayerGuide touch kills it whatever the player's direction, showing the score toast and
 * playing death frames before removal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TreeSnakeForUserGuide : MonoBehaviour
{
    //树洞虫帧图片
    public Sprite[] LeftFrames;

    public Sprite[] DieFrames;

    private Image worm;

    //树洞虫是否被玩家踩扁，死掉
    private Boolean IsDead = false;

    //树洞虫动画速度
    public float AnimSpeed = 2;

    /// <summary>
    /// Never assigned here, so SnakeState writes use slot 0.
    /// </summary>
    private int snakeIndex;

    //是否是从左生成
    private bool IsGenerateFromLeft = true;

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
        cnt++;
        if (cnt % mod == 0)
        {
            animIndex++;
        }

        // 在顶端有个出现时间
        if (animIndex >= 10 && cntTmp < 1)
        {
            cntTmp++;
        }

        if (cntTmp == 1)
        {
            mod = 12;
            playAudio();
            worm.transform.GetComponent<BoxCollider2D>().enabled = true;
            cntTmp++;
        }

        // 黑影动画在16-->18之间循环
        if (animIndex >= 19)
        {
            // The wrap runs before the end check, so animIndex is at most 18 there. Natural
            // removal happens only if LeftFrames has 18 or fewer frames; otherwise the loop lasts
            // until the worm is hit.
            animIndex = 16;
        }

        //播放结束，然后销毁自身
        if (animIndex > LeftFrames.Length - 1)
        {
            animIndex = 0;
            // 树洞虫未被踩扁
            if (!IsDead)
            {
                Global.SnakeState[snakeIndex] = true;
                Destroy(gameObject);
            }
        }

        // Same death timing as the main-game worm, but without a slot write, so removal through
        // this branch or through DestroyWorm leaves SnakeState as it is.
        if (IsDead)
        {
            if (dieCnt % 10 == 0)
            {
                dieCntTmp++;
                worm.sprite = DieFrames[dieCntTmp];
                if (dieCntTmp == DieFrames.Length - 1)
                {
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
        if (collision.name.Equals("PlayerGuide"))
        {
            //碰撞器失效，避免后续出现第二次碰撞检测
            worm.transform.GetComponent<BoxCollider2D>().enabled = false;

            Debug.Log("树洞虫死掉");
            IsDead = true;

            // 暂停后续音效
            stopAudio();

            //增加分数
            GameObject.Find("CanvasUserGuide/PlayerGuide").GetComponent<PlayerGuide>().ShowScoreAddToast(3);

            //播放碰撞蚂蚱的音效
            GameObject.Find("CanvasUserGuide/PlayerGuide").GetComponent<PlayerGuide>().playCollideWormAudio();

            Invoke("DestroyWorm", 1f);
        }
    }

    private void DestroyWorm()
    {
        Debug.Log("销毁虫子");
        Destroy(gameObject);
    }

    //碰撞体退出碰撞时被调用
    void OnTriggerExit2D(Collider2D collision)
    {

    }
}
