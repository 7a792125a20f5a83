/*
 * Owns one looping background-music source. Awake stores itself in the static instance, adds the
 * AudioSource and reads the saved Global.SoundOn value. Start plays or pauses the music and keeps
 * the object across scene loads. Each play or pause call also saves the new state.
 */
using UnityEngine;
   
public class SoundManager : MonoBehaviour {
    public static SoundManager instance = new SoundManager();
    AudioSource audioSource;
   
     // 背景音乐加载
    public AudioClip BGAudioClip;
    static bool isHaveAudio = false;
    public static int SoundOn = 1;

    private SoundManager () { 

    }

    void Awake () {
        // Callers use instance, so it refers to this object only after Awake has run.
        instance = this;
        audioSource = gameObject.AddComponent<AudioSource>();
        SoundOn = PlayerPrefs.GetInt(Global.SoundOn, 1);
    }
   
    void Start () {
		// SoundOn holds the saved choice, read in Awake; with nothing saved yet the music plays.
		if (SoundOn == 1) {
            PlayBGAudio();
        } else {
            PauseBGAudio();
        }
        DontDestroyOnLoad(gameObject);
    }

    //播放背景音乐
    public void PlayBGAudio()
    {
        audioSource.clip = BGAudioClip;
        audioSource.loop = true; //设置音乐循环
        audioSource.Play();
        PlayerPrefs.SetInt(Global.SoundOn, 1);
    }
    public void PauseBGAudio()
    {
        audioSource.clip = BGAudioClip;
        audioSource.loop = true; //设置音乐循环
        audioSource.Pause();
        PlayerPrefs.SetInt(Global.SoundOn, 0);
    }
    
   
}
