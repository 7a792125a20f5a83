using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's panda: while the game is played it moves up and down, jumps one lane at a time,
/// shows the score and the score toasts, and plays its die and eat sounds.
/// </summary>
public class Player : MonoBehaviour {
    /// <summary>
    /// Lane index in Global.XPosArr; starts in the middle lane and stays within 0..5.
    /// </summary>
    public static int CurrentIndex = 2;

    Image player;
    Text ScoreTxt;

    bool IsTop = false;
    bool IsBottom = false;
    bool IsMove = false;

    public float UpSpeed = 600f;
    public float DownSpeed = 850f;

    public float AnimUpSpeed = 20f;
    public float AnimDownSpeed = 20f;

    public Sprite[] LeftUpFrames;
    public Sprite[] RightUpFrames;
    public Sprite[] LeftDownFrames;
    public Sprite[] RightDownFrames;

    AudioSource DieAudioSource;
    AudioSource CollideWormAudioSource;

    public AudioClip DieAudioClip;
    public AudioClip CollideWormAudioClip;

    void Awake () {
        DieAudioSource = this.gameObject.AddComponent<AudioSource>();
        CollideWormAudioSource = this.gameObject.AddComponent<AudioSource>();
    }

    void Start () {
        player = this.gameObject.GetComponent<Image>();
        ScoreTxt = GameObject.Find("CanvasPlayer/score").GetComponent<Text>();
    }

    public void playDieAudio () {
        // 死亡后不再碰撞
        this.transform.GetComponent<BoxCollider2D>().enabled = false;
        if (!Global.IsEffectOpen) {
            return;
        }
        DieAudioSource.clip = DieAudioClip;
        DieAudioSource.Play();
    }

    public void playCollideWormAudio () {
        if (!Global.IsEffectOpen) {
            return;
        }
        CollideWormAudioSource.clip = CollideWormAudioClip;
        CollideWormAudioSource.Play();
    }

    /// <summary>
    /// Shows the Prefabs/ScoreAdd{score} toast 40 units above the player for 0.7 seconds.
    /// </summary>
    public void ShowScoreAddToast (int score) {
        GameObject ScoreAdd = (GameObject)Resources.Load("Prefabs/ScoreAdd" + score);
        if (ScoreAdd != null) {
            GameObject ScoreAdd_instantiae = Instantiate(ScoreAdd);
            ScoreAdd_instantiae.transform.parent = GameObject.Find("Canvas").transform;
            ScoreAdd_instantiae.transform.position = new Vector3(transform.position.x, transform.position.y + 40, 0);
            Destroy(ScoreAdd_instantiae, 0.7f);
        }
    }

    /// <summary>
    /// Back to the middle lane at the start height, colliding again.
    /// </summary>
    public void ResetPlayerPosition () {
        CurrentIndex = 2;
        this.transform.position = new Vector3(Global.XPosArr[2], 400f, 0);
        this.transform.GetComponent<BoxCollider2D>().enabled = true;
    }

    void Update () {
        if (!Global.IsGamePlay) {
            return;
        }
        ScoreTxt.text = Global.score.ToString();

        // 偶数跑道使用面向左侧的帧
        bool isLeft = CurrentIndex % 2 == 0;
        if (!IsMove) {
            player.sprite = isLeft ? LeftUpFrames[0] : RightUpFrames[0];
        } else if (Global.PlayerStatus == Global.DirectionType.ToUp) {
            Sprite[] frames = isLeft ? LeftUpFrames : RightUpFrames;
            player.sprite = frames[(int)(Time.time * AnimUpSpeed) % frames.Length];
        } else {
            Sprite[] frames = isLeft ? LeftDownFrames : RightDownFrames;
            player.sprite = frames[(int)(Time.time * AnimDownSpeed) % frames.Length];
        }
    }

    void FixedUpdate () {
        if (!Global.IsGamePlay) {
            return;
        }
        IsMove = false;
        if (Global.PlayerStatus == Global.DirectionType.ToUp && !IsTop) {
            this.transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
            IsMove = true;
        } else if (Global.PlayerStatus == Global.DirectionType.ToDown && !IsBottom) {
            this.transform.Translate(Vector3.down * DownSpeed * Time.deltaTime);
            IsMove = true;
        } else if (Global.PlayerStatus == Global.DirectionType.ToRight) {
            Jump(CurrentIndex + 1);
        } else if (Global.PlayerStatus == Global.DirectionType.ToLeft) {
            Jump(CurrentIndex - 1);
        }
    }

    /// <summary>
    /// Moves toward the lane; the index changes on arrival. There is no lane past 0 or 5.
    /// </summary>
    void Jump (int index) {
        if (index < 0 || index > 5) {
            Global.PlayerStatus = Global.DirectionType.NotMove;
            return;
        }
        this.transform.position = Vector3.MoveTowards(this.transform.position,
            new Vector3(Global.XPosArr[index], this.transform.position.y, 0),
            Time.deltaTime * Global.MoveSpeed);
        if (System.Math.Abs(this.transform.position.x - Global.XPosArr[index]) < 0.5) {
            CurrentIndex = index;
            Global.PlayerStatus = Global.DirectionType.NotMove;
        }
    }

    void OnCollisionEnter2D (Collision2D collision) {
        if (collision.gameObject.name.Equals("bottom")) {
            IsBottom = true;
            Global.PlayerStatus = Global.DirectionType.NotMove;
        } else if (collision.gameObject.name.Equals("top")) {
            IsTop = true;
        }
    }

    void OnCollisionExit2D (Collision2D collision) {
        if (collision.gameObject.name.Equals("bottom")) {
            IsBottom = false;
        } else if (collision.gameObject.name.Equals("top")) {
            IsTop = false;
        }
    }
}
