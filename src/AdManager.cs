/*
 * Shows ads through two SDKs: AdMob serves the banner and interstitial videos, and Unity Ads
 * serves rewarded videos. Start initializes AdMob and preloads an interstitial. ShowVideo stores
 * the caller's close callback in _onVideoCloseCallback, and OnInterstitialEventHandler runs it
 * once when AdMob reports the ad closed, then loads the next interstitial. When _adsEnabled is
 * false, every show method calls its callback at once (the rewarded path grants the reward), and
 * both availability checks return true.
 */
using System;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : RallaLia.Singleton<AdManager>
{
    [SerializeField] string _admobAndroidBannerId;
    [SerializeField] string _admobAndroidVideoId;
    [SerializeField] string _admobAndroidRewardVideoId;
    bool _testing;
    bool _adsEnabled = true;

    /// <summary>
    /// Reads the Android secure setting "android_id" through JNI from the current activity's
    /// content resolver, releases each Java reference, and returns the value in upper case.
    /// </summary>
    public static string GetDeviceUniqueID()
    {
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject getContentResolver = activity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
        string android_id = secure.CallStatic<string>("getString", getContentResolver, "android_id");
        secure.Dispose( );
        getContentResolver.Dispose( );
        activity.Dispose( );
        player.Dispose( );
        return android_id.ToUpper( );
    }

    public void Start ()
    {
        InitializeAdmob(_admobAndroidBannerId, _admobAndroidVideoId);

        if (CanPreInitializeVideoAd( ))
        {
            InitializeVideo( );
        }
    }

    bool CanPreInitializeVideoAd ()
    {
        return true;
    }

    void InitializeAdmob ( string admobBannerId, string admobVideoId )
    {
        if (_adsEnabled)
        {
            Admob admob = Admob.Instance( );
            admob.initAdmob(admobBannerId, admobVideoId);
            admob.setTesting(_testing);
            // Subscribing here lets close events run the stored callback and reload the next
            // interstitial.
            admob.interstitialEventHandler += OnInterstitialEventHandler;
        }
    }

    /// <summary>
    /// Set by ShowVideo just before an interstitial is shown and read when AdMob reports it closed.
    /// </summary>
    Action _onVideoCloseCallback;
    void OnInterstitialEventHandler( string eventName, string msg )
    {
        if (eventName == AdmobEvent.onAdClosed)
        {
            if (_onVideoCloseCallback != null)
            {
                _onVideoCloseCallback( );
                // Clearing the callback means a later close event with no new ShowVideo call
                // cannot run it a second time.
                _onVideoCloseCallback = null;
            }
            // Starts loading the next interstitial right away, so one is usually ready by the
            // following ShowVideo call.
            if (CanPreInitializeVideoAd( ))
            {
                InitializeVideo( );
            }
        }
    }

    public void InitializeVideo ()
    {
        if (_adsEnabled)
        {
            Admob admob = Admob.Instance( );
            // No load request is made if an interstitial is already waiting to be shown.
            if (!admob.isInterstitialReady( ))
            {
                admob.loadInterstitial( );
            }
        }
    }

    public void ShowVideo ( Action onClosedCallback = null )
    {
        if (_adsEnabled)
        {
            Admob admob = Admob.Instance( );
            if (admob.isInterstitialReady())
            {
                // The callback must be stored before showing, so the close handler can find it.
                _onVideoCloseCallback = onClosedCallback;
                admob.showInterstitial( );
            }
            else
            {
                // With no ad ready, the caller's flow carries on at once through its callback, and
                // a load starts for next time.
                _onVideoCloseCallback = null;
                if (onClosedCallback != null) onClosedCallback( );
                InitializeVideo( );
            }
        }
        else
        {
            if (onClosedCallback != null) onClosedCallback( );
        }
    }

    /// <summary>
    /// Guards ShowBanner so the banner is placed only once until HideBanner resets this flag.
    /// </summary>
    bool _isBannerVisible = false;
    public void ShowBanner ()
    {
        if (_adsEnabled && !_isBannerVisible)
        {
            _isBannerVisible = true;
            // The name "defaultBanner" must match the one HideBanner passes to removeBanner.
            Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        }
    }

    public void HideBanner ()
    {
        if (_adsEnabled)
        {
            Admob.Instance( ).removeBanner("defaultBanner");
            _isBannerVisible = false;
        }
    }

    public void ShowRewardVideo ( Action onRewardedCallback, Action onClosedCallback )
    {
        if (_adsEnabled)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                // Only Finished grants the reward. Skipped and Failed call onClosedCallback
                // instead, and Finished never calls it.
                ShowOptions options = new ShowOptions {
                    resultCallback = result =>
                    {
                        switch (result)
                        {
                        case ShowResult.Finished:
                            onRewardedCallback();
                            break;
                        case ShowResult.Skipped:
                            onClosedCallback();
                            break;
                        case ShowResult.Failed:
                            onClosedCallback();
                            break;
                        }
                    }
                };
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                onClosedCallback( );
            }
        }
        else
        {
            // With ads disabled, the reward is granted without showing anything.
            onRewardedCallback( );
        }
    }

    public bool IsRewardVideoAvailable ()
    {
        if (_adsEnabled)
        {
            return Advertisement.IsReady("rewardedVideo");
        }

        // Reports true when ads are disabled, because the show methods then call their callbacks
        // immediately.
        return true;
    }

    public bool IsVideoAvailable()
    {
        if (_adsEnabled)
        {
            return Admob.Instance().isInterstitialReady();
        }

        return true;
    }
}
