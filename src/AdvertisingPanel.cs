/*
 * Hides this ad panel when either its cancel or its buy button is clicked. Awake finds both
 * buttons by scene path so that Start can attach click handlers to them.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvertisingPanel : MonoBehaviour
{
    //非弹出页面

    Button BtnCancel;   //取消
    Button BtnBuy;      //购买
    void Awake()
    {
        Init();
    }

    void Init()
    {
        // The lookups need these exact Canvas/adpanel paths in the scene. If either object is
        // missing, Find returns null and GetComponent throws.
        BtnCancel = GameObject.Find("Canvas/adpanel/cancel").GetComponent<Button>();
        BtnBuy = GameObject.Find("Canvas/adpanel/buy").GetComponent<Button>();
    }
    // Use this for initialization
    void Start()
    {
        //取消
        UGUIEventListener.Get(BtnCancel.gameObject).OnClick += (delegate (GameObject go)
        {
            Debug.Log("退出广告panel");
            this.gameObject.SetActive(false);
        });
        //购买
        UGUIEventListener.Get(BtnBuy.gameObject).OnClick += (delegate (GameObject go)
        {
            Debug.Log("购买，此处暂且退出");
            // The buy button only logs and closes the panel, the same as cancel.
            this.gameObject.SetActive(false);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

}
