/*
 * Controls the tutorial player. FixedUpdate reads Global.PlayerStatus, which is set elsewhere. It
 * moves the player up or down until it touches the top or bottom edge, or slides it to a
 * neighbouring lane x from Global.XPosArr. Update picks left- or right-facing frames from the
 * shared static CurrentIndex and pins the edge images in place. Reaching a new lane stops
 * movement, sets UserGuide.IsBeetleHornMove and later calls the tutorial manager's PlayGame. Four
 * AudioSources added in Awake play the effects, and each play path checks Global.IsEffectOpen.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerGuide : MonoBehaviour {
	/// <summary>
	/// Static lane index, kept to 0–5 by the bounds in JumpLeft and JumpRight. It starts at 2,
	/// matching resetPosition's XPosArr[2]. Lanes 0, 2 and 4 use the left-facing frames and the odd
	/// lanes use the right-facing ones.
	/// </summary>
	public static int CurrentIndex = 2;
	
	Image player;

	/// <summary>
	/// These flags are set while touching the top or bottom edge collider. FixedUpdate then refuses
	/// to move further in that direction.
	/// </summary>
	bool IsTop = false;
	bool IsBottom = false;

	public float UpSpeed = 600f;
	public float DownSpeed = 850f;

	/// <summary>
	/// True while FixedUpdate is moving vertically. Update animates only when it is true; otherwise
	/// it shows frame 0 of the current facing's up-frames.
	/// </summary>
	bool IsMove = false;

	public float AnimUpSpeed = 20f;
	public float AnimDownSpeed = 20f;
	public float DeadDownSpeed = 1000f;

	public int dieAnimMod = 1;

	public Sprite[] LeftUpFrames;
	public Sprite[] RightUpFrames;
	public Sprite[] LeftDownFrames;
	public Sprite[] RightDownFrames;

	public Global.DirectionType state;

	Text ScoreTxt;

	Image top;
	Image bottom;

	AudioSource DieAudioSource;
	AudioSource UpDownMoveAudioSource;
	AudioSource RightLeftMoveAudioSource;
	AudioSource CollideWormAudioSource;

	public AudioClip DieAudioClip;
	public AudioClip UpDownMoveAudioClip;
	public AudioClip RightLeftMoveAudioClip;
	public AudioClip CollideWormAudioClip;

	bool isMovePlayAudio = false;

	int dieCnt = 0;

	int dieIndex = 0;

	float x;

	/// <summary>
	/// The sources are created in Awake, so they already exist when any Start or later callback
	/// asks for a sound.
	/// </summary>
	void Awake () {
		DieAudioSource = this.gameObject.AddComponent<AudioSource>();
		UpDownMoveAudioSource = this.gameObject.AddComponent<AudioSource>();
		RightLeftMoveAudioSource = this.gameObject.AddComponent<AudioSource>();
		CollideWormAudioSource = this.gameObject.AddComponent<AudioSource>();
	}

	public void playDieAudio () {
		// The collider is disabled before the mute check, so this happens whether or not effects
		// are on.
		player.transform.GetComponent<BoxCollider2D>().enabled = false;
		if (!Global.IsEffectOpen) {
			return;
		}
		stopUpDownAudio();
		DieAudioSource.clip = DieAudioClip;
		DieAudioSource.Play();
	}

	public void pauseDieAudio () {//小屏切回切换到无焦时
		DieAudioSource.clip = DieAudioClip;
		DieAudioSource.Pause();
	}

	public void playUpDownAudio () {//该音效暂时不要
	}

	public void stopUpDownAudio () {
		if (!Global.IsEffectOpen) {
			return;
		}
		isMovePlayAudio = false;
		UpDownMoveAudioSource.clip = UpDownMoveAudioClip;
		UpDownMoveAudioSource.Stop();
	}

	public void playRightLeftAudio () {
		// Returns early while the clip is already playing, because FixedUpdate calls this on every
		// step of a lateral move.
		if (!Global.IsEffectOpen || RightLeftMoveAudioSource.isPlaying) {
			return;
		}
		RightLeftMoveAudioSource.clip = RightLeftMoveAudioClip;
		RightLeftMoveAudioSource.Play();
	}

	public void stopRightLeftAudio () {
		if (!Global.IsEffectOpen) {
			return;
		}
		RightLeftMoveAudioSource.clip = RightLeftMoveAudioClip;
		RightLeftMoveAudioSource.Stop();
	}

	public void playCollideWormAudio () {
		if (!Global.IsEffectOpen) {
			return;
		}
		CollideWormAudioSource.clip = CollideWormAudioClip;
		CollideWormAudioSource.Play();
	}
	
	/// <summary>
	/// Only 2, 3 and 5 have a prefab path; any other score shows nothing, and a prefab that fails
	/// to load is skipped. The copy is parented to the object named Canvas, placed 40 units above
	/// the player and destroyed after 0.7 s.
	/// </summary>
	public void ShowScoreAddToast (int score) {
		
		if (score == 2) {
			GameObject ScoreAdd2 = (GameObject)Resources.Load("Prefabs/ScoreAdd2");
			if (ScoreAdd2 != null) {
				GameObject ScoreAdd2_instantiae = Instantiate(ScoreAdd2);
				GameObject Canvas = GameObject.Find("Canvas");
				ScoreAdd2_instantiae.transform.parent = Canvas.transform;
				ScoreAdd2_instantiae.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 40, 0);
				Destroy(ScoreAdd2_instantiae, 0.7f);
			}
		} else if (score == 3) {
			GameObject ScoreAdd3 = (GameObject)Resources.Load("Prefabs/ScoreAdd3");
			if (ScoreAdd3 != null) {
				GameObject ScoreAdd3_instantiae = Instantiate(ScoreAdd3);
				GameObject Canvas = GameObject.Find("Canvas");
				ScoreAdd3_instantiae.transform.parent = Canvas.transform;
				ScoreAdd3_instantiae.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 40, 0);
				Destroy(ScoreAdd3_instantiae, 0.7f);
			}
		} else if (score == 5) {
			GameObject ScoreAdd5 = (GameObject)Resources.Load("Prefabs/ScoreAdd5");
			if (ScoreAdd5 != null) {
				GameObject ScoreAdd5_instantiae = Instantiate(ScoreAdd5);
				GameObject Canvas = GameObject.Find("Canvas");
				ScoreAdd5_instantiae.transform.parent = Canvas.transform;
				ScoreAdd5_instantiae.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 40, 0);
				Destroy(ScoreAdd5_instantiae, 0.7f);
			}
		}
	
	}

	// Use this for initialization
	void Start () {
		player = this.gameObject.GetComponent<Image>();
		top = GameObject.Find("Canvas/top").GetComponent<Image>();
		bottom = GameObject.Find("Canvas/bottom").GetComponent<Image>();

		top.transform.position = new Vector3(0f, 959f, 0f);
		bottom.transform.position = new Vector3(0f, -959f, 0f);
		Debug.Log("进入游戏");
	}
	
	// Update is called once per frame
	void Update () {
		// The edges are re-pinned at y = ±959 every frame, so the vertical limits stay fixed
		// whatever else moves them.
		top.transform.position = new Vector3(0f, 959f, 0f);
		bottom.transform.position = new Vector3(0f, -959f, 0f);
			
		if (IsMove) {
			int animIndex ;
			// Even lanes face left and odd lanes face right. The frame cycles with time: at
			// AnimUpSpeed 20 and t = 0.37 s, 7 % 4 frames gives frame 3.
			if (CurrentIndex ==0 || CurrentIndex ==2 || CurrentIndex ==4) {
				if (Global.PlayerStatus == Global.DirectionType.ToUp) {
					animIndex = (int)(Time.time * AnimUpSpeed) % LeftUpFrames.Length;
					player.sprite = LeftUpFrames[animIndex];
				} else {
					animIndex = (int)(Time.time * AnimDownSpeed) % LeftDownFrames.Length;
					player.sprite = LeftDownFrames[animIndex];
				}
			} else {
				if (Global.PlayerStatus == Global.DirectionType.ToUp) {
					animIndex = (int)(Time.time * AnimUpSpeed) % RightUpFrames.Length;
					player.sprite = RightUpFrames[animIndex];
				} else {
					animIndex = (int)(Time.time * AnimDownSpeed) % RightDownFrames.Length;
					player.sprite = RightDownFrames[animIndex];
				}
			}
		} else {
			if (CurrentIndex ==0 || CurrentIndex ==2 || CurrentIndex ==4) {
				player.sprite = LeftUpFrames[0];
			} else {
				player.sprite = RightUpFrames[0];
			}
		}

		if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				Debug.Log("Touch move");
			}
		}
		
	}

	void OnCollisionEnter2D(Collision2D collision) {
		Debug.Log("开始碰撞");
		Debug.Log("碰撞器名称 ：" + collision.gameObject.name);
		// Touching the bottom sets NotMove, so FixedUpdate falls into its idle branch. Touching
		// the top only blocks upward moves and leaves the status as it is.
		if (collision.gameObject.name.Equals("bottom")) {
			Debug.Log("玩家碰到底部");
			IsBottom = true;
			// 角色不再移动
			// 角色停止动画移动
			Global.PlayerStatus = Global.DirectionType.NotMove;
		} else if (collision.gameObject.name.Equals("top")) {
			Debug.Log("玩家触碰到顶部");
			IsTop = true;
			GameObject.Find("Canvas/top").GetComponent<Image>().transform.position = new Vector3(0f, 959f, 0f);
		}
		
	}
	void OnCollisionExit2D(Collision2D collision) {
		Debug.Log("离开碰撞");
		Debug.Log("碰撞器名称 ：" + collision.gameObject.name);
		// Any collision exit clears both flags, not only the flag for the edge that was left.
		IsBottom = false;
		IsTop = false;
	}


	void OnTriggerEnter2D(Collider2D collision) {
		
		Debug.Log("OnTriggerEnter2D name : " + collision.name);

	}
	void OnTriggerExit2D(Collider2D collision) {
		
		Debug.Log("OnTriggerExit2D name : " + collision.name);

	}

	/// <summary>
	/// Moves the player back to lane 2's x at y = 400; CurrentIndex is not changed.
	/// </summary>
	public void resetPosition () {
		this.transform.position = new Vector3(Global.XPosArr[2], 400f, 0);
	}

	void FixedUpdate() {
		if (Global.PlayerStatus == Global.DirectionType.ToUp && !IsTop) {
			player.transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
			IsMove = true;
		} else if (Global.PlayerStatus == Global.DirectionType.ToDown && !IsBottom) {
			player.transform.Translate(Vector3.down * DownSpeed * Time.deltaTime);
			IsMove = true;
		} else if (Global.PlayerStatus == Global.DirectionType.ToRight) {
			JumpRight();
			stopUpDownAudio();
			playRightLeftAudio();
		} else if (Global.PlayerStatus == Global.DirectionType.ToLeft) {
			JumpLeft();
			stopUpDownAudio();
			playRightLeftAudio();
		} else {
			IsMove = false;
		}
		if (IsMove) {
			playUpDownAudio();
		} else {
			stopUpDownAudio();
		}
	}

	void JumpLeft () {
		// IsNeedMove is never set back to true, so only one lateral move happens. After it, ToLeft
		// and ToRight statuses do nothing here.
		if (!IsNeedMove) {
			return;
		}
		Debug.Log("to left ");
		
		if (CurrentIndex > 0) {
			// MoveTowards steps at most deltaTime × Global.MoveSpeed toward the target lane per
			// call and does not overshoot. For example, 0.02 s × 1000 gives 20 units per step.
			player.transform.position = Vector3.MoveTowards(player.transform.position, 
				new Vector3(Global.XPosArr[CurrentIndex - 1], player.transform.position.y, 0), 
				Time.deltaTime * Global.MoveSpeed);
			

			float target = player.gameObject.transform.position.x;
			// Arrival counts within 0.5 units. CurrentIndex changes only then, so during the slide
			// it still names the lane being left.
			if (System.Math.Abs(target - Global.XPosArr[CurrentIndex-1]) < 0.5) {
				CurrentIndex--;
				Debug.Log("向左移动,到达所在位置 current index : " + CurrentIndex);
				Global.PlayerStatus = Global.DirectionType.NotMove;

				IsNeedMove = false;
				UserGuide.IsBeetleHornMove = true;
				// PlayGame is called by name after 1.5 s; JumpRight waits 2 s.
				Invoke("PlayGame", 1.5f);
			} else {
				Debug.Log("未到所在位置");
				Debug.Log(Global.PlayerStatus);
			}
		} else {
			// At lane 0 a left request is cancelled by setting NotMove; JumpRight does the same at
			// lane 5.
			Debug.Log("已经是最左侧");
			Global.PlayerStatus = Global.DirectionType.NotMove;
		}
	}

	bool IsNeedMove = true;

	void JumpRight () {
		if (!IsNeedMove) {
			return;
		}
		// The bound of 5 means lanes 0–5, so Global.XPosArr needs at least six entries.
		if (CurrentIndex < 5) {
			player.transform.position = Vector3.MoveTowards(player.transform.position, 
				new Vector3(Global.XPosArr[CurrentIndex + 1], player.transform.position.y, 0), 
				Time.deltaTime * Global.MoveSpeed);
			
			float target = player.gameObject.transform.position.x;
			if (System.Math.Abs(target - Global.XPosArr[CurrentIndex+1]) < 0.5) {
				CurrentIndex++;
				Debug.Log("向右移动 current index : " + CurrentIndex);
				Global.PlayerStatus = Global.DirectionType.NotMove;

				IsNeedMove = false;
				UserGuide.IsBeetleHornMove = true;
				Invoke("PlayGame", 2f);
			}
		} else {
			Global.PlayerStatus = Global.DirectionType.NotMove;
		}
	}

	/// <summary>
	/// Hands control to UserGuide.PlayGame on CanvasUserGuide/manager, which resets the shared
	/// state and hides the tutorial canvas.
	/// </summary>
	void PlayGame () {
		GameObject.Find("CanvasUserGuide/manager").GetComponent<UserGuide>().PlayGame();
	}
}
