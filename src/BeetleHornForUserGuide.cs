/*
 * Tutorial horned beetle. It rises at a fixed 1000 units per second and animates only while
 * moving. It holds once its y passes a cap that is chosen on each step from
 * UserGuide.IsBeetleHornMove. Its looping sound starts in Start and stops on a player touch or
 * when it leaves through top or, if dead, bottom. Touching the player never ends the tutorial.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BeetleHornForUserGuide : MonoBehaviour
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
    /// <summary>
    /// Overwritten on every fixed step before the height test, so the initial -100 never takes part
    /// in it.
    /// </summary>
    private float endHeight = -100;
    void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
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
        // While the flag is false, the beetle parks just above y 100. Once the flag turns true,
        // the cap becomes 1200 and it resumes rising; from y 110 at 1000 units per second, it
        // needs about 1.09 s more.
        if (!UserGuide.IsBeetleHornMove)
        {
            endHeight = 100f;
        }
        else
        {
            endHeight = 1200f;
        }
        //根据条件可以设置向上移动
        if (transform.position.y > endHeight)
        {
            //嵌入小动物的不动
            return;
        }
        //确定动画效果
        int index = (int)(Time.time * AnimSpeed) % LeftFrames.Length;
        worm.sprite = LeftFrames[index];
        //向上移
        transform.Translate(Vector3.up * 1000 * Time.deltaTime);
    }

    /// <summary>
    /// 当碰撞发生的时候
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Equals("player"))
        {
            stopAudio();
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
            Debug.Log("已经离开了界面 name : " + collision.name);
            //停止 动画播放
            stopAudio();
            Destroy(gameObject);
        }
        if (collision.name.Equals("bottom"))
        {
            // Bottom exits destroy only a beetle flagged dead; a rising one passes through.
            if (IsDead)
            {
                stopAudio();
                Destroy(gameObject);
            }
        }
    }
}
