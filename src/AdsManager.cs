/*
 * Keeps one persistent ads object that forwards ad, banner and store-link requests to
 * PluginManager.instance. The PlayerPrefs flag "showAds" gates scene ads. Awake writes 1 on the
 * first run, and IAPManager writes 0 once a remove-ads purchase or restore succeeds, after which
 * ShowThisSceneAds only logs. The rewarded video and banner calls do not check that flag.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour {
    public static AdsManager instance = null;


    private string rateUs;

    /// <summary>
    /// Only the first instance survives scene loads; any later copy destroys itself, so the static
    /// instance keeps pointing at the first manager.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;

            // for hiding and showing the ads for first time opening the game.
            if (!PlayerPrefs.HasKey("showAds"))
            {
                // HasKey is checked rather than the value, so a stored 0 from a purchase is not
                // reset to 1 on the next launch.
                PlayerPrefs.SetInt("showAds", 1);
            }

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// sceneID is passed to the plugin unchanged; the main menu uses 1 and 4.
    /// </summary>
    public void ShowThisSceneAds(int sceneID)
    {
        if (PlayerPrefs.GetInt("showAds") == 1)
        {
            PluginManager.instance.ShowAds(sceneID);
        }
        else
        {
            Debug.Log("**Ad Calling Failed Due To Personal Reasons**");
        }
    }

    public void ShowRewardedVideo()
    {
        PluginManager.instance.ShowRewardVideo();
    }

    public void HideBanner()
    {
        PluginManager.instance.HideBanner();
    }

    public void DestroyBanner()
    {
        PluginManager.instance.DestroyBanner();
    }
    
    public void RateUs()
    {
        // On iOS the link is built from the app id held by PluginManager; every other platform
        // uses this app's package identifier.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            rateUs = "https://itunes.apple.com/us/app/id" + PluginManager.instance.iosRateusAppId;
        }
        else
        {
            rateUs = "https://play.google.com/store/apps/details?id=" + Application.identifier;
        }

        Application.OpenURL(rateUs);
    }

    public void MoreGames()
    {
        // On iPhone the first true account flag picks the link, in this order. Android has a
        // single link, and any other platform opens nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer && PluginManager.instance.isOnValvivanAccount)
        {
            Application.OpenURL(PluginManager.instance.valvivanGalnonoUrl);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer && PluginManager.instance.isOnSolroniaGallanexAccount)
        {
            Application.OpenURL(PluginManager.instance.solroniaGallanexUrl);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer && PluginManager.instance.isOnRenberelAccount)
        {
            Application.OpenURL(PluginManager.instance.renberelEvnenoUrl);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(PluginManager.instance.androidMoreGamesUrl);
        }
    }
}
