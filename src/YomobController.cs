/*
 * Sets up the Together ad SDK and shows its banner and rewarded ads. Awake sets consent flags,
 * initializes the SDK, and sets a full-width banner 16% of the screen width tall at the bottom.
 * For a 1080x1920 screen that is 172.8 high, with its top at 1747.2. Awake then registers the
 * reward callback, preloads ads and wires the continue button. Update shows the banner once it is
 * ready.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Together;

public class YomobController : MonoBehaviour {

	public Button continueButton;
	public String bannerId;
	public String interId;
	public String rewardId;
	
	bool bannerFlag = false;

	void Awake()
	{
		bannerId = "YOUR_BANNER_AD_ID";
		interId = "YOUR_INTERSTITIAL_AD_ID";
		rewardId = "YOUR_REWARD_AD_ID";

		TGSDK.SetIsAgeRestrictedUser("no");
		TGSDK.SetUserGDPRConsentStatus("yes");
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        }
		else if (Application.platform == RuntimePlatform.Android)
        {
			TGSDK.Initialize("YOUR_TGSDK_APP_ID", "YOUR_CHANNEL_ID");
        }
		else
        {
			TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        }
		
		//设置banner信息
		TGSDK.SetBannerConfig(
			bannerId,	//广告ID
			"TGBannerNormal", 
			0,	//距离左边的位置
			Screen.height - Screen.width * 0.16f,	//距离顶部的位置
			Screen.width, //banner宽度
			Screen.width * 0.16f,	//banner高度
			30	//刷新间隔时间，单位：秒
		);

		TGSDK.AdRewardSuccessCallback = (string ret) => {
			Debug.Log("广告看完了。");
			// A finished rewarded ad resumes play through GameEnding.ContinueGame.
			GameObject.Find("CanvasEnding/manager").GetComponent<GameEnding>().ContinueGame();
		};
		TGSDK.PreloadAd();
		continueButton.onClick.AddListener(Continue);
	}

	public void Continue()
    {
		TGSDK.ShowAd(rewardId);
	}

	public void NextGame()
    {
		// Range(0, 3) returns 0, 1 or 2, so a rewarded ad shows on about one call in three.
		int ra = UnityEngine.Random.Range(0, 3);
        if (ra == 0)
        {
			TGSDK.ShowAd(rewardId);
		}
	}

	void Update(){
		// This polls every frame until the banner can be shown. The flag then stops any repeat.
		if(!bannerFlag && TGSDK.CouldShowAd(bannerId))
        {
			TGSDK.ShowAd(bannerId);
			bannerFlag = true;
		}
	}
}
