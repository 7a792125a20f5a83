/*
 * Drives a horned beetle that kills on contact. While the game plays, it animates and rises at
 * Global.BeetleHornUpSpeed, looping its sound from Start when effects are on. A trigger from
 * "player" stops the sound, pauses the game, plays the player's death sound and shows the ending
 * canvas half a second later through PlayDie. If IsDead is set, it drops straight down at
 * DeadDownSpeed instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BeetleHorn : MonoBehaviour
{
    //是否死亡
    public bool IsDead = false;
    //创建图
    public Sprite[] LeftFrames;
    private Image worm;

    private bool isCollisionOnMyself = false;
    private AudioSource audioSource;
    public AudioClip audioClip;

    //死虫子下落速度
    public float DeadDownSpeed = 1000;
    //虫子动画速度
    public float AnimSpeed = 5;
    private bool IsGenerateFromLeft = true;
    void Awake()
    {
        // The AudioSource is added in Awake, so it exists before Start calls playAudio.
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        worm = GetComponent<Image>();
        float x = worm.gameObject.transform.position.x;
        if (Math.Abs(x - Global.XPosArr[0]) < 0.0001 || Math.Abs(x - Global.XPosArr[2]) < 0.0001 || Math.Abs(x - Global.XPosArr[4])< 0.0001)
        {
            IsGenerateFromLeft = true;
        }
        else
        {
            IsGenerateFromLeft = false;
            //缩放X轴
            worm.transform.localScale = new Vector3(-1, 1, 1);
        }
        playAudio();
    }

    void playAudio()
    {
        //从全局变量中判断是否需要播放音频
        if (!Global.IsEffectOpen)
        {
            return;
        }
        audioSource.clip = audioClip;
        audioSource.loop = true;
        audioSource.Play();
    }

    void stopAudio()
    {
        // Returns early when effects are off, matching playAudio, which never started the clip in
        // that case.
        if (!Global.IsEffectOpen)
        {
            return;
        }
        audioSource.clip = audioClip;
        audioSource.Stop();
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        //确定动画效果
        int index = (int)(Time.time * AnimSpeed) % LeftFrames.Length;
        if (Global.IsGamePlay)
        {
            worm.sprite = LeftFrames[index];
            //如果死掉，动物要往下落
            if (IsDead)
            {
                transform.Translate(Vector3.down * DeadDownSpeed * Time.deltaTime);
            }
            else
            {
                //向上移
                transform.Translate(Vector3.up * Global.BeetleHornUpSpeed * Time.deltaTime);
            }
        }
        else
        {
            // Runs on every fixed step while play is stopped, so the loop goes silent as soon as
            // any collider ends the game.
            stopAudio();
        }

    }
    /// <summary>
    /// 当碰撞发生的时候
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerEnter2D(Collider2D collision)
    {
        // There is no stomp branch: a touch from player, in any direction, kills the player.
        if (collision.name.Equals("player"))
        {
            Debug.Log("玩家挂掉");
            stopAudio();
            isCollisionOnMyself = true;
            //玩游戏暂停
            //将游戏状态 暂停
            Global.IsGamePlay = false;
            Global.IsPlayerDead = true;
            GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();
            Invoke("PlayDie", 0.5f);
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
            //停止 动画播放
            stopAudio();
            Destroy(gameObject);
        }
        if (collision.name.Equals("bottom"))
        {
            // A live beetle crossing the bottom trigger is kept; only a falling dead one is
            // removed.
            if (IsDead)
            {
                stopAudio();
                Destroy(gameObject);
            }
        }
    }
}
