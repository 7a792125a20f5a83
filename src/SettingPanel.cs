/*
 * Settings panel with a close button and two toggles. Awake's Init finds the child images first,
 * and Start then wires their clicks through UGUIEventListener. The music toggle reads and writes
 * the Global.SoundOn preference and tells SoundManager to play or pause. The effect toggle only
 * flips Global.IsEffectOpen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour {
    private Button BtnCancel;

    private Image Volume;
    private Image Effect;


    private bool IsVolumeOpen = true;
    private bool IsEffectOpen = true;

    public Sprite VolumeOpen;
    public Sprite VolumeClose;
    public Sprite EffectOpen;
    public Sprite EffectClose;

    void Awake () {
        Init();
    }

    private void Init () {
        BtnCancel = GameObject.Find("Canvas/settingpanel/cancel").GetComponent<Button>();

        Volume = GameObject.Find("Canvas/settingpanel/volume").GetComponent<Image>();
        Effect = GameObject.Find("Canvas/settingpanel/effect").GetComponent<Image>();

        // GetInt returns 0 for a missing key, so with nothing saved the icon starts as music off.
        int soundOn = PlayerPrefs.GetInt(Global.SoundOn);
        if (soundOn == 1) {
            IsVolumeOpen = true;
            Volume.sprite = VolumeOpen;
        } else {
            IsVolumeOpen = false;
            Volume.sprite = VolumeClose;
        }
    }

    // Use this for initialization
    void Start () {
        UGUIEventListener.Get(BtnCancel.gameObject).OnClick += (go) => {
			Debug.Log("退出设置");
			// Closing only deactivates the panel. Start does not run again on reactivation, so the
			// handlers are not added a second time.
			gameObject.SetActive(false);
		};

        UGUIEventListener.Get(Volume.gameObject).OnClick += (go) => {
			Debug.Log("音量开关");
			// SoundManager's PlayBGAudio and PauseBGAudio also write this same preference key with
			// the same value.
			if (IsVolumeOpen) {
                Volume.sprite = VolumeClose;
                IsVolumeOpen = false;
                PlayerPrefs.SetInt(Global.SoundOn, 0);
                SoundManager.instance.PauseBGAudio();
            } else {
                Volume.sprite = VolumeOpen;
                IsVolumeOpen = true;
                PlayerPrefs.SetInt(Global.SoundOn, 1);
                SoundManager.instance.PlayBGAudio();
            }
		};
        
        UGUIEventListener.Get(Effect.gameObject).OnClick += (go) => {
			Debug.Log("音效开关");
			// Every sound effect checks Global.IsEffectOpen.
			if (IsEffectOpen) {
                Effect.sprite = EffectClose;
                IsEffectOpen = false;
            } else {
                Effect.sprite = EffectOpen;
                IsEffectOpen = true;
            }
            Global.IsEffectOpen = IsEffectOpen;
		};
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
