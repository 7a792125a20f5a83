using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ending screen: shows the final score. Its continue button plays a rewarded ad through
/// YomobController, whose reward calls ContinueGame; its next-game button starts over from 0.
/// </summary>
public class GameEnding : MonoBehaviour {
    private Text ScoreTxt;
    private Button BtnNext;

    void Awake () {
        ScoreTxt = GameObject.Find("CanvasEnding/score").GetComponent<Text>();
        BtnNext = GameObject.Find("CanvasEnding/next").GetComponent<Button>();
    }

    void Start () {
        UGUIEventListener.Get(BtnNext.gameObject).OnClick += (go) => {
            Debug.Log("下一局");
            // The ending stays shown until NextGame returns, since its reward ad finds this object.
            GameObject.Find("YomobController").GetComponent<YomobController>().NextGame();
            Global.score = 0;
            ContinueGame();
        };
    }

    void Update () {
        ScoreTxt.text = Global.score.ToString();
    }

    /// <summary>
    /// Resumes play with the score kept.
    /// </summary>
    public void ContinueGame () {
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().RestartGame();
    }
}
