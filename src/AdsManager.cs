using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class AdsManager : MonoBehaviour 
{
    public static AdsManager instance { get; private set; }

	private static RewardBasedVideoAd m_videoReward;

	private static RewardBasedVideoAd videoReward  
	{
		get 
		{
			if(m_videoReward == null)
			{
				m_videoReward = RewardBasedVideoAd.Instance;
				m_videoReward.OnAdFailedToLoad += OnVideoRewardFailedToLoad;
				m_videoReward.OnAdLoaded += OnVideoRewardLoaded;
				m_videoReward.OnAdRewarded += OnVideoRewardRewarded;
				m_videoReward.OnAdClosed += OnVideoRewardClosed;
			}

			return m_videoReward;
		}
	}

	public static string videoRewardStatus { get; private set; }

	private static AdRequest GetAdRequest()
	{
		return new AdRequest.Builder().
			AddTestDevice("TEST_DEVICE_ID_1").
			AddTestDevice("TEST_DEVICE_ID_2").
			AddTestDevice("TEST_DEVICE_ID_3").
			Build();
	}

	public static void RequestVideoReward() 
	{
		#if UNITY_EDITOR
		string adUnitId = "unused";
		#elif UNITY_ANDROID
		string adUnitId = "ANDROID_VIDEO_REWARD_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "IOS_VIDEO_REWARD_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif

		videoRewardStatus = "loading";
		videoReward.LoadAd(GetAdRequest(), adUnitId);
	}
	
	private static void OnVideoRewardFailedToLoad(object sender, System.EventArgs args) 
	{
		videoRewardStatus = "failed";
	}
	
	private static void OnVideoRewardLoaded(object sender, System.EventArgs args)
	{
		videoRewardStatus = "loaded";
	}
	
	private static void OnVideoRewardClosed(object sender, System.EventArgs args)
	{
		videoRewardStatus = "done";
	}
	
	private static void OnVideoRewardRewarded(object sender, Reward args)
	{
		if(args.Type == "coins")
		{
			GameManager.Money.AddMoney((int)args.Amount);
		}
	}

	public static bool ShowVideoReward()
	{
		if(videoReward.IsLoaded())
		{
			lastInterstitialAdServedTime = Time.time;
			videoReward.Show();

			return true;
		}

		return false;
	}
	
	private static InterstitialAd interstitial;
	
	public static void RequestIntersticial() 
	{
		#if UNITY_EDITOR
		string adUnitId = "unused";
		#elif UNITY_ANDROID
		string adUnitId = "ANDROID_INTERSTITIAL_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "IOS_INTERSTITIAL_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif
		
		if (interstitial != null) 
		{
			Debug.Log("You already have an interstitial ad loading or loaded.");
			return;
		}
		
		interstitial = new InterstitialAd(adUnitId);
		
		interstitial.OnAdClosed += OnInterstitialAdClosed;
		
		interstitial.OnAdFailedToLoad += OnInterstitialAdClosed;
		
		interstitial.LoadAd(GetAdRequest());
	}
	
	public static bool ShowInterstitial() 
	{
		if(interstitial != null && interstitial.IsLoaded()) 
		{
			lastInterstitialAdServedTime = Time.time;
			interstitial.Show();
			
			return true;
		}
		
		return false;
	}
	
	private static void OnInterstitialAdClosed(object sender, System.EventArgs args)
	{
		interstitial.Destroy();
		interstitial = null;
	}
	
	private static BannerView banner;
	
	public static bool dontShowAds = false;

    private static bool adsFree = false;

    public static void RequestBanner() 
	{
		#if UNITY_EDITOR
		string adUnitId = "unused";
		#elif UNITY_ANDROID
		string adUnitId = "ANDROID_BANNER_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "IOS_BANNER_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif
		
		if (banner != null) 
		{
			Debug.Log("You already have an banner ad loading or loaded.");
			return;
		}
		
		banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		
		banner.OnAdFailedToLoad += OnBannerAdFailedToLoad;
		
		banner.LoadAd(GetAdRequest());
	}
	
	private static void OnBannerAdFailedToLoad(object sender, System.EventArgs args)
	{
		banner.Destroy();
		banner = null;		
	}
	
	private static float lastInterstitialAdServedTime = 0;


    void Start()
    {
        if(AdsManager.instance != null)
        {
            Destroy(gameObject);
            return;
        }

        AdsManager.instance = this;
        DontDestroyOnLoad(gameObject);
        AdsManager.adsFree = PlayerPrefs.GetInt("pro_user") == 1;
    }

    void Update()
    {
        if(!AdsManager.adsFree)
        {
            if(Time.time - lastInterstitialAdServedTime >= 60f)
            {
                if(interstitial == null)
                {
                    AdsManager.RequestIntersticial();
                }

                if(SceneManager.GetActiveScene().name == "scene_loader")
                {
                    AdsManager.ShowInterstitial();
                }
            }

            if(SceneManager.GetActiveScene().name == "vehicle_selection")
            {
                if(AdsManager.banner == null)
                {
                    AdsManager.RequestBanner();
                }
                else
                {
                    AdsManager.banner.Show();
                }
            }
            else if(AdsManager.banner != null)
            {
                AdsManager.banner.Hide();
            }
        }
        else if(AdsManager.banner != null)
        {
            AdsManager.banner.Destroy();
            AdsManager.banner = null;
        }
    }

    void OnGUI()
    {
    }
}
