/*
 * Skin panel. Awake finds its return and use buttons, and Start attaches their click handlers;
 * both handlers only hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinPanel : MonoBehaviour {
    private Button BtnReturn;
    private Button BtnUse;

    void Awake () {
        Init();
    }

    private void Init () {
        // If a path is missing, Find returns null and this line throws.
        BtnReturn = GameObject.Find("Canvas/skinpanel/return").GetComponent<Button>();
        BtnUse = GameObject.Find("Canvas/skinpanel/use").GetComponent<Button>();

    }

    // Use this for initialization
    void Start () {
        UGUIEventListener.Get(BtnReturn.gameObject).OnClick += (go) => {
			Debug.Log("退出皮肤panel");
			gameObject.SetActive(false);
		};
        UGUIEventListener.Get(BtnUse.gameObject).OnClick += (go) => {
			Debug.Log("使用皮肤，暂且退出");
			gameObject.SetActive(false);
		};
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
