/*
 * Moves one enemy sprite that climbs the screen, and only while Global.IsGamePlay is set. Each
 * physics step it cycles Frames and moves up, or moves down at DeadDownSpeed once IsDead is set.
 * When the object named player touches it, it dies and adds a point if the player is moving down;
 * otherwise play stops and the ending canvas opens 0.2 s later. Leaving the top edge, or the
 * bottom edge once dead, destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bee : MonoBehaviour {
	private Image worm;
	public float UpSpeed = 700f;

	public float DeadDownSpeed = 1000f;
	public float DownSpeed = 450f;

	public bool IsDead = false;

	public float AnimSpeed = 5f;
	public Sprite[] Frames;

	// Use this for initialization
	void Start () {
		worm = this.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate() {
		// Frames must hold at least one sprite. For example, 1.3 s × 5 = 6, and 6 % 4 frames shows
		// frame 2.
		int animIndex = (int)(Time.time * AnimSpeed) % Frames.Length;
		
		if (Global.IsGamePlay) {
			worm.sprite = Frames[animIndex];
			if (IsDead) {
				this.transform.Translate(Vector3.down * DeadDownSpeed * Time.deltaTime);
			} else {
				this.transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D collision) {

		// 当碰到 player时处理游戏逻辑

		if (collision.name.Equals("player") && !IsDead) {
			if (Global.PlayerStatus == Global.DirectionType.ToDown) {
				// 此时判断为吃虫子
				Debug.Log("虫子死掉");
				IsDead = true;

				Global.score ++;
				
				// 得分+1
			} else {
				// 游戏结束
				Debug.Log("玩家挂掉");
				Global.IsGamePlay = false;
				Global.IsPlayerDead = true;
				// Invoke finds PlayDie by its name string, so renaming that method breaks the
				// delay.
				Invoke("PlayDie", 0.2f);
			}

		}
	}

	void PlayDie () {
		GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
	}

	void OnTriggerExit2D(Collider2D collision) {
		if (collision.name.Equals("top")) {
			Debug.Log("已经离开了界面 name : " + collision.name);
			Destroy(gameObject);
		}
		if (collision.name.Equals("bottom") && IsDead) {
			Destroy(gameObject);
		}
	}
}
