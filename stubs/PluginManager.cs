// Stand-in for the ad plug-in (PluginManager): there is no ad network here, so it prints what it is
// asked to show or remove. Its rate-us and more-games settings are filled by the first scene.
using UnityEngine;

public class PluginManager : MonoBehaviour
{
    public static PluginManager instance;

    public string iosRateusAppId;
    public bool isOnValvivanAccount;
    public string valvivanGalnonoUrl;
    public bool isOnSolroniaGallanexAccount;
    public string solroniaGallanexUrl;
    public bool isOnRenberelAccount;
    public string renberelEvnenoUrl;
    public string androidMoreGamesUrl;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ShowAds(int sceneID) => Debug.Log("Ad shown for scene slot " + sceneID);
    public void ShowRewardVideo() => Debug.Log("Rewarded video shown");
    public void HideBanner() => Debug.Log("Banner hidden");
    public void DestroyBanner() => Debug.Log("Banner destroyed");
}
