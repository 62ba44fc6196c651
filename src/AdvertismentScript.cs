/*
 * Wraps the Appodeal SDK as one instance that persists across scenes. It initializes interstitial,
 * bottom banner and rewarded video ads once the consent state is known, and exposes calls to show
 * ads and check whether they are loaded. A saved flag suppresses banners and interstitials. A
 * saved timestamp limits interstitials to one per timeInterval seconds.
 */
using UnityEngine;
using System;
using AppodealAds.Unity.Api;

public class AdvertismentScript : MonoBehaviour {

	protected static AdvertismentScript _instance;

	public static AdvertismentScript Instance{
		get{
			return _instance;
		}
	}
	[SerializeField]
	string appKey = "YOUR_APPODEAL_APP_KEY";
	public GameObject panel;
	bool isInitialized = false;
	bool isBannerShowed = false;

	public static string NO_BANNER_INTER_KEY = "noBannerInter";

	public static string NO_VIDEO_KEY = "noVideo";

	static public long timeInterval = 120;

	void Awake()
	{
		// Stamping the current time here means ShowInterstitialIfNeeded shows nothing until
		// timeInterval seconds after launch.
		PlayerPrefs.SetString ("prevInterTime", DateTime.Now.ToBinary ().ToString ());

		// The first instance is kept across scene loads and later copies destroy their GameObject.
		// The rest of Awake still runs on those copies.
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			if (this != _instance)
				Destroy(gameObject);
		}
		Appodeal.disableLocationPermissionCheck();

		Appodeal.disableNetwork("ogury");
		Init();
		PlayerPrefs.SetInt ("firstInterst",0);
	}

	public void Init()
	{
		// Initializes at most once. If result_gdpr is saved, a value of 1 passes true as the last
		// argument and any other value passes false. If it is not saved, initialization happens
		// only when isNotNeedtoShowGPDR is 1; otherwise isInitialized stays false, so a later Init
		// call can try again.
		if (!isInitialized) {
			if(PlayerPrefs.HasKey("result_gdpr"))
			{
				int result_gdpr = PlayerPrefs.GetInt("result_gdpr");
				if (result_gdpr == 1) {
					Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER_BOTTOM | Appodeal.REWARDED_VIDEO , true);
					Debug.Log("appodealinit true");
				}else{
					Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER_BOTTOM | Appodeal.REWARDED_VIDEO , false);
					Debug.Log("appodealinit false");
				}
				isInitialized = true;
			}else {
				if (PlayerPrefs.GetInt ("isNotNeedtoShowGPDR") == 1) {
					Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER_BOTTOM | Appodeal.REWARDED_VIDEO , true);
					Debug.Log("appodealinit hasntkey");
					isInitialized = true;
				}
			}
		} else {
			Debug.Log ("appodealinit fe");
		}
	}

	
	public void ShowInterstitial()
	{	if(PlayerPrefs.GetInt(NO_BANNER_INTER_KEY, 0) == 0)
		Appodeal.show(Appodeal.INTERSTITIAL);
	}

	public void ShowInterstitialIfNeeded()
	{
		DateTime timeNow = DateTime.Now;
		// The time is stored as a DateTime.ToBinary string, and a missing key parses as "0". For
		// example, with the last show at 10:00:00 and timeInterval 120, the next show comes after
		// 10:02:00. The stamp is updated even when NO_BANNER_INTER_KEY suppresses the show.
		DateTime prevTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("prevInterTime", "0")));
		if (timeNow.Subtract(prevTime).TotalSeconds > timeInterval)
		{
			PlayerPrefs.SetString("prevInterTime", DateTime.Now.ToBinary().ToString());
			ShowInterstitial();
		}
	}

	public bool isInterstitialLoaded()
	{
		return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
	}

	public bool ShowBanner()
	{
		// DisableAds does not reset isBannerShowed, so after one show this instance never shows
		// the banner again. The method returns false when the banner was already shown or banners
		// are disabled.
		if (!isBannerShowed&& PlayerPrefs.GetInt(NO_BANNER_INTER_KEY, 0) == 0) {
			Debug.Log ("show banner");
			panel.SetActive (true);
			isBannerShowed = true;
			return Appodeal.show (Appodeal.BANNER_BOTTOM);
		} else {
			return false;
		}
	}

	public bool ShowRewardedVideo()
	{
		return Appodeal.show(Appodeal.REWARDED_VIDEO);
	}

	public bool isRewardedVideoLoaded()
	{
		return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
	}

	public void DisableAds()
	{Debug.Log ("disable banner");
		panel.SetActive (false);
		Appodeal.hide (Appodeal.BANNER_BOTTOM);
	}
}
