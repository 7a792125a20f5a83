/*
 * Opens the app's store page for rating when the assigned button is clicked. Start picks the
 * Android package name and attaches ToMarket to the button. ToMarket opens Google Play on Android
 * and the App Store on any other platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class Appraise : MonoBehaviour
{
    string appId = null;    // 苹果应用程序ID
    string packageName = null;  //Android应用程序包名
    public Button appraiseButton;   //评价按钮
    private bool released;

    void Start()
    {
        released = true;
        // released is set to true on the line above, so the first package name is the one used.
        if (released)   // 设置Android应用上架包名
        {
            packageName = "com.Priverix.PandaAndTree";
        }
        else
        {
            packageName = "com.android.chrome";
        }

        //评价按钮点击触发函数
        appraiseButton.onClick.AddListener(ToMarket);
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// 评价
    /// </summary>
    void ToMarket()
    {
        if (Application.platform == RuntimePlatform.Android)
        {   //进入GooglePlay评价

            Application.OpenURL("https://play.google.com/store/apps/details?id=" + packageName);

        }
        else {  //进入AppStore评价
            // On any platform other than Android, this App Store URL is used.
            Application.OpenURL("https://itunes.apple.com/cn/app/id" + appId + "?mt=8");
        }
    }
}
